/*
 * Holds the single pause button, whose click opens the pause menu when one exists. Several sources
 * can disable its collider at once, each owning one bit of eColliderEnabledMask, and the collider
 * is on only while no bit is set.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	public class UiPauseMenuButton : SingletonBase<UiPauseMenuButton>
	{
		[System.Flags]
		public enum eColliderEnabledMask
		{
			TitleCurtain	= 0x00000001,
			PauseMenu		= 0x00000002,
		}

		[SerializeField]
		UIButton m_button;

		eColliderEnabledMask m_colliderDisabledMask;


		//! 起動時のメソッド.
		protected override void OnSingletonAwake()
		{
		}


		//! 破棄時のメソッド.
		protected override void OnSingletonDestroy()
		{
		}

		public void OnClick()
		{
			if(SingletonBase<UiPauseMenu>.Instance != null)
			{
				SingletonBase<UiPauseMenu>.Instance.OnClickOpenButton();
			}
		}

		//-------------------------------------------------------
		public static void SetColliderDisable(eColliderEnabledMask in_mask, bool in_onoff)
		{
			// Calls made with no button instance are dropped, and their bits are not recorded.
			if(SingletonBase<UiPauseMenuButton>.Instance != null){
				SingletonBase<UiPauseMenuButton>.Instance.set_collider_disable(in_mask, in_onoff);
			}
		}
		
		void set_collider_disable(eColliderEnabledMask in_mask, bool in_onoff)
		{
			if(in_onoff){
				m_colliderDisabledMask |= in_mask;
			}else{
				m_colliderDisabledMask &= ~in_mask;
			}

			// Example: with TitleCurtain and PauseMenu both set the mask is 3. Clearing PauseMenu
			// leaves 1, so the collider stays off until TitleCurtain is cleared too.
			SingletonBase<UiPauseMenuButton>.Instance.m_button.GetComponent<Collider>().enabled = (m_colliderDisabledMask == 0);
		}
	}
}
