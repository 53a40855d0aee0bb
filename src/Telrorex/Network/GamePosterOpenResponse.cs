using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePosterOpen: the posters and the count of new poster missions.
	/// </summary>
	public class GamePosterOpenResponse : ServerWebResponse
	{
		public int poster_mission_new_num;
		public PosterData[] poster_list;
	}
}
