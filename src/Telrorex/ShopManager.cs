/*
 * Opens the money shop through UiManager commands and tracks open windows with a counter. OpenShop
 * raises the count and SetShopClose lowers it, so each open must be matched by exactly one close
 * report before IsShopActive turns false again. OpenLackMoneyProcess shows a Yes/No dialog for
 * missing currency and, on Yes, opens the shop of the same type.
 */
using System.Collections;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex {
	/// <summary>
	/// Opens the money shop and shows a dialog when the player does not have enough currency.
	/// m_openCount counts how many times the shop has been opened without being closed.
	/// </summary>
	public class ShopManager : SingletonBase<ShopManager> {
		[SerializeField]
		private GameObject m_ShopMoneyPrefab = null;

		private int m_openCount = 0;

		private bool isShopActive
		{
			get { return m_openCount > 0; }
		}

		protected override void OnSingletonAwake() {
		}
    
		void Start()
		{
		}

		void Update()
		{			
		}

		protected override void OnSingletonDestroy() {
		}
	
		public static void OpenShop( HomeShopMoney.eShopType in_type, UiManager.ePanel in_panel = UiManager.ePanel.Middle, bool in_home = false ) {
			SingletonBase<ShopManager>.Instance.open_shop( in_type, in_panel, in_home );
		}

		public static bool IsShopActive() {
			return SingletonBase<ShopManager>.Instance.isShopActive;
		}

		public static void SetShopClose() {
			SingletonBase<ShopManager>.Instance.m_openCount--;
		}

		public IEnumerator OpenLackMoneyProcess( HomeShopMoney.eShopType in_type, UiManager.ePanel in_panel = UiManager.ePanel.Middle ) {
			yield return StartCoroutine( lacking_money( in_type, in_panel ) );
		}

		private void open_shop( HomeShopMoney.eShopType in_type, UiManager.ePanel in_panel, bool in_home )
		{
			m_openCount++;

			UiManager.CommandOption option = new UiManager.CommandOption();
			option.panel = in_panel;

			// When opened from home, all open windows are closed first; then the shop opens on the
			// chosen panel.
			if( in_home ) {
				UiManager.CommandReq( UiManager.eCommand.AllClose, null, null );
			}

			// The shop type is written onto the prefab's own component before the prefab is passed
			// to the Open command.
			HomeShopMoney comp = m_ShopMoneyPrefab.GetComponent<HomeShopMoney>();
			comp.m_shop_type = in_type;

			UiManager.CommandReq(UiManager.eCommand.Open, m_ShopMoneyPrefab, option);
		}

		private IEnumerator lacking_money( HomeShopMoney.eShopType in_type, UiManager.ePanel in_panel ) {
			string title = null;
			string msg   = null;
			string info  = null;
			
			// Only CP and COIN have texts; any other type leaves all three keys null.
			if( in_type == HomeShopMoney.eShopType.CP ) {
				title = "DIALOG_LACKING_DIA_TITLE";
				msg   = "DIALOG_LACKING_DIA_MESSAGE";
				info  = "INFO_NO_DIA";
			}
			else if( in_type == HomeShopMoney.eShopType.COIN ) {
				title = "DIALOG_LACKING_COIN_TITLE";
				msg   = "DIALOG_LACKING_COIN_MESSAGE";
				info  = "INFO_NO_COIN";
			}
			
			UiDialogHandle handle_yesno_dialog = UiDialogFactory.OpenYesNo(title, msg, "DIALOG_RETURN", "DIALOG_GOTO_SHOP", in_panel);
			// The home info text is replaced one frame after the dialog opens.
			yield return null;
			
			UiHomeInfoManager.Overwrite( info  );
			
			yield return StartCoroutine(handle_yesno_dialog.WaitForResponse());
			
			if( handle_yesno_dialog.Result == UiDialogHandle.eResult.Yes ) {
				// Yes reopens through OpenShop, so the count rises and the shop opens on the
				// Middle panel without closing other windows.
				ShopManager.OpenShop( in_type, UiManager.ePanel.Middle, false );
			}

		}

	}
}
