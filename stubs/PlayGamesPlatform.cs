// Plain stand-in for the Google Play Games plug-in: no network; sign-in succeeds, reported scores and
// achievements are kept in memory, and the two UIs print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			// The callback runs at once with true, inside Authenticate; the plug-in calls it only
			// once its sign-in flow ends.
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			callback(authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			callback(authenticated);
		}

		public void ShowLeaderboardUI()
		{
			foreach (var s in scores) Console.WriteLine("Leaderboard " + s.Key + ": " + s.Value);
		}

		public void ShowAchievementsUI()
		{
			foreach (var a in achievements) Console.WriteLine("Achievement " + a.Key + ": " + a.Value + "%");
		}
	}
}
