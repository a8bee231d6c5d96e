// Stand-in for the Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the Google Play
// Games plug-in (GooglePlayGames): a local player signs in; reported scores (best per leaderboard)
// and achievement progress are kept in memory and shown on EngineHost.Out.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	// The user before any platform is active: not signed in, and cannot sign in.
	class NoUser : ILocalUser
	{
		public bool authenticated { get { return false; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static readonly ILocalUser noUser = new NoUser();

		/// <summary>
		/// This is null until PlayGamesPlatform.Activate, so before that the local user cannot sign
		/// in and every report fails. Unity's Social.Active instead starts as the platform's
		/// default implementation.
		/// </summary>
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser
		{
			get { return Active != null ? Active.localUser : noUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active != null) Active.ReportScore(score, board, callback);
			else if (callback != null) callback(false);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null) Active.ReportProgress(achievementID, progress, callback);
			else if (callback != null) callback(false);
		}

		public static void ShowLeaderboardUI()
		{
			if (Active != null) Active.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI()
		{
			if (Active != null) Active.ShowAchievementsUI();
		}
	}
}

namespace GooglePlayGames
{
	using UnityEngine;

	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		readonly LocalPlayer player = new LocalPlayer();
		readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>(StringComparer.Ordinal);
		readonly SortedDictionary<string, double> progress = new SortedDictionary<string, double>(StringComparer.Ordinal);
		readonly SortedDictionary<string, int> steps = new SortedDictionary<string, int>(StringComparer.Ordinal);

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null) instance = new PlayGamesPlatform();
				return instance;
			}
		}

		// A fresh platform, with nothing reported yet, becomes Social.Active.
		public static PlayGamesPlatform Activate()
		{
			instance = new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser
		{
			get { return player; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = player.authenticated;
			if (ok)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			}
			if (callback != null) callback(ok);
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			bool ok = player.authenticated;
			if (ok)
			{
				double old;
				if (!progress.TryGetValue(achievementID, out old) || value > old) progress[achievementID] = value;
			}
			if (callback != null) callback(ok);
		}

		public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
		{
			bool ok = player.authenticated;
			if (ok)
			{
				int old;
				steps.TryGetValue(achievementID, out old);
				steps[achievementID] = old + stepsToIncrement;
			}
			if (callback != null) callback(ok);
		}

		public void ShowLeaderboardUI()
		{
			if (scores.Count == 0) EngineHost.Out.WriteLine("leaderboard: empty");
			foreach (KeyValuePair<string, long> s in scores)
				EngineHost.Out.WriteLine("leaderboard: " + s.Key + " " + s.Value.ToString(CultureInfo.InvariantCulture));
		}

		public void ShowAchievementsUI()
		{
			if (progress.Count == 0 && steps.Count == 0) EngineHost.Out.WriteLine("achievements: empty");
			foreach (KeyValuePair<string, double> a in progress)
				EngineHost.Out.WriteLine("achievements: " + a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture) + "%");
			foreach (KeyValuePair<string, int> a in steps)
				EngineHost.Out.WriteLine("achievements: " + a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture) + " steps");
		}

		class LocalPlayer : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("social: signed in");
				if (callback != null) callback(true);
			}
		}
	}
}
