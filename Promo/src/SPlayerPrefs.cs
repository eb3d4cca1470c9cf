using UnityEngine;

/// <summary>
/// The saved-settings store: each value is kept under its own key in PlayerPrefs.
/// </summary>
public class SPlayerPrefs
{
    public static string GetString (string key)
    {
        return PlayerPrefs.GetString (key);
    }

    public static void SetString (string key, string value)
    {
        PlayerPrefs.SetString (key, value);
    }

    public static int GetInt (string key)
    {
        return PlayerPrefs.GetInt (key);
    }

    public static void SetInt (string key, int value)
    {
        PlayerPrefs.SetInt (key, value);
    }
}
