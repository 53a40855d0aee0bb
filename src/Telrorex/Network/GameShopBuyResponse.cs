using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameShopBuy: the player's data and stamina after an in-game purchase.
	/// </summary>
	public class GameShopBuyResponse : ServerWebResponse
	{
		public UserData user_data;
		public StaminaData stamina;
	}
}
