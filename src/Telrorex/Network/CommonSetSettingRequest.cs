using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "CommonSetSetting". Stores the player's language on the server.
	/// Parameters sent: language_id.
	/// </summary>
	public class CommonSetSettingRequest : ServerWebRequest
	{
		private CommonSetSettingRequest(Dictionary<string, object> p) : base("CommonSetSetting", typeof(CommonSetSettingResponse), p)
		{
		}

		public static CommonSetSettingRequest Create(int language_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("language_id", language_id);
			return new CommonSetSettingRequest(p);
		}
	}
}
