// Engine stand-in (UnityEngine.SocialPlatforms): the social platform API. The default platform (Game Center here)
// is never signed in: authentication calls back false, reports fail, no achievements load.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		string userName { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : ISocialPlatform
	{
		sealed class LocalUser : ILocalUser
		{
			public string id { get { return "0"; } }
			public string userName { get { return ""; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		}

		readonly ILocalUser m_user = new LocalUser();

		public ILocalUser localUser { get { return m_user; } }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
		public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }

		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;
	using UnityEngine.SocialPlatforms.GameCenter;

	public static class Social
	{
		static ISocialPlatform s_active;

		public static ISocialPlatform Active
		{
			get { return s_active ?? (s_active = new GameCenterPlatform()); }
			set { s_active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }

		internal static void Reset() { s_active = null; }
	}
}

namespace UnityEngine.UI
{
	// Imported by the game's files; the game uses no type from it. An empty namespace does not
	// reach another assembly, so it holds one internal type.
	internal static class NamespaceAnchor { }
}
