using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameShopList". Asks for the products of a shop category.
	/// Parameters sent: shop_category.
	/// </summary>
	public class GameShopListRequest : ServerWebRequest
	{
		private GameShopListRequest(Dictionary<string, object> p) : base("GameShopList", typeof(GameShopListResponse), p)
		{
		}

		public static GameShopListRequest Create(int shop_category)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("shop_category", shop_category);
			return new GameShopListRequest(p);
		}
	}
}
