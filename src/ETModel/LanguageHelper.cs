/*
 * Keeps the chosen UI language as a SystemLanguage and resolves it against the language entries
 * loaded into Group, matching each entry's Type string to the enum name.
 */
using UnityEngine;
using ETModel.Language;

namespace ETModel
{
    public class LanguageHelper
    {
        /// <summary>
        /// Until Use is called this holds the enum's default value.
        /// </summary>
        private static SystemLanguage CurrentLanguage;

        public static SystemLanguage SystemLanguage
        {
            get {return Application.systemLanguage;}
        }

        public static Language.Language Current
        {
            // Returns null when Group has no entry whose Type equals the current language's name.
            get {return Get(CurrentLanguage); }
        }

        public static void Use(SystemLanguage language)
        {
            CurrentLanguage = language;
        }

        public static Language.Language Get(SystemLanguage language) {
            // List.Find gives the first matching entry, or null when none matches.
            return Group.All.Find(l => l.Type == language.ToString());
        } 

        public static SystemLanguage FromString(string language) {
            return EnumHelper.FromString<SystemLanguage>(language);
        }

        public static string ToString(SystemLanguage language) {
            return language.ToString();
        }

        /// <summary>
        /// Same lookup as Get, reduced to a yes/no answer.
        /// </summary>
        public static bool Contains(SystemLanguage language) {
            return Group.All.Find(l => l.Type == language.ToString()) != null;
        } 

        public static LanguageGroup Group {get;set;}
    }
}
