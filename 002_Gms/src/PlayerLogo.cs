/*
 * Runs the splash screen. Awake reads saved preferences to set the "ft" flag, shows or hides xp,
 * and initialises AdsManager and SceneLoader. Update then waits up to 8 seconds, cutting the wait
 * short once a rewarded ad is loaded, and then loads the main scene if the tutorial was completed
 * or the game scene if not.
 */
using UnityEngine;


public class PlayerLogo : MonoBehaviour {

    private float timeToWait;

    private bool isTocheck;

    private bool completeTutorial;

    public GameObject xp; 

    void Awake()
    {
        completeTutorial = PlayerPrefsX.GetBool("Completed_tutorial", false);

        if (completeTutorial)
        {
            PlayerPrefs.SetInt ("ft", 1);
        }

        // xp is visible only when the stored secure value "no" reads 0.
        if (SecurePlayerPrefs.GetInt ("no", "<SECURE_PREFS_PASSWORD>") == 0)
        {
            xp.SetActive(true);
        } 
        else 
        {
            xp.SetActive(false);
        }

        Singleton<AdsManager>.Instance.Initialize();
        Singleton<SceneLoader>.Instance.Initialize();
    }

    void Start()
    {
        timeToWait = 8.0f;

        Singleton<SceneLoader>.Instance.Initialize();
    }

    void Update()
    {
        if(timeToWait>0)
        {
            timeToWait -= Time.deltaTime;

            // A loaded rewarded ad ends the wait early, so a fast ad load skips the rest of the 8
            // seconds.
            if(timeToWait>0 && Singleton<AdsManager>.Instance.isLoadedRewarded())
            {
                timeToWait = 0f;
            }
        }
        else
        {
            // Once the timer is at zero, this branch runs on every following frame.
            if (completeTutorial)
                Singleton<SceneLoader>.Instance.Load_Scene_Main();
            else
                Singleton<SceneLoader>.Instance.Load_Scene_Game();
        }
    }
}
