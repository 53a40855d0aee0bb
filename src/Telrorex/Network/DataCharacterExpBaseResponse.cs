using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "character_exp" (DataCharacterExpBase): the experience tables of each
	/// character.
	/// </summary>
	public class DataCharacterExpBaseResponse : ServerWebResponse
	{
		public CharacterExpBase[] character_exp_base_list;
	}
}
