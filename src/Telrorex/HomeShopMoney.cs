/*
 * A purchase window for one of three shop kinds that loads its product list from the server,
 * builds one item row per product and runs the purchase flow for a tapped row. onStartPreparing
 * sets the header title and starts co_Prepare, which waits on req_shop_list; that coroutine polls
 * flags set by the response callback and calls initialize to build rows before selfPrepared is
 * set. Store-backed items are bought through the in-app purchase singleton, with an age check
 * before and a one-time SNS login prompt after. Other items are bought with a server buy request.
 * Store callbacks are subscribed in UiAwake and removed in UiOnDestroy, and UiUpdate fills in
 * store prices once the store list is ready.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
    public class HomeShopMoney : UiWindow
    {
        public HomeShopMoney()
        {
        }

        /// <summary>
        /// ショップの販売アイテム種別.
        /// </summary>
        public enum eShopType
        {
            /// <summary>
            /// The shop kind picks the title key in onStartPreparing, the request sent in
            /// req_shop_list and the rows built in initialize; any value that is not CP or STAMINA,
            /// COIN included, takes the default branch in each switch.
            /// </summary>
            CP = 0,
            COIN,
            STAMINA,
        }

        /// <summary>
        /// This field is only read in this class, never assigned, so the kind comes from outside,
        /// typically the serialized value.
        /// </summary>
        [Header("- Type")]
        public eShopType m_shop_type;

        [Header("- ShopList")]
        [SerializeField] private GameObject m_moneyPrefab;      // ショップ項目プレハブ.
        [SerializeField] private Transform m_moneyRoot;         // ショップ項目親.
        /// <summary>
        /// Reposition is called once, after initialize has instantiated every row under
        /// m_moneyRoot, so the grid lays out the full list.
        /// </summary>
        [SerializeField] private UIGrid m_grid;                 // グリッド.
        [SerializeField] private UIScrollView m_scrollView;     // スクロールビュー.
        [Header("- Banner")]
        [SerializeField] private UiBanner m_uiBanner;

        /// <summary>
        /// In every branch of initialize the first return button is hidden and the second is shown.
        /// </summary>
        [Header("- ReturnButton")]
        [SerializeField] private GameObject m_returnBtn01;      // 戻るボタン種別１.
        [SerializeField] private GameObject m_returnBtn02;      // 戻るボタン種別２.

        /// <summary>
        /// initialize turns this button on for every shop kind; OnPushLegalButton opens
        /// m_legalPrefab on the same panel as this window.
        /// </summary>
        [Header("- LegalButton")]
        [SerializeField] private GameObject m_legalBtn;         // 特定商取引行きボタン.
        [SerializeField] private GameObject m_legalPrefab;      // 特定商取引外部ダイアログ.

        /// <summary>
        /// check_age shows the confirmation dialog first and then the input dialog, looping back to
        /// the confirmation if the input is not accepted.
        /// </summary>
        [Header("- AgeConfirmation")]
        [SerializeField] private GameObject m_ageConfirmationDialog;    // 年齢確認・確認ダイアログ.
        [SerializeField] private GameObject m_ageInputDialog;           // 年齢確認・入力ダイアログ.

        /// <summary>
        /// check_Login shows the first dialog and, after a No, shows the second one to confirm
        /// skipping.
        /// </summary>
        [Header("- SNS Login confirmation")]
        [SerializeField] private GameObject m_snsLoginConfirmationDialog;       // SNSログイン確認ダイアログ
        [SerializeField] private GameObject m_snsLoginSkipConfirmationDialog;   // SNSログイン確認ダイアログ

        /// <summary>
        /// Holds the store-backed products, filled by the CP response and by the optional
        /// product_list of the STAMINA response; getProductIndex and the icon banner loading read
        /// it.
        /// </summary>
        private List<CpShopProductData> m_CpShopProductList = new List<CpShopProductData>();// GEM商品.
        private List<ShopProductData> m_ShopProductList = new List<ShopProductData>();// 通常通貨商品.
        /// <summary>
        /// Only rows built from store products are added here, so only those get prices in UiUpdate
        /// and only those can be matched in OnPurchase.
        /// </summary>
        private List<HomeShopMoneyItem> m_itemList = new List<HomeShopMoneyItem>();// 商品プレハブクラス.
        /// <summary>
        /// Every server request in this window goes through this component; UiAwake attaches it to
        /// the window's own GameObject.
        /// </summary>
        private Framework.SimServerComm m_comm = null;// 通信クラス.
        /// <summary>
        /// Set in initialize according to the shop kind and inserted into every dialog title and
        /// message; it has no value before initialize runs.
        /// </summary>
        private string m_productName;                 // 商品名.   
        /// <summary>
        /// Tracks whether on_push_notify left the loading indicator on, so UiOnDestroy can turn it
        /// off if the window closes during a store purchase.
        /// </summary>
        private bool m_is_show_indicator = false;     // ディスパッチャーを出しているかどうか.
        /// <summary>
        /// Raised in initialize only when at least one store-backed row is created, then lowered by
        /// UiUpdate after prices are applied once.
        /// </summary>
        private bool m_waitForProductList = false;

        protected override void UiAwake()
        {
            base.UiAwake();
            // Created before the purchase callbacks are subscribed; the two subscriptions here are
            // removed again in UiOnDestroy.
            m_comm = gameObject.AddComponent<Framework.SimServerComm>();
            (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).PurchaseSuccessDelegate += PurchaseSuccessCallback;
            (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).PurchaseErrorDelegate += PurchaseFailedCallback;
        }

        /// <summary>
        /// Any product_id containing this substring is treated as a set item and left out of the
        /// position count in getProductIndex.
        /// </summary>
        private const string SET_ITEM_IDENTIFIER = "_set_";
        #region // OnStartPrepare.

        /// <summary>
        /// 準備開始時の初期化.
        /// </summary>
        protected override void onStartPreparing()
        {
            // The title key depends only on m_shop_type, with COIN and any unlisted value falling
            // to the default key.
            string uititle = String.Empty;
            switch (m_shop_type)
            {
                default://eShopType.COIN
                    uititle = "INFO_SHOP_COIN";
                    break;
                case eShopType.CP:
                    {
                        uititle = "INFO_SHOP_DIA";
                        break;
                    }
                case eShopType.STAMINA:
                    {
                        uititle = "INFO_SHOP_HEART";
                        break;
                    }
            }
            // This push is balanced by the Pop in UiOnDestroy.
            UiHomeInfoManager.Set(uititle);
            // Preparation is asynchronous; the window counts as prepared only when co_Prepare
            // finishes.
            StartCoroutine(co_Prepare());
        }

        #endregion

        /// <summary>
        /// 破棄.
        /// </summary>
        protected override void UiOnDestroy()
        {
            // Pops the title pushed by onStartPreparing.
            UiHomeInfoManager.Pop();

            ShopManager.SetShopClose();

            // If the window is destroyed while waiting on a store purchase, the wait loop in
            // on_push_notify never reaches its own hide call, so it is done here.
            if (m_is_show_indicator)
            {
                m_is_show_indicator = false;
                SystemFunction.ShowIndicator(false);
            }
            (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).PurchaseSuccessDelegate -= PurchaseSuccessCallback;
            (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).PurchaseErrorDelegate -= PurchaseFailedCallback;
        }
        /// <summary>
        /// 課金ボタン押下時.
        /// </summary>
        /// <param name="in_integratedData">商品情報.</param>
        public void OnPushExchange(HomeShopMoneyItem.integrated_data in_integratedData)
        {
            // Only items not paid with real money are checked against the cp balance. Example:
            // price 300 with cp 200 starts the lack-money process for CP and skips the purchase
            // flow; with cp 300 the flow starts. Real-money items always go straight to
            // on_push_notify.
            bool impossible = false;
            if (in_integratedData.use_real_money == false)
            {
                int hasMoney = TelrorexComm.userData.cp;
                if (in_integratedData.price > hasMoney)
                {
                    impossible = true;
                    StartCoroutine(Framework.SingletonBase<ShopManager>.Instance.OpenLackMoneyProcess(eShopType.CP, Framework.UiManager.ePanel.Middle));
                }
            }
            if (!impossible)
            {
                this.StartCoroutine(this.on_push_notify(in_integratedData));
            }
        }

        /// <summary>
        /// 特商法ボタン
        /// </summary>
        public void OnPushLegalButton()
        {
            // Opens the legal dialog on whichever panel TryGetAutoPanel reports for this window.
            Framework.UiManager.ePanel panel;
            Framework.UiManager.Instance.TryGetAutoPanel(gameObject, out panel);
            Framework.UiRuntimeOption option = new Framework.UiRuntimeOption();
            Framework.UiManager.CommandOption cmdOption = new Framework.UiManager.CommandOption() { uiRuntimeOption = option, panel = panel };
            Framework.UiManager.CommandReq(Framework.UiManager.eCommand.Open, m_legalPrefab, cmdOption);
        }

        #region // Coroutine.

        #region // 準備.

        /// <summary>
        /// Coroutine. 初期化準備.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        private IEnumerator co_Prepare()
        {
            // 各種リストリクエスト.
            yield return StartCoroutine(req_shop_list());

            // Set once req_shop_list returns, whether or not the request succeeded; on failure
            // initialize is never called and no rows exist.
            selfPrepared = true;
        }

        /// <summary>
        /// Sends one list request chosen by the shop kind, waits for its callback to raise ok or
        /// ng, then loads banner and product-image textures and builds the rows.
        /// </summary>
        private IEnumerator req_shop_list()
        {
            // バナー情報取得用.
            BannerData[] banner_array = null;
            // Collects one banner entry per store product that has an image, so those textures are
            // loaded before the rows ask for their icons.
            List<BannerData> product_banner_array = new List<BannerData>();

            // 終了フラグ.
            bool ok = false;
            // ok and ng are captured by the response lambdas; the polling loop after the switch
            // ends as soon as either one is true.
            bool ng = false;
            // いったん表示を消しておく.
            m_uiBanner.Hide();

            // These two values are passed unchanged to the CP and STAMINA requests; the default
            // branch does not use them.
            int platformId = 2;
            int storeId = 2;

            switch (m_shop_type)
            {
                // The CP list is handed to the store through SetProductList, so the store has to
                // reach INITIALIZED before the request is sent.
                case eShopType.CP:
                    {
                        // ストアの初期化が終了するまで待つ
                        while (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance.state < global::InAppPurchaseControl.eState.INITIALIZED)
                        {
                            yield return null;
                        }

                        //Request開始
                        m_CpShopProductList.Clear();
                        m_comm.RequestComm(
                            IapCpProductListRequest.Create(platformId, storeId),
                            (bool success, ServerWebResponse response) =>
                            {
                                // SetProductList receives the raw success flag and response before
                                // the type check, including on failure.
                                IapCpProductListResponse iapCpRes = null;
                                (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).SetProductList(success, response);
                                if (success)
                                {
                                    iapCpRes = response as IapCpProductListResponse;
                                }
                                // iapCpRes stays null when the call failed or the response is of
                                // another type, and either case is reported as ng.
                                if (iapCpRes != null)
                                {
                                    m_CpShopProductList.AddRange(iapCpRes.product_list);
                                    banner_array = iapCpRes.banner_list;
                                    ok = true;
                                }
                                else
                                {
                                    ng = true;
                                }
                            },
                                                        (ServerWebResponse res) => { return (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).productList_ErrHandler(res); },
                                                        (ServerWebResponse res) => { return (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).productList_ErrHandler(res); }
                        );
                        break;
                    }
                // This response carries the game-currency products and may also carry store
                // products; SetProductList is called only when that store list is present.
                case eShopType.STAMINA:
                    {
                        // ストアの初期化が終了するまで待つ
                        while (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance.state < global::InAppPurchaseControl.eState.INITIALIZED)
                        {
                            yield return null;
                        }

                        //Request開始
                        m_CpShopProductList.Clear();
                        m_ShopProductList.Clear();
                        m_comm.RequestComm(
                            GameShopHeartListRequest.Create(platformId, storeId),
                            (bool success, ServerWebResponse response) =>
                            {
                                GameShopHeartListResponse shop_response = null;
                                if (success)
                                {
                                    shop_response = response as GameShopHeartListResponse;
                                }
                                if (shop_response != null)
                                {
                                    m_ShopProductList.AddRange(shop_response.shop_product_list);
                                    banner_array = shop_response.banner_list;

                                    // A missing product_list leaves m_CpShopProductList empty, so
                                    // initialize builds no store-backed rows for this shop.
                                    if (shop_response.product_list != null)
                                    {
                                        m_CpShopProductList.AddRange(shop_response.product_list);
                                        (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance as Telrorex.Network.InAppPurchaseControlTelrorex).SetProductList(success, response);
                                    }

                                    ok = true;
                                }
                                else
                                {
                                    ng = true;
                                }
                            });
                        break;
                    }
                default:
                    {
                        // The default branch asks for category 1 and fills only m_ShopProductList.
                        int shop_category = 1;

                        //Request開始
                        m_CpShopProductList.Clear();
                        m_ShopProductList.Clear();
                        m_comm.RequestComm(
                            GameShopListRequest.Create(shop_category),
                            (bool success, ServerWebResponse response) =>
                            {
                                GameShopListResponse shop_response = null;
                                if (success)
                                {
                                    shop_response = response as GameShopListResponse;
                                }
                                if (shop_response != null)
                                {
                                    m_ShopProductList.AddRange(shop_response.shop_product_list);
                                    banner_array = shop_response.banner_list;
                                    ok = true;
                                }
                                else
                                {
                                    ng = true;
                                }
                            });
                        break;
                    }
            }
            // Waits one frame at a time until the callback flags success or failure.
            while (ok == false && ng == false)
            {
                yield return new WaitForEndOfFrame();
            }

            // On failure nothing is built, so the window stays without rows.
            if (ok == true)
            {
                // バナー情報があれば反映.
                if (banner_array != null && 1 <= banner_array.Length)
                {
                    yield return CommonContainer.Banner.LoadTexture(banner_array);

                    m_uiBanner.bannerData = banner_array[0];
                    m_uiBanner.Show();
                }

                // 商品情報のバナー情報があれば反映。
                if (m_CpShopProductList != null && 1 <= m_CpShopProductList.Count)
                {
                    for (int i = 0; i < m_CpShopProductList.Count; i++)
                    {
                        if (string.IsNullOrEmpty(m_CpShopProductList[i].product_image) == false)
                        {
                            BannerData tmpBanner = new BannerData();
                            tmpBanner.path = m_CpShopProductList[i].product_image;
                            product_banner_array.Add(tmpBanner);
                        }
                    }
                }

                if (product_banner_array != null && 1 <= product_banner_array.Count)
                {
                    // The second argument is false here, unlike the banner load above.
                    yield return CommonContainer.Banner.LoadTexture(product_banner_array, false);
                }
                // Rows are built only after all textures have finished loading.
                initialize();
            }
        }

        #endregion

        #endregion

        #region // Process.

        /// <summary>
        /// セット商品を除いた商品の並び順.
        /// </summary>
        private int getProductIndex(CpShopProductData product, string ignoredFilter = SET_ITEM_IDENTIFIER)
        {
            // Returns the product's position among non-set products. Example: ids [a, a_set_x, b]
            // and product b gives i 2 minus 1 skipped, so 1. A product that is itself a set item,
            // or is not in the list, gives -1.
            int ignoredItems = 0;
            if (m_CpShopProductList != null)
            {
                for (int i = 0; i < m_CpShopProductList.Count; i++)
                {
                    if (m_CpShopProductList[i].product_id.IndexOf(SET_ITEM_IDENTIFIER) >= 0)
                    {
                        ignoredItems++;
                    }
                    else if (product.product_id == m_CpShopProductList[i].product_id)
                    {
                        return i - ignoredItems;
                    }
                }
            }
            return -1;
        }

        private void initialize()
        {
            // The CP shop builds rows only from store products; the other kinds build rows from
            // game-currency products, and STAMINA adds store rows after them.
            if (m_shop_type == eShopType.CP)
            {
                m_productName = LocalizationManager.Get("SHOP_DIA");

                // ゲームコイン購入.
                m_legalBtn.SetActive(true); // 特商法ボタンの表示.
                m_returnBtn01.SetActive(false);
                m_returnBtn02.SetActive(true);
                m_itemList.Clear();
                foreach (CpShopProductData iapCpdata in m_CpShopProductList)
                {
                    GameObject obj = Framework.UiManager.Instance.Instantiate(m_moneyPrefab, Framework.UiManager.TAG_DEFAULT, m_moneyRoot);
                    HomeShopMoneyItem item = obj.GetComponent<HomeShopMoneyItem>();
                    // The row holds a reference to this window so its tap can call back into
                    // OnPushExchange.
                    item.m_parent = this; // closeボタンを無効化するので,親を登録しておく.
                    item.SetIntegratedData(iapCpdata);
                    m_itemList.Add(item);
                    // The icon index counts only non-set products, so set items receive -1.
                    var index = getProductIndex(iapCpdata);
                    StartCoroutine(item.UpdateProductIcon(m_shop_type, index, iapCpdata.product_image));

                    // Being set inside the loop means UiUpdate waits for store prices only when at
                    // least one row exists.
                    m_waitForProductList = true;
                }
            }
            else
            {
                // DP is the starting value; COIN keeps it and any other kind switches to STAMINA.
                Telrorex.Network.GameDef.ePRIZE_TYPE prize_type = Telrorex.Network.GameDef.ePRIZE_TYPE.DP;
                if (m_shop_type == eShopType.COIN)
                {
                    // ゲームお金購入.
                    m_productName = LocalizationManager.Get("SHOP_COIN");
                    prize_type = Telrorex.Network.GameDef.ePRIZE_TYPE.DP;

                    m_legalBtn.SetActive(true);
                    m_returnBtn01.SetActive(false);
                    m_returnBtn02.SetActive(true);
                }
                else
                {
                    // ゲームスタミナ購入.
                    m_productName = LocalizationManager.Get("SHOP_STAMINA");
                    prize_type = Telrorex.Network.GameDef.ePRIZE_TYPE.STAMINA;

                    m_legalBtn.SetActive(true);
                    m_returnBtn01.SetActive(false);
                    m_returnBtn02.SetActive(true);
                }
                // Only products whose prize_type equals this id become rows; the rest of the list
                // is skipped.
                int prizeTypeID = (int)prize_type;
                // index carries on into the STAMINA store loop, so store icons continue the count.
                // Example: 3 matching game rows, so the first store row gets index 3.
                int index = 0;
                // These rows are not added to m_itemList, so they get no store price and are not
                // matched in OnPurchase.
                foreach (ShopProductData data in m_ShopProductList)
                {
                    if (data.prize_type == prizeTypeID)
                    {
                        GameObject obj = Framework.UiManager.Instance.Instantiate(m_moneyPrefab, Framework.UiManager.TAG_DEFAULT, m_moneyRoot);
                        HomeShopMoneyItem item = obj.GetComponent<HomeShopMoneyItem>();
                        item.m_parent = this; // closeボタンを無効化するので,親を登録しておく.
                        item.SetIntegratedData(data);
                        StartCoroutine(item.UpdateProductIcon(m_shop_type, index));
                        index++;
                    }
                }


                if (m_shop_type == eShopType.STAMINA)
                {
                    if (m_CpShopProductList.Count > 0)
                    {
                        foreach (CpShopProductData iapCpdata in m_CpShopProductList)
                        {
                            GameObject obj = Framework.UiManager.Instance.Instantiate(m_moneyPrefab, Framework.UiManager.TAG_DEFAULT, m_moneyRoot);
                            HomeShopMoneyItem item = obj.GetComponent<HomeShopMoneyItem>();

                            item.m_parent = this; // closeボタンを無効化するので,親を登録しておく.
                            item.SetIntegratedData(iapCpdata);
                            // Store products in the stamina shop are relabelled with the STAMINA
                            // prize type, which the confirmation dialog in on_push_notify
                            // receives.
                            item.m_integratedData.prize_type = Telrorex.Network.GameDef.ePRIZE_TYPE.STAMINA;
                            m_itemList.Add(item);

                            StartCoroutine(item.UpdateProductIcon(m_shop_type, index));
                            index++;
                            m_waitForProductList = true;
                        }
                    }
                }
            }

            // Runs after every row has been created so the grid and scroll bars match the final
            // content.
            m_grid.Reposition();
            m_scrollView.UpdateScrollbars();
        }

        /// <summary>
        /// Of the store's success data, only the product id is used; cp and destination are
        /// ignored.
        /// </summary>
        private void PurchaseSuccessCallback(global::InAppPurchase.TransactionInfo? tinfo, int cp, int destination)
        {
            this.OnPurchase(tinfo.Value.productID);
        }

        /// <summary>
        /// 購入成功取得時ダイアログを出す
        /// </summary>
        /// <param name="id">ID.</param>
        void OnPurchase(string id)
        {
            // The dialog opens on the panel this window sits on.
            Framework.UiManager.ePanel uiPanel;
            Framework.UiManager.Instance.TryGetAutoPanel(this.gameObject, out uiPanel);

            int cnt = m_itemList.Count;
            // Matches the purchased id against the store-backed rows; item is null when no row has
            // that id.
            HomeShopMoneyItem item = m_itemList.Find((HomeShopMoneyItem e) => { return e.m_integratedData.product_id == id; });
            // Purchase tracking runs only when the sandbox flag is not 1 and a matching row was
            // found.
            if (TelrorexComm.networkData.sandBox_Flag == 1) {
            } else if (item != null) {
                gogame.GoWrap.INSTANCE.trackPurchase(item.m_integratedData.product_id, item.m_integratedData.currency, item.m_integratedData.price);
            }
            // The completion dialog is shown whether or not tracking ran.
            string title = String.Format(LocalizationManager.Get("SHOP_DIALOG_TITLE"), m_productName);
            string msg = String.Format(LocalizationManager.Get("SHOP_DIALOG_PURCHASED"), m_productName);
            UiDialogFactory.OpenConfirmation(title, msg, uiPanel);
        }
        /// <summary>
        /// 購入失敗時に呼ばれる
        /// </summary>
        System.Boolean PurchaseFailedCallback(global::InAppPurchase.TransactionInfo? tinfo, int error_code, System.Exception exception)
        {
            //Return False no modal will shown
            return false;
        }

        /// <summary>
        /// Fills in local store prices once, after the store reports its product list as updated.
        /// </summary>
        protected override void UiUpdate()
        {
            if (m_waitForProductList)
            {
                // Until the state reaches LIST_UPDATED the rows keep whatever price they were
                // given by SetIntegratedData.
                if (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance.state >= global::InAppPurchaseControl.eState.LIST_UPDATED)
                {
                    int cnt = m_itemList.Count;
                    // A single ProductInfo is reused and refilled through ref for each row.
                    global::InAppPurchase.ProductInfo info;
                    info = new global::InAppPurchase.ProductInfo();
                    for (int i = 0; i < cnt; i++)
                    {
                        HomeShopMoneyItem item = m_itemList[i];
                        SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance.GetProductInfo(ref info, item.m_integratedData.product_id);
                        // A row whose product the store reports as invalid keeps its previous
                        // price.
                        if (info.valid)
                        {
                            item.UpdatePrice(info.price, info.currency);
                        }
                    }
                    m_waitForProductList = false;
                }
            }
        }

        /// <summary>
        /// Runs the purchase in order: age check for real-money items, confirmation outside the
        /// tutorial, then the store or server purchase, then an SNS login prompt for real-money
        /// items.
        /// </summary>
        IEnumerator on_push_notify(HomeShopMoneyItem.integrated_data in_integratedData)
        {
            Framework.UiManager.ePanel panel;
            Framework.UiManager.Instance.TryGetAutoPanel(this.gameObject, out panel);

            #region // 年齢確認.

            // 課金時に年齢を確認する.
            if (in_integratedData.use_real_money == true && HomeStatics.Instance.m_alreadyCheckAge == false)
            {

                // The age check runs only once the flag is still false; a flag already set skips
                // it entirely.
                yield return this.StartCoroutine(this.check_age(panel));

                // The flag is still false when the user cancelled a dialog or the server did not
                // confirm registration, and the purchase stops there.
                if (HomeStatics.Instance.m_alreadyCheckAge == false)
                {
                    // 確認ダイアログを閉じる.
                    yield break;
                }
            }

            #endregion

            string title = String.Format(LocalizationManager.Get("SHOP_DIALOG_TITLE"), m_productName);
            string confirm_msg = String.Format(LocalizationManager.Get("SHOP_DIALOG_CONFIRM"), m_productName);
            string finish_msg = String.Format(LocalizationManager.Get("SHOP_DIALOG_PURCHASED"), m_productName);

            // Starting as true lets the tutorial purchase go ahead with no confirmation dialog.
            bool confirmYes = true;
            // チュートリアル中以外は購入確認ダイアログを出す.
            if (HomeManager.Instance == null || HomeManager.Instance.tutorialPurchaseGacha == false)
            {
                var confirmHandle = Telrorex.UiDialogFactory.OpenItemUse(title, confirm_msg, in_integratedData.prize_type, in_integratedData.prize_id, in_integratedData.item_amount, panel);
                yield return StartCoroutine(confirmHandle.WaitForResponse());
                // Any result other than Yes cancels the purchase.
                confirmYes = (confirmHandle.Result == global::Framework.UiDialogHandle.eResult.Yes) ? true : false;
            }

            if (confirmYes)
            {
                if (in_integratedData.use_real_money == true)
                {
                    // ストアで購入し、完了するまで待つ.
                    if (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance.SelectProduct(in_integratedData.product_id))
                    {
                        m_is_show_indicator = true;
                        SystemFunction.ShowIndicator(true);
                        // Polls every frame while the store is still waiting, with the indicator
                        // shown for the whole wait.
                        while (SGNFW.Common.Singleton<global::InAppPurchaseControl>.Instance.IsWaitingForPurchase())
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        m_is_show_indicator = false;
                        SystemFunction.ShowIndicator(false);
                    }
                }
                else
                {
                    // コイン(またはスタミナ)をあげる（商品番号を指定する）
                    bool ok = false;
                    bool ng = false;

                    int product_id = 0;
                    // The item's product_id string is parsed as a number; if parsing fails, 0 is
                    // sent.
                    int.TryParse(in_integratedData.product_id, out product_id);

                    GameShopBuyResponse shop_response = null;
                    m_comm.RequestComm(
                        GameShopBuyRequest.Create(product_id),
                        (bool success, ServerWebResponse response) =>
                        {
                            if (success)
                            {
                                shop_response = response as GameShopBuyResponse;
                            }
                            if (shop_response != null)
                            {
                                ok = true;

                                // The buy response is passed to the network data so balances
                                // reflect the purchase.
                                TelrorexComm.networkData.Set(shop_response);
                            }
                            else
                            {
                                ng = true;
                            }
                        }
                        );
                    while (ok == false && ng == false)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    if (ok == true)
                    {
                        // ダイアログ表示する.
                        var dialogHandle = global::Telrorex.UiDialogFactory.OpenConfirmation(title, finish_msg, panel);
                        yield return StartCoroutine(dialogHandle.WaitForResponse());

                        // チュートリアルの回復ジェム購入チュートリアルの場合、次のチュートリアル案内が出るようにフラグを立てる。
                        if (HomeManager.Instance != null)
                        {
                            // In the tutorial flow the shop closes itself and raises
                            // tutorialHeartEnd after the completion dialog.
                            if (HomeManager.Instance.tutorialPurchaseGacha == true)
                            {
                                UiManager.CommandReq(UiManager.eCommand.Close, gameObject);
                                HomeManager.Instance.tutorialHeartEnd = true;
                            }
                        }
                    }
                }

                // SNSID確認
                if (in_integratedData.use_real_money == true)
                {
                    // Runs for any real-money item once confirmed, whether or not the store
                    // purchase finished.
                    yield return StartCoroutine(this.check_Login(panel));
                }
            }
        }

        /// <summary>
        /// 年齢確認.
        /// </summary>
        /// <returns></returns>
        private IEnumerator check_age(Framework.UiManager.ePanel in_panel)
        {
            // First asks the server whether an age is already registered; if not, collects year
            // and month through two dialogs and registers them.
            bool check_ok = false;
            bool ok = false;
            bool ng = false;
            string age_confirm_text = String.Empty;

            // 入力確認.
            IapUserAgeCheckRegistResponse check_response = null;
            m_comm.RequestComm(
                IapUserAgeCheckRegistRequest.Create(),
                (bool success, ServerWebResponse response) =>
                {
                    if (success)
                    {
                        check_response = response as IapUserAgeCheckRegistResponse;
                    }
                    if (check_response != null)
                    {
                        ok = true;
                        // Only a registered value of 1 counts as checked; the server message
                        // becomes the text of the confirmation dialog.
                        check_ok = check_response.registered == 1;
                        age_confirm_text = check_response.message;
                    }
                    else
                    {
                        ng = true;
                    }
                }
                );
            while (ok == false && ng == false)
            {
                yield return new WaitForEndOfFrame();
            }

            // Also written when the request failed, leaving the flag false.
            HomeStatics.Instance.m_alreadyCheckAge = check_ok;

            // 入力済みならもう終了.
            if (check_ok == true)
            {
                yield break;
            }

            // 生年月日を入力している.
            UiDialogHandle dialog_handle = null;
            bool confirm_ok = false;
            // A No on the confirmation ends the coroutine; a No on the input dialog loops back to
            // the confirmation.
            while (confirm_ok == false)
            {
                // 確認.
                dialog_handle = UiManager.CreateDialog(m_ageConfirmationDialog, in_panel, true);
                dialog_handle.Instance.message = age_confirm_text;
                yield return StartCoroutine(dialog_handle.WaitForResponse());
                if (dialog_handle.Result != UiDialogHandle.eResult.Yes)
                {
                    // キャンセルして確認ダイアログを出さない.
                    yield break;
                }

                // 生年月日.
                dialog_handle = UiManager.CreateDialog(m_ageInputDialog, in_panel, true);
                yield return StartCoroutine(dialog_handle.WaitForResponse());
                if (dialog_handle.Result == UiDialogHandle.eResult.Yes)
                {
                    confirm_ok = true;
                }
            }

            // Reads the values from the last input dialog, the one answered with Yes.
            AgeInput input = dialog_handle.Instance.GetComponent<AgeInput>();
            int year = input.year;
            int month = input.month;

            // 登録.
            ok = false;
            IapUserAgeChangeExecResponse register_response = null;
            m_comm.RequestComm(
                IapUserAgeChangeExecRequest.Create(year, month),
                (bool success, ServerWebResponse response) =>
                {
                    if (success)
                    {
                        register_response = response as IapUserAgeChangeExecResponse;
                    }
                    if (register_response != null)
                    {
                        ok = true;
                        // check_ok is overwritten with the registration result, so a failed
                        // request leaves the earlier false value.
                        check_ok = register_response.registered == 1;
                    }
                    else
                    {
                        ng = true;
                    }
                }
                );
            while (ok == false && ng == false)
            {
                yield return new WaitForEndOfFrame();
            }

            HomeStatics.Instance.m_alreadyCheckAge = check_ok;

            // The completion dialog is shown whatever the registration result was.
            dialog_handle = UiDialogFactory.OpenConfirmation("SHOP_AGE_COMPLETE_TITLE", "SHOP_AGE_COMPLETE_MESSAGE", in_panel);
            yield return StartCoroutine(dialog_handle.WaitForResponse());
        }

        /// <summary>
        /// SNS ログイン確認.
        /// </summary>
        /// <param name="in_panel"></param>
        /// <returns></returns>
        private IEnumerator check_Login(Framework.UiManager.ePanel in_panel)
        {
            // This preference key limits the prompt to the first real-money purchase stored on the
            // device.
            string firstLoginKey = "firstLoginRequest";

            if (PlayerPrefs.GetInt(firstLoginKey, 0) != 0)
            {
                yield break;
            }

            // アカウント設定済みならばSNS Login する必要はない.
            if (string.IsNullOrEmpty(SaveContext.SNAccount) == false)
            {
                yield break;
            }

            // 通信が終わるまで待つ.
            while (ServerWebAccessManager.Instance(SERVER_TYPE.SIM).IsConnecting)
            {
                yield return null;
            }
            yield return new WaitForEndOfFrame();
            while (SingletonBase<TelrorexComm>.Instance.has_network_exception_dialog())
            {
                yield return null;
            }

            bool confirm_ok = false;
            UiDialogHandle handle = null;

            // The flag is written before the first dialog, so the prompt is not offered again even
            // if it is left unfinished.
            PlayerPrefs.SetInt(firstLoginKey, 1);
            // Repeats until either an SNS account has been set or the user confirms skipping.
            while (confirm_ok == false)
            {
                // SNSログインさせる？
                handle = UiManager.CreateDialog(m_snsLoginConfirmationDialog, in_panel, true);
                yield return StartCoroutine(handle.WaitForResponse());

                // はい
                if (handle.Result == UiDialogHandle.eResult.Yes)
                {
                    // The login chooser opens on the front panel with the resident tag instead of
                    // this window's panel.
                    UiDialogHandle sns_handle = UiManager.CreateDialog(
                                                                        UiDialogFactory.getPrefab("DialogChooseLogin"),
                                                                        Framework.UiManager.ePanel.Front,
                                                                        false,
                                                                        Framework.UiManager.TAG_RESIDENT
                                                                        );

                    DialogChooseLogin out_dialog = sns_handle.Instance.GetComponent<DialogChooseLogin>();                    
                    out_dialog.title = "Login";

                    while (out_dialog.IsDone == false)
                    {
                        yield return null;
                    }

                    out_dialog.Close();

                    // Login methods not listed here run no coroutine, so the account stays empty
                    // and the loop asks again.
                    switch (SNManager.Instance.LoginMethod)
                    {
                        case SNManager.LoginMethodType.FACEBOOK:
                            yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_Facebook(true));
                            break;
                        case SNManager.LoginMethodType.GOOGLE_PLAY:
                            yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_GooglePlay(true));
                            break;
                        case SNManager.LoginMethodType.GAME_CENTER:
                            yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_GameCenter(true));
                            break;
                    }

                    // Ends the loop only when the chosen login actually set an account.
                    if (string.IsNullOrEmpty(SaveContext.SNAccount) == false)
                    {
                        confirm_ok = true;
                    }
                }
                // いいえ
                else
                {
                    // もう一度確認.
                    handle = UiManager.CreateDialog(m_snsLoginSkipConfirmationDialog, in_panel, true);
                    yield return StartCoroutine(handle.WaitForResponse());
                    // Yes on the skip dialog ends the loop; No returns to the login question.
                    if (handle.Result == UiDialogHandle.eResult.Yes)
                    {
                        confirm_ok = true;
                    }
                }
            }
        }

        #endregion
    }
}
