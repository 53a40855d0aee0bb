using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameRoomEditStart". Asks for the player's room when the room
	/// opens: the owned room items with their counts, the bonus tables and the post reward flag.
	/// </summary>
	public class GameRoomEditStartRequest : ServerWebRequest
	{
		private GameRoomEditStartRequest(Dictionary<string, object> p) : base("GameRoomEditStart", typeof(GameRoomEditStartResponse), p)
		{
		}

		public static GameRoomEditStartRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameRoomEditStartRequest(p);
		}
	}
}
