using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameTutorialGachaExec: the first character drawn in the tutorial.
	/// </summary>
	public class GameTutorialGachaExecResponse : ServerWebResponse
	{
		public GachaResultData[] result;
		public CharacterData[] characters;
		public GachaData gacha_data;
	}
}
