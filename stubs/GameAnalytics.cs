// Stand-in for the GameAnalytics SDK: business events are recorded in memory (and logged), and
// SettingsGA.Build is read from the game's settings data, Resources "GameAnalytics/Settings"
// (one "<platform>=<build>" a line, in the SDK's platform order: iOS, then Android).
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class BusinessEvent
	{
		public string currency, itemType, itemId, cartType, receipt, signature;
		public int amount;
	}

	public class Settings
	{
		public List<string> Build = new List<string>();
	}

	public static class GameAnalytics
	{
		public static readonly List<BusinessEvent> RecordedEvents = new List<BusinessEvent>();
		static Settings settings;

		public static Settings SettingsGA
		{
			get
			{
				if (settings == null)
				{
					TextAsset file = Resources.Load<TextAsset>("GameAnalytics/Settings");
					if (file == null) return new Settings();
					settings = new Settings();
					foreach (string raw in file.text.Split('\n'))
					{
						int eq = raw.IndexOf('=');
						if (eq > 0) settings.Build.Add(raw.Substring(eq + 1).Trim());
					}
				}
				return settings;
			}
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			RecordedEvents.Add(new BusinessEvent { currency = currency, amount = amount, itemType = itemType, itemId = itemId, cartType = cartType, receipt = receipt, signature = signature });
			Debug.Log("GameAnalytics: business " + itemType + " " + itemId + " " + amount + " " + currency + " (" + cartType + ")");
		}
	}
}
