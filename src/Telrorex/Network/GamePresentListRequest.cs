using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GamePresentList". Asks for the presents in the mailbox.
	/// </summary>
	public class GamePresentListRequest : ServerWebRequest
	{
		private GamePresentListRequest(Dictionary<string, object> p) : base("GamePresentList", typeof(GamePresentListResponse), p)
		{
		}

		public static GamePresentListRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GamePresentListRequest(p);
		}
	}
}
