using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Util.Unity
{
    public class UnityTimer : MonoBehaviour
    {
        /// <summary>
        /// Runs the action after the given seconds of game time. A new Wait replaces the one still
        /// pending.
        /// </summary>
        public void Wait(float seconds, Action action)
        {
            StopAllCoroutines();
            StartCoroutine(DoWait(seconds, action));
        }

        IEnumerator DoWait(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);

            action();
        }
    }

    /// <summary>
    /// Timers by id; a timer lives until it is removed.
    /// </summary>
    public static class UnityTimerManager
    {
        static Dictionary<string, UnityTimer> All = new Dictionary<string, UnityTimer>();

        public static UnityTimer Get(string id)
        {
            if (!All.ContainsKey(id))
            {
                All.Add(id, new GameObject("Timer_" + id).AddComponent<UnityTimer>());
            }

            return All[id];
        }

        public static bool Contains(string id)
        {
            return All.ContainsKey(id);
        }

        public static void Remove(string id)
        {
            if (All.ContainsKey(id))
            {
                UnityEngine.Object.Destroy(All[id].gameObject);
                All.Remove(id);
            }
        }
    }
}
