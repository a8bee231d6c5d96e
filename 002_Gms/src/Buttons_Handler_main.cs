/*
 * Handles the main-menu buttons. Play, the daily challenge and the tutorial each disable every
 * button in list_buttonsGO before loading the game scene. The daily challenge also sends Reset,
 * ResetStored and PlayADaily to the game manager. The tutorial sets isTutorial and step 0. Escape
 * quits the application unless the store dialog is open.
 */
using UnityEngine;

public class Buttons_Handler_main : MonoBehaviour {

	public System.Collections.Generic.List<GameObject> list_buttonsGO;

	void Start()
	{
		
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !ObjectsHandler_Main.objects.dialogStore.activeSelf) {
			Application.Quit();
		}	
	}

	public void Click_rewarded()
	{
        // The rewarded offer is closed, the ad is requested, and the offer is marked so it does
        // not appear again today.
        ObjectsHandler_Main.objects.Rewarded.SendMessage("ExitForce");
        Singleton<AdsManager>.Instance.SendMessage("Rewarded_SHOW", true);
        ObjectsHandler_Main.objects.Rewarded.SendMessage("SetToNotAppearToday");
	}

	public void Click_play()
	{
		Deactive_or_Active_Buttons(false);
		Singleton<SceneLoader>.Instance.Load_Scene_Game();
	}

	public void Click_dailyChallenge()
	{
		Daily ();
	}

	private void Daily()
	{
		Deactive_or_Active_Buttons (false);
		Singleton<GameManager>.Instance.SendMessage("Reset");
		Singleton<GameManager>.Instance.SendMessage("ResetStored");
		Singleton<GameManager>.Instance.SendMessage("PlayADaily");
		Singleton<SceneLoader>.Instance.Load_Scene_Game ();
	}

	public void Click_shop()
	{
		ObjectsHandler_Main.objects.dialogStore.SetActive(true);
	}

	public void Click_gameCenter()
	{
		Singleton<SocialManager>.Instance.ShowLeaderBoard ();
	}

	public void Click_Achievement()
	{
		Singleton<SocialManager>.Instance.ShowAchievement ();
	}

	public void Click_settings()
	{
		Singleton<SceneLoader>.Instance.Load_Scene_Settings();
	}

	public void Click_tutorial()
	{
		Deactive_or_Active_Buttons (false);
		Singleton<GameManager>.Instance.isTutorial = true;
		Singleton<GameManager>.Instance.tutorial_step = 0;
		Singleton<SceneLoader>.Instance.Load_Scene_Game();
	}

	public void Click_NOADS()
	{
		Singleton<IAPManager>.Instance.ClickBuy(6);
	}

	private void Deactive_or_Active_Buttons(bool isToActive)
	{
		foreach (GameObject go in list_buttonsGO) {
			go.GetComponent<UnityEngine.UI.Button>().enabled = isToActive;
		}
	}

	public void Click_FB()
	{
		GoToFB ();
	}

	private void GoToFB()
	{

		// The FBL flag makes this run once: it is set to 1 before the link opens, so later taps
		// read 1 and do nothing.
		if (SecurePlayerPrefs.GetInt("FBL","FB_LIKE_PREFS_PASSWORD") == 0)
		{

			SecurePlayerPrefs.SetInt("FBL",1,"FB_LIKE_PREFS_PASSWORD");
			
			Singleton<LinksManager>.Instance.OpenURL(Singleton<LinksManager>.Instance.Link_FB);
			
			ObjectsHandler_Main.objects.fbButton.SetActive (false);
			
			ObjectsHandler_Main.objects.SendMessage("StopSearchFB");
			
			// Grants 250 rings after the link is opened and the button is hidden.
			ObjectsHandler_Main.objects.Rings.GetComponent<Rings>().SendMessage("AddRingsCoins",250);

		}

	}

}
