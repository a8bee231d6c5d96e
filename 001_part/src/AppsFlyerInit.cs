/*
 * At Start, passes the parent OBMENOAppsFlyer's key and package name to AppsFlyer, then requests
 * and loads conversion data.
 */
using UnityEngine;
 
public class AppsFlyerInit : MonoBehaviour {
	
	void Start () {
		Initialize ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Initialize (){
		AppsFlyer.setAppsFlyerKey (GetComponentInParent<OBMENOAppsFlyer> ().GetKey ());
		AppsFlyer.getConversionData ();
		AppsFlyer.setAppID (GetComponentInParent<OBMENOAppsFlyer> ().packegeName);
		AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
	}
}
