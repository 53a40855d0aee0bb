using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "CommonActOnSpecifiedCommercialTransactions". Asks for the legal
	/// notice on purchases, in the given language.
	/// Parameters sent: language_id.
	/// </summary>
	public class CommonActOnSpecifiedCommercialTransactionsRequest : ServerWebRequest
	{
		private CommonActOnSpecifiedCommercialTransactionsRequest(Dictionary<string, object> p) : base("CommonActOnSpecifiedCommercialTransactions", typeof(CommonActOnSpecifiedCommercialTransactionsResponse), p)
		{
		}

		public static CommonActOnSpecifiedCommercialTransactionsRequest Create(int language_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("language_id", language_id);
			return new CommonActOnSpecifiedCommercialTransactionsRequest(p);
		}
	}
}
