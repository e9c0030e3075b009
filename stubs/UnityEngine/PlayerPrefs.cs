// Stand-in for Unity's PlayerPrefs: a real key-value store kept in `playerprefs.json` in the folder
// named by PlayerPrefs.Folder (stand-in-only setting; default $GAME_PREFS_DIR or
// ~/.local/share/game-client). Every Set writes the file through; changing Folder reloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly object gate = new object();
        static string folder = Environment.GetEnvironmentVariable("GAME_PREFS_DIR") is string d && d.Length > 0 ? d
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-client");
        static Store store;
        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true };

        public static string Folder
        {
            get { lock (gate) return folder; }
            set { lock (gate) { folder = value; store = null; } }
        }

        static string FilePath => Path.Combine(folder, "playerprefs.json");

        static Store Data
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable " + FilePath + ": " + e.Message); }
                return store ??= new Store();
            }
        }

        static void Write()
        {
            Directory.CreateDirectory(folder);
            var tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(Data, jsonOptions));
            File.Move(tmp, FilePath, true);
        }

        static void Set<T>(Func<Store, Dictionary<string, T>> pick, string key, T value)
        {
            lock (gate)
            {
                var s = Data;
                s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key);
                pick(s)[key] = value;
                // Unity keeps changes in memory until PlayerPrefs.Save or quit; here each Set
                // rewrites the whole file at once, through a .tmp file that is moved over the old
                // one.
                Write();
            }
        }

        static T Get<T>(Func<Store, Dictionary<string, T>> pick, string key, T defaultValue)
        {
            lock (gate) return pick(Data).TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(s => s.ints, key, value);
        public static void SetFloat(string key, float value) => Set(s => s.floats, key, value);
        public static void SetString(string key, string value) => Set(s => s.strings, key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(s => s.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(s => s.floats, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(s => s.strings, key, defaultValue);
    }
}
