using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameUpdateGoogleFriend". Refreshes the friend list from Google.
	/// Parameters sent: access_token.
	/// </summary>
	public class GameUpdateGoogleFriendRequest : ServerWebRequest
	{
		private GameUpdateGoogleFriendRequest(Dictionary<string, object> p) : base("GameUpdateGoogleFriend", typeof(GameUpdateGoogleFriendResponse), p)
		{
		}

		public static GameUpdateGoogleFriendRequest Create(string access_token)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("access_token", access_token);
			return new GameUpdateGoogleFriendRequest(p);
		}
	}
}
