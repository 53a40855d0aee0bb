/*
 * Parses the curtain-call result reply. Only the shared response part is read into target, in one
 * coroutine step, and the extension overload simply forwards to the static one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： Curtain Call 結果送信
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameCurtainCallResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameCurtainCallResponse target)
		{
			yield return ParseClass_GameCurtainCallResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameCurtainCallResponse(Dictionary<string, object> dictionary, GameCurtainCallResponse target)
		{
			// target is filled in place, so the caller keeps its own reference to read the result
			// once the enumerator finishes.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
