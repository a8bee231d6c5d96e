/*
 * Fades in the game-over panel. Start moves it off screen to x = 500, and nothing happens until
 * MoveIN sets the fade flag. On the first fading frame Update puts the panel back at its start
 * position. It then raises the shared Canvas group alpha by deltaTime each frame until alpha
 * reaches 1. Only then does it bring in the buttons and request an interstitial ad. Click_NewGame
 * disables the buttons before it resets the game manager and reloads the game scene.
 */
using UnityEngine;

public class Anim_Canvas_GameOver : MonoBehaviour {

    public GameObject panel;
    public UnityEngine.UI.Button[] buttons;
    public GameObject level;
    public GameObject piece;
    public GameObject placeHolders;

    private Vector3 startPos;
    private Vector3 outPos;

    private float alpha;
    private bool fade;
    private CanvasGroup canvas;

    void Start()
    {
        canvas = GameObject.Find("Canvas").GetComponent<CanvasGroup>();
        alpha = 0;
        fade = false;
        startPos = gameObject.transform.position;
        outPos = startPos;
        outPos.x = 500;
        gameObject.transform.position = outPos;
    }

    void Update()
    {
        if (fade)
        {
            // alpha is exactly 0 only before the first increment, so the position is restored
            // once, at the start of the fade.
            if (alpha == 0)
            {
                SetINPosition();
            }
            alpha += Time.deltaTime;
            // The clamp lets the exact equality test below succeed; for example 0.98 + 0.03 gives
            // 1.01, which is set to 1.
            if (alpha >= 1)
            {
                alpha = 1;
            }
            canvas.alpha = alpha;
            if (alpha == 1)
            {
                fade = false;
                ActiveButtons();
                Singleton<AdsManager>.Instance.SendMessage("Interstitial_SHOW");
            }
        }
    }

    public void MoveIN()
    {
        fade = true;
    }

    private void SetINPosition()
    {
        Debug.Log("SetPosition After animation canvas");
        gameObject.transform.position = startPos;
    }

    private void ActiveButtons()
    {
        ActiveAllButtons();
    }

    private void ActiveAllButtons()
    {
        foreach (UnityEngine.UI.Button button in buttons)
        {
            if (button.gameObject.GetComponent<Scale>())
            {
                button.gameObject.GetComponent<Scale>().ScaleBTAppear();
            }
        }

        // The rewarded button is shown only when the ad manager reports a loaded rewarded ad.
        if (Singleton<AdsManager>.Instance.isLoadedRewarded()) ObjectsHandler.objects.rewarded50.SetActive(true);

        ObjectsHandler.objects.google_Ach.GetComponent<Scale>().ScaleBTAppear();
    }

    private void DeactiveAllButtons()
    {
        foreach (UnityEngine.UI.Button button in buttons)
        {
            button.enabled = false;
        }
    }

    public void Click_NewGame()
    {
        // Disabling the buttons first means further taps on them are ignored while the scene
        // loads.
        DeactiveAllButtons();

        Singleton<GameManager>.Instance.SendMessage("Reset");

        Singleton<SceneLoader>.Instance.Load_Scene_Game();
    }
}
