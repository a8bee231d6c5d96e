/*
 * The main scene's registry, reached through the static ObjectsHandler_Main.objects, set in Awake.
 * At Start it hides the Facebook button when the like was already rewarded ("FBL").
 */
using UnityEngine;

public class ObjectsHandler_Main : MonoBehaviour {

	public static ObjectsHandler_Main objects;

	public GameObject dialogStore;
	public GameObject Rewarded;
	public GameObject fbButton;
	public GameObject Rings;

	void Awake () {
		objects = this;
	}

	void Start () {
		// Il like e' gia' stato premiato: il bottone non serve piu'
		if (SecurePlayerPrefs.GetInt ("FBL", "FB_LIKE_PREFS_PASSWORD") == 1)
			fbButton.SetActive (false);
	}

	// Buttons_Handler_main, after rewarding the like: it hides the button itself, so nothing is left to look for
	void StopSearchFB () {
	}
}
