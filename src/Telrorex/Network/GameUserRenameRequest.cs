using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameUserRename". Gives the player a new name. Parameters sent:
	/// name.
	/// </summary>
	public class GameUserRenameRequest : ServerWebRequest
	{
		private GameUserRenameRequest(Dictionary<string, object> p) : base("GameUserRename", typeof(GameUserRenameResponse), p)
		{
		}

		public static GameUserRenameRequest Create(string name)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("name", name);
			return new GameUserRenameRequest(p);
		}
	}
}
