/*
 * Plays the tic sound whenever a "slot" object enters this trigger, except the first contact,
 * which only arms it.
 */
using UnityEngine;

public class TicCollider : MonoBehaviour {

	private bool isToSound;

	// Use this for initialization
	void Start () {
		this.isToSound = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "slot") {

			if (!this.isToSound) {
				this.isToSound = true;
				return;
			} else {
				this.Play_sound_TIC ();
			}

		}
	}

	private void Play_sound_TIC(){
		Singleton<SoundsManager>.Instance.PLAY_sound (Singleton<SoundsManager>.Instance.sfx_tic);
	}
}
