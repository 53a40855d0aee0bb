using System;
using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Sends requests to the game server through its ServerWebAccessManager and hands each one's
    /// response to its delegate: (true, response) when the request succeeded, (false, response)
    /// when it failed, after the manager's error handling (dialog, retry) is over. The response is
    /// never null there; on a failure its res_code and exception tell what went wrong.
    /// </summary>
    public class ConnectBase
    {
        private class Pending
        {
            public ServerWebRequest request;
            public bool showIndicator;
        }

        private List<Pending> m_pending = new List<Pending>();

        /// <summary> Requests sent and not yet answered. </summary>
        public bool isCommunicating
        {
            get { return m_pending.Count > 0; }
        }

        /// <summary>
        /// Queues the request. showIndicator shows the busy indicator until it ends; disableError
        /// gives a failure to dlgt without the error dialog. errHandler / fatalHandler are asked
        /// first on an error / a fatal error; when they return true the manager shows no dialog.
        /// False when there is no web access manager (ServerWebAccessInitializer has not run).
        /// </summary>
        public bool Request(ServerWebRequest request, Action<bool, ServerWebResponse> dlgt, bool showIndicator, bool disableError,
                            ServerWebAccessManager.ErrorMessageHandler errHandler, ServerWebAccessManager.ErrorMessageHandler fatalHandler)
        {
            ServerWebAccessManager manager = ServerWebAccessManager.Instance(SERVER_TYPE.SIM);
            if (manager == null) {
                return false;
            }

            Pending pending = new Pending();
            pending.request = request;
            pending.showIndicator = showIndicator;

            request.disableError = disableError;
            request.m_errmsgHandler = errHandler;
            request.m_errmsgHandlerFatal = fatalHandler;
            request.m_respDlgt = (SERVER_TYPE serverType) => End(pending, serverType, true, dlgt);
            request.m_respErrDlgt = (SERVER_TYPE serverType) => End(pending, serverType, false, dlgt);

            m_pending.Add(pending);
            if (showIndicator) {
                SystemFunction.ShowIndicator(true);
            }
            manager.Request(request);
            return true;
        }

        /// <summary>
        /// Withdraws every request not yet answered; their delegates are not called.
        /// </summary>
        public void AbortAll()
        {
            ServerWebAccessManager manager = ServerWebAccessManager.Instance(SERVER_TYPE.SIM);
            foreach (Pending pending in m_pending.ToArray()) {
                m_pending.Remove(pending);
                if (manager != null) {
                    manager.Abort(pending.request);
                }
                if (pending.showIndicator) {
                    SystemFunction.ShowIndicator(false);
                }
            }
        }

        private void End(Pending pending, SERVER_TYPE serverType, bool ended, Action<bool, ServerWebResponse> dlgt)
        {
            if (!m_pending.Remove(pending)) {
                return;
            }
            if (pending.showIndicator) {
                SystemFunction.ShowIndicator(false);
            }

            // The manager keeps each response in its queue for the one who sent the request;
            // the request holds its own, so the queue entry is only taken out.
            ServerWebAccessManager manager = ServerWebAccessManager.Instance(serverType);
            if (manager != null) {
                manager.GetResponseData();
            }

            ServerWebResponse response = pending.request.response;
            bool success = ended && response != null && response.IsSuccess();
            if (dlgt != null) {
                dlgt(success, response);
            }
        }
    }
}
