using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of CommonCheckEnableTransfer: whether this account may be transferred (taken over)
	/// now.
	/// </summary>
	public class CommonCheckEnableTransferResponse : ServerWebResponse
	{
		public int is_enable;
	}
}
