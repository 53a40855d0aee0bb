/*
 * Runs one HTTP exchange at a time for a server type, using two phase machines. Receive puts a
 * request into a single slot. Each frame, Update waits out the access delay, starts the WebGet
 * coroutine and watches the HTTP phase that WebGet moves forward. WebGet sends a GET with the form
 * data as a query string for plain http, or a form POST for https, adding user agent, cookies and
 * Basic credentials, then polls until it finishes. Update then copies the body and headers, or the
 * exception, into the request and empties the slot. Init registers the instance for its server
 * type, and it must run before any request because WebGet reads Config.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using Framework.Extension;

namespace Framework
{
    /// <summary>
    /// Web サーバへのアクセスのハンドリングを行うクラス
    /// </summary>
    public class ServerWebAccessControl : MonoBehaviour
    {
        /// <summary>
        /// Per-instance settings passed to Init; WebGet reads stUserAgent from here for every
        /// request.
        /// </summary>
        public class ConfigParam
        {
            public bool encryptParam;
            public string stUserAgent;
        };

        private const string LOG_LABEL = "ServerWebAccessControl";

        //=================[ ↓ライブラリ ]=================================================
        public enum Phase
        {
            Listen,
            RequestWait,
            Request,
            Requested,
            Wait,
            Done,
            Error,
            MAX,
        }

        public int timeoutMsec = 15000;

        /// <summary>
        /// Outer state machine stepped once per frame by Update: Listen, RequestWait, Request,
        /// Requested, Wait, then Done or Error, and back to Listen.
        /// </summary>
        private Phase			ePhase;
        /// <summary>
        /// Inner state written by the WebGet coroutine: Busy once sent, Done after a response
        /// arrives, Complete only for status 200, Error on any exception. Update reads it to move
        /// ePhase forward.
        /// </summary>
        private HTTPPhase		eHTTPPhase;
        /// <summary>
        /// The single request slot. receive fills it, and it is cleared after Done or Error, or by
        /// abort. While it is non-null, further Receive calls are refused.
        /// </summary>
        private ServerWebRequest oWebRequest;
        /// <summary>
        /// Live HTTP request, held only while WebGet runs so abort can cancel it; every exit path
        /// of WebGet sets it back to null.
        /// </summary>
        private HTTP.Request oRequest = null;
        private Dictionary<string, string> oWebHeaderCollection = null;
        /// <summary>
        /// Cookies gathered from earlier responses and added to the shared cookie store before each
        /// send, so cookies persist from one request to the next.
        /// </summary>
        private CookieCollection oCookieCollection = null;
        private Exception		oException;
        /// <summary>
        /// Body of the last status-200 response, decoded as UTF-8 and copied into the request in
        /// the Done phase.
        /// </summary>
        private string			stReturn;
        private HttpStatusCode	oHttpStatusCode = HttpStatusCode.OK;
		private bool m_TimeoutFlg = false;

        public enum HTTPPhase
        {
            Listen,
            Busy,
            Done,
            Complete,
            Error,
            MAX,
        }

        /// <summary>
        /// Delay before each send, in seconds, compared against accumulated unscaled frame time in
        /// the RequestWait phase.
        /// </summary>
        protected float m_accessWaitTime = 0f;
        protected float m_accessWaitCount = 0f;
        private string	m_RequestCoroutineName = null;

        /// <summary>
        /// サーバアクセスのウェイトを設定します
        /// </summary>
        /// <param name="time">ウェイト値（負の値の場合はウェイトを変更しない）</param>
        public void SetAccessWaitTime(int time)
        {
            if (time >= 0) {
                // The value is divided by 30 to get seconds, so 60 gives a 2-second wait before
                // the next request is sent.
                m_accessWaitTime = time / 30f;
            }
            // Restarts the count even when time is negative and the delay itself is kept.
            m_accessWaitCount = 0f;
        }

        public SERVER_TYPE		ServerType { get; set; }
        public ConfigParam		Config { get; set; }

        public ServerWebRequest	CurrentRequest { get { return oWebRequest; } }

        /// <summary>
        /// タイムアウトしたかどうか(放置フリーズのため、途中から作った)
        /// </summary>
        private bool TimeoutFlg
        {
            get
            {
                return m_TimeoutFlg;
            }
            set
            {
                m_TimeoutFlg = value;
            }
        }

        void Awake()
        {
            // Uses the OS proxy settings as the default proxy for System.Net requests.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
        }

        void Start()
        {
            this.ePhase = Phase.Listen;
            this.eHTTPPhase = HTTPPhase.Listen;
        }

        void Update()
        {
            switch (ePhase)
            {
            case Phase.Listen:
                // Stays idle until receive fills the slot.
                if (oWebRequest == null) {
                    break;
                }

                ePhase = Phase.RequestWait;
                m_accessWaitCount = 0;
                break;
            case Phase.RequestWait:
                m_accessWaitCount += Time.unscaledDeltaTime;
                // Unscaled time keeps the delay running even when the game's timeScale is 0 or
                // changed.
                if (m_accessWaitCount >= m_accessWaitTime) {
                    // Clears state left over from the previous exchange so Wait does not see a
                    // stale exception.
                    oException = null;
					m_TimeoutFlg = false;
                    ePhase = Phase.Request;
                }
                break;

            case Phase.Request:
                m_RequestCoroutineName = "WebGet";
                // Starts the coroutine by its string name so that abort can stop it with
                // StopCoroutine using the same name.
                StartCoroutine(m_RequestCoroutineName, oWebRequest);
                ePhase = Phase.Requested;
                break;

            case Phase.Requested:
                // Waits until WebGet has either sent the request (Busy) or failed (Error).
                if (eHTTPPhase != HTTPPhase.Listen) {
                    ePhase = Phase.Wait;
                }
                break;

            case Phase.Wait:
                // An exception wins over any HTTP phase; WebGet stores one every time it sets
                // Error.
                if (oException != null) {
                    ePhase = Phase.Error;
                } else if (eHTTPPhase == HTTPPhase.Complete) {
                    ePhase = Phase.Done;
                }
                break;

            case Phase.Done:
                {
                    // Hands the results to the request object, including a fresh copy of the
                    // response headers, so the caller's data stays separate from this component's
                    // fields.
                    oWebRequest.isDone = true;
                    oWebRequest.Exception = null;
                    oWebRequest.stReturn = this.stReturn;
                    oWebRequest.dcResponseHeader = new Dictionary<string, string>();
                    if (oWebHeaderCollection != null) {
                        foreach (string headerKey in oWebHeaderCollection.Keys) {
                            oWebRequest.dcResponseHeader[headerKey] = oWebHeaderCollection[headerKey];
                        }
                    }
                    // Emptying the slot lets receive accept the next request; resetting both
                    // phases prepares the next cycle.
                    oWebRequest = null;

                    ePhase = Phase.Listen;
                    eHTTPPhase = HTTPPhase.Listen;
                }
                break;

            case Phase.Error:
                {
                    // Copies the exception to the requester, or uses a generic one if none was
                    // stored. The slot may already be null after an abort.
                    if (oWebRequest != null) {
						if (oException != null) {
							oWebRequest.Exception = oException;
						}
						else {
							oWebRequest.Exception = new System.Exception("error");
						}
                        oWebRequest = null;
                    }

                    ePhase = Phase.Listen;
                    eHTTPPhase = HTTPPhase.Listen;
                }
                break;
            }
        }

        void OnDestroy()
        {
            // Removes the registry entry only if it points to this instance, so destroying a
            // rejected duplicate leaves the live one registered.
            if (instanceDic.ContainsKey(this.ServerType) && instanceDic[this.ServerType] == this) {
                instanceDic.Remove(ServerType);
            }
        }

        // シングルトンインスタンスをサーバタイプ別に持つ辞書
        private static Dictionary<SERVER_TYPE, ServerWebAccessControl> instanceDic = new Dictionary<SERVER_TYPE, ServerWebAccessControl>();

        /// <summary>
        /// シングルトン取得用のメソッド
        /// </summary>
        /// <param name="serverType">取得するインスタンスのサーバタイプ</param>
        public static ServerWebAccessControl Instance(SERVER_TYPE serverType)
        {
            // Returns null when Init has not registered an instance for this server type.
            if(!instanceDic.ContainsKey(serverType))
            {
                return null;
            }

            return instanceDic[serverType];
        }

        public ServerWebAccessControl Init(SERVER_TYPE serverType, ConfigParam config)
        {
            this.ServerType = serverType;
            this.Config = config;

            // A second instance for the same server type destroys its own GameObject and returns
            // null, so callers must check the result. ServerType and Config have already been
            // assigned on it by then.
            if(instanceDic.ContainsKey(serverType) && instanceDic[serverType] != null)
            {
                this.gameObject.CallDestroy();
                return null;
            }

            instanceDic[serverType] = this;

            // Keeps the controller alive across scene loads, so it does not vanish while a request
            // is running.
            DontDestroyOnLoad(gameObject);

            return this;
        }

        public bool Receive( ServerWebRequest oWebRequest)
        {
            return receive(oWebRequest);
        }

        public void Abort(ServerWebRequest oWebRequest)
        {
            abort(oWebRequest);
        }

		public CookieCollection GetCookieCollection()
		{
			return this.oCookieCollection;
		}

        bool receive( ServerWebRequest oWebRequest)
        {
            // Only one request can be in flight. Returns false while busy, and the manager calls
            // again on later frames.
            if (this.oWebRequest != null) {
                return false;
            }
            this.oWebRequest = oWebRequest;
            return true;
        }

        void abort(ServerWebRequest oWebRequest)
        {
			// Ignores requests that are not the current one. It cancels the HTTP call, stops the
			// coroutine by name, and resets both phases so the slot can be used at once.
			if (this.oWebRequest == oWebRequest) {
				if (oRequest != null) {
					oRequest.Abort();
				}
				oRequest = null;
				StopCoroutine(m_RequestCoroutineName);
				this.eHTTPPhase = HTTPPhase.Listen;
				this.oWebRequest = null;
				this.ePhase = Phase.Listen;
			}
        }

        //----------------------------[ Protected Functions ]-----------------
        /// <summary>
        /// WebServerへのリクエストを送る
        /// </summary>
        /// <param name="serverWebRequest">Web Request 構造体</param>
        /// <returns></returns>
        IEnumerator WebGet(ServerWebRequest serverWebRequest)
        {
            // すでに通信中なら1フレーム待つ。
            if (this.eHTTPPhase != HTTPPhase.Listen) {
                // Waits a single frame if a previous exchange has not yet returned to Listen, then
                // continues either way.
                yield return null;
            }

            try {
            //-----------------------------------------------------------------
            //      リクエスト発行
            //-----------------------------------------------------------------
            // BASE URLを選択
                string URL= serverWebRequest.stURL;
                // The request's form fields encoded as bytes; for GET they become the query
                // string.
                byte[] abDataForPostData = serverWebRequest.oWWWForm.data;

                // httpの場合.
                if (!URL.StartsWith("https"))
                {
                    // GETでリクエスト発行処理.
                    // httpはPOST通信出来ないので、Getにする.
                    // POSTの時のみ、データを入れる.
                    if (abDataForPostData.Length > 0) {
                        URL = URL + "?" + System.Text.Encoding.ASCII.GetString(abDataForPostData);
                    }
                    oRequest = new HTTP.Request("GET", URL);
                }
                // httpsの場合.
                else
                {
                    // POSTでリクエスト発行処理.
                    oRequest = new HTTP.Request("POST", URL, abDataForPostData);
                    // The POST body is the URL-encoded form, with its length set explicitly.
                    oRequest.headers.Set("Content-Type", "application/x-www-form-urlencoded");
                    oRequest.headers.Set("Content-Length", abDataForPostData.Length.ToString());
                }

                // Config comes from Init. If it is null this throws, and the catch below turns
                // that into an error result.
                oRequest.headers.Set("User-Agent", this.Config.stUserAgent);
                
                // httpsの場合、httpsでのkeepaliveがProxy環境下でおかしくなる場合があるので、httpsの場合のみOFF.
                // 試しに、ProxyにCharlesProxyを利用した場合、keepaliveが無効だとタイムアウトになる（プロトコルエラーのため、繋がらないとTimeout）
                // 本来Proxy以外での切断ができないのはおかしいので、とりあえず無効にするのは保留.（これのせいで、つながらないケースがあるので、一応https時はOFFにする。）
                if (URL.StartsWith("https:", StringComparison.CurrentCultureIgnoreCase)) {
                    oRequest.SetKeepAlive(false);
                }

                oRequest.timeout = NetworkContext.timeoutMsec;

                // Cookies from earlier responses go into the static cookie store shared by all
                // HTTP.Request instances.
                if (oCookieCollection != null) {
                    HTTP.Request.cookies.Add(oCookieCollection);
                }

                // Basic認証
                if (!String.IsNullOrEmpty(NetworkContext.authUser))
                {
                    // Credentials are sent as "user:password" in ASCII, then Base64-encoded: user
                    // "a" and password "b" give "Basic YTpi". The header is added only when a user
                    // is configured.
                    string base64str = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(NetworkContext.authUser + ":" + NetworkContext.authPassword));
                    oRequest.headers.Set("Authorization", "Basic " + base64str);
				}

                oRequest.timeout = NetworkContext.timeoutSec;
                // Setting Busy after Send lets Update move from Requested to Wait.
                oRequest.Send();
                eHTTPPhase = HTTPPhase.Busy;
            } catch (Exception e) {
                oException = e;
                eHTTPPhase = HTTPPhase.Error;
            }
            // A failure while building or sending ends the coroutine; Update reaches Error through
            // oException.
            if (eHTTPPhase == HTTPPhase.Error) {
                oRequest = null;
                yield break;
            }

            // Polls once per frame and stops as soon as the request reports an exception.
            while (!oRequest.isDone) {
                if (oRequest.exception != null) {
                    // ネットワークエラー
                    oException = oRequest.exception;
                    eHTTPPhase = HTTPPhase.Error;
                }
                if (eHTTPPhase == HTTPPhase.Error) {
                    oRequest = null;
                    yield break;
                }
                yield return new WaitForEndOfFrame();
            }
            try {
                // Throws the request's own exception again so that it goes through the same catch
                // as status errors.
                if (oRequest.exception != null) {
                    throw oRequest.exception;
                }
                HTTP.Response oResponse = oRequest.response;
                // Headers are copied into a new dictionary, which Update later copies into the
                // request.
                oWebHeaderCollection = new Dictionary<string, string>();
                foreach (string headerKey in oResponse.headers.Keys) {
                    oWebHeaderCollection[headerKey] = oResponse.headers.Get(headerKey);
                }

                // Takes the cookies for this request's URI from the shared store and adds them to
                // those kept from earlier responses, ready for the next send.
                if (HTTP.Request.cookies.Count > 0) {
                    if (oCookieCollection == null) {
                        oCookieCollection = HTTP.Request.cookies.GetCookies(oRequest.uri);
                    } else {
                        oCookieCollection.Add(HTTP.Request.cookies.GetCookies(oRequest.uri));
                    }
                }


                oHttpStatusCode = (HttpStatusCode)oResponse.status;
                // Done marks that a response was read; only the 200 case below moves on to
                // Complete, which Update turns into success.
                eHTTPPhase = HTTPPhase.Done;
                // HTTPステータスが200以外はエラー.
                switch(oHttpStatusCode)
                {
                    // OK.
                    case HttpStatusCode.OK:
                        {
                            stReturn = Encoding.UTF8.GetString(oResponse.Bytes);
                            eHTTPPhase = HTTPPhase.Complete;
                        }
                        break;
                    default:
                        {
                            // HTTPエラー.
                            throw new StatusCodeException(oResponse.message, this.oHttpStatusCode);
                        }
                }
            } catch (Exception e) {
                oException = e;
                eHTTPPhase = HTTPPhase.Error;
            }

            // Releases the finished request; Update picks up the result in its Wait phase.
            oRequest = null;
            yield return null;
        }
    }
}
