using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameUpdateFacebookFriend". Refreshes the friend list from
	/// Facebook.
	/// Parameters sent: access_token.
	/// </summary>
	public class GameUpdateFacebookFriendRequest : ServerWebRequest
	{
		private GameUpdateFacebookFriendRequest(Dictionary<string, object> p) : base("GameUpdateFacebookFriend", typeof(GameUpdateFacebookFriendResponse), p)
		{
		}

		public static GameUpdateFacebookFriendRequest Create(string access_token)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("access_token", access_token);
			return new GameUpdateFacebookFriendRequest(p);
		}
	}
}
