using System.Collections;
using UnityEngine;

namespace Framework
{
	/// <summary>Coroutine helpers.</summary>
	public static class CoroutineUtil
	{
		/// <summary>Waits the given seconds of unscaled time, so the wait also ends during a pause.</summary>
		public static IEnumerator WaitForRealSeconds(float in_seconds)
		{
			float end = Time.realtimeSinceStartup + in_seconds;
			while (Time.realtimeSinceStartup < end)
			{
				yield return null;
			}
		}
	}
}
