/*
 * Shows the coins earned on the game-over screen. Each frame it mirrors Rings_current times
 * coinsPerRing until AddValueNewLevel or AddBuy adds a bonus; that bonus stops the mirroring,
 * plays the coin sound and enables the Animator. StopAnimation turns the Animator off again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver_coins : MonoBehaviour
{
    public Text label, txt_value;
    int value;

    GameObject reference;

    public GameObject level;

    int coinsPerRing;
    bool startUpdate = true;

    void Start()
    {
        value = 0;
        label.text = LocalizationManager.Instance.coins;

        reference = GameObject.Find("Rings");
        coinsPerRing = reference.GetComponent<Rings>().Rings_value;

        if (GameManager.Instance.GET_isADaily())
        {
            // In a daily game the rate doubles: 3 rings at a Rings_value of 10 show 60 instead of
            // 30.
            coinsPerRing = coinsPerRing * 2;
        }
    }

    void Update()
    {
        if (startUpdate)
		{
			if (value != reference.GetComponent<Rings>().Rings_current * coinsPerRing)
			{
				value = reference.GetComponent<Rings>().Rings_current * coinsPerRing;

			}
		}
		// The label is written only when the number changes, not on every frame.
		if (txt_value.text != value.ToString())
			txt_value.text = value.ToString();
    }

    void AddValueNewLevel()
    {
        // Stops the mirroring first, so the added bonus is not overwritten on the next frame.
        startUpdate = false;
        value = value + level.GetComponent<Level>().CoinsNewLevel;
        PlaySound_AddCoins();
        GetComponent<Animator>().enabled = true;
    }

    private void AddBuy(int coinsToAdd)
    {
        startUpdate = false;
        value = value + coinsToAdd;
        PlaySound_AddCoins();
        GetComponent<Animator>().enabled = true;
    }

    public void StopAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }

    private void PlaySound_AddCoins()
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_coins_earned);
    }
}
