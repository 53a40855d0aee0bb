using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameUnlockCharaLevelCap". Raises the level cap of a character;
	/// is_tutorial is 1 on the first unlock.
	/// Parameters sent: character_id, is_tutorial.
	/// </summary>
	public class GameUnlockCharaLevelCapRequest : ServerWebRequest
	{
		private GameUnlockCharaLevelCapRequest(Dictionary<string, object> p) : base("GameUnlockCharaLevelCap", typeof(GameUnlockCharaLevelCapResponse), p)
		{
		}

		public static GameUnlockCharaLevelCapRequest Create(int character_id, int is_tutorial)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("character_id", character_id);
			p.Add("is_tutorial", is_tutorial);
			return new GameUnlockCharaLevelCapRequest(p);
		}
	}
}
