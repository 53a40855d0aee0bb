/*
 * Fills a game-start reply object from a decoded JSON dictionary. After the shared response part,
 * 17 keys are copied in a fixed order into target fields of the same name, using struct,
 * struct-array, int, int-array and string parsers. A yield follows each field, so driven as a
 * Unity coroutine the work runs over 18 steps, and the extension overload simply forwards to the
 * static one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： ゲームスタート結果送信
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameGameStartResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameGameStartResponse target)
		{
			yield return ParseClass_GameGameStartResponse(dictionary, target);
		}

		/// <summary>
		/// target is filled in place and nothing is produced but the yields, so the caller must
		/// keep its own reference to target and wait for the enumerator to finish before relying on
		/// the later fields.
		/// </summary>
		public static IEnumerator ParseClass_GameGameStartResponse(Dictionary<string, object> dictionary, GameGameStartResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			// The key "stamina" goes into target.stamina here, not into a stamina_data field as in
			// the gacha replies.
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina, ref strBld);
			yield return null;
			ParseStructArray_CharacterScoreData(dictionary, "chara_score_data", ref target.chara_score_data, ref strBld);
			yield return null;
			ParseStruct_GameExtension(dictionary, "game_extension", ref target.game_extension, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "last_bonus_roulette_list", ref target.last_bonus_roulette_list, ref strBld);
			yield return null;
			// stage_def is taken as a string only; any further decoding of it is not done in this
			// method.
			ServerResponseParseHelper.ParseString(dictionary, "stage_def", ref target.stage_def, ref strBld);
			yield return null;
			// sp_list and use_item_id_array are copied as plain int arrays with no length or value
			// checks here.
			ServerResponseParseHelper.ParseIntArray(dictionary, "sp_list", ref target.sp_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "use_item_id_array", ref target.use_item_id_array, ref strBld);
			yield return null;
			ParseStruct_CollectionEventDropRate(dictionary, "collection_event_drop_rate", ref target.collection_event_drop_rate, ref strBld);
			yield return null;
			ParseStruct_PreReleaseEventStatus(dictionary, "pre_release_event_status", ref target.pre_release_event_status, ref strBld);
			yield return null;
			ParseStruct_SpecialStageEffects(dictionary, "sp_stage_effects", ref target.sp_stage_effects, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "event_type", ref target.event_type, ref strBld);
			yield return null;
			ParseStruct_TravelEventStageData(dictionary, "travel_stage_data", ref target.travel_stage_data, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "puzzle_play_id", ref target.puzzle_play_id, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "curtain_call_for_review", ref target.curtain_call_for_review, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_enable_swipe_guide", ref target.is_enable_swipe_guide, ref strBld);
			yield return null;
			ParseStructArray_RoomItemParameter(dictionary, "room_item_bonus_list", ref target.room_item_bonus_list, ref strBld);
			yield return null;
		}

	}

}
