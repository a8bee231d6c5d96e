// Stand-in for the cross-promotion's PlayerPrefsXPromo helper: string arrays in PlayerPrefs, in the
// same encoding as PlayerPrefsX.
using UnityEngine;

public static class PlayerPrefsXPromo
{
	// Missing key: an empty array.
	public static string[] GetStringArray(string key, string defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefsX.SplitStrings(PlayerPrefs.GetString(key)) : new string[0];
	}

	public static void SetStringArray(string key, string[] values)
	{
		PlayerPrefs.SetString(key, PlayerPrefsX.JoinStrings(values));
	}
}
