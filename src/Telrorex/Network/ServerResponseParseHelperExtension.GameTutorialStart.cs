/*
 * Fills the tutorial-start reply from a decoded JSON dictionary. After the shared response part it
 * reads user data, the piece character list, the prize data list and the prize tutorial id list
 * into same-named fields of target, yielding after each of the five steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： 游戏教学开始
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameTutorialStartResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameTutorialStartResponse target)
		{
			yield return ParseClass_GameTutorialStartResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameTutorialStartResponse(Dictionary<string, object> dictionary, GameTutorialStartResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			// piece_chara_list and prize_tutorial_id_list are copied as plain int arrays, with no
			// check here on their contents.
			ServerResponseParseHelper.ParseIntArray(dictionary, "piece_chara_list", ref target.piece_chara_list, ref strBld);
			yield return null;
			// Each prize entry is parsed as PrizeData, and the list fills target.prize_data_list.
			ParseStructArray_PrizeData(dictionary, "prize_data_list", ref target.prize_data_list, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "prize_tutorial_id_list", ref target.prize_tutorial_id_list, ref strBld);
			yield return null;
		}

	}

}
