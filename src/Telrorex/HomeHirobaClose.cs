/*
 * Window whose preparation only starts a fade toward Color.clear and reports itself prepared at
 * once. Its party button pops the top UI request, and destroying it releases HomeManager's
 * child-busy flag.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeHirobaClose: UiWindow
	{
		// ============================================================
		// Awake
		// ============================================================
		protected override void UiAwake()
		{
			base.UiAwake();
		}


		// ============================================================
		// プリペア開始
		// ============================================================
		protected override void onStartPreparing()
		{
			// フェードでモデルを暗転させる
			Fade.Start( Color.clear );

			// Because selfPrepared is set in the same call, preparation does not wait for the fade
			// to finish.
			selfPrepared = true;

		}
		
		protected override void UiOnDestroy()
		{ 
			if ( HomeManager.Instance != null )
			{
				HomeManager.Instance.ClearChildBusy( );
			}
		}
		
		// ============================================================
		// [UI] フレンドパーティーを見る
		// ============================================================
		public void OnClickParty()
		{
			HomeManager.PopUiReq( );
		}
	}
}
