// Stand-in for UnityEngine.PlayerPrefs (Unity engine): the keys live in one JSON file,
// PlayerPrefs.json in Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JToken>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Set(string key, JToken value)
        {
            Values[key] = value;
            // Writes the whole file on every set, unlike Unity, which keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.Integer ? v.Value<int>() : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out JToken v) && (v.Type == JTokenType.Float || v.Type == JTokenType.Integer) ? v.Value<float>() : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JToken v) && v.Type == JTokenType.String ? v.Value<string>() : defaultValue;
        }


        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
