using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GamePointShopItemBuy". Exchanges points for a point shop item.
	/// Parameters sent: shop_item_id.
	/// </summary>
	public class GamePointShopItemBuyRequest : ServerWebRequest
	{
		private GamePointShopItemBuyRequest(Dictionary<string, object> p) : base("GamePointShopItemBuy", typeof(GamePointShopItemBuyResponse), p)
		{
		}

		public static GamePointShopItemBuyRequest Create(int shop_item_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("shop_item_id", shop_item_id);
			return new GamePointShopItemBuyRequest(p);
		}
	}
}
