using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSetSnID: the game account that already holds the social network id, empty when
	/// the id was linked to this account.
	/// </summary>
	public class GameSetSnIDResponse : ServerWebResponse
	{
		public string account_id;
	}
}
