using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameMissionList". Asks for the missions and posters.
	/// </summary>
	public class GameMissionListRequest : ServerWebRequest
	{
		private GameMissionListRequest(Dictionary<string, object> p) : base("GameMissionList", typeof(GameMissionListResponse), p)
		{
		}

		public static GameMissionListRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameMissionListRequest(p);
		}
	}
}
