/*
 * Reads the tutorial-progress reply into target. After the shared response part it fills user_data
 * and then present_num, yielding after each of the three steps; the extension overload forwards to
 * the static form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： 游戏教学进度
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameTutorialResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameTutorialResponse target)
		{
			yield return ParseClass_GameTutorialResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameTutorialResponse(Dictionary<string, object> dictionary, GameTutorialResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBld);
			yield return null;
			// present_num is copied as a plain int; no range check is made here.
			ServerResponseParseHelper.ParseInt(dictionary, "present_num", ref target.present_num, ref strBld);
			yield return null;
		}

	}

}
