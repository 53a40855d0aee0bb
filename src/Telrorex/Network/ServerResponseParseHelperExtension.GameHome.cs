/*
 * Forwards the home-screen reply to the two-argument parser and yields it, so a coroutine caller
 * waits until it completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/**
	 * ゲーム ： ホーム画面
	 * 
	 * @package JSON
	 */
	public static partial class ServerResponseParseHelperExtension
	{
		public static IEnumerator ParseClass_GameHomeResponse(this ServerResponseParseHelper helper, Dictionary<string, object> dictionary, GameHomeResponse target)
		{
			yield return ParseClass_GameHomeResponse(dictionary, target);
		}
	}

}
