// Stand-in for Smart Localization's LanguageManager (SmartLocalization): reads the game's language files
// (Localization/Language.<code>.json beside the program, flat {"key": "text"}), English first. A missing key gives
// an empty string (and a warning), so the game's callers keep their current text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class SmartCultureInfo
    {
        public string languageCode;

        internal SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }

    public class LanguageManager : MonoBehaviour
    {
        private const string DefaultLanguage = "en";
        private static LanguageManager instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var owner = new GameObject { name = "LanguageManager" };
                    DontDestroyOnLoad(owner);
                    instance = owner.AddComponent<LanguageManager>();
                    instance.Load(DefaultLanguage);
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public string GetTextValue(string key)
        {
            string text;
            if (key != null && texts.TryGetValue(key, out text))
            {
                return text;
            }
            Debug.LogWarning("LanguageManager: no text for key " + key);
            return string.Empty;
        }

        public void ChangeLanguage(string languageCode)
        {
            if (!SupportedLanguages().Contains(languageCode))
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return;
            }
            Load(languageCode);
            if (OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }

        // The machine's UI language (e.g. "pt-BR", else "pt") if a language file exists for it, otherwise null.
        public SmartCultureInfo GetSupportedSystemLanguage()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            List<string> supported = SupportedLanguages();
            string code = new[] { culture.Name, culture.TwoLetterISOLanguageName }.FirstOrDefault(c => supported.Contains(c));
            return code != null ? new SmartCultureInfo(code) : null;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        private static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Localization"); }
        }

        private static List<string> SupportedLanguages()
        {
            if (!Directory.Exists(Folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(Folder, "Language.*.json")
                .Select(f => Path.GetFileNameWithoutExtension(f).Substring("Language.".Length))
                .ToList();
        }

        private void Load(string languageCode)
        {
            string path = Path.Combine(Folder, "Language." + languageCode + ".json");
            if (File.Exists(path))
            {
                texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
            }
            else
            {
                Debug.LogError("LanguageManager: no language file " + path);
            }
        }
    }
}
