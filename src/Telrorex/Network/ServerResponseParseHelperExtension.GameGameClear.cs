/*
 * Fills a game-clear reply object from a decoded JSON dictionary, one field per coroutine step.
 * The shared response part is parsed first; then 38 keys are copied, each into the target field of
 * the same name, by type-specific helpers for ints, int arrays, single structs and struct arrays.
 * Several helpers are reused for more than one key, such as the play-data, mission and ranking
 * parsers. The extension overload only forwards to the static one, and all helpers share one
 * StringBuilder created for this call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： ゲームクリア結果送信
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameGameClearResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameGameClearResponse target)
		{
			yield return ParseClass_GameGameClearResponse(dictionary, target);
		}

		/// <summary>
		/// Yields after every field, 39 times in all, so a Unity coroutine runner spreads the work
		/// across frames. A caller that inspects target before the enumerator ends can see the
		/// earlier fields set and the later ones not yet touched.
		/// </summary>
		public static IEnumerator ParseClass_GameGameClearResponse(Dictionary<string, object> dictionary, GameGameClearResponse target)
		{
			// The builder is created fresh per call and passed by ref to every helper below; this
			// method never reads it itself.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			// Here the key "stamina" lands in target.stamina, whereas the gacha replies store the
			// same key in stamina_data.
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina, ref strBld);
			yield return null;
			ParseStruct_ScoreData(dictionary, "score", ref target.score, ref strBld);
			yield return null;
			ParseStruct_CoinData(dictionary, "coin", ref target.coin, ref strBld);
			yield return null;
			ParseStruct_PlayerRank(dictionary, "player_rank", ref target.player_rank, ref strBld);
			yield return null;
			// One GamePlayData parser fills three fields, play_data_now, play_data_average and
			// play_data_max, each from its own key; these steps write separate fields, so swapping
			// them only changes which step fills which.
			ParseStruct_GamePlayData(dictionary, "play_data_now", ref target.play_data_now, ref strBld);
			yield return null;
			ParseStruct_GamePlayData(dictionary, "play_data_average", ref target.play_data_average, ref strBld);
			yield return null;
			ParseStruct_GamePlayData(dictionary, "play_data_max", ref target.play_data_max, ref strBld);
			yield return null;
			ParseStructArray_CharacterLevel(dictionary, "character_level_list", ref target.character_level_list, ref strBld);
			yield return null;
			// The sub-mission list uses the ClearSubMissionData element parser, while the four
			// lists after it share the MissionData array parser, each read from its own key into
			// its own field.
			ParseStructArray_ClearSubMissionData(dictionary, "clear_sub_mission_list", ref target.clear_sub_mission_list, ref strBld);
			yield return null;
			ParseStructArray_MissionData(dictionary, "clear_regular_mission_list", ref target.clear_regular_mission_list, ref strBld);
			yield return null;
			ParseStructArray_MissionData(dictionary, "clear_daily_mission_list", ref target.clear_daily_mission_list, ref strBld);
			yield return null;
			ParseStructArray_MissionData(dictionary, "clear_limited_mission_list", ref target.clear_limited_mission_list, ref strBld);
			yield return null;
			ParseStructArray_MissionData(dictionary, "clear_beginner_mission_list", ref target.clear_beginner_mission_list, ref strBld);
			yield return null;
			ParseStruct_TravelEventStageData(dictionary, "travel_stage_data", ref target.travel_stage_data, ref strBld);
			yield return null;
			ParseStruct_TravelEventAreaData(dictionary, "travel_area_data", ref target.travel_area_data, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_all_area_clear_now", ref target.is_all_area_clear_now, ref strBld);
			yield return null;
			// next_beginner_mission is a single MissionData struct, parsed with the struct form
			// rather than the array form used for the mission lists above.
			ParseStruct_MissionData(dictionary, "next_beginner_mission", ref target.next_beginner_mission, ref strBld);
			yield return null;
			ParseStructArray_PosterData(dictionary, "active_poster_list", ref target.active_poster_list, ref strBld);
			yield return null;
			ParseStruct_EventBase(dictionary, "travel_event_base", ref target.travel_event_base, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref strBld);
			yield return null;
			// Both ranking tables go through the same RankingTable parser, weekly first and rival
			// second, into separate fields.
			ParseStruct_RankingTable(dictionary, "weekly_ranking", ref target.weekly_ranking, ref strBld);
			yield return null;
			ParseStruct_RankingTable(dictionary, "rival_ranking", ref target.rival_ranking, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_first_start_review_stage", ref target.is_first_start_review_stage, ref strBld);
			yield return null;
			ParseStruct_ReviewStageInfo(dictionary, "review_stage_info", ref target.review_stage_info, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_tutorial", ref target.is_tutorial, ref strBld);
			yield return null;
			ParseStruct_CollectionEventDrop(dictionary, "collection_event_drop", ref target.collection_event_drop, ref strBld);
			yield return null;
			ParseStruct_CriticEventComplete(dictionary, "critic_event_complete", ref target.critic_event_complete, ref strBld);
			yield return null;
			ParseStruct_PreReleaseEventResult(dictionary, "pre_release_event_result", ref target.pre_release_event_result, ref strBld);
			yield return null;
			ParseStruct_HirobaPlayResult(dictionary, "hiroba_play_result", ref target.hiroba_play_result, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "gacha_push_flg", ref target.gacha_push_flg, ref strBld);
			yield return null;
			ParseStruct_BannerData(dictionary, "gacha_banner_data", ref target.gacha_banner_data, ref strBld);
			yield return null;
			// These three int-array keys and the int flags around them are copied as plain
			// numbers; this method does not check their length or range.
			ServerResponseParseHelper.ParseIntArray(dictionary, "new_character_id_list", ref target.new_character_id_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "first_mission_clear_flg_list", ref target.first_mission_clear_flg_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "first_mission_clear_now_flg_list", ref target.first_mission_clear_now_flg_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_first_mission_clear_all", ref target.is_first_mission_clear_all, ref strBld);
			yield return null;
			ParseStructArray_MedalBoxData(dictionary, "travel_medal_box_list", ref target.travel_medal_box_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "force_disp_beginner_tutorial", ref target.force_disp_beginner_tutorial, ref strBld);
			yield return null;
		}

	}

}
