using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameStamina". Asks for the current stamina.
	/// </summary>
	public class GameStaminaRequest : ServerWebRequest
	{
		private GameStaminaRequest(Dictionary<string, object> p) : base("GameStamina", typeof(GameStaminaResponse), p)
		{
		}

		public static GameStaminaRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameStaminaRequest(p);
		}
	}
}
