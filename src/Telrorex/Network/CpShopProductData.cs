namespace Telrorex.Network
{
	/// <summary>
	/// CP store product; the CP given is split into bought and free parts.
	/// </summary>
	public class CpShopProductData
	{
		public string product_id;
		
		public int platform_id;
		
		/// 0:none, 1:google_play
		public int store;
		
		public int price;
		
		/// <summary>
		/// add_cp_total is listed together with its bought and free parts.
		/// </summary>
		public int add_cp_total;
		
		public int add_cp_buy;
		
		public int add_cp_free;
		
		/// 1:開催中, 2:次回, 3:その他
		public int group_id;
		
		/// 割引対象フラグ true:割引対象 false:対象外
		public int sale_flg;

        /// 割引率(％)
        public int bonus_percent;

        /// 限定販売時の説明メッセージ
        public string sales_msg;

        public string product_image;
	}
}
