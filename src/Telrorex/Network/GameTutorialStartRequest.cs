using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameTutorialStart". Asks for the tutorial pieces and prizes.
	/// </summary>
	public class GameTutorialStartRequest : ServerWebRequest
	{
		private GameTutorialStartRequest(Dictionary<string, object> p) : base("GameTutorialStart", typeof(GameTutorialStartResponse), p)
		{
		}

		public static GameTutorialStartRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameTutorialStartRequest(p);
		}
	}
}
