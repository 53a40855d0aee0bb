using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameLogin". Logs an account in.
	/// Parameters sent: account_id, uuid, noah_id, device_id, check_code, data_path, language_id,
	/// country_code, platform, forced_login, app_store, is_jb_detected.
	/// </summary>
	public class GameLoginRequest : ServerWebRequest
	{
		private GameLoginRequest(Dictionary<string, object> p) : base("GameLogin", typeof(GameLoginResponse), p)
		{
		}

		public static GameLoginRequest Create(
			string account_id,
			string uuid,
			string noah_id,
			string device_id,
			string check_code,
			string data_path,
			int language_id,
			string country_code,
			int platform,
			int forced_login,
			int app_store,
			int is_jb_detected)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("account_id", account_id);
			p.Add("uuid", uuid);
			p.Add("noah_id", noah_id);
			p.Add("device_id", device_id);
			p.Add("check_code", check_code);
			p.Add("data_path", data_path);
			p.Add("language_id", language_id);
			p.Add("country_code", country_code);
			p.Add("platform", platform);
			p.Add("forced_login", forced_login);
			p.Add("app_store", app_store);
			p.Add("is_jb_detected", is_jb_detected);
			return new GameLoginRequest(p);
		}
	}
}
