/*
 * Steps an Image through the barStatus sprites, one per frame, up to the sprite that matches a
 * percentage. AnimateBar sets that target and schedules SetToUpdate after time_delay, and from
 * then on Update advances index until it equals the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {
	public List<Sprite> barStatus;

	private Image img;
	private Hashtable param;
	private float time;
	private int index;
	private int iterations;
	private bool isToUpdate;
	private float time_delay = 1.5f;

	public bool isReady;

	// Use this for initialization
	void Start () {
		isReady = false;
		if (Singleton<SceneLoader>.Instance.GetSceneLoaded () == "scene_game")
			time_delay = 0.6f;
		index = 0;
		iterations = 0;
		img = GetComponent<Image> ();
		isToUpdate = false;
		isReady = true;
	}

	// Update is called once per frame
	void Update () {
		if (isToUpdate) {
			Debug.Log ("inside update");

			// Index is capped at 10, so barStatus needs at least 11 sprites.
			index++;
			if (index >= 10) {
				index = 10;
			}

			// A percentage below 10 gives a target of 0, so the bar shows the first sprite and
			// stops.
			if (iterations == 0) {
				index = 0;
				Debug.Log ("No update toolbar...perc == 0");
			}

			GetComponent<Image> ().sprite = barStatus [index];

			if (index == iterations) {
				isToUpdate = false;
				Debug.Log ("Stop update toolbar");
			}
		}
	}

	void AnimateBar(float perc){
		// Integer division: 75 gives 7, so sprites 1 to 7 are shown over seven frames.
		iterations = ((int)perc)/10;
		Invoke ("SetToUpdate",time_delay); 
	}

	void SetToUpdate(){
		isToUpdate = true;
	}

	void SetFinalSprite(){
		GetComponent<Image>().sprite = barStatus [iterations];
	}
}
