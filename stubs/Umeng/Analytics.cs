// Stand-in for the Umeng analytics SDK: prints each call it gets, with its values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>
        /// The Umeng SDK sends these calls to its servers; this stub only prints them on standard
        /// output.
        /// </summary>
        protected static void Print(string call, params object[] values)
        {
            Console.WriteLine("Umeng." + call + "(" + string.Join(", ", values) + ")");
        }

        public static void Start()
        {
            Print("Start");
        }

        public static void SetLogEnabled(bool value)
        {
            Print("SetLogEnabled", value);
        }

        public static void Event(string eventId)
        {
            Print("Event", eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Print("Event", eventId, Pairs(attributes));
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Print("Event", eventId, Pairs(attributes), value);
        }

        static string Pairs(Dictionary<string, string> attributes)
        {
            return "{" + string.Join(", ", attributes.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }

    public class GA : Analytics
    {
        public static void ProfileSignIn(string userId, string provider)
        {
            Print("ProfileSignIn", userId, provider);
        }

        public static void ProfileSignOff()
        {
            Print("ProfileSignOff");
        }
    }
}
