using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GamePresentRecv". Receives presents: the listed ones, or all of
	/// them when all is 1.
	/// Parameters sent: uid_list, onedari_ng, all.
	/// </summary>
	public class GamePresentRecvRequest : ServerWebRequest
	{
		private GamePresentRecvRequest(Dictionary<string, object> p) : base("GamePresentRecv", typeof(GamePresentRecvResponse), p)
		{
		}

		public static GamePresentRecvRequest Create(long[] uid_list, int onedari_ng, int all)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("uid_list", uid_list);
			p.Add("onedari_ng", onedari_ng);
			p.Add("all", all);
			return new GamePresentRecvRequest(p);
		}
	}
}
