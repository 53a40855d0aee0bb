/*
 * Fills the pre-game-start reply from a decoded JSON dictionary. After the shared response part,
 * eight keys follow in a fixed order: puzzle items, daily and limited mission lists, hiroba
 * status, two hiroba play counters, the event name and boost data. Each is copied into the field
 * of the same name with a yield after it, so a coroutine runner takes nine steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： ゲーム開始前情報取得
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GamePreGameStartResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GamePreGameStartResponse target)
		{
			yield return ParseClass_GamePreGameStartResponse(dictionary, target);
		}

		/// <summary>
		/// target is filled in place, and fields parsed later in the sequence are only set after
		/// their step has run.
		/// </summary>
		public static IEnumerator ParseClass_GamePreGameStartResponse(Dictionary<string, object> dictionary, GamePreGameStartResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_PuzzleItemData(dictionary, "puzzle_item_list", ref target.puzzle_item_list, ref strBld);
			yield return null;
			// Both mission lists use the MissionData array parser, each read from its own key into
			// its own field.
			ParseStructArray_MissionData(dictionary, "daily_mission_list", ref target.daily_mission_list, ref strBld);
			yield return null;
			ParseStructArray_MissionData(dictionary, "limited_mission_list", ref target.limited_mission_list, ref strBld);
			yield return null;
			ParseStruct_HirobaStatus(dictionary, "hiroba_status", ref target.hiroba_status, ref strBld);
			yield return null;
			// The two hiroba values are read as ints; this method does not check their range.
			ServerResponseParseHelper.ParseInt(dictionary, "hiroba_onechance_played", ref target.hiroba_onechance_played, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "hiroba_invitation_played", ref target.hiroba_invitation_played, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "event_name", ref target.event_name, ref strBld);
			yield return null;
			ParseStruct_BoostData(dictionary, "boost_data", ref target.boost_data, ref strBld);
			yield return null;
		}

	}

}
