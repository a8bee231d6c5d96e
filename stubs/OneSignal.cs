// Stand-in for the OneSignal push plug-in: StartInit(...).HandleNotificationOpened(...)
// .InFocusDisplaying(...).EndInit() records the start in the log; no notification ever arrives.
using UnityEngine;

public class OneSignal
{
	public enum LOG_LEVEL { NONE, ERROR, WARN, INFO, DEBUG, VERBOSE }
	public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public static UnityBuilder StartInit(string appId, string googleProjectNumber)
	{
		return new UnityBuilder { appId = appId };
	}

	public class UnityBuilder
	{
		internal string appId;

		public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
		{
			return this;
		}

		public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption option)
		{
			return this;
		}

		public void EndInit()
		{
			Debug.Log("OneSignal: started " + appId);
		}
	}
}

public class OSNotificationOpenedResult
{
}
