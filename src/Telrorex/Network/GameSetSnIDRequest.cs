using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameSetSnID". Links a social network id to the current account.
	/// Parameters sent: sn_id, uuid.
	/// </summary>
	public class GameSetSnIDRequest : ServerWebRequest
	{
		private GameSetSnIDRequest(Dictionary<string, object> p) : base("GameSetSnID", typeof(GameSetSnIDResponse), p)
		{
		}

		public static GameSetSnIDRequest Create(string sn_id, string uuid)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("sn_id", sn_id);
			p.Add("uuid", uuid);
			return new GameSetSnIDRequest(p);
		}
	}
}
