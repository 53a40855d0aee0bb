/*
 * Reads the achievement-status reply into target. The shared response part is parsed first, then
 * the string under "achievement" goes into target.achievement, with a yield after each so a
 * coroutine runner spreads the work over two steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： 実績達成状況取得
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameAchievementGetResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameAchievementGetResponse target)
		{
			// Yielding the inner enumerator lets a Unity coroutine runner treat it as a nested
			// coroutine and resume only after it ends.
			yield return ParseClass_GameAchievementGetResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameAchievementGetResponse(Dictionary<string, object> dictionary, GameAchievementGetResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			ServerResponseParseHelper.ParseString(dictionary, "achievement", ref target.achievement, ref strBld);
			yield return null;
		}

	}

}
