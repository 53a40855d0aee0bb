using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GamePreRegistration". Redeems a pre-registration code.
	/// Parameters sent: code.
	/// </summary>
	public class GamePreRegistrationRequest : ServerWebRequest
	{
		private GamePreRegistrationRequest(Dictionary<string, object> p) : base("GamePreRegistration", typeof(GamePreRegistrationResponse), p)
		{
		}

		public static GamePreRegistrationRequest Create(string code)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("code", code);
			return new GamePreRegistrationRequest(p);
		}
	}
}
