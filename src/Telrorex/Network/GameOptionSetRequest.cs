using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameOptionSet". Stores the player's options on the server, as pairs
	/// of option type (TelrorexComm.eOption) and value.
	/// Parameters sent: type_list, val_list.
	/// </summary>
	public class GameOptionSetRequest : ServerWebRequest
	{
		private GameOptionSetRequest(Dictionary<string, object> p) : base("GameOptionSet", typeof(GameOptionSetResponse), p)
		{
		}

		public static GameOptionSetRequest Create(int[] type_list, int[] val_list)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("type_list", type_list);
			p.Add("val_list", val_list);
			return new GameOptionSetRequest(p);
		}
	}
}
