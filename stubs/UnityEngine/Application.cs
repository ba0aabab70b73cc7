// Stand-in for Unity's Application, SystemLanguage, JsonUtility and WWW.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static string streamingAssetsPath
        {
            // Unity places this folder inside the built player's data; this stub uses a
            // StreamingAssets folder beside the running program.
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>
        /// Set by the host.
        /// </summary>
        public static string persistentDataPath { get; set; }

        /// <summary>
        /// The current culture's language; Unknown when none fits.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Unity reports the device language; here it follows the process's current UI
                // culture.
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Name.StartsWith("zh"))
                {
                    bool traditional = new[] { "Hant", "TW", "HK", "MO" }.Any(culture.Name.Contains);
                    return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                CultureInfo neutral = culture.IsNeutralCulture ? culture : culture.Parent;
                SystemLanguage language;
                return Enum.TryParse(neutral.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    /// <summary>
    /// Public fields without [NonSerialized], as Unity serializes them; properties stay out.
    /// </summary>
    public static class JsonUtility
    {
        static FieldInfo[] Fields(Type type)
        {
            // Unity also writes private fields marked [SerializeField], which this stub leaves
            // out, and it skips dictionaries, which System.Text.Json handles here.
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false)).ToArray();
        }

        public static string ToJson(object obj)
        {
            JsonObject json = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
            }
            return json.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            object obj = Activator.CreateInstance(type);
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (FieldInfo f in Fields(type))
                {
                    JsonElement value;
                    if (doc.RootElement.TryGetProperty(f.Name, out value))
                    {
                        f.SetValue(obj, value.Deserialize(f.FieldType));
                    }
                }
            }
            return obj;
        }
    }

    /// <summary>
    /// Loads file:// URLs at once; yielding it resumes on the next frame.
    /// </summary>
    public class WWW
    {
        public WWW(string url)
        {
            try
            {
                text = File.ReadAllText(new Uri(url).LocalPath);
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
        }

        public string text { get; private set; }

        public string error { get; private set; }
    }
}
