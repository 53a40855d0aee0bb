/*
 * Runs the points-exchange window. On preparation it loads the item list, banner, current points
 * and help URL from the server, builds one HomeShopPointsCell per item in the grid, and only then
 * marks itself prepared. Each cell reports clicks back here, and a click opens a dialog. A
 * confirmed exchange sends a buy request and rebuilds the list and the point total from the reply.
 * Both requests go through the SimServerComm component on this object and are awaited by polling
 * isCommunicating each frame.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Telrorex.Network;

namespace Telrorex {
public class HomeShopPoints : UiWindow {
	[HeaderAttribute("- HomeShopPoints")]
	public GameObject		m_cellPrefab;
	public GameObject		m_dialogPrefab;

	[SpaceAttribute(8)]
	public UiBanner			m_banner;
	
	[SpaceAttribute(8)]
	public UILabel			m_pointsLabel;
	
	[SpaceAttribute(8)]
	public UIScrollView		m_scrollView;
	public UIGrid			m_grid;

	int						m_currentPoints;
	string					m_url = string.Empty;


	/// <summary>
	/// Setting the value also refreshes the label with thousands grouping, so 12345 shows as
	/// 12,345.
	/// </summary>
	int currentPoints {
		get {
			return m_currentPoints; 
		}
		set {
			m_currentPoints    = value;
			m_pointsLabel.text = m_currentPoints.ToString("#,0");
		}
	}



	protected override void UiAwake() {
		base.UiAwake();
		// Stays blank until the server reply sets currentPoints.
		m_pointsLabel.text = string.Empty;
	}

	protected override void onStartPreparing() {
		StartCoroutine(routine_load_item());
	}

	/// <summary>
	/// m_url is empty until the item list has loaded.
	/// </summary>
	public void OnClickHelp() {
		UiWindowFactory.OpenWebView( Framework.LocalizationManager.Get("SHOP_POINTS_HELP_TITLE")
								   , m_url
								   , "INFO_WINDOW_CLOSE_1"
								   , false
								   );
	}

	IEnumerator routine_load_item()
	{
		SimServerComm comm = GetComponent<SimServerComm>();

		// -----------------------------------------------------
		// ショップアイテム情報取得
		// -----------------------------------------------------
		GamePointShopItemListResponse item_list_response = null;
		comm.RequestComm( GamePointShopItemListRequest.Create()
						, (bool success, ServerWebResponse response) => {
							if( success ) {
								item_list_response = response as GamePointShopItemListResponse;
							}
						});
		
		// 通信待ち
		while(comm.isCommunicating) { yield return null; }
		
		// 取得データ不十分の場合は安全のためアボる
		if( item_list_response == null || item_list_response.shop_item_list == null ) {
			// A failed request, or a reply without items, ends here and this routine leaves
			// selfPrepared unset.
			yield break;
		}
		
		// -----------------------------------------------------
		// イベントバナー表示
		// -----------------------------------------------------
		yield return CommonContainer.Banner.LoadTexture( item_list_response.banner_data );
		// bannerData is assigned only after its texture has finished loading.
		m_banner.bannerData = item_list_response.banner_data;
		
		// -----------------------------------------------------
		// 取得情報から構築
		// -----------------------------------------------------
		currentPoints = item_list_response.current_point;

		create_cell_list(item_list_response.shop_item_list);

		// -----------------------------------------------------
		// ヘルプ
		// -----------------------------------------------------
		m_url = item_list_response.point_shop_help_url;
		
		// -----------------------------------------------------
		// 完了
		// -----------------------------------------------------
		selfPrepared = true;
	}


	void on_click_cell( HomeShopPointsCell in_cell ) {
		StartCoroutine(routine_on_click_cell(in_cell));
	}

	IEnumerator routine_on_click_cell( HomeShopPointsCell in_cell ) {
		// -----------------------------------------------------
		// ダイアログ開く
		// -----------------------------------------------------
		UiDialogHandle handle = UiManager.CreateDialog( m_dialogPrefab
													  , UiManager.ePanel.Middle
													  , false
													  );		
		DialogShopPoints dialog_shop_points = handle.InstanceAs<DialogShopPoints>();
		// With enough points the dialog offers Yes/No; otherwise it only confirms the shortfall.
		// For example, 500 points against a price of 300 gives Yes/No, and 200 against 300 gives
		// the confirmation.
		if( m_currentPoints >= in_cell.itemData.price ) {
			dialog_shop_points.mode     = DialogShopPoints.eMode.YesNo;
			dialog_shop_points.message  = Framework.LocalizationManager.Get("SHOP_DIALOG_POINTS_USE_MSG");
		}
		else {
			dialog_shop_points.mode     = DialogShopPoints.eMode.Confirmation;
			dialog_shop_points.message  = Framework.LocalizationManager.Get("SHOP_DIALOG_POINTS_LACK_MSG");
		}

		dialog_shop_points.currentPoints = m_currentPoints;
		dialog_shop_points.pricePoints   = in_cell.itemData.price;

		// -----------------------------------------------------
		// ダイアログ閉じる
		// -----------------------------------------------------
		yield return StartCoroutine(handle.WaitForClose());
		// Only a Yes result sends the buy request; any other result leaves the points and the list
		// as they were.
		if( handle.Result == UiDialogHandle.eResult.Yes ) {
			// -----------------------------------------------------
			// 交換処理
			// -----------------------------------------------------
			GamePointShopItemBuyResponse item_buy_response = null;
			SimServerComm comm = GetComponent<SimServerComm>();
			PointShopItemData shopItemData = in_cell.itemData;
			comm.RequestComm( GamePointShopItemBuyRequest.Create(shopItemData.shop_item_id)
							, (bool success, ServerWebResponse response) => {
								if( success ) {
									item_buy_response = response as GamePointShopItemBuyResponse;
								}
							} );
			
			// 通信待ち
			while(comm.isCommunicating) { yield return null; }

			// A failed buy leaves the window unchanged.
			if( item_buy_response != null ) {

				// 交換完了ダイアログ
				UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "SHOP_DIALOG_POINTS_USED_MSG", UiManager.ePanel.Middle );					

				free_cell_list();
				// Unity destroys objects only after the current frame, so waiting one frame clears
				// the old cells before new ones are added to the grid.
				yield return null;
				
				currentPoints = item_buy_response.current_point;

				create_cell_list(item_buy_response.shop_item_list);
				
				// The buy reply is also stored in the shared network data.
				TelrorexComm.networkData.Set(item_buy_response);

			}

		}
	}


	/// <summary>
	/// Each cell gets its data and on_click_cell as its click callback. The grid and scroll view
	/// are laid out again once every cell is added.
	/// </summary>
	void create_cell_list( PointShopItemData[] in_itemDataArray ) 
	{
		foreach( PointShopItemData cell_data in in_itemDataArray ) {

			GameObject go = Framework.SingletonBase<UiManager>.Instance.Instantiate( m_cellPrefab, UiManager.TAG_DEFAULT, m_grid.transform );

			HomeShopPointsCell cell = go.GetComponent<HomeShopPointsCell>();
			
			cell.Initialize( cell_data, on_click_cell );
		}
		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_scrollView.UpdateScrollbars();
	}

	void free_cell_list()
	{
		foreach( Transform t in m_grid.GetChildList() ) {
			Destroy(t.gameObject);
		}
		m_grid.Reposition();
		m_scrollView.ResetPosition();
		m_scrollView.UpdateScrollbars();
	}


} // class

} // namespace
