/*
 * String storage over PlayerPrefs; a missing key reads as an empty string.
 */
using UnityEngine;

public class PlayerPrefsPlus {

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
