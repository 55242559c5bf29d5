// Stand-in for the Unity engine's PlayerPrefs: int and string values kept in a JSON file in the persistent data folder, written for this project's scripts.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's PlayerPrefs, this stub has no GetFloat, SetFloat or DeleteAll, so only int
    /// and string values are kept.
    /// </summary>
    public static class PlayerPrefs
    {
        internal sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        internal static Store _cache;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Store Data
        {
            get
            {
                if (_cache == null)
                    _cache = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                return _cache;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        // Each Set also writes the file, so a killed run keeps its values.
        public static void SetInt(string key, int value) { DeleteOnly(key); Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { DeleteOnly(key); Data.strings[key] = value; Save(); }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { DeleteOnly(key); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data)); }

        static void DeleteOnly(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }
    }
}
