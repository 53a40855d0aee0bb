using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "IapUserAgeCheckRegist". Asks whether the player's birth date is
	/// registered.
	/// </summary>
	public class IapUserAgeCheckRegistRequest : ServerWebRequest
	{
		private IapUserAgeCheckRegistRequest(Dictionary<string, object> p) : base("IapUserAgeCheckRegist", typeof(IapUserAgeCheckRegistResponse), p)
		{
		}

		public static IapUserAgeCheckRegistRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new IapUserAgeCheckRegistRequest(p);
		}
	}
}
