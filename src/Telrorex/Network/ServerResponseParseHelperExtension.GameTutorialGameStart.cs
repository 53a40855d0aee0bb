/*
 * Parses the tutorial game-start reply. Only the shared response part is read into target, in one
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
	 * ゲーム ： チュートリアルゲーム開始
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameTutorialGameStartResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameTutorialGameStartResponse target)
		{
			yield return ParseClass_GameTutorialGameStartResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameTutorialGameStartResponse(Dictionary<string, object> dictionary, GameTutorialGameStartResponse target)
		{
			// The builder is created per call and not returned or read here.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
