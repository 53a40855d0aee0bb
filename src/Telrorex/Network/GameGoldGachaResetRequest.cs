using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameGoldGachaReset". Resets the draw count of the gold gacha.
	/// Parameters sent: gacha_id.
	/// </summary>
	public class GameGoldGachaResetRequest : ServerWebRequest
	{
		private GameGoldGachaResetRequest(Dictionary<string, object> p) : base("GameGoldGachaReset", typeof(GameGoldGachaResetResponse), p)
		{
		}

		public static GameGoldGachaResetRequest Create(int gacha_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("gacha_id", gacha_id);
			return new GameGoldGachaResetRequest(p);
		}
	}
}
