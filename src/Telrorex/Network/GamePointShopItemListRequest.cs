using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GamePointShopItemList". Asks for the point shop items.
	/// </summary>
	public class GamePointShopItemListRequest : ServerWebRequest
	{
		private GamePointShopItemListRequest(Dictionary<string, object> p) : base("GamePointShopItemList", typeof(GamePointShopItemListResponse), p)
		{
		}

		public static GamePointShopItemListRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GamePointShopItemListRequest(p);
		}
	}
}
