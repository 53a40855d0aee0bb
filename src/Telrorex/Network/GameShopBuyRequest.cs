using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameShopBuy". Buys an in-game shop product.
	/// Parameters sent: product_id.
	/// </summary>
	public class GameShopBuyRequest : ServerWebRequest
	{
		private GameShopBuyRequest(Dictionary<string, object> p) : base("GameShopBuy", typeof(GameShopBuyResponse), p)
		{
		}

		public static GameShopBuyRequest Create(int product_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("product_id", product_id);
			return new GameShopBuyRequest(p);
		}
	}
}
