/*
 * Awake creates two child objects holding AppsFlyerInit and AppsFlyerTrackerCallbacks; GetKey and
 * packegeName supply their settings.
 */
using UnityEngine;

public class OBMENOAppsFlyer : MonoBehaviour
{
	public string appID;
	public string packegeName;
	string AppsFlyerKey = "YOUR_APPSFLYER_DEV_KEY";

	void Awake()
	{
		GameObject AppsFlyerInit = new GameObject();
		AppsFlyerInit.name = "AppsFlyerInit";
		// Parenting lets AppsFlyerInit find this component through GetComponentInParent.
		AppsFlyerInit.transform.parent = gameObject.transform;

		GameObject AppsFlyerTrackerCallbacks = new GameObject();
		// Must equal the name AppsFlyerInit passes to loadConversionData.
		AppsFlyerTrackerCallbacks.name = "AppsFlyerTrackerCallbacks";
		AppsFlyerTrackerCallbacks.transform.parent = gameObject.transform;

		AppsFlyerInit.AddComponent<AppsFlyerInit> ();
		AppsFlyerTrackerCallbacks.AddComponent<AppsFlyerTrackerCallbacks> ();
	}

	public string GetKey()
	{
		return AppsFlyerKey;
	}

	void Update()
	{
		
	}
}
