using UnityEngine;
using UnityEngine.UI;

public class NewLevelsCoins : MonoBehaviour {

    public GameObject level;

    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();

        //Aggiungo i monete alla precedente
        int _tmp = level.GetComponent<Level>().CoinsNewLevel;
        int _tmpMoney = SecurePlayerPrefs.GetInt("money", "MONEY_KEY_PLACEHOLDER");

        _tmpMoney = _tmpMoney + _tmp;
        SecurePlayerPrefs.SetInt("money", _tmpMoney, "MONEY_KEY_PLACEHOLDER");
    }

    // Update is called once per frame
    void Update()
    {
        //Auto update coins
        if (text.text != "+" + level.GetComponent<Level>().CoinsNewLevel.ToString())
            text.text = "+" + level.GetComponent<Level>().CoinsNewLevel.ToString();
    }
}
