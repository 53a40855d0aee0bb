/*
 * Notice dialog for the gold gacha. On start it fills the title and button captions with localized
 * text and takes its message from HomeManager. Yes pushes the mailbox UI as an overlay, and No
 * only closes the dialog; both then re-enable the home and status buttons. When the dialog is
 * destroyed, it clears HomeManager's child busy flag.
 */
using UnityEngine;

namespace Telrorex {
	public class DialogGoldGacha : Framework.UiDialog
	{
		//-----[Inspector]

		public	UILabel			m_buttonNo;
		public	UILabel			m_buttonYes;
		public	GameObject		m_homeMailBoxObj;

		//-----[Property]
		public string buttonNo
		{
			set
			{
				if( m_buttonNo != null )
				{
					m_buttonNo.text = value ?? string.Empty;
				}
			}
		}

		public string buttonYes
		{
			set
			{
				if( m_buttonYes != null )
				{
					m_buttonYes.text = value ?? string.Empty;
				}
			}
		}

		//-----[Method]
		protected override void UiStart()
		{
			base.UiStart();

			buttonNo = Framework.LocalizationManager.Get( "DIALOG_RETURN" );
			buttonYes = Framework.LocalizationManager.Get( "DIALOG_GIFT_BOX" );
			title = Framework.LocalizationManager.Get( "DIALOG_NOTICE" );
			// Reads the message straight from the HomeManager singleton, so that instance must
			// exist when the dialog starts.
			message = Framework.SingletonBase<HomeManager>.Instance.m_goldgacha_message;
		}

		public override void OnSelectYes()
		{
			base.OnSelectYes();
			HomeManager.PushUiReq(m_homeMailBoxObj, Home.ePushUiAction.Overlay);

			// ボタン無効化解除
			HomeStatus.SetButtonEnable( true, false );
			// Both the status bar and the home screen get the same arguments as in OnSelectNo.
			TelrorexHome.SetButtonEnable( true, false );
		}

		public override void OnSelectNo()
		{
			base.OnSelectNo();

			// ボタン無効化解除
			HomeStatus.SetButtonEnable( true, false );
			TelrorexHome.SetButtonEnable( true, false );
		}

		protected override void UiOnDestroy()
		{
			// ゴールドガチャメッセージ一覧から持ち出していたフラグを戻しておく
			if( Framework.SingletonBase<HomeManager>.Instance != null )
			{
				Framework.SingletonBase<HomeManager>.Instance.ClearChildBusy();
			}
		}
	}
}
