using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameGachaExec". Draws a gacha.
	/// Parameters sent: gacha_id, exec_count, is_tutorial, purchase_step.
	/// </summary>
	public class GameGachaExecRequest : ServerWebRequest
	{
		private GameGachaExecRequest(Dictionary<string, object> p) : base("GameGachaExec", typeof(GameGachaExecResponse), p)
		{
		}

		public static GameGachaExecRequest Create(
			int gacha_id,
			int count,
			bool is_tutorial,
			string purchase_step)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("gacha_id", gacha_id);
			p.Add("exec_count", count);
			p.Add("is_tutorial", is_tutorial ? 1 : 0);
			p.Add("purchase_step", purchase_step);
			return new GameGachaExecRequest(p);
		}
	}
}
