using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameUserPersonalData". Asks for the profile of a player; 0 asks
	/// for the player's own.
	/// Parameters sent: user_id.
	/// </summary>
	public class GameUserPersonalDataRequest : ServerWebRequest
	{
		private GameUserPersonalDataRequest(Dictionary<string, object> p) : base("GameUserPersonalData", typeof(GameUserPersonalDataResponse), p)
		{
		}

		public static GameUserPersonalDataRequest Create(int user_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("user_id", user_id);
			return new GameUserPersonalDataRequest(p);
		}
	}
}
