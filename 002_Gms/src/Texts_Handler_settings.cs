/*
 * Fills the settings labels from LocalizationManager once, in Start. The version line appends one
 * entry of GameAnalytics' SettingsGA.Build list.
 */
using UnityEngine;
using UnityEngine.UI;

public class Texts_Handler_settings : MonoBehaviour {
	public Text restorePurchases;
	public Text artAndDesign;
	public Text programming;
	public Text musicBy;
	public Text getSoundTrack;
	public Text version;

	/// <summary>
	/// A fixed index into SettingsGA.Build, so that list needs at least two entries or SetTexts
	/// throws.
	/// </summary>
	int index = 1;

	// Use this for initialization
	void Start () {
		this.SetTexts ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SetTexts()
	{
		restorePurchases.text = Singleton<LocalizationManager>.Instance.restorePurchases;
		artAndDesign.text = Singleton<LocalizationManager>.Instance.artAndGameDesign;
		programming.text = Singleton<LocalizationManager>.Instance.programming;
		musicBy.text = Singleton<LocalizationManager>.Instance.musicBy;
		getSoundTrack.text = Singleton<LocalizationManager>.Instance.getSoundTrack;
		version.text = Singleton<LocalizationManager>.Instance.version + " " + GameAnalyticsSDK.GameAnalytics.SettingsGA.Build[this.index];
	}
}
