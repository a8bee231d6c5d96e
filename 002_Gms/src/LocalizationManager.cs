/*
 * Loads the player's language and the UI texts for the main, game and settings scenes, and keeps
 * them as public fields that other code reads. Start picks a language code from the device's
 * system language and switches the SmartLocalization LanguageManager to it. It then copies each
 * translated text, looked up by key, into its field. Start also restores seven store price strings
 * from PlayerPrefs; SavePrices writes them back only once, guarded by a flag saved with
 * PlayerPrefsX. As a Singleton subclass, the object survives scene loads, so the fields stay
 * filled in every scene.
 */
using UnityEngine;
using System;
using SmartLocalization;

/*
 * LocalizationManager
 * 
 * This class provides all languages words and variables to be used for every cs file 
 * 
*/
public class LocalizationManager : Singleton<LocalizationManager> {
	#region Variables
	/// <summary>
	/// Code chosen by SetLanguage, such as "fr" or "zh-CN"; null until Start runs.
	/// </summary>
	string language;
    /// <summary>
    /// Cached SmartLocalization instance; Start must set it before any SetScene method runs,
    /// because those methods call GetTextValue on it.
    /// </summary>
    LanguageManager languageManager;

    // MAIN SCENE VARIABLES
    public string level;
    /// <summary>
    /// Each text field holds the value returned for its key during Start and is never refreshed, so
    /// a later language switch inside LanguageManager does not change these values.
    /// </summary>
    public string dailyMatch;
    public string dialog_store_title;
    public string moreFreeCoinsIN;

    // PRICES
    public bool isStoredPrices;

    // SCENE GAME VARIABLES
    public string pause;
    public string newGame;
    public string _continue;
    public string mainMenu;
    public string rings;
    public string score;
    public string coins;
    public string bestScore;
    public string gameOver;
    public string awesome;
    public string swapPiece;
    public string bestOffer;
    public string ads;
    public string doubleEarned;
    public string rewardDouble;
    public string tutorial_dragDrop;
    public string tutorial_DragPiece;       // tutorial general
    public string tutorial_Complete;
    public string tutorial_Rotate;
    public string tutorial_Select;
    public string tutorial_tap;
    public string tutorial_tapPiece;        // tutorial special
    public string tutorial_Complete2;
    public string tutorial_gotIt;
    public string tomorrow;
    public string levelUp;
    public string points;
    public string free;
    public string nextPiece;
    /// <summary>
    /// Store prices are read in Start from PlayerPrefs keys price_1 to price_7 and are empty
    /// strings until something stores them; SavePrices persists them.
    /// </summary>
    public string price_1;
    public string price_2;
    public string price_3;
    public string price_4;
    public string price_5;
    public string price_6;
    public string price_7;


    // SCENE SETTINGS VARIABLES
    public string restorePurchases;
    public string artAndGameDesign;
    public string programming;
    public string musicBy;
    public string getSoundTrack;
    public string version;
    #endregion

    #region Properties
    /// <summary>
    /// Read-only view of the chosen language code; null before Start.
    /// </summary>
    public string Language               {
		    get {return language;}
		}
	#endregion

	#region Monobehaviour Methods
	void Start () {

        languageManager = LanguageManager.Instance;

        // Must run before ChangeLanguage, which takes the code this call sets.
        SetLanguage(Application.systemLanguage);

		// Set the different languages which will be used
        languageManager.ChangeLanguage (language);

        // Method for the strings depending on the scene_name
        SetSceneMainStrings();
        // The three setters run after ChangeLanguage so that the fields receive the texts of the
        // chosen language.
        SetSceneGameStrings();
        SetSceneSettings();

        // PRICES
        isStoredPrices = PlayerPrefsX.GetBool("isStoredPrices", false);
        // A price that was never saved comes back as an empty string, so an empty field means
        // nothing is stored under that key.
        price_1 = PlayerPrefs.GetString("price_1", string.Empty);
        price_2 = PlayerPrefs.GetString("price_2", string.Empty);
        price_3 = PlayerPrefs.GetString("price_3", string.Empty);
        price_4 = PlayerPrefs.GetString("price_4", string.Empty);
        price_5 = PlayerPrefs.GetString("price_5", string.Empty);
        price_6 = PlayerPrefs.GetString("price_6", string.Empty);
        price_7 = PlayerPrefs.GetString("price_7", string.Empty);
    }

    /// <summary>
    /// Writes the seven price fields to PlayerPrefs the first time it is called. The flag it sets
    /// is also saved, so every later call, in this run or in any later one, does nothing and the
    /// first stored prices stay.
    /// </summary>
    public void SavePrices() {

        if (!isStoredPrices)
        {
            PlayerPrefs.SetString("price_1", price_1);
            PlayerPrefs.SetString("price_2", price_2);
            PlayerPrefs.SetString("price_3", price_3);
            PlayerPrefs.SetString("price_4", price_4);
            PlayerPrefs.SetString("price_5", price_5);
            PlayerPrefs.SetString("price_6", price_6);
            PlayerPrefs.SetString("price_7", price_7);

            // Set both in memory and in PlayerPrefsX, so the rest of this session and Start in
            // later sessions both see the prices as stored.
            isStoredPrices = true;
            PlayerPrefsX.SetBool("isStoredPrices", true);
        }
        
    }

    /// <summary>
    /// Does nothing; calling Singleton&lt;LocalizationManager&gt;.Instance.Initialize() only forces
    /// the Instance getter to find or create the object.
    /// </summary>
    public void Initialize() { }

    /**
        Method:  SetLanguage
        Description:
            Gets the device language. Default language is "en"
    **/
    void SetLanguage(SystemLanguage _language) {

        // Maps Unity's SystemLanguage to a language code. For example, SystemLanguage.Chinese
        // falls through to the ChineseSimplified case and gets "zh-CN", while an unlisted value
        // such as SystemLanguage.Dutch reaches default and gets "en".
        switch (_language) {
        case SystemLanguage.Chinese:
        case SystemLanguage.ChineseSimplified: language="zh-CN";break;
        case SystemLanguage.ChineseTraditional: language="zh-CHT";break;

        case SystemLanguage.French: language="fr";break;
        case SystemLanguage.German: language="de";break;
        case SystemLanguage.Italian: language="it";break;
        case SystemLanguage.Japanese: language="ja-JP";break;
        case SystemLanguage.Korean: language="ko-KR";break;
        case SystemLanguage.Portuguese: language="pt";break;
        case SystemLanguage.Spanish: language="es";break;
        case SystemLanguage.Russian: language="ru";break;

        default : language = "en";break;
		}

    }

    /**
        Method:  SetSceneMainStrings
        Description:
            This method assigns the language variable to every string on the main scene
    **/
    void SetSceneMainStrings() {

        // Each key is looked up in the current language and the result is stored exactly as
        // returned, with no fallback text in this code.
        dailyMatch = languageManager.GetTextValue("BRALEFEN.DailyChallenge");
        level = languageManager.GetTextValue("BRALEFEN.Level");
        dialog_store_title = languageManager.GetTextValue("BRALEFEN.Store");
        bestOffer = languageManager.GetTextValue("BRALEFEN.BestOffer");
        ads = languageManager.GetTextValue("BRALEFEN.Ads");
        moreFreeCoinsIN = languageManager.GetTextValue("BRALEFEN.FreeCoinsIN");
        tomorrow = languageManager.GetTextValue("BRALEFEN.Tomorrow");

    }

    /**
        Method:  SetSceneGameStrings
        Description:
            This method assigns the language variable to every string on the game scene
    **/
    void SetSceneGameStrings() {

        pause = languageManager.GetTextValue("BRALEFEN.Pause");
        _continue = languageManager.GetTextValue("BRALEFEN.Continue");
        newGame = languageManager.GetTextValue("BRALEFEN.NewGame");
        rings = languageManager.GetTextValue("BRALEFEN.Rings");
        score = languageManager.GetTextValue("BRALEFEN.Score");
        coins = languageManager.GetTextValue("BRALEFEN.Coins");
        gameOver = languageManager.GetTextValue("BRALEFEN.GameOver");
        bestScore = languageManager.GetTextValue("BRALEFEN.BestScore");
        mainMenu = languageManager.GetTextValue("BRALEFEN.MainMenu");
        awesome = languageManager.GetTextValue("BRALEFEN.Awesome");
        swapPiece = languageManager.GetTextValue("BRALEFEN.SwapPiece");
        doubleEarned = languageManager.GetTextValue("BRALEFEN.DoubleEarned");
        rewardDouble = languageManager.GetTextValue("BRALEFEN.RewardDouble");
        tutorial_Complete = languageManager.GetTextValue("BRALEFEN.Tutorial.Complete");
        tutorial_dragDrop = languageManager.GetTextValue("BRALEFEN.Tutorial.DragNDrop");
        tutorial_DragPiece = languageManager.GetTextValue("BRALEFEN.Tutorial.DragPiece");
        tutorial_Rotate = languageManager.GetTextValue("BRALEFEN.Tutorial.RotateGrid");
        tutorial_Select = languageManager.GetTextValue("BRALEFEN.Tutorial.SelectNewPiece");
        tutorial_tap = languageManager.GetTextValue("BRALEFEN.Tutorial.Tap");
        tutorial_tapPiece = languageManager.GetTextValue("BRALEFEN.Tutorial.TapPiece");
        tutorial_Complete2 = languageManager.GetTextValue("BRALEFEN.Tutorial.Complete2");
        tutorial_gotIt = languageManager.GetTextValue("BRALEFEN.GotIt");
        levelUp = languageManager.GetTextValue("BRALEFEN.LevelUp");
        points = languageManager.GetTextValue("BRALEFEN.Points");
        free = languageManager.GetTextValue("BRALEFEN.Free");
        nextPiece = languageManager.GetTextValue("BRALEFEN.NextPiece");

    }

    /**
        Method:  SetSceneSettings
        Description:
            This method assigns the language variable to every string on the settings scene
    **/
    void SetSceneSettings() {

        // Settings-scene texts are filled in the same pass as the other scenes, not when the
        // settings scene loads.
        restorePurchases = languageManager.GetTextValue("BRALEFEN.RestorePurchases");
        artAndGameDesign = languageManager.GetTextValue("BRALEFEN.ArtDesing");
        programming = languageManager.GetTextValue("BRALEFEN.Programming");
        musicBy = languageManager.GetTextValue("BRALEFEN.MusicBy");
        getSoundTrack = languageManager.GetTextValue("BRALEFEN.GetSound");
        version = languageManager.GetTextValue("BRALEFEN.Version");

    }

	#endregion
}
