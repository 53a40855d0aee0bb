using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameTutorial". Reports a tutorial as done
	/// (GameDef.eTUTORIAL_FLAG_TYPE), and whether it was skipped (1) or played (0).
	/// Parameters sent: tutorial_flag_type, is_skip.
	/// </summary>
	public class GameTutorialRequest : ServerWebRequest
	{
		private GameTutorialRequest(Dictionary<string, object> p) : base("GameTutorial", typeof(GameTutorialResponse), p)
		{
		}

		public static GameTutorialRequest Create(int tutorial_flag_type, int is_skip)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("tutorial_flag_type", tutorial_flag_type);
			p.Add("is_skip", is_skip);
			return new GameTutorialRequest(p);
		}
	}
}
