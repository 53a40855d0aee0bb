/*
 * Event records shared across features. EventBase holds the id, flags, end time string, help and
 * reward URLs, boost characters and banner. It is embedded in PreReleaseEventStatus,
 * PreReleaseEventResult, CollectionEventInfo and CollectionEventDrop. EventRankingData is one
 * user's ranking row.
 */
namespace Telrorex.Network
{
	/// <summary>
	/// 事前公開イベント情報
	/// </summary>
	public class PreReleaseEventStatus
	{
		/// イベント基本データ
		public EventBase event_base;

		/// 現在残っているイベントプレイ数
		public int round;
	}

    public class PreReleaseEventResult
    {
        /// イベント基本データ
        public EventBase event_base;

        /// 現在残っているイベントプレイ数
        public int round;

        /// キャラ進化条件クリアフラグ 0:未クリア, 1:クリア
        public int is_clear;
    }


	/// <summary>
	/// イベント基本情報
	/// </summary>
	public class EventBase
	{
		public int is_complete;

		public int is_enable;

		public int view_flg;

		public int event_id;

		public int new_character_id;

		public string end_tm;

		public string root;
		/// 3:進化条件, 4:事前, 6:PB,, 9:クリティカル, 10:ボスバトル
		///8:コレクションイベント, 13:ハートレーショーン
		public int event_type;
		
		public string url_help;
		
		public string url_reward;
		
		public string url_reward_ranking;

		public string unit_str;
		
		public int need_heart_num;

		public int boost_character_id;
		
		/// <summary>
		/// Boost ids as an array, held alongside the single boost_character_id above.
		/// </summary>
		public int[] boost_character_id_list;
		
		public BannerData banner;

		public int dialog_flg;

		public int icon_flg;
	}

	public class EventRankingData
	{
		public int rank;
		
		public int user_id;

		public int chara;
		
		public string name;
		
		/// <summary>
		/// An int here, unlike the long point in CastRankingData.
		/// </summary>
		public int point;
	}
}
