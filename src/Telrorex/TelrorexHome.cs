/*
 * Runs the home screen window: notification badges, the current character model and name, a
 * looping banner carousel, the start buttons, and an animated ranking panel that switches between
 * a cast ranking and a friend ranking. UiAwake builds the banners, sets what is visible at start
 * and registers the window as the static Instance; the static wrappers use it and do nothing while
 * no window exists. reflect_parameters refreshes badges, rankings, character, start buttons and
 * the beginner mission from TelrorexComm.networkData. Ranking open and close steps run as
 * coroutines stored in m_scrollCoroutine, so a new switch is ignored while one is still running,
 * and m_rankingKind records which panel is open, with _num meaning none. The banner buttons, the
 * centering callback and the auto-move coroutine share the carousel index and the
 * m_reset_banner_move flag.
 */
using Telrorex;

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex {
/// <summary>ホーム.</summary>
public class TelrorexHome : UiWindow
{
	///<summary>キャスト一覧のバッジ.</summary>
	[System.Serializable] public class number_badge_t
	{
		public GameObject m_number;		///<スプライトのオブジェクト.
		public UILabel    m_label;
				
		/// <summary>
		/// Zero hides the badge, and any positive count shows it with the number capped at the text
		/// "99", so 150 displays as 99. A negative count turns the badge on but leaves the label
		/// text unchanged.
		/// </summary>
		public void SetNumber(int in_num)
		{
			if (in_num == 0){
				m_number.SetActive(false);
			}else{
				m_number.SetActive(true);
				if (in_num > 0){
					m_number.SetActive(true);
					m_label.text = (99 < in_num) ? "99" : in_num.ToString();
				}
			}
		}
	}
	///<ランキングのバッジ.
	[System.Serializable] public class notice_badge_t
	{
		public GameObject m_notice;		///<ランキングのオブジェクト.
		
		/// <summary>
		/// Turning the badge on also sets the child Animator's "on" bool, if there is one. Turning
		/// it off only deactivates the object and leaves the animator alone.
		/// </summary>
		public void SetNotice(bool in_notice)
		{
			m_notice.SetActive(in_notice);
			if (in_notice){
				Animator animator = m_notice.GetComponentInChildren<Animator>();
				if (animator != null){
					animator.SetBool("on", true);
				}
			}
		}
	}
	///<友人一覧.
	[System.Serializable] public class ranking_window_t
	{
		/// <summary>
		/// Holds two scroll view and grid pairs. gridScoreEvent and scrollViewScoreEvent are used
		/// instead of grid and scrollView while the friend ranking event is enabled.
		/// </summary>
		public GameObject root;
		public UILabel rankNum;
		public UIButton triggerButton;
		public UIScrollView scrollView;
		public UIGrid grid;
		public UIScrollView scrollViewScoreEvent;
		public UIGrid gridScoreEvent;
	}
	///<キャストアイコンランキング.
	[System.Serializable] public class cast_icon_t
	{
		public UILabel rank;
		public UISprite sprite;
	}
	///<キャストランキング.
	[System.Serializable] public class cast_window_t
	{
		public GameObject root;
		public GameObject normalRoot;
		public UILabel normalSpan;
		public GameObject totalizationRoot;
		public UILabel totalizationSpan;
		public UILabel totalizationInfo;
		/// <summary>
		/// update_cast_ranking reads indexes 0 to 4 of this array, so it needs at least five
		/// entries.
		/// </summary>
		public cast_icon_t[] cast_icon_list;
		public GameObject rankingPrefab;
	}
	
	///<ランキングセンタリング処理.
	private enum eRANKING_CENTERING_TYPE {TRANS = 0, TOP = 1, BOTTOM = 2};
	///<ランキングの種類.
	public enum eRankingKind {Cast = 0, Friend = 1, _num = 2};
	
	/*--- Inspector変数 ---*/
	[Header("- Badge")]
	[SerializeField] number_badge_t m_mailBadge;					///<プレゼントBOX.
	[SerializeField] number_badge_t m_invitationBadge;				///<招待状.
	[SerializeField] notice_badge_t m_castListBadge;				///<キャスト一覧.
	[SerializeField] notice_badge_t m_castRankingBadge;				///<キャストランキング.
	[SerializeField] notice_badge_t m_friendRankingBadge;			///<フレンドランキング.
	[SerializeField] notice_badge_t m_gachaBadge;					///<ガチャ.
	[SerializeField] notice_badge_t m_playBadge;					///<ルーレット.
	[SerializeField] notice_badge_t m_orderBadge;					///<ミッション.
	[SerializeField] notice_badge_t m_partyBadge;					///<フレンド.
	[SerializeField] notice_badge_t m_roomBadge;					///<ルーム.
	[SerializeField] GameObject m_pointShopBadgeObj;				///<ポイントショップバッジ用オブジェクト(notice_badge_tにくくれない為別オブジェクト)
	[SerializeField] notice_badge_t m_loginBadge;					///<ログインバッジ(未リンクバッジ)
	
	[Header("- RankingCommon")]
	[SerializeField] GameObject m_rankingListPrefab;				///<ランキングリスト.
	[SerializeField] GameObject m_rankingCellPrefab;				///<ランキングのセル.
	[SerializeField] GameObject m_rankingPartyPrefab;				///<ランキング情報無し.
	[SerializeField] GameObject m_rankingCellDummyPrefab;			///<ランキング情報無しのダミーセル.
	[SerializeField] GameObject m_rankingFriendInvPrefab;			///<ランキング友達招待の余白.
	[SerializeField] UILabel m_rankingTitle;						///<ランキングタイトルテキスト.
	[SerializeField] Animator m_rankingAnimator;					///<ランキングアニメ.
	
	[Header("- FriendRankingWindows")]
	[SerializeField] ranking_window_t m_friendRanking;				///<フレンドランキングウィンドウ.
	
	[Header("- CastRankingWindows")]
	[SerializeField] cast_window_t m_castRanking;					///<キャストランキングウィンドウ.
	
	[Header("- RankingFriendLable")]
	[SerializeField] GameObject m_rankingFriendRankRoot;           ///<ランキングの親オブジェクト
	[SerializeField] GameObject m_rankingFriendNoFriend;          ///<ランキング_友人がいない場合の表示

	[Header("- Character")]
	[SerializeField] UILabel m_charaName;							///<名前.
	[SerializeField] Transform m_charaRoot;							///<ルート.
	
	[Header("- Banner")]
	[SerializeField] GameObject m_bannerPrefab;						///<バナープレハブ.
	[SerializeField] UIScrollView m_bannerScrollView;				///<バナー用スクロールビュー.
    [SerializeField] GameObject m_bannerWrapObject;
	[SerializeField] GameObject m_bannerRoot;

	[Header("- BannerLamp")]
	[SerializeField] GameObject m_lampPrefab;						///<バナーランププレハブ.
	[SerializeField] UIGrid m_lampGrid;								///<バナーランプ用グリッド.
		
	[Header("- Menu")]
	[SerializeField] UIButton m_menuButton;

	[Header("- PlayButtonRoot")]
	[SerializeField] GameObject m_playButton;
	[SerializeField] GameObject m_playInvitationButton;
	[SerializeField] GameObject m_genericEventButton;
	[SerializeField] GameObject m_dialogEventPrefab;				///<イベントダイアログ.

	[Header("- PlayButtonSprite")]
	[SerializeField] UISprite m_playAdd;
	[SerializeField] UISprite m_playMul;
		
	[Header("- Tutorial")]
	[SerializeField] GameObject m_tutorialRoot;
	
	[Header("- Help")]
	[SerializeField] GameObject m_helpRoot;
	
	[Header("- Gacha")]
	public UIButton m_gachaButton;
	
	[Header("- InviteFriend")]
	[SerializeField] public GameObject m_invitePrefab;
	[SerializeField] public GameObject m_inviteNoTextPrefab;
	
	[Header("- Social")]
	[SerializeField] public GameObject m_freeDiamondRoot;

	[Header("- Play")]
	[SerializeField] UIButton m_playBtn;
	
	public bool playBtnInTutMode = false;
	
	[Header("- Event")]
	[SerializeField] GameObject m_eventCell;
	[SerializeField] GameObject m_eventParty;
	[SerializeField] Transform m_eventRoot;

	[Header("- Mission")]
	[SerializeField] GameObject m_dailyMissionBonus;
	
	[Header("- BeginnerMission")]
	[SerializeField] GameObject m_beginnerMissionRoot;
	[SerializeField] UILabel m_beginnerMissionLabel;
	[SerializeField] GameObject m_beginnerBonusObj;
	[SerializeField] UISprite m_beginnerBonusIcon;
	[SerializeField] UILabel m_beginnerBonusAmount;
	
	[Header("- PartyFriend")]
	[SerializeField] GameObject m_partyFriendPrefab;
	[SerializeField] GameObject m_partyFriendInvitePrefab;
	
	[Header("- FirstInformation")]
	[SerializeField] GameObject m_firstInformation;
	
	/*--- 変数 ---*/
	private int m_dollCharaId;										///<キャラクター.
	private GameObject m_doll;
	private Animator m_doll_animator;
	private Coroutine m_coroutine_set_character;
	/// <summary>
	/// Stays false from the moment a new character load starts until coroutine_set_character
	/// finishes. wait_set_character polls it through SetCharacterDone before it marks the window
	/// prepared.
	/// </summary>
	private bool m_set_character_done;
	
	/// <summary>
	/// Number of banners created by the last initialize_banner, at most 10. The left and right
	/// buttons wrap their index with it.
	/// </summary>
	private int m_banner_num;
	private List<GameObject> m_banner = new List<GameObject>();
	
	private List<GameObject> m_lamp_base = new List<GameObject>();
	private List<Transform> m_lamp = new List<Transform>();
	/// <summary>
	/// Set by manual banner moves and drag starts. auto_move_banner consumes it and restarts its
	/// countdown.
	/// </summary>
	private bool m_reset_banner_move;
	private Coroutine m_auto_move_coroutine;

	/// <summary>
	/// _num means no ranking panel is open. open_scroll sets the shown kind, and close_scroll puts
	/// it back to _num once the close animation state is reached.
	/// </summary>
	private eRankingKind m_rankingKind = eRankingKind._num;
	
	/// <summary>
	/// Extra object placed under the friend ranking root when ranking consent is off. It is
	/// destroyed at the start of every update_friend_ranking so that old content does not stay in
	/// place while the list rebuilds.
	/// </summary>
	private GameObject m_rankingAddition;
	private GameObject m_rankingEventObj;
	private Coroutine m_scrollCoroutine;
	
	/// <summary>
	/// The player's own cell in the friend ranking. open_scroll_friend centres on it when the
	/// centering type is TRANS.
	/// </summary>
	private Transform m_myRankingTransform;
	private eRANKING_CENTERING_TYPE m_rankingCenteringType;
	
	/// <summary>
	/// Set by OnClickCastRankling from the tapped icon's position, just before the cast ranking
	/// detail window is pushed.
	/// </summary>
	private int m_castRankingCharacterId;

	/*--- プロパティ ---*/
	private static TelrorexHome _instance = null;
	public static TelrorexHome Instance
	{
		get{
			return _instance;
		}
		
		set{
			_instance = value;
		}
	}
	/// <summary>
	/// Only this check and the null checks in the static wrappers protect callers that run while
	/// the home window is absent.
	/// </summary>
	public static bool Exists {get{ return (_instance != null);}}

	public UIButton PlayButton { get { return m_playBtn; } }

	public bool SetCharacterDone { get { return m_set_character_done; } }
	public eRankingKind rankingKind { get { return m_rankingKind; } }
	public Animator rankingAnimator { get { return m_rankingAnimator; } }
	
	public int castRankingCharacterId { get { return m_castRankingCharacterId; } }

	/// <summary>初期化.</summary>
	protected override void UiAwake()
	{
		// The base UiAwake runs first. Instance is assigned only at the end of this method, so the
		// static wrappers stay no-ops until the initial setup is done.
		base.UiAwake();
		initialize_banner();
		
		// チュートリアルボタンを消す.
		if(TelrorexComm.networkData.CheckTutorialFlagChallengeAll()) m_tutorialRoot.SetActive(false);
		else m_tutorialRoot.SetActive(true);
		m_freeDiamondRoot.SetActive (true);
		
		// ランキングを非表示.
		m_friendRanking.root.SetActive(false);
		m_castRanking.root.SetActive(false);
		// _num chooses the generic "HOME_RANKING" title used while no ranking panel is open.
		set_ranking_title(eRankingKind._num);

		if (TelrorexComm.networkData.isFirstMissionClearAll) {
			m_firstInformation.SetActive(false);
		} else {
			m_firstInformation.SetActive(true);
			// インフォメーションボタンを光らせる.
			m_firstInformation.GetComponentInChildren<Animator>().SetBool("on", true);
		}

		Instance = this;

	}
	
	/// <summary>
	/// Recentres the carousel on the first banner and starts a wait that sets selfPrepared once the
	/// character model has finished loading.
	/// </summary>
	protected override void onStartPreparing()
	{
		
		reset_banner();
		StartCoroutine(wait_set_character());
	}
	protected override void UiOnDestroy()
	{
		// Clearing Instance first turns every static wrapper into a no-op while the rest of the
		// teardown runs.
		Instance = null;

		if (m_doll != null){
			GameObject.Destroy(m_doll);
			m_doll = null;
		}

		// The character asset bundle is released only when an id was recorded, so the load done in
		// set_character is matched by this unload.
		if (m_dollCharaId > 0){
			unload_doll(m_dollCharaId);
		}
		
		if(0 < m_banner.Count){
			foreach(GameObject obj in m_banner) {
				GameObject.Destroy(obj);
			}
			m_banner.Clear();
		}
		
		if(0 < m_lamp_base.Count){
			foreach(GameObject lamp in m_lamp_base) {
				GameObject.Destroy(lamp.gameObject);
			}
			m_lamp_base.Clear();
		}
		m_lamp.Clear();

		// イベントセルを削除する
		if( m_rankingEventObj != null )
		{
			GameObject.Destroy( m_rankingEventObj );
			m_rankingEventObj = null;
		}
	}
	
	public static void ReflectParametersAtHome()
	{
		if (Exists){
			Instance.reflect_parameters();
		}
	}
	
	/// <summary>ログインバッジ更新</summary>
	public static void UpdateLoginBadge()
	{
		if( null != Instance )
		{
			Instance.update_login_badge();
		}
	}
	
	/// <summary>バッジ状態変更.</summary>
	public static void SetBadge()
	{
		if (Exists){
			Instance.set_badge();
		}
	}

	public static void InitializeBanner()
	{
		if (Exists){
			Instance.initialize_banner();
		}
	}
	
	/// <summary>
	/// The centred banner's name is its index written with two digits, for example "03". Going left
	/// from index 0 wraps to the last banner, so with 4 banners it moves to index 3. The flag
	/// restarts the auto-move countdown.
	/// </summary>
	public void OnBannerButtonLeft()
	{
		UICenterOnChild centerOnChild = m_bannerWrapObject.GetComponent<UICenterOnChild>();
		GameObject center_obj = centerOnChild.centeredObject;
		int banner_index = System.Convert.ToInt32(center_obj.name);
		if(banner_index == 0){
			banner_index = m_banner_num - 1;
		}
		else {
			--banner_index;
		}
		
		set_lamp(banner_index);
		centerOnChild.CenterOn(m_banner[banner_index].transform);
		m_reset_banner_move = true;
	}
	
	/// <summary>
	/// The shared step below is also used by the auto-move coroutine. Only a user press sets the
	/// flag that restarts the countdown.
	/// </summary>
	public void OnBannerButtonRight()
	{
		on_banner_button_right();
		m_reset_banner_move = true;
	}
	
	private void on_banner_button_right()
	{
		UICenterOnChild centerOnChild = m_bannerWrapObject.GetComponent<UICenterOnChild>();
		GameObject center_obj = centerOnChild.centeredObject;
		// Going right from the last index wraps to 0, so with 4 banners, index 3 moves to 0.
		int banner_index = System.Convert.ToInt32(center_obj.name);
		if(banner_index >= m_banner_num - 1){
			banner_index = 0;
		}
		else {
			++banner_index;
		}
		
		set_lamp(banner_index);
		centerOnChild.CenterOn(m_banner[banner_index].transform);
	}
	
	/// <summary>ボタン状態変更.</summary>
	public static void SetButtonEnable(bool in_enabled, bool in_not_fade = false)
	{
		if (Exists){
			// Util.SetEnableButtons receives the whole window GameObject, so it applies to every
			// button under it.
			Util.SetEnableButtons(Instance.gameObject, in_enabled, in_not_fade);
		}
	}
	
	/// <summary>ガチャボタンのenable切り替え.</summary>
	public static void SetEnableGachaButton(bool in_enabled)
	{
		if(null != Instance) {
			Instance.m_gachaButton.isEnabled = in_enabled;
		}
	}
	
	/// <summary>プレイボタンのenable切り替え.</summary>
	public static void SetEnablePlayButton(bool in_enabled)
	{
		if(null != Instance) {
			Instance.m_playBtn.isEnabled = in_enabled;
		}
	}
	
	public void OnDollClick()
	{
		if (m_doll_animator != null){
			m_doll_animator.SetBool("greeting", true);
		}
	}

	public void OnPlayClick()
	{
		on_play_click(Home.ePlayMode.Normal);
	}
	
	public void OnEventPlayClick()
	{
		on_play_click(Home.ePlayMode.Event);
	}
		
	/// <summary>リピート用.</summary>
	public void OnPressPlay()
	{
		// In tutorial mode a single press is consumed only to clear the flag, and no play flow
		// starts. An open event play dialog takes priority over a normal play start.
		if (playBtnInTutMode){
			playBtnInTutMode = false;
		}
		else if(TelrorexComm.Event.isOpenEventPlayDialog) {
			HomeManager.PushUiReq(m_dialogEventPrefab, Home.ePushUiAction.Overlay);
		}
		else {
			HomeManager.playMode = Home.ePlayMode.Normal;
			HomeManager.PushSelectItemUiReq(Home.ePushUiAction.ClosePreviousWindow);
		}
	}
	
	public void OnInvitationPlayClick()
	{
		HomeManager.Instance.StartInvitationPlay();
	}

	public void OnClickTutorial()
	{
		PuzzleTutorialManager.ChangePuzzleTutorial(PuzzleTutorialManager.eStartType.HomeButton);
	}
	
	public void OnClickHelp()
	{
		gogame.GoWrap.INSTANCE.showMenu();	
	}
	
	public void OnClickMultiplay()
	{
		HomeManager.Instance.StartQuickPlay();
		// The invite overlay with campaign text is shown only while the invite campaign is active.
		// Otherwise the variant without that text is used.
		GameObject prefab = m_invitePrefab;
		if( ! TelrorexComm.networkData.isInviteCampaignActive )
			prefab = m_inviteNoTextPrefab;
		HomeManager.PushUiReq(prefab, Home.ePushUiAction.Overlay);
	}

	public void OnClickRoom()
	{
		RoomSequence.ChangeRoom();
	}
	
	public void SwitchRankingRival()
	{
		// A switch request is ignored while another ranking transition coroutine is still stored
		// in m_scrollCoroutine.
		if(m_scrollCoroutine == null){
			m_scrollCoroutine = StartCoroutine(switch_ranking(eRankingKind.Cast));
		}
	}

	public void SwitchRankingFriend()
	{
		if(m_scrollCoroutine == null){
			m_scrollCoroutine = StartCoroutine(switch_ranking(eRankingKind.Friend));
		}
	}
	
	public void PlayFromHiroba(long in_hiroba_id, int in_rule_id)
	{
		HomeManager.Instance.PlayFromHiroba(in_hiroba_id, in_rule_id);
	}
	
	public void OnCloseRankingButton()
	{
		// Does nothing when no panel is open or a transition is already running.
		if(m_rankingKind != eRankingKind._num){
			if( m_scrollCoroutine == null )
			{
				m_scrollCoroutine = StartCoroutine(close_ranking_button (m_rankingKind));
			}
		}
	}

	public void OnClickEvent()
	{
		string url = TelrorexComm.networkData.GetURL(NetworkData.eURL.Event);
		UiWindowFactory.OpenWebView( LocalizationManager.Get( "MENU_EVENT"), url );
	}
	
	
	public void OnClickInformation()
	{
		string url = TelrorexComm.networkData.GetURL(NetworkData.eURL.Information);
		UiWindowFactory.OpenWebView( LocalizationManager.Get( "MENU_INFO"), url );
	}
	
	public void OnClickFriend()
	{
		StartCoroutine(partyLogin(false));
	}
	
	public void OnClickInvite()
	{
		StartCoroutine(partyLogin(true));
	}
	
	/// <summary>
	/// in_num is a position in ranking_character_id_list, the same order as the five cast icons.
	/// The detail window reads the stored id back through castRankingCharacterId.
	/// </summary>
	public void OnClickCastRankling(int in_num)
	{
		m_castRankingCharacterId = TelrorexComm.networkData.castRankingInfo.ranking_character_id_list[in_num];
		HomeManager.PushUiReq( m_castRanking.rankingPrefab, Home.ePushUiAction.Overlay );
	}

	public void OnClickCastRankingHelp()
	{
		var url = TelrorexComm.networkData.GetCommonURL ("cast_ranking_help");
		UiWindowFactory.OpenWebView( LocalizationManager.Get( "HOME_CAST_RANKING_HELP"), url, "INFO_WINDOW_CLOSE_1", false);
	}
	
	public void OnClickGenericEventButton()
	{
		GameDef.eEVENT_TYPE eventType = TelrorexComm.Event.eventType;
		// Collection events open the collection box overlay. Every other event type goes through
		// the event play flow, which sends travel events to their own stage select.
		switch (eventType) {
			case GameDef.eEVENT_TYPE.COLLECTION:
				GameObject prefab = HomeContainer.GetUiPrefab(Home.eUiPrefab.CollectionBox);
				HomeManager.PushUiReq(prefab, Home.ePushUiAction.Overlay);
				break;

			default:
				OnEventPlayClick();
				break;
		}
	}
	
	/// <summary>
	/// Only the first cell with a matching user_id is changed. Cells in gridScoreEvent are not
	/// searched.
	/// </summary>
	public void GrayoutHeart(int in_user_id) {
		foreach (Transform child in m_friendRanking.grid.GetChildList()) {
			HomeFriendCell cell = child.GetComponent<HomeFriendCell>();
			if (cell.m_ref_data.user_id == in_user_id) {
				cell.GrayoutHeart();
				break;
			}
		}
	}

	/// <summary>ウィンドウが起動された時に呼ばれます.</summary>
	private void OnUiWindowWake()
	{
		// 切断画面表示中はパラメータ更新をしない.
		if (SingletonBase<HomeResultManager>.Exists
			&& HomeResultManager.Instance.m_isCommDisconnect)
		{
			return;
		}
		
		HomeStatus.ReflectParameters();
	}

	/// <summary>ウィンドウが終了された時に呼ばれます.</summary>
	private void OnUiWindowSleep()
	{
	}
	
	/// <summary>
	/// Refreshes every part of the home screen from networkData. An open ranking panel is closed
	/// first, so the rankings are rebuilt while hidden and its state starts again from _num.
	/// </summary>
	private void reflect_parameters()
	{
		set_badge();
		
		bool noahStatus = true;
		if (noahStatus) {
			ranking_event_disp();
		} 

		if(m_rankingKind != eRankingKind._num){
			StartCoroutine(close_scroll(m_rankingKind));
		}

		// The ranking event cell from ranking_event_disp is created before this, and
		// update_friend_ranking picks the event grid and offsets from the same
		// isFriendRankingEventEnable flag.
		update_friend_ranking(noahStatus);
		update_cast_ranking();
		HomeHighscore.Set(TelrorexComm.networkData.weeklyHighscore);
		set_character(TelrorexComm.currentCharaId, TelrorexComm.currentCharacterBase.sprite_id);
		select_start_button();
		set_beginner_mission();
	}
	
	/// <summary>
	/// The sprite id is passed on so the play button sprites are changed together with the model
	/// once the new character has loaded.
	/// </summary>
	private void set_character(int in_charaId, int in_spriteId)
	{
		if(m_dollCharaId != in_charaId)
		{
			m_set_character_done = false;
			
			// The old model is destroyed and its bundle unloaded before the id changes, so
			// UiOnDestroy and later calls unload only the id that is loaded now.
			Util.SafeDestroy( ref m_doll );

			if (m_dollCharaId > 0) {
				unload_doll(m_dollCharaId);
			}

			m_dollCharaId = in_charaId;
			
			// A load still running for the previous character is stopped, so it cannot place a
			// model after this newer request.
			if(m_coroutine_set_character != null) {
				StopCoroutine (m_coroutine_set_character);
			}
			m_coroutine_set_character = StartCoroutine(coroutine_set_character (in_charaId, in_spriteId));
		}
	}
	
	private void unload_doll(int in_id)
	{
		CommonContainer.AssetBundle.Character.UnloadRequest(in_id);
		Framework.AssetBundleManager.UnloadExec();
	}

	/// <summary>
	/// The model and play button sprites are set only when CommonContainer exists. The name label
	/// and the done flag are always updated, so wait_set_character still finishes when the
	/// container is absent.
	/// </summary>
	private IEnumerator coroutine_set_character(int in_charaId, int in_spriteId)
	{
		// コンテナが生成済みの場合のみキャラクターを読み込む
		if( SingletonBase<CommonContainer>.Exists )
		{
			CommonContainer.AssetBundle.Character.AddRequest(in_charaId);
			// Waits until the requested character bundle has been loaded from storage or
			// downloaded before creating the model from it.
			yield return StartCoroutine( Framework.AssetBundleManager.LoadStorageOrDownloadExec() );
			
			m_doll = CommonContainer.InstantiateCharacter(in_charaId);
			if (m_doll != null){
				m_doll.transform.SetParent(m_charaRoot, false);
				m_doll_animator = m_doll.GetComponent<Animator>();
				if (m_doll_animator != null){
					m_doll_animator.Play("character_mot_stay");
				}
			}
			
			// HOMEプレイ時キャラセット
			CommonContainer.SetSpriteName(m_playAdd, in_spriteId);
			CommonContainer.SetSpriteName(m_playMul, in_spriteId);
		}
		
		CharacterBase chara_base = TelrorexComm.GetCharacterBase(in_charaId);
		// The language id is clamped to the range of the names array. For example, language 3 with
		// only two names gives index 1.
		int languageId = Mathf.Clamp (LocalizationManager.GetLanguageId (), 0, (chara_base.names.Length - 1));
		m_charaName.text = chara_base.names [languageId];
		m_set_character_done = true;
	}
	
	/// <summary>
	/// Both friend grids are emptied every time, so changing between the normal and event layouts
	/// leaves no old cells behind. With no entries the method returns early and sets no centering
	/// type. With consent off it shows the party prefab instead of cells.
	/// </summary>
	private void update_friend_ranking(bool in_noah_agree = true)
	{
		List<Transform> child_list;
		child_list = m_friendRanking.grid.GetChildList();
		foreach(Transform tf in child_list){
			m_friendRanking.grid.RemoveChild(tf);
			GameObject.Destroy(tf.gameObject);
		}
		
		if (m_friendRanking.gridScoreEvent != null) {
			child_list = m_friendRanking.gridScoreEvent.GetChildList();
			foreach(Transform tf in child_list){
				m_friendRanking.gridScoreEvent.RemoveChild(tf);
				GameObject.Destroy(tf.gameObject);
			}
		}
		
		// ランキング設定.
		int top_offset = 2;
		int bottom_offset = 3;
		UIScrollView scrollView = m_friendRanking.scrollView;
		UIGrid grid = m_friendRanking.grid;
		if (in_noah_agree && TelrorexComm.networkData.isFriendRankingEventEnable ) {
			top_offset = 1;
			bottom_offset = 1;
			scrollView = m_friendRanking.scrollViewScoreEvent;
			grid = m_friendRanking.gridScoreEvent;
		}
		
		// ランキング内容が切り替わるときのスクロールの挙動のために
		// ランキング友達カウントを一度ここで削除する
		if( m_rankingAddition != null )
		{
			GameObject.Destroy( m_rankingAddition );
			m_rankingAddition = null;
		}
		
		List<NetworkData.ranking_data_t> ranking_list = TelrorexComm.networkData.weeklyScoreList;
		int size = ranking_list.Count;
		if (size == 0) {
			// 一人の時.
			m_friendRanking.rankNum.text = "~~";
			// The grid is not repositioned here, because both grids were already emptied above.
			return;
		}
		else {
			if (in_noah_agree == false) {
				m_rankingAddition = SingletonBase<UiManager>.Instance.Instantiate(m_rankingPartyPrefab, "home", m_friendRanking.root.transform);
				m_rankingFriendRankRoot.SetActive (false);
				m_rankingFriendNoFriend.SetActive (true);
				return;
			} else {
			// 自分の順位情報を上にだす.
				m_rankingFriendRankRoot.SetActive (true);
				m_rankingFriendNoFriend.SetActive (false);
				int self_rank = 0; int self_index = 0;
				int index = 0;
				foreach (NetworkData.ranking_data_t ranking_data in ranking_list) {
					// セル生成.
					GameObject obj = HomeContainer.CreateUi(m_rankingCellPrefab, grid.transform);
					HomeFriendCell cell = obj.GetComponent<HomeFriendCell>();
					cell.m_ref_data = ranking_data;
					cell.rankingKind = eRankingKind.Friend;
					
					// The player's own entry gets the local name and character and is remembered
					// for centering, with its rank shown in rankNum.
					if(ranking_data.user_id == TelrorexComm.userData.user_id) {
						m_myRankingTransform = obj.transform;
						cell.isMyself = true;
						cell.m_ref_data.name = TelrorexComm.userData.name;
						cell.m_ref_data.use_character_id = TelrorexComm.userData.use_character_id;
						self_rank = ranking_data.ranking;
						self_index = index;
					}
					++index;
				}
				m_rankingCenteringType = eRANKING_CENTERING_TYPE.TRANS;
				// Example with 10 entries and offsets 2 and 3: positions 0 and 1 give TOP,
				// positions 8 and 9 (above 10 - 3) give BOTTOM, and the rest are centred. If the
				// player is not in the list, self_index stays 0, which gives TOP.
				if(self_index < top_offset){
					m_rankingCenteringType = eRANKING_CENTERING_TYPE.TOP;
				}else if(self_index > (ranking_list.Count - bottom_offset)){
					m_rankingCenteringType = eRANKING_CENTERING_TYPE.BOTTOM;
				}
				
				m_friendRanking.rankNum.text = self_rank.ToString();
				// The friend invite spacer cell goes after all ranking cells and only for Facebook
				// logins, so it falls at the end of the grid.
				if (SingletonBase<SNManager>.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK) { 
					HomeContainer.CreateUi (m_rankingFriendInvPrefab, grid.transform);
				}
			}
		}
		// Reposition lays out the new cells, and ResetPosition then moves the scroll view back to
		// its start for the new content.
		grid.Reposition();
		scrollView.ResetPosition();
	}
	
	private void update_cast_ranking()
	{
		CastRankingInfo data = TelrorexComm.networkData.castRankingInfo;
		if(data == null) {
			return;
		}
		
		// Both the normal and the totalization views show the same term text.
		string span_str = string.Format(Localization.Get("HOME_CAST_RANKING_SPAN"), data.term_str);
		m_castRanking.normalSpan.text = span_str;
		m_castRanking.totalizationSpan.text = span_str;
		
		// Runs for exactly five icon slots. A slot beyond the length of a data list keeps its
		// previous rank text or sprite.
		for(int i = 0; i < 5; ++i){
			cast_icon_t icon_ui = m_castRanking.cast_icon_list[i];
			
			if(data.now_ranking_list.Length > i){
				int rank = data.now_ranking_list[i].rank;
				// A negative rank is shown as "--" inside the localized rank format.
				icon_ui.rank.text = string.Format(Localization.Get("HOME_CAST_RANKING_RANK"), ((rank >= 0) ? rank.ToString() : "--"));
			}
			
			if(data.ranking_character_id_list.Length > i){
				Framework.Generic.Pair<UIAtlas, string> pair;
				pair = CommonContainer.FindMiddleIconSpriteData(data.ranking_character_id_list[i]);
				icon_ui.sprite.atlas = pair.first;
				icon_ui.sprite.spriteName = pair.second;
			}
		}
	}
	
	/// <summary>
	/// Only English, Thai, Simplified Chinese and Traditional Chinese change the number. For
	/// English the suffix is picked from the last digit, so 21 becomes "21" plus the HOME_UNIT_ST
	/// text. Thai puts the unit text before the number with a space. Chinese uses HOME_UNIT as a
	/// format string. All other languages return the plain digits.
	/// </summary>
	public string convert_RankingPosition(int value)
	{
		string ret = value.ToString();
		int languageId = LocalizationManager.GetLanguageId();
		switch(languageId)
		{
		case (int)GameDef.eLANGUAGE.EN:
			string unit = LocalizationManager.Get ("HOME_UNIT_TH");
			if( (value % 10) == 1) {
				unit = LocalizationManager.Get ("HOME_UNIT_ST");
			}
			else if( (value % 10) == 2) {
				unit = LocalizationManager.Get ("HOME_UNIT_ND");
			}
			else if( (value % 10) == 3) {
				unit = LocalizationManager.Get ("HOME_UNIT_RD");
			}
			ret = value + unit;
			break;
		case (int)GameDef.eLANGUAGE.TH:
			string unit_prefix = LocalizationManager.Get ("HOME_UNIT");
			ret = ( unit_prefix + " " + value.ToString());
			break;
		case (int)GameDef.eLANGUAGE.SC:
		case (int)GameDef.eLANGUAGE.TC:
			string unit_format = LocalizationManager.Get ("HOME_UNIT");
			ret = string.Format (unit_format, value);
			break;
		default :
			break;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Rebuilds the carousel from bannerDataList. The old banners, lamps and the auto-move
	/// coroutine are removed first, and the wrap content and scroll view are reset while empty so
	/// that no old layout remains.
	/// </summary>
	private void initialize_banner()
	{
		m_bannerRoot.SetActive(true);
		
		// バナーをすべて破棄.
		foreach(GameObject game_obj in m_banner) {
			GameObject.Destroy(game_obj);
		}
		m_banner.Clear();
		
		NGUITools.DestroyChildren(m_bannerWrapObject.transform);
		
		UIWrapContent wrapContent = m_bannerWrapObject.GetComponent<UIWrapContent>();
		wrapContent.SortAlphabetically();
		wrapContent.WrapContent();
		
		m_bannerScrollView.ResetPosition();
		m_bannerScrollView.InvalidateBounds();
		
		UICenterOnChild centerOnChild = m_bannerWrapObject.GetComponent<UICenterOnChild>();
		// Clears the current centre target while no banners exist.
		centerOnChild.CenterOn(null);
		
		// ランプをすべて破棄.
		foreach(GameObject lamp in m_lamp_base) {
			m_lampGrid.RemoveChild(lamp.transform);
			GameObject.Destroy(lamp);
		}
		m_lamp_base.Clear();
		foreach(Transform lamp in m_lamp) {
			GameObject.Destroy(lamp);
		}
		m_lamp.Clear();

		// 再配置.
		m_lampGrid.repositionNow = true;
		m_lampGrid.Reposition();
		
		if(m_auto_move_coroutine != null) {
			StopCoroutine(m_auto_move_coroutine);
			m_auto_move_coroutine = null;
		}
		

		Transform wrap_tf = m_bannerWrapObject.transform;
		m_banner_num = 0;
		// Only banners that UiBanner.IsActiveBanner accepts are created, and creation stops at 10.
		// Each banner is named with its index in two digits ("00" to "09"), so alphabetical
		// sorting keeps creation order and the button handlers can parse the name back into an
		// index.
		foreach (BannerData bannerData in TelrorexComm.networkData.bannerDataList){
			if (UiBanner.IsActiveBanner(bannerData)) {
				GameObject game_obj = SingletonBase<UiManager>.Instance.Instantiate(m_bannerPrefab, "home", wrap_tf);
				m_banner.Add(game_obj);
				
				game_obj.name = m_banner_num.ToString("D2");
				UiBanner banner = game_obj.GetComponent<UiBanner>();
				banner.bannerData = bannerData;
				++m_banner_num;
				if (m_banner_num >= 10) {
					break;
				}
			}
		}

		// With no active banners the whole carousel is hidden, and no lamps, callbacks or
		// auto-move are set up.
		if (m_banner_num <= 0) {
			m_bannerRoot.SetActive(false);
			return;
		} 

		UIWrapContent wrap = m_bannerWrapObject.GetComponent<UIWrapContent>();
		UICenterOnChild center = m_bannerWrapObject.GetComponent<UICenterOnChild>();
		wrap.SortAlphabetically();
		wrap.WrapContent();
		
		m_bannerScrollView.ResetPosition();
		m_bannerScrollView.InvalidateBounds();

		// Starts on the first child, which after the sort is banner "00", matching lamp 0 set
		// below.
		center.CenterOn(wrap_tf.GetChild(0));

		// ランプ追加.
		Transform lamp_grid = m_lampGrid.transform;
		for(int count = 0; count < m_banner_num; ++count) {
			GameObject obj = SingletonBase<UiManager>.Instance.Instantiate(m_lampPrefab, "home", lamp_grid);
			m_lamp_base.Add(obj);
			// The lamp prefab must contain a child at "banner_lamp/lamp". That child is toggled to
			// mark the current banner, while the base object stays visible.
			Transform lamp = obj.transform.Find ("banner_lamp/lamp");
			m_lamp.Add (lamp);
		}
		
		//初回処理.
		m_lampGrid.repositionNow = true;
		m_lampGrid.Reposition();
		set_lamp (0);
		// Callbacks are attached only after lamps exist, so on_center_banner and set_lamp always
		// have a lamp list that matches the banners.
		center.onCenter = on_center_banner;
		m_bannerScrollView.onDragStarted = on_drag_started;
		
		// 自動移動.
		m_auto_move_coroutine = StartCoroutine (auto_move_banner ());
	}
	
	
	/// <summary>
	/// Finds the banner by its name and lights the lamp at the same index. A name that is not found
	/// gives -1, and set_lamp then turns every lamp off.
	/// </summary>
	private void on_center_banner(GameObject obj){
		int index = m_banner.FindIndex(d => d.name == obj.name);
		set_lamp (index);
	}
	private void on_drag_started(){
		m_reset_banner_move = true;
	}

	/// <summary>
	/// Turns on only the lamp at lamp_num and turns off any other lamp that is active. An index out
	/// of range leaves all lamps off.
	/// </summary>
	private void set_lamp(int lamp_num)
	{
		int index = 0;
		foreach(Transform lamp in m_lamp) {
			GameObject obj = lamp.gameObject;
			if(index == lamp_num)
			{
				obj.SetActive(true);
			}
			else if(obj.activeSelf)
			{
				obj.SetActive(false);
			}
			index ++;
		}
	}
	
	private void reset_banner(){
		if(m_banner.Count > 0) {
			UICenterOnChild center = m_bannerWrapObject.GetComponent<UICenterOnChild>();
			center.CenterOn(m_banner[0].transform);
		}
	}
	
	/// <summary>
	/// The first automatic step waits 5 seconds of unscaled time, and later steps come every 3
	/// seconds. When a manual move or drag sets the flag, the inner loop ends and the outer loop
	/// restarts the wait at 5 seconds. Unscaled time keeps the carousel moving while timeScale is
	/// changed.
	/// </summary>
	private IEnumerator auto_move_banner()
	{
		while (true) {
			float wait_time = 5.0f;
			while (true) {
				if(m_reset_banner_move) {
					m_reset_banner_move = false;
					break;
				}
				yield return new WaitForEndOfFrame();
				wait_time -= Time.unscaledDeltaTime;
				if(wait_time <= 0){
					on_banner_button_right();
					wait_time = 3.0f;
				}
			}
		}
	}

	/// <summary>
	/// Choosing the panel that is already open closes it instead. Otherwise an open panel is closed
	/// first and then the requested one is opened. The event cell is hidden during the change and
	/// shown again only when the friend ranking ends up open.
	/// </summary>
	private IEnumerator switch_ranking(eRankingKind in_kind)
	{
		if(m_rankingKind == in_kind)
		{
			yield return StartCoroutine(close_ranking_button (in_kind));
			yield break;
		}
		
		// 先にイベントセルを非表示にする
		if( m_rankingEventObj != null )
		{
			m_rankingEventObj.SetActive( false );
		}
		
		if(m_rankingKind != eRankingKind._num)
		{
			// The open panel is the other kind: 1 minus the enum value maps Cast (0) to Friend (1)
			// and Friend (1) to Cast (0).
			yield return StartCoroutine(close_scroll((eRankingKind)(1- (int)in_kind)));
		}
		set_ranking_title(in_kind);
		yield return StartCoroutine(open_scroll(in_kind));
		
		// Cleared before the event cell is shown again, so the next ranking button press can start
		// a new transition.
		m_scrollCoroutine = null;
		
		if( in_kind == eRankingKind.Friend 
		 && m_rankingEventObj != null )
		{
			m_rankingEventObj.SetActive( true );
		}
	}
	
	private IEnumerator close_ranking_button(eRankingKind in_kind)
	{
		// 先にイベントセルを非表示にする
		if( m_rankingEventObj != null )
		{
			m_rankingEventObj.SetActive( false );
		}
		
		yield return StartCoroutine(close_scroll (in_kind));
		set_ranking_title(eRankingKind._num);
		
		// This also releases the guard when switch_ranking called this coroutine to close the
		// panel that was already open.
		m_scrollCoroutine = null;
		
		// イベントセルを表示する
		if( m_rankingEventObj != null )
		{
			m_rankingEventObj.SetActive( true );
		}
	}
	
	private IEnumerator open_scroll(eRankingKind in_kind)
	{
		m_rankingKind = in_kind;
		// m_rankingKind is set before the animation ends, so a close requested during
		// reflect_parameters still knows which panel to hide.
		m_rankingAnimator.SetBool("open", true);
		
		// Polls once per frame until layer 0 reaches a state tagged "open". The animator
		// controller must have such a tag, or this loop never ends.
		while(!m_rankingAnimator.GetCurrentAnimatorStateInfo(0).IsTag ("open")){
			yield return null;
		}
		
		if(in_kind == eRankingKind.Friend) {
			yield return StartCoroutine(open_scroll_friend());
		}else{
			open_scroll_cast();
		}
	}
	
	private IEnumerator open_scroll_friend()
	{
		m_friendRanking.root.SetActive(true);
		
		UIGrid grid = m_friendRanking.grid;
		UIScrollView scrollView = m_friendRanking.scrollView;
		// Uses the same event flag as update_friend_ranking to choose the grid pair, so it scrolls
		// the grid that was filled.
		if (TelrorexComm.networkData.isFriendRankingEventEnable) {
			grid = m_friendRanking.gridScoreEvent;
			scrollView = m_friendRanking.scrollViewScoreEvent;
		}
		// The panel is kept invisible for two frames. The grid first lays out and the scroll view
		// then jumps to its target, so neither step is seen.
		scrollView.GetComponent<UIPanel> ().alpha = 0;
		
		yield return null;
		
		scrollView.ResetPosition();
		if(m_rankingCenteringType == eRANKING_CENTERING_TYPE.TRANS){
			UICenterOnChild center = grid.gameObject.GetComponent<UICenterOnChild>();;
			// A very large spring strength makes CenterOn snap at once to the player's cell.
			// Setting it back to 0 afterwards stops any further pull on later drags.
			center.springStrength = 100000.0f;
			center.CenterOn(m_myRankingTransform);
			center.springStrength = 0;
		}else{
			// 上限か下限に移動する.
			float amount = 0.0f;
			if(m_rankingCenteringType == eRANKING_CENTERING_TYPE.BOTTOM){
				amount = 1.0f;
			}
			// Vertical drag amount 0 is the top of the list and 1 is the bottom, matching the TOP
			// and BOTTOM centering types.
			scrollView.SetDragAmount(0, amount, false);
		}
		yield return null;
		scrollView.GetComponent<UIPanel> ().alpha = 1;
	}
	
	private void open_scroll_cast()
	{
		m_castRanking.root.SetActive(true);
		
		CastRankingInfo data = TelrorexComm.networkData.castRankingInfo;
		// Only an ACTIVE status shows the normal view. Missing data or any other status shows the
		// totalization view.
		if(data != null && data.status == (int)GameDef.eCAST_RANKING_STATUS.ACTIVE) {
			m_castRanking.normalRoot.SetActive(true);
			m_castRanking.totalizationRoot.SetActive(false);
		}
		else {
			m_castRanking.normalRoot.SetActive(false);
			m_castRanking.totalizationRoot.SetActive(true);
		}
	}
	
	private IEnumerator close_scroll(eRankingKind in_kind)
	{
		if(in_kind == eRankingKind.Friend) {
			m_friendRanking.root.SetActive(false);
		}else{
			m_castRanking.root.SetActive(false);
		}
		m_rankingAnimator.SetBool("close", true);
		
		while(!m_rankingAnimator.GetCurrentAnimatorStateInfo(0).IsTag ("close")){
			yield return null;
		}
		
		// The kind goes back to _num only once the close animation state is reached, so
		// m_rankingKind still names the panel during the close.
		m_rankingKind = eRankingKind._num;
	}
	
	private void update_login_badge()
	{
		// The badge is shown while no social account is stored in SaveContext.SNAccount.
		m_loginBadge.SetNotice( string.IsNullOrEmpty( SaveContext.SNAccount ) );
	}
	
	private void set_badge()
	{
		NetworkData network = TelrorexComm.networkData;
		
		
		// ログインバッジを更新
		update_login_badge();
		
		// プレゼント・招待状.
		m_mailBadge.SetNumber(network.presentNum);
		m_invitationBadge.SetNumber(network.invitationNum);
		
		List<CharacterData> own_chara_list = TelrorexComm.networkData.ownCharacterDataList;
		
		// キャスト一覧.
		bool notice_flag = ( !network.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.CHARACTER_MAIN) 
			|| (!network.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.CHARACTER_SUB) && own_chara_list.Count > 1));
			
		// 新キャラフラグだったら、No1 バッヂ.
		if (!notice_flag) notice_flag = own_chara_list.Exists(d => d.new_flg == 1);
		// キャラストーリー.
		if (!notice_flag) notice_flag = own_chara_list.Exists(d => d.new_story_flg == 1);
		// 上限解放.
		if (!notice_flag) notice_flag = own_chara_list.Exists(d => d.level_cap.put_on == 1);
		m_castListBadge.SetNotice(notice_flag);
		
		// ガチャ.
		m_gachaBadge.SetNotice( !network.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.HOME_GACHA) ||   TelrorexComm.networkData.isGachaBadgeActive);
		// ルーレット.
		m_playBadge.SetNotice( !network.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.HOME_ITEM) );
		// ミッション.
		m_orderBadge.SetNotice( network.orderNum > 0 || !network.CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE.MISSION_FIRST) );
		// ランキング.
		m_castRankingBadge.SetNotice(false);
		m_friendRankingBadge.SetNotice(false);
		//ミッションボーナスバッジ.
		m_dailyMissionBonus.SetActive( network.isDailyMissionBonus );

		// フレンド.
		m_partyBadge.SetNotice( TelrorexComm.networkData.partyFriendRequestNum > 0 || TelrorexComm.networkData.newFriendNum > 0 );

		// ポイントショップ.
		m_pointShopBadgeObj.SetActive( network.isPointShopNewItem );
		// ルーム.
		m_roomBadge.SetNotice(network.isRoomNewItem);
		
	}
	
	private void select_start_button()
	{
		// The normal play button is always shown. The generic event button is shown for collection
		// and travel events when the event base has a positive icon_flg. The invitation play
		// button is shown when there is at least one invitation.
		bool isActivatePlayBtn = true;
		bool isActivateEventBtn = false;
		bool isActivateInvitationBtn = false;
		bool isActivateTravelEventBtn = false;
		
		if( TelrorexComm.networkData.eventBase.icon_flg > 0 )
		{
			switch( TelrorexComm.Event.eventType )
			{
			case GameDef.eEVENT_TYPE.COLLECTION:
				isActivateEventBtn = true;
				break;
				
			case GameDef.eEVENT_TYPE.TRAVEL:
				isActivateTravelEventBtn = true;
				break;
					
			default:
				break;
			}
		}
		
		if( TelrorexComm.networkData.invitationNum > 0 )
		{
			isActivateInvitationBtn = true;
		}
		
		m_playButton.SetActive( isActivatePlayBtn );
		m_genericEventButton.SetActive ( isActivateEventBtn || isActivateTravelEventBtn );
		// HomeEventBtnDeco.Activate is called only when the event button is visible, so the button
		// must carry that component.
		if (m_genericEventButton.activeSelf) {
			var evDeco = m_genericEventButton.GetComponent<HomeEventBtnDeco> ();
			evDeco.Activate ();
		}

		m_playInvitationButton.SetActive( isActivateInvitationBtn );
	}
	
	private void set_beginner_mission()
	{
		if ( ! TelrorexComm.networkData.isBeginnerMissionComplete )
		{
			m_beginnerMissionRoot.SetActive(true);
			
			List<MissionData> list = TelrorexComm.networkData.beginnerMissionList;
			// Sorted by ascending id so that the first entry is the current mission. When the
			// beginner missions are not complete, the list must hold at least one entry.
			list.Sort( delegate( MissionData a, MissionData b ){ return a.id - b.id; } );
			MissionData bm_data = list[ 0 ];
			
			if( bm_data.is_clear == 1 )
			{
				m_beginnerMissionLabel.text = LocalizationManager.Get( "HOME_BEGINNER_TODAY_CLEAR" );
				m_beginnerBonusObj.SetActive( false );
			}
			else
			{
				// The target is formatted with "#,0", so 12000 becomes "12,000" under a culture
				// that groups digits with commas.
				m_beginnerMissionLabel.text = string.Format(
				LocalizationManager.Get( "HOME_BEGINNER_MISSION_TARGET" ), bm_data.clear_value.ToString("#,0") );
				
				m_beginnerBonusObj.SetActive( true );
				m_beginnerBonusIcon.spriteName = HomeStatics.PrizeNameToSpriteName( ( GameDef.ePRIZE_TYPE )bm_data.prize_type, bm_data.prize_id );
				m_beginnerBonusAmount.text = string.Format(
				LocalizationManager.Get( "HOME_BEGINNER_MISSION_BONUS" ), bm_data.prize_num.ToString() );
			}
		}
		else
		{
			m_beginnerMissionRoot.SetActive(false);
		}
	}
	
	private void on_play_click(Home.ePlayMode in_play_mode)
	{
		// The event type is cleared to NONE for normal play so no event type stays from an earlier
		// event play. Travel events go to their own stage select, and every other mode goes to
		// item select.
		HomeManager.playMode = in_play_mode;
		GameDef.eEVENT_TYPE eventType = GameDef.eEVENT_TYPE.NONE;
		if(in_play_mode == Home.ePlayMode.Event) {
			eventType = TelrorexComm.Event.eventType;
		}
		HomeManager.eventType = eventType;
		if(eventType == GameDef.eEVENT_TYPE.TRAVEL) {
			// 専用ステージ選択画面へ
			HomeManager.PushUiReq(HomeContainer.GetUiPrefab(Home.eUiPrefab.TravelEventStageSelect), Home.ePushUiAction.ClosePreviousWindow);
		} else {
			HomeManager.PushSelectItemUiReq(Home.ePushUiAction.ClosePreviousWindow);
		}
	}
	
	/// <summary>
	/// Rebuilds the friend ranking event cell from scratch. After this m_rankingEventObj exists
	/// only while the friend ranking event is enabled, which is what the ranking coroutines check
	/// before hiding or showing it.
	/// </summary>
	private void ranking_event_disp() {
		
		if( m_rankingEventObj != null ) {
			GameObject.Destroy( m_rankingEventObj );
			m_rankingEventObj = null;
		}
		
		// 友人ランキングイベント.
		if( TelrorexComm.networkData.isFriendRankingEventEnable ) {
			// 共通のセルを使用する
			m_rankingEventObj = HomeContainer.CreateUi(m_eventCell, m_eventRoot);
			EventTheatherWeekCell evCell = m_rankingEventObj.GetComponent<EventTheatherWeekCell>();
			evCell.ev_data = TelrorexComm.networkData.friendRankingEventData;
		}
	}
	
	/// <summary>
	/// Any kind other than Cast or Friend, such as _num, keeps the generic HOME_RANKING title.
	/// </summary>
	private void set_ranking_title(eRankingKind in_kind)
	{
		string code = "HOME_RANKING";
		switch(in_kind)
		{
		case eRankingKind.Cast:
			code = "HOME_CAST_RANKING";
			break;
		
		case eRankingKind.Friend:
			code = "HOME_FRIEND_RANKING";
			break;
		}
		
		m_rankingTitle.text = LocalizationManager.Get(code);
	}

	private IEnumerator wait_set_character()
	{
		// Polls every frame. Because set_character loads the model only when the character id
		// changes, this finishes once a load for the current character has completed.
		while(!SetCharacterDone) {
			yield return null;
		}
		
		selfPrepared = true;
	}
	
	private IEnumerator partyLogin(bool isInvite){
		yield return null;
	}
}

}
