/*
 * Singleton that shows a score on its UiFigure array: every figure is initialized when the
 * singleton wakes, and the static Set passes a score to UiFigure.SetFigureArray together with that
 * array.
 */
using System;
using Framework;

namespace Telrorex
{
	// ============================================================
	// ギリースコア呼び込みクラス
	// ============================================================
	public class HomeHighscore : SingletonBase< HomeHighscore >
	{
		public UiFigure[] m_numberArray;
		
		override protected void OnSingletonAwake()
		{
			Array.ForEach( m_numberArray, e=>e.Initialize() );
			
		}
		
		// =====================================================
		// スコア数値を設定
		// =====================================================
		public static void Set( long score )
		{
			// A score set while no instance exists is dropped without effect.
			if( Instance != null )
			{
				UiFigure.SetFigureArray( Instance.m_numberArray, score );
			}

		}
	}
}
