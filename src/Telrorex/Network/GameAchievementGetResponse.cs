using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameAchievementGet: the achievement progress kept by the server.
	/// </summary>
	public class GameAchievementGetResponse : ServerWebResponse
	{
		public string achievement;
	}
}
