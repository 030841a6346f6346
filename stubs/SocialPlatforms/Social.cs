// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: signed out until the game authenticates; then the "games" account of stubs/account.json is signed in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public string id { get; set; }
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				StandIn.Later(() =>
				{
					id = Account.Current.games?.id;
					authenticated = id != null;
					if (callback != null) callback(authenticated);
				});
			}
		}

		static LocalUser user = new LocalUser();
		public static readonly Dictionary<string, double> TestAchievements = new Dictionary<string, double>();
		public static readonly Dictionary<string, long> TestScores = new Dictionary<string, long>();
		public static ILocalUser localUser { get { return user; } }

		internal static void Reset()
		{
			user = new LocalUser();
			TestAchievements.Clear();
			TestScores.Clear();
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			StandIn.Later(() =>
			{
				if (user.authenticated) Debug.Log("Social: achievement " + achievementID + " " + (TestAchievements[achievementID] = Math.Max(progress, TestAchievements.TryGetValue(achievementID, out double old) ? old : 0)));
				if (callback != null) callback(user.authenticated);
			});
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			StandIn.Later(() =>
			{
				if (user.authenticated) Debug.Log("Social: score " + board + " " + (TestScores[board] = Math.Max(score, TestScores.TryGetValue(board, out long old) ? old : long.MinValue)));
				if (callback != null) callback(user.authenticated);
			});
		}

		/// <summary>
		/// Neither UI is shown here; both calls only write a log line, where Unity opens the active
		/// platform's achievements or leaderboard view.
		/// </summary>
		public static void ShowAchievementsUI() { Debug.Log("Social: achievements UI"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI"); }
	}
}
