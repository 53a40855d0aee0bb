using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "IapCpProductList". Asks for the CP products on sale.
	/// Parameters sent: platform_id, store_id.
	/// </summary>
	public class IapCpProductListRequest : ServerWebRequest
	{
		private IapCpProductListRequest(Dictionary<string, object> p) : base("IapCpProductList", typeof(IapCpProductListResponse), p)
		{
		}

		public static IapCpProductListRequest Create(int platform_id, int store_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("platform_id", platform_id);
			p.Add("store_id", store_id);
			return new IapCpProductListRequest(p);
		}
	}
}
