using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameSkillUpCharacter". Uses a skill-up ticket on a character.
	/// Parameters sent: character_id.
	/// </summary>
	public class GameSkillUpCharacterRequest : ServerWebRequest
	{
		private GameSkillUpCharacterRequest(Dictionary<string, object> p) : base("GameSkillUpCharacter", typeof(GameSkillUpCharacterResponse), p)
		{
		}

		public static GameSkillUpCharacterRequest Create(int character_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("character_id", character_id);
			return new GameSkillUpCharacterRequest(p);
		}
	}
}
