using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameRegistAccount". Registers a new account.
	/// Parameters sent: nickname, uuid, noah_id, device_id, platform, register_route, language_id,
	/// country_code, app_store.
	/// </summary>
	public class GameRegistAccountRequest : ServerWebRequest
	{
		private GameRegistAccountRequest(Dictionary<string, object> p) : base("GameRegistAccount", typeof(GameRegistAccountResponse), p)
		{
		}

		public static GameRegistAccountRequest Create(
			string nickname,
			string uuid,
			string noah_id,
			string device_id,
			int platform,
			int register_route,
			int language_id,
			string country_code,
			int app_store)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("nickname", nickname);
			p.Add("uuid", uuid);
			p.Add("noah_id", noah_id);
			p.Add("device_id", device_id);
			p.Add("platform", platform);
			p.Add("register_route", register_route);
			p.Add("language_id", language_id);
			p.Add("country_code", country_code);
			p.Add("app_store", app_store);
			return new GameRegistAccountRequest(p);
		}
	}
}
