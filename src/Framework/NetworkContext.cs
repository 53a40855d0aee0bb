using System;

namespace Framework
{
    /// <summary>
    /// The network settings in force: the values of NetworkContextObject (time-out, basic
    /// authentication) and the server's base and asset URLs. The URLs have no default: a host
    /// or test sets baseURL (or the environment variable TELROREX_SERVER), and reading it
    /// with neither set throws, so that no request goes to an address nobody chose.
    /// </summary>
    public static class NetworkContext
    {
        /// <summary> Environment variable read for the base URL when none was set. </summary>
        public const string SERVER_ENV = "TELROREX_SERVER";

        private static string s_baseURL = null;
        private static string s_assetURL = null;

        /// <summary> Request time-out (NetworkContextObject.timeoutMsec). </summary>
        public static int timeoutMsec = 15000;

        /// <summary> The same time-out in whole seconds, rounded up. </summary>
        public static int timeoutSec
        {
            get { return (timeoutMsec + 999) / 1000; }
        }

        /// <summary> Basic authentication user; empty sends none (NetworkContextObject.ServerData.authUser). </summary>
        public static string authUser = string.Empty;

        /// <summary> Basic authentication password (NetworkContextObject.ServerData.authPassword). </summary>
        public static string authPassword = string.Empty;

        /// <summary>
        /// URL that the API names are appended to, ending in '/'.
        /// </summary>
        public static string baseURL
        {
            get
            {
                string url = s_baseURL;
                if (String.IsNullOrEmpty(url)) {
                    url = Environment.GetEnvironmentVariable(SERVER_ENV);
                }
                if (String.IsNullOrEmpty(url)) {
                    throw new InvalidOperationException("No game server is set: set NetworkContext.baseURL (the host's --server option) or the environment variable " + SERVER_ENV + ".");
                }
                return url.EndsWith("/") ? url : url + "/";
            }
            set { s_baseURL = value; }
        }

        /// <summary>
        /// URL of the server's files; unless set, "contents/" under the base URL.
        /// </summary>
        public static string assetURL
        {
            get
            {
                if (String.IsNullOrEmpty(s_assetURL)) {
                    return baseURL + "contents/";
                }
                return s_assetURL.EndsWith("/") ? s_assetURL : s_assetURL + "/";
            }
            set { s_assetURL = value; }
        }
    }
}
