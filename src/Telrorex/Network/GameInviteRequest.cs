using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameInvite". Claims the reward of an invitation.
	/// Parameters sent: inviter, invite_type.
	/// </summary>
	public class GameInviteRequest : ServerWebRequest
	{
		private GameInviteRequest(Dictionary<string, object> p) : base("GameInvite", typeof(GameInviteResponse), p)
		{
		}

		public static GameInviteRequest Create(string inviter, int invite_type)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("inviter", inviter);
			p.Add("invite_type", invite_type);
			return new GameInviteRequest(p);
		}
	}
}
