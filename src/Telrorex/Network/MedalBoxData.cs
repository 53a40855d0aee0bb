namespace Telrorex.Network
{
	public class MedalBoxData
	{
		/// プレイID
		public int play_id;
		
		/// <summary>
		/// box_id names the box used for this play.
		/// </summary>
		public int box_id;
		
		public int base_medal_num;
		
		/// (base_medal_num * 2 + 1) + 後半ボーナスカラー
		/// 前半クリア無 => medal_num = base_medal_num * 2 + 1
		/// 前半クリアあり後半クリア無 => base_medal_num * 2 + 1 + 後半ボーナスカラー
		/// 前半クリアあり後半クリアあり => base_medal_num * 2 + 1 + 後半ボーナスカラー * 2
		/// base_medal_num < medal_num
		public int medal_num;
		
		/// プレイ前半の開封状態 1:開封済み, 0:未開封
		public int open_flg;
		
		/// 1:開封, 0:未開封
		public int open_now_flg;
	}
}
