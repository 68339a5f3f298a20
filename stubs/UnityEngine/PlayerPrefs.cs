// Stand-in for the Unity engine's PlayerPrefs (UnityEngine): key/value preferences kept in
// playerprefs.json under Application.persistentDataPath; read on first use, written on every change.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's PlayerPrefs, this stub keeps only int and string values and has no float
    /// accessors, HasKey, DeleteKey or DeleteAll.
    /// </summary>
    public class PlayerPrefs
    {
        private static JObject prefs;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        private static JObject Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new JObject();
                    string path = FilePath;
                    if (File.Exists(path))
                    {
                        try
                        {
                            // Date-like strings stay strings, as they were saved.
                            using (JsonTextReader reader = new JsonTextReader(File.OpenText(path)) { DateParseHandling = DateParseHandling.None })
                            {
                                prefs = JObject.Load(reader);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + ex.Message);
                        }
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            JToken value = Prefs[key];
            return value != null && value.Type == JTokenType.Integer ? (int)value : defaultValue;
        }

        public static string GetString(string key)
        {
            JToken value = Prefs[key];
            return value != null && value.Type == JTokenType.String ? (string)value : "";
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value ?? "";
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, Prefs.ToString());
        }

        /// <summary>
        /// Not part of Unity's class: it drops the cached values, so the next read loads the file
        /// again.
        /// </summary>
        internal static void Reset()
        {
            prefs = null;
        }
    }
}
