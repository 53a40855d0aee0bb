using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "CommonCheckEnableTransfer". Asks whether the logged-in account may be
	/// transferred (taken over) now.
	/// Parameters sent: none (the account travels in the session).
	/// </summary>
	public class CommonCheckEnableTransferRequest : ServerWebRequest
	{
		private CommonCheckEnableTransferRequest(Dictionary<string, object> p) : base("CommonCheckEnableTransfer", typeof(CommonCheckEnableTransferResponse), p)
		{
		}

		public static CommonCheckEnableTransferRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new CommonCheckEnableTransferRequest(p);
		}
	}
}
