using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameRelinkAccountSnID". Moves a social network id onto the
	/// current account.
	/// Parameters sent: sn_id.
	/// </summary>
	public class GameRelinkAccountSnIDRequest : ServerWebRequest
	{
		private GameRelinkAccountSnIDRequest(Dictionary<string, object> p) : base("GameRelinkAccountSnID", typeof(GameRelinkAccountSnIDResponse), p)
		{
		}

		public static GameRelinkAccountSnIDRequest Create(string sn_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("sn_id", sn_id);
			return new GameRelinkAccountSnIDRequest(p);
		}
	}
}
