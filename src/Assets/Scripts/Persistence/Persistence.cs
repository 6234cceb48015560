/*
 * A thin static layer over PlayerPrefs: bools are kept as the ints 1 and 0, and missing keys read
 * as false, 0 or an empty string.
 */
using UnityEngine;
using System.Globalization;

// The player's saved state, over PlayerPrefs; doubles are kept as text so that no precision is lost.
public static class Persistence
{
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	public static bool GetBool(string key)
	{
		// Only a stored 1 reads true; any other int reads false.
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool val)
	{
		PlayerPrefs.SetInt(key, val ? 1 : 0);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetInt(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}

	public static double GetDouble(string key)
	{
		// A missing key reads "0"; text that doesn't parse as an invariant-culture number makes
		// Parse throw.
		string text = PlayerPrefs.GetString(key, "0");
		return double.Parse(text, CultureInfo.InvariantCulture);
	}

	public static void SetDouble(string key, double val)
	{
		// The round-trip "R" format in the invariant culture lets GetDouble read back the same
		// value.
		PlayerPrefs.SetString(key, val.ToString("R", CultureInfo.InvariantCulture));
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, "");
	}

	public static void SetString(string key, string val)
	{
		PlayerPrefs.SetString(key, val);
	}
}
