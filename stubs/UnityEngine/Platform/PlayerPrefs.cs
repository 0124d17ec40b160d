// Stand-in for the Unity engine: PlayerPrefs, kept in memory and saved as JSON under the persistent data path.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value keeps its kind: int, float or string.
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        class Stored
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static PlayerPrefs()
        {
            Player.Resetting += Load;
            Load();
        }

        static string FilePath => string.IsNullOrEmpty(Player.PersistentDataPath) ? null : Path.Combine(Player.PersistentDataPath, "PlayerPrefs.json");

        static void Load()
        {
            values.Clear();
            string path = FilePath;
            if (path == null || !File.Exists(path)) return;
            var stored = JsonConvert.DeserializeObject<Stored>(File.ReadAllText(path));
            if (stored == null) return;
            if (stored.ints != null) foreach (var p in stored.ints) values[p.Key] = p.Value;
            if (stored.floats != null) foreach (var p in stored.floats) values[p.Key] = p.Value;
            if (stored.strings != null) foreach (var p in stored.strings) values[p.Key] = p.Value;
        }

        public static void Save()
        {
            string path = FilePath;
            // With no persistent data path, Save writes nothing and the prefs last only in memory,
            // whereas Unity always keeps them in its platform store.
            if (path == null) return;
            var stored = new Stored();
            foreach (var p in values)
            {
                if (p.Value is int i) stored.ints[p.Key] = i;
                else if (p.Value is float f) stored.floats[p.Key] = f;
                else stored.strings[p.Key] = (string)p.Value;
            }
            Directory.CreateDirectory(Player.PersistentDataPath);
            File.WriteAllText(path, JsonConvert.SerializeObject(stored, Formatting.Indented));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }
}
