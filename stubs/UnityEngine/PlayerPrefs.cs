// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int/string keys kept in one JSON file that outlives the
// process. HOST: FilePath (default: env SOULWARRIORS_PREFS, else ~/.soulwarriors/prefs.json). Read on first use,
// written by Save() (Engine.Quit saves too).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only ints and strings are kept. There is no GetFloat, SetFloat, DeleteKey or DeleteAll, all
    /// of which Unity's PlayerPrefs has.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> data;

        public static string FilePath
        {
            get => path ??= Environment.GetEnvironmentVariable("SOULWARRIORS_PREFS") is string env && env.Length > 0
                ? env
                : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".soulwarriors", "prefs.json");
            set
            {
                path = value;
                data = null;
            }
        }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data == null) Load();
                return data;
            }
        }

        static void Load()
        {
            data = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            try
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                JsonElement root = doc.RootElement;
                if (root.TryGetProperty("int", out JsonElement ints))
                    foreach (JsonProperty p in ints.EnumerateObject()) data[p.Name] = p.Value.GetInt32();
                if (root.TryGetProperty("string", out JsonElement strings))
                    foreach (JsonProperty p in strings.EnumerateObject()) data[p.Name] = p.Value.GetString();
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
            }
        }

        public static void Save()
        {
            Dictionary<string, T> Of<T>() => Data.Where(kv => kv.Value is T).OrderBy(kv => kv.Key, StringComparer.Ordinal).ToDictionary(kv => kv.Key, kv => (T)kv.Value);
            var file = new Dictionary<string, object> { ["int"] = Of<int>(), ["string"] = Of<string>() };
            string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Data[key] = value ?? "";
    }
}
