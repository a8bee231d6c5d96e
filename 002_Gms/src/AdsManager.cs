/*
 * Drives the ad network: Initialize starts it, the banner and the interstitial show only while
 * NoAds is 0, and a rewarded video watched to the end pays its reward: in a game after
 * Rewarded_SHOW(true) the level-up dialog doubles its coins, otherwise the player gets 50 coins.
 * NoAds is the no-ads flag stored under "no" (PlayerLogo reads it too); SetNOAds sets it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : Singleton<AdsManager> {

	private string gameId = "ADS_GAME_ID";
	private string placement_banner = "banner";
	private string placement_interstitial = "video";
	private string placement_rewarded = "rewardedVideo";

	private int coins_rewarded = 50;

	private bool isInitialized = false;
	private bool isDoubleReward = false;	// Rewarded_SHOW(true): nella partita raddoppia le monete del livello

	// 1 when no-ads was bought
	public int NoAds {
		get { return SecurePlayerPrefs.GetInt ("no", "<SECURE_PREFS_PASSWORD>"); }
	}

	public void Initialize () {
		if (!isInitialized) {
			isInitialized = true;
			Advertisement.Initialize (gameId, false);
		}
	}

	public bool isLoadedRewarded () {
		return Advertisement.IsReady (placement_rewarded);
	}

	void Banner_Show () {
		if (NoAds == 0)
			Advertisement.Banner.Show (placement_banner);
	}

	void Banner_Hide () {
		Advertisement.Banner.Hide ();
	}

	void Interstitial_SHOW () {
		if (NoAds == 0 && Advertisement.IsReady (placement_interstitial))
			Advertisement.Show (placement_interstitial);
	}

	void Rewarded_SHOW (bool _isDouble) {
		if (!isLoadedRewarded ())
			return;

		isDoubleReward = _isDouble;
		Advertisement.Show (placement_rewarded, new ShowOptions { resultCallback = HandleRewardedResult });
	}

	void SetNOAds () {
		SecurePlayerPrefs.SetInt ("no", 1, "<SECURE_PREFS_PASSWORD>");
		Banner_Hide ();
	}

	private void HandleRewardedResult (ShowResult result) {
		if (result != ShowResult.Finished) {
			Debug.Log ("Rewarded video not finished: " + result);
			return;
		}

		string scene = Singleton<SceneLoader>.Instance.GetSceneLoaded ();
		if (scene == "scene_game" && isDoubleReward) {
			ObjectsHandler.objects.dialog_LevelUP.GetComponentInChildren<Reward_DoubleEarned> ().SendMessage ("SetActiveText");
		} else {
			// Come un acquisto (IAPManager.Purchase)
			GameObject.Find ("Rings").SendMessage ("AddRingsCoins", coins_rewarded);
			if (scene == "scene_game" && Singleton<GameManager>.Instance.isGameOver)
				GameObject.Find ("Container_Coins").SendMessage ("AddBuy", coins_rewarded);
		}
	}
}
