// How a request travels (the server stand-in is written from this):
//
// URL    NetworkContext.baseURL + the API name, the request class name without "Request"
//        (GameLoginRequest -> http://127.0.0.1:N/GameLogin). No default base URL exists.
// Method ServerWebAccessControl sends http:// URLs as GET with the form as the query string and
//        https:// URLs as POST, Content-Type application/x-www-form-urlencoded, the form as body.
// Form   Two fields, URL-encoded as WWWForm encodes them:
//          param  the parameters of the request (the arguments of its Create) as one JSON object,
//                 serialized with MiniJSON, encrypted with EncryptionTool.encrypt (AES-256-CBC,
//                 random IV before the cipher text, base64) and made URL-safe by
//                 ServerParamsUtil.Encrypt ('+' -> '-', '/' -> '_'). EncryptionTool.decrypt
//                 reads it back. Arrays are JSON arrays, numbers JSON numbers.
//          _tm_   DateTime.Now.Ticks when the request left the queue (added by
//                 ServerWebAccessManager).
//        Header User-Agent "DORBETOR Web Client for CCV 2014"; Basic authentication only when
//        NetworkContext.authUser is set.
// Session The account travels in the session: cookies that the server sets (on GameLogin and
//        GameRegistAccount, say) are kept by ServerWebAccessControl and sent with every later
//        request; the parameters carry no account unless the request itself has one.
// Reply  HTTP 200 with a UTF-8 JSON object (any other status is an error). Its top level holds
//        res_code (0 success; -4 maintenance, -7 new client needed, -8 / -9 master / asset URL
//        changed, other values errors), client_wait (wait before the next request in 1/30 s,
//        optional), res_msg (error text for the player, optional), and the fields of the response
//        class under their own names, nested objects as JSON objects, arrays as JSON arrays.
//        Leave out a key rather than send null for an object or an array. The reply is read into
//        the response class by Telrorex.Network.ServerResponseParseHelperExtension.
//        ParseClass_<Response>(Dictionary<string, object>, <Response>) (ServerWebRequestFacade).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// One call of a server API: its URL and form, where ServerWebAccessControl puts the reply,
    /// the delegates ServerWebAccessManager calls when it has ended, and the response read from it.
    /// Each API has a request class derived from this one.
    /// </summary>
    public class ServerWebRequest
    {
        public enum Phase
        {
            Wait,
            Complete,
            Error,
        }

        /// <summary> Name of the form field that holds the encrypted parameters. </summary>
        public const string PARAM_FIELD = "param";

        public string stURL;
        public WWWForm oWWWForm;

        /// <summary> The request class name, for logs. </summary>
        public string m_RequestType;

        /// <summary> Class of the response that the reply is read into. </summary>
        public Type responseType;

        // Set by ServerWebAccessControl when the reply has come (isDone, stReturn, dcResponseHeader)
        // or the request failed (Exception).
        public bool isDone;
        public System.Exception Exception;
        public string stReturn;
        public Dictionary<string, string> dcResponseHeader;

        /// <summary> The response read from the reply, set by ServerWebRequestFacade. </summary>
        public ServerWebResponse response;

        /// <summary> A failure goes to the response delegate with no error dialog. </summary>
        public bool disableError;

        public ServerResponseDelegate m_respDlgt;
        public ServerResponseDelegate m_respErrDlgt;
        public ServerWebAccessManager.ErrorMessageHandler m_errmsgHandler;
        public ServerWebAccessManager.ErrorMessageHandler m_errmsgHandlerFatal;

        public ServerWebRequest(string apiName, Type responseType, Dictionary<string, object> parameters)
        {
            this.m_RequestType = GetType().Name;
            this.responseType = responseType;
            this.stURL = NetworkContext.baseURL + apiName;
            this.oWWWForm = new WWWForm();
            string json = MiniJSON.Json.Serialize(parameters != null ? parameters : new Dictionary<string, object>());
            this.oWWWForm.AddField(PARAM_FIELD, ServerParamsUtil.Encrypt(json, true));
        }

        public Phase phase
        {
            get
            {
                if (Exception != null) {
                    return Phase.Error;
                }
                return isDone ? Phase.Complete : Phase.Wait;
            }
        }

        /// <summary>
        /// Clears the outcome of the last try, so that the request can be sent again as it is.
        /// </summary>
        public void ResetForRetry()
        {
            isDone = false;
            Exception = null;
            stReturn = null;
            dcResponseHeader = null;
            response = null;
        }
    }
}
