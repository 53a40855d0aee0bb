using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameRemoveSnID". Unlinks the social network id from the current
	/// account.
	/// </summary>
	public class GameRemoveSnIDRequest : ServerWebRequest
	{
		private GameRemoveSnIDRequest(Dictionary<string, object> p) : base("GameRemoveSnID", typeof(GameRemoveSnIDResponse), p)
		{
		}

		public static GameRemoveSnIDRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameRemoveSnIDRequest(p);
		}
	}
}
