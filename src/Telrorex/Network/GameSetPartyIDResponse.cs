using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSetPartyID: whether the account is being transferred.
	/// </summary>
	public class GameSetPartyIDResponse : ServerWebResponse
	{
		public int is_account_transfer;
	}
}
