using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePosterSwitch: the posters and their mission counts.
	/// </summary>
	public class GamePosterSwitchResponse : ServerWebResponse
	{
		public int mission_num;
		public int clear_mission_num;
		public PosterData[] poster_list;
	}
}
