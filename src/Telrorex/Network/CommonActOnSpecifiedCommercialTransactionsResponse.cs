using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of CommonActOnSpecifiedCommercialTransactions: the legal notice text for purchases.
	/// </summary>
	public class CommonActOnSpecifiedCommercialTransactionsResponse : ServerWebResponse
	{
		public string act_on_specified_commercial_transactions;
	}
}
