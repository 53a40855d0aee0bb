using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameInviteStatus: the invitation campaign state.
	/// </summary>
	public class GameInviteStatusResponse : ServerWebResponse
	{
		public int campaign_flg;
		public int invite_num;
		public string invite_num_str;
		public string disp_message;
	}
}
