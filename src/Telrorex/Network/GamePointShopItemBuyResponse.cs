using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePointShopItemBuy: the points left, the refreshed item list and the present
	/// count.
	/// </summary>
	public class GamePointShopItemBuyResponse : ServerWebResponse
	{
		public int current_point;
		public PointShopItemData[] shop_item_list;
		public int present_num;
	}
}
