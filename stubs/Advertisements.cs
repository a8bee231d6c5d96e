// Stand-in for the Unity Ads network: once initialized the rewarded video is always ready, and
// every ad shown finishes at once; the banner is only shown and hidden (in the log).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("ads: initialized " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("ad: " + placementId);
			if (options != null && options.resultCallback != null)
				options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}

		public static class Banner
		{
			public static void Show(string placementId)
			{
				Debug.Log("banner: shown");
			}

			public static void Hide()
			{
				Debug.Log("banner: hidden");
			}
		}
	}
}
