/*
 * Keeps the player's coin balance, saved through SecurePlayerPrefs under "money", and the count of
 * rings cleared in the current game, and shows the balance on a child Text. Most methods are
 * reached by message name, and each of those does nothing in scene_game while the tutorial runs.
 * Spending and earning write the new balance back at once, and Save_money turns the rings
 * collected into coins.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rings.cs manages all keys and rings counters and how they update and change the values
/// </summary>

public class Rings : MonoBehaviour{

	private int rings_value = 10; // How many rings you get for each one collected
	private int money;			//How much money you have
	private int cost_change = 250;	// Price to change a piece
	private int cost_finder = 25; //Price to look after a piece inside falling queue

	private int rings_current;	//How many rings you've collected in that game you are playing
	private Text GO_text;
	private Animator ac;

	public int Cost_finder{
		get { return cost_finder; }
	}
	public int Cost_change{
		get { return cost_change; }
	}
	public int Money{
		get { return money; }
	}

	public int Rings_current{
		get { return rings_current; }
	}
	public int Rings_value{
		get { return rings_value; }
	}



	void Start () {
		ac = GetComponent<Animator>();
		ac.enabled = false;

		// While the startCoins flag is 0, the balance is seeded at 1000 and the flag is set to 1,
		// so later starts load the saved balance instead.
		if((SecurePlayerPrefs.GetInt("startCoins","START_COINS_KEY_PLACEHOLDER"))==0){
			SecurePlayerPrefs.SetInt("startCoins",1,"START_COINS_KEY_PLACEHOLDER");
			money=1000;
			SecurePlayerPrefs.SetInt("money",money,"MONEY_KEY_PLACEHOLDER");
		}else{
			money = SecurePlayerPrefs.GetInt("money","MONEY_KEY_PLACEHOLDER");
		}

		rings_current = GameManager.Instance.Data_rings_currentGame;

		GO_text = GetComponentInChildren<Text>();

	}

	void Update () {
		// Polls each frame and rewrites the label only when it differs from money; in the tutorial
		// game scene UpdateRingsCollected returns early, so the label keeps its old value.
		if(GO_text.text!=money.ToString()){
			UpdateRingsCollected();
		}
	}

	void GetDataFromPrefs(){

	}
	/// <summary>
	/// Subtracts 250 for a piece change or 25 for a finder, with no floor on the result: 200 coins
	/// minus 250 gives -50.
	/// </summary>
	void RemoveCoins(bool isChangePiece){
		if(SceneLoader.Instance.GetSceneLoaded()=="scene_game" && GameManager.Instance.isTutorial){return;}

		if(isChangePiece){
			money = money - cost_change;
		}else{
			money = money - cost_finder;
		}
		// Enabling the Animator starts its state machine; DeactiveAnimator turns it back off.
		ac.enabled = true;
		PlaySound_RemoveCoins();
		SecurePlayerPrefs.SetInt("money",money,"MONEY_KEY_PLACEHOLDER");
	}
	void AddRingsCoins(int moneyAdd){
		if(SceneLoader.Instance.GetSceneLoaded()=="scene_game" && GameManager.Instance.isTutorial){return;}

		// Reloads the stored balance before adding, so the sum starts from the saved value rather
		// than the in-memory one.
		money = SecurePlayerPrefs.GetInt("money","MONEY_KEY_PLACEHOLDER");
		money = money + moneyAdd;

		ac.enabled = true;
		PlaySound_AddCoins();
		SecurePlayerPrefs.SetInt("money",money,"MONEY_KEY_PLACEHOLDER");

	}
	
	/// <summary>
	/// Unlike AddRingsCoins, this adds to the in-memory balance and plays no sound or animation.
	/// </summary>
	void AddCoins(int toAdd){
		if(SceneLoader.Instance.GetSceneLoaded()=="scene_game" && GameManager.Instance.isTutorial){return;}

		money = money + toAdd;
		SecurePlayerPrefs.SetInt("money",money,"MONEY_KEY_PLACEHOLDER");

	}

	void AddRings(){
		if(SceneLoader.Instance.GetSceneLoaded()=="scene_game" && GameManager.Instance.isTutorial ){return;}

		// Each ring also bumps the combo counter and an achievement, and updates GameManager's
		// ring count for the game.
		rings_current++;
		ObjectsHandler.objects.comboGO.SendMessage("AddToCounter");
		SocialManager.Instance.SendMessage("UpgradeAchievement");
		GameManager.Instance.SendMessage("SetCurrentRings",rings_current);
	}

	void UpdateRingsCollected(){

		if(SceneLoader.Instance.GetSceneLoaded()=="scene_game" && GameManager.Instance.isTutorial){return;}

		GO_text.text = money.ToString();
	}


	void Save_money(){
		if(SceneLoader.Instance.GetSceneLoaded()=="scene_game" && GameManager.Instance.isTutorial ){return;}

		// Each ring is worth rings_value (10) coins, doubled in a daily game: 7 rings pay 70, or
		// 140 in a daily. CancelDaily is sent only after the doubling has been decided.
		int rings_finalValue = rings_value;
		if(GameManager.Instance.GET_isADaily()){
			rings_finalValue*=2;
		}

		GameManager.Instance.SendMessage("CancelDaily");

		money = money + (rings_current*rings_finalValue);
		SecurePlayerPrefs.SetInt("money",money,"MONEY_KEY_PLACEHOLDER");
	}

	public void DeactiveAnimator(){
		ac.enabled = false;
	}
	

	void PlaySound_RemoveCoins(){
		SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_coins_subtracted);
	}
	
	void PlaySound_AddCoins(){
		SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_coins_earned);

	}




}
