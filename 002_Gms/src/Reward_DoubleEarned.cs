/*
 * Shows the double-coins button only while AdsManager reports that a rewarded ad is loaded, and a
 * click asks AdsManager to show that ad. SetActiveText hides the button, sends Double to the
 * level, and adds half of the level's coins to the saved money balance. It then reveals the earned
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reward_DoubleEarned : MonoBehaviour
{
    public GameObject buttonRW;
    public GameObject textGO;
    public GameObject level;

    public Text bt_Text;
    public Text text_earned;

    private bool IsToUpdate = true;

    private void Start()
    {
        IsToUpdate = true;

        bt_Text.text = Singleton<LocalizationManager>.Instance.doubleEarned;
        text_earned.text = Singleton<LocalizationManager>.Instance.rewardDouble;
    }

    private void Update()
    {
        if (IsToUpdate)
        {
            if (!Singleton<AdsManager>.Instance.isLoadedRewarded() && buttonRW.activeSelf)
            {
                buttonRW.SetActive(false);
            }
        
            if (Singleton<AdsManager>.Instance.isLoadedRewarded() && !buttonRW.activeSelf)
            {
                buttonRW.SetActive(true);
            }
        }
    }

    public void clickButton()
    {
        // Polling stops here, so the button is not shown again while the ad runs.
        IsToUpdate = false;
        Singleton<AdsManager>.Instance.SendMessage("Rewarded_SHOW", true);
    }

    void SetActiveText()
    {
        buttonRW.SetActive(false);
        level.SendMessage("Double");
        int coins = level.GetComponent<Level>().CoinsNewLevel;
        int moneyPoints = SecurePlayerPrefs.GetInt("money", "MONEY_KEY_PLACEHOLDER");

		// Integer division: 25 coins adds 12.
		moneyPoints += (coins / 2);
		SecurePlayerPrefs.SetInt ("money", moneyPoints, "MONEY_KEY_PLACEHOLDER");
 
        // The text is revealed by restoring its scale, not by activating it.
        textGO.transform.localScale = Vector3.one;
    }
}
