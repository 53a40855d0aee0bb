/*
 * Carries the server's results for a play finished by GameGameClear: updated player, stamina,
 * score, coin and rank, missions cleared in each category, travel event progress, rankings, event
 * outcomes and new characters. It holds data only and has no logic.
 */
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameGameClear: the results of a finished play.
	/// </summary>
	public class GameGameClearResponse : ServerWebResponse
	{
		public UserData user_data;
		/// <summary>
		/// Named stamina here, while the gacha replies name their StaminaData field stamina_data.
		/// </summary>
		public StaminaData stamina;
		public ScoreData score;
		public CoinData coin;
		public PlayerRank player_rank;
		public GamePlayData play_data_now;
		public GamePlayData play_data_average;
		public GamePlayData play_data_max;
		public CharacterLevel[] character_level_list;
		/// <summary>
		/// Sub missions use ClearSubMissionData, while the regular, daily, limited and beginner
		/// lists below share MissionData.
		/// </summary>
		public ClearSubMissionData[] clear_sub_mission_list;
		public MissionData[] clear_regular_mission_list;
		public MissionData[] clear_daily_mission_list;
		public MissionData[] clear_limited_mission_list;
		public MissionData[] clear_beginner_mission_list;
		public TravelEventStageData travel_stage_data;
		public TravelEventAreaData travel_area_data;
		/// <summary>
		/// Flags such as this one are ints, not bools, just as the requests send is_tutorial as 1
		/// or 0.
		/// </summary>
		public int is_all_area_clear_now;
		public MissionData next_beginner_mission;
		public PosterData[] active_poster_list;
		public EventBase travel_event_base;
		public int present_num;
		public RankingTable weekly_ranking;
		public RankingTable rival_ranking;
		public int is_first_start_review_stage;
		public ReviewStageInfo review_stage_info;
		public int is_tutorial;
		public CollectionEventDrop collection_event_drop;
		public CriticEventComplete critic_event_complete;
		public PreReleaseEventResult pre_release_event_result;
		public HirobaPlayResult hiroba_play_result;
		public int gacha_push_flg;
		public BannerData gacha_banner_data;
		public int[] new_character_id_list;
		/// <summary>
		/// GameHomeResponse carries first_mission_clear_flg_list too, but not the _now list.
		/// </summary>
		public int[] first_mission_clear_flg_list;
		public int[] first_mission_clear_now_flg_list;
		public int is_first_mission_clear_all;
		public MedalBoxData[] travel_medal_box_list;
		public int force_disp_beginner_tutorial;
	}
}
