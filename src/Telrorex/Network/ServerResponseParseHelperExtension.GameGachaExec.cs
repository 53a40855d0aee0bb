/*
 * Fills a gacha-execution reply from a decoded JSON dictionary. After the shared response part,
 * ten fixed keys are copied into same-named fields of target by struct, struct-array, int and
 * int-array helpers, with a yield after each. The "stamina" key is optional and is read into
 * stamina_data only when present. Every helper shares one StringBuilder made for this call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： ガチャ実行
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		/// <summary>
		/// No extension overload is declared for this reply here, so callers invoke this static
		/// form directly.
		/// </summary>
		public static IEnumerator ParseClass_GameGachaExecResponse(Dictionary<string, object> dictionary, GameGachaExecResponse target)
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
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_new_room_item", ref target.is_new_room_item, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseInt(dictionary, "is_room_item_over", ref target.is_room_item_over, ref strBld);
			yield return null;
			// The key is checked before parsing; when "stamina" is absent, target.stamina_data
			// keeps whatever value it had and the enumerator ends after 11 steps instead of 12.
			// Note the key name differs from the field it fills.
			if(dictionary.ContainsKey("stamina"))
			{
			ParseStruct_StaminaData(dictionary, "stamina", ref target.stamina_data, ref strBld);
			yield return null;
			}
		}

	}

}
