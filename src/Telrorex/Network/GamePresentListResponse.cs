using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePresentList: the presents in the mailbox.
	/// </summary>
	public class GamePresentListResponse : ServerWebResponse
	{
		public PresentData[] present_list;
		public int pre_registration_redeem;
	}
}
