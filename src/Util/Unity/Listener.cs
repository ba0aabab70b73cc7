/*
 * A multicast event holder: listeners added in order all run on Invoke, which does nothing when
 * none were added.
 */
using System;

namespace Util.Unity
{
    public class Listener<T>
    {
        Action<T> Listeners;

        public void AddListener(Action<T> listener)
        {
            Listeners += listener;
        }

        public void Invoke(T arg)
        {
            if (Listeners != null)
            {
                Listeners(arg);
            }
        }
    }
}
