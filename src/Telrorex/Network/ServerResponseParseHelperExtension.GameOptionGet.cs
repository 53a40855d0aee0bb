/*
 * Reads the option-settings reply. The shared response part is parsed first, then the
 * "param_array" entries go into target.param_array through the OptionVal array parser, with a
 * yield after each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： オプション設定取得
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameOptionGetResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameOptionGetResponse target)
		{
			yield return ParseClass_GameOptionGetResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameOptionGetResponse(Dictionary<string, object> dictionary, GameOptionGetResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			// The element type is OptionVal, so each array entry is parsed as that struct.
			ParseStructArray_OptionVal(dictionary, "param_array", ref target.param_array, ref strBld);
			yield return null;
		}

	}

}
