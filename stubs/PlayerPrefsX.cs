// Stand-in for the PlayerPrefsX helper script, which is not part of these sources: booleans are
// stored as ints 1 and 0, int arrays as one comma-separated string, each under its own key in
// PlayerPrefs, so PlayerPrefs.HasKey sees them. A missing bool is false, a missing array empty.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool (string key)
	{
		return PlayerPrefs.GetInt (key) == 1;
	}

	public static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	public static int[] GetIntArray (string key)
	{
		string stored = PlayerPrefs.GetString (key);
		return stored == "" ? new int[0] : Array.ConvertAll (stored.Split (','), int.Parse);
	}

	public static void SetIntArray (string key, int[] values)
	{
		PlayerPrefs.SetString (key, string.Join (",", values));
	}
}
