using UnityEngine;

/// <summary>
/// Values kept on this device between runs (saved accounts, the last server, one-time prompts,
/// battle speed-up …), stored in PlayerPrefs and saved at once. A missing key reads as false, 0
/// or the empty string.
/// </summary>
public static class LocalSave
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
