using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameAchievementSet: only the common reply fields.
	/// </summary>
	public class GameAchievementSetResponse : ServerWebResponse
	{
	}
}
