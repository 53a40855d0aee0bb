/*
 * Hides the bottom bar's shadow object on request, and does nothing without an instance.
 */
using UnityEngine;
using Framework;


namespace Telrorex
{
	public class UiPuzzleBottom : SingletonBase<UiPuzzleBottom>
	{
		public GameObject m_shadowObj;

		public static void HideShadow()
		{
			if( SingletonBase<UiPuzzleBottom>.Instance != null ){
				SingletonBase<UiPuzzleBottom>.Instance.m_shadowObj.SetActive(false);
			}
		}
	}
}
