using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameInvite: the prize pack granted for an invitation and the message to show.
	/// </summary>
	public class GameInviteResponse : ServerWebResponse
	{
		public int prizepack_id;
		public string info_msg;
	}
}
