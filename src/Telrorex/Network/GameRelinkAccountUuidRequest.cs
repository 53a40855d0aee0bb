using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameRelinkAccountUuid". Moves this device onto the account that
	/// holds the social network id.
	/// Parameters sent: uuid, account_id, platform, app_store.
	/// </summary>
	public class GameRelinkAccountUuidRequest : ServerWebRequest
	{
		private GameRelinkAccountUuidRequest(Dictionary<string, object> p) : base("GameRelinkAccountUuid", typeof(GameRelinkAccountUuidResponse), p)
		{
		}

		public static GameRelinkAccountUuidRequest Create(
			string uuid,
			string account_id,
			int platform,
			int app_store)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("uuid", uuid);
			p.Add("account_id", account_id);
			p.Add("platform", platform);
			p.Add("app_store", app_store);
			return new GameRelinkAccountUuidRequest(p);
		}
	}
}
