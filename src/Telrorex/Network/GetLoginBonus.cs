/*
 * Records for login rewards and app setup. RewardData and BonusItem both wrap a PrizeData, and
 * BonusItem adds a mark flag. LoginBonus lists them for a month, HourlyReward and UserAgreement
 * carry short texts, and URLs and UrlData hold server, store and help addresses.
 */
namespace Telrorex.Network
{
	#region データ項目
	/// <summary>
	/// データ共通
	/// </summary>
	public class RewardData
	{
		/// 付与の内容
		public PrizeData	prize;
	}
		
	/// <summary>
	/// ボーナス貰えるマーク付オブジェクトデータ
	/// </summary>
	public class BonusItem
	{
		/// 付与の内容
		public PrizeData	prize;

		/// 日数報酬のマーク表示 0=非表示 , 1=表示
		public int  		is_mark;
	}	
	
	/// <summary>
	/// ログインボーナス情報
	/// </summary>
	public class LoginBonus
	{
		/// 例) "2014-12"
		public int month;
		
		/// ログイン日数
		public int login_num;
		
		/// ボーナス配列
		public RewardData[] reward;
		
		/// 日数報酬の付与メッセージ
		public string message;
		
		/// 日数報酬一覧
		public BonusItem[] item_list;		
	}

	public class HourlyReward
	{
		public int		is_get_bonus;

		public string	bonus_msg;
	}

	public class UserAgreement
	{
		public string	title;

		public string	text;
	}

	/// <summary>
	/// Every member is a string, including asset_bundle_ver, so a version comparison must parse it
	/// first.
	/// </summary>
	public class URLs
	{
		public string asset_bundle_url;

		public string asset_bundle_ver;

		public string base_url;

		public string banner_url;

		public string help;

		public string info;

		public string event_info;

		public string credit;

		public string contact;

		public string notice;

		public string help_friend;

		public string help_hiroba;

		public string applink_playstore;

		public string applink_ios;

		public string applink_appota;

		public string applink_aptoide;

		public string privacy;

		public string terms_of_service;
	}

	/// <summary>
	/// A single name/url pair, unlike URLs which gives each link its own field.
	/// </summary>
	public class UrlData
	{
		public string	name;

		public string	url;
	}
	#endregion
}
