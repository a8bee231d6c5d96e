/*
 * Dims or restores two UI images to show whether sounds or music are muted, and forwards taps to
 * the matching manager. isSound selects SoundsManager, otherwise AudioManager. Start builds a
 * fully opaque and a 0.3-alpha copy of each image's color. Update waits until both images are
 * fully opaque, then syncs them every frame with the manager's IsMute.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StateONOFF : MonoBehaviour {

	public Image[] images;
	public bool isSound;

	private bool canCheck;
	private List<Color> colorON;
	private List<Color> colorOff;
	private float offAlpha = 0.3f;

	// Use this for initialization
	void Start () {
		this.colorON = new List<Color> ();
		this.colorOff = new List<Color> ();
		this.canCheck = false;

		// Requires at least two images, and only indexes 0 and 1 are used.
		Color c1 = this.images [0].color;
		c1.a = 1.0f;
		Color c1_off = c1;
		c1_off.a = offAlpha;

		Color c2 = this.images [1].color;
		c2.a = 1.0f;
		Color c2_off = c2;
		c2_off.a = offAlpha;

		this.colorON.Add (c1);
		this.colorON.Add (c2);

		this.colorOff.Add (c1_off);
		this.colorOff.Add (c2_off);
	}
	
	// Update is called once per frame
	void Update () {

		if (this.images [0].color.a == 1.0f) {
			if (this.images [1].color.a == 1.0f) {
				// Once set, canCheck stays true even after the images are dimmed.
				this.canCheck = true;
			}
		}
		if (this.canCheck) {
			if (this.isSound) {

				if (Singleton<SoundsManager>.Instance.IsMute) {

					if (this.images [0].color != this.colorOff [0]) {
						this.images [0].color = this.colorOff [0];
					}

					if (this.images [1].color != this.colorOff [1]) {
						this.images [1].color = this.colorOff [1];
					}


				} else {
					if (this.images [0].color != this.colorON [0]) {
						this.images [0].color = this.colorON [0];
					
					}
					if (this.images [1].color != this.colorON [1]) {
						this.images [1].color = this.colorON [1];
					}
				}
			} else {
				if (Singleton<AudioManager>.Instance.IsMute) {

					if (this.images [0].color != this.colorOff [0]) {
						this.images [0].color = this.colorOff [0];
					}

					if (this.images [1].color != this.colorOff [1]) {
						this.images [1].color = this.colorOff [1];
					}


				} else {
					if (this.images [0].color != this.colorON [0]) {
						this.images [0].color = this.colorON [0];
					}
					if (this.images [1].color != this.colorON [1]) {
						this.images [1].color = this.colorON [1];
					}
				}
			}
		}
	}

	/// <summary>
	/// Only toggles the manager, and Update shows the new state on the next frame.
	/// </summary>
	public void ClikesChangeStatus(){
		if (this.isSound) {
			Singleton<SoundsManager>.Instance.ChangeSoundsStatus ();
		} else {
			Singleton<AudioManager>.Instance.ChangeSoundsStatus ();
		}
	}
}
