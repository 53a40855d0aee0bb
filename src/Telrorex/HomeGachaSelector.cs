/*
 * Builds and runs the home screen's gacha selection window. co_Prepare fetches the gacha and
 * banner lists from the server, loads their textures, and prepare_list lays out one cell per entry
 * under the Normal, Event or Room tab. A cell's purchase click goes through
 * callbackOnGachaRequestClicked, which checks the user's coin and cp, stores the request in the
 * Requested* properties and runs gacha_confirm. Confirming starts HomeGacha, and
 * callbackGachaEvent handles its end. Gold-gacha resets and the retry path also feed back into the
 * list. Two tutorial coroutines restrict the buttons while they play, and a static Instance
 * exposes the open window to other code.
 */
namespace Telrorex
{
	using Framework;
	using Telrorex.Network;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Only one window is expected at a time: UiAwake publishes it through the static Instance and
	/// UiOnDestroy clears it again.
	/// </summary>
	public class HomeGachaSelector : UiWindow
    {
        #region Serialize
        /// <summary>
        /// Scene references for one tab, edited in the inspector; m_tabArray holds one of these per
        /// eTab value.
        /// </summary>
        [Serializable]
		public class tab_t
		{
			public GameObject m_rootObj;
			public GameObject m_arrowObj;
			public UIButton m_button;
			public GameObject m_buttonActiveObj;
			public GameObject m_buttonDeactiveObj;
			public UIScrollView m_scrollView;
			public Transform m_cellRoot;
			public GameObject m_badgeObj;
			/// <summary>
			/// Running y position for the next cell in this tab; prepare_list resets it to 0 and
			/// addListItem moves it downward per cell.
			/// </summary>
			[NonSerialized] public float m_cellOffsetY;

			/// <summary>
			/// Shows or hides the tab content, its arrow and its active-button look, and shows the
			/// inactive-button look in the opposite state. When shown, the scroll view is reset so
			/// the list starts at the top.
			/// </summary>
			public void SetActive(bool in_onoff)
			{
				m_rootObj.SetActive(in_onoff);
				m_arrowObj.SetActive(in_onoff);
				m_buttonActiveObj.SetActive(in_onoff);
				m_buttonDeactiveObj.SetActive(!in_onoff);
				if (in_onoff)
				{
					m_scrollView.ResetPosition();
					m_scrollView.UpdateScrollbars();
				}
			}
		}

		/// <summary>
		/// m_tabArray is indexed by (int)eTab throughout, so its order must be Normal, Event, Room
		/// and it needs at least three entries.
		/// </summary>
		[Header("- HomeGachaSelector")]
		[SerializeField, ArrayEnumLabel(typeof(eTab))]
		private tab_t[] m_tabArray = null;

		[Space(8f)]
		[SerializeField]
		private UiBanner _uiBanner;

		#endregion Serialize

		/// <summary>
		/// The numeric values double as indices into m_tabArray.
		/// </summary>
		public enum eTab
		{
			Normal,
			Event,
			Room,
		}

        /// <summary>
        /// Same signature as callbackOnGachaRequestClicked: the gacha type plus the chosen price
        /// entry.
        /// </summary>
        public delegate void OnGachaRequest(Telrorex.Network.GameDef.eGACHA_TYPE e_type, GachaPrice gachaPrice);

		/// <summary>
		/// Same signature as callbackOnGoldGachaButtonClicked; resetComplete receives whether the
		/// reset went through.
		/// </summary>
		public delegate void OnGoldGachaReset(Telrorex.Network.GameDef.eGACHA_TYPE e_type,
												Telrorex.Network.GameDef.ePRIZE_TYPE prize_type,
												int gacha_id,
												int count,
												int prize_num,
												int prize_id,
												string msg,
												int next_free_seconds,
												int next_free_seconds_time_got,
												System.Action<bool> resetComplete = null);

		/// <summary>
		/// Backing fields of the Requested* and IsTicket properties, filled just before a gacha is
		/// confirmed or started.
		/// </summary>
		private Telrorex.Network.GameDef.eGACHA_TYPE gacha_type = Telrorex.Network.GameDef.eGACHA_TYPE.NORMAL;
		/// <summary>
		/// -1 until a request is made; select_tab() uses this id to reopen the tab that holds the
		/// last requested gacha.
		/// </summary>
		private int gacha_id = -1;
		private int gacha_count = 0;
		private int gacha_coin = 0;
		private int gacha_cp = 0;
		private bool gacha_is_ticket = false;
        
		/// <summary>
		/// True when the HOME_GACHA tutorial flag check returns false; UiStart then runs the
		/// tutorial coroutine.
		/// </summary>
		private bool m_is_firstExecute = false;
		/// <summary>
		/// Both cell references are assigned only while the purchase tutorial is active, each to
		/// the first cell of its type. tutorial_purchase points the arrow at m_normalGachaObj.
		/// </summary>
		private GameObject m_normalGachaObj;
		private GameObject m_dailyGachaObj;

		// @@@ 再リクエスト用 @@@
		public int m_curGachaListItemId = 0;
		/// <summary>
		/// Together with m_curGachaListItemId, this picks the cell and the button that
		/// RetryGachaRequest clicks again.
		/// </summary>
		public HomeGachaListItem.eButtonKind m_curGachaListItemKind = HomeGachaListItem.eButtonKind.BtnSecond;
		private bool m_isRetryRequest = false; // リクエストのリトライフラグ

		#region Dictionary
		/// <summary>
		/// Value that InitialTab falls back to after each read.
		/// </summary>
		static private readonly eTab DEFAULT_TAB = eTab.Normal;

		static private HomeGachaSelector _instance = null;
		/// <summary>
		/// Set to this window in UiAwake and back to null in UiOnDestroy; static callers such as
		/// SetButtonEnable check it for null.
		/// </summary>
		static public HomeGachaSelector Instance
		{
            set 
			{
				if (value != null)
				{
				}
				_instance = value;
			}
            get { return _instance; }
        }

		static private eTab _initialTab = DEFAULT_TAB;
		/// <summary>
		/// A one-shot value: reading it returns the stored tab and resets it to Normal. For
		/// example, after InitialTab = Event, the first read gives Event and the second gives
		/// Normal.
		/// </summary>
		static public eTab InitialTab
		{
			set { _initialTab = value; }
			get
			{
				eTab ret = _initialTab;
				_initialTab = DEFAULT_TAB;
				return ret;
			}
		}

		/// <summary>
		/// Filled by co_Prepare and refresh_gacha_list. Each GachaData's index here is the m_itemId
		/// given to its cell.
		/// </summary>
		private List<GachaData> _gacha_list = new List<GachaData>();

		/// <summary>
		/// These getters expose the last request's parameters to other code; only this class writes
		/// them.
		/// </summary>
		public Telrorex.Network.GameDef.eGACHA_TYPE RequestedGachaType
		{
			private set { gacha_type = value; }
			get { return gacha_type; }
		}

		public int RequestedGachaID
		{
			private set { gacha_id = value; }
			get { return gacha_id; }
		}

		public int RequestedGachaCount
		{
			private set { gacha_count = value; }
			get { return gacha_count; }
		}

		public int RequestedGachaCoin
		{
			private set { gacha_coin = value; }
			get { return gacha_coin; }
		}

		public int RequestedGachaCp
		{
			private set { gacha_cp = value; }
			get { return gacha_cp; }
		}

		public bool IsTicket
		{
			private set { gacha_is_ticket = value; }
			get { return gacha_is_ticket; }
		}

		/// <summary>
		/// True from RetryGachaRequest until gacha_confirm handles Yes or No, or until a shortage
		/// of funds cancels the request.
		/// </summary>
		public bool IsRetryRqstGacha { get { return m_isRetryRequest; } }


		public List<GachaData> GachaList
		{
			get { return _gacha_list; }
		}

		#endregion Dictionary

		#region implement_override
        /// <summary>
        /// Hides every tab badge, clears the shared gacha badge flag and refreshes the home badge.
        /// co_Prepare later turns the Event and Normal badges back on from the server's counts.
        /// </summary>
        protected override void UiAwake()
        {
            base.UiAwake();

			Instance = this;
			
            //通知バッヂ初期化
			Array.ForEach(m_tabArray,tab=>
									{
										tab.m_badgeObj.SetActive(false);
									});

			// Clearing the flag before TelrorexHome.SetBadge lets the home screen drop its gacha
			// badge while this window is open.
			TelrorexComm.networkData.isGachaBadgeActive = false;
			TelrorexHome.SetBadge();
			// チュートリアル中のガチャシートの場合は チュートリアル済みはfalse
			// チュートリアル中ではないガチャシートの場合は チュートリアル済みはtrue
			m_is_firstExecute = (TelrorexComm.networkData.CheckTutorialFlag(Network.GameDef.eTUTORIAL_FLAG_TYPE.HOME_GACHA) == false);
        }

        /// <summary>
        /// selfPrepared is set only at the end of co_Prepare, after the list is built and the fade
        /// has started.
        /// </summary>
        protected override void onStartPreparing()
        {
            StartCoroutine(co_Prepare());
        }

        /// <summary>
        /// The purchase tutorial takes priority; the plain gacha tutorial runs only when no
        /// purchase tutorial is active.
        /// </summary>
        protected override void UiStart() 
		{
			base.UiStart();

			if(HomeManager.Instance != null && HomeManager.Instance.tutorialPurchaseGacha)
			{
				StartCoroutine(tutorial_purchase());
			}
			else if(m_is_firstExecute)
			{
				StartCoroutine(tutorial());
			}
		}

		/// <summary>
		/// Frees the home manager's busy state before the base teardown, then drops the static
		/// reference.
		/// </summary>
		protected override void UiOnDestroy()
		{
			if(HomeManager.Instance != null)
			{
				HomeManager.Instance.ClearChildBusy();
			}

			base.UiOnDestroy();
			
			Instance = null;
		}

		// @@@ リクエストのリトライ処理 start
		/// <summary>
		/// ガチャリクエストのリトライ
		/// </summary>
		public void RetryGachaRequest()
		{
			m_isRetryRequest = true;   // リトライフラグを立てる

			// HomeGachaListItemをListItem数分全て検索し、リストアイテムを特定し処理を呼ぶ
			HomeGachaListItem[] homeGachaListItem = this.gameObject.GetComponentsInChildren<HomeGachaListItem>();
			// Cell ids are list indices set by create_gacha_list_item. If no cell has the stored
			// id, nothing is clicked and the retry flag stays set.
			foreach (HomeGachaListItem gachaListItem in homeGachaListItem)
			{
				if (gachaListItem.m_itemId == m_curGachaListItemId)
				{
					gachaListItem.callBackOnClick(this.m_curGachaListItemKind);
					break;
				}
			}
		}
		// @@@ リクエストのリトライ処理 end

		#endregion implement_override

        #region implement_call_from_child

        /// <summary>
        /// ガチャシートリセット時間修正処理
        /// </summary>
        public void OnGachaResetTimeOut()
        {
            // 作り直す前に表示中のセルを消す
            Array.ForEach(m_tabArray, tab => { foreach (Transform child in tab.m_cellRoot) { Destroy(child.gameObject); } });
            // co_Prepare requests the server lists again, rebuilds every tab and sets selfPrepared
            // again.
            StartCoroutine(co_Prepare());
        }

        /// <summary>
        /// Starts the coroutine by its string name, so StopCoroutine("open_list") can stop it.
        /// </summary>
        public void CallbackOnClickOpenList()
		{
			StartCoroutine("open_list");
		}

		/// <summary>
		/// Does nothing when no window is open. When one is, the flag is written to every UIButton
		/// below it, including buttons that were already disabled.
		/// </summary>
		public static void SetButtonEnable(bool in_onoff)
		{
			if (Instance != null)
			{
				UIButton[] button_array = Instance.GetComponentsInChildren<UIButton>();
				foreach (UIButton button in button_array)
				{
					button.isEnabled = in_onoff;
				}
			}
		}
        /// <summary>
        /// Public entry point that the gold reset path also uses; it rebuilds without contacting
        /// the server.
        /// </summary>
        public void RefreshGachaList( GachaData[] in_gacha_list ,BannerData[] in_banner_list) {
            refresh_gacha_list(in_gacha_list,in_banner_list);
        }
        
		#endregion implement_call_from_child

		#region Action
        
		#region mapping_button

		public void OnClickEventTab()
		{
			select_tab(eTab.Event);
		}

		public void OnClickNormalTab()
		{
			select_tab(eTab.Normal);
		}

		public void OnClickRoomTab()
		{
			select_tab(eTab.Room);
		}

		#endregion mapping_button
        
        /// <summary>
        /// Subscribed in gacha_confirm just before HomeGacha.Start. It unsubscribes on OnEnd, so
        /// each started gacha gets exactly one result check.
        /// </summary>
        public void callbackGachaEvent(HomeGacha.eEvent id)
        {
            switch (id)
            {
                case HomeGacha.eEvent.OnEnd:
                    // If a room item overflowed, as reported by the last exec response, the user
                    // is told that it went to the mailbox.
                    HomeGacha.Event -= callbackGachaEvent;
                    if (Telrorex.TelrorexComm.networkData.lastGachaExecResponse != null
                        && Telrorex.TelrorexComm.networkData.lastGachaExecResponse.is_room_item_over == 1)
                    {
                        StartCoroutine(co_NotifyRoomGachaSendedToMailBox());
                    }
                    break;
            }
        }
		#endregion Action


		#region Private
 
		/// <summary>
		/// Builds every cell from _gacha_list, in list order, and then picks the tab to show.
		/// Resetting each tab's offset first makes the cells start at y = 0.
		/// </summary>
		private void prepare_list()
		{
			Array.ForEach(m_tabArray, tab =>
			{
				tab.m_cellOffsetY = 0f;
			});

			// The index becomes the cell's m_itemId, which RetryGachaRequest matches against.
			int itemId = 0;
			foreach(GachaData data in _gacha_list)
			{
				addListItem(data,itemId);
				itemId++;
			}

			select_tab();
		}

		/// <summary>
		/// Places the new cell at the tab's running offset and then lowers the offset by the cell's
		/// height. With heights of 200 and 150, the cells land at y = 0 and y = -200, and the
		/// offset ends at -350.
		/// </summary>
		private void addListItem(GachaData data, int itemId)
		{
			eTab tab_id = get_tab(data);

			tab_t tab = m_tabArray[(int)tab_id];

			GameObject cloneObj = null;

			// A positive now_step marks a step-up gacha, which uses its own cell type and never
			// receives an item id.
			if(data.now_step > 0)
			{
				cloneObj = create_step_up_gacha_list_item(data, tab);
			}
			else
			{
				cloneObj = create_gacha_list_item(data, tab ,itemId);				
			}

			HomeGachaCellSize cellSize = cloneObj.GetComponent<HomeGachaCellSize>();

			// The world position is reset first, and then the local y is set so the cell sits at
			// the offset inside m_cellRoot.
			cloneObj.transform.position = Vector3.zero;
			cloneObj.transform.localPosition = new Vector3(0, tab.m_cellOffsetY, 0);

			tab.m_cellOffsetY -= cellSize.height;
		}

		/// <summary>
		/// Creates a normal gacha cell and hooks its list, purchase and gold-reset buttons to this
		/// window's callbacks.
		/// </summary>
		private GameObject create_gacha_list_item(GachaData in_gachaData, tab_t in_tab, int itemId)
		{
			GameObject go = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.Gacha, in_tab.m_cellRoot);
			go.SetActive(true);

			HomeGachaListItem listItem = go.GetComponent<HomeGachaListItem>();
			listItem.Data = in_gachaData;
			listItem.m_itemId = itemId;
			listItem.onShowListButtonClicked += callbackOnShowListButtonClicked;
			listItem.onGachaRequestButtonClicked += callbackOnGachaRequestClicked;
			listItem.onGoldGachaResetButtonClicked += callbackOnGoldGachaButtonClicked;

			// A single price entry means the cell shows only its first button; the second button
			// is erased further down.
			bool isSecondButtonActive = in_gachaData.price.Length > 1;

			// Button kind i takes price[i]. With one price entry the loop stops after index 0.
			for (int i = 0; i < Enum.GetValues(typeof(HomeGachaListItem.eButtonKind)).Length; i++)
			{
				if (!isSecondButtonActive && i > 0)
				{
					break;
				}

				var price = in_gachaData.price[i];
				var kind = (HomeGachaListItem.eButtonKind)i;

                listItem.SetPrice(kind, price);
                listItem.SetGachaEnable(kind,price.enable);
			}

			// While the purchase tutorial runs, the first NORMAL cell and the first DAILY_FREE
			// cell are kept for the tutorial steps.
			if(HomeManager.Instance != null && HomeManager.Instance.tutorialPurchaseGacha)
			{
				if(m_normalGachaObj == null && in_gachaData.gacha_type == (int)Network.GameDef.eGACHA_TYPE.NORMAL)
				{
					m_normalGachaObj = go;
				}

                if (m_dailyGachaObj == null && in_gachaData.gacha_type == (int)Network.GameDef.eGACHA_TYPE.DAILY_FREE)
                {
                    m_dailyGachaObj = go;
                }
            }

			if (!isSecondButtonActive)
			{
				listItem.EraseGachaSecond();
			}

			return go;
		}

		/// <summary>
		/// Step-up cells report purchases through callbackOnGachaRequestClicked only; they have no
		/// list or gold-reset hooks.
		/// </summary>
		private GameObject create_step_up_gacha_list_item(GachaData in_gachaData, tab_t in_tab)
		{
			GameObject go = HomeGachaFactory.CreateListItem(HomeGachaFactory.eListType.StepUpGacha, in_tab.m_cellRoot);
			HomeStepUpGachaListItem listItem = go.GetComponent<HomeStepUpGachaListItem>();

			listItem.Initialize(in_gachaData, callbackOnGachaRequestClicked);

			return go;
		}

		/// <summary>
		/// Shows the purchase dialog for the chosen price and, on Yes, starts the gacha sequence.
		/// The text key depends on the gacha type, with a separate key for EVENT gachas that have a
		/// positive step. The pull count fills the text.
		/// </summary>
		private IEnumerator gacha_confirm(Telrorex.Network.GameDef.eGACHA_TYPE e_type, GachaPrice gacha_price)
		{
			int num = gacha_price.count;
			int money = gacha_price.price_coin;
			int cp = gacha_price.price_cp;
			// Any free ticket makes the dialog show the matching ticket item instead of a coin
			// cost.
			bool is_ticket = (gacha_price.have_free_ticket_num > 0);

			string format = null;
			switch (e_type)
			{
				case Telrorex.Network.GameDef.eGACHA_TYPE.PREMIUM:
				{
					format = Localization.Get("GACHA_SELECT_PREMIUM_CONFIRMATION");
					break;
				}

				case Telrorex.Network.GameDef.eGACHA_TYPE.EVENT:
				{
					if (gacha_price.step > 0)
					{
						format = Localization.Get("GACHA_SELECT_STEP_UP_CONFIRMATION");
					}
					else
					{
						format = Localization.Get("GACHA_SELECT_EVENT_CONFIRMATION");
					}
					break;
				}

				case Telrorex.Network.GameDef.eGACHA_TYPE.DAILY_FREE:
				{
					format = Localization.Get("GACHA_SELECT_GOLD_CONFIRMATION");
					break;
				}

                case Telrorex.Network.GameDef.eGACHA_TYPE.PREMIUMX5:
                {
                    format = Localization.Get("GACHA_SELECT_SUPER_PREMIUM_CONFIRMATION");
                    break;
                }

                case Telrorex.Network.GameDef.eGACHA_TYPE.ROOM_ITEM:
				{
					format = Localization.Get("GACHA_SELECT_ROOM_ITEM_CONFIRMATION");
					break;
				}

				case Telrorex.Network.GameDef.eGACHA_TYPE.NORMAL:
				default:
				{
					format = Localization.Get("GACHA_SELECT_NORMAL_CONFIRMATION");
					break;
				}
			}

			bool confirm = true;
			UiDialogHandle.eResult result = UiDialogHandle.eResult.Yes;
			if (confirm)
			{
				// Atol のみ表示するのでプレミアムチケットのダミー
				int item_id = 0;
				// For ticket pulls, the ticket item id comes from the gacha type; ROOM_ITEM and
				// any unlisted type fall to the normal ticket.
				if (is_ticket)
				{
					switch (e_type)
					{
						case Telrorex.Network.GameDef.eGACHA_TYPE.PREMIUM:
						{
							item_id = Telrorex.Network.ItemDef.PREMIUM_GACHA_TICKET;
							break;
						}

						case Telrorex.Network.GameDef.eGACHA_TYPE.EVENT:
						{
							item_id = Telrorex.Network.ItemDef.EVENT_GACHA_TICKET;
							break;
						}

						case Telrorex.Network.GameDef.eGACHA_TYPE.DAILY_FREE:
						{
							item_id = Telrorex.Network.ItemDef.GOLD_GACHA_TICKET;
							break;
						}
                        case Telrorex.Network.GameDef.eGACHA_TYPE.PREMIUMX5:
                        {
                            item_id = Telrorex.Network.ItemDef.SUPER_PREMIUM_GACHA_TICKET;
                            break;
                        }

						case Telrorex.Network.GameDef.eGACHA_TYPE.NORMAL:
						default:
						{
							item_id = Telrorex.Network.ItemDef.NORMAL_GACHA_TICKET;
							break;
						}
                    }

					money = 1; // チケットの場合は1枚扱いにする
				}
				// The back button is disabled while the dialog is up. It is re-enabled only on No
				// or on another non-Yes result.
				UiDialogHandle handle = UiDialogFactory.OpenGacha(e_type, money, cp, item_id, string.Format(format, num), UiManager.ePanel.Middle, false);
				isReturnButtonEnabled = false;
				yield return StartCoroutine(handle.WaitForResponse());

				result = handle.Result;
			}

			// Only Yes continues to the gacha. Any other result leaves the stored Requested*
			// values in place.
			switch (result)
			{
				case UiDialogHandle.eResult.Yes:
				{
					// リクエストのリトライ時は、ガチャシーンを再ロード
					if (m_isRetryRequest)
					{
						// On a retry, the running gacha scene is force-exited and the scene
						// transition must finish before a new sequence can start.
						yield return StartCoroutine(HomeGacha.Instance.coroutine_ForceExit());

						//遷移完了を待つ
						while (!global::Framework.SceneManager.IsDone)
						{
							yield return new WaitForEndOfFrame();
						}

						m_isRetryRequest = false;
					}

					// OnEnd時にガチャの結果表示
					HomeGacha.Event += callbackGachaEvent;
					// Requested* values are already set by callbackOnGachaRequestClicked, so the
					// sequence started here can read them.
					HomeGacha.Start(HomeGacha.eSequence.Normal);
					break;
				}

				// Declining ends the retry attempt, so a later normal click is not treated as a
				// retry.
				case UiDialogHandle.eResult.No:
				{
                    // @@@ リクエストのリトライ時はリトライフラグを落とす
                    m_isRetryRequest = false;

                    isReturnButtonEnabled = true;
					break;
				}

				default:
				{
					isReturnButtonEnabled = true;
					break;
				}
			}
		}

		/// <summary>
		/// Runs when a cell's purchase button is pressed. During the purchase tutorial it skips the
		/// funds check and the dialog, records the request as a non-ticket pull and starts the
		/// gacha at once.
		/// </summary>
		private void callbackOnGachaRequestClicked(Telrorex.Network.GameDef.eGACHA_TYPE e_type, GachaPrice gacha_price)
		{
			int gacha_id = gacha_price.gacha_id;
			int count = gacha_price.count;
			int money = gacha_price.price_coin;
			int cp = gacha_price.price_cp;
			bool is_ticket = (gacha_price.have_free_ticket_num > 0);

            // This branch skips gacha_confirm, so it subscribes no end callback.
            if (HomeManager.Instance != null && HomeManager.Instance.tutorialPurchaseGacha)
			{
				HideArrow();

				RequestedGachaType = e_type;
                RequestedGachaID = gacha_id;
                RequestedGachaCount = count;
                RequestedGachaCoin = money;
                RequestedGachaCp = cp;
				IsTicket = false;
				
				HomeGacha.Start(HomeGacha.eSequence.Normal);
			}
			else
			{
				// 所持金確認
				int current = TelrorexComm.userData.coin;
				int current_cp = TelrorexComm.userData.cp;
				// Ticket pulls skip the funds checks. Otherwise cp is checked first, and coin only
				// when cp passes. For example, a cost of 300 coin with 0 cp and 200 coin owned
				// opens the coin shop, and the request is dropped.
				if (is_ticket == false)
				{
					if (cp > 0 && current_cp < cp) // ガチャチケットを使わない場合、かつ有料コインが必要なガチャの場合
					{
						StartCoroutine(ShopManager.Instance.OpenLackMoneyProcess(HomeShopMoney.eShopType.CP));
						m_isRetryRequest = false;
						return;
					}
					else if (current < money)
					{
						StartCoroutine(ShopManager.Instance.OpenLackMoneyProcess(HomeShopMoney.eShopType.COIN));
						m_isRetryRequest = false;
						return;
					}
				}

				// The request is stored before the dialog so that HomeGacha can read it once the
				// user confirms.
				RequestedGachaType = e_type;
				RequestedGachaID = gacha_id;
				RequestedGachaCount = count;
				RequestedGachaCoin = money;
                RequestedGachaCp = cp;
				IsTicket = is_ticket;

				StartCoroutine(gacha_confirm(e_type, gacha_price));
			}
		}

		/// <summary>
		/// Opens the information window with the data of the cell that was clicked.
		/// </summary>
		private void callbackOnShowListButtonClicked(HomeGachaListItem item)
		{
			UiHandle handle = UiWindowFactory.Open(eWindow.GachaListInformation);
			handle.InstanceAs<HomeGachaListInformation>().Initialize(item.Data);
		}

		/// <summary>
		/// Wraps the reset in a coroutine because it waits on dialogs and a server call.
		/// </summary>
		private void callbackOnGoldGachaButtonClicked(Telrorex.Network.GameDef.eGACHA_TYPE e_type, 
														Telrorex.Network.GameDef.ePRIZE_TYPE prize_type, 
														int gacha_id, 
														int count, 
														int prize_num, 
														int prize_id, 
														string msg, 
														int next_free_seconds, 
														int next_free_seconds_time_got,
														System.Action<bool> resetComplete = null)
		{
			StartCoroutine(coroutine_reset_gold_gacha(e_type, prize_type, gacha_id, count, prize_num, prize_id, msg, next_free_seconds, next_free_seconds_time_got, resetComplete));
		}

		/// <summary>
		/// Resets a gold gacha's free timer for cp. It checks the cp balance, asks for
		/// confirmation, sends the reset request and reports the outcome through resetComplete. The
		/// callback gets false when the user declines or the request fails. It is not called at all
		/// when cp is short.
		/// </summary>
		private IEnumerator coroutine_reset_gold_gacha(Telrorex.Network.GameDef.eGACHA_TYPE e_type, 
														Telrorex.Network.GameDef.ePRIZE_TYPE prize_type, 
														int gacha_id, 
														int count, 
														int prize_num, 
														int prize_id, 
														string msg, 
														int next_free_seconds, 
														int next_free_seconds_time_got,
														System.Action<bool> resetComplete = null)
		{
			int current_cp = TelrorexComm.userData.cp;
			int num_cp = prize_num;
			// prize_num is the cp the reset costs. When cp falls short, the cp shop opens and the
			// coroutine ends.
			if (current_cp < num_cp)
			{
				StartCoroutine(ShopManager.Instance.OpenLackMoneyProcess(HomeShopMoney.eShopType.CP));
				yield break;
			}

			UiManager.ePanel panel;
			// Shows the dialogs on the same UI panel as this window.
			SingletonBase<UiManager>.Instance.TryGetAutoPanel(gameObject, out panel);

			string _title = LocalizationManager.Get("DIALOG_NOTICE");
			string _confirm_msg = msg;
			string _time_message = LocalizationManager.Get("GACHA_SELECT_RESET_TIME");
			string _finish_msg = LocalizationManager.Get("GACHA_SELECT_RESET_SUCCESS");
			int _time_remain = next_free_seconds;
			int _time_remain_time_got = next_free_seconds_time_got;
			Telrorex.Network.GameDef.ePRIZE_TYPE _prize_type = prize_type;
			int _prize_id = prize_id;
			int _prize_num = prize_num;

			UiDialogHandle handle = UiDialogFactory.OpenResetGoldGacha(_title, _confirm_msg, _prize_type, _prize_id, _prize_num, panel, false, _time_message, _time_remain, _time_remain_time_got);
			yield return StartCoroutine(handle.WaitForResponse());

			GameGoldGachaResetResponse reset_response = null;
			bool _resetSuccess = false;
			// The response is kept only when the request succeeds. It is saved to the shared
			// network data and used to rebuild the list.
			if (handle.Result == UiDialogHandle.eResult.Yes)
			{
				reset_response = null;

				// The comm component is added for this one request and destroyed once it finishes.
				SimServerComm comm = gameObject.AddComponent<SimServerComm>();
				comm.RequestComm(GameGoldGachaResetRequest.Create(gacha_id), delegate (bool success, ServerWebResponse response)
				{
					if (success)
					{
						reset_response = response as GameGoldGachaResetResponse;
					}
					if (reset_response != null)
					{
						TelrorexComm.networkData.Set(reset_response);

						RefreshGachaList(reset_response.gacha_list, reset_response.banner_list);
					}
					else
					{
					}
				});

				// Waits frame by frame until the request completes.
				while (comm.isCommunicating)
				{
					yield return null;
				}
				// On success the list is rebuilt from the response and a completion dialog is
				// shown before resetComplete runs.
				if (comm.isSuccess)
				{
					_resetSuccess = true;
					RefreshGachaList(reset_response.gacha_list, reset_response.banner_list);
					handle = UiDialogFactory.OpenConfirmation(_title, _finish_msg, panel, false);
					yield return StartCoroutine(handle.WaitForResponse());
				}

                // 通信完了時は削除
                Destroy(comm);
            }

			// Runs after a decline, a failure or a success, each time with that result.
			if (resetComplete != null)
			{
				resetComplete(_resetSuccess);
			}
		}

		/// <summary>
		/// Loads the window's data. The banner request replaces _gacha_list and sets the tab
		/// badges; after a success, the banner and gacha textures are loaded. The list is built
		/// even when the request fails, from whatever _gacha_list still holds, and selfPrepared is
		/// set last.
		/// </summary>
		private IEnumerator co_Prepare()
		{
			BannerData[] banner_array = null;
			// The banner stays hidden until its texture has loaded.
			_uiBanner.Hide();

            SimServerComm comm = gameObject.AddComponent<SimServerComm>();

			comm.RequestComm(Telrorex.Network.GameGachaBannerRequest.Create(), delegate(bool success, ServerWebResponse response)
			{
				if (success)
				{
                    Telrorex.Network.GameGachaBannerResponse banner_response = response as Telrorex.Network.GameGachaBannerResponse;

                    // Only the Event and Normal tabs get badges from the response; the Room badge
                    // stays as UiAwake left it.
                    if (banner_response != null)
                    {
                        _gacha_list.Clear();
                        _gacha_list.AddRange(banner_response.gacha_list);

                        set_bagde_active(eTab.Event, (banner_response.gacha_badge_event > 0));
                        set_bagde_active(eTab.Normal, (banner_response.gacha_badge_normal > 0));
                        
                        // An empty banner list leaves banner_array null, so the banner stays
                        // hidden.
                        if (banner_response.banner_list.Length > 0) {
                        	banner_array = banner_response.banner_list;
                        }
                    }
                    else
                    {
                    }
                }
				else
				{
				}
			});

			while (comm.isCommunicating)
			{
				yield return null;
			}

            // 通信完了時は削除
            Destroy(comm);

            // If server communication is success from any field.
            if (comm.isSuccess)
			{
				// The first banner's texture must be loaded before it is assigned and shown.
				if(banner_array != null && banner_array.Length >= 1)
				{
					yield return CommonContainer.Banner.LoadTexture(banner_array);
					_uiBanner.bannerData = banner_array[0];
					_uiBanner.Show();
				}

				// Each gacha's banner file is loaded so that the cells can show their images.
				List<string> load_texture_names = new List<string>();
				foreach(Telrorex.Network.GachaData data in this._gacha_list)
				{
					load_texture_names.Add(data.banner_file);
				}
                yield return CommonContainer.Banner.LoadTexture(load_texture_names.ToArray());
            }

			// Runs whether or not the request succeeded.
			prepare_list();

			yield return StartCoroutine(fade_wait());

			// Marks the window as ready for the base UiWindow flow.
			selfPrepared = true;
		}

		/// <summary>
		/// Waits one frame if the window has not opened yet, then fades the screen in.
		/// </summary>
		private IEnumerator fade_wait()
		{
			if(!Opened) {
                yield return null;
			}

			Fade.Start(Color.clear);
		}

		/// <summary>
		/// Blocks touches on the window until the scene has settled and the user has closed the
		/// mailbox notice.
		/// </summary>
		private IEnumerator co_NotifyRoomGachaSendedToMailBox()
		{
			Touchable = false;

            while (!global::Framework.SceneManager.IsDone)
            {
                yield return null;
            }

            // The strings passed are localization keys for the title and the body of the dialog.
            UiDialogHandle handle = UiDialogFactory.OpenConfirmation("GACHA_SELECT_SEND_ROOM_ITEM_T", "GACHA_SELECT_SEND_ROOM_ITEM_C", UiManager.ePanel.Middle);
			yield return StartCoroutine(handle.WaitForResponse());

			Touchable = true;
		}

		/// <summary>
		/// ガチャのリストを更新する
		/// </summary>
		private void refresh_gacha_list( GachaData[] in_gacha_list , BannerData[] in_banner_list)
		{
			// 表示中のバナーはひとまず消す
			_uiBanner.Hide();
			// ガチャリストを更新
			_gacha_list.Clear();
			// The list is replaced, not merged, so entries the server dropped disappear.
			_gacha_list.AddRange( in_gacha_list );
			// ガチャのバナーも更新
			if (in_banner_list.Length > 0)
			{
				_uiBanner.Show(); 
				_uiBanner.bannerData = in_banner_list[0];
			}

            // 一旦リストの中身をすべて消して作り直す
			Array.ForEach( m_tabArray , tab => {
				// Children are collected before any is destroyed, so the loop reads childCount
				// from an unchanged hierarchy.
				List<GameObject> child_gameobjects = new List<GameObject>();
				for ( int i = 0 ; i < tab.m_cellRoot.childCount; i++) {
					GameObject go = tab.m_cellRoot.GetChild(i).gameObject;
					if ( go != null ) {
						child_gameobjects.Add(go);
					}
				}
				child_gameobjects.ForEach( go => {
					Destroy(go);
				});
			});
			
			// prepare_list resets each tab's offset, so the new cells start at y = 0 no matter
			// when the old ones are removed.
			prepare_list();
		}

		/// <summary>
		/// Plays the gacha tutorial balloons with the window's buttons locked, then unlocks them
		/// and records the tutorial flag with the server.
		/// </summary>
		private IEnumerator tutorial()
		{
			HomeStatus.SetButtonEnable(false, true);

			// インタラクティブＯＮボタンだけオフにする
			UIButton[] button_array = Array.FindAll(GetComponentsInChildren<UIButton>(), button => (button.isEnabled));
			// Only buttons enabled at this point are disabled and later restored, so buttons that
			// were disabled stay that way.
			Array.ForEach(button_array, button => button.isEnabled = false);
			yield return new WaitForSeconds(0.5f);

			yield return StartCoroutine(UiDialogFactory.OpenTutorialHooBalloon(DialogTutorialHooBalloon.ePosition.Middle,
				true, false, new string[] { "TUTORIAL_HOME_GACHA_1_1", "TUTORIAL_HOME_GACHA_1_3", "TUTORIAL_HOME_GACHA_1_4" })
			.WaitForResponse());

			Array.ForEach(button_array, button => button.isEnabled = true);
			HomeStatus.SetButtonEnable(true, false);

			// Sending the flag stops m_is_firstExecute from being true when the window is opened
			// again.
			TelrorexComm.SendTutorialFlag(Telrorex.Network.GameDef.eTUTORIAL_FLAG_TYPE.HOME_GACHA, false);
		}

		/// <summary>
		/// Picks the tab to show: the one holding the last requested gacha_id when one matches,
		/// otherwise InitialTab. InitialTab is read, and so reset, on every call.
		/// </summary>
		private void select_tab()
		{
			eTab initial_tab = InitialTab;
			foreach(GachaData data in this._gacha_list)
			{
				// Matching is done on any price entry's gacha_id. While gacha_id is still -1, the
				// match normally fails.
				if(Array.Exists(data.price, price => price.gacha_id == gacha_id))
				{
					initial_tab = get_tab(data);
					break;
				}
			}
			select_tab(initial_tab);
		}

		/// <summary>
		/// Exactly one tab is shown; every other tab is hidden and shows its inactive button look.
		/// </summary>
		private void select_tab(eTab in_tab)
		{
			for(int i = 0; i < m_tabArray.Length; ++i)
			{
				m_tabArray[i].SetActive((int)in_tab == i);
			}
		}

		/// <summary>
		/// Maps the server gacha type to a tab. EVENT, NORMAL and ROOM_ITEM have their own tabs;
		/// any other type, such as DAILY_FREE or PREMIUM, goes under Normal.
		/// </summary>
		private eTab get_tab(GachaData in_gachaData)
		{
			var gacha_type = (Telrorex.Network.GameDef.eGACHA_TYPE)in_gachaData.gacha_type;
			eTab tab_type = eTab.Normal;

			switch(gacha_type)
			{
				case Telrorex.Network.GameDef.eGACHA_TYPE.EVENT: tab_type = eTab.Event; break;
				case Telrorex.Network.GameDef.eGACHA_TYPE.NORMAL: tab_type = eTab.Normal; break;
				case Telrorex.Network.GameDef.eGACHA_TYPE.ROOM_ITEM: tab_type = eTab.Room; break;
			}

			return tab_type;
		}
		
        /// <summary>
        /// Shows or hides the badge of one tab, looked up by its enum index.
        /// </summary>
        private void set_bagde_active(eTab in_eTab,bool in_onoff)
        {
            tab_t tab = m_tabArray[(int)in_eTab];
            tab.m_badgeObj.SetActive(in_onoff);
        }
		#endregion Private


		#region TutorialPurchase
		/// <summary>
		/// Guides the user through the purchase tutorial's normal-gacha pull. It locks the window
		/// except for the normal cell and points the arrow at it. It waits until other code
		/// advances tutorialPurchaseGachaStep to 3, then reports the step to the server and closes
		/// the window.
		/// </summary>
		private IEnumerator tutorial_purchase()
		{
			HideArrow();

			OnClickNormalTab();
			// Scrolling is disabled so the arrow stays over the cell.
			m_tabArray[(int)eTab.Normal].m_scrollView.enabled = false;
			HomeStatus.SetButtonEnable(false, true);
			Util.SetEnableButtons(gameObject, false, true);
			yield return new WaitForSeconds(0.5f);

			// The intro balloons play only at step 2; the user's name fills the first two texts.
			if (HomeManager.Instance.tutorialPurchaseGachaStep == 2)
			{
				yield return StartCoroutine(UiDialogFactory.OpenTutorialHooBalloon(DialogTutorialHooBalloon.ePosition.Middle, true, false,
					new string[]{string.Format( Localization.Get("TUTORIAL_HOME_PURCHASE_GACHA_2_1") , TelrorexComm.userData.name)
								,string.Format( Localization.Get("TUTORIAL_HOME_PURCHASE_GACHA_2_3"), TelrorexComm.userData.name)
								,"TUTORIAL_HOME_PURCHASE_GACHA_2_4"
					}).WaitForResponse()
				);
			}

			// 10連ガチャボタンの下の方を指定
			var button_pos_y = m_normalGachaObj.transform.localPosition.y - 60;
			// The arrow goes 60 units below the normal cell's local y, at x 100.
			ShowArrow(new Vector3(100, button_pos_y, 0f));

			// Only the normal cell's buttons are re-enabled, and its list handler is removed so
			// the info window cannot open during the tutorial.
			Util.SetEnableButtons(m_normalGachaObj, true, true);
			HomeGachaListItem item = m_normalGachaObj.GetComponent<HomeGachaListItem>();
			item.onShowListButtonClicked -= callbackOnShowListButtonClicked;

			// The step is polled every frame.
			while (HomeManager.Instance.tutorialPurchaseGachaStep < 3)
			{
				yield return null;
			}

			yield return new WaitForSeconds(0.5f);
			HideArrow();

			// サーバー送信
			yield return StartCoroutine(send_tutorial_step("normal_gacha_completed", true));

			// The window is closed before the step is advanced again.
			UiManager.CommandReq(UiManager.eCommand.Close, gameObject);

			// After a successful send, the step has already gone up once in send_tutorial_step;
			// this adds a second step, so 3 becomes 5.
			HomeManager.Instance.tutorialPurchaseGachaStep++;
		}

		/// <summary>
		/// Sends a tutorial purchase step and waits for the reply. On success with increaseStep, it
		/// logs the tutorial end, advances tutorialPurchaseGachaStep and sets tutorial_character_id
		/// to -1.
		/// </summary>
		public IEnumerator send_tutorial_step(string purchase_step, bool increaseStep = true)
		{
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();

			// A failed request changes nothing, and the caller continues once communication stops.
			comm.RequestComm(TutorialPurchaseRequest.Create(purchase_step, -1), delegate (bool success, ServerWebResponse response)
			{
				if(success)
				{
					if(increaseStep)
					{
						TrackingManager.onEvent(TrackingType.TUTORIAL_END, "GAMEPLAY");

						// ガチャ全体用（HomeGachaResult.cs::execute_tutorial_step()）と
						// ガチャ個人用（ここ）でステップが異なることに注意
						HomeManager.Instance.tutorialPurchaseGachaStep++;
                        
                        // 仲間ガチャのチュートリアルで獲得した仲間は今後ガチャ対象になるので、仲間管理タブを表示するためのユーザ情報を更新する
                        TelrorexComm.networkData.userData.tutorial_character_id = -1;
					}
				}
			});
			// The comm component is destroyed once the request is no longer communicating.
			while (comm.isCommunicating)
			{
				yield return null;
			}
            // 通信完了時は削除
            Destroy(comm);
		}
        
        /// <summary>
        /// 矢印表示
        /// </summary>
        /// <param name="isLocal">true:localPosotion false:position</param>
        private void ShowArrow(Vector3 pos, bool isLocal = true, float angle = 35f)
        {

			// Does nothing when HomeManager has no arrow object.
			GameObject go = HomeManager.Instance.arrorObj;

			if (go != null)
            {
                go.SetActive(true);
				if (isLocal)
				{
					go.transform.localPosition = pos;
				}
				else
				{
					go.transform.position = pos;
				}
				// Rotation is set in world space around the z axis; the default is 35 degrees.
				go.transform.rotation = Quaternion.Euler(0, 0, angle);
			}        
        }

		/// <summary>
		/// Hides the home manager's shared arrow when it exists.
		/// </summary>
		private void HideArrow()
        {

			GameObject go = HomeManager.Instance.arrorObj;
            if (go != null)
            {
                go.SetActive(false);
            }

        }
		#endregion TutorialPurchase
        
        /// <summary>
        /// Returns the GachaData whose price entries include gacha_id, or null when none does.
        /// </summary>
        public GachaData GetGachaItem(int gacha_id)
        {
            GachaData ret = null;

            foreach(var gacha_item in GachaList)
            {
                foreach(var price_item in gacha_item.price)
                {
                    // break leaves only the inner loop, so the outer loop keeps scanning and the
                    // last matching entry in list order is returned.
                    if(price_item.gacha_id == gacha_id)
                    {
                        ret = gacha_item;
                        break;
                    }
                }
            }

            return ret;
        }
	}
}
