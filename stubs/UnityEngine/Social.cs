// Stand-in for Unity's Social API: every call is answered by Social.Active, the platform that a plug-in
// (GooglePlayGames' Activate) sets; with none set, sign-in and reports fail.
using System;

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
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class NoUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		/// <summary>
		/// Starts null here, whereas Unity's Social.Active always returns a default platform.
		/// </summary>
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : new NoUser(); } }
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active != null) Active.ReportScore(score, board, callback); else callback(false);
		}
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null) Active.ReportProgress(achievementID, progress, callback); else callback(false);
		}
		public static void ShowLeaderboardUI() { if (Active != null) Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { if (Active != null) Active.ShowAchievementsUI(); }
	}
}
