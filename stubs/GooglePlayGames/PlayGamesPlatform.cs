// Stand-in for GooglePlayGames.PlayGamesPlatform (the Google Play Games plugin for Unity): the social
// platform that is never signed in. Sign-in calls back false, reports fail, no achievements load,
// there is no access token, and nothing is sent.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		private PlayGamesPlatform()
		{
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public bool IsAuthenticated()
		{
			return false;
		}

		public void SignOut()
		{
		}

		public string GetAccessToken()
		{
			return null;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback?.Invoke(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback?.Invoke(false);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback?.Invoke(new IAchievement[0]);
		}
	}
}
