/*
 * Parses the achievement-set reply. Only the shared response part is read into target, in one
 * coroutine step, and the extension overload forwards to the static one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： 実績達成状況設定
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameAchievementSetResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameAchievementSetResponse target)
		{
			yield return ParseClass_GameAchievementSetResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameAchievementSetResponse(Dictionary<string, object> dictionary, GameAchievementSetResponse target)
		{
			// A fresh builder is created per call and passed by ref; it is not returned or read
			// here.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
