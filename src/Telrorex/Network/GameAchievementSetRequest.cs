using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameAchievementSet". Stores the achievement progress on the
	/// server.
	/// Parameters sent: achievement.
	/// </summary>
	public class GameAchievementSetRequest : ServerWebRequest
	{
		private GameAchievementSetRequest(Dictionary<string, object> p) : base("GameAchievementSet", typeof(GameAchievementSetResponse), p)
		{
		}

		public static GameAchievementSetRequest Create(string achievement)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("achievement", achievement);
			return new GameAchievementSetRequest(p);
		}
	}
}
