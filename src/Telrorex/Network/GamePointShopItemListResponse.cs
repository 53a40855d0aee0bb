using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePointShopItemList: the point shop items, its banner, the player's points and
	/// the help page.
	/// </summary>
	public class GamePointShopItemListResponse : ServerWebResponse
	{
		public PointShopItemData[] shop_item_list;
		public BannerData banner_data;
		public int current_point;
		public string point_shop_help_url;
	}
}
