/*
 * Fills the tutorial gacha reply. After the shared response part it parses the result list, the
 * character list and the gacha data struct, each into the same-named field of target. A yield
 * follows every step, giving four steps when driven as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： チュートリアルガチャ実行
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameTutorialGachaExecResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameTutorialGachaExecResponse target)
		{
			yield return ParseClass_GameTutorialGachaExecResponse(dictionary, target);
		}

		/// <summary>
		/// Unlike the regular gacha parsers, this one reads no user, list, banner or stamina keys.
		/// </summary>
		public static IEnumerator ParseClass_GameTutorialGachaExecResponse(Dictionary<string, object> dictionary, GameTutorialGachaExecResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			// Each result entry is parsed as GachaResultData, the same element type the other
			// gacha replies use.
			ParseStructArray_GachaResultData(dictionary, "result", ref target.result, ref strBld);
			yield return null;
			ParseStructArray_CharacterData(dictionary, "characters", ref target.characters, ref strBld);
			yield return null;
			ParseStruct_GachaData(dictionary, "gacha_data", ref target.gacha_data, ref strBld);
			yield return null;
		}

	}

}
