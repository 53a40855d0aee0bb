/*
 * Carries everything GameHome returns for the home screen: player data, stamina, rankings,
 * characters, badge counts, sale flags, login bonuses, event, banners, missions and hourly reward.
 * Several counts (present_num, invitation_num, party_friend_request_num, new_friend_num,
 * party_hiroba_update_num) also come in GameHomeBadgeResponse under the same names.
 */
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameHome: everything the home screen shows.
	/// </summary>
	public class GameHomeResponse : ServerWebResponse
	{
		public UserData user_data;
		public StaminaData stamina;
		public RankingTable weekly_ranking;
		public RankingTable rival_ranking;
		public FriendRankingEventData friend_ranking_event;
		public WeeklyRankingReset weekly_ranking_reset;
		public CharacterData[] characters;
		public PickupOrderData pick_up_order;
		public int skill_up_ticket_num;
		public int present_num;
		public int poster_mission_new_num;
		public int invitation_num;
		/// <summary>
		/// The sale_flg_ fields are int flags, one each for coin, CP, heart and daily mission.
		/// </summary>
		public int sale_flg_coin;
		public int sale_flg_cp;
		public int sale_flg_heart;
		public int is_party_hiroba_end;
		public int sale_flg_daily_mission;
		public HomeInformation home_information;
		/// <summary>
		/// Two separate lists of the same type, regular and sp.
		/// </summary>
		public LoginBonus[] login_bonus_list;
		public LoginBonus[] login_bonus_sp_list;
		public EventBase event_base;
		public int[] enable_character_id_list;
		public BannerData[] banner_list;
		public int party_friend_request_num;
		public int new_friend_num;
		public int party_hiroba_update_num;
		public MissionData[] beginner_mission_list;
		public int is_beginner_mission_comp;
		public int is_first_mission_clear_all;
		public int[] first_mission_clear_flg_list;
		public int gacha_badge;
		public CastRankingInfo cast_ranking;
		public int point_shop_new_item_flg;
		public int is_new_room_item;
		public int not_open_play_id;
		public int[] opened_medal_list;
		public int need_cp_open_box;
		public int is_invite_campaign_active;
		public HourlyReward hourly_reward;
	}
}
