// Jobs J1..J13 (scene_start and scene_main) played through the example host, and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StartAndMainMenuTests
{
	/// <summary>The screens of a run's output, in order (what was printed before the first one is dropped).</summary>
	static string[] Screens(string output) { return output.Split("== scene_")[1..]; }

	[Fact]
	public void J1_Splash_starts_the_services_then_opens_the_main_menu_or_the_tutorial()
	{
		using (Play first = new Play(false))
		{
			string[] s = Screens(first.Run("wait 0.5;screen"));
			Assert.StartsWith("game ==", s[0]);
			Assert.Contains("text Text_tutorial: Tap the piece to rotate it", s[0]);
		}
		using (Play p = new Play())
		{
			string[] s = Screens(p.Run("screen;wait 0.5;screen"));
			Assert.StartsWith("start ==", s[0]);
			Assert.Contains("text Text_loading: LOADING", s[0]);
			Assert.StartsWith("main ==", s[1]);
			// AppsFlyer and push stand-ins only record their start in the log.
			Assert.Contains("AppsFlyer: setAppID com.weldarex.dropa", p.Log);
			Assert.Contains("OneSignal: started", p.Log);
			Assert.True(Social.localUser.authenticated);
			Assert.True(IAPManager.Instance.isInitialize);
		}
	}

	/// <summary>A player's totals as played games leave them, under the game's own keys (many games to reach by play).</summary>
	static void SetTotals(int coins, int best, int level, int totalRings)
	{
		SecurePlayerPrefs.SetInt("startCoins", 1, "START_COINS_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("money", coins, "MONEY_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("topScore", best, "TOP_SCORE_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt("currentLevel", level, "CURRENT_LEVEL_PREFS_KEY");
		SecurePlayerPrefs.SetInt("totalRings", totalRings, "TOTAL_RINGS_KEY_PLACEHOLDER");
		PlayerPrefs.Save();
	}

	/// <summary>The progress bar's sprite: every bar sprite prints as "b" on the screen.</summary>
	static string Bar() { return GameObject.Find("Text_progress_bar").GetComponent<Image>().sprite.name; }

	[Fact]
	public void J2_Main_menu_shows_coins_best_score_level_and_its_bar()
	{
		using (Play p = new Play())
		{
			SetTotals(1234, 321, 1, 30);
			string s = p.Run("wait 3;screen");
			Assert.Contains("text Text_coins: 1234\n", s);
			Assert.Contains("text Text_bestScore: 321\n", s);
			Assert.Contains("text Text_level: 3\n", s);
			Assert.Equal("bar_2", Bar());	// 5 of level 3's 20 rings
		}
	}

	// Level L is reached with 10 + 15 + ... + (5 + 5(L-1)) rings; the bar shows the tenths of the current level's part.
	[Theory]
	[InlineData(1, 9, 1, "bar_9")]
	[InlineData(1, 10, 2, "bar_0")]
	public void Level_and_bar_follow_the_total_rings(int level, int totalRings, int shown, string bar)
	{
		using (Play p = new Play())
		{
			SetTotals(1000, 0, level, totalRings);
			Assert.Contains("text Text_level: " + shown + "\n", p.Run("wait 3;screen"));
			Assert.Equal(bar, Bar());
		}
	}

	[Fact]
	public void J3_Play_starts_a_new_game_or_resumes_the_saved_one()
	{
		EngineHost.RandomSeed = 3;
		try
		{
			using (Play p = new Play())
			{
				string[] s = Screens(p.Run("wait 2;click Button_play;wait 2;screen;drag 160 284 160 334;wait 1;screen;pause"));
				Assert.StartsWith("game ==", s[0]);
				Assert.Contains("text Text_points: 0\n", s[0]);
				string points = s[1].Substring(s[1].IndexOf("text Text_points: "));
				points = points.Substring(0, points.IndexOf('\n'));
				Assert.NotEqual("text Text_points: 0", points);
				Assert.Contains(points + "\n", p.Run("wait 2;click Button_play;wait 2;screen"));
			}
		}
		finally { EngineHost.RandomSeed = null; }
	}

	[Fact]
	public void J4_Daily_challenge_once_a_day_with_double_ring_coins()
	{
		using (Play p = new Play())
		{
			string[] s = Screens(p.Run("wait 2;screen;click Button_dailyChallenge;wait 1;screen;pause"));
			Assert.Contains("button Button_dailyChallenge\n", s[0]);
			Assert.StartsWith("game ==", s[1]);
			// Clearing rings and ending the game by play takes many drops: the grid's own messages stand for them.
			GameObject.Find("Rings").SendMessage("AddRings");
			GameObject.Find("Rings").SendMessage("AddRings");
			GameManager.Instance.SendMessage("GameOver");
			Assert.DoesNotContain("Exception", EngineHost.Err.ToString());
			PlayerPrefs.Save();
			string menu = p.Run("wait 2;screen");
			Assert.Contains("text Text_coins: 1040\n", menu);	// 2 rings x 10 coins, doubled
			Assert.DoesNotContain("button Button_dailyChallenge\n", menu);
			// Back from a game, the menu's Starts (Scale disables the daily) have run before the first screen.
			string back = p.Run("wait 2;click Button_play;wait 1.5;click Button_pause;wait 1;click Button_mainMenu_pause;wait 0.0333;screen;wait 0.0333;screen");
			Assert.Equal(2, Screens(back).Length);
			Assert.DoesNotContain("button Button_dailyChallenge\n", back);
		}
	}

	// GameManager.Start: the first launch and a new day make the daily available; the same day keeps its state.
	[Theory]
	[InlineData(null, 0, 0, true)]
	[InlineData(0, 0, 1, false)]
	[InlineData(-1, 0, 1, true)]
	public void Daily_button_follows_the_day(int? dayOffset, int available, int playing, bool enabled)
	{
		using (Play p = new Play())
		{
			if (dayOffset.HasValue)
			{
				PlayerPrefs.SetInt("cDay", DateTime.Now.DayOfYear + dayOffset.Value);
				SecurePlayerPrefs.SetInt("d_isav", available, "DAILY_AVAILABLE_KEY_PLACEHOLDER");
				SecurePlayerPrefs.SetInt("dg_isaDgGame", playing, "DAILY_GAME_KEY_PLACEHOLDER");
				PlayerPrefs.Save();
			}
			Assert.Equal(enabled, p.Run("wait 2;screen").Contains("button Button_dailyChallenge\n"));
		}
	}

	[Fact]
	public void J5_Tutorial_button_replays_the_tutorial()
	{
		using (Play p = new Play())
		{
			string[] s = Screens(p.Run("wait 2;click Button_tutorial;wait 1;screen"));
			Assert.StartsWith("game ==", s[0]);
			Assert.Contains("text Text_tutorial: Tap the piece to rotate it", s[0]);
			Assert.DoesNotContain("banner: shown", p.Log);
		}
	}

	[Fact]
	public void J6_Store_shows_prices_and_an_unpaid_purchase_adds_no_coins()
	{
		using (Play p = new Play())
		{
			string[] s = Screens(p.Run("wait 2;click BT_shop;wait 1;screen;click Button_item_1;wait 1;screen;click Button_closeStore;wait 1;screen"));
			Assert.Contains("text Text_price_1: $0.99\n", s[0]);
			Assert.Contains("text Text_price_6: $14.99\n", s[0]);
			Assert.Contains("billing: com.weldarex.dropa.250c not paid", p.Log);
			Assert.Contains("text Text_coins: 1000\n", s[1]);
			Assert.DoesNotContain("Text_price_1", s[2]);
		}
	}

	[Fact]
	public void J7_No_ads_button_buys_no_ads_and_stays_hidden_once_owned()
	{
		using (Play p = new Play())
		{
			string s = p.Run("wait 2;click BT_noAds;wait 1;screen;click Button_play;wait 2");
			Assert.Contains("billing: com.weldarex.dropa.noads not paid", p.Log);
			Assert.Contains("banner: shown", p.Log);
			Assert.Contains("button BT_noAds\n", s);
			Assert.Contains("text TXT_noAds: NO ADS\n", s);
			// The billing stand-in never pays: the paid purchase is the test's (a Google Play receipt for this app).
			string receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"T1\",\"Payload\":\"{\\\"packageName\\\":\\\"com.weldarex.dropa\\\",\\\"productId\\\":\\\"com.weldarex.dropa.noads\\\"}\"}";
			Product noAds = new Product(new ProductDefinition("com.weldarex.dropa.noads", ProductType.NonConsumable),
				new ProductMetadata("$1.99", "", "", "USD", 1.99m), "T1", receipt);
			IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(noAds));
			Assert.DoesNotContain("Exception", EngineHost.Err.ToString());
			PlayerPrefs.Save();
			s = p.Run("wait 2;screen;click Button_play;wait 2");
			Assert.DoesNotContain("BT_noAds", s);
			Assert.DoesNotContain("TXT_noAds", s);
			Assert.DoesNotContain("banner: shown", p.Log);
		}
	}

	[Fact]
	public void J8_Leaderboard_and_achievements_buttons_show_the_boards()
	{
		using (Play p = new Play())
		{
			string s = p.Run("wait 2;click Button_leaderboard;click Button_achievements");
			Assert.Contains("leaderboard: empty\nachievements: empty\n", s);
		}
	}

	[Fact]
	public void J9_Settings_button_opens_the_settings()
	{
		using (Play p = new Play())
			Assert.StartsWith("settings ==", Screens(p.Run("wait 2;click Button_settings;wait 1;screen"))[0]);
	}

	[Fact]
	public void J10_Facebook_like_opens_the_page_and_rewards_250_coins_once()
	{
		using (Play p = new Play())
		{
			string s = p.Run("wait 2;click Button_FB;wait 1;screen");
			Assert.Contains("open URL: http://facebook.com/000000000000000\n", s);
			Assert.Contains("text Text_coins: 1250\n", s);
			Assert.DoesNotContain("button Button_FB", s);
			s = p.Run("wait 2;screen");
			Assert.Contains("text Text_coins: 1250\n", s);
			Assert.DoesNotContain("button Button_FB", s);
		}
	}

	static void SetNextVideo(DateTime t)
	{
		PlayerPrefsX.SetVector3("dateVideo", new Vector3(t.Year, t.Month, t.Day));
		PlayerPrefsX.SetVector3("dateHour", new Vector3(t.Hour, t.Minute, t.Second));
	}

	[Fact]
	public void J11_Free_coins_video_adds_coins_and_comes_back_after_its_countdown()
	{
		using (Play p = new Play())
		{
			string[] s = Screens(p.Run("wait 3;screen;click Button_rewarded;wait 1;screen"));
			Assert.Contains("button Button_rewarded\n", s[0]);
			Assert.Contains("text Text_coins: 1050\n", s[1]);
			Assert.Contains("text Text_timer: 01:59:5", s[1]);
			Assert.DoesNotContain("button Button_rewarded", s[1]);
			// The next video is due in 2 hours: the time it left for the next start.
			Vector3 d = PlayerPrefsX.GetVector3("dateVideo", Vector3.zero), h = PlayerPrefsX.GetVector3("dateHour", Vector3.zero);
			Assert.InRange(Timer.Instance.getSecondsLeft((int)d.x, (int)d.y, (int)d.z, (int)h.x, (int)h.y, (int)h.z), 7190, 7200);
			// Those 2 hours are not waited: the next start comes 2 s before the end.
			SetNextVideo(DateTime.Now.AddSeconds(2));
			PlayerPrefs.Save();
			s = Screens(p.Run("wait 0.5;screen;wait 4;screen"));
			Assert.Contains("text Text_timer: 00:00:0", s[0]);
			Assert.DoesNotContain("button Button_rewarded", s[0]);
			Assert.Contains("button Button_rewarded\n", s[1]);
			Assert.DoesNotContain("Text_timer", s[1]);
		}
	}

	// The stored due time counts only when it lies within the next 2 hours (7300 s with slack), today or tomorrow.
	[Theory]
	[InlineData(-60, 0)]
	[InlineData(7200, 7200)]
	[InlineData(7400, 0)]
	[InlineData(86400, 0)]
	[InlineData(-86400, 0)]
	public void Timer_counts_only_a_due_time_within_two_hours(int inSeconds, int left)
	{
		using (new Play())
		{
			DateTime t = DateTime.Now.AddSeconds(inSeconds);
			int got = new GameObject("Timer").AddComponent<Timer>().getSecondsLeft(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
			Assert.InRange(got, Math.Max(0, left - 1), left);
		}
	}

	/// <summary>Runs commands with the promo server serving apps.conf (none when conf is null) and the images of hexa and cubes.</summary>
	static string PromoRun(Play p, string conf, string commands)
	{
		byte[] jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0x10, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 0xFF, 0xD9 };
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]> { { "/hexa.jpg", jpeg }, { "/cubes.jpg", jpeg } };
		if (conf != null)
			files["/apps.conf"] = Encoding.UTF8.GetBytes(conf);
		int port;
		HttpListener server = Play.Serve(files, out port);
		Environment.SetEnvironmentVariable("WWW_HOSTS", "xpromo.studio.example=127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("ANDROID_PACKAGES", "com.weldarex.installed");
		try { return p.Run(commands); }
		finally
		{
			Environment.SetEnvironmentVariable("WWW_HOSTS", null);
			Environment.SetEnvironmentVariable("ANDROID_PACKAGES", null);
			server.Stop();
		}
	}

	[Fact]
	public void J12_Cross_promotion_popup_opens_the_promoted_app_and_closes()
	{
		// The list skips this game and an installed one; each start promotes the next of the others.
		const string conf = "3\ndropa,1\ninstalled,2\nhexa,3\ncubes,4\n";
		using (Play p = new Play())
		{
			string o = PromoRun(p, conf, "wait 1;screen;click Image_promo;wait 0.5;screen");
			string[] s = Screens(o);
			Assert.Contains("button Image_promo\n", s[0]);
			Assert.Contains("button Button_promoClose\n", s[0]);
			Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.weldarex.hexa\n", o);
			Assert.DoesNotContain("promo", s[1]);
			Assert.Equal(new string[] { "3" }, PlayerPrefsXPromo.GetStringArray("apClk", string.Empty));

			o = PromoRun(p, conf, "wait 1;screen;click Button_promoClose;wait 0.5;screen");
			s = Screens(o);
			Assert.Contains("button Button_promoClose\n", s[0]);
			Assert.DoesNotContain("promo", s[1]);
			Assert.DoesNotContain("open URL", o);
			Assert.Equal("https://play.google.com/store/apps/details?id=com.weldarex.cubes", GameObject.Find("XPromo").GetComponent<XPromo>().Url);
		}
	}

	// XPromo.GetTextFromWWW: a list with only this game, or no list at all (404): no popup.
	[Theory]
	[InlineData("3\ndropa,1\n")]
	[InlineData(null)]
	public void Cross_promotion_shows_no_popup_without_another_app(string conf)
	{
		using (Play p = new Play())
			Assert.DoesNotContain("button Image_promo\n", PromoRun(p, conf, "wait 1;screen"));
	}

	[Fact]
	public void J13_Back_key_quits_from_the_menu_but_not_from_the_store()
	{
		using (Play p = new Play())
		{
			Assert.Equal(string.Empty, p.Run("wait 2;key escape;screen"));
			Assert.StartsWith("main ==", Screens(p.Run("wait 2;click BT_shop;wait 1;key escape;screen"))[0]);
		}
	}
}
