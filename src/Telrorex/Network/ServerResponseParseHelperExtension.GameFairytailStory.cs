/*
 * Reads the story reply into target. The shared response part comes first, then the string under
 * "story" goes into target.story, each followed by a yield so the parse runs over two coroutine
 * steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： おとぎストーリ
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameFairytailStoryResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameFairytailStoryResponse target)
		{
			yield return ParseClass_GameFairytailStoryResponse(dictionary, target);
		}

		public static IEnumerator ParseClass_GameFairytailStoryResponse(Dictionary<string, object> dictionary, GameFairytailStoryResponse target)
		{
			StringBuilder strBld = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBld);
			yield return null;
			// story is copied as a plain string; no further decoding of it happens in this method.
			ServerResponseParseHelper.ParseString(dictionary, "story", ref target.story, ref strBld);
			yield return null;
		}

	}

}
