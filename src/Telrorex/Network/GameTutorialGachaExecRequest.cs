using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameTutorialGachaExec". Draws the tutorial gacha.
	/// </summary>
	public class GameTutorialGachaExecRequest : ServerWebRequest
	{
		private GameTutorialGachaExecRequest(Dictionary<string, object> p) : base("GameTutorialGachaExec", typeof(GameTutorialGachaExecResponse), p)
		{
		}

		public static GameTutorialGachaExecRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameTutorialGachaExecRequest(p);
		}
	}
}
