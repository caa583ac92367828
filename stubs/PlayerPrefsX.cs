// Stand-in for the PlayerPrefsX script: string arrays kept in PlayerPrefs as a JSON array string.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray ?? new string[0]));
        return true;
    }
    public static string[] GetStringArray(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return new string[0];
        try { return JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(key)) ?? new string[0]; }
        catch (JsonException) { return new string[0]; }
    }
}
