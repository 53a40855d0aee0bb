/*
 * Turns a failed network call into a dialog request. Callers pass the CALLER_ID of the failing
 * operation and the exception. Request builds the text and hands a NetworkExceptionInfo to
 * whatever handler is stored in OpenDialogDelegate. GetMessage picks a localized message by
 * exception type and builds a hex error number from three fields: the caller in the top byte, the
 * exception kind in bits 16–23, and a detail code in the low 16 bits. Inner exceptions are
 * followed only when the outer type matches none of the known cases. The static Disabled flag and
 * OpenDialogDelegate are shared by every caller, so nothing can be shown until a handler has been
 * assigned.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Framework
{
    /// <summary>
    /// ネットワーク例外のエラー表示
    /// </summary>
    public class NetworkExceptionDialog
    {
        #region global

        /// <summary>
        /// Each value puts its operation group in the top byte (0x10 &lt;&lt; 24 is 0x10000000),
        /// which leaves the lower 24 bits free for GetMessage to add exception and detail codes.
        /// The number the user sees is that sum printed as eight hex digits.
        /// </summary>
        public enum CALLER_ID
        {
            // WebAccess
            WEBACCESS_NORMAL                        = (0x10 << 24) + 0x000000,
            WEBACCESS_RETRY                         = (0x11 << 24) + 0x000000,  // 通信リトライ
            WEBACCESS_MAINTENANCE                   = (0x17 << 24) + 0x000000,
            WEBACCESS_FATAL                         = (0x18 << 24) + 0x000000,  // 致命的なエラー TitleSceneに飛ばす 普段はart_fatalをつかっている
            WEBACCESS_DATAUPDATE                    = (0x19 << 24) + 0x000000,  // 新データがおいてある
            /// <summary>
            /// These two share the top byte of WEBACCESS_DATAUPDATE and differ only in bits 16–23.
            /// GetMessage compares them by full value when no exception is given, to choose their
            /// own update messages.
            /// </summary>
            WEBACCESS_MASTERDATAUPDATE              = (0x19 << 24) + 0x500000,  // 新データがおいてある
            WEBACCESS_ASSETDATAUPDATE               = (0x19 << 24) + 0x600000,  // 新データがおいてある

            // 失敗時のデフォルト表示
            WEBERRHANDLER_BASEDATA                  = (0x20 << 24) + 0x000000,  // baseデータの取得失敗
            WEBERRHANDLER_BTLFIN                    = (0x21 << 24) + 0x000000,  // btlfin
            WEBERRHANDLER_DLURL                     = (0x22 << 24) + 0x000000,// dlurl取得失敗
            WEBERRHANDLER_DLURL_FATAL               = (0x23 << 24) + 0x000000,  // dlurl取得失敗 リトライをしない

            // ネット対戦向け
            WEBACCESS_NOAH_PARTY                    = (0x24 << 24) + 0x000000,

            // Title
            TITLE_FATAL                             = (0x28 << 24) + 0x000000,

            // DownloadMenu
            DLMAIN_TEXT                             = (0x41 << 24) + 0x000000,
            DLMAIN_CONTENTS                         = (0x42 << 24) + 0x000000,
            DLMAIN_FIXEDTEXT                        = (0x43 << 24) + 0x000000,
            DLMAIN_FIRST_DATA                       = (0x44 << 24) + 0x000000,
            DlMAIN_FIXED_DATA                       = (0x45 << 24) + 0x000000,

            // AssetBundleManager
            ABMGR_DL                                = (0x50 << 24) + 0x000000,

            // TexAssetBank
            TEXASSETBANK_DL                         = (0x51 << 24) + 0x000000,

            // AssetManager
            ASSETMGR_DL                             = (0x52 << 24) + 0x000000,

            // RestSC(RSAutoDownload.cs)
            RSAUTODOWNLOAD_DL                       = (0x53 << 24) + 0x000000,

            // OptionWindow
            OPTION_BUNDLE_DL                        = (0x54 << 24) + 0x000000,

            // DebugDownloadSize
            DEBUGDLSIZE_DL                          = (0x7F << 24) + 0x000000,
        };
        /// <summary>
        /// Values occupy only bits 16–23 (WEB is 0x00120000), so adding one to a CALLER_ID leaves
        /// the caller byte intact. GetMessage never adds UNKNOWN, which is zero.
        /// </summary>
        public enum EXCEPTION_ID
        {
            UNKNOWN                                 = (0x00 << 24) + 0x000000,
            SOCKET                                  = (0x00 << 24) + 0x110000,
            WEB                                     = (0x00 << 24) + 0x120000,
            TIMEOUT                                 = (0x00 << 24) + 0x130000,
            UNIWEB_HTTP                             = (0x00 << 24) + 0x140000,
            URIFORMAT                               = (0x00 << 24) + 0x210000,
            STATUS_CODE                             = (0x00 << 24) + 0x810000,
            VERSION_MISMATCH                        = (0x00 << 24) + 0x820000,
            ABDOWNLOAD                              = (0x00 << 24) + 0x830000,
            SERVERWEBRESPONSE                       = (0x00 << 24) + 0xA10000,
            JSONFORMAT                              = (0x00 << 24) + 0xA20000,
            NOAHPARTY                               = (0x00 << 24) + 0xB10000,
        };

        #endregion
        #region constant

        private const string LOG_LABEL = "NetworkExceptionDialog";

        #endregion
        #region member

        /// <summary>
        /// The one handler that actually shows the dialog. When it is null, Request still builds
        /// the message but nothing is displayed. Assigning to it replaces any earlier handler.
        /// </summary>
        public static System.Action<NetworkExceptionInfo> OpenDialogDelegate = null;
        static private bool m_Disabled = false;
        /// <summary>
        /// When true, Request returns at once, and the error is dropped without building a message
        /// or calling OpenDialogDelegate.
        /// </summary>
        public static bool Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        /// <summary>
        /// ネットワーク通信に失敗した際の,エラー表示処理
        /// </summary>
        /// <param name="in_callerId"></param>
        /// <param name="in_exception"></param>
        /// <param name="in_closeDelegate"></param>
        /// <param name="in_confirmationText"></param>
        public static void Request(CALLER_ID in_callerId, Exception in_exception, Action in_closeDelegate, string in_confirmationText = null, string title = null)
        {
            // Forwards with no yes or no actions. The confirmation text becomes the yes-button
            // text, and noText is passed as null.
            Request(in_callerId, in_exception, in_closeDelegate, null, in_confirmationText, null, null, title);
        }

        /// <summary>
        /// ネットワーク通信に失敗した際の,エラー表示処理
        /// </summary>
        /// <param name="in_callerId"></param>
        /// <param name="in_exception"></param>
        /// <param name="in_closeDelegate"></param>
        /// <param name="in_yesDelegate"></param>
        /// <param name="in_yesText"></param>
        /// <param name="in_noDelegate"></param>
        /// <param name="in_noText"></param>
        public static void Request(CALLER_ID in_callerId, Exception in_exception, Action in_closeDelegate, Action in_yesDelegate, string in_yesText
                                , Action in_noDelegate, string in_noText = null, string title = null)
        {
            if (Disabled)
            {
                return;
            }

            for (Exception exception = in_exception; exception != null; exception = exception.InnerException)
            {
            }

            // The message is built from the outer exception; GetMessage walks inner exceptions
            // itself when the outer type is not recognised.
            string msg = GetMessage(in_callerId, in_exception);

            string showmsg_title = title;
            string showmsg_yesText = in_yesText;
            Action showmsg_noDelegate = in_noDelegate;
            // After this fixed cutoff, every dialog is replaced by the announcement. Title,
            // yes-button text and message come from the announcement strings, and the no action is
            // dropped. The close and yes actions and noText are still passed through unchanged.
            DateTime endDate = new DateTime(2016, 11, 30);
            if (endDate.CompareTo(System.DateTime.Now) < 0)
            {
                showmsg_title = LocalizationManager.Get("ERROR_NETWORK_ANNOUCEMENT_TITLE");
                showmsg_yesText = LocalizationManager.Get("PAUSE_MENU_QUIT_PUZZLE");
                showmsg_noDelegate = null;
                msg = LocalizationManager.Get("ERROR_NETWORK_ANNOUCEMENT_MESSAGE");
            }

            if (OpenDialogDelegate != null)
            {
                // A new struct is built for each request and carries the outer exception next to
                // the composed text, so the handler can inspect both.
                OpenDialogDelegate.Invoke(new NetworkExceptionInfo
                {
                    exception = in_exception,
                    message = msg,
                    closeDelegate = in_closeDelegate,
                    yesDelegate = in_yesDelegate,
                    yesText = showmsg_yesText,
                    noDelegate = showmsg_noDelegate,
                    noText = in_noText,
                    title = showmsg_title
                });
            }
        }

        /// <summary>
        /// エラーが発生した処理別,例外別のメッセージ取得
        /// </summary>
        /// <param name="id"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        private static string GetMessage(CALLER_ID id, Exception exception)
        {
            // 対処メッセージ
            string msg = LocalizationManager.Get("ERROR_NETWORK_DEFAULT");

            // The caller id starts the error number, and each branch below adds its exception kind
            // and a detail code. For example, WEBACCESS_RETRY (0x11000000) with a SocketException
            // of code 10060 gives 0x11000000 + 0x110000 + 0x274C, shown as 1111274C.
            int errorNumber = (int)id;

            // 以下は例外の種類で分岐
            if (exception != null)
            {
                // サーバWeb 401系, MaintenanceCheckへの通信接続不良でもここに飛んでくる.

                if (exception is ServerWebResponseException)
                {
                    // Server responses supply their own text, which is returned as is with no
                    // error number appended.
                    return exception.Message;
                }
                else if (exception is WebException)
                {
                    // iOS CaptivePortal検知の場合の処理
                    errorNumber += (int)EXCEPTION_ID.WEB;
                    WebException e = exception as WebException;

                    // The WebExceptionStatus value is added into the low bits as the detail code.
                    errorNumber += (int)e.Status;
                    switch (e.Status)
                    {

                        // リダイレクトエラー。 iOSのCaptivePortalに入った時はここに飛んでくる
                        case WebExceptionStatus.ProtocolError:
                            {
                                HttpWebResponse response = e.Response as HttpWebResponse;
                                // Protocol errors also append the HTTP status as three decimal
                                // digits after the hex number, so a 404 response shows the hex
                                // code followed by :404.
                                return string.Format("{0}\n({1:X8}:{2:D3})", LocalizationManager.Get("ERROR_NETWORK_DEFAULT"), errorNumber
                                                    , (int)response.StatusCode );
                            }
                        // タイムアウトエラー
                        case WebExceptionStatus.Timeout:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_TIMEOUT"), errorNumber);

                        default:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_DEFAULT"), errorNumber);
                    }
                }
                else if (exception is System.Net.Sockets.SocketException)
                {
                    // Androidエミュレータ(Bluestack)や、iOSシミュレータ(Xcode)を
                    // エラー状態にしてテストすると、ここに飛んでくる
                    errorNumber += (int)EXCEPTION_ID.SOCKET;
                    SocketException socketException = exception as SocketException;

                    // Only the low 16 bits of the socket error code are kept, so they cannot spill
                    // into the exception-kind byte; 10060 adds 0x274C.
                    errorNumber += socketException.ErrorCode & 0xFFFF;
                    switch (socketException.ErrorCode)
                    {
                        // ネットワーク未接続
                        case 10051: /* ネットワークは接続されていません。 */
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOT_CONNECTED"), errorNumber);
                        // タイムアウトエラー
                        case 10060: /* 接続時間がタイムアウトを超過しました。 */
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_TIMEOUT"), errorNumber);

                        default:
                            // Other socket errors show the retry text only to WEBACCESS_RETRY
                            // callers; every other caller gets the default text.
                            if (id == CALLER_ID.WEBACCESS_RETRY)
                            {
                                return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_RETRY"), errorNumber);
                            }
                            else
                            {
                                return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_DEFAULT"), errorNumber);
                            }
                    }
                }
                else if (exception is HTTP.HTTPException)
                {
                    // Unityで使ってるアクセスライブラリ
                    // UniWebAccessActionPOSTで使ってます。
                    errorNumber += (int)EXCEPTION_ID.UNIWEB_HTTP;
                    return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_DEFAULT"), errorNumber);
                }
                else if (exception is TimeoutException)
                {
                    // UniWebAccess内部でタイムアウト処理をしているので、ここに飛んでくる
                    errorNumber += (int)EXCEPTION_ID.TIMEOUT;
                    return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_TIMEOUT"), errorNumber);
                }
                else if ( exception is UriFormatException )
                {
                    // BaseSettings.jsonのURLが不正かもしれません
                    errorNumber += (int)EXCEPTION_ID.URIFORMAT;
                    return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_DEFAULT"), errorNumber);
                }
                else if (exception is StatusCodeException)
                {
                    // FixedText以外では、通信不良とRT失敗で、ここに飛んでくる
                    StatusCodeException e = exception as StatusCodeException;
                    // For DLMAIN_FIXEDTEXT the error number is just the caller id, with no
                    // exception kind or status code added.
                    if (id == CALLER_ID.DLMAIN_FIXEDTEXT)
                    {
                        return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_LOAD_FIXED_TXT"), errorNumber);
                    }
                    else
                    {
                        errorNumber += (int)EXCEPTION_ID.STATUS_CODE;
                        // Prints the status as decimal digits and parses them back as hex, so the
                        // hex error number shows the same digits. A 404 becomes 0x404, and
                        // DLMAIN_TEXT with a 404 gives 0x41000000 + 0x810000 + 0x404, shown as
                        // 41810404.
                        errorNumber +=  Convert.ToInt32(string.Format("{0:D3}", (int)e.statusCode), 16);
                        return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_DEFAULT"), errorNumber);
                    }
                }
                else if (exception is AssetBundleData.VersionMismatchException || id == CALLER_ID.WEBACCESS_DATAUPDATE)
                {
                    // VersionMismatchが発生した場合.
                    // AsblData.json の状態判定.
                    errorNumber += (int)EXCEPTION_ID.VERSION_MISMATCH;
                    // This branch is also taken for any exception not matched above when the
                    // caller is WEBACCESS_DATAUPDATE, so for that caller inner exceptions are
                    // never examined.
                    return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_VERSION_MISMATCH_GOOGLEPLAY"), errorNumber);
                }
                else if (exception is AssetBundleDownloadException)
                {
                    errorNumber += (int)EXCEPTION_ID.ABDOWNLOAD;
                    AssetBundleDownloadException e = exception as AssetBundleDownloadException;
                    // The download error code is added as the detail. The switch picks the text,
                    // and codes with no case of their own fall back on the exception's retry flag.
                    errorNumber += (int)e.errorCode;
                    switch (e.errorCode)
                    {
                        case AssetBundleDownloadException.ERRORCODE.FILEIO:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_ASSETBUNDLE_FILEIO_ERROR"), errorNumber);

                        case AssetBundleDownloadException.ERRORCODE.REVISION:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_ASSETBUNDLE_REVISION_MISSMATCH"), errorNumber);

                        case AssetBundleDownloadException.ERRORCODE.READ:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_ASSETBUNDLE_READ_ERROR"), errorNumber);

                        case AssetBundleDownloadException.ERRORCODE.TIMEOUT:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_TIMEOUT"), errorNumber);

                        default:
                            if( ( e ).retry )
                            {
                                return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_RETRY"), errorNumber);
                            }
                            else
                            {
                                return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_ASSETBUNDLE_ERROR_DEFAULT"), errorNumber);
                            }
                    }
                }
                else if (exception is JSONFormatException)
                {
                    errorNumber += (int)EXCEPTION_ID.JSONFORMAT;
                    // Unlike the status and party codes, the JSON error code is added as a plain
                    // integer, without the decimal-as-hex step.
                    errorNumber += ((JSONFormatException)exception).ErrorCode;
                    return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_PROTOCOL"), errorNumber);
                }
                else if (exception is NoahPartyException)
                {
                    // ノア鯖通信失敗

                    // ノア鯖の例外は専用
                    errorNumber += (int)EXCEPTION_ID.NOAHPARTY;
                    // Same decimal-as-hex step as the status code: 1098 becomes 0x1098, so
                    // WEBACCESS_NOAH_PARTY with the maintenance code shows 24B11098.
                    errorNumber += Convert.ToInt32(string.Format("{0:D3}", ((NoahPartyException)exception).ErrorCode), 16);
                    switch (((NoahPartyException)exception).ErrorCode)
                    {
                        // メンテナンス中
                        case 1098:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_MAINTENANCE"), errorNumber);

                        // 競技場用の時間だったため、対戦できない
                        case 4012:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_HIROBA_END"), errorNumber);

                        // not android or iphone
                        case 5002:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_OS"), errorNumber);

                        // パズルできない端末
                        case 5003:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_DEVICE"), errorNumber);

                        // 言語間違い
                        case 5004:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_LANG"), errorNumber);

                        // 開始時間内に得られた世界間バトルトークンではない.(4:35を超えた.)
                        case 5005:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_TIME"), errorNumber);
                        default:
                            return string.Format("{0}\n({1:X8})", LocalizationManager.Get("ERROR_NETWORK_NOAH_PARTY_DEFAULT"), errorNumber);
                    }
                }
                else if (exception.InnerException != null)
                {
                    // Reached only when the outer type matches none of the cases above. The inner
                    // exception is handled with the same caller id, so a wrapper shows the message
                    // and number of the first recognised inner exception.
                    return GetMessage(id, exception.InnerException);
                }
                else
                {
                    // 分からん例外の場合は、処理コードと例外の種類でエラー番号をつける
                    string typeName = exception.ToString();
                    // Exception.ToString() begins with the full type name, then a colon and the
                    // message. The text before the first colon is kept, and everything up to the
                    // last dot is then dropped, leaving the short type name.
                    if (typeName.IndexOf(':') >= 0)
                    {
                        typeName = typeName.Substring(0, typeName.IndexOf(':'));
                    }
                    typeName = typeName.Substring(typeName.LastIndexOf('.') + 1);

                    // The first two characters of the type name fill the low 16 bits:
                    // InvalidOperationException gives 'I' (0x49) * 256 + 'n' (0x6E) = 0x496E. No
                    // exception-kind byte is added, and the default message is used at the end of
                    // the method.
                    byte[] nameBytes = System.Text.Encoding.ASCII.GetBytes(typeName);
                    if (nameBytes.Length > 0) { errorNumber += (int)nameBytes[0] * 256; }
                    if (nameBytes.Length > 1) { errorNumber += (int)nameBytes[1]; }
                }
            }
            else
            {
                //  id毎に専用のメッセージを表示する場合
                if (id == CALLER_ID.WEBACCESS_MASTERDATAUPDATE)
                {
                    // Without an exception the number is the caller id alone, so
                    // WEBACCESS_MASTERDATAUPDATE shows 19500000.
                    msg = LocalizationManager.Get("ERROR_NETWORK_MASTER_DATA_UPDATE");
                }
                else if (id == CALLER_ID.WEBACCESS_ASSETDATAUPDATE)
                {
                    msg = LocalizationManager.Get("ERROR_NETWORK_ASSET_DATA_UPDATE");
                }
            }

            // Reached only for the unrecognised-exception and no-exception cases. X8 pads the
            // number to eight hex digits with leading zeros.
            return string.Format("{0}\n({1:X8})", msg, errorNumber);
        }

        private static string GetDebugMessage(CALLER_ID id, Exception exception)
        {
            if (exception != null)
            {
                return "(" + id + ")" + exception.GetType().FullName + ":\n" + exception.Message;
            }
            return "(" + id + ")(no exception)";
        }

        /// <summary>
        /// Data handed to OpenDialogDelegate: the composed message and title, the button texts, and
        /// the actions for close, yes and no.
        /// </summary>
        public struct NetworkExceptionInfo
        {
            public Exception exception;
            public string message;
            public Action closeDelegate;
            public Action yesDelegate;
            public string yesText;
            public Action noDelegate;
            public string noText;
            public string title;
        }

        #endregion
    }
}
