/*
 * Handles the in-game buttons and the Back key. During the tutorial, Update gates the buttons by
 * step: all three stay disabled below step 4, garbage comes on at step 4, and all three are set on
 * after it. Outside the tutorial, Escape has three cases. On game over it returns to the main
 * scene when no level-up or store dialog is open. Otherwise it closes the pause dialog if that is
 * open, or opens pause when no store, change or tutorial dialog is showing. New game and
 * back-to-main both cancel the daily run and send Reset and ResetStored before loading a scene.
 */
using UnityEngine;

public class Buttons_Handler_game : MonoBehaviour {

	public UnityEngine.UI.Button garbage;
	public UnityEngine.UI.Button finder;
    public UnityEngine.UI.Button pause;

    private string message = "#dropa! ";

	void Start()
	{
			
	}

	void Update()
	{
		if (Singleton<GameManager>.Instance.isTutorial)
		{
			if (finder.enabled) finder.enabled = false;
			if (pause.enabled) pause.enabled = false;

			if (Singleton<GameManager>.Instance.tutorial_step < 4)
			{
				if (finder.enabled) finder.enabled = false;
				if (pause.enabled) pause.enabled = false;
				if (garbage.enabled) garbage.enabled = false;
			}
			else if (Singleton<GameManager>.Instance.tutorial_step == 4)
			{
				if (finder.enabled) finder.enabled = false;
				if (pause.enabled) pause.enabled = false;
				if (!garbage.enabled) garbage.enabled = true;
			}
			else if (Singleton<GameManager>.Instance.tutorial_step > 4)
			{
				if (!finder.enabled) finder.enabled = true;
				if (!pause.enabled) pause.enabled = true;
				if (!garbage.enabled) garbage.enabled = true;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<GameManager>.Instance.isTutorial)
		{
		
			if (Singleton<GameManager>.Instance.isGameOver)
			{
				if (!ObjectsHandler.objects.dialog_LevelUP.activeSelf && !ObjectsHandler.objects.dialogStore.activeSelf)
				{
					BackToMain ();
				}
			}
			else if (ObjectsHandler.objects.dialog_Pause.activeSelf)
			{
				ObjectsHandler.objects.dialog_Pause.GetComponent<Dialog_Animation>().Click_Close();
			}
			else if (!ObjectsHandler.objects.dialog_Pause.activeSelf && !ObjectsHandler.objects.dialogStore.activeSelf && ObjectsHandler.objects.ChangeContainer.transform.localScale == Vector3.zero && !ObjectsHandler.objects.dialogTut.activeSelf)
			{
				Click_Pause ();
			}
		}
	}

	private void ActiveButtons()
	{
		garbage.enabled = true;
		finder.enabled = true;
		pause.enabled = true;
	}

	public void Click_Pause()
	{
		// Pause is refused while the piece or the grid reports a touch in progress.
		if (ObjectsHandler.objects.Piece.GetComponent<Piece> ().isTouched || ObjectsHandler.objects.Grid.GetComponentInChildren<RotateGrid>().isTouched)
			return;

		ObjectsHandler.objects.dialog_Pause.SetActive (true);
	}

	public void Click_NewGame()
	{
		Singleton<GameManager>.Instance.SendMessage("CancelDaily");
		Singleton<GameManager>.Instance.SendMessage("Reset");
		Singleton<GameManager>.Instance.SendMessage("ResetStored");
        Singleton<SceneLoader>.Instance.Load_Scene_Game();
	}

	public void Click_Main()
	{
		Singleton<SceneLoader>.Instance.Load_Scene_Main();
	}

	public void Click_ach()
	{
		Singleton<SocialManager>.Instance.ShowAchievement();
	}

	public void Click_gameCenter()
	{
		Singleton<SocialManager>.Instance.ShowLeaderBoard();
	}

	public void Click_shop()
	{
		ObjectsHandler.objects.dialogStore.SetActive(true);
	}

	public void Click_noAds()
	{
		// Passes product index 6 to the purchase manager, the same index the main-menu no-ads
		// button passes.
		Singleton<IAPManager>.Instance.ClickBuy(6);
	}

    public void Click_RWD50()
    {
        // Disabling the button before the ad is shown means further presses are ignored while it
        // plays.
        ObjectsHandler.objects.rewarded50.GetComponent<UnityEngine.UI.Button>().enabled = false;
        ShowRW();
    }

	public void BackToMain()
	{
		Singleton<GameManager>.Instance.SendMessage("CancelDaily");
		Singleton<GameManager>.Instance.SendMessage("Reset");
		Singleton<GameManager>.Instance.SendMessage("ResetStored");
		Singleton<SceneLoader>.Instance.Load_Scene_Main();
	}

    private void ShowRW()
    {
        // false is passed as the Rewarded_SHOW argument here; the main menu sends true.
        Singleton<AdsManager>.Instance.SendMessage("Rewarded_SHOW", false);
    }

    public void Click_SHARE()
    {
        Share();
    }

    private void Share()
    {
        // The share text joins the fixed tag, the game manager's result, the localized points word
        // and the share link, separated by spaces.
        MobileNative.ShareScreenshot(message + Singleton<GameManager>.Instance.ShareResult + " " +
                Singleton<LocalizationManager>.Instance.points + " " + Singleton<LinksManager>.Instance.Link_SHARE
        );
    }
}
