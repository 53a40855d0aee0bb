using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// Achievements of the logged-in account. A game event (onEvent) unlocks the achievement
	/// "&lt;type&gt;.&lt;arguments joined by '.'&gt;" (RecruitCast.12: cast 12 recruited; UnlockStory.3);
	/// GetCombo keeps only the best combo reached. The unlocked ids are kept per account in
	/// SaveContext.achievementProgress, separated by ','. The server holds a copy
	/// (serverAchievement: from GameLogin, and what SNManager last sent with GameAchievementSet);
	/// each social network holds what it has been told (Sync*Status when SNManager loads them,
	/// Update*Status when it has posted one). achievementSyncVersion changes whenever the progress
	/// or the server's copy changes, which makes SNManager compare them again.
	/// </summary>
	public static class AchievementManager
	{
		private const char SEPARATOR = ',';
		private const char ARGUMENT_SEPARATOR = '.';

		private static string s_serverAchievement = string.Empty;
		private static readonly HashSet<string> s_googlePlay = new HashSet<string>();
		private static readonly HashSet<string> s_gameCenter = new HashSet<string>();
		private static readonly HashSet<string> s_facebook = new HashSet<string>();

		/// <summary>Changed whenever the progress or the server's copy changes (-1 after a logout).</summary>
		public static int achievementSyncVersion = -1;

		/// <summary>The progress that the server holds. Setting it takes what the server has into the progress of this device.</summary>
		public static string serverAchievement
		{
			get { return s_serverAchievement; }
			set
			{
				s_serverAchievement = value != null ? value : string.Empty;
				List<string> progress = read_progress();
				bool added = false;
				foreach (string id in split(s_serverAchievement))
				{
					if (!progress.Contains(id))
					{
						progress.Add(id);
						added = true;
					}
				}
				if (added)
				{
					write_progress(progress);
				}
				bump_version();
			}
		}

		/// <summary>Records a game event; an achievement it unlocks for the first time is added to the progress.</summary>
		public static void onEvent(AchievementType in_type, params string[] in_args)
		{
			string prefix = in_type.ToString();
			string id = prefix;
			if (in_args != null && in_args.Length > 0)
			{
				id += ARGUMENT_SEPARATOR + string.Join(ARGUMENT_SEPARATOR.ToString(), in_args);
			}

			List<string> progress = read_progress();
			if (progress.Contains(id))
			{
				return;
			}
			if (in_type == AchievementType.GetCombo)
			{
				// Only the best combo is kept.
				long combo;
				if (in_args == null || in_args.Length == 0 || !long.TryParse(in_args[0], out combo))
				{
					return;
				}
				string best = progress.Find(p => p.StartsWith(prefix + ARGUMENT_SEPARATOR));
				long best_combo;
				if (best != null && long.TryParse(best.Substring(prefix.Length + 1), out best_combo))
				{
					if (best_combo >= combo)
					{
						return;
					}
					progress.Remove(best);
				}
			}
			progress.Add(id);
			write_progress(progress);
			bump_version();
		}

		/// <summary>Whether this device has achievements that the server does not.</summary>
		public static bool NeedSyncServerAchievement()
		{
			List<string> server = new List<string>(split(s_serverAchievement));
			return read_progress().Exists(id => !server.Contains(id));
		}

		/// <summary>An achievement that Google Play has not been told of, or "" when there is none.</summary>
		public static string GetGPSyncId()
		{
			return unsent(s_googlePlay);
		}

		public static string GetGCSyncId()
		{
			return unsent(s_gameCenter);
		}

		public static string GetFBSyncId()
		{
			return unsent(s_facebook);
		}

		/// <summary>What Google Play holds as completed.</summary>
		public static void SyncGPStatus(IAchievement[] in_achievements)
		{
			sync(s_googlePlay, in_achievements);
		}

		public static void SyncGCStatus(IAchievement[] in_achievements)
		{
			sync(s_gameCenter, in_achievements);
		}

		/// <summary>What Facebook holds: the reply of "/me/achievements" ({"data": [{"achievement": {"id", "url"}}]}).</summary>
		public static void SyncFBStatus(string in_rawResult)
		{
			s_facebook.Clear();
			Dictionary<string, object> result = MiniJSON.Json.Deserialize(in_rawResult != null ? in_rawResult : string.Empty) as Dictionary<string, object>;
			object data;
			if (result == null || !result.TryGetValue("data", out data) || !(data is List<object>))
			{
				return;
			}
			foreach (object entry in (List<object>)data)
			{
				Dictionary<string, object> entry_dict = entry as Dictionary<string, object>;
				object achievement;
				if (entry_dict == null || !entry_dict.TryGetValue("achievement", out achievement) || !(achievement is Dictionary<string, object>))
				{
					continue;
				}
				Dictionary<string, object> achievement_dict = (Dictionary<string, object>)achievement;
				object id;
				if (achievement_dict.TryGetValue("url", out id) || achievement_dict.TryGetValue("id", out id))
				{
					s_facebook.Add(id.ToString());
				}
			}
		}

		/// <summary>Google Play has been told of the achievement.</summary>
		public static void UpdateGPStatus(string in_id)
		{
			s_googlePlay.Add(in_id);
		}

		public static void UpdateGCStatus(string in_id)
		{
			s_gameCenter.Add(in_id);
		}

		public static void UpdateFBStatus(string in_id)
		{
			s_facebook.Add(in_id);
		}

		//==========================================
		//		Private Function
		//------------------------------------------

		private static void bump_version()
		{
			achievementSyncVersion = achievementSyncVersion < 0 ? 0 : achievementSyncVersion + 1;
		}

		private static string unsent(HashSet<string> in_sent)
		{
			string id = read_progress().Find(p => !in_sent.Contains(p));
			return id != null ? id : string.Empty;
		}

		private static void sync(HashSet<string> io_sent, IAchievement[] in_achievements)
		{
			io_sent.Clear();
			foreach (IAchievement achievement in in_achievements)
			{
				if (achievement != null && achievement.completed)
				{
					io_sent.Add(achievement.id);
				}
			}
		}

		private static string[] split(string in_progress)
		{
			return in_progress.Split(new char[] { SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		private static List<string> read_progress()
		{
			return new List<string>(split(SaveContext.achievementProgress));
		}

		private static void write_progress(List<string> in_progress)
		{
			SaveContext.achievementProgress = string.Join(SEPARATOR.ToString(), in_progress.ToArray());
		}
	}
}
