using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameFriendList". Asks for the player's friends, from the given
	/// list position.
	/// Parameters sent: offset.
	/// </summary>
	public class GameFriendListRequest : ServerWebRequest
	{
		private GameFriendListRequest(Dictionary<string, object> p) : base("GameFriendList", typeof(GameFriendListResponse), p)
		{
		}

		public static GameFriendListRequest Create(int offset)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("offset", offset);
			return new GameFriendListRequest(p);
		}
	}
}
