using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameStamina: the current stamina.
	/// </summary>
	public class GameStaminaResponse : ServerWebResponse
	{
		public StaminaData stamina;
	}
}
