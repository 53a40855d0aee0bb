using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "IapUserAgeChangeExec". Registers the player's birth year and
	/// month.
	/// Parameters sent: year, month.
	/// </summary>
	public class IapUserAgeChangeExecRequest : ServerWebRequest
	{
		private IapUserAgeChangeExecRequest(Dictionary<string, object> p) : base("IapUserAgeChangeExec", typeof(IapUserAgeChangeExecResponse), p)
		{
		}

		public static IapUserAgeChangeExecRequest Create(int year, int month)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("year", year);
			p.Add("month", month);
			return new IapUserAgeChangeExecRequest(p);
		}
	}
}
