using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Framework;

namespace Telrorex {
    public class SNSPostManager : Framework.SingletonBase<SNSPostManager> {

        private bool m_get_dia = false;
        private System.Action m_onBeforeCapture = null;
        private System.Action m_onAfterCapture = null;


        /// <summary>
        /// ダイヤ付き投稿をしたか否か
        /// </summary>
        public static bool isGetDia { get { return SNSPostManager.Instance.m_get_dia; } }

        public static System.Action onBeforeCapture {
            get { return SNSPostManager.Instance.m_onBeforeCapture; }
            set { SNSPostManager.Instance.m_onBeforeCapture = value; }
        }

        public static System.Action onAfterCapture {
            get { return SNSPostManager.Instance.m_onAfterCapture; }
            set { SNSPostManager.Instance.m_onAfterCapture = value; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void OnSingletonAwake()
        {

        }

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// Update is called once per frame
        /// </summary>
        void Update()
        {

        }

        /// <summary>
        /// 破棄する場合
        /// </summary>
        protected override void OnSingletonDestroy()
        {

        }

        /// <summary>
        /// SNS投稿(共通、UIボタンから投げる?)
        /// </summary>
        /// <returns>The post.</returns>
        public IEnumerator Post(string in_dialog_title, string in_dialog_message, string in_dialog_post)
        {
            yield return StartCoroutine(co_post(in_dialog_title, in_dialog_message, in_dialog_post));
        }

        /// <summary>
        /// ルーム募集のSNS投稿処理
        /// </summary>
        /// <param name="in_chance_dia">ダイヤ付きならtrue.</param>
        public IEnumerator PostRoom(bool in_chance_dia)
        {
            string in_dialog_title = "DIALOG_SHARE_ROOM_TITLE";
            string in_dialog_message = "DIALOG_SHARE_ROOM_MESSAGE";
            string in_dialog_post = "DIALOG_SHARE_ROOM_POST_MSG";

            yield return StartCoroutine(co_post(in_dialog_title, in_dialog_message, in_dialog_post, true, in_chance_dia));
        }

        /// <summary>
        /// SNS投稿
        /// </summary>
        private IEnumerator co_post(string in_dialog_title, string in_dialog_message, string in_dialog_post, bool is_room_post = false, bool in_chance_dia = false)
        {
            m_get_dia = false;

            if (m_onBeforeCapture != null)
            {
                m_onBeforeCapture();
            }

            yield return StartCoroutine(CaptureScreenUtil.TakeScreenshot());

            if (m_onAfterCapture != null)
            {
                m_onAfterCapture();
            }

            // 保存できているかチェック
            if (!CaptureScreenUtil.saveSucceeded)
            {
                var hdl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_CANT_CAPTURE", UiManager.ePanel.Middle);
                yield return StartCoroutine(hdl.WaitForResponse());
                yield break;
            }

            // 投稿ダイアログを開く

            UiDialogHandle hndl = null;
            if (is_room_post)
            {
                hndl = UiDialogFactory.OpenShareRoom(in_dialog_title, in_dialog_message, in_chance_dia);
            }
            else
            {
                hndl = UiDialogFactory.OpenShare(in_dialog_title, in_dialog_message);
            }
            yield return StartCoroutine(hndl.WaitForResponse());

            string id_str = string.Empty;

            if (id_str != string.Empty)
            {
                id_str = string.Format(LocalizationManager.Get("DIALOG_SHARE_ID_STR"), id_str);
            }

            string msg = string.Format(LocalizationManager.Get(in_dialog_post), TelrorexComm.networkData.userData.name, id_str);

            string url = LocalizationManager.Get("DIALOG_SHARE_URL");
            msg += "\n" + url;

            bool posted = false;
            bool is_twitter = false;
            bool is_facebook = false;

#if UNITY_EDITOR

#else
            // Twitter画像
            if (hndl.Result == UiDialogHandle.eResult.Yes)
            {
                if (!SocialUtil.twitterInstalled)
                {
                    hndl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_NOT_INSTALLED_TWITTER", UiManager.ePanel.Middle);
                    yield return StartCoroutine(hndl.WaitForResponse());
                    yield break;
                }

                yield return StartCoroutine(CaptureScreenUtil.PostTwitter(msg, string.Empty));
                posted = true;
                is_twitter = true;
            }

            // LINE画像
            if (hndl.Result == UiDialogHandle.eResult.No)
            {
                if (!SocialUtil.lineInstalled)
                {
                    hndl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_NOT_INSTALLED_LINE", UiManager.ePanel.Middle);
                    yield return StartCoroutine(hndl.WaitForResponse());
                    yield break;
                }

                yield return StartCoroutine(CaptureScreenUtil.PostLine(msg));
                posted = true;
            }

            // facebook画像
            if (hndl.Result == UiDialogHandle.eResult.Confirmation)
            {
                if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK)
                {
                    byte[] image_byte = CaptureScreenUtil.GetImageBytes();
                    if (image_byte != null)
                    {
                        yield return StartCoroutine(SNManager.Instance.Coroutine_Share_Image_Facebook(true, image_byte, string.Empty, string.Empty, msg));
                    }
                    is_facebook = true;
                    posted = true;
                }
            }
#endif
            CaptureScreenUtil.Clear();


            // 投稿完了ダイヤログ、エラーダイヤログ
            if (posted == true)
            {
                if(in_chance_dia)
                {
                    if (!is_twitter || CaptureScreenUtil.shareActionSucceeded)
                    {
                        yield return StartCoroutine(co_get_dia());
                    }
                }

                if (is_twitter)
                {
                    if (CaptureScreenUtil.shareActionSucceeded)
                    {
                        if (m_get_dia)
                        {
                            hndl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_POSTED_GET_DIA", UiManager.ePanel.Middle);
                        }
                        else
                        {
                            hndl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_POSTED", UiManager.ePanel.Middle);
                        }
                    }
                    else
                    {
                        hndl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_FAILED", UiManager.ePanel.Middle);
                    }
                    yield return StartCoroutine(hndl.WaitForResponse());
                } 
                else
                if (is_facebook)
                {
                    string mesTitle = "DIALOG_INFORMATION";
                    string mesShared = "DIALOG_GACHA_SHARE_FACEBOOK";
                    string result = SNManager.Instance.GetPostPhotoResult();
                    if (result == null || result == string.Empty)
                    {
                        hndl = UiDialogFactory.OpenConfirmation(mesTitle, "DIALOG_SHARE_FAILED", UiManager.ePanel.Middle);
                    }
                    else
                    {
                        hndl = UiDialogFactory.OpenConfirmation(mesTitle, mesShared, UiManager.ePanel.Middle);
                    }
                    yield return StartCoroutine(hndl.WaitForResponse());
                }
                else
                {
                    hndl = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_SHARE_END_LINE", UiManager.ePanel.Middle);
                    yield return StartCoroutine(hndl.WaitForResponse());
                }
            }
        }

        /// <summary>
        /// 投稿に対する報酬として、ダイヤを受け取る
        /// </summary>
        private IEnumerator co_get_dia()
        {
            var comm = gameObject.AddComponent<SimServerComm>();
            var req = Telrorex.Network.GameUserRoomPostSNSRequest.Create();

            comm.RequestComm(req, (bool success, ServerWebResponse response) => {
                if (success)
                {
                    Telrorex.Network.GameUserRoomPostSNSResponse res = response as Telrorex.Network.GameUserRoomPostSNSResponse;
                    if (res != null)
                    {
                        m_get_dia = (res.is_reword_get == 1);
                    }
                }
            });

            while (comm.isCommunicating)
            {
                yield return null;
            }
            Component.Destroy(comm);
        }
    }
}
