/*
 * Mailbox window that lists presents from the server, lets the player receive one present or all
 * of them, and accepts a redeem code. Preparation requests the present list, builds one HomeMail
 * per present through initialize, shows the redeem box when the server allows it and sizes the
 * scroll clip to match. A receive sends the chosen uid or the whole uid list and stores the
 * response in TelrorexComm.networkData. It may then run a gacha presentation, rebuilds the list
 * from the response and reports purchases for presents that left the list. m_in_progress blocks
 * the mail buttons and the receive-all button while a request runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeMailBox : UiWindow
	{
		// ============================================================
		// データフィールド
		// ============================================================
		
		[Header( "- HomeMailBox" )]
		// パティシエプレゼントプレファブ
		public GameObject m_mailPrefab;

		// パティシエプレゼントのルート
		public Transform m_mailRoot;
		public UIScrollView m_scrollView;
		public UIGrid m_grid;
		public UIButton m_allGetButton;
		
		/// <summary>
		/// Shown by UiUpdate whenever no mail entries exist.
		/// </summary>
		public GameObject m_noMailText;

		[Header( "- RedeemBox" )]
		// リディームルート
		public Transform m_redeemRoot;
		public UIInput m_inputField;

		// ラベル
		public UILabel m_inputFieldLabel;

		// パティシエプレゼントリスト
		List<HomeMail> m_mails = new List<HomeMail>();

		// 処理中
		private bool m_in_progress = false;
		/// <summary>
		/// Polled every frame by each HomeMail to disable its receive button. It is set when a
		/// receive or redeem starts and cleared when that coroutine finishes.
		/// </summary>
		public bool in_progress { get { return m_in_progress; } }
		
		// ALL GETボタンを有効にするかどうか
		private bool m_allget_button_enable = false;
		/// <summary>
		/// uids of the listed presents, in the order the entries were created. It is sent whole on
		/// receive-all and compared after a receive to find which presents left the list.
		/// </summary>
		long[] m_all_uid_list = null;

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
			StartCoroutine( co_Prepare() );
		}

		// ============================================================
		// Update
		// ============================================================
		protected override void UiUpdate()
		{
			base.UiUpdate();

			// リストになにもないのならすべて受け取るボタンはオフにする
			if ( m_mails.Count == 0 )
			{
				if ( m_allGetButton.isEnabled )
				{
					m_allGetButton.isEnabled = false;
				}

				// 合わせて生成されるテキスト群のアクティブフラグを変更
				if ( m_noMailText.activeSelf == false )
				{
					m_noMailText.SetActive( true );
				}
			}
			else
			{
				if ( m_noMailText.activeSelf == true )
				{
					m_noMailText.SetActive( false );
				}

				// 進行中はボタンを押下不可
				if ( in_progress || !m_allget_button_enable )
				{
					if ( m_allGetButton.isEnabled )
					{
						m_allGetButton.isEnabled = false;
					}
				}
				else if ( !in_progress && !m_allGetButton.isEnabled && m_allget_button_enable )
				{
					m_allGetButton.isEnabled = true;
				}
			}
		}
		
		protected override void UiOnDestroy()
		{ 
		}
		
		// ============================================================
		// [UI] 個別受取
		// ============================================================
		public void OnPushReceive( HomeMail in_mail )
		{
			m_in_progress = true;
			StartCoroutine( mail_receive( in_mail ) );
		}
		
		// ============================================================
		// [UI] まとめて受取
		// ============================================================
		public void OnPushReceiveAll()
		{
			m_in_progress = true;
			// A null mail tells mail_receive to receive every listed present.
			StartCoroutine( mail_receive( null ) );
		}
		
		// ============================================================
		// [UI] リディーム
		// ============================================================
		public void OnPushRedeem()
		{
			// An empty code sends nothing and leaves m_in_progress unchanged.
			if ( m_inputField.value.Length == 0 )
			{
				return;
			}
			
			m_in_progress = true;
			StartCoroutine( checkRedeem( m_inputField.value ) );
		}
		
		// ============================================================
		// [UI] クリア
		// ============================================================
		public void CheckValidation()
		{
			if ( m_inputField.value.Length == 0 )
			{
				return;
			}
			
			// フォントに含まれていない文字を ? に置き換える。
			string replacedText = FontUtil.ReplaceUndrawable( m_inputFieldLabel.trueTypeFont, m_inputField.value, '?' );
			
			// 4byte 以上の文字を ?に置き換える
			m_inputField.value = Util.purify_UTF8_3byte_over_characters( replacedText, '?' );
		}
		
		// ============================================================
		// 初期化
		// ============================================================
		private void initialize( PresentData[] in_presentList )
		{
			// The uid array is recreated at the size of the incoming list and filled in the same
			// order as the mail entries are created.
			m_all_uid_list = new long[in_presentList.Length];
			int index = 0;

			// メール箱リストをつくる
			foreach ( PresentData eachData in in_presentList )
			{
				GameObject obj = SingletonBase<UiManager>.Instance.Instantiate( m_mailPrefab, UiManager.TAG_DEFAULT, m_mailRoot );
				HomeMail comp = obj.GetComponent<HomeMail>();
				
				comp.m_parent = this;
				comp.m_ref_data = eachData;
				
				m_mails.Add( comp );

				m_all_uid_list[ index ] = eachData.uid;

				// 受け取れるボタンが存在するならALL受取ボタンを有効にする
				if ( m_allget_button_enable == false )
				{
					// Once any present makes receive-all eligible, the check stops. For example,
					// types [EVENT_COIN, EVENT_JEWEL] leave it false, while [EVENT_COIN, any other
					// type] sets it true at the second entry.
					m_allget_button_enable = ( ( ( GameDef.ePRIZE_TYPE ) eachData.prize_type != GameDef.ePRIZE_TYPE.EVENT_COIN )
						&& ( ( GameDef.ePRIZE_TYPE ) eachData.prize_type != GameDef.ePRIZE_TYPE.EVENT_JEWEL ) );
				}

				++index;
			}

			// Runs after all entries exist, so the grid lays them out together and the scroll
			// view's position and bounds are recomputed for the new content.
			m_grid.Reposition();
			m_scrollView.ResetPosition();
			m_scrollView.InvalidateBounds();
		}

		IEnumerator mail_receive( HomeMail in_mail )
		{
			// For receive-all, all is 1, uid stays 0 and m_all_uid_list is sent; for a single
			// mail, uid is that mail's present uid.
			long uid = 0; // 1個の場合の引数用
            int all = 0;

			// まとめて受け取る場合
			if ( in_mail == null )
			{
				all = 1;
			}
			else
			{
				uid = in_mail.m_ref_data.uid;
			}

			bool connect_server_process = false;

			// OPではワンダリを使用しない
			int onedari_ng = 0;
			connect_server_process = true;

			// connect_server_process is set to true just above, so the request branch is the one
			// that runs.
			if ( connect_server_process )
			{
				// 処理の成功、失敗判定
				bool ok = false;
				// ok and ng are set only by the callback. The wait loop polls them rather than
				// isCommunicating and exits once either is set.
				bool ng = false;

				// サーバ処理結果
				bool is_character_convert_ticket = false;
				GamePresentRecvResponse response_present = null;

				// 交信オブジェクトを生成
				SimServerComm comm = gameObject.AddComponent< SimServerComm >();

				// A single receive sends this one-element list; receive-all replaces it with
				// m_all_uid_list.
				long[] uid_list = new long[1] { uid };

				// 課金情報 ( uid ごと )
				Dictionary<long, PresentCpPurchaseInfo> purchaseInfos = new Dictionary<long, PresentCpPurchaseInfo>();

				// 1個受取か、全部受取かでパラメータを変更
				if ( all == 1 )
				{
					uid_list = m_all_uid_list;

					foreach ( HomeMail mail in m_mails )
					{
						if ( mail.m_ref_data.cp_purchase_info != null )
						{
							purchaseInfos.Add( mail.m_ref_data.uid, mail.m_ref_data.cp_purchase_info );
						}
					}
				}
				else if ( in_mail.m_ref_data.cp_purchase_info != null )
				{
					purchaseInfos.Add( in_mail.m_ref_data.uid, in_mail.m_ref_data.cp_purchase_info );
				}

				comm.RequestComm( GamePresentRecvRequest.Create( uid_list, onedari_ng, all ), ( bool success, ServerWebResponse response ) => {
					
					if( success )
					{
						response_present = response as GamePresentRecvResponse;
					}

					if ( response_present != null )
					{
						// キャラチケット付与を後で処理させる
						is_character_convert_ticket = ( response_present.is_character_convert_ticket == 1 );
						
						// プレゼント一括受取
						TelrorexComm.networkData.Set( response_present );
						ok = true;
					}
					else
					{
						// ERROR
						ng = true;
					}
					
				} );


				// 待機
				while( !ok && !ng )
				{
					yield return new WaitForEndOfFrame();
				}
				
				// 交信オブジェクトを破棄
				Destroy( comm );


				// アフター処理
				if ( ok )
				{
					// キャラチケットの場合をガチャシークエンスの最初で処理するようにしました。
					// この時点でのis_character_* フラグで機能するか確認ずみのため、この時点で判定をスルーする
					if ( is_character_convert_ticket )
					{
					}
					// プレゼントキャラクターゲット?
					else if ( TelrorexComm.networkData.presentCharacterGet.is_character_get == 1 )
					{
						// Reached only when no convert ticket was flagged. A character get is
						// checked before a room item get, so at most one presentation runs, and it
						// finishes before the list is rebuilt.
						yield return StartCoroutine( co_gacha( HomeGacha.eSequence.GetPresentCharacter	) );
					}
					// プレゼントルームアイテム?
					else if ( TelrorexComm.networkData.presentRoomItemGet.is_room_item_get == 1 )
					{
						yield return StartCoroutine( co_gacha( HomeGacha.eSequence.GetPresentRoomItem	) );
					}
				}
				else if ( ng )
				{
					// DO NOTHING
				}

				// Whatever the outcome, the current entries are destroyed, and the list is rebuilt
				// only when a response arrived. Each entry is detached first because Destroy
				// removes the object only at the end of the frame, after initialize has already
				// repositioned the grid.
				foreach ( HomeMail eachMail in m_mails )
				{
					Transform eachTransform = eachMail.transform;
					eachTransform.parent = null;
					UnityEngine.Object.Destroy( eachTransform.gameObject );
				}
				
				m_mails.Clear();
				
				m_allget_button_enable = false;

				if ( response_present != null )
				{
					initialize( response_present.present_list );
				}

				// 受け取った IDを PP連携するための特殊部分
				int max = uid_list.Length;

				for ( int i=0;i<max;i++ )
				{
					uid = uid_list[i];

					PresentCpPurchaseInfo purchaseInfo;
					if ( Array.IndexOf( m_all_uid_list, uid ) == -1 && purchaseInfos.TryGetValue( uid, out purchaseInfo ) )
					{
						// サンドボックスでは送らない
						if ( TelrorexComm.networkData.sandBox_Flag == 1 )
						{
							continue;
						}

						gogame.GoWrap.INSTANCE.trackPurchase( purchaseInfo.product_id, purchaseInfo.currency_symbol, purchaseInfo.amount );
					}

				}

			}

			// Cleared only after the request, any presentation and the rebuild have finished,
			// which re-enables the mail and receive-all buttons.
			m_in_progress = false;

		}

		
		// ============================================================
		// [CO] プレパレーション主処理
		// ============================================================
		private IEnumerator co_Prepare()
		{
			// メール箱一覧要求
			yield return StartCoroutine( co_RequestMailBox() );
			
			// The window is marked prepared only after the mail list request has finished.
			selfPrepared = true;
		}
		
		// ============================================================
		// [CO] メール箱一覧要求コルーチン
		// ============================================================
		private IEnumerator co_RequestMailBox()
		{
			// Hidden until a successful response reports pre_registration_redeem above 0.
			m_redeemRoot.gameObject.SetActive( false);
			// 交信オブジェクトを生成
			SimServerComm comm = gameObject.AddComponent< SimServerComm >();
			
			comm.RequestComm( GamePresentListRequest.Create( ), ( bool success, ServerWebResponse response ) => {
				
				GamePresentListResponse presentList = null;
				if( success )
				{
					presentList = response as GamePresentListResponse;
				}
				
				if ( presentList != null )
				{
					// A successful response rebuilds the list from scratch, in the same way as
					// after a receive; if no response arrives, the existing entries stay.
					m_allget_button_enable = false;
					foreach ( HomeMail eachMail in m_mails )
					{
						Transform eachTransform = eachMail.transform;
						eachTransform.parent = null;
						UnityEngine.Object.Destroy( eachTransform.gameObject );
					}
					
					m_mails.Clear();
					
					TelrorexComm.networkData.Set( presentList );
					
					initialize( presentList.present_list );
					m_redeemRoot.gameObject.SetActive(presentList.pre_registration_redeem > 0);
				}
				else
				{
				}
				
			} );
			
			while ( comm.isCommunicating )
			{
				yield return null;
			}

			// 交信オブジェクトを破棄
			Destroy( comm );

			// Sized after the request because the clip depends on whether the redeem box ended up
			// visible.
			set_MailBoxClipSize();
		}


		// =====================================================
		// ガチャシークエンスを使って OnP限定の演出をしよう
		// =====================================================
		IEnumerator co_gacha( HomeGacha.eSequence in_gacha_seq )
		{
			// First waits for the scene to leave "home" as the gacha starts, then waits for it to
			// return, so the caller resumes only after the presentation.
			HomeGacha.Start( in_gacha_seq );
			
			// ガチャ演出開始まで待機
			while ( SceneManager.CurrentScene.name == "home" )
			{
				yield return null;
			}

			// ガチャ演出終了まで待機
			while ( SceneManager.CurrentScene.name != "home" )
			{
				yield return null;
			}
		}

		// ============================================================
		// [CO] リデーム
		// ============================================================
		IEnumerator checkRedeem( string redeemCode )
		{
			// 交信オブジェクトを生成
			GamePreRegistrationResponse response_redeem = null;
			SimServerComm comm = gameObject.AddComponent< SimServerComm >();


			// ***********************************
			// 事前登録コードチェックのリクエスト
			// ***********************************
			
			// リクエスト成否
			bool isSuccess = true;
			// code is copied from a response of the expected type and otherwise stays 0; isSuccess
			// mirrors the request outcome.
			int code = 0;

			comm.RequestComm( GamePreRegistrationRequest.Create( redeemCode ), ( bool success, ServerWebResponse response ) => {
				
				isSuccess = success;
				
				if ( success )
				{
					response_redeem = response as GamePreRegistrationResponse;

					if( response_redeem != null )
					{
						code = response_redeem.code;												
					}
				}
				
			} );


			// 交信完了待ち
			while ( comm.isCommunicating )
			{
				yield return null;
			}

			// 交信オブジェクトを破棄
			Destroy( comm );

			// Cleared before any result dialog opens, so the buttons are usable again while a
			// dialog is shown.
			m_in_progress = false;

			// ***********************************
			// サーバリクエストの結果
			// ***********************************
			if ( isSuccess )
			{
				// OK
				if ( code == 0 )
				{
					// 入力された受取コードは使用可能です。メールをリロードします。
					var handle = UiDialogFactory.OpenConfirmation( "DIALOG_GIFT_RECEIVED_TITLE", "DIALOG_GIFT_RECEIVED_MSG", UiManager.ePanel.Middle , false, false );
					// The mail list is reloaded only after the dialog is answered, so the redeemed
					// present appears in the rebuilt list. A failed request, or any code other
					// than 0, 107001 and 107030, opens no dialog.
					yield return StartCoroutine( handle.WaitForResponse() );
					yield return StartCoroutine( co_RequestMailBox( ) );
				}
				// 事前登録コードなし
				else if ( code == 107001 )
				{
					var handle = UiDialogFactory.OpenConfirmation( "DIALOG_GIFT_NOT_REDDEM_TITLE", "DIALOG_GIFT_NOT_REDDEM_MSG", UiManager.ePanel.Middle, false, false );
					yield return StartCoroutine( handle.WaitForResponse() );
				}
				// 既に使用済みor上限に達した常用コード
				else if ( code == 107030 )
				{
					var handle = UiDialogFactory.OpenConfirmation( "DIALOG_GIFT_NOT_REDDEM_OVER_TITLE", "DIALOG_GIFT_NOT_REDDEM_OVER_MSG", UiManager.ePanel.Middle, false, false );
					yield return StartCoroutine( handle.WaitForResponse() );
				}
			}
		}

		// ==============================
		// 開閉によって cliparea合わせる
		// ==============================
		void set_MailBoxClipSize()
		{
			Vector2 menu_nav_top = new Vector2( 0 , 0 );		// top position
			Vector2 menu_nav_under = new Vector2( 0, 100 );		// under position

			Vector2 top_clip_size = new Vector2( 540, 640 );
			Vector2 under_clip_size = new Vector2( 540, 440 ); // editbox is 200 size.

			// A visible redeem box selects the panel rect (0, 100, 540, 440); otherwise (0, 0,
			// 540, 640) is used.
			if ( m_redeemRoot.gameObject.activeSelf ) 
			{
				m_scrollView.panel.SetRect( menu_nav_under.x , menu_nav_under.y , under_clip_size.x, under_clip_size.y );
			} 
			else 
			{
				m_scrollView.panel.SetRect( menu_nav_top.x , menu_nav_top.y , top_clip_size.x, top_clip_size.y );
			}
		}

	}
}
