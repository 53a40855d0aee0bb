/*
 * Carries the set-up that GameGameStart returns for a new play: player and stamina state, scores
 * for each character, extensions, stage definition text, special pieces, event drop rates and room
 * item bonuses.
 */
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameGameStart: the set-up of the play that starts.
	/// </summary>
	public class GameGameStartResponse : ServerWebResponse
	{
		public UserData user_data;
		public StaminaData stamina;
		public CharacterScoreData[] chara_score_data;
		public GameExtension game_extension;
		public int[] last_bonus_roulette_list;
		public string stage_def;
		public int[] sp_list;
		/// <summary>
		/// An int id list kept apart from the buy_item_list that the request sent.
		/// </summary>
		public int[] use_item_id_array;
		public CollectionEventDropRate collection_event_drop_rate;
		public PreReleaseEventStatus pre_release_event_status;
		public SpecialStageEffects sp_stage_effects;
		public int event_type;
		public TravelEventStageData travel_stage_data;
		public int puzzle_play_id;
		public int curtain_call_for_review;
		public int is_enable_swipe_guide;
		public RoomItemParameter[] room_item_bonus_list;
	}
}
