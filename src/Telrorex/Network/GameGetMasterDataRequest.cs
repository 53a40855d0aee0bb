using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameGetMasterData". Asks for the master data tables; the version
	/// is the one the client holds.
	/// Parameters sent: master_version.
	/// </summary>
	public class GameGetMasterDataRequest : ServerWebRequest
	{
		private GameGetMasterDataRequest(Dictionary<string, object> p) : base("GameGetMasterData", typeof(GameGetMasterDataResponse), p)
		{
		}

		public static GameGetMasterDataRequest Create(string master_version)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("master_version", master_version);
			return new GameGetMasterDataRequest(p);
		}
	}
}
