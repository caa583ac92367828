// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
    // Each value is stored as its type letter (i, s) and its text.
    static Dictionary<string, string[]> values = new Dictionary<string, string[]>();
    static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

    internal static void Load()
    {
        values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
    }
    public static void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
    }
    /// <summary>
    /// The file is written on every set, unlike Unity, which keeps changes in memory until Save or
    /// a normal quit.
    /// </summary>
    static void Set(string key, string type, string v) { values[key] = new[] { type, v }; Save(); }
    static string Get(string key, string type) => values.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;

    public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
    public static void SetString(string key, string value) => Set(key, "s", value ?? "");
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => Get(key, "i") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
    public static string GetString(string key) => GetString(key, "");
    public static string GetString(string key, string defaultValue) => Get(key, "s") ?? defaultValue;
    public static bool HasKey(string key) => values.ContainsKey(key);
}
