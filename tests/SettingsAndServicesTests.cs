// Settings (J27-J31) and services (J32-J36): played through the example host; where nothing a player can
// do reaches a service (a paid purchase, the interstitial, restore's hidden button), the test calls the
// game in-process after Run, while the objects live on until the next Run resets the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class SettingsAndServicesTests
{
	const string Settings = "wait 10;click Button_settings;wait 2;";

	/// <summary>A saved game (GameManager's keys): its score, the filled slots ("ring" + "column") and the piece.</summary>
	static void SaveGame(int points, IEnumerable<string> filled, int type, int index)
	{
		string[] names = filled.ToArray();
		PlayerPrefsX.SetBool("data_game_running", true);
		PlayerPrefs.SetInt("data_type_piece", type);
		PlayerPrefs.SetInt("data_index_piece", index);
		PlayerPrefs.SetInt("data_type_next", 4);
		PlayerPrefs.SetInt("data_index_next", 14);
		SecurePlayerPrefs.SetInt("data_points", points, "DATA_POINTS_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("data_rings", 0, "DATA_RINGS_KEY_PLACEHOLDER");
		PlayerPrefsX.SetStringArray("data_filled_names", names);
		PlayerPrefsX.SetColorArray("data_filled_colors", names.Select(n => new Color(1f, 0f, 0f, 1f)).ToArray());
		PlayerPrefs.Save();
	}

	static int Count(string text, string line)
	{
		return text.Split('\n').Count(l => l.TrimEnd('\r') == line);
	}

	[Fact]
	public void J27_Sound_and_music_toggles_are_remembered_across_starts()
	{
		using (Play p = new Play())
		{
			p.Run(Settings + "click Button_sound;click Button_music;wait 1");
			Assert.True(Singleton<SoundsManager>.Instance.IsMute);
			Assert.True(Singleton<AudioManager>.Instance.IsMute);
			Assert.Equal(0.3f, GameObject.Find("IC_sound").GetComponent<Image>().color.a, 3);

			p.Run(Settings + "wait 1");
			Assert.DoesNotContain("audio: music", p.Log);
			Assert.DoesNotContain("audio: sfx_button", p.Log);
			Assert.True(Singleton<SoundsManager>.Instance.IsMute && Singleton<AudioManager>.Instance.IsMute);
			Assert.Equal(0.3f, GameObject.Find("IC_music").GetComponent<Image>().color.a, 3);
		}
	}

	[Fact]
	public void J28_Restore_goes_to_the_billing_stand_in_and_restores_nothing()
	{
		using (Play p = new Play())
		{
			// The game's own Buttons_Handler_settings hides the restore button at Start, so no player can
			// tap it: the test calls its handler after Run (the scene lives on until the next Reset).
			string screen = p.Run(Settings + "screen");
			Assert.DoesNotContain("Button_restore", screen);
			Assert.DoesNotContain("Text_restorePurchases", screen);
			int events = GameAnalytics.RecordedEvents.Count;
			GameObject.Find("Buttons_Handler_settings").GetComponent<Buttons_Handler_settings>().Click_Restore();
			string log = EngineHost.Err.ToString();
			Assert.Contains("billing: nothing to restore", log);
			Assert.Contains("Transactions restored.", log);
			Assert.DoesNotContain("Purchase OK", log);
			Assert.Equal(events, GameAnalytics.RecordedEvents.Count);
			Assert.Equal(1000, SecurePlayerPrefs.GetInt("money", "MONEY_KEY_PLACEHOLDER"));
		}
	}

	[Fact]
	public void J29_SoundCloud_button_and_cloud_tap_open_the_link()
	{
		using (Play p = new Play())
		{
			string output = p.Run(Settings + "click Button_soundCloud;wait 1;tap 160 454;wait 1");
			Assert.Equal(2, Count(output, "open URL: https://soundcloud.com/example-composer"));
		}
	}

	[Fact]
	public void J30_Settings_texts_are_in_English_with_the_version_line()
	{
		using (Play p = new Play())
		{
			string screen = p.Run(Settings + "screen");
			Assert.Contains("text Text_artAndDesign: Art and game design", screen);
			Assert.Contains("text Text_programming: Programming", screen);
			Assert.Contains("text Text_musicBy: Music by", screen);
			Assert.Contains("text Text_getSoundTrack: Get the soundtrack", screen);
			Assert.Contains("text Text_version: Version 1.0", screen);
		}
	}

	[Theory]
	[InlineData("click Button_back")]
	[InlineData("key escape")]
	public void J31_Back_returns_to_the_main_menu(string back)
	{
		using (Play p = new Play())
		{
			string screen = p.Run(Settings + back + ";wait 2;screen");
			Assert.Contains("== scene_main ==", screen);
			Assert.Contains("button Button_settings", screen);
		}
	}

	/// <summary>The system language picks the strings' code; with only English strings shipped, every code shows English.</summary>
	[Theory]
	[InlineData("en-US", "en")]
	[InlineData("it-IT", "it")]
	[InlineData("pt-BR", "pt")]
	[InlineData("zh-TW", "zh-CHT")]
	[InlineData("sv-SE", "en")]
	public void J32_Strings_follow_the_system_language_and_fall_back_to_English(string culture, string code)
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			using (Play p = new Play(false))
			{
				string screen = p.Run("wait 10;screen");
				Assert.Equal(code, Singleton<LocalizationManager>.Instance.Language);
				Assert.Contains("text Text_tutorial: Tap the piece to rotate it", screen);
			}
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
	}

	/// <summary>
	/// A saved game whose ring 1 lacks its top slot; the single piece dropped there scores 1, clears the ring
	/// (+12) and counts a ring: the score achievements reached and one step of each ring achievement show.
	/// </summary>
	[Theory]
	[InlineData(36, "")]
	[InlineData(37, "50")]
	[InlineData(49, "50")]
	[InlineData(238, "50 100 250")]
	[InlineData(987, "50 100 250 500 1000")]
	public void J33_Playing_unlocks_score_thresholds_and_steps_ring_achievements(int saved, string unlocked)
	{
		using (Play p = new Play())
		{
			SaveGame(saved, Enumerable.Range(1, 11).Select(c => "1" + c), 4, 14);
			string output = p.Run("wait 10;click Button_play;wait 2;drag 160 284 160 294;wait 2;screen;key escape;wait 1;click Button_mainMenu_pause;wait 2;click Button_achievements");
			Assert.Contains("text Text_points: " + (saved + 13), output);
			foreach (int t in new[] { 50, 100, 250, 500, 1000 })
				Assert.Equal(unlocked.Split(' ').Contains(t.ToString()), output.Contains("achievements: ACHIEVEMENT_SCORE_" + t + "_ID 100%"));
			foreach (int t in new[] { 50, 100, 500, 1000 })
				Assert.Contains("achievements: ACHIEVEMENT_RINGS_" + t + "_ID 1 steps", output);
		}
	}

	/// <summary>A purchase of the 250c item, its receipt in the validator stand-in's plain form.</summary>
	static PurchaseEventArgs Paid(string receipt)
	{
		ProductDefinition d = new ProductDefinition("com.weldarex.dropa.250c", ProductType.Consumable);
		return new PurchaseEventArgs(new Product(d, new ProductMetadata("$0.99", "250c", string.Empty, "USD", 0.99m), "T1", receipt));
	}

	static string Receipt(string package, string product)
	{
		string payload = "{\"packageName\":\"" + package + "\",\"productId\":\"" + product + "\",\"purchaseToken\":\"tok\"}";
		return "{\"Store\":\"GooglePlay\",\"TransactionID\":\"T1\",\"Payload\":" + System.Text.Json.JsonSerializer.Serialize(payload) + "}";
	}

	[Fact]
	public void J34_A_paid_purchase_adds_the_coins_and_sends_a_business_event()
	{
		using (Play p = new Play())
		{
			// The billing stand-in never pays: only a test can make a purchase paid, so it calls
			// ProcessPurchase itself, with the store open on the main menu (the purchase closes it).
			p.Run("wait 10;click BT_shop;wait 2");
			int events = GameAnalytics.RecordedEvents.Count;
			Singleton<IAPManager>.Instance.ProcessPurchase(Paid(Receipt("com.weldarex.dropa", "com.weldarex.dropa.250c")));
			Assert.Equal(1750, GameObject.Find("Rings").GetComponent<Rings>().Money);
			Assert.Equal(events + 1, GameAnalytics.RecordedEvents.Count);
			BusinessEvent e = GameAnalytics.RecordedEvents.Last();
			Assert.Equal("com.weldarex.dropa.250c USD 99 scene_main", e.itemId + " " + e.currency + " " + e.amount + " " + e.cartType);
			Assert.DoesNotContain("Exception", EngineHost.Err.ToString());
		}
	}

	[Theory]
	[InlineData("")]
	[InlineData("not a receipt")]
	[InlineData("{\"Store\":\"AppleAppStore\",\"TransactionID\":\"T1\",\"Payload\":\"{}\"}")]
	[InlineData("other.app|com.weldarex.dropa.250c")]
	[InlineData("com.weldarex.dropa|com.weldarex.dropa.8000c")]
	public void A_forged_or_empty_receipt_adds_nothing(string receipt)
	{
		using (Play p = new Play())
		{
			p.Run("wait 10;click BT_shop;wait 2");
			int events = GameAnalytics.RecordedEvents.Count;
			string[] parts = receipt.Split('|');
			Singleton<IAPManager>.Instance.ProcessPurchase(Paid(parts.Length == 2 ? Receipt(parts[0], parts[1]) : receipt));
			Assert.Equal(1000, GameObject.Find("Rings").GetComponent<Rings>().Money);
			Assert.Equal(events, GameAnalytics.RecordedEvents.Count);
		}
	}

	/// <summary>Serves the app settings, the ads list and the promoted app's image on a free local port.</summary>
	static HttpListener PromoServer(out int port, bool image = true)
	{
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>
		{
			{ "/appsettings.json", Encoding.UTF8.GetBytes("{\"enabled\":true,\"app\":\"\",\"studio\":\"\"}") },
			{ "/xpromo.json", Encoding.UTF8.GetBytes("{\"appleurl\":\"https://apps.example/id\",\"googleurl\":\"https://play.example/details?id=\",\"imageurl\":\"http://xpromo.studio.example/img/\",\"ads\":[{\"title\":\"dropa\",\"studio\":\"bralefen\",\"package\":\"com.weldarex.dropa\",\"appleid\":\"1\",\"trackIos\":\"\",\"trackGoogle\":\"\"},{\"title\":\"orbits\",\"studio\":\"bralefen\",\"package\":\"com.example.orbits\",\"appleid\":\"2\",\"trackIos\":\"\",\"trackGoogle\":\"\"}]}") },
			{ "/img/orbits.jpg", new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 1, 64, 0, 0, 1, 224 } },
		};
		if (!image)
			files.Remove("/img/orbits.jpg");
		return Play.Serve(files, out port);
	}

	// Without its image (404) the promo is switched off and nothing shows.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J35_The_interstitial_shows_the_promo_servers_ad_and_a_tap_opens_its_page(bool image)
	{
		int port;
		using (HttpListener server = PromoServer(out port, image))
		using (Play p = new Play())
		{
			Environment.SetEnvironmentVariable("WWW_HOSTS", "xpromo.studio.example=127.0.0.1:" + port);
			try { p.Run("wait 10"); }
			finally { Environment.SetEnvironmentVariable("WWW_HOSTS", null); }
			// Nothing in the game calls ShowInterstitialPromo: the test does, after Run, on the promo
			// objects that live on (the popup keeps itself across scenes).
			xPromoBRALEFEN.instance.ShowInterstitialPromo();
			if (!image)
			{
				Assert.False(xPromoBRALEFEN.instance._enabled);
				Assert.False(xPromoCanvasHandler.instance.Ad.activeSelf);
				return;
			}
			Assert.True(xPromoCanvasHandler.instance.Ad.activeSelf);
			StringWriter screen = new StringWriter();
			ScreenPrinter.Print(screen);
			Assert.Contains("text Text_download: DOWNLOAD NOW", screen.ToString());
			Program.Clickable("Image_ad").onClick.Invoke();
			Assert.EndsWith("open URL: https://play.example/details?id=com.example.orbits", EngineHost.Out.ToString().TrimEnd());
			Assert.False(xPromoCanvasHandler.instance.Ad.activeSelf);
		}
	}

	[Fact]
	public void J36_A_best_score_written_at_game_over_shows_on_the_main_menu()
	{
		using (Play p = new Play())
		{
			// Every ring lacks one slot, each in another column: the long piece (3 in a row or a column)
			// fits nowhere, so the resumed game is over at once.
			SaveGame(77, Enumerable.Range(0, 72).Where(i => i % 12 != 2 * (i / 12)).Select(i => (i / 12) + "" + (i % 12)), 2, 8);
			string screen = p.Run("wait 10;click Button_play;wait 5;click Button_mainMenu;wait 3;screen");
			Assert.Contains("text Text_bestScore: 77", screen);
			Assert.Contains("text Text_coins: 1000", screen);
		}
	}

	/// <summary>Ints and strings are stored encrypted under the MD5 of their key and read back with the writer's password.</summary>
	[Theory]
	[InlineData(true, "topScore", "4321")]
	[InlineData(false, "player name", "Velviro ü=\t;")]
	public void SecurePlayerPrefs_stores_values_encrypted_under_hashed_keys(bool asInt, string key, string value)
	{
		using (Play p = new Play())
		{
			if (asInt)
				SecurePlayerPrefs.SetInt(key, int.Parse(value), "PW_A");
			else
				SecurePlayerPrefs.SetString(key, value, "PW_A");
			PlayerPrefs.Save();
			string raw = File.ReadAllText(p.Prefs);
			Assert.DoesNotContain(key, raw);
			Assert.DoesNotContain(value, raw);
			string hashed = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key)));
			Assert.True(PlayerPrefs.HasKey(hashed) && !PlayerPrefs.HasKey(key) && SecurePlayerPrefs.HasKey(key));
			Assert.Equal(value, SecurePlayerPrefs.GetString(key, "PW_A"));
			Assert.Equal(value, SecurePlayerPrefs.GetString(key, "default", "PW_A"));
			if (asInt)
				Assert.Equal(int.Parse(value), SecurePlayerPrefs.GetInt(key, "PW_A"));
		}
	}

	[Fact]
	public void SecurePlayerPrefs_missing_key_gives_zero_empty_or_the_default()
	{
		using (Play p = new Play())
		{
			Assert.Equal(0, SecurePlayerPrefs.GetInt("absent", "PW_A"));
			Assert.Equal(string.Empty, SecurePlayerPrefs.GetString("absent", "PW_A"));
			Assert.Equal("default", SecurePlayerPrefs.GetString("absent", "default", "PW_A"));
			Assert.False(SecurePlayerPrefs.HasKey("absent"));
		}
	}
}
