using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs with the key names hashed and the values masked, so a stored value is not readable
/// or editable by hand. Values are kept as strings.
/// </summary>
public static class AHPlayerPrefs
{
	static readonly byte[] mSecret = Encoding.UTF8.GetBytes("AHPlayerPrefs");

	public static int GetInt(string key, int defaultValue)
	{
		int value;
		return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static string GetString(string key, string defaultValue)
	{
		string k = HashKey(key);
		if (!PlayerPrefs.HasKey(k))
		{
			return defaultValue;
		}
		return Encoding.UTF8.GetString(Mask(key, Convert.FromBase64String(PlayerPrefs.GetString(k))));
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(HashKey(key), Convert.ToBase64String(Mask(key, Encoding.UTF8.GetBytes(value))));
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	static string HashKey(string key)
	{
		using (HMACSHA256 hmac = new HMACSHA256(mSecret))
		{
			return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(key)), 0, 16).Replace("-", "");
		}
	}

	// XOR with a pad derived from the key name; applying it twice gives the input back.
	static byte[] Mask(string key, byte[] data)
	{
		byte[] pad;
		using (HMACSHA256 hmac = new HMACSHA256(mSecret))
		{
			pad = hmac.ComputeHash(Encoding.UTF8.GetBytes("pad:" + key));
		}
		for (int i = 0; i < data.Length; ++i)
		{
			data[i] ^= pad[i % pad.Length];
		}
		return data;
	}
}
