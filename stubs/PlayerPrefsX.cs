// Stand-in for the PlayerPrefsX helper: bools, Vector3s, string arrays and Color arrays kept as
// plain strings and ints in PlayerPrefs.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static Vector3 GetVector3(string key, Vector3 defaultValue)
	{
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		float[] f = ParseFloats(PlayerPrefs.GetString(key));
		return f.Length == 3 ? new Vector3(f[0], f[1], f[2]) : defaultValue;
	}

	public static void SetVector3(string key, Vector3 value)
	{
		PlayerPrefs.SetString(key, JoinFloats(value.x, value.y, value.z));
	}

	// Missing key: defaultSize copies of defaultValue.
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key)) return SplitStrings(PlayerPrefs.GetString(key));
		string[] a = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++) a[i] = defaultValue;
		return a;
	}

	public static void SetStringArray(string key, string[] values)
	{
		PlayerPrefs.SetString(key, JoinStrings(values));
	}

	public static Color[] GetColorArray(string key, Color defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			Color[] d = new Color[defaultSize];
			for (int i = 0; i < defaultSize; i++) d[i] = defaultValue;
			return d;
		}
		string s = PlayerPrefs.GetString(key);
		if (s.Length == 0) return new Color[0];
		string[] parts = s.Split(';');
		Color[] a = new Color[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			float[] f = ParseFloats(parts[i]);
			a[i] = new Color(f[0], f[1], f[2], f[3]);
		}
		return a;
	}

	public static void SetColorArray(string key, Color[] values)
	{
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++)
			parts[i] = JoinFloats(values[i].r, values[i].g, values[i].b, values[i].a);
		PlayerPrefs.SetString(key, string.Join(";", parts));
	}

	static string JoinFloats(params float[] f)
	{
		string[] s = new string[f.Length];
		for (int i = 0; i < f.Length; i++) s[i] = f[i].ToString("R", CultureInfo.InvariantCulture);
		return string.Join(",", s);
	}

	static float[] ParseFloats(string s)
	{
		string[] parts = s.Split(',');
		float[] f = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++) f[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		return f;
	}

	// "<count>|item|item...", with '\' and '|' inside items escaped by a '\'.
	internal static string JoinStrings(string[] values)
	{
		StringBuilder sb = new StringBuilder(values.Length.ToString(CultureInfo.InvariantCulture));
		foreach (string v in values)
			sb.Append('|').Append((v ?? string.Empty).Replace("\\", "\\\\").Replace("|", "\\|"));
		return sb.ToString();
	}

	internal static string[] SplitStrings(string s)
	{
		List<string> items = new List<string>();
		StringBuilder cur = null;
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (c == '|')
			{
				if (cur != null) items.Add(cur.ToString());
				cur = new StringBuilder();
			}
			else if (cur == null) continue;
			else if (c == '\\' && i + 1 < s.Length) cur.Append(s[++i]);
			else cur.Append(c);
		}
		if (cur != null) items.Add(cur.ToString());
		return items.ToArray();
	}
}
