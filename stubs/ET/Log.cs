// Stand-in for the ET framework's helpers: Log (through Unity's Debug, to the console), EnumHelper
// and JsonHelper.
using System;
using System.Text.Json;

namespace ETModel
{
    public static class Log
    {
        public static void Debug(string message) { UnityEngine.Debug.Log(message); }
        public static void Info(string message) { UnityEngine.Debug.Log(message); }
        public static void Warning(string message) { UnityEngine.Debug.LogWarning(message); }
        public static void Error(object message) { UnityEngine.Debug.LogError(message); }
    }

    public static class EnumHelper
    {
        /// <summary>
        /// The default value for a name that is not in the enum.
        /// </summary>
        public static T FromString<T>(string str)
        {
            object value;
            return Enum.TryParse(typeof(T), str, out value) ? (T)value : default(T);
        }
    }

    public static class JsonHelper
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Fields and get/set properties.
        /// </summary>
        public static T FromJson<T>(string str)
        {
            return JsonSerializer.Deserialize<T>(str, Options);
        }
    }
}
