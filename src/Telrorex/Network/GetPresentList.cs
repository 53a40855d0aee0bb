/*
 * Present records. PresentData is one gift with a long uid, a prize triple, title and date
 * strings, a remaining time and an optional time bonus and purchase info. CharacterGet and
 * RoomItemGet report what was obtained, both as GachaResultData arrays.
 */
using MiniJSON;

namespace Telrorex.Network
{
	#region データ項目
	public class PresentData
	{	
		public long		uid;
		
		public int		prize_type;
		
		public int		prize_id;
		
		public int		prize_num;
		
		public string	title;

		public string	date;

		public int		is_onedari;

		public long		remain_time;

		public PresentTimeBonus time_bonus;

		public PresentCpPurchaseInfo cp_purchase_info;
	}
	
	public class PresentTimeBonus
	{
		public int sale_flg;

		public long remain_time;

		public int prize_type;

		public int prize_id;

		public int prize_num;
	}

	public class CharacterGet
	{
		public int is_character_get;

		public GachaResultData[] result;

		public int[] enable_character_id_list;

		public CharacterData[] characters;
	}
	
	public class RoomItemGet
	{
		public int				is_room_item_get;
		
		public GachaResultData[]	result;
	}
	
	public class PresentCpPurchaseInfo
		{
		public string product_id;
		
		public string currency_symbol;

		/// <summary>
		/// The only floating-point field, paired with currency_symbol.
		/// </summary>
		public double amount;

		public string order_id;
		
		public string	gateway;
	}
	#endregion
}
