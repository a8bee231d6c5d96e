// Stand-in for the SmartLocalization plug-in: LanguageManager reads the game's strings from
// Resources "Strings/<code>" (one "key=value" a line) and falls back to "en" for a language
// without a file.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null) instance = new LanguageManager();
				return instance;
			}
		}

		public void ChangeLanguage(string code)
		{
			TextAsset file = Resources.Load<TextAsset>("Strings/" + code);
			if (file == null) file = Resources.Load<TextAsset>("Strings/en");
			texts.Clear();
			if (file == null)
			{
				Debug.LogWarning("LanguageManager: no strings for " + code);
				return;
			}
			foreach (string raw in file.text.Split('\n'))
			{
				string line = raw.TrimEnd('\r');
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}

		// null for a key the language does not have.
		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}
	}
}
