using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "character" (DataCharacterBase): one row per character.
	/// </summary>
	public class DataCharacterBaseResponse : ServerWebResponse
	{
		public CharacterBase[] character_base_list;
	}
}
