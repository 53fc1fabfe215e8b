using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

namespace SELSAVIO.I18N
{
    /// <summary>
    /// The game's strings, from Resources/i18n/en.json.
    /// </summary>
    public static class I18n
    {
        private static Dictionary<string, string> texts;

        public static void Load()
        {
            texts = JsonReader.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>("i18n/en").text);
        }

        /// <summary>The text of the key with its {name} placeholders filled; a missing key gives the key.</summary>
        public static string T(string key, Dictionary<string, object> replacements = null)
        {
            if (texts == null) Load();
            string text;
            if (!texts.TryGetValue(key, out text)) text = key;
            if (replacements != null)
            {
                foreach (KeyValuePair<string, object> pair in replacements)
                {
                    text = text.Replace("{" + pair.Key + "}", Convert.ToString(pair.Value));
                }
            }
            return text;
        }
    }
}
