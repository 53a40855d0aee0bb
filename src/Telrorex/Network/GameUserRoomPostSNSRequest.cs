using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameUserRoomPostSNS". Reports that the room was posted to a
	/// social network.
	/// </summary>
	public class GameUserRoomPostSNSRequest : ServerWebRequest
	{
		private GameUserRoomPostSNSRequest(Dictionary<string, object> p) : base("GameUserRoomPostSNS", typeof(GameUserRoomPostSNSResponse), p)
		{
		}

		public static GameUserRoomPostSNSRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameUserRoomPostSNSRequest(p);
		}
	}
}
