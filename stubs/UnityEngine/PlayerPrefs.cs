// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which keeps changes in memory until Save or quit, each SetInt, SetString and
    /// DeleteKey here writes the whole file at once through Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = (long)value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
        internal static void Forget() { values = null; }
    }
}
