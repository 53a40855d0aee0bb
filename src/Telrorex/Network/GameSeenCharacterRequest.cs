using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameSeenCharacter". Marks a newly owned character as seen in the
	/// character list. Parameters sent: character_id.
	/// </summary>
	public class GameSeenCharacterRequest : ServerWebRequest
	{
		private GameSeenCharacterRequest(Dictionary<string, object> p) : base("GameSeenCharacter", typeof(GameSeenCharacterResponse), p)
		{
		}

		public static GameSeenCharacterRequest Create(int character_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("character_id", character_id);
			return new GameSeenCharacterRequest(p);
		}
	}
}
