using System;
using System.Collections;
using UnityEngine;

namespace Util.Unity
{
    public static class WWWHelper
    {
        /// <summary>
        /// Loads the url in a coroutine and then calls back with the result and obj.
        /// </summary>
        public static void WWWToDo(string url, Action<WWW, object> callback, object obj = null)
        {
            CoroutineHelper.Get(DoWWW(url, callback, obj)).Run();
        }

        static IEnumerator DoWWW(string url, Action<WWW, object> callback, object obj)
        {
            WWW www = new WWW(url);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(url + ": " + www.error);
            }

            callback(www, obj);
        }
    }
}
