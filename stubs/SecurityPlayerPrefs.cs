// Small working replacement for the SecurityPlayerPrefs plug-in: keeps each value in PlayerPrefs
// with a check beside it (a SHA-256 hash of its key and value, under key + ".check"). A value
// whose check fails, such as one edited by hand, reads as the caller's default.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecurityPlayerPrefs
{
    static string Check(string key, IConvertible value)
    {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + "\t" + value.ToString(CultureInfo.InvariantCulture))));
    }

    static T Checked<T>(string key, T value, T defaultValue) where T : IConvertible
    {
        return PlayerPrefs.GetString(key + ".check", "") == Check(key, value) ? value : defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.SetString(key + ".check", Check(key, value));
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + ".check", Check(key, value));
    }

    public static float GetFloat(string key, float defaultValue) { return Checked(key, PlayerPrefs.GetFloat(key, defaultValue), defaultValue); }
    public static int GetInt(string key, int defaultValue) { return Checked(key, PlayerPrefs.GetInt(key, defaultValue), defaultValue); }
    public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
}
