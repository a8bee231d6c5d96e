/*
 * scene_main: the main menu. Coins, best score, level and its bar on top; the menu's buttons; the
 * free-coins video button with its countdown; the store dialog and the cross-promotion popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the main menu in code: objects are made through Make, then the components that work
/// together are tied through their public fields, ending with ObjectsHandler_Main, which is handed
/// the store, the rewarded button, the Facebook button and the coin icon.
/// </summary>
public static class SceneMain
{
	public static void Build()
	{
		Make.Camera();

		GameObject canvas = Make.Obj("Canvas");
		canvas.AddComponent<Canvas>();

		Image bg = Make.RectObj("Background", canvas, 0f, 0f, 50f).AddComponent<Image>();
		bg.sprite = Make.Sprite("background");
		bg.gameObject.AddComponent<BGResizer>();

		// Top: coins, best score, level.
		GameObject rings = Make.Img("Rings", canvas, "ring", -120f, 250f).gameObject;
		Make.Anim(rings, 0.5f, "DeactiveAnimator");
		rings.AddComponent<Rings>();
		Make.Txt("Text_coins", rings, string.Empty, -90f, 250f);

		GameObject best = Make.Img("BestScore", canvas, "crown", 60f, 250f).gameObject;
		best.AddComponent<BestScore>();
		Make.Txt("Text_bestScore", best, string.Empty, 90f, 250f);

		Make.Level(canvas, 200f);

		// The menu.
		GameObject handlers = Make.Obj("Buttons_Handler_main");
		// The handler sits on its own object outside the canvas and must exist before any button
		// below, since each click listener is made from one of its methods and a null bh would
		// throw there.
		Buttons_Handler_main bh = handlers.AddComponent<Buttons_Handler_main>();

		Button play = Make.Btn("Button_play", canvas, "play", 0f, 100f, bh.Click_play);
		Scaled(play, 0.2f);
		Button daily = Make.Btn("Button_dailyChallenge", canvas, "daily", 0f, 30f, bh.Click_dailyChallenge);
		Scaled(daily, 0.4f);
		Make.Txt("Text_dailyChallenge", daily.gameObject, "DAILY CHALLENGE", 0f, 6f);

		// Fade delays step down the rows for the side buttons: 0.3 at y -60, 0.4 at y -130 and 0.5
		// at y -200. The centre column (shop and no ads, with their icon and text) fades with
		// delay 0.
		Button tutorial = Faded(Make.Btn("Button_tutorial", canvas, "tutorial", -100f, -60f, bh.Click_tutorial), 0.3f);
		Button shop = Faded(Make.Btn("BT_shop", canvas, "shop", 0f, -60f, bh.Click_shop), 0f);
		Faded(Make.Img("IC_shop", shop.gameObject, "cart", -8f, -60f), 0f);
		Button settings = Faded(Make.Btn("Button_settings", canvas, "gear", 100f, -60f, bh.Click_settings), 0.3f);
		Button leaderboard = Faded(Make.Btn("Button_leaderboard", canvas, "leaderboard", -100f, -130f, bh.Click_gameCenter), 0.4f);
		Button noAds = Faded(Make.Btn("BT_noAds", canvas, "noads", 0f, -130f, bh.Click_NOADS), 0f);
		Faded(Make.Img("IC_noAds", noAds.gameObject, "icon_noads", -8f, -130f), 0f);
		Faded(Make.Txt("TXT_noAds", noAds.gameObject, "NO ADS", 0f, -150f), 0f);
		Button achievements = Faded(Make.Btn("Button_achievements", canvas, "achievements", 100f, -130f, bh.Click_Achievement), 0.4f);
		Button fb = Faded(Make.Btn("Button_FB", canvas, "facebook", -100f, -200f, bh.Click_FB), 0.5f);
		// Nine buttons go into the handler's list in this order; the rewarded button made below is
		// not one of them.
		bh.list_buttonsGO.AddRange(new GameObject[] { play.gameObject, daily.gameObject, tutorial.gameObject, shop.gameObject,
			settings.gameObject, leaderboard.gameObject, noAds.gameObject, achievements.gameObject, fb.gameObject });

		// The free-coins video: RewardedButtonAnimation moves the button along x from its holder (out at x 500),
		// and the countdown below shows while the next video is not yet due (TimerHandler sends the button
		// ResetToCheck when the countdown is over, so it starts at scale one).
		GameObject holder = Make.Obj("Container_rewarded", canvas, 100f, -200f);
		// Its click goes to the same handler as the menu buttons.
		GameObject rewarded = Make.RectObj("Button_rewarded", holder, 100f, -200f, 0f);
		rewarded.AddComponent<Image>().sprite = Make.Sprite("video");
		rewarded.AddComponent<Animator>();
		rewarded.AddComponent<Button>().onClick.AddListener(bh.Click_rewarded);
		rewarded.AddComponent<ClickSound>();
		rewarded.AddComponent<RewardedButtonAnimation>();
		AnimationPulseIcon pulse = Make.Img("IC_freeCoins", rewarded, "moneybag", 108f, -200f).gameObject.AddComponent<AnimationPulseIcon>();
		pulse.vector = new Vector3(0.2f, 0.2f, 0f);
		pulse.time_anim = 1f;
		pulse.time_delay = 1f;

		GameObject timer = Make.Obj("Timer", canvas, 100f, -240f);
		Make.Txt("Text_freeCoinsIn", timer, "MORE FREE COINS IN", 100f, -240f);
		timer.AddComponent<TimerHandler>().timerTXT = Make.Txt("Text_timer", timer, string.Empty, 100f, -255f);

		// The dialogs, over the menu.
		GameObject dialogs = Make.Obj("Canvas_dialogs");
		dialogs.AddComponent<Canvas>();

		// The store comes in from below (Dialog_Animation moves it to (0, 0, -1) and back).
		GameObject store = Make.Obj("dialogStore", dialogs, 0f, -600f, -1f);
		Dialog_Animation da = store.AddComponent<Dialog_Animation>();
		da.panel = Make.Img("Panel_store", store, "window", 0f, -600f, -1f).gameObject;
		da.panel.SetActive(false);
		Make.Txt("Text_storeTitle", store, "STORE", 0f, -380f);
		for (int i = 0; i < 6; i++)
		{
			// Rows go down 60 at a time from y -450: i = 0 gives -450 and i = 5 gives -750.
			// Buttons are named 1 to 6 while item_index runs 0 to 5.
			float y = -600f + 150f - 60f * i;
			// Made with no listener, since the Text_Store_item whose Cliked it calls exists only
			// after the next line.
			Button b = Make.Btn("Button_item_" + (i + 1), store, "coins", -60f, y, null);
			Text_Store_item item = Make.Txt("Text_price_" + (i + 1), b.gameObject, string.Empty, 60f, y).gameObject.AddComponent<Text_Store_item>();
			item.item_index = i;
			b.onClick.AddListener(item.Cliked);
			da.buttons.Add(b);
		}
		// The close button goes into da.buttons after the six items, so the list holds seven. Its
		// y of -380 is the title's.
		da.buttons.Add(Make.Btn("Button_closeStore", store, "close", 130f, -600f + 220f, da.Click_Close));
		Make.SetZ(store.transform, -1f);
		store.SetActive(false);

		// The cross-promotion popup: shown by LoadImage once XPromo has the promoted app's image.
		GameObject promo = Make.Obj("BRALEFEN_ads", dialogs);
		ButtonsHandlerBRALEFEN ph = promo.AddComponent<ButtonsHandlerBRALEFEN>();
		GameObject panel = Make.Img("Panel_promo", promo, "window", 0f, 0f).gameObject;
		ph.popUp = panel;
		// Made with no sprite and its Image disabled; a click on it runs ph.GO, the same as the
		// download button.
		GameObject adImage = Make.Img("Image_promo", promo, null, 0f, 20f).gameObject;
		adImage.GetComponent<Image>().enabled = false;
		adImage.AddComponent<Button>().onClick.AddListener(ph.GO);
		LoadImage li = adImage.AddComponent<LoadImage>();
		li.im = adImage.GetComponent<Image>();
		li.panel = panel;
		li.fakeButton = Make.Btn("Button_promoDownload", promo, "download", 0f, -180f, ph.GO).gameObject;
		li.closeButton = Make.Btn("Button_promoClose", promo, "close", 130f, 230f, ph.CloseADs).gameObject;
		li.logo = Make.Img("Image_promoLogo", promo, "logo_bralefen", 0f, -220f).gameObject;
		// In ScreenPrinter's depth test the lower z wins a cell, so the promo at -3 draws over the
		// store at -1.
		Make.SetZ(promo.transform, -3f);
		foreach (GameObject go in new GameObject[] { li.fakeButton, li.closeButton, li.logo })
			go.SetActive(false);
		// Of the promo, only the root and the image object stay active; the panel, both buttons
		// and the logo start hidden.
		panel.SetActive(false);

		ObjectsHandler_Main oh = Make.Obj("ObjectsHandler_Main").AddComponent<ObjectsHandler_Main>();
		oh.dialogStore = store;
		oh.Rewarded = rewarded;
		oh.fbButton = fb.gameObject;
		oh.Rings = rings;
	}

	/// <summary>
	/// Used for play and daily challenge, whose delays of 0.2 and 0.4 bring play in first.
	/// </summary>
	static void Scaled(Button b, float delay)
	{
		Scale s = b.gameObject.AddComponent<Scale>();
		s.activeAtStart = true;
		s.time_delay = delay;
	}

	/// <summary>
	/// Hands back the same component after adding its Fade, so a Make call can be wrapped where its
	/// result is assigned. T covers Button, Image and Text alike.
	/// </summary>
	static T Faded<T>(T c, float delay) where T : Component
	{
		c.gameObject.AddComponent<Fade>().time_delay = delay;
		return c;
	}
}
