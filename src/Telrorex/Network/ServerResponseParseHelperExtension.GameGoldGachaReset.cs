/*
 * Fills the gold gacha reset reply from a decoded JSON dictionary. It reads the same first seven
 * keys as the gacha-execution parser, from result through banner_list, each into its same-named
 * field with a yield after it. It then parses "stamina" into stamina_data only when that key
 * exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： プラチナガチャリセット
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameGoldGachaResetResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameGoldGachaResetResponse target)
		{
			yield return ParseClass_GameGoldGachaResetResponse(dictionary, target);
		}

		/// <summary>
		/// With "stamina" present the enumerator takes nine steps; without it, eight.
		/// </summary>
		public static IEnumerator ParseClass_GameGoldGachaResetResponse(Dictionary<string, object> dictionary, GameGoldGachaResetResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStructArray_GachaResultData(dictionary, "result", ref target.result, ref strBld);
			yield return null;
			ParseStructArray_CharacterData(dictionary, "characters", ref target.characters, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseIntArray(dictionary, "enable_character_id_list", ref target.enable_character_id_list, ref strBld);
			yield return null;
			ParseStruct_GachaData(dictionary, "gacha_data", ref target.gacha_data, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			ParseStructArray_GachaData(dictionary, "gacha_list", ref target.gacha_list, ref strBld);
			yield return null;
			ParseStructArray_BannerData(dictionary, "banner_list", ref target.banner_list, ref strBld);
			yield return null;
			// When the key is missing, target.stamina_data is left unchanged rather than reset.
			if(dictionary.ContainsKey("stamina"))
			{
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina_data, ref strBld);
			yield return null;
			}
		}

	}

}
