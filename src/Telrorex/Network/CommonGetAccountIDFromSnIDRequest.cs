using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "CommonGetAccountIDFromSnID". Asks which game account a social
	/// network id is linked to.
	/// Parameters sent: sn_id, uuid, platform, app_store.
	/// </summary>
	public class CommonGetAccountIDFromSnIDRequest : ServerWebRequest
	{
		private CommonGetAccountIDFromSnIDRequest(Dictionary<string, object> p) : base("CommonGetAccountIDFromSnID", typeof(CommonGetAccountIDFromSnIDResponse), p)
		{
		}

		public static CommonGetAccountIDFromSnIDRequest Create(
			string sn_id,
			string uuid,
			int platform,
			int app_store)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("sn_id", sn_id);
			p.Add("uuid", uuid);
			p.Add("platform", platform);
			p.Add("app_store", app_store);
			return new CommonGetAccountIDFromSnIDRequest(p);
		}
	}
}
