/*
 * Two-button dialog that shows the user's CP count and a button that opens the CP shop; once the
 * shop closes, the label is read again so it shows any CP bought there.
 */
using System.Collections;
using UnityEngine;

namespace Telrorex {

	/// <summary>
	/// 2択CP購入ダイアログ
	/// </summary>
	public class Dialog2ButtonsBuyCp : Dialog2Buttons
	{
		//-----[Inspector]

		[Header( "- Dialog2ButtonsUseCp" )]
		public UILabel			m_cpLabel;

		//-----[Property]

		//-----[Method]

		protected override void UiAwake()
		{
			update_cp_label();
		}


		// [CP購入]ボタン
		public void OnClickBuyCp()
		{
			StartCoroutine( routine_open_shop() );
		}


		private IEnumerator routine_open_shop()
		{
			ShopManager.OpenShop( HomeShopMoney.eShopType.CP, Framework.UiManager.ePanel.MiddleHigh, false );

			// Checks once per frame until the shop reports that it is no longer active.
			while( ShopManager.IsShopActive() )
			{
				yield return null;
			}

			update_cp_label();
		}


		private void update_cp_label()
		{
			// m_cpLabel is used without a null check, so it must be assigned; the count is read
			// fresh from the network user data on each call.
			m_cpLabel.text = TelrorexComm.networkData.userData.cp.ToString();
		}
	}
}
