/*
 * Queues web requests for one server type and handles them one at a time through a per-frame state
 * machine. Update takes a request from the queue, hands it to the ServerWebAccessControl and waits
 * for it to finish. It then gets the parsed response through ServerWebRequestFacade and queues it
 * for GetResponseData. Failed responses are sorted into fatal, retry or plain errors, and each
 * kind opens a NetworkExceptionDialog with its own close actions. Those actions, together with the
 * request's delegates and the public events, decide whether the manager returns to Idle, resends,
 * or drops the pending queue. Init registers the instance for its server type and must run before
 * Update, which uses the controller and Config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework.Extension;

//---------------------------
//サーバーアクセスを管理するシングルトンクラス
//---------------------------
namespace Framework
{
    public class ServerWebAccessManager : MonoBehaviour
    {
        public class ConfigParam
        {
            public bool verbose;
        };

        private const string LOG_LABEL = "ServerWebAccessManager";
        /// <summary>
        /// Per-request error hook. Returning true means the hook handled the error, so the manager
        /// shows no dialog.
        /// </summary>
        public delegate bool ErrorMessageHandler(ServerWebResponse response);

        public enum Phase
        {
            Idle,
            Request,
            Connecting,
            Processing,
            Error,
            WaitRetry,
        }

        /// <summary>
        /// When true, failed responses skip all classification and take the success path. A
        /// response's own disableError does the same for that response alone.
        /// </summary>
        private bool disableError = false;
        public bool DisableError
        {
            get { return disableError; }
            set { disableError = value; }
        }
        
        private Phase m_Phase;

        private Queue<ServerWebRequest> m_WebRequestQueue;

        private ServerWebRequest m_CurrentWebRequest;

        /// <summary>
        /// Handle from ServerWebRequestFacade.StartResponse, used to poll GetResponse and released
        /// with EndResponse.
        /// </summary>
        private int m_FacadeHandle;

        private ServerResponseDelegate m_RespDlgt;
        private ServerResponseDelegate m_RespErrDlgt;
        private ErrorMessageHandler m_ErrMsgHandler;
        private ErrorMessageHandler m_ErrMsgHandlerFatal;


        /// <summary>
        /// Responses in arrival order, success or failure, until callers take them with
        /// GetResponseData. The fatal close path clears it.
        /// </summary>
        Queue<ServerWebResponse> m_WebResponseQueue;
        ServerWebResponse m_LastWebResponse;

        /// <summary>
        /// Number of frames spent in Processing for the current response; reset each time
        /// processing starts.
        /// </summary>
        int m_ResponseWaitCount;      //レスポンス取得の間隔サイクル数（プログレスバー表示用
        bool m_ErrorFlg;
        System.Exception m_Exception;

        /// <summary>
        /// Set while sorting a failed response and read in the same frame to choose fatal, retry or
        /// plain error handling. Error clears the fatal, data-update and maintenance flags;
        /// WaitRetry clears the retry and error flags.
        /// </summary>
        bool m_FatalErrorFlg;
        bool m_RetryFlg;
        bool m_DataUpdateFlg;
        bool m_MaintenanceFlg;
        bool m_closureFlg;

        public event Action FatalErrorCloseDelegate = null;
        public event Action FatalErrorOpenDelegate = null;
        public event Action GiveUpRetryDelegate = null;
        public event Action CloseAppDelegate = null;

        /// <summary>
        /// True when a dialog's close action has taken over the error callback and cleanup, so the
        /// Error phase does not run them again. Reset in Error.
        /// </summary>
        bool m_ErrorDelegateHandledbyDialog;

        //=================[ ルーチン ]================================================

        ServerWebAccessControl	mController;

        public SERVER_TYPE ServerType { get; set; }
        public ConfigParam Config { get; set; }

        public int RequestQueueNum { get { return m_WebRequestQueue.Count; } }
        /// <summary>
        /// True while a request is being sent, processed or retried, or while any request is still
        /// queued.
        /// </summary>
        public bool IsConnecting { get { return m_Phase != Phase.Idle || m_WebRequestQueue.Count > 0; } }
        public Phase phase { get { return m_Phase; } }

        public Exception Exception { get { return m_Exception;  } }
        public bool FatalError { get { return m_FatalErrorFlg; } }

        public string currentRequest
        {
            get
            {
                if (m_CurrentWebRequest != null) {
                    return m_CurrentWebRequest.stURL;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Optional observer called with every response, success or failure, before any error
        /// handling.
        /// </summary>
        public Action<ServerWebResponse> ResponseDelegate { get; set; }

        void Awake()
        {
            m_WebRequestQueue = new Queue<ServerWebRequest>();
            m_WebResponseQueue = new Queue<ServerWebResponse>();
        }

        void Start()
        {
            m_Phase = Phase.Idle;
        }

        void Update()
        {
            switch (m_Phase)
            {
                case Phase.Idle:
                    // Starts the next request only when none is current, so requests run strictly
                    // one after another.
                    if (m_WebRequestQueue.Count > 0 && m_CurrentWebRequest == null)
                    {
                        m_Phase = Phase.Request;
                        m_CurrentWebRequest = m_WebRequestQueue.Dequeue();
                        // Adds the current tick count as a form field so that each send carries a
                        // distinct value. Retries return to Request directly and do not add it
                        // again.
                        m_CurrentWebRequest.oWWWForm.AddField("_tm_", DateTime.Now.Ticks.ToString());
                        // Falls through in the same frame so that a free controller accepts the
                        // request without a frame's delay.
                        goto case Phase.Request;
                    }
                    break;

                case Phase.Request:
                    ///-------------------- Send Request To ControllerThread --------------------
                    if (mController.Receive(m_CurrentWebRequest))
                    {
                        m_Phase = Phase.Connecting;
                        goto case Phase.Connecting;
                    }
                    break;

                case Phase.Connecting:
                    ServerWebRequest.Phase serverWebRequestPhase = m_CurrentWebRequest.phase;

                    if (serverWebRequestPhase == ServerWebRequest.Phase.Complete ||
                        serverWebRequestPhase == ServerWebRequest.Phase.Error)
                    {
                        m_Phase = Phase.Processing;
                        // Once the request has completed or failed, the facade starts building a
                        // response from it, and Processing polls for that.
                        m_FacadeHandle = ServerWebRequestFacade.StartResponse(m_CurrentWebRequest);
                        m_LastWebResponse = null;
                        m_ResponseWaitCount = 0;
                    }
                    break;

                case Phase.Processing:
                    m_ResponseWaitCount++;
                    m_LastWebResponse = ServerWebRequestFacade.GetResponse(m_FacadeHandle);
                    if(m_LastWebResponse != null)
                    {
                        // The handle is released once the response is in hand; GetResponse is not
                        // called with it again.
                        ServerWebRequestFacade.EndResponse(m_FacadeHandle);
                        var webresponse = m_LastWebResponse;

                        // Queued before any classification, so callers can read the response even
                        // when it failed.
                        m_WebResponseQueue.Enqueue(webresponse);

                        if (this.Config.verbose) {
                            string s = "Call class name : " + m_CurrentWebRequest.m_RequestType + " / res_code:" + webresponse.res_code;
                            if (webresponse.exception != null) {
                                s += " / Error:" + webresponse.exception.Message;
                            }
                        }

                        bool isMasterDataUpdate = false;
                        bool isAssetDataUpdate = false;
                        // Errors are sorted only for failed responses where neither the manager
                        // nor the response turns error handling off. Otherwise control goes
                        // straight to the success branch.
                        if (!webresponse.IsSuccess () && !disableError && !webresponse.disableError) {

                            // 失敗したら、通信エラー処理.
                            m_Exception = webresponse.exception;

							//-7: サーバーデータアップデート
							if (webresponse.res_code == -7) {
								// The specific codes -7, -8, -9 and -4 are tested before the
								// catch-all "<= -2" branch. Each gets its own flag as well as
								// being fatal.
								m_DataUpdateFlg = true;
                                m_FatalErrorFlg = true;
                            }
                            // -8: マスターURLの確認処理
                            else if (webresponse.res_code == -8) {
                                isMasterDataUpdate = true;
                                m_FatalErrorFlg = true;
                            }
                            // -9: アセットURLの確認処理
                            else if (webresponse.res_code == -9) {
                                isAssetDataUpdate = true;
                                m_FatalErrorFlg = true;
                            }
							// -4: メンテナンス
							else if (webresponse.res_code == -4) {
								m_MaintenanceFlg = true;
								m_FatalErrorFlg = true;
							}
							// -2以下：致命的な通信エラー
							else if (webresponse.res_code <= -2) {
								m_FatalErrorFlg = true;
							}
							else if (webresponse.res_code == 106) {
								m_FatalErrorFlg = true;
							}
                            else if (m_Exception is System.TimeoutException) {
                                m_RetryFlg = true;
                            } else if (m_Exception is System.Net.Sockets.SocketException) {
                                System.Net.Sockets.SocketException socketException = (m_Exception as System.Net.Sockets.SocketException);
                                switch (socketException.ErrorCode) {
                                    case 10051: // TCP/IPが手段
                                        // TCP/IP停止していたりしてアクセス失敗
                                        m_RetryFlg = true;
                                        break;

                                    case 10060: // 接続時間切れ
                                        // 電波悪くて失敗
                                        m_RetryFlg = true;
                                        break;

                                    case 11001: // ホストが見つからない
                                        // なぜだかホストが見つからずにエラー
                                        m_RetryFlg = true;
                                        break;

                                    default:
                                        // その他の失敗
                                        m_RetryFlg = true;
                                        break;
                                }
                            }
							// -1: リファレンスエラー
							else if (webresponse.res_code == -1) {
								// 2016/11/30を過ぎた場合は通信できないのでアプリ起動できなくする。
								DateTime endDateTime = new DateTime(2016, 11, 30);
								// CompareTo is negative when the current time is later than the
								// fixed end date.
								int retDate = endDateTime.CompareTo(DateTime.Now);
								if (retDate < 0) {
									m_closureFlg = true;
								}
								m_RetryFlg = true;
							}

							// Set for every failure that reaches here, including codes that match
							// no branch above, such as 400. Those take the plain error path.
							m_ErrorFlg = true;
                        }

                        // The wait the server sends back sets the delay before the next send; a
                        // negative value keeps the delay but resets its count. This always targets
                        // the SIM controller, whatever this manager's ServerType is.
                        ServerWebAccessControl.Instance(SERVER_TYPE.SIM).SetAccessWaitTime(webresponse.client_wait);

                        // The delegates are copied because m_CurrentWebRequest is cleared before
                        // the Error phase, which still needs the error delegate.
                        m_RespDlgt = m_CurrentWebRequest.m_respDlgt;
                        m_RespErrDlgt = m_CurrentWebRequest.m_respErrDlgt;
                        m_ErrMsgHandler = m_CurrentWebRequest.m_errmsgHandler;
                        m_ErrMsgHandlerFatal = m_CurrentWebRequest.m_errmsgHandlerFatal;

                        // レスポンスデリゲートを持つUserExtendOperationとかがあれば渡す
                        if (ResponseDelegate != null) {
                            ResponseDelegate(webresponse);
                        }

                        // WebAccess内部でのエラー処理 //
                        if (m_FatalErrorFlg) {
                            // 致命的
                            if (m_ErrMsgHandlerFatal != null && m_ErrMsgHandlerFatal(webresponse)) {
                                // ハンドラ内で終了以外の処理を行うとき
                            } else {
                                ServerResponseDelegate reqestRespErrDlgt = m_CurrentWebRequest.m_respErrDlgt;
                                // Closing the dialog calls the request's error delegate, clears
                                // the response queue, and then calls FatalErrorCloseDelegate if it
                                // has subscribers. The value is copied so later requests cannot
                                // change it.
                                Action closeDelegate = new Action(() => { if (reqestRespErrDlgt != null) { reqestRespErrDlgt(this.ServerType); } m_WebResponseQueue.Clear(); }) + FatalErrorCloseDelegate;
                                m_ErrorDelegateHandledbyDialog = true;
                                NetworkExceptionDialog.CALLER_ID callerID = NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL;

								// 1.Data update error
								if (m_DataUpdateFlg) {
                                    closeDelegate += () => ExternalBrowser.LaunchAppDownloadPage();
                                    callerID = NetworkExceptionDialog.CALLER_ID.WEBACCESS_DATAUPDATE;
                                }
								// 2.Maintenance error
								else if (m_MaintenanceFlg) {
									callerID = NetworkExceptionDialog.CALLER_ID.WEBACCESS_MAINTENANCE;
								}
								// 3.非推奨URLに対してアクセス
								else if (isMasterDataUpdate) {
                                    callerID = NetworkExceptionDialog.CALLER_ID.WEBACCESS_MASTERDATAUPDATE;
                                } else if (isAssetDataUpdate) {
                                    callerID = NetworkExceptionDialog.CALLER_ID.WEBACCESS_ASSETDATAUPDATE;
                                }

                                if (FatalErrorOpenDelegate != null) {
                                    FatalErrorOpenDelegate();
                                }
                                NetworkExceptionDialog.Request(callerID, m_Exception, closeDelegate);
                            }
                            // Error is handled on the next frame, whatever happens with the
                            // dialog.
                            m_Phase = Phase.Error;
						} else if (m_RetryFlg) {
							// リトライは後で行うので、表示を切っておく
							bool hidedIndicator = SystemFunction.ShowIndicatorForce(false);
							NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_RETRY, m_Exception, ()=> {
								if (hidedIndicator) {
									SystemFunction.ShowIndicatorForce(true);
									hidedIndicator = false;
								}
                                // service::Request⇒ネットワーク例外⇒CloseServiceRequest⇒(service)::Updateが再度走る可能性→StatefulServiceでPhase.Errorで抜ける → Service::Request → WebClientManager::Requestの二重通信になる可能性
                                // 上の判定を入れてログを取ったところ、見たところ問題がなさそうなので、二重通信の可能性を減らすために判定を入れる
								if (m_Phase != Phase.Error && m_Phase != Phase.Request) {
									if (this.GiveUpRetryDelegate != null) {
										this.GiveUpRetryDelegate();
									}
									m_Phase = Phase.Error;
								}
							}, ()=> {
                                // Once the closure flag is set, this callback closes the app
                                // instead of retrying.
                                if (m_closureFlg) {
                                    if (this.CloseAppDelegate != null) {
                                        this.CloseAppDelegate();
                                    }
                                } else {
                                    // リトライするので、非表示を戻しておく
                                    if (hidedIndicator) {
                                        SystemFunction.ShowIndicatorForce(true);
                                        hidedIndicator = false;
                                    }

                                    // リトライ時は成否に関わらずResponseを取り出しておく
                                    GetResponseData();
                                    m_CurrentWebRequest.ResetForRetry();
                                    // Goes back to Request rather than Idle, so the same request
                                    // is sent again ahead of anything still in the queue.
                                    m_Phase = Phase.Request;
                                }
                            }, null, ()=> {
								if (hidedIndicator) {
									SystemFunction.ShowIndicatorForce(true);
									hidedIndicator = false;
								}
								if (this.GiveUpRetryDelegate != null) {
									this.GiveUpRetryDelegate();
								}
								m_Phase = Phase.Error;
							});
                            // The manager stays in WaitRetry until one of the dialog callbacks
                            // changes the phase.
                            m_Phase = Phase.WaitRetry;
                        } else if (m_ErrorFlg) {
                            // 通信レベルのエラー処理
                            if (m_ErrMsgHandler != null && m_ErrMsgHandler(webresponse)) {
                                // ハンドラ内で終了以外の処理を行うとき
                            } else {
                                ServerResponseDelegate reqestRespErrDlgt = m_CurrentWebRequest.m_respErrDlgt;
                                NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, m_Exception, ()=> { if (reqestRespErrDlgt != null) { reqestRespErrDlgt(this.ServerType); } }, null,
                                    webresponse.res_code == 400 ? "DIALOG_INFORMATION" : null);
                                m_ErrorDelegateHandledbyDialog = true;
                            }
                            m_Phase = Phase.Error;
                        } else {
                            // Exceptions thrown by the success delegate are swallowed, so a faulty
                            // callback cannot stop the queue.
                            try {
                                if (m_RespDlgt != null) {
                                    m_RespDlgt(this.ServerType);
                                }
                            } catch (Exception) {

                            }

                            // Clearing the current request lets Idle take the next one on the
                            // following frame.
                            m_Phase = Phase.Idle;
                            m_CurrentWebRequest = null;
                        }
                    }
                    break;

                case Phase.Error:
                    try {
                        // The error delegate is skipped when a dialog's close action already calls
                        // it, so it never runs twice.
                        if (m_RespErrDlgt != null && !m_ErrorDelegateHandledbyDialog) {
                            m_RespErrDlgt(this.ServerType);
                        }
                    } catch (Exception) {

                    }
                    m_ErrorFlg = false;
					// After a fatal error, every queued request is dropped. Fatal close handling
					// runs here only when no dialog took care of it.
					if (m_FatalErrorFlg || m_DataUpdateFlg || m_MaintenanceFlg) {
                        m_FatalErrorFlg = false;
                        m_DataUpdateFlg = false;
						m_MaintenanceFlg = false;
						if (!m_ErrorDelegateHandledbyDialog) {
                            if (this.FatalErrorCloseDelegate != null) {
                                this.FatalErrorCloseDelegate();
                            }
                            m_WebResponseQueue.Clear();
                        }
                        m_WebRequestQueue.Clear();
					}

                    m_ErrorDelegateHandledbyDialog = false;
                    m_CurrentWebRequest = null;
                    m_Phase = Phase.Idle;
                    break;
                // Clears the flags every frame while waiting, so the next response is sorted from
                // a clean state.
                case Phase.WaitRetry:
                    m_RetryFlg = false;
                    m_ErrorFlg = false;
                    break;
            }
        }

        void OnDestroy()
        {
            m_WebRequestQueue.Clear();
            m_WebResponseQueue.Clear();

            // Removes the registry entry only if it points to this instance, so a destroyed
            // duplicate leaves the live manager registered.
            if (instanceDic.ContainsKey(this.ServerType) && instanceDic[this.ServerType] == this) {
                instanceDic.Remove(ServerType);
            }
        }

        // シングルトンインスタンスをサーバタイプ別に持つ辞書
        private static Dictionary<SERVER_TYPE, ServerWebAccessManager> instanceDic = new Dictionary<SERVER_TYPE, ServerWebAccessManager>();

        /// <summary>
        /// シングルトン取得用のメソッド
        /// </summary>
        /// <param name="serverType">取得するインスタンスのサーバタイプ</param>
        public static ServerWebAccessManager Instance(SERVER_TYPE serverType)
        {
            // Returns null when no manager has been registered for this server type.
            if(!instanceDic.ContainsKey(serverType))
            {
                return null;
            }

            return instanceDic[serverType];
        }

        public ServerWebAccessManager Init(SERVER_TYPE serverType, ServerWebAccessControl controller, ConfigParam config)
        {
            this.ServerType = serverType;
            this.Config = config;

            mController = controller;

            // A duplicate for the same server type destroys its GameObject and returns null. The
            // controller and config have already been assigned to it.
            if (instanceDic.ContainsKey(serverType) && instanceDic[serverType] != null) {
                this.gameObject.CallDestroy();
                return null;
            }

            instanceDic[serverType] = this;

            // Keeps the manager and its queues alive across scene loads.
            DontDestroyOnLoad(gameObject);

            return this;
        }

        /// <summary>
        /// WebServerへRequestを送信する.
        /// </summary>
        /// <param name="oServerWebRequest">Web Request 構造体</param>
        public void Request(ServerWebRequest oServerWebRequest)
        {
            // Only adds the request to the queue; Update sends queued requests in order, one at a
            // time.
            m_WebRequestQueue.Enqueue(oServerWebRequest);
        }

        /// <summary>
        /// WebServerからのResponseを取り出す.
        /// </summary>
        public ServerWebResponse GetResponseData()
        {
            // Returns null when no response is waiting.
            if (m_WebResponseQueue.Count > 0) {
                return m_WebResponseQueue.Dequeue();
            }
            return null;
        }

        /// <summary>
        /// WebServerへのRequestを中止する
        /// </summary>
        /// <param name="oServerWebRequest">Web Request 構造体</param>
        public void Abort(ServerWebRequest oServerWebRequest)
        {
            // Aborting the current request cancels it in the controller and goes back to Idle,
            // without calling any of its delegates.
            if (m_CurrentWebRequest == oServerWebRequest) {
                mController.Abort(m_CurrentWebRequest);
                m_CurrentWebRequest = null;
                m_Phase = Phase.Idle;
            } else if (m_WebRequestQueue.Contains(oServerWebRequest)) {
                // The queue is rebuilt without the aborted request, keeping everything else in
                // order; every entry that refers to that same request is removed.
                Queue<ServerWebRequest> newQueue = new Queue<ServerWebRequest>();
                foreach (ServerWebRequest e in m_WebRequestQueue) {
                    if (e != oServerWebRequest) {
                        newQueue.Enqueue(e);
                    }
                }
                m_WebRequestQueue = newQueue;
            }
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless the DEBUG_LOG_OUT symbol is
        /// defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_LOG_OUT")]
        public void DebugPrintState()
        {
        }
    }
}
