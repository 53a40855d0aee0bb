using System;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// A screen's link to the game server: RequestComm sends a request and calls back with its
    /// response; isCommunicating stays true until the callback has run; isSuccess holds the
    /// outcome of the last request. Destroying the component withdraws what it has not yet got an
    /// answer for.
    /// </summary>
    public class SimServerComm : MonoBehaviour
    {
        /// <summary> Show the busy indicator while a request sent from now on is under way. </summary>
        public bool showIndicator = true;

        private ConnectBase m_connector = new ConnectBase();
        private bool m_isSuccess = false;

        public bool isCommunicating
        {
            get { return m_connector.isCommunicating; }
        }

        public bool isSuccess
        {
            get { return m_isSuccess; }
        }

        /// <summary>
        /// Sends the request. callback gets (true, response) on success and (false, response) on a
        /// failure, after any error dialog; errHandler / fatalHandler are asked first on an error /
        /// a fatal error (true: handled, no dialog); disableError gives failures to callback with no
        /// dialog at all.
        /// </summary>
        public void RequestComm(ServerWebRequest request, Action<bool, ServerWebResponse> callback,
                                ServerWebAccessManager.ErrorMessageHandler errHandler = null, ServerWebAccessManager.ErrorMessageHandler fatalHandler = null,
                                bool disableError = false)
        {
            m_isSuccess = false;
            bool sent = m_connector.Request(request, (bool success, ServerWebResponse response) => {
                m_isSuccess = success;
                if (callback != null) {
                    callback(success, response);
                }
            }, showIndicator, disableError, errHandler, fatalHandler);
            if (!sent) {
                throw new InvalidOperationException("No web access manager for " + SERVER_TYPE.SIM + ": ServerWebAccessInitializer has not run.");
            }
        }

        void OnDestroy()
        {
            m_connector.AbortAll();
        }
    }
}
