/*
 * Parses the first-tutorial skip reply. Only the shared response part is read into target, in one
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
	 * ゲーム ： 初回チュートリアルスキップ
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_TutorialSkipResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, TutorialSkipResponse target)
		{
			yield return ParseClass_TutorialSkipResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_TutorialSkipResponse(Dictionary<string, object> dictionary, TutorialSkipResponse target)
		{
			// A fresh builder is made per call; nothing here reads it afterwards.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
