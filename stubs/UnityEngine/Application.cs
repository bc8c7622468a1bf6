// Stand-in for Unity's Application paths, PlayerPrefs (kept in one file in persistentDataPath),
// SystemInfo, Debug and small enums. Written from the game's calls; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string data, persistent;

        /// <summary>The repository's Assets folder, found upwards from the running program.</summary>
        public static string dataPath
        {
            get
            {
                if (data != null) return data;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return data = Path.Combine(d.FullName, "Assets");
                return data = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        /// <summary>A per-user folder. Unlike Unity's, the host may point it elsewhere (tests use a fresh folder).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                    persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SeaGame");
                Directory.CreateDirectory(persistent);
                return persistent;
            }
            set { persistent = value; }
        }
    }

    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string file = FilePath;
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string k) { return Values.ContainsKey(k); }
        public static void DeleteKey(string k) { Values.Remove(k); }
        public static void SetInt(string k, int v) { Values[k] = "i" + v; }
        public static void SetFloat(string k, float v) { Values[k] = "f" + v.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetString(string k, string v) { Values[k] = "s" + v; }
        public static int GetInt(string k) { string v; return Values.TryGetValue(k, out v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : 0; }
        public static float GetFloat(string k) { string v; return Values.TryGetValue(k, out v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : 0f; }
        public static string GetString(string k) { string v; return Values.TryGetValue(k, out v) && v[0] == 's' ? v.Substring(1) : string.Empty; }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public enum DeviceType { Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        /// <summary>Stable for the machine and user: a hash of the machine id and the user name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(machine + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; standard error by default, so the player's screen stays clean.</summary>
        public static Action<string> logHandler = line => Console.Error.WriteLine(line);
        public static void Log(object message) { logHandler(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { logHandler("Error: " + message); }
    }

    public enum HideFlags { NotEditable = 8, HideAndDontSave = 61 }

    /// <summary>Named by an alias in the game; nothing uses it.</summary>
    public sealed class Event { }
}
