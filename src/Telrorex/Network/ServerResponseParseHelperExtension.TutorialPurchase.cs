/*
 * Parses the tutorial purchase reply. Only the shared response part is read into target, in one
 * coroutine step; the extension overload forwards to the static one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： チュートリアル課金処理
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_TutorialPurchaseResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, TutorialPurchaseResponse target)
		{
			yield return ParseClass_TutorialPurchaseResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_TutorialPurchaseResponse(Dictionary<string, object> dictionary, TutorialPurchaseResponse target)
		{
			// The builder is local to this call and passed by ref only to the shared response
			// parser.
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
		}

	}

}
