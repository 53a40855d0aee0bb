/*
 * Plain records for gacha offers. GachaData holds the lineup, display strings, start and end time
 * strings, and per-rarity rates stored as strings, so they must be parsed before any arithmetic.
 * It also holds an array of GachaPrice entries, one per purchase option, each with current and
 * default coin and cp prices, free tickets, and an enable flag with a cause value. GachaLineup is
 * one prize that can appear.
 */
namespace Telrorex.Network
{
	/// <summary>
	/// ガチャ情報
	/// </summary>
	public class GachaData
	{
		public int gacha_group_id;
		
		public string name;
		
		/// GACHA_TYPE
		public int gacha_type;
		
		public int[] lineup_character_id_list;
		
		public GachaLineup[] lineup_list;
		
		public PrizeData[] lineup_item_list;
		
		public string info;
		
		public int disp_image_id;
		
		/// gacha_limit_type:1 or 2は終了日時までが時間なし、それ以外は24時間
		/// 挿入行は大文字で表示
		public string popup_msg;


        public string url;

        public string banner_file;

        public int now_step;

        /// <summary>
        /// Several purchase options can share one GachaData, each carrying its own gacha_id, count
        /// and step.
        /// </summary>
        public GachaPrice[] price;
		
		public string start_tm;
		
		public string end_tm;
		
		/// UR
		public string rarity_5_rate;
		
		/// SR
		public string rarity_4_rate;
		
		/// R
		public string rarity_3_rate;
		
		public string rarity_2_rate;
		
		/// N
		public string rarity_1_rate;
		
		/// gacha_type 5 only
		public int number_count;
		
		public int limit_count;

        public GoldGachaResetData reset; // 金ガチャリセットデータ
	}

    public class GachaPrice
    {
        public int gacha_id;

        public int count;

        public int price_type;

        public int price_coin;

        public int price_cp;

        /// <summary>
        /// Defaults kept beside price_coin and price_cp, so a current price can be compared against
        /// its default value.
        /// </summary>
        public int	default_price_coin;

        public int	default_price_cp;

        public string sale_message;

		public int	have_free_ticket_num;

		public int	enable;

		public int	disable_cause;

		public int	step;
    }
	
	/// <summary>
	/// ガチャ出現ラインアップ要素
	/// </summary>
	public class GachaLineup
	{
		/// 0: キャラクター,  1: PB道具
		public int prize_type;
		
		/// 0: キャラクター,  1～: PB道具ID
		public int prize_id;
		
		/// 1～5
		public int rarity;
		
		/// <summary>
		/// name and desc are ints here, unlike the string name of GachaData.
		/// </summary>
		public int name;
		
		public int desc;
		
		/// "0.X" 80%→"0.8"
		public string rate;
	}
}
