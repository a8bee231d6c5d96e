/*
 * Drives the tutorial's on-screen instructions. In tutorial mode, Start hides the listed texts and
 * images by zeroing their alpha and shows tutorialHand_OUT. Update then shows the localized
 * message for the current tutorial_step from 0 to 5, replaying the scale-in animation whenever the
 * message changes. Once GameManager leaves tutorial mode, it clears the message, stops checking
 * and opens dialog_tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHandler : MonoBehaviour {

	public Text messageTXT;
	public Text[] hide_texts;
	public Image[] hide_images;
	public GameObject dialog_tutorial;
	private bool check;

	// Use this for initialization
	void Start () {
		// The message starts collapsed so it only appears through ActiveANIMATION.
		this.messageTXT.gameObject.transform.localScale = Vector3.zero;
		this.check = false;
		if (!Singleton<GameManager>.Instance.isTutorial) {
			this.messageTXT.text = string.Empty;
		} else {
			this.check = true;
			this.messageTXT.text = string.Empty;
			this.HideGUI (true);
			ObjectsHandler.objects.tutorialHand_OUT.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {
		if (this.check) {
			// Comparing with the current text makes each step's animation start once rather than
			// every frame, and steps outside 0 to 5 keep the previous message.
			if (Singleton<GameManager>.Instance.tutorial_step == 0 && this.messageTXT.text != Singleton<LocalizationManager>.Instance.tutorial_tapPiece) {
				this.messageTXT.text = Singleton<LocalizationManager>.Instance.tutorial_tapPiece;
				ActiveANIMATION ();
			}
			if (Singleton<GameManager>.Instance.tutorial_step == 1 && this.messageTXT.text != Singleton<LocalizationManager>.Instance.tutorial_dragDrop) {
				this.messageTXT.text = Singleton<LocalizationManager>.Instance.tutorial_dragDrop;
				ActiveANIMATION ();
			}
			if (Singleton<GameManager>.Instance.tutorial_step == 2 && this.messageTXT.text != Singleton<LocalizationManager>.Instance.tutorial_Rotate) {
				this.messageTXT.text = Singleton<LocalizationManager>.Instance.tutorial_Rotate;
				ActiveANIMATION ();
			}
			if (Singleton<GameManager>.Instance.tutorial_step == 3 && this.messageTXT.text != Singleton<LocalizationManager>.Instance.tutorial_DragPiece) {
				this.messageTXT.text = Singleton<LocalizationManager>.Instance.tutorial_DragPiece;
				ActiveANIMATION ();
			}
			if (Singleton<GameManager>.Instance.tutorial_step == 4 && this.messageTXT.text != Singleton<LocalizationManager>.Instance.tutorial_tap) {
				this.messageTXT.text = Singleton<LocalizationManager>.Instance.tutorial_tap;
				ActiveANIMATION ();
			}
			if (Singleton<GameManager>.Instance.tutorial_step == 5 && this.messageTXT.text != Singleton<LocalizationManager>.Instance.tutorial_Select) {
				this.messageTXT.text = Singleton<LocalizationManager>.Instance.tutorial_Select;
				ActiveANIMATION ();
			}

			// Runs only once, because check is cleared here.
			if (!Singleton<GameManager>.Instance.isTutorial) {
				this.check = false;
				this.messageTXT.text = string.Empty;
				this.EndAnimText ();
				this.dialog_tutorial.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Alpha is forced to exactly 0 or 1, discarding any partial alpha the elements had.
	/// </summary>
	private void HideGUI(bool isToHide){
		foreach (Text t in this.hide_texts) {
			
			Color c = t.color;
			if (isToHide) {
				c.a = 0;
			} else {
				c.a = 1.0f;
			}
			t.color = c;
		}

		foreach (Image im in this.hide_images) {

			Color c = im.color;
			if (isToHide) {
				c.a = 0;
			} else {
				c.a = 1.0f;
			}
			im.color = c;
		}
	}

	public void EndAnimText(){
		this.messageTXT.gameObject.transform.localScale = Vector3.zero;
		// The tween is stopped so an unfinished scale-in cannot grow the collapsed text again.
		iTween.Stop (this.messageTXT.gameObject);
	}

	public void ActiveANIMATION(){
		this.messageTXT.gameObject.transform.localScale = Vector3.zero;
		// Resets to zero, then scales to one over 0.5 seconds each time a new message is shown.
		iTween.ScaleTo (this.messageTXT.gameObject, Vector3.one, 0.5f);
	}
}
