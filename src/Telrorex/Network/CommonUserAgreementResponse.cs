using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of CommonUserAgreement: the pages of the terms of use.
	/// </summary>
	public class CommonUserAgreementResponse : ServerWebResponse
	{
		public UserAgreement[] user_agreement_list;
	}
}
