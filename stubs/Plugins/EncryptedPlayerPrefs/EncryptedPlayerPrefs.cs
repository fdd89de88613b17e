// Stands in for the community EncryptedPlayerPrefs script: PlayerPrefs whose values are stored AES-encrypted under a fixed key, each under
// the MD5 hash of its name, so they never meet plain PlayerPrefs of the same name.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    static readonly byte[] key = Encoding.ASCII.GetBytes("EncryptedPrefs16");

    static readonly byte[] iv = new byte[16];

    static string Hashed(string key)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key)));
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(Hashed(key));
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(Hashed(key));
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void SetString(string key, string value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = EncryptedPlayerPrefs.key;
            PlayerPrefs.SetString(Hashed(key), Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(value ?? string.Empty), iv)));
        }
    }

    /// <summary>The stored value, or defaultValue when the key is missing or its value does not decrypt.</summary>
    public static string GetString(string key, string defaultValue = "")
    {
        if (!HasKey(key)) return defaultValue;
        try
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = EncryptedPlayerPrefs.key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(PlayerPrefs.GetString(Hashed(key), string.Empty)), iv));
            }
        }
        catch (FormatException) { return defaultValue; }
        catch (CryptographicException) { return defaultValue; }
    }

    public static void SetInt(string key, int value)
    {
        SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        int value;
        return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }
}
