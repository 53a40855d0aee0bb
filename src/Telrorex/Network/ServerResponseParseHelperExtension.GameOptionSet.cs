/*
 * Parses the reply to storing game settings. Only the shared response part is read into target, in
 * one coroutine step; the extension overload forwards to the static one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： 游戏设定存储
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameOptionSetResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameOptionSetResponse target)
		{
			yield return ParseClass_GameOptionSetResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameOptionSetResponse(Dictionary<string, object> dictionary, GameOptionSetResponse target)
		{
			// The builder is local and is passed by ref only to the shared response parser.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
