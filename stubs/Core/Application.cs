// Stand-in for UnityEngine.Application, PlayerPrefs (kept in a JSON file under persistentDataPath) and Debug (to standard output).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string s_Persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spacegame");
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath
        {
            get { return s_Persistent; }
            // Unity's persistentDataPath is read-only, but this stub lets it be set; setting it
            // drops the cached PlayerPrefs, so they load again from the new folder.
            set { s_Persistent = value; PlayerPrefs.Reload(); }
        }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Here Quit only raises a flag on Runtime, whereas Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit() { Runtime.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> i = new Dictionary<string, int>(); public Dictionary<string, float> f = new Dictionary<string, float>(); public Dictionary<string, string> s = new Dictionary<string, string>(); }
        static Store s_Store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Store Data
        {
            get
            {
                if (s_Store == null)
                    s_Store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
                return s_Store;
            }
        }
        internal static void Reload() { s_Store = null; }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
        /// <summary>
        /// Every SetInt, SetFloat, SetString and DeleteAll call writes the file at once, unlike
        /// Unity, which writes PlayerPrefs to disk only on Save or quit.
        /// </summary>
        static void Set(Action<Store> a) { a(Data); Save(); }
        public static void SetInt(string key, int value) { Set(d => { DeleteIn(d, key); d.i[key] = value; }); }
        public static void SetFloat(string key, float value) { Set(d => { DeleteIn(d, key); d.f[key] = value; }); }
        public static void SetString(string key, string value) { Set(d => { DeleteIn(d, key); d.s[key] = value; }); }
        public static int GetInt(string key, int defaultValue = 0) { return Data.i.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.f.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.s.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Data.i.ContainsKey(key) || Data.f.ContainsKey(key) || Data.s.ContainsKey(key); }
        static void DeleteIn(Store d, string key) { d.i.Remove(key); d.f.Remove(key); d.s.Remove(key); }
        public static void DeleteAll() { Set(d => { d.i.Clear(); d.f.Clear(); d.s.Clear(); }); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Runtime.LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }
}
