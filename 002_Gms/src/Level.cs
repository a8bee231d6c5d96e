using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    [SerializeField] private int coinsNewLevel;
    private int currentLevel;
    private int limitLevel;
    private float perc;

    private Text levelTXT;
    private GameObject bar;

    private int totRings;
	private bool updateBar;
    public bool canUpdateLevel;

    public int CoinsNewLevel
    {
        get
        {
            return coinsNewLevel;
        }
    }

    public int CurrentLevel {
        get {
            return currentLevel;
        }
    }

    // Use this for initialization
    void Start()
    {
        coinsNewLevel = 0;
        updateBar = false;

        bar = GameObject.Find("Text_progress_bar");
        levelTXT = GameObject.Find("Text_level").GetComponent<Text>();

        totRings = SecurePlayerPrefs.GetInt("totalRings", "TOTAL_RINGS_KEY_PLACEHOLDER");
        currentLevel = SecurePlayerPrefs.GetInt("currentLevel", "CURRENT_LEVEL_PREFS_KEY");
		if (currentLevel == 0)
        {
            currentLevel = 1;
            SecurePlayerPrefs.SetInt("currentLevel", currentLevel, "CURRENT_LEVEL_PREFS_KEY");
        }
        else
        {
            int tmpTot = 0;

            //Calcolo i punti da raggiungere
            for (int i = 1; i <= currentLevel; i++)
            {
                tmpTot += 5 + (i * 5);
            }

            //Numero anelli totale dovrebbe essere superiore o uguale ai punti necessari per livellare
            if (totRings >= tmpTot)
            {
                //Ricavo il nuovo livello se effettivamente e' superiore
                currentLevel = GetLevel(tmpTot);
                SecurePlayerPrefs.SetInt("currentLevel", currentLevel, "CURRENT_LEVEL_PREFS_KEY");

                //Animazione di livello solo nella schermata di gameOver
                if (canUpdateLevel)
                {
                    Invoke("AppearNewLevel", 0.3f);
                }
            }
        }
		
		//Se ho modificato il livello Aggiorno
		if (currentLevel != SecurePlayerPrefs.GetInt("currentLevel", "CURRENT_LEVEL_PREFS_KEY"))
        {
            SecurePlayerPrefs.SetInt("currentLevel", currentLevel, "CURRENT_LEVEL_PREFS_KEY");
        }

        limitLevel = 5 + currentLevel * 5;
        SetPercentual();

        GameManager.Instance.SendMessage("SetLevel", currentLevel);
    }

    private void AppearNewLevel()
    {
        ObjectsHandler.objects.dialog_LevelUP.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (levelTXT.text != currentLevel.ToString())
            levelTXT.text = currentLevel.ToString();

        if (!updateBar)
        {
			if (bar.GetComponent<ProgressBar>().isReady)
			{
				updateBar = true;
				bar.SendMessage("AnimateBar", perc);
			}
        }
    }
	
	
	//
	// PRIVATE METHODS
	//
	private void SetPercentual()
    {
        int lastTot = 0;
        //Calcolo i punti del livello precedente
        for (int i = currentLevel - 1; i > 0; i--)
        {
            lastTot += 5 + (i * 5);
        }

        //Calcolo gli anelli del livello corrente
        int tmpV = totRings - lastTot;

        //Calcolo la percentuale
        perc = ((float)tmpV / limitLevel) * 100;

        Debug.Log("Percentual = " + perc);
    }
	
	private int GetLevel(int ringsToCheck)
    {
        bool findCoins = false;

        if (canUpdateLevel)
        {
            findCoins = true;
        }

        coinsNewLevel = 0;

        int ringsNeeded = ringsToCheck;
        int levelFound = currentLevel;
        bool trovato = false;

        //Fino a quando non trovo il livello giusto
        while (!trovato)
        {
            levelFound++;

            //Nel caso in cui sto cercando il livello associpandolo alla gui..
            if (findCoins)
            {
                coinsNewLevel = coinsNewLevel + ((250 * levelFound) / 2);
            }

            ringsNeeded += 5 + (levelFound * 5);

            if (ringsNeeded > totRings)
            {
                trovato = true;
            }
        }

        Debug.Log("Level found = " + levelFound);

        return levelFound;
    }

    private void Double()
    {
        coinsNewLevel = coinsNewLevel * 2;
    }
}
