using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// The game's link to its server and the state it keeps from it. The state (networkData and
	/// what is read through it) is static and outlives the scenes; the requests are sent from the
	/// resident TelrorexComm object, made on first use when no scene holds one.
	///
	/// The start of a session (FirstCommAndDownload): the URL list (CommonGetUrl), the social
	/// network check begun at the title (PreLoginRequest), the login (LoginManager, GameLogin),
	/// the master data (LoginManager.request_master_data, GameGetMasterData), the top page
	/// (GameHome, CommonCheckEnableTransfer) and the asset-bundle files the caller asks for.
	/// Every reply is stored through NetworkData.Set.
	/// </summary>
	public class TelrorexComm : SingletonBase<TelrorexComm>
	{
		/// <summary>PlayerPrefs key of the push-notification setting (1 on, 0 off; on when unset).</summary>
		public const string KEY_NOTIFICATION = "notification";

		/// <summary>Option types of GameOptionSet / GameOptionGet (OptionVal.type).</summary>
		public enum eOption
		{
			Notification = 1,
		}

		/// <summary>The event of the top page (NetworkData.eventBase), as the screens read it.</summary>
		public class EventInfo
		{
			private static EventBase base_data
			{
				get { return networkData.eventBase; }
			}

			/// <summary>The event held now; NONE when there is none or it is not enabled.</summary>
			public GameDef.eEVENT_TYPE eventType
			{
				get { return (base_data != null && base_data.is_enable != 0) ? (GameDef.eEVENT_TYPE)base_data.event_type : GameDef.eEVENT_TYPE.NONE; }
			}

			public int eventId
			{
				get { return base_data != null ? base_data.event_id : 0; }
			}

			public bool isComplete
			{
				get { return base_data != null && base_data.is_complete != 0; }
			}

			/// <summary>Hearts that one event play costs.</summary>
			public int consumptionStamina
			{
				get { return base_data != null ? base_data.need_heart_num : 0; }
			}

			/// <summary>Whether the event boosts casts (else items) in its plays.</summary>
			public bool isBoostByCast
			{
				get
				{
					return base_data != null
						&& (base_data.boost_character_id > 0 || (base_data.boost_character_id_list != null && base_data.boost_character_id_list.Length > 0));
				}
			}

			/// <summary>Whether the play button asks first whether to play the event.</summary>
			public bool isOpenEventPlayDialog
			{
				get { return eventType != GameDef.eEVENT_TYPE.NONE && base_data.dialog_flg != 0; }
			}

			/// <summary>The end of the event as the server words it.</summary>
			public string periodMessage
			{
				get { return (base_data != null && base_data.end_tm != null) ? base_data.end_tm : string.Empty; }
			}
		}

		/// <summary>The special background animation of the play being started (GameGameStart's sp_stage_effects).</summary>
		public class SpecialBgAnim
		{
			/// <summary>0 when the play has none.</summary>
			public int bgId
			{
				get { return networkData.gameStartData.specialBgAnimId; }
			}

			public string bgmNormal
			{
				get { return networkData.gameStartData.specialBgAnimBgmNormal; }
			}

			public string bgmFever
			{
				get { return networkData.gameStartData.specialBgAnimBgmFever; }
			}
		}

		private enum ePreLogin
		{
			NotStarted,
			Running,
			Done,
		}

		//==========================================
		//		Static state
		//------------------------------------------

		private static readonly NetworkData s_networkData = new NetworkData();
		private static readonly EventInfo s_event = new EventInfo();
		private static readonly SpecialBgAnim s_specialBgAnim = new SpecialBgAnim();
		private static readonly List<UiWindowHandle> s_webViewHandle = new List<UiWindowHandle>();

		private static bool s_isUrlValid = false;
		private static bool s_isRootDetected = false;
		private static ePreLogin s_preLogin = ePreLogin.NotStarted;
		private static bool s_isFirstCommAndDownloadFinished = false;

		// The network error dialogs open now, counted through NetworkExceptionDialog.OpenDialogDelegate.
		private static int s_networkExceptionDialogs = 0;
		private static Action<NetworkExceptionDialog.NetworkExceptionInfo> s_dialogWatcher = null;
		private static Action<NetworkExceptionDialog.NetworkExceptionInfo> s_dialogOpener = null;

		/// <summary>Whether the start asks the social network again (set by the title: a linked account was saved).</summary>
		public static bool m_needLoginOnStart = false;

		/// <summary>The items bought for the next play (GameGameStart).</summary>
		public List<int> buyItemIdList = new List<int>();

		public static NetworkData networkData
		{
			get { return s_networkData; }
		}

		public static UserData userData
		{
			get { return s_networkData.userData; }
		}

		public static StaminaData staminaData
		{
			get { return s_networkData.staminaData; }
		}

		public static List<CharacterData> ownCharacterDataList
		{
			get { return s_networkData.ownCharacterDataList; }
		}

		public static int skillUpTicket
		{
			get { return s_networkData.skillUpTicket; }
		}

		public static EventInfo Event
		{
			get { return s_event; }
		}

		/// <summary>The web views open now (UiWindowFactory.OpenWebView adds, WindowWebView removes).</summary>
		public static List<UiWindowHandle> WebViewHandle
		{
			get { return s_webViewHandle; }
		}

		/// <summary>Set once the first FirstCommAndDownload of the process has ended with the player logged in.</summary>
		public static bool isFirstCommAndDownloadFinished
		{
			get { return s_isFirstCommAndDownloadFinished; }
		}

		/// <summary>The main cast (the leader of the plays).</summary>
		public static int currentCharaId
		{
			get { return userData.use_character_id; }
		}

		public static CharacterBase currentCharacterBase
		{
			get { return GetCharacterBase(currentCharaId); }
		}

		public static int currentFairytaleId
		{
			get
			{
				CharacterBase chara = currentCharacterBase;
				return chara != null ? chara.fairytale_id : 0;
			}
		}

		public static int currentSkillId
		{
			get
			{
				CharacterBase chara = currentCharacterBase;
				return chara != null ? chara.skill_id : 0;
			}
		}

		public static SpecialBgAnim currentSpecialBgAnim
		{
			get { return s_specialBgAnim; }
		}

		/// <summary>Every cast of the master data; empty before it is loaded.</summary>
		public static CharacterBase[] allCharacterBaseList
		{
			get
			{
				DataCharacterBaseResponse master = MasterDataManagerFenvebex.GetWebResponse<DataCharacterBaseResponse>("character");
				return (master != null && master.character_base_list != null) ? master.character_base_list : new CharacterBase[0];
			}
		}

		//==========================================
		//		Master data
		//------------------------------------------

		/// <summary>The cast of the master data, or null when there is none with the id.</summary>
		public static CharacterBase GetCharacterBase(int in_charaId)
		{
			return Array.Find(allCharacterBaseList, chara => chara.id == in_charaId);
		}

		public static string GetCharacterName(int in_charaId)
		{
			CharacterBase chara = GetCharacterBase(in_charaId);
			return chara != null ? localized(chara.names) : string.Empty;
		}

		/// <summary>The fairytale of the master data, or null when there is none with the id.</summary>
		public static FairytaleBase GetFairytaleBase(int in_fairytaleId)
		{
			DataFairytaleBaseResponse master = MasterDataManagerFenvebex.GetWebResponse<DataFairytaleBaseResponse>("fairytale");
			if (master == null || master.fairytale_base_list == null)
			{
				return null;
			}
			return Array.Find(master.fairytale_base_list, fairytale => fairytale.id == in_fairytaleId);
		}

		public static string GetFairytaleName(int in_fairytaleId)
		{
			FairytaleBase fairytale = GetFairytaleBase(in_fairytaleId);
			return fairytale != null ? localized(fairytale.names) : string.Empty;
		}

		/// <summary>The name of the fairytale that the cast comes from.</summary>
		public static string GetFairytaleNameByCharaID(int in_charaId)
		{
			CharacterBase chara = GetCharacterBase(in_charaId);
			return chara != null ? GetFairytaleName(chara.fairytale_id) : string.Empty;
		}

		//==========================================
		//		Start of a session
		//------------------------------------------

		/// <summary>
		/// Logs the saved account in and loads what the game needs: the URL list, the social
		/// network check (when the title asked for it), the login, the master data, the top page,
		/// then the asset-bundle files that in_loadReq asks for. Ends with LoginManager.isLoggedIn
		/// false when there is no saved account or the login failed; with in_isBackToTitleOnError
		/// a failure goes back to the title instead and the caller does not go on.
		/// </summary>
		public static IEnumerator FirstCommAndDownload(bool in_isBackToTitleOnError, Action in_loadReq = null)
		{
			TelrorexComm self = host;

			yield return RequestGetURL(true);

			if (m_needLoginOnStart)
			{
				// The social network check begun at the title has to be over before the login.
				if (!DonePreLoginRequest())
				{
					self.StartCoroutine(PreLoginRequest(true));
				}
				while (s_preLogin != ePreLogin.Done)
				{
					yield return null;
				}
			}

			if (string.IsNullOrEmpty(LoginManager.accountID))
			{
				// Not registered: nothing to log in.
				s_preLogin = ePreLogin.NotStarted;
				yield break;
			}

			yield return LoginManager.Instance.StartCoroutine(LoginManager.Instance.BeginLogin(LoginManager.accountID, false, true, s_isRootDetected));
			if (!LoginManager.isLoggedIn)
			{
				s_preLogin = ePreLogin.NotStarted;
				if (in_isBackToTitleOnError)
				{
					yield return back_to_title();
				}
				yield break;
			}

			if (m_needLoginOnStart)
			{
				yield return SNManager.Instance.StartCoroutine(SNManager.Instance.Coroutine_CheckSnPostLogin(true));
				m_needLoginOnStart = false;
			}
			// The next title checks the social network again.
			s_preLogin = ePreLogin.NotStarted;

			yield return LoginManager.Instance.StartCoroutine(LoginManager.Instance.request_master_data(true));

			// Run within the caller, so that going back to the title ends the caller with it.
			yield return self.RequestTopPage(true, in_isBackToTitleOnError);

			// The common atlases given by file are loaded with the caller's files.
			CommonContainer.AtlasFileLoadReq();
			if (in_loadReq != null)
			{
				in_loadReq();
			}
			yield return self.StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec());
			CommonContainer.AtlasFileInitiallize();

			s_isFirstCommAndDownloadFinished = true;
		}

		/// <summary>
		/// Fetches the URL list (CommonGetUrl) for the language in use, unless it has been fetched
		/// since the start or since ForceUpdateURLs.
		/// </summary>
		public static IEnumerator RequestGetURL(bool in_isShowIndicator)
		{
			if (s_isUrlValid)
			{
				yield break;
			}
			TelrorexComm self = host;
			yield return self.StartCoroutine(self.request<CommonGetUrlResponse>(
				CommonGetUrlRequest.Create(LocalizationManager.GetLanguageId()),
				in_isShowIndicator,
				response =>
				{
					networkData.Set(response);
					// The asset bundles come from the URL and version folder that the server names.
					if (!string.IsNullOrEmpty(response.url_list.asset_bundle_url))
					{
						NetworkContext.assetURL = response.url_list.asset_bundle_url;
					}
					ABD.serverDataDirectory = response.url_list.asset_bundle_ver ?? string.Empty;
					s_isUrlValid = true;
				}));
		}

		/// <summary>The URL list is fetched again on the next RequestGetURL (the language changed, the cache was cleared).</summary>
		public static void ForceUpdateURLs()
		{
			s_isUrlValid = false;
		}

		/// <summary>
		/// The social network check before the login (SNManager.Coroutine_CheckSnPreLogin), begun
		/// at the title so that a sign-in has time to finish; FirstCommAndDownload waits for it.
		/// </summary>
		public static IEnumerator PreLoginRequest(bool in_isShowIndicator)
		{
			if (s_preLogin == ePreLogin.NotStarted)
			{
				s_preLogin = ePreLogin.Running;
				host.StartCoroutine(host.pre_login(in_isShowIndicator));
			}
			while (s_preLogin == ePreLogin.Running)
			{
				yield return null;
			}
		}

		/// <summary>Whether the check before the login has been begun (it may still be running).</summary>
		public static bool DonePreLoginRequest()
		{
			return s_preLogin != ePreLogin.NotStarted;
		}

		/// <summary>A rooted device was found when the title was pressed; the login reports it.</summary>
		public static void on_root_detected()
		{
			s_isRootDetected = true;
			UnityEngine.Debug.LogWarning("TelrorexComm: rooted device detected; the login reports it.");
		}

		/// <summary>Back to the title: the login is reset and the start sequence runs again.</summary>
		public void ChangeStartSequence()
		{
			s_preLogin = ePreLogin.NotStarted;
			LoginManager.ResetLogin();
			HomeManager.ChangeTitle();
		}

		//==========================================
		//		Home
		//------------------------------------------

		/// <summary>
		/// The top page (GameHome) and whether the account can be transferred
		/// (CommonCheckEnableTransfer). When the top page fails and in_isBackToTitleOnError is set,
		/// the game goes back to the title and this does not end.
		/// </summary>
		public IEnumerator RequestTopPage(bool in_isShowIndicator, bool in_isBackToTitleOnError)
		{
			bool received = false;
			yield return StartCoroutine(request<GameHomeResponse>(GameHomeRequest.Create(), in_isShowIndicator, response =>
			{
				networkData.Set(response);
				received = true;
			}));
			if (!received)
			{
				if (in_isBackToTitleOnError)
				{
					yield return back_to_title();
				}
				yield break;
			}

			yield return StartCoroutine(request<CommonCheckEnableTransferResponse>(CommonCheckEnableTransferRequest.Create(), in_isShowIndicator, response =>
			{
				networkData.Set(response);
			}));
		}

		/// <summary>The badges of the home screen (GameHomeBadge).</summary>
		public IEnumerator HomeBadgeUpdate()
		{
			yield return StartCoroutine(request<GameHomeBadgeResponse>(GameHomeBadgeRequest.Create(), false, response =>
			{
				networkData.Set(response);
				TelrorexHome.SetBadge();
			}));
		}

		/// <summary>Sends the options that the server acts on (GameOptionSet): the push-notification setting.</summary>
		public IEnumerator SetOptionValue()
		{
			int[] types = new int[] { (int)eOption.Notification };
			int[] values = new int[] { PlayerPrefs.GetInt(KEY_NOTIFICATION, 1) };
			yield return StartCoroutine(request<GameOptionSetResponse>(GameOptionSetRequest.Create(types, values), false, response => { }));
		}

		/// <summary>Makes the cast the main cast (GameSetUseCharacter).</summary>
		public IEnumerator Coroutine_RequestChangeChara(int in_charaId)
		{
			yield return StartCoroutine(request<GameSetUseCharacterResponse>(GameSetUseCharacterRequest.Create(in_charaId), true, response =>
			{
				networkData.Set(response);
			}));
		}

		//==========================================
		//		Tutorial
		//------------------------------------------

		/// <summary>
		/// The cast chosen in the cast selection of the purchase tutorial: it becomes the main cast
		/// (GameSetUseCharacter) and the cast of the purchase tutorial (TutorialPurchase
		/// "choose_main_cast").
		/// </summary>
		public IEnumerator choose_main_cast(int in_charaId)
		{
			yield return StartCoroutine(request<GameSetUseCharacterResponse>(GameSetUseCharacterRequest.Create(in_charaId), true, response =>
			{
				networkData.Set(response);
			}));
			yield return StartCoroutine(request<TutorialPurchaseResponse>(TutorialPurchaseRequest.Create("choose_main_cast", in_charaId), true, response => { }));
		}

		/// <summary>Tells the server that the purchase tutorial begins (TutorialPurchase "setup"); the top page that follows shows what it gives.</summary>
		public IEnumerator setup_tutorial_purchase()
		{
			yield return StartCoroutine(request<TutorialPurchaseResponse>(TutorialPurchaseRequest.Create("setup", networkData.CheckTutorialCharacter()), true, response => { }));
		}

		/// <summary>
		/// Reports a tutorial as done (GameTutorial: the flag, and whether it was skipped); the
		/// reply holds the player's data with the flag set. in_callback runs when the request has
		/// ended, whatever its outcome.
		/// </summary>
		public static Coroutine SendTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE in_flag, bool in_isShowIndicator, Action in_callback = null, int in_isSkip = 0)
		{
			TelrorexComm self = host;
			return self.StartCoroutine(self.send_tutorial_flag(in_flag, in_isShowIndicator, in_callback, in_isSkip));
		}

		/// <summary>Reports that a tutorial lesson begins (GameTutorialGameStart).</summary>
		public static Coroutine SendTutorialStartFlag(GameDef.eTUTORIAL_FLAG_TYPE in_flag)
		{
			TelrorexComm self = host;
			return self.StartCoroutine(self.request<GameTutorialGameStartResponse>(GameTutorialGameStartRequest.Create((int)in_flag), true, response => { }));
		}

		//==========================================
		//		Puzzle
		//------------------------------------------

		/// <summary>
		/// Starts a play (GameGameStart) with the items of buyItemIdList, for the event of
		/// in_eventType when that event is held, in the plaza chosen in HomeStatics; in_isTutorial
		/// marks the first play of the tutorial. Calls in_onSuccess or in_onFailure when it has ended.
		/// </summary>
		public void RequestGameStart(Action in_onSuccess, Action in_onFailure, bool in_isTutorial, GameDef.eEVENT_TYPE in_eventType)
		{
			StartCoroutine(game_start(in_onSuccess, in_onFailure, in_isTutorial, in_eventType));
		}

		/// <summary>Whether a network error dialog is open.</summary>
		public bool has_network_exception_dialog()
		{
			watch_network_exception_dialog();
			return s_networkExceptionDialogs > 0;
		}

		//==========================================
		//		Private
		//------------------------------------------

		protected override void OnSingletonAwake()
		{
			watch_network_exception_dialog();
		}

		void Update()
		{
			watch_network_exception_dialog();
		}

		/// <summary>
		/// Puts a counter in front of the opener of the network error dialogs (the UI sets the
		/// opener, and may set it again): the count goes up when one opens and down when it closes.
		/// </summary>
		private static void watch_network_exception_dialog()
		{
			Action<NetworkExceptionDialog.NetworkExceptionInfo> opener = NetworkExceptionDialog.OpenDialogDelegate;
			if (opener == null || opener == s_dialogWatcher)
			{
				return;
			}
			s_dialogOpener = opener;
			s_dialogWatcher = info =>
			{
				++s_networkExceptionDialogs;
				Action close = info.closeDelegate;
				info.closeDelegate = () =>
				{
					--s_networkExceptionDialogs;
					if (close != null)
					{
						close();
					}
				};
				s_dialogOpener(info);
			};
			NetworkExceptionDialog.OpenDialogDelegate = s_dialogWatcher;
		}

		/// <summary>The TelrorexComm of the scene, or a resident one made now.</summary>
		private static TelrorexComm host
		{
			get
			{
				if (Instance == null)
				{
					GameObject go = new GameObject("TelrorexComm");
					DontDestroyOnLoad(go);
					go.AddComponent<TelrorexComm>();
				}
				return Instance;
			}
		}

		/// <summary>Sends the request from this object and waits for it; in_onSuccess gets the reply when it succeeded.</summary>
		private IEnumerator request<T>(ServerWebRequest in_request, bool in_isShowIndicator, Action<T> in_onSuccess) where T : ServerWebResponse
		{
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.showIndicator = in_isShowIndicator;
			comm.RequestComm(in_request, (bool success, ServerWebResponse response) =>
			{
				T typed_response = response as T;
				if (success && typed_response != null)
				{
					in_onSuccess(typed_response);
				}
			});
			while (comm.isCommunicating)
			{
				yield return null;
			}
			Destroy(comm);
		}

		private IEnumerator pre_login(bool in_isShowIndicator)
		{
			yield return SNManager.Instance.StartCoroutine(SNManager.Instance.Coroutine_CheckSnPreLogin(in_isShowIndicator));
			s_preLogin = ePreLogin.Done;
		}

		private IEnumerator send_tutorial_flag(GameDef.eTUTORIAL_FLAG_TYPE in_flag, bool in_isShowIndicator, Action in_callback, int in_isSkip)
		{
			yield return StartCoroutine(request<GameTutorialResponse>(GameTutorialRequest.Create((int)in_flag, in_isSkip), in_isShowIndicator, response =>
			{
				networkData.Set(response);
			}));
			if (in_callback != null)
			{
				in_callback();
			}
		}

		private IEnumerator game_start(Action in_onSuccess, Action in_onFailure, bool in_isTutorial, GameDef.eEVENT_TYPE in_eventType)
		{
			int event_id = 0;
			if (in_eventType != GameDef.eEVENT_TYPE.NONE && Event.eventType == in_eventType && !Event.isComplete)
			{
				event_id = Event.eventId;
			}
			long hiroba_id = HomeStatics.Instance != null ? HomeStatics.Instance.hirobaID : 0;

			bool started = false;
			yield return StartCoroutine(request<GameGameStartResponse>(
				GameGameStartRequest.Create(buyItemIdList.ToArray(), (int)in_eventType, event_id, hiroba_id, in_isTutorial ? 1 : 0),
				true,
				response =>
				{
					networkData.Set(response);
					started = true;
				}));

			if (started)
			{
				// The items are spent with this play; the list handed over by the item selection is let go.
				buyItemIdList = new List<int>();
				if (in_onSuccess != null)
				{
					in_onSuccess();
				}
			}
			else if (in_onFailure != null)
			{
				in_onFailure();
			}
		}

		/// <summary>Goes back to the title and waits for the scene change to end the caller.</summary>
		private static IEnumerator back_to_title()
		{
			host.ChangeStartSequence();
			while (true)
			{
				yield return null;
			}
		}

		/// <summary>The entry of a per-language name list for the language in use (the first one when the list is short).</summary>
		private static string localized(string[] in_names)
		{
			if (in_names == null || in_names.Length == 0)
			{
				return string.Empty;
			}
			int lang = LocalizationManager.GetLanguageId();
			return (lang >= 0 && lang < in_names.Length) ? in_names[lang] : in_names[0];
		}
	}
}
