/*
 * Stand-in for the Unity engine's device services: PlayerPrefs (kept in one file: PLAYERPREFS_PATH,
 * else ~/.game-playerprefs), Application (OpenURL prints what the device would open), and WWW
 * (real HTTP; WWW_HOSTS=host=127.0.0.1:port,... sends a host's requests to this machine).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-playerprefs") : p;
			}
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
					values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values)
				lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetString(string key, string value) { values[key] = value ?? string.Empty; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// This always gives Android, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This is a fixed string, whatever the build settings say, unlike Unity, which reads the
		/// player's configured identifier.
		/// </summary>
		public static string bundleIdentifier { get { return "com.weldarex.dropa"; } }

		/// <summary>The process culture's language (LANG), English when it has none.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.Name == "zh-TW" || c.Name == "zh-HK" || c.Name.StartsWith("zh-Hant"))
					return SystemLanguage.ChineseTraditional;
				if (c.TwoLetterISOLanguageName == "zh")
					return SystemLanguage.ChineseSimplified;
				string english = c.Parent == CultureInfo.InvariantCulture || c == CultureInfo.InvariantCulture ? c.EnglishName : c.Parent.EnglishName;
				foreach (SystemLanguage l in Enum.GetValues(typeof(SystemLanguage)))
					if (english.StartsWith(l.ToString()))
						return l;
				return c.TwoLetterISOLanguageName == "iv" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url) { EngineHost.Out.WriteLine("open URL: " + url); }
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	/// <summary>A real HTTP GET; the engine resumes a coroutine that yields it once it is done.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> request;
		string failure;

		public WWW(string url)
		{
			request = Fetch(Redirect(url));
		}

		static string Redirect(string url)
		{
			string hosts = Environment.GetEnvironmentVariable("WWW_HOSTS");
			Uri uri;
			if (string.IsNullOrEmpty(hosts) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
				return url;
			foreach (string entry in hosts.Split(','))
			{
				string[] kv = entry.Split('=');
				if (kv.Length == 2 && kv[0].Trim() == uri.Host)
					return "http://" + kv[1].Trim() + uri.PathAndQuery;
			}
			return url;
		}

		async Task<byte[]> Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false))
				{
					if (!r.IsSuccessStatusCode)
						failure = (int)r.StatusCode + " " + r.ReasonPhrase;
					return await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				return new byte[0];
			}
		}

		internal void WaitDone() { request.Wait(); }

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { WaitDone(); return failure; } }
		public byte[] bytes { get { WaitDone(); return request.Result; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>A new texture on each read, as the engine gives.</summary>
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly System.Collections.Generic.List<UnityAction> listeners = new System.Collections.Generic.List<UnityAction>();
		public void AddListener(UnityAction a) { listeners.Add(a); }
		/// <summary>Runs every listener; an exception is logged and the next listener still runs.</summary>
		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
			{
				try { a(); }
				catch (Exception e) { EngineHost.Err.WriteLine(e); }
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}
}
