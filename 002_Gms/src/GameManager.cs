/*
 * Holds the game's session state as a singleton: daily-game flags, tutorial progress, the last
 * finished game's results and a snapshot of the running game that can be resumed after a restart.
 * Start loads the daily and tutorial status from player prefs and rolls the daily state over when
 * the day of year changes. It then clears the last-game results and reloads or empties the
 * resumable snapshot. During play, setters record points, rings, pieces, grid rotation and filled
 * slots, and SaveData writes them back when the application pauses. GameOver clears the snapshot,
 * adds the game's rings to the saved total and updates the top score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager> {
	private int rings_lastGame = 0;
	private int points_lastGame = 0;
	/// <summary>
	/// Set by GameOver when the score beats the stored top score and cleared by Reset, so once set
	/// it stays true until Reset runs.
	/// </summary>
	private bool wasABestScore = false;

	public bool isGameOver = false;

	/// <summary>
	/// Chosen in Start from the saved completion flag and turned off by addTutorialStep once the
	/// steps run out.
	/// </summary>
	public bool isTutorial = false;
	public int tutorial_step = 0;

   	// LEVELS

	private int level = 0;
   	/// <summary>
   	/// Number of helps for the current level, derived from the level in SetLevel.
   	/// </summary>
   	private int nLevelHelps = 0;

   	////// DAILY

   	public int daily_isDailyGame = 0;
   	/// <summary>
   	/// Day of year (1 to 366) that the daily state belongs to; Start reads 1000 when no day has
   	/// been saved yet.
   	/// </summary>
   	public int daily_currentDay = 0;
   	public int daily_available = 0;

   	public int Daily_isDailyGame {
   		get {return daily_isDailyGame;}
   	}
   	public int Daily_currentDay {
   		get {return daily_currentDay;}
   	}
   	public int Daily_available {
   		get {return daily_available;}
   	}

   	/// <summary>
   	/// Starting a daily uses up the day's availability, so GET_isDailyAvailable returns false until
   	/// the day rollover in Start sets it again.
   	/// </summary>
   	void PlayADaily(){
		daily_available = 0;
		daily_isDailyGame = 1;
   	}
   	void CancelDaily(){
		daily_isDailyGame = 0;
   	}


   	/// <summary>
   	/// The daily flags are stored as ints, and any nonzero value counts as true here and in
   	/// GET_isDailyAvailable.
   	/// </summary>
   	public bool GET_isADaily(){
   		if(daily_isDailyGame == 0){return false;}
   		return true;
   	}

   	public bool GET_isDailyAvailable(){
   		if(daily_available == 0){return false;}
   		return true;
   	}

   	/// <summary>
   	/// The two flags go through SecurePlayerPrefs, each with its own key, while the day number uses
   	/// plain PlayerPrefs.
   	/// </summary>
   	void SaveDailyStatus(){
		SecurePlayerPrefs.SetInt("dg_isaDgGame", daily_isDailyGame, "DAILY_GAME_KEY_PLACEHOLDER");
		PlayerPrefs.SetInt("cDay", daily_currentDay);
		SecurePlayerPrefs.SetInt("d_isav", daily_available, "DAILY_AVAILABLE_KEY_PLACEHOLDER");
   	}

   	////// DATA to be resumed

   	// -- GAMEPLAY

   	private bool data_gameRunning = false; 	// is game running

   	/// <summary>
   	/// Resumable snapshot of the running game: ResumeStored reads it back, SaveData writes it and
   	/// ResetStored returns every field to its empty value.
   	/// </summary>
   	private int data_rings_currentGame = 0;
   	private int data_points_currentGame = 0;

	private int data_type_piece = 0;
    private int data_indexToUse_piece = 0;

    private int data_type_next = 0;
    private int data_index_next = 0;

   	// -- SHARE

	private string shareResult = " ";

	/// <summary>
	/// Parallel lists: the name at each index pairs with the color at the same index, so every
	/// addition or removal must touch both.
	/// </summary>
	private List<string> data_filled_slots = new List<string>(); 	// first are the names
	private List<Color> data_colors_filled_slots = new List<Color>();	// second are the colors

	Vector3 data_gridRotation = Vector3.zero;

   	public int NLevelHelps {
   		get { return nLevelHelps; }
   	}

   	/// <summary>
   	/// Derives the help count in float math, but level*2/2 is evaluated in integers first. For
   	/// level 0 the ratio is 5/5 = 1, and 1*5 gives 5 helps. For level 2 the search number is 15 and
   	/// the start is 7, so 7/15 ≈ 0.467, times 7 ≈ 3.27, truncated to 3 helps.
   	/// </summary>
   	void SetLevel(int _level){
   		level = _level;

		float numbToLookFor = 5+level*5;
		float startingNumb = 5+level*2/2;
		float ratio = startingNumb/numbToLookFor;

		float resultPercentage = ratio*startingNumb;

   		nLevelHelps = (int)resultPercentage;
   	}


   	/// <summary>
   	/// Ignored while the tutorial is active, so this setter does not flag tutorial play as a
   	/// resumable game.
   	/// </summary>
   	void SetIsGameRunning(bool _isGameRunning){
   		if(!Singleton<GameManager>.Instance.isTutorial)
   			data_gameRunning = _isGameRunning;
   	}

   	void SetCurrentPoints(int _currentPoints){
   		data_points_currentGame = _currentPoints;
   	}

   	void SetCurrentRings(int _currentRings){
   		data_rings_currentGame = _currentRings;
   	}

   	void Set_currentRotation(Vector3 _vector){
   		data_gridRotation = _vector;
   	}

   	void Set_Piece_type(int _type){
   		data_type_piece = _type;
   	}

   	void Set_Piece_index(int _index){
   		data_indexToUse_piece = _index;
   	}

   	void Set_Next_type(int _type){
   		data_type_next = _type;
   	}

   	void Set_Next_index(int _index){
   		data_index_next = _index;
   	}

   	////// GETTERS

   	public string ShareResult {
   		get {return shareResult; }
   	}

   	public int Level {
   		get {return level;}
   	}

   	public Vector3 Data_gridRotation {
   		get { return data_gridRotation; }
   	}

   	public int Data_index_next {
   		get {return data_index_next; }
   	}

   	public int Data_type_next {
   		get {return data_type_next; }
   	}

   	public int Data_indexToUse_piece {
   		get {return data_indexToUse_piece; }
   	}

   	public int Data_type_piece {
   		get {return data_type_piece; }
   	}

   	public List<Color> Data_colors_filled_slots {
   		get {return data_colors_filled_slots;}
   	}

   	public List<string> Data_filled_slots {
   		get {return data_filled_slots;}
   	}

   	public int Data_points_currentGame {
   		get {return data_points_currentGame;}
   	}

   	/// <summary>
   	/// A saved true value is what makes ResumeStored reload the rest of the snapshot on the next
   	/// launch.
   	/// </summary>
   	public bool Data_gameRunning {
   		get {return data_gameRunning;}
   	}

   	public int Data_rings_currentGame {
   		get {return data_rings_currentGame;}
   	}

   	public bool WasABestScore {
   		get {return wasABestScore;}
   	}

  	public int Rings_lastGame {
   		get {return rings_lastGame;}
   	}

   	public int Points_lastGame {
   		get {return points_lastGame;}
   	}

   	/// <summary>
   	/// Returns Color.clear when the name is absent or the color list is too short to hold its
   	/// index. Callers therefore cannot tell an unknown slot from one stored as clear.
   	/// </summary>
   	public Color GetColor_Stores(string _name){
   		if(!data_filled_slots.Contains (_name))
   				return Color.clear;

   		int _index = data_filled_slots.IndexOf( _name );
   		if(data_colors_filled_slots.Count > _index)
	  			return data_colors_filled_slots[_index];

   		return Color.clear;
   	}



   	//////////////////////////////////////
	///////// Start
	//////////////////////////////////////
	void Start () {

   		daily_isDailyGame = SecurePlayerPrefs.GetInt("dg_isaDgGame", "DAILY_GAME_KEY_PLACEHOLDER"); 		// 1 true 0 false
   		// 1000 is the fallback when no day was saved, and a day of year never reaches it, so it
   		// marks a first launch.
   		daily_currentDay = PlayerPrefs.GetInt("cDay", 1000);	
   		daily_available = SecurePlayerPrefs.GetInt("d_isav", "DAILY_AVAILABLE_KEY_PLACEHOLDER");  		// 1 true 0 false

   		if( daily_currentDay == 1000){
   			// first time game been launched will get today
   			daily_currentDay = System.DateTime.Now.DayOfYear;
   			// First launch: the daily is available and none is in progress, and the values are
   			// saved at once so the 1000 fallback is not read again.
   			daily_available = 1;
   			daily_isDailyGame = 0;
   			SaveDailyStatus();
   		}
   		else
   		if( daily_currentDay != System.DateTime.Now.DayOfYear ){
   			// a day has passed
   			daily_currentDay = System.DateTime.Now.DayOfYear;
   			// A daily left unfinished on an earlier day is dropped and a new one offered. Only the
   			// day-of-year number is compared. This branch does not save, so the new values reach
   			// player prefs through SaveData.
   			if(daily_isDailyGame == 1){
   				// was playing a daily, clear it
   				daily_isDailyGame = 0;
   			}
   			daily_available = 1;
   		}
   		else{
   			// resume same day

   		}

   		///////// tutorial

   		if( !PlayerPrefsX.GetBool("Completed_tutorial" , false) ){
   			isTutorial = true;
   		}
   		else{
   			isTutorial = false;
   		}
   		tutorial_step = 0;

   		// Reset clears the last-game results first, and ResumeStored then either reloads the saved
   		// snapshot or empties it.
   		Reset();
   		ResumeStored();
	}

	//////////////////////////////////////
	///////// Update
	//////////////////////////////////////
	void Update () {

	}

	//////////////////////////////////////
	///////// Initialize
	//////////////////////////////////////

	public void Initialize(){

	}

	/// <summary>
	/// Ends the game. It clears the resumable snapshot in memory, reads the final rings and points
	/// from the scene objects and reports the score. It then adds the rings to the saved total and
	/// updates the top score. The cleared snapshot reaches player prefs on the next SaveData.
	/// </summary>
	void GameOver(){
		isGameOver = true;

		ResetStored();

		// get infos about this last game
   		rings_lastGame = ObjectsHandler.objects.Rings.GetComponent<Rings>().Rings_current;
   		points_lastGame = ObjectsHandler.objects.Points.GetComponent<Points>().Points_current;

		// Score as text for sharing, read through ShareResult.
		shareResult = "" + points_lastGame;

   		// send the score
   		Singleton<SocialManager>.Instance.SendMessage ("RecordAScore", points_lastGame);

   		// deal with score
   		int _total = SecurePlayerPrefs.GetInt("totalRings", "TOTAL_RINGS_KEY_PLACEHOLDER");
		int _bestScore = SecurePlayerPrefs.GetInt("topScore", "TOP_SCORE_KEY_PLACEHOLDER");

		// Example: a saved total of 400 plus 35 rings this game gives 435.
		_total += rings_lastGame;

		SecurePlayerPrefs.SetInt("totalRings", _total, "TOTAL_RINGS_KEY_PLACEHOLDER");
		ObjectsHandler.objects.Rings.SendMessage("Save_money");

		// The new score must be strictly greater. With a top score of 120, scoring 150 sets the
		// flag and stores 150, while scoring exactly 120 leaves both unchanged.
		if(_bestScore < points_lastGame){
			wasABestScore = true;
			SecurePlayerPrefs.SetInt("topScore", points_lastGame, "TOP_SCORE_KEY_PLACEHOLDER");
		}

		Play_sound_GameOver();

		// The gameplay container is sent MoveOut last, after the scores are saved.
		GameObject.Find ("Container_GamePlay").SendMessage ("MoveOut");
	}

	/// <summary>
	/// Each call advances one step. The sixth call takes the step to 6, which ends the tutorial,
	/// resets the counter to 0 and stores the completion flag that Start checks on later launches.
	/// </summary>
	public void addTutorialStep(){

		tutorial_step ++;

		if(tutorial_step > 5){
			isTutorial = false;

			tutorial_step = 0;
			if( !PlayerPrefsX.GetBool("Completed_tutorial" , false) ){
				PlayerPrefsX.SetBool("Completed_tutorial", true);
			}
		}
	}


	void Play_sound_GameOver(){
		Singleton<SoundsManager>.Instance.PLAY_sound( Singleton<SoundsManager>.Instance.sfx_gameOver );
	}

	/// <summary>
	/// Clears only the last-game results and the game-over flag; ResetStored handles the resumable
	/// snapshot.
	/// </summary>
	void Reset(){
		wasABestScore = false;
		rings_lastGame = 0;
		points_lastGame = 0;
		isGameOver = false;
	}

	/// <summary>
	/// Restores the snapshot only if the saved running flag is true; otherwise it resets
	/// everything, so no partial data from an older game survives.
	/// </summary>
	void ResumeStored(){

		// read if actually playing a game
		data_gameRunning = PlayerPrefsX.GetBool ("data_game_running", false);

		if(!data_gameRunning){
			ResetStored();
		}
		else{
			// 100 is the fallback here and also the value ResetStored writes, so a missing key and
			// a reset state read the same.
			data_type_piece = PlayerPrefs.GetInt ("data_type_piece", 100);
			data_indexToUse_piece = PlayerPrefs.GetInt ("data_index_piece", 100);
			
			data_type_next = PlayerPrefs.GetInt ("data_type_next",100);
			data_index_next = PlayerPrefs.GetInt("data_index_next",100);

			data_points_currentGame = SecurePlayerPrefs.GetInt("data_points" ,"DATA_POINTS_KEY_PLACEHOLDER");
			data_rings_currentGame = SecurePlayerPrefs.GetInt("data_rings", "DATA_RINGS_KEY_PLACEHOLDER");

			data_gridRotation = PlayerPrefsX.GetVector3("data_gridRotation", Vector3.zero);

			// Unlike ResetStored, the lists are cleared in place here, so a reference already
			// taken through the getters sees the restored contents.
			if(data_filled_slots == null)
				{ data_filled_slots = new List<string>(); }
			else{ data_filled_slots.Clear(); }

			if(data_colors_filled_slots == null)
				{ data_colors_filled_slots = new List<Color>(); }
			else{ data_colors_filled_slots.Clear(); }

			// Names and colors are stored as two separate arrays, and their pairing relies on
			// SaveData writing both from the aligned lists.
			string [] stringArrayWithDefault = PlayerPrefsX.GetStringArray("data_filled_names", string.Empty, 0);
			int i = 0;
			while(i < stringArrayWithDefault.Length){
				data_filled_slots.Add( stringArrayWithDefault[i] );
				i++;
			}
			stringArrayWithDefault = null;
	
	        Color [] colorsWithDefault = PlayerPrefsX.GetColorArray("data_filled_colors", Color.clear, 0);
	        i = 0;
	        while(i < colorsWithDefault.Length){
	        	data_colors_filled_slots.Add( colorsWithDefault[i] );
	        	i++;
	        }
		}
	}

	/// <summary>
	/// The lists are replaced with new instances after being cleared. References handed out earlier
	/// by Data_filled_slots or Data_colors_filled_slots keep pointing at the old, emptied lists.
	/// </summary>
	void ResetStored(){
		data_gameRunning = false;
		data_points_currentGame = 0;
		data_rings_currentGame = 0;
		
		data_type_next = 100;
		data_type_piece = 100;
		
		data_indexToUse_piece = 100;
		data_index_next = 100;

		data_gridRotation = Vector3.zero;

		if(data_colors_filled_slots != null){
			data_colors_filled_slots.Clear();
			data_colors_filled_slots = new List<Color>();
		}
		else{
			data_colors_filled_slots = new List<Color>();
		}

		if(data_filled_slots != null){
			data_filled_slots.Clear();
			data_filled_slots = new List<string>();
		}else{
			data_filled_slots = new List<string>();
		}
	}

	/// <summary>
	/// An unknown name is ignored. A slot is removed only when a color exists at the same index, so
	/// this removal does not put the two lists out of step.
	/// </summary>
	void RemoveFilled_toStore(string _name){
		if(!data_filled_slots.Contains (_name))
			return;

		// if found in the list
		int _index = data_filled_slots.IndexOf( _name );

		if(data_colors_filled_slots.Count > _index){
	  		// remove both
	  		data_filled_slots.RemoveAt(_index);
	  		data_colors_filled_slots.RemoveAt(_index);
	  	}

	}

	/// <summary>
	/// A duplicate name is ignored, keeping one color per name; otherwise the name and the color
	/// are appended together at the same index.
	/// </summary>
	public void AddFilled_toStore(string _name, Color _color){
		if(data_filled_slots.Contains (_name))
			{ return; } // already there
		
		data_filled_slots.Add( _name );
		data_colors_filled_slots.Add(_color);
	}

	/// <summary>
	/// The running flag is saved with the snapshot so ResumeStored knows whether the rest is worth
	/// reading. The daily status is written here too.
	/// </summary>
	void SaveData(){
		PlayerPrefsX.SetBool ("data_game_running", data_gameRunning);
		PlayerPrefs.SetInt ("data_type_piece", data_type_piece);
		PlayerPrefs.SetInt ("data_index_piece", data_indexToUse_piece);
		PlayerPrefs.SetInt ("data_type_next", data_type_next);
		PlayerPrefs.SetInt("data_index_next", data_index_next);

		SecurePlayerPrefs.SetInt("data_points",data_points_currentGame, "DATA_POINTS_KEY_PLACEHOLDER");
		SecurePlayerPrefs.SetInt ("data_rings", data_rings_currentGame, "DATA_RINGS_KEY_PLACEHOLDER");

		PlayerPrefsX.SetStringArray("data_filled_names", data_filled_slots.ToArray());
		PlayerPrefsX.SetColorArray("data_filled_colors", data_colors_filled_slots.ToArray());

		PlayerPrefsX.SetVector3 ("data_gridRotation", data_gridRotation);

		SaveDailyStatus();
	}

	/// <summary>
	/// Saves on each pause message from Unity, so the snapshot and daily status in player prefs
	/// match the moment of the pause.
	/// </summary>
	void OnApplicationPause() 
	{
		Debug.Log("SAVE");
		SaveData();
	}

	void OnApplicationQuit()
    {
    }



}
