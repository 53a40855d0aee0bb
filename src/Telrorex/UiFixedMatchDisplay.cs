using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>The match display at its fixed place on the screen, where the chains the player erases are shown.</summary>
	public class UiFixedMatchDisplay : SingletonBase<UiFixedMatchDisplay>
	{
		public UiMatchDisplay m_matchDisplay;

		public static void Show( int in_matchNum )
		{
			if( Exists && Instance.m_matchDisplay != null )
			{
				Instance.m_matchDisplay.Show( in_matchNum );
			}
		}
	}
}
