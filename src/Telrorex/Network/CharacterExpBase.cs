/*
 * Holds a character id and two integer experience tables, with no behavior.
 */
namespace Telrorex.Network
{
	#region データ項目
	//! キャラクター経験値テーブル項目
	public class CharacterExpBase
	{
		public int character_id;
		
		public int[] acc_exp_tbl;
		
		public int[] exp_tbl;
	}
	#endregion
}
