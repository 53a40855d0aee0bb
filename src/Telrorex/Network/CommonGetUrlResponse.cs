using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of CommonGetUrl: the service URLs and the server environment name.
	/// </summary>
	public class CommonGetUrlResponse : ServerWebResponse
	{
		public URLs url_list;
		public string env;
	}
}
