/*
 * Reveals the localized completion text a few characters per frame, with a typing sound. Start
 * splits the text into one-character strings and computes how many frames the reveal takes. Update
 * appends the next chunk each frame, and on the last frame sets the full text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TypeWriter : MonoBehaviour {

	private Text textUI;
	private string currenText;
	private string textToWrite = string.Empty;
	public List<string> list_single_characters;

	public float duration;
	public int charsPerUpdate;
	public int currentUpdateNumber;
	public int numOfUpdates;
	public bool toCheck;
	public string stringToAdd;
	public int num_typeSound;
	// Use this for initialization
	void Start () {
		this.num_typeSound = 0;
		this.currentUpdateNumber = -1;
		this.toCheck = false;
		this.textUI = this.GetComponent<Text> ();
		this.currenText = string.Empty;
		this.list_single_characters = new List<string> ();

		// Only an object named "title" gets text and starts typing.
		if (this.gameObject.name == "title") {
			this.textToWrite = Singleton<LocalizationManager>.Instance.tutorial_Complete;
		}

		this.PopulateList (textToWrite);

		// For example, 23 characters at 5 per update gives f = 4.6 and numOfUpdates = 4. Frames 0
		// to 3 add 20 characters, and frame 4 writes the whole text, supplying the last 3.
		float f = (float)this.list_single_characters.Count / this.charsPerUpdate;
		// duration is only an estimate from the Start frame's deltaTime, and Update never reads
		// it.
		this.duration = f * Time.deltaTime;
		this.numOfUpdates = (int)f;
		if (this.numOfUpdates > 0 && this.gameObject.name == "title") {
			this.toCheck = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.toCheck) {

			this.currentUpdateNumber++;

			this.num_typeSound++;
			// Cycles 1 to 6 to pick a different typing sound each frame.
			if (this.num_typeSound > 6) {
				this.num_typeSound = 1;
			}

			this.stringToAdd = string.Empty;
			if (this.currentUpdateNumber >= this.numOfUpdates) {
				// The final write covers leftover characters that do not fill a whole chunk.
				if (this.textUI.text != this.textToWrite) {
					this.textUI.text = this.textToWrite;
				}
				this.toCheck = false;
			} else {
				for (int i = this.currentUpdateNumber * this.charsPerUpdate; i < (this.currentUpdateNumber + 1) * this.charsPerUpdate; i++) {
					this.stringToAdd += this.list_single_characters [i];
				}
				this.textUI.text += this.stringToAdd;
				Singleton<SoundsManager>.Instance.PLAY_sound_type(this.num_typeSound);
			}
		}
	}

	private void PopulateList(string text){
		char [] seperateed = text.ToCharArray ();
		for (int i = 0; i < seperateed.Length; i++) {
			
			this.list_single_characters.Add(seperateed [i].ToString()); 
		}
	}



}
