using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameRegistAccount: the id of the new account.
	/// </summary>
	public class GameRegistAccountResponse : ServerWebResponse
	{
		public string account_id;
	}
}
