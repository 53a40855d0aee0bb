using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameFriendPresents". Sends a heart request to the given friends.
	/// Parameters sent: user_id_list, present_type.
	/// </summary>
	public class GameFriendPresentsRequest : ServerWebRequest
	{
		private GameFriendPresentsRequest(Dictionary<string, object> p) : base("GameFriendPresents", typeof(GameFriendPresentsResponse), p)
		{
		}

		public static GameFriendPresentsRequest Create(int[] user_id_list, int present_type)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("user_id_list", user_id_list);
			p.Add("present_type", present_type);
			return new GameFriendPresentsRequest(p);
		}
	}
}
