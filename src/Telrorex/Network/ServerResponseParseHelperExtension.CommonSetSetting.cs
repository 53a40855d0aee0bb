/*
 * Reads the server reply for the common settings call into target. Only the shared response part
 * is parsed, in one coroutine step, and the extension overload just forwards to the static one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * 共通 ： 游戏系统设定
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_CommonSetSettingResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, CommonSetSettingResponse target)
		{
			yield return ParseClass_CommonSetSettingResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_CommonSetSettingResponse(Dictionary<string, object> dictionary, CommonSetSettingResponse target)
		{
			// The builder is local to this call and is handed by ref to the parse helper; nothing
			// here reads it afterwards.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
