using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of CommonGetAccountIDFromSnID: the game account linked to a social network id, empty
	/// when none is.
	/// </summary>
	public class CommonGetAccountIDFromSnIDResponse : ServerWebResponse
	{
		public string account_id;
	}
}
