using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameSelectTutorialCharacter". Chooses the first character in the
	/// tutorial.
	/// Parameters sent: character_id.
	/// </summary>
	public class GameSelectTutorialCharacterRequest : ServerWebRequest
	{
		private GameSelectTutorialCharacterRequest(Dictionary<string, object> p) : base("GameSelectTutorialCharacter", typeof(GameSelectTutorialCharacterResponse), p)
		{
		}

		public static GameSelectTutorialCharacterRequest Create(int character_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("character_id", character_id);
			return new GameSelectTutorialCharacterRequest(p);
		}
	}
}
