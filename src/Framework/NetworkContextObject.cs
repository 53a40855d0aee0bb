using UnityEngine;

using System;

namespace Framework
{
	/// <summary>
	/// 通信に必要な情報を格納するScriptableObject.
	/// </summary>
	public class NetworkContextObject : ScriptableObject
	{
		/// <summary>
		/// サーバー情報.
		/// </summary>
		[System.Serializable]
		public class ServerData
		{
			public bool hideInMenu;
			public string name = string.Empty;
			public string rootURL = string.Empty;
			public string commonURL = string.Empty;
			public string baseURL = "http://xxx.xxx.xxx.xxx/socialsv/";
			public string auctionURL = string.Empty;
			public string assetURL = "http://xxx.xxx.xxx.xxx/socialsv/contents/";
			public string chatURL = string.Empty;
			public string noticeWebURL = string.Empty;
			public string helpWebURL = string.Empty;
			// MEMO : PC版でのゲームカタログサイトURL
			public string gcPediaMsURL = string.Empty;
			// MEMO : ゲームカタログアプリ用URL
			public string gcPediaPlURL = string.Empty;
			// BASIC認証ユーザー
			public string authUser = string.Empty;
			// BASIC認証パスワード
			public string authPassword = string.Empty;
		}
		/// <summary>
		/// Indexed by defaultSelectedServer, developServer, stagingServer and retailServer. Each of
		/// those must be a valid index into this array, or the lookup throws
		/// IndexOutOfRangeException.
		/// </summary>
		public ServerData[] _serverData;
		/// <summary> 最初にメニューで選択されるサーバー </summary>
		public int	defaultSelectedServer;
		/// <summary> 開発サーバ</summary>
		public int	developServer;
		/// <summary> ステージングサーバ</summary>
		public int	stagingServer;
		/// <summary> リリース時サーバ</summary>
		public int retailServer;

		/// <summary>
		/// Always returns the entry at retailServer. The static selectedServer is not read here, so
		/// changing the menu selection does not change this result.
		/// </summary>
		public ServerData server
		{
			get
			{
				return _serverData[retailServer];
			}
		}


		/// <summary>
		/// プロキシ情報.
		/// </summary>
		[System.Serializable]
		public class ProxyData
		{
			public string adress = "xxx.xxx.xxx.xxx";
			public int port = 8080;

			/// <summary>
			/// Display label made of the address and the port, so port 8080 gives a name ending in
			/// ":8080".
			/// </summary>
			public string name { get { return adress + ":" + port.ToString(); } }
		}
		public ProxyData[] _proxyData;
		/// <summary> 最初にメニューで選択されるプロキシ </summary>
		public int	defaultSelectedProxy;
		/// <summary> 初期動作モード </summary>
		public static eNETWORKMODE networkMode = eNETWORKMODE.TEST_SERVER;
		public eNETWORKMODE defaultNetworkMode;
		/// <summary> タイムアウトミリ秒 </summary>
		public int	timeoutMsec = 15000;
		/// <summary> iTunes Connect上に登録しているApp ID </summary>
		public int	iTunes_ID = 0;
		/// <summary> 作業用：選択中のサーバー番号 </summary>
		public static int selectedServer = 0;
		/// <summary> 作業用：選択中のプロキシ番号 </summary>
		public static int selectedProxy = 0;

		/// <summary> Expect:100-Continue有効フラグ </summary>
		public bool expect100ContinueFlg;

		/// <summary> 強制リブート時間(Ticks) </summary>
		public long rebootTime;

		/// <summary>
		/// Indexed by the static selectedProxy, which all instances share. A null or empty
		/// _proxyData throws here.
		/// </summary>
		public ProxyData proxy
		{
			get
			{
				return _proxyData[selectedProxy];
			}
		}

	}
}
