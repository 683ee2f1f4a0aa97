/*
 * Wraps PlayerPrefs and stores bools as 1 or 0, and only 1 reads back as true. The loaders report
 * through success whether the key existed, because a missing key reads as 0 and so as false.
 */
using UnityEngine;

public static class DataOperations
{
    public static bool HasInformation(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Save(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool LoadBool(string key, out bool success)
    {
        success = PlayerPrefs.HasKey(key);
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static int LoadInt(string key, out bool success)
    {
        success = PlayerPrefs.HasKey(key);
        return PlayerPrefs.GetInt(key);
    }
}
