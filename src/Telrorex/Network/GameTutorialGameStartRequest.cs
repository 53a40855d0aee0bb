using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameTutorialGameStart". Reports that a tutorial lesson begins
	/// (GameDef.eTUTORIAL_FLAG_TYPE).
	/// Parameters sent: tutorial_flag_type.
	/// </summary>
	public class GameTutorialGameStartRequest : ServerWebRequest
	{
		private GameTutorialGameStartRequest(Dictionary<string, object> p) : base("GameTutorialGameStart", typeof(GameTutorialGameStartResponse), p)
		{
		}

		public static GameTutorialGameStartRequest Create(int tutorial_flag_type)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("tutorial_flag_type", tutorial_flag_type);
			return new GameTutorialGameStartRequest(p);
		}
	}
}
