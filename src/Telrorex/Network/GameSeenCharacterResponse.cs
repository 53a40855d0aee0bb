using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameSeenCharacter: the owned characters after one was marked as seen.
	/// </summary>
	public class GameSeenCharacterResponse : ServerWebResponse
	{
		public CharacterData[] characters;
	}
}
