using System.Collections;
using UnityEngine;

namespace Util.Unity
{
    /// <summary>
    /// Runs one routine on a GameObject of its own, which is destroyed when the routine ends.
    /// </summary>
    public class Coroutine : MonoBehaviour
    {
        internal IEnumerator Routine;

        public void Run()
        {
            StartCoroutine(DoRun());
        }

        public void Cancel()
        {
            StopAllCoroutines();
        }

        IEnumerator DoRun()
        {
            while (Routine.MoveNext())
            {
                yield return Routine.Current;
            }

            Destroy(gameObject);
        }
    }

    public static class CoroutineHelper
    {
        public static Coroutine Get(IEnumerator routine)
        {
            Coroutine coroutine = new GameObject("Coroutine").AddComponent<Coroutine>();

            coroutine.Routine = routine;

            return coroutine;
        }
    }
}
