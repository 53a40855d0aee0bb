using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "CommonUserAgreement". Asks for the terms of use, in the given
	/// language.
	/// Parameters sent: language_id.
	/// </summary>
	public class CommonUserAgreementRequest : ServerWebRequest
	{
		private CommonUserAgreementRequest(Dictionary<string, object> p) : base("CommonUserAgreement", typeof(CommonUserAgreementResponse), p)
		{
		}

		public static CommonUserAgreementRequest Create(int language_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("language_id", language_id);
			return new CommonUserAgreementRequest(p);
		}
	}
}
