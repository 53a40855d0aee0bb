using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameCurtainCall". Buys the time extension offered at the end of a
	/// play.
	/// </summary>
	public class GameCurtainCallRequest : ServerWebRequest
	{
		private GameCurtainCallRequest(Dictionary<string, object> p) : base("GameCurtainCall", typeof(GameCurtainCallResponse), p)
		{
		}

		public static GameCurtainCallRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameCurtainCallRequest(p);
		}
	}
}
