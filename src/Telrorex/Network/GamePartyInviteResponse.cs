using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePartyInvite: only the common reply fields.
	/// </summary>
	public class GamePartyInviteResponse : ServerWebResponse
	{
	}
}
