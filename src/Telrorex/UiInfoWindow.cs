/*
 * Information window. While preparing, it instantiates the banner prefab under the grid once for
 * each active entry in the network banner list, lays the grid out, resets the scroll view, starts
 * a fade to clear and marks itself prepared. On destroy it saves the viewed information id when
 * the toggle is on, and clears HomeManager's child-busy state if the manager still exists.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	public class UiInfoWindow : UiWindow{
		
		#region members
		[SerializeField]
		private GameObject	m_tmpBannerPrefab	= null;
		[SerializeField]
		private UIScrollView m_scrollView		= null;
		[SerializeField]
		private UIGrid		m_grid				= null;
		[SerializeField]
		private UIToggle	m_toggle			= null;
		#endregion
		
		protected override void UiAwake() {
			base.UiAwake();
		}
		
		protected override void onStartPreparing() {
			// バナーを生成
			foreach (Network.BannerData bannerData in TelrorexComm.networkData.bannerDataList) {
				if (UiBanner.IsActiveBanner(bannerData)){
					GameObject obj = HomeContainer.CreateUi( m_tmpBannerPrefab, m_grid.transform);
					UiBanner banner = obj.GetComponent<UiBanner>();
					
					banner.bannerData = bannerData;
				}
			}
			// Layout runs only after every banner exists; the scroll view then recomputes its
			// bounds for the new content.
			m_grid.repositionNow = true;
			m_grid.Reposition();
			m_scrollView.ResetPosition();
			m_scrollView.InvalidateBounds();
			
			Fade.Start(Color.clear);
			selfPrepared = true;
			
		}
		
		protected override void UiOnDestroy() {
			//ビュー落とした状態考慮して、まだ生きているかをチェック
			if(m_toggle.value && HomeManager.Instance != null)
			{
				//見た情報として、UIDの数値をローカルセーブ
				HomeManager.Instance.SetInformationUID();
			}

            if (HomeManager.Instance != null)
            {
                HomeManager.Instance.ClearChildBusy();
            }
		}
	}
}
