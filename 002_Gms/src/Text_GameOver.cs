/*
 * Shows the best-score label in Constants.colors_texts[1] when GameManager.WasABestScore is true,
 * and otherwise the game-over label in the text's own color. Start reads the flag, and Update
 * reapplies the label only when the flag changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_GameOver : MonoBehaviour {
	private Text text;
	private Color defaultColor;
	private Color bestColor;
	private bool wasBest;
	// Use this for initialization
	void Start () {
		this.wasBest = Singleton<GameManager>.Instance.WasABestScore;
		this.text = this.GetComponent<Text> ();
		// Saved before any recoloring so the game-over case can restore it.
		this.defaultColor = this.text.color;
		this.bestColor = Constants.colors_texts [1];
		this.SetColorAndLabel ();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.wasBest != Singleton<GameManager>.Instance.WasABestScore) { 
			this.wasBest = Singleton<GameManager>.Instance.WasABestScore;
			this.SetColorAndLabel ();
		}	
	}
	private void SetColorAndLabel(){
		if (this.wasBest) {
			this.text.text = Singleton<LocalizationManager>.Instance.bestScore;
			this.text.color = this.bestColor;
		} else {
			this.text.text = Singleton<LocalizationManager>.Instance.gameOver;
			this.text.color = this.defaultColor;
		}
	}
}
