using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameShopHeartList". Asks for the heart (stamina) products.
	/// Parameters sent: platform_id, store_id.
	/// </summary>
	public class GameShopHeartListRequest : ServerWebRequest
	{
		private GameShopHeartListRequest(Dictionary<string, object> p) : base("GameShopHeartList", typeof(GameShopHeartListResponse), p)
		{
		}

		public static GameShopHeartListRequest Create(int platform_id, int store_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("platform_id", platform_id);
			p.Add("store_id", store_id);
			return new GameShopHeartListRequest(p);
		}
	}
}
