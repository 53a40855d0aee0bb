using System;

namespace Framework
{
    /// <summary>
    /// Base of every server reply. The common fields come from the top level of the reply JSON
    /// (ServerResponseParseHelper.ParseClass_ServerWebResponse); exception is set when there is no
    /// usable reply (network error, bad JSON) or when the server sent an error text.
    /// </summary>
    public class ServerWebResponse
    {
        /// <summary> Result code of the server: 0 success, anything else an error. </summary>
        public int res_code;

        /// <summary>
        /// Wait before the next request, in 1/30 s; a negative value leaves the wait as it is.
        /// </summary>
        public int client_wait = -1;

        /// <summary> Error text of the server for the player, if it sent one. </summary>
        public string res_msg;

        public Exception exception;

        /// <summary> Set from the request: a failure goes to the caller without an error dialog. </summary>
        public bool disableError;

        public bool IsSuccess()
        {
            return res_code == 0 && exception == null;
        }
    }
}
