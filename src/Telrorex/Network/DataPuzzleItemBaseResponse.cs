using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Master data table "puzzle_item" (DataPuzzleItemBase): one row per puzzle item.
	/// </summary>
	public class DataPuzzleItemBaseResponse : ServerWebResponse
	{
		public PuzzleItemBase[] puzzle_item_base_list;
	}
}
