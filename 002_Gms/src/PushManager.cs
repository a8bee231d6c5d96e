using UnityEngine;

public class PushManager : Singleton<PushManager> {

	// Use this for initialization
	void Start () {

        OneSignal.StartInit("ONESIGNAL_APP_ID", "GOOGLE_PROJECT_NUMBER")
        .HandleNotificationOpened(HandleNotificationOpened)
        .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None)
        .EndInit();

    }

    // Gets called when the player opens the notification.
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    public void Initialize() { }

    // Update is called once per frame
    void Update () {
	
	}
}
