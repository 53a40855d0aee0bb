using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "CommonGetUrl". Asks for the service URLs for the language in use
	/// (sent before the login too).
	/// Parameters sent: language_id.
	/// </summary>
	public class CommonGetUrlRequest : ServerWebRequest
	{
		private CommonGetUrlRequest(Dictionary<string, object> p) : base("CommonGetUrl", typeof(CommonGetUrlResponse), p)
		{
		}

		public static CommonGetUrlRequest Create(int language_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("language_id", language_id);
			return new CommonGetUrlRequest(p);
		}
	}
}
