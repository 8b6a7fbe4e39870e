// Stand-in for the SecurityPlayerPrefs plug-in: hands each call on to PlayerPrefs.
using UnityEngine;

public static class SecurityPlayerPrefs
{
    public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
    public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
}
