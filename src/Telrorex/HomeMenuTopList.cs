/*
 * Home menu window that lists one cell per menu entry and carries out the action of the cell that
 * is clicked. During onStartPreparing it writes the build version label, creates the cells, starts
 * the fade-in and marks itself prepared. Clicks come back through callbackOnMenuButtonClicked,
 * which opens overlay windows through HomeManager, opens web views, or starts coroutines for login
 * and name change. The login cell is kept in loginCell so its label and badge can be refreshed
 * after a sign-in or sign-out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;
using OnePF;

namespace Telrorex
{
    public class HomeMenuTopList : UiWindow
    {
        /// <summary>
        /// The numeric values set the list order, because cells are created in the order
        /// Enum.GetValues returns them, which is ascending by value: Config comes first and
        /// TermsOfService last.
        /// </summary>
        public enum eMenuButton
        {
            Config = 0,
            HowToPlay = 1,
            Help = 2,
            Share = 3,
            Event = 4,
            Info = 5,
            NameChange = 6,
            Login = 7,
            PurchaseInfo = 8,
            Credit = 9,
            Language = 10,
            Privacy = 11,
            TermsOfService = 12,
        }

        //////////////////////////////////////////////////////
        // Prefab

        [Header("- Prefabs")]
        [SerializeField]
        private GameObject _menuCellPrefab;
        [SerializeField]
        private GameObject _settingPrefab;
        [SerializeField]
        private GameObject _takeOverPrefab;
        [SerializeField]
        private GameObject _purchaseInfoPrefab;
        [SerializeField]
        private GameObject _nameChangePrefab;
        [SerializeField]
        private GameObject _nameChangeOKPrefab;
        [SerializeField]
        private GameObject _languageChangePrefab;
        [SerializeField]
        private GameObject _kiyakuPrefab;

        //////////////////////////////////////////////////////
        // MenuObject
        [Header("- Components")]
        [SerializeField]
        private UIGrid    _grid;
        [SerializeField]
        private UIScrollView _scrollView;
        [SerializeField]
        private UILabel  _version;

        /// <summary>
        /// Set only while the cells are being built; stays null until then, and UpdateLoginCellName
        /// does nothing while it is null.
        /// </summary>
        HomeMenuTopCell loginCell;

        //////////////////////////////////////////////////////




        #region protected functions

        protected override void UiAwake()
        {
			base.UiAwake ();
        }





        protected override void onStartPreparing()
        {
            string[] versions = BuildTime.BUILD_VERSION.Split('.');
            string version = versions[0] + "." + versions[1] + "." + versions[2];
            _version.text = string.Format(Localization.Get("MENU_VERSION"), version);

            this.initialize_menu_list();

            // The coroutine runs up to its first yield right away, so if the window is already
            // Opened the fade starts before this method returns.
            StartCoroutine(fade_wait());

            // Set last, after the version label, list and fade have all been started.
            selfPrepared = true;
        }




        protected override void UiStart()
        {
            base.UiStart();

            // Replaces the home info text with the menu's INFO_MENU entry once the window starts.
            UiHomeInfoManager.Overwrite("INFO_MENU");
        }




        protected override void UiOnDestroy()
        {
            // HomeManager may already be gone during teardown, so clear its child busy state only
            // while it still exists.
            if (SingletonBase<HomeManager>.Instance != null)
                SingletonBase<HomeManager>.Instance.ClearChildBusy();
        }
        #endregion



        #region private functions
        private void initialize_menu_list()
        {
            GameObject takeOverGameObject = null;

            // ゲームメニュー一覧を生成 
            foreach (HomeMenuTopList.eMenuButton menu_button_type in (HomeMenuTopList.eMenuButton[])Enum.GetValues(typeof(HomeMenuTopList.eMenuButton)))
            {
                // One cell per enum value, created straight under the grid so Reposition can lay
                // them all out.
                GameObject new_game_object = SingletonBase<UiManager>.Instance.Instantiate(_menuCellPrefab, UiManager.TAG_DEFAULT, _grid.transform);
                HomeMenuTopCell cell = new_game_object.GetComponent<HomeMenuTopCell>();
                cell.SetCellInfo(menu_button_type);
                // Every cell shares one handler, which branches on the cell's MenuButtonType.
                cell.onMenuCellClicked += callbackOnMenuButtonClicked;

                if( menu_button_type == HomeMenuTopList.eMenuButton.Login ){
                    loginCell = cell;
                }
            }

            // Runs after the loop so loginCell is set before the label and badge are chosen.
            UpdateLoginCellName();

            // メニュー一覧を整列させ、表示させる
            _grid.repositionNow = true;
            _grid.Reposition();

            _scrollView.ResetPosition();

            // TakeOverアクティブ状態を切り替える
            if( takeOverGameObject != null ){
                takeOverGameObject.SetActive( TelrorexComm.networkData.isTakeoverButtonActive );
            }
        }

        public void UpdateLoginCellName()
        {
            if (loginCell == null)
            {
                return;
            }

            // Updates the home login badge first, then this cell's own badge and label.
            TelrorexHome.UpdateLoginBadge();
            string snAccount = SaveContext.SNAccount;
            // A non-empty SN account counts as signed in: the badge is hidden and the cell offers
            // logout; otherwise the badge is shown and it offers login.
            if (!string.IsNullOrEmpty(snAccount))
            {
                loginCell.SetNotice(false);
                loginCell.SetName(LocalizationManager.Get("TITLE_BTN_LOGOUT"));
            }
            else
            {
                loginCell.SetNotice(true);
                loginCell.SetName(LocalizationManager.Get("TITLE_BTN_LOGIN"));
            }
        }

        private IEnumerator routine_login()
        {
            string snData = SaveContext.SNAccount;
            // The same saved account decides the branch: signed in means sign out, otherwise run
            // the login flow.
            if (!string.IsNullOrEmpty(snData))
            {// ログアウトする！
                yield return StartCoroutine(SingletonBase<SNManager>.Instance.Coroutine_RemoveSnID(true));
                UpdateLoginCellName();
            }
            else
            {// ログイン
                UiDialogHandle handle = UiManager.CreateDialog(UiDialogFactory.getPrefab("DialogChooseLogin"), UiManager.ePanel.Front, false, UiManager.TAG_RESIDENT, null);
                DialogChooseLogin dialog = handle.Instance.GetComponent<DialogChooseLogin>();
                dialog.title = "Login";
                // Polls once per frame until the player has chosen a login method in the dialog.
                while (dialog.IsDone == false)
                    yield return null;
                dialog.Close();


                // Links the account for the chosen method; if LoginMethod is none of these three,
                // no linking runs and only the refreshes below happen.
                if (SingletonBase<SNManager>.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK)
                    yield return StartCoroutine(SingletonBase<SNManager>.Instance.Coroutine_SetSnID_Facebook(true));
                else if (SingletonBase<SNManager>.Instance.LoginMethod == SNManager.LoginMethodType.GOOGLE_PLAY)
                    yield return StartCoroutine(SingletonBase<SNManager>.Instance.Coroutine_SetSnID_GooglePlay(true));
                else if (SingletonBase<SNManager>.Instance.LoginMethod == SNManager.LoginMethodType.GAME_CENTER)
                    yield return StartCoroutine(SingletonBase<SNManager>.Instance.Coroutine_SetSnID_GameCenter(true));

                UpdateLoginCellName();
                // 課金処理側にアカウントのメールアドレスをセット
                OpenIAB.setEmail(SingletonBase<SNManager>.Instance.GetEmail());
            }
            // Runs after both branches, so home parameters are refreshed after a sign-in and after
            // a sign-out.
            TelrorexHome.ReflectParametersAtHome();
        }

        // Menu Buttonイベント処理
        private void callbackOnMenuButtonClicked(HomeMenuTopCell menuCell)
        {
            eMenuButton type = menuCell.MenuButtonType;

            // Config, PurchaseInfo and Language open overlay windows through HomeManager; Login
            // and NameChange start coroutines; Event, Info and Credit open web views titled with
            // the cell's label.
            switch (type)
            {
                case eMenuButton.Config:
                    // コンフィングウィンドウを開く
                    HomeManager.PushUiReq(_settingPrefab, Home.ePushUiAction.Overlay);
                    break;
                case eMenuButton.Login:
                    StartCoroutine(routine_login());
                    break;
                case eMenuButton.PurchaseInfo:
                    // 購入情報
                    HomeManager.PushUiReq(_purchaseInfoPrefab, Home.ePushUiAction.Overlay);
                    break;
                case eMenuButton.NameChange:
                    StartCoroutine(co_nameChangeProcess());
                    break;
                case eMenuButton.Help:
                    // ヘルプ
                    gogame.GoWrap.INSTANCE.showMenu();
                    break;
                case eMenuButton.Event:
                    UiWindowFactory.OpenWebView(menuCell.Name, TelrorexComm.networkData.GetURL(NetworkData.eURL.Event), null, false, null, true);
                    break;
                case eMenuButton.Info:
                    UiWindowFactory.OpenWebView(menuCell.Name, TelrorexComm.networkData.GetURL(NetworkData.eURL.Information), null, false, null, true);
                    break;
                case eMenuButton.Credit:
                    UiWindowFactory.OpenWebView(menuCell.Name, TelrorexComm.networkData.GetURL(NetworkData.eURL.Credit), "INFO_WINDOW_CLOSE_1", false, null, true);
                    break;
                case eMenuButton.Share:
                    // シェア処理
                    StartCoroutine(SingletonBase<SNManager>.Instance.Coroutine_ShareLink(true));
                    break;
                case eMenuButton.HowToPlay:
                    // 遊び方
                    PuzzleTutorialManager.ChangePuzzleTutorial( PuzzleTutorialManager.eStartType.MenuButton );
                    break;
                case eMenuButton.Language:
                    HomeManager.PushUiReq(_languageChangePrefab, Home.ePushUiAction.Overlay);
                    break;
                case eMenuButton.Privacy:
                    // Privacy and Terms of Service differ from Event and Info by passing an empty
                    // title, the INFO_WINDOW_CLOSE_1 key and false as the last argument.
                    UiWindowFactory.OpenWebView(string.Empty, TelrorexComm.networkData.GetURL(NetworkData.eURL.Privacy), "INFO_WINDOW_CLOSE_1", false, null, false);
                    break;
                case eMenuButton.TermsOfService:
                    UiWindowFactory.OpenWebView(string.Empty, TelrorexComm.networkData.GetURL(NetworkData.eURL.TermsOfService), "INFO_WINDOW_CLOSE_1", false, null, false);
                    break;
            }
        }



        private IEnumerator co_nameChangeProcess()
        {
            bool ok = false;
            string reserve_name = string.Empty;

            // Repeats input and confirmation until the confirm window reports ok; a rejected
            // confirmation goes back to the input window.
            while(!ok)
            {
                HomeManager.PushUiReq(_nameChangePrefab, Home.ePushUiAction.Overlay);
                {
                    GameObject obj = null;
                    while (obj == null){
                        // The window is found by the name Unity gives an instantiated copy,
                        // "(Clone)" appended to the prefab name, and is polled once per frame
                        // until it exists.
                        obj = GameObject.Find("UIPlayerNameInput(Clone)");
                        yield return null;
                    }
                    UIPlayerNameInput name_input = obj.GetComponent<UIPlayerNameInput>();
                    while (!name_input.Prepared)
                        yield return null;

                    // Seeds the input with the last name entered, so after a rejection the player
                    // sees that name again rather than an empty field.
                    name_input.user_name = reserve_name;
                    name_input.isFirstPlay = false;

                    while (!name_input.confirmed)
                        yield return null;

                    reserve_name = name_input.user_name;
                    HomeManager.PopUiReq();
                    // Unity's overloaded == makes a destroyed object compare equal to null, so
                    // this waits until the popped window is really gone before the next window is
                    // pushed.
                    while (obj != null)
                        yield return null;
                }

                HomeManager.PushUiReq(_nameChangeOKPrefab, Home.ePushUiAction.Overlay);
                {
                    GameObject obj = null;
                    while (obj == null){
                        obj = GameObject.Find("UIPlayerNameOK(Clone)");
                        yield return null;
                    }
                    UIPlayerNameOK name_ok = obj.GetComponent<UIPlayerNameOK>();
                    while (!name_ok.Prepared)
                        yield return null;

                    // The confirm window shows the name just entered; its ok flag decides whether
                    // the outer loop ends.
                    name_ok.change_name = reserve_name;

                    while (!name_ok.finished)
                        yield return null;

                    ok = name_ok.ok;
                    HomeManager.PopUiReq();
                    while (obj != null)
                        yield return null;
                }

                if (ok)
                {
                    bool isRenameInParty = true;
                    // Waits for any loading indicator to finish before showing the completion
                    // dialog.
                    while (LoadingIndicator.IsPlaying == true)
                        yield return null;

                    UiDialogHandle handle = UiDialogFactory.OpenNameChangeComplete(reserve_name, isRenameInParty, UiManager.ePanel.Middle, false);
                    yield return StartCoroutine(handle.WaitForResponse());

                    // Refreshes the home status after the completion dialog is answered; the loop
                    // then ends because ok is true.
                    HomeStatus.ReflectParameters ();
                }
            }
        }





        private IEnumerator fade_wait()
        {
			// Panelを開いていなかったらここで一時停止 
            if (Opened == false)
            {
                // Waits one frame at most; the fade then starts whether or not the window has
                // opened by then.
                yield return null;
            }
            Fade.Start(Color.clear);
        }



        private IEnumerator co_startTakeOverProcess(){

            yield return null;
        }
        #endregion
    }
}
