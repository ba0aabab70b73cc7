// Stand-in for the engine's player loop: the scene's roots, coroutines and delayed destroys,
// advanced one frame at a time by the host program (stubs/Play).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float WakeAt;
            public bool Stopped;
        }

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<Routine> Routines = new List<Routine>();
        static readonly List<KeyValuePair<float, Action>> Delayed = new List<KeyValuePair<float, Action>>();

        public static IEnumerable<GameObject> AllObjects
        {
            get { return Roots.ToArray().SelectMany(r => r.transform.Traverse()).Select(t => t.gameObject); }
        }

        /// <summary>
        /// Presses the pointer at a screen point for the next frame.
        /// </summary>
        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.pressed = true;
        }

        /// <summary>
        /// Advances game time by Time.deltaTime: resumes coroutines, then runs what was delayed.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (Routine r in Routines.ToArray())
            {
                if (Time.time >= r.WakeAt) { Step(r); }
            }
            foreach (var d in Delayed.Where(d => Time.time >= d.Key).ToArray())
            {
                Delayed.Remove(d);
                d.Value();
            }
            Input.pressed = false;
        }

        internal static void Later(float time, Action action)
        {
            Delayed.Add(new KeyValuePair<float, Action>(time, action));
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { Owner = owner, Body = body };
            Routines.Add(r);
            Step(r);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Routine r in Routines.Where(r => ReferenceEquals(r.Owner, owner)).ToArray())
            {
                r.Stopped = true;
                Routines.Remove(r);
            }
        }

        static void Step(Routine r)
        {
            bool more = false;
            try
            {
                more = !r.Stopped && r.Owner != null && r.Body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more || r.Stopped || r.Owner == null)
            {
                Routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.Body.Current as WaitForSeconds;
            // Any other yield resumes on the next frame.
            r.WakeAt = wait != null ? Time.time + wait.Seconds : Time.time + Time.deltaTime / 2;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity sets deltaTime from each frame's measured duration, and scripts can only read it;
        /// here it is a fixed value that can be set.
        /// </summary>
        public static float deltaTime { get; set; } = 1f / 60;

        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool pressed;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Unity reports presses of buttons 0, 1 and 2; this stub can only report a press of button
        /// 0.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity sends these to its console and log file; here each is one plain line on standard
        /// output.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}
