using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameHomeBadge". Asks for the badge counts of the home screen
	/// (presents, rankings, invitations).
	/// Parameters sent: none (the account travels in the session).
	/// </summary>
	public class GameHomeBadgeRequest : ServerWebRequest
	{
		private GameHomeBadgeRequest(Dictionary<string, object> p) : base("GameHomeBadge", typeof(GameHomeBadgeResponse), p)
		{
		}

		public static GameHomeBadgeRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameHomeBadgeRequest(p);
		}
	}
}
