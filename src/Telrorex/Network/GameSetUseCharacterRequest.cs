using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameSetUseCharacter". Makes an owned cast the main cast.
	/// Parameters sent: character_id.
	/// </summary>
	public class GameSetUseCharacterRequest : ServerWebRequest
	{
		private GameSetUseCharacterRequest(Dictionary<string, object> p) : base("GameSetUseCharacter", typeof(GameSetUseCharacterResponse), p)
		{
		}

		public static GameSetUseCharacterRequest Create(int character_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("character_id", character_id);
			return new GameSetUseCharacterRequest(p);
		}
	}
}
