using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameHome". Asks for the top page of the logged-in player: player
	/// data, stamina, rankings, casts, event, banners, login bonus.
	/// Parameters sent: none (the account travels in the session).
	/// </summary>
	public class GameHomeRequest : ServerWebRequest
	{
		private GameHomeRequest(Dictionary<string, object> p) : base("GameHome", typeof(GameHomeResponse), p)
		{
		}

		public static GameHomeRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameHomeRequest(p);
		}
	}
}
