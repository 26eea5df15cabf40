using System;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs whose stored values are not readable as plain text: each value is written as a
/// string, XORed with a key and Base64-encoded, under the caller's key.
/// </summary>
public static class EncryptedPlayerPrefs
{
    const string KEY = "RF2_EncryptedPlayerPrefs";

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString());
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return int.Parse(GetString(key, string.Empty));
    }

    public static float GetFloat(string key, float defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return float.Parse(GetString(key, string.Empty), System.Globalization.CultureInfo.InvariantCulture);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(value))));
    }

    public static string GetString(string key, string defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(key))));
    }

    /// <summary>
    /// XOR is its own inverse, so the same call encodes and decodes.
    /// </summary>
    static byte[] Xor(byte[] data)
    {
        byte[] key = Encoding.UTF8.GetBytes(KEY);
        for (int i = 0; i < data.Length; i++)
        {
            data[i] ^= key[i % key.Length];
        }
        return data;
    }
}
