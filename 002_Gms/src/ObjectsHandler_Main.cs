/*
 * The main scene's registry, reached through the static ObjectsHandler_Main.objects, set in Awake.
 * While it searches, it hides the Facebook button once the like has been rewarded ("FBL");
 * StopSearchFB, sent by Buttons_Handler_main after the like, ends the search.
 */
using UnityEngine;

public class ObjectsHandler_Main : MonoBehaviour {

	public static ObjectsHandler_Main objects;

	public GameObject dialogStore;
	public GameObject Rewarded;
	public GameObject fbButton;
	public GameObject Rings;

	private bool isSearchingFB;

	void Awake () {
		objects = this;
	}

	void Start () {
		isSearchingFB = true;
		SearchFB ();
	}

	void Update () {
		SearchFB ();
	}

	// Il like e' gia' stato premiato: il bottone non serve piu'
	private void SearchFB () {
		if (isSearchingFB && SecurePlayerPrefs.GetInt ("FBL", "FB_LIKE_PREFS_PASSWORD") == 1) {
			fbButton.SetActive (false);
			StopSearchFB ();
		}
	}

	void StopSearchFB () {
		isSearchingFB = false;
	}
}
