using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSendInvitation: only the common reply fields.
	/// </summary>
	public class GameSendInvitationResponse : ServerWebResponse
	{
	}
}
