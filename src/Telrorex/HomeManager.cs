/*
 * Runs the home scene as a singleton MonoBehaviour. Start chooses a path from
 * HomeStatics.m_startup: Begin goes through the splash logo, the optional intro movie, the first
 * download and the title step, and every other startup goes straight to the prepare step. Update
 * ticks a TinyMode each frame whose current step is one of the seq_* methods, and steps hand over
 * to each other through m_seqMode.Req. Coroutines do the long-running work, while the steps poll
 * shared flags such as m_isCommandExecuting, m_isInitialized, m_childBusy and m_start_seq_yet.
 * Startup popups are queued during prepare and pushed to UiManager one at a time.
 */
using Telrorex;

using Framework;

using System;

using System.Collections;

using System.Collections.Generic;

using System.IO;

using UnityEngine;


namespace Telrorex
{

/// <summary>
/// Static accessors such as playMode, eventType, bgm and PushButtonIDReq reach SingletonBase
/// Instance directly, unlike isInitialized, which checks Exists first, so callers should use them
/// only while a HomeManager is alive.
/// </summary>
public class HomeManager : SingletonBase< HomeManager >

{



	//	=== const variables


	//	=== public variables

	[ArrayEnumLabel( typeof(ePrefab) )]

	public GameObject[] m_prefabArray;



	[Space( 8.0f )]

	public BGM m_bgm = null;


	/// <summary>
	/// Splash logo objects. Start activates logoObj only on the first run (LogoMain.hasShown
	/// false), and Update destroys it once logo reports IsDone.
	/// </summary>
	public GameObject logoObj;

	public LogoMain logo;

	/// <summary>
	/// Intro movie objects. Update activates the movie after the logo only when
	/// SaveContext.showIntroMovie is nonzero; otherwise Start or Update removes it.
	/// </summary>
	public GameObject movieObj;

	public OpeningMovieMainFenvebex movie;

	/// <summary>
	/// True while the logo plays. seq_prepare and coroutine_prepare hold back on this and
	/// isInMovie, so no home UI or scene change happens over the splash.
	/// </summary>
	bool isInLogo = false;

	bool isInMovie = false;

	/// <summary>
	/// When set, seq_main ignores the Escape key entirely, including window, dialog and exit
	/// handling.
	/// </summary>
	public static bool s_disableBackButton;



	//	=== private variables

	bool m_isInitialized = false;

	/// <summary>
	/// Exists only on the Begin path, where Start instantiates the Curtain prefab; its presence
	/// routes prepare and tutorial init through the curtain-opening steps before the main step.
	/// </summary>
	TitleCurtain m_titleCurtain;

	/// <summary>
	/// Holds the step that Update runs every frame; Req swaps in another step, and callers pass
	/// null while a scene change or network callback takes over.
	/// </summary>
	TinyMode m_seqMode = new TinyMode();

	/// <summary>
	/// Busy flag shared by steps and coroutines. While it is true, push_button_id_req and
	/// push_ui_req drop requests, and seq_prepare and seq_tutorial_initialize use its false-to-true
	/// edge to start their coroutine just once.
	/// </summary>
	bool m_isCommandExecuting = false;



	/// <summary>
	/// Last accepted button id. seq_title and seq_main read it and reset it to Invalid on every
	/// tick that UiManager is idle.
	/// </summary>
	Home.eButtonID m_pushButtonID = Home.eButtonID.Invalid;

	/// <summary>
	/// Dialog steps open a dialog when this is null and set it back to null once they have a
	/// result, so null means the next tick opens a fresh dialog.
	/// </summary>
	UiDialogHandle m_dialog_handle = null;

	/// <summary>
	/// Touch effects spawned by show_touch_effect; Update drops entries that are destroyed or
	/// inactive.
	/// </summary>
	List<GameObject> m_touch_efc_obj_list = new List<GameObject>();

	/// <summary>
	/// Tutorial pointer arrow, created on demand by InitializeArrow and moved by show_arrow.
	/// </summary>
	GameObject m_arrowObj = null;



	/// <summary>
	/// seq_tutorial_main starts after_game_tutorial while this is false; initialize_section sets it
	/// at the coroutine's start, so the coroutine is not started twice.
	/// </summary>
	bool m_tutorialInProgress = false;

	bool m_tutorialGameEnd = false;

	/// <summary>
	/// Set when HomeStatics asked to skip the tutorial; home_tutorial_end sends it as 1 or 0 with
	/// the tutorial flag.
	/// </summary>
	bool m_skip_tutorial = false;

	/// <summary>
	/// While true, seq_main runs its one-off entry checks (tutorial, queued popups, unfinished
	/// puzzle, gacha guide) before it handles buttons. The flag is cleared only at the end of a
	/// full entry pass and is set again by every path that returns to seq_main from prepare,
	/// curtain, puzzle failure or the purchase tutorial.
	/// </summary>
	bool m_start_seq_yet = true;

	/// <summary>
	/// Backing store for tutorialPurchaseGacha. It is static, so the value carries over to the
	/// HomeManager created on the next home scene load.
	/// </summary>
	static bool m_tutorialPurchase;
	public static readonly int OSHIRASE_DEFAULT = -1;
	/// <summary>
	/// PlayerPrefs key under which SetOshiraseUID also stores the last seen list uid.
	/// </summary>
	public static readonly string OSHIRASE_UID = "home/oshirase";
	public static readonly int INFORMATION_DEFAULT = -1;
	/// <summary>
	/// PlayerPrefs key under which SetInformationUID also stores the last seen uid.
	/// </summary>
	public static readonly string INFORMATION_UID = "home/information";

	/// <summary>
	/// Backing store for tutorialPurchaseGachaStep, also static. This class sets it only to 2, and
	/// co_tutorial_purchase waits until it reaches 5, so that wait ends only when another writer of
	/// the public property advances it.
	/// </summary>
	static int m_tutorialPurchaseStep = -1;

	/// <summary>
	/// Does nothing when no HomeManager exists. If home was entered with
	/// is_starting_from_cast_selection set (coroutine_prepare sends the player to cast selection),
	/// the flag is cleared and the home scene reloads with the Home startup. Otherwise the current
	/// scene is backed out of and the purchase tutorial is started on this instance.
	/// </summary>
	public static void DoTutorialPurchase()
	{
		if( SingletonBase< HomeManager >.Instance != null )
		{
			if (SingletonBase< HomeManager >.Instance.is_starting_from_cast_selection)
			{
				SingletonBase< HomeManager >.Instance.is_starting_from_cast_selection = false;
				HomeManager.ChangeHome( Home.eStartup.Home );
			}
			else
			{
				SceneManager.BackScene(0.5f,true,true,true);
				SingletonBase< HomeManager >.Instance._DoTutorialPurchase();
			}
		}
	}

	/// <summary>
	/// Repeats seq_main's check: a chosen tutorial character (id above 0) with a tutorial step
	/// below 2 forces the purchase gacha on and marks the gacha as not done. For example, character
	/// 3 at step 1 enters; character 0 enters only if tutorialPurchaseGacha was already true.
	/// m_isCommandExecuting is cleared because seq_tutorial_purchase starts its coroutine only
	/// while it is false.
	/// </summary>
	void _DoTutorialPurchase()
	{
		m_tutorialGameEnd = false;
		int tutorial_chara = TelrorexComm.networkData.CheckTutorialCharacter();
		if(tutorial_chara >0 && TelrorexComm.networkData.GetTutorialStep() < 2)
		{
			tutorialPurchaseGacha = true;
			m_tutorialDoGacha     = false;;
		}
		if(tutorialPurchaseGacha)
		{
			if(m_tutorialDoGacha == false)
			{
				m_isCommandExecuting = false;

				SingletonBase< HomeStatics >.Instance.m_startup = Home.eStartup.Tutorial;

				m_seqMode.Req( seq_tutorial_purchase );
			}
			return;
		}
	}


	//	=== properties

	public static bool isInitialized
	{
		// False while no instance exists; true after coroutine_prepare or co_tutorial_initialize
		// has finished.
		get { return ( SingletonBase< HomeManager >.Exists ) ? ( SingletonBase< HomeManager >.Instance.m_isInitialized ) : ( false ); }
	}



	/// <summary>
	/// Also true while UiManager is still running a command, so home requests wait for both this
	/// class and the UI stack.
	/// </summary>
	public bool isCommandExecuting
	{
		get { return ( m_isCommandExecuting ) || ( UiManager.IsExecutingCommand ); }
	}
	public bool tutorialGameEnd
	{

		get { return m_tutorialGameEnd;}
		set {m_tutorialGameEnd = value;}

	}



	/// <summary>
	/// Reads and writes the static field, so setting it on one instance is visible to later
	/// instances.
	/// </summary>
	public bool tutorialPurchaseGacha
	{

		get { return m_tutorialPurchase;}
		set {m_tutorialPurchase = value;}

	}

	/// <summary>
	/// Also static. DoTutorialPurchase, cast_selection and coroutine_prepare set it to 2 before
	/// cast selection, and co_tutorial_purchase waits for 5.
	/// </summary>
	public int tutorialPurchaseGachaStep
	{

		get { return m_tutorialPurchaseStep;}
		set {m_tutorialPurchaseStep = value;}

	}

	bool m_tutorialHeartEnd = false;
	/// <summary>
	/// co_tutorial_purchase clears this and waits until something sets it true after the heart
	/// purchase.
	/// </summary>
	public bool tutorialHeartEnd
	{

		get { return m_tutorialHeartEnd;}
		set {m_tutorialHeartEnd = value;}

	}

	//gacha done
	bool m_tutorialDoGacha = false;

	bool m_tutorialBuyHeart = false;
	/// <summary>
	/// True during the heart-buying part of the purchase tutorial; cleared after the buy_heart step
	/// has been sent.
	/// </summary>
	public bool tutorialBuyHeart
	{
		get { return m_tutorialBuyHeart;}
		set {m_tutorialBuyHeart = value;}
	}

	/// <summary>
	/// Returns the arrow without creating it, so it is null until InitializeArrow has run.
	/// </summary>
	public GameObject arrorObj
	{
		get { return m_arrowObj; }
	}

	/// <summary>
	/// seq_main holds its entry pass and button handling while m_childBusy is set, and pushing a
	/// startup popup sets it. Whatever closes that popup must call this to let the next queued
	/// popup through.
	/// </summary>
	public void ClearChildBusy()
	{
		m_childBusy = false;
	}

	bool m_childBusy = false;
	/// <summary>
	/// Values index m_prefabArray through get_prefab, so the inspector array order must follow this
	/// enum. UNUSED_003 holds its slot; removing it would shift NameInput and every later index.
	/// </summary>
	public enum ePrefab
	{
		LoginGroup,
		Button,
		ButtonLogin,
		Curtain,
		UNUSED_003,
		NameInput,
		NameConfirm,
		PasswordInput,
	}

	Home.ePlayMode m_playMode;
	/// <summary>
	/// Static shortcut to the instance field. PushSelectItemUiReq reads it and forces Normal when a
	/// hiroba id is set.
	/// </summary>
	public static Home.ePlayMode playMode
	{
	    get { return SingletonBase<HomeManager>.Instance.m_playMode; }
	    set { SingletonBase<HomeManager>.Instance.m_playMode = value; }
	}

	Network.GameDef.eEVENT_TYPE m_eventType;
	/// <summary>
	/// Passed to RequestGameStart in seq_puzzle; PlayFromHiroba resets it to NONE.
	/// </summary>
	public static Network.GameDef.eEVENT_TYPE eventType
	{
	    get { return SingletonBase<HomeManager>.Instance.m_eventType; }
	    set { SingletonBase<HomeManager>.Instance.m_eventType = value; }
	}

	public static BGM bgm
	{
		get { return ( SingletonBase< HomeManager >.Instance.m_bgm ); }
	}

	/// <summary>
	/// Set when prepare disables the home and status buttons for startup popups, so seq_main
	/// re-enables them exactly once on its entry pass.
	/// </summary>
	bool m_disabledButtons = false;

	/// <summary>
	/// Set by ClearStartPrefabCue and cleared only on prepare's popup branch; while it is set,
	/// seq_main skips the gacha guide.
	/// </summary>
	bool m_clearStartPrefabCueOn = false;
	//	=== methods
	protected override void OnSingletonAwake()
	{
		//ポーズを解除する
		Util.Unpause();

		//アチーブメント送信再開
		SNManager.Instance.ResumeAchievementSync();

		// Counts home scene loads. coroutine_prepare shows Information only when this equals 2,
		// and Oshirase and Hiroba only when it equals 3; on any other visit count they are not
		// queued.
		SingletonBase< HomeStatics >.Instance.m_playedTimes++;
	}

	/// <summary>
	/// Runs as a coroutine. The logo and movie setup finishes before the startup branch, and the
	/// Begin branch waits on the downloads before handing off to seq_title.
	/// </summary>
	IEnumerator Start()
	{
		isInLogo = false;
		isInMovie = false;
		// First run of the process: the fixed asset bundles are downloaded before the logo is
		// activated.
		if(!LogoMain.hasShown)
		{
			LogoMain.hasShown = true;
			yield return StartCoroutine( DownloadUtil.FirstDownload( AssetBundleData.eMODE.FIXED ) );
			logoObj.SetActive(true);
			isInLogo = true;
			if(Framework.SaveContext.showIntroMovie == 0)
			{
				// With the intro movie off, only the logo runs; Update then clears the fade itself
				// when the logo finishes.
				UnityEngine.Object.Destroy(movieObj);
				movie = null;
			}
		}
		else
		{
			// On later loads the splash objects are removed and nulled, so Update's logo and movie
			// checks stay false.
			if(logoObj != null)
			{
				UnityEngine.Object.Destroy(logoObj);
				logo = null;
				logoObj = null;
			}
			if(movieObj != null)
			{
				UnityEngine.Object.Destroy(movieObj);
				movie = null;
				movieObj = null;
			}
		}

		SoundLoaderActivator.Activate( Framework.sound.eKind.SE );
		LoadingIndicatorFenvebex.SetMode( LoadingIndicatorFenvebex.eMode.Normal );

		// Begin path: title screen, pre-login and first download. Every other startup skips to
		// seq_prepare.
		if( SingletonBase< HomeStatics >.Instance.m_startup == Home.eStartup.Begin )
		{
			//	=== ここからBegin用の処理です。

			//先にBGMを止める
			BgmManagerBase.Stop();

			// The language id is updated in two halves around the download; this pre step runs
			// before the fonts are requested.
			yield return StartCoroutine( LocalizeFontHelper.Instance.PreUpdateLanguageId() );

			//通信中でなければリクエストを開始する
			if(!TelrorexComm.DonePreLoginRequest()){
				StartCoroutine( TelrorexComm.PreLoginRequest(false) );
			}

			//	呼んでおかないとEventSystemが反応しない。
			GameObject go = GameObject.Instantiate( get_prefab(ePrefab.Curtain) );

			// Parents the curtain under this object with worldPositionStays false, so it keeps the
			// prefab's local layout.
			go.transform.SetParent( this.transform, false );

			m_titleCurtain = go.GetComponent< TitleCurtain >();



			//タイトルコンテナで描画開始
			CommonContainer.Title.Show();



			//Fade準備
			string sn_account = SaveContext.SNAccount;
			// Queues a button press with no tap: with m_isCommandExecuting false at this point,
			// push_button_id_req stores the id and marks busy. seq_title then moves on when
			// UiManager is idle, with m_needLoginOnStart true only when an SN account is saved.
			if(string.IsNullOrEmpty(sn_account))
			{
				PushButtonIDReq(Home.eButtonID.Start);
			}
			else
			{
				PushButtonIDReq(Home.eButtonID.StartLogin);
			}

			// While the logo plays, the fade is set to solid white at once; otherwise the screen
			// fades to clear and the coroutine waits for it.
			if(isInLogo)
			{
				Fade.SetColor(Color.white);
			}
			else
			{
				Fade.Start(Color.clear);
				while( !Fade.IsDone )
				{
					yield return null;
				}
			}

			//	初期DL
			yield return StartCoroutine( DownloadUtil.FirstDownload( AssetBundleData.eMODE.DOWNLOAD, progressBarPrefab: CommonContainer.GetPrefab(CommonContainer.ePrefab.ProgressBar), callback: () => {

				//フォントを読み込む
				AssetBundleDownload.Instance.AddDownloadCategory(SingletonBase<LocalizeFontHelper>.Instance.GetFontCat());

				//制服(chara_def)
				AssetBundleManager.LoadStorageOrDownloadCategory("chara_def");

				// Queued from the download callback together with the font category and chara_def,
				// so the home assets join the first download.
				HomeContainer.LoadReq();
			} ) );

			// Finishes the language update after the download that fetched the font category.
			yield return StartCoroutine( LocalizeFontHelper.Instance.PostUpdateLanguageId() );

			//	Beginはここで待ち状態に入る。



			//	--- Titleルーチン
			m_seqMode.Req( seq_title );

			//	--- 再び Beginルーチンに戻ってくる。
		}
		else
		{
			//	=== ここからBegin以外用の処理です。

			m_isCommandExecuting = false;

			//	--- Prepareルーチン
			m_seqMode.Req( seq_prepare );
		}
	}



	/// <summary>
	/// Per frame, in order: logo and movie transitions, one sequence step, touch effect pruning,
	/// then throttling of background downloads by input.
	/// </summary>
	void Update()
	{
		// Needs logo to be non-null while isInLogo is true. When the logo ends, either the movie
		// starts or the white fade set in Start is cleared.
		if(isInLogo && logo.IsDone)
		{
			isInLogo = false;
			UnityEngine.Object.Destroy(logoObj);
			logo = null;
			if(Framework.SaveContext.showIntroMovie != 0)
			{
				movieObj.SetActive(true);
				isInMovie = true;
			}
			else
			{
				Framework.Fade.SetColor(Color.clear);
			}
		}
		if(isInMovie && movie.IsDone)
		{
			isInMovie = false;
			UnityEngine.Object.Destroy(movieObj);
			movie = null;
		}
		// Runs the current seq_* step with the framework's delta time.
		m_seqMode.Exec( Util.deltaTime );

		if( m_touch_efc_obj_list.Count > 0 )
		 {
			 // Drops effects that were destroyed or deactivated, so the list holds only live ones.
			 m_touch_efc_obj_list.RemoveAll( (go) => ( go == null ) || ( go != null && !go.activeSelf ) );
		}

		// Holding mouse button 0 or pressing Escape resets the idle timer and suspends Generic00
		// background downloads. For example, after a release at t=0 the downloads resume on the
		// first frame where the unscaled idle time exceeds 5.0 seconds.
		if(Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape))
		{
			m_noTouchCounter = .0f;
			AssetBundleBackgroundDL.Suspend(AssetBundleBackgroundDL.eCategory.Generic00);
		}
		else
		{
			m_noTouchCounter += Time.unscaledDeltaTime;
			if( m_noTouchCounter > 5.0f )
			{
				AssetBundleBackgroundDL.Resume(AssetBundleBackgroundDL.eCategory.Generic00);
			}
		}
	}
	/// <summary>
	/// BGM id paused on focus loss, or None if no player existed.
	/// </summary>
	sound.eBGM_ID currentMusic;

	/// <summary>
	/// On focus loss, the game is paused along with the first BGM id, in enum order, that has a
	/// player; on regain it is resumed if that player still exists. Only one track is tracked.
	/// </summary>
	void OnApplicationFocus( bool focusStatus )
	{
		if( focusStatus )
		{
			Util.Unpause();

			if(Framework.CriBgmManager<sound.eBGM_ID>.IsPlayerExisting(currentMusic))
			{
				Framework.CriBgmManager<sound.eBGM_ID>.Resume(currentMusic);
			}
		}
		else
		{
			Util.Pause();

			currentMusic = sound.eBGM_ID.None;
			foreach(sound.eBGM_ID music in Enum.GetValues(typeof(sound.eBGM_ID)))
			{
				if(Framework.CriBgmManager<sound.eBGM_ID>.IsPlayerExisting(music))
				{
					currentMusic = music;
					Framework.CriBgmManager<sound.eBGM_ID>.Pause(music);
					break;
				}
			}
		}
	}



	/// <summary>
	/// Undoes the scene's global state: the application-level download suspension is set, Generic00
	/// is resumed in case Update left it suspended, the home atlas is released, achievement sync is
	/// paused and the title UI is closed. Each step is guarded where the manager may already be
	/// gone.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		AssetBundleBackgroundDL.SuspendByApplication();
		AssetBundleBackgroundDL.Resume(AssetBundleBackgroundDL.eCategory.Generic00);

		CommonContainer.AtlasFileDeinitiallizeHome();
		//アチーブメント送信一時停止する
		if(SNManager.Instance != null){
			SNManager.Instance.PauseAchievementSync();
		}

		if(CommonContainer.Exists)
		{
			CommonContainer.Title.Hide();
		}



		//	強制クローズ
		if(SingletonBase< UiManager >.Exists)
		{
			UiManager.Release( "home_title" );
		}

	}

	/// <summary>
	/// The startup value must be stored in HomeStatics before the scene loads, because Start reads
	/// it to choose its path.
	/// </summary>
	public static void ChangeHome( Home.eStartup in_startup )
	{
		SingletonBase< HomeStatics >.Instance.m_startup = in_startup;
		SceneManager.ChangeScene("home", SceneManager.Type.Level, true, 0.5f, false, true, true, true);
	}
	/// <summary>
	/// With no account id, the puzzle tutorial starts as a first play. Otherwise the account id is
	/// given to the GoWrap and OpenIAB SDKs and home reloads with Begin.
	/// </summary>
	public static void ChangeTitle()
	{
		if(string.IsNullOrEmpty(LoginManager.accountID)){
			PuzzleTutorialManager.ChangePuzzleTutorial(PuzzleTutorialManager.eStartType.FirstPlay);
		}else{
			gogame.GoWrap.INSTANCE.setGuid(LoginManager.accountID);
			OnePF.OpenIAB.setGameUserId(LoginManager.accountID);
			ChangeHome(Home.eStartup.Begin);
		}
	}
	/// <summary>
	/// Static entry point for button presses; dropped while isCommandExecuting is true.
	/// </summary>
	public static void PushButtonIDReq( Home.eButtonID in_buttonID )
	{
		SingletonBase< HomeManager >.Instance.push_button_id_req( in_buttonID );
	}

	/// <summary>
	/// Static entry point for opening a UI; dropped before initialization or while busy.
	/// </summary>
	public static void PushUiReq( GameObject in_uiPrefab, Home.ePushUiAction in_pushUiAction = Home.ePushUiAction.Overlay )
	{
		SingletonBase< HomeManager >.Instance.push_ui_req( in_uiPrefab, in_pushUiAction );
	}

	/// <summary>
	/// Sent as a Close button id, so like any button id it is ignored while isCommandExecuting is
	/// true.
	/// </summary>
	public static void PopUiReq()
	{
		PushButtonIDReq( Home.eButtonID.Close );
	}

	/// <summary>
	/// Chooses the item selection screen. A positive hirobaID makes the play free and forces Normal
	/// mode. Event mode costs TelrorexComm.Event.consumptionStamina, and other modes cost 1. For
	/// example, event cost 3 with stamina 2 shows NoLife, and Normal with stamina 0 shows NoLife. A
	/// TRAVEL event with enough stamina picks a boost variant, and other event types keep
	/// SelectItem.
	/// </summary>
	public static void PushSelectItemUiReq( Home.ePushUiAction in_pushUiAction = Home.ePushUiAction.Overlay )
	{
		Home.eUiPrefab prefabName = Home.eUiPrefab.SelectItem;

		int cost = 1;
		if(SingletonBase< HomeStatics >.Instance.hirobaID > 0)
		{
			cost = 0;
			playMode = Home.ePlayMode.Normal;
		}
		else if(playMode == Home.ePlayMode.Event)
		{
			cost = TelrorexComm.Event.consumptionStamina;
		}
		Network.StaminaData staminaData = TelrorexComm.staminaData;
		if(cost > 0 && staminaData.stamina < cost)
		{
			prefabName = Home.eUiPrefab.NoLife;
		}
		else if(playMode == Home.ePlayMode.Event)
		{
			Network.GameDef.eEVENT_TYPE eventType = TelrorexComm.Event.eventType;
			switch(eventType)
			{
				case Network.GameDef.eEVENT_TYPE.TRAVEL:
					if (TelrorexComm.Event.isBoostByCast)
					{
						prefabName = Home.eUiPrefab.TravelSelectItem_BoostByCast;
					}
					else
					{
						prefabName = Home.eUiPrefab.TravelSelectItem_BoostByItem;
					}
					break;
			}
		}

		GameObject uiPrefab = HomeContainer.GetUiPrefab( prefabName );
		PushUiReq( uiPrefab, in_pushUiAction );
	}

	/// <summary>
	/// Yields to the end of each frame until neither this class nor UiManager is busy.
	/// </summary>
	public IEnumerator WaitCommandExecuting()
	{
		while( isCommandExecuting )
		{
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Creates the arrow once, hidden, from the pool on the MiddleHigh panel, and returns the same
	/// object on later calls.
	/// </summary>
	public GameObject InitializeArrow()
	{
		if(m_arrowObj == null)
		{
			m_arrowObj = instantiate_by_ui( HomeContainer.GetUiPrefab( Home.eUiPrefab.UiArrow ), UiManager.ePanel.MiddleHigh );
			m_arrowObj.SetActive( false );
		}
		return m_arrowObj;
	}

	/// <summary>
	/// Records the latest Oshirase list uid in HomeStatics and in PlayerPrefs; coroutine_prepare
	/// compares against it to decide whether Oshirase is new.
	/// </summary>
	public void SetOshiraseUID()
	{
		SingletonBase< HomeStatics >.Instance.m_oshirase_uid = TelrorexComm.networkData.homeInformation.disp_uid_info_list;

		// セーブの改修より前はplayerprefsに値を保存するようにします
		PlayerPrefs.SetInt(HomeManager.OSHIRASE_UID, TelrorexComm.networkData.homeInformation.disp_uid_info_list);
	}

	/// <summary>
	/// Records the latest information uid in HomeStatics and in PlayerPrefs; prepare's Information
	/// check compares against it.
	/// </summary>
	public void SetInformationUID()
	{
		SingletonBase< HomeStatics >.Instance.m_information_uid = TelrorexComm.networkData.homeInformation.disp_uid;

		// セーブの改修より前はplayerprefsに値を保存するようにします
		PlayerPrefs.SetInt(HomeManager.INFORMATION_UID, TelrorexComm.networkData.homeInformation.disp_uid);
	}

	public void StartQuickPlay() {}

	public void StartInvitationPlay(){
	}


	/// <summary>
	/// Clears any event mode and stores the hiroba parameters, then opens item selection, where a
	/// positive HomeStatics.hirobaID makes the play free.
	/// </summary>
	public void PlayFromHiroba(long in_hiroba_id, int in_rule_id)
	{
		m_playMode = Home.ePlayMode.Normal;
		m_eventType = Network.GameDef.eEVENT_TYPE.NONE;

		SingletonBase< HomeStatics >.Instance.SetHirobaParameter(in_hiroba_id, in_rule_id);

		PushSelectItemUiReq();
	}


	//ホームに送られてくるクリアリクエストが1個になったので、ポップアップの数は累積する形に変更する必要がある
	Queue<GameObject> m_startupPrfabCue = new Queue<GameObject>();
	/// <summary>
	/// Drops all queued startup popups and sets the flag that stops seq_main from opening the gacha
	/// guide on this visit.
	/// </summary>
	public void ClearStartPrefabCue()
	{
		m_startupPrfabCue.Clear();
		m_clearStartPrefabCueOn = true;
	}
	//		=== private functions

	void push_button_id_req( Home.eButtonID in_buttonID )
	{
		// Close goes straight to UiManager without marking busy. Any other id is stored and marks
		// busy until a step clears m_isCommandExecuting.
		if( !isCommandExecuting )
		{
			//	通信中が無く、各自の処理でボタンID処理をしない場合は。

			switch( in_buttonID )
			{
			case Home.eButtonID.Close:
				UiManager.CommandReq( UiManager.eCommand.Close );
				break;

			default:
				m_isCommandExecuting = true;
				m_pushButtonID = in_buttonID;
				break;
			}

		}
	}

	void push_ui_req( GameObject in_uiPrefab, Home.ePushUiAction in_pushUiAction )
	{
		// Before m_isInitialized, or while busy, the request is dropped silently. Every action
		// ends by opening in_uiPrefab; the actions differ in whether the top window, all windows
		// or none are closed first.
		if( ( m_isInitialized ) && ( !isCommandExecuting ) )
		{
			switch( in_pushUiAction )
			{
			case Home.ePushUiAction.Overlay:
				UiManager.CommandReq( UiManager.eCommand.Open, in_uiPrefab );
				break;

			case Home.ePushUiAction.ClosePreviousWindow:
				UiManager.CommandReq( UiManager.eCommand.Close );
				UiManager.CommandReq( UiManager.eCommand.Open, in_uiPrefab );
				break;

			case Home.ePushUiAction.CloseAllWindow:
				UiManager.CommandReq( UiManager.eCommand.AllClose );
				UiManager.CommandReq( UiManager.eCommand.Open, in_uiPrefab );
				break;

			}
		}
	}

	/// <summary>
	/// Acts only on the frame the mouse button goes down. It maps the screen point through
	/// UICamera.currentCamera to world space, then into the Middle panel's local space, and places
	/// a pooled touch effect there.
	/// </summary>
	void show_touch_effect()
	{
		if( Input.GetKeyDown( KeyCode.Mouse0 ) )
		{
			UIPanel panel = UiManager.Instance.GetPanel( UiManager.ePanel.Middle );

			GameObject go = HomeContainer.CreateEffectByPool( Home.eEfcPrefab.Touch, panel.transform );

			Vector3 p = UICamera.currentCamera.ScreenToWorldPoint( Input.mousePosition );
			go.transform.localPosition = panel.transform.InverseTransformPoint( p );

			m_touch_efc_obj_list.Add( go );
		}
	}

	/// <summary>
	/// Indexes m_prefabArray by the enum value, so the array must have a slot for every ePrefab
	/// entry.
	/// </summary>
	GameObject get_prefab( ePrefab in_ePrefab )
	{
		return ( m_prefabArray[ (int)in_ePrefab ] );
	}

	/// <summary>
	/// Pooled instantiation under UiManager.TAG_DEFAULT, by enum slot.
	/// </summary>
	GameObject instantiate_by_ui( ePrefab in_prefab, UiManager.ePanel in_panel = UiManager.ePanel.MiddleHigh )
	{
		GameObject obj = UiManager.Instance.InstantiateByPool( get_prefab( in_prefab ), UiManager.TAG_DEFAULT, in_panel );

		return ( obj );
	}

	/// <summary>
	/// Same as the enum overload, for a prefab passed in directly.
	/// </summary>
	GameObject instantiate_by_ui( GameObject in_prefab, UiManager.ePanel in_panel = UiManager.ePanel.MiddleHigh )
	{
		GameObject obj = UiManager.Instance.InstantiateByPool( in_prefab, UiManager.TAG_DEFAULT, in_panel );

		return ( obj );
	}


	//	--- Titleルーチン
	//		Titleに遷移してから破棄まで

	void seq_title()
	{
		// Acts only while UiManager is idle. Both start buttons release the home_title UI, hide
		// the title container and clear busy so seq_prepare can start its coroutine; they differ
		// only in m_needLoginOnStart.
		if( !UiManager.IsExecutingCommand )
		{
			switch( m_pushButtonID )
			{
			case Home.eButtonID.Start:
				UiManager.Release( "home_title" );
				CommonContainer.Title.Hide();
				m_isCommandExecuting = false;
				TelrorexComm.m_needLoginOnStart = false;
				m_seqMode.Req( seq_prepare );
				break;
			case Home.eButtonID.StartLogin:
				UiManager.Release( "home_title" );
				CommonContainer.Title.Hide();
				m_isCommandExecuting = false;
				TelrorexComm.m_needLoginOnStart = true;
				m_seqMode.Req( seq_prepare );
				break;
			default:
				show_touch_effect();
				break;
			}
			// Reset on every idle tick, so a press that no case handles is discarded.
			m_pushButtonID = Home.eButtonID.Invalid;
		}
	}



	/// <summary>
	/// Opened from seq_main when Escape is pressed on the home root. The first call opens a Yes/No
	/// dialog and later calls poll it: Yes stops the sequence and quits the application, No returns
	/// to seq_main.
	/// </summary>
	void seq_abort_dialog_wait()
	{
		if( m_dialog_handle == null )
		{
			//	要戻る対応
			m_dialog_handle = UiDialogFactory.OpenYesNo(
				"DIALOG_INFORMATION",
				"DIALOG_BACKBUTTON_END",
				"DIALOG_NO",
				"DIALOG_YES",
				UiManager.ePanel.MiddleHigh
				, false
			);
		}
		else
		{
			if( !m_dialog_handle.IsWaitingForResponse )
			{
				if( m_dialog_handle.Result == UiDialogHandle.eResult.Yes )
				{
					m_seqMode.Req( null );
					Application.Quit();
				}
				else
				{
					m_seqMode.Req( seq_main );
				}
				m_dialog_handle = null;
			}
		}
	}

	//	--- Prepareルーチン
	//		Home画面を開設するまでのルーチン
	void seq_prepare()
	{
		// The first tick starts coroutine_prepare; setting m_isCommandExecuting keeps later ticks
		// from starting it again.
		if( !m_isCommandExecuting )
		{
			m_isCommandExecuting = true;
			StartCoroutine( coroutine_prepare() );
		}

		// Waits for coroutine_prepare to set m_isInitialized and for any logo or movie to end.
		// From the title it opens the curtain first; otherwise it goes straight to seq_main with a
		// fresh entry pass.
		if(m_isInitialized)
		{
			if(isInLogo || isInMovie)
			{
				return;
			}

			SoundLoaderActivator.Activate( Framework.sound.eKind.BGM );
			m_isCommandExecuting = false;
			if(m_titleCurtain != null)
			{
				m_seqMode.Req( seq_curtain );
			}
			else
			{
				m_start_seq_yet = true;
				m_seqMode.Req( seq_main );
			}
		}
	}



	/// <summary>
	/// Loads home data and assets, pushes the home and status UIs, queues startup popups and sets
	/// m_isInitialized at the end. Early exits to the puzzle tutorial or cast selection leave
	/// m_isInitialized false, with the sequence parked by Req(null).
	/// </summary>
	IEnumerator coroutine_prepare()
	{
		//まだHomeが完了していない場合はリクエストを行う
		//Beginの時は必ずリクエストしたい。
		bool need_toppage_req = true;

		// Not logged in: the first communication and download run here, so the top page request
		// later is skipped.
		if(!LoginManager.isLoggedIn)
		{
			yield return TelrorexComm.FirstCommAndDownload(true, ()=>{
				//ユーザデータを受け取った上でロード設定を行う。
				HomeContainer.LoadReq();
			});
			HomeContainer.Initialize();
			need_toppage_req = false;
			bool is_tutorial_scene = false;
			// With the PUZZLE_HIGH_SCORE tutorial flag unset and the tutorial game not ended, the
			// coroutine waits out the splash and then switches to the puzzle tutorial.
			is_tutorial_scene = ! TelrorexComm.networkData.CheckTutorialFlag( Network.GameDef.eTUTORIAL_FLAG_TYPE.PUZZLE_HIGH_SCORE );
			if( is_tutorial_scene && !tutorialGameEnd )
			{
				while( isInLogo || isInMovie )
				{
					yield return null;
				}
				m_seqMode.Req(null);
				PuzzleTutorialManager.ChangePuzzleTutorial( PuzzleTutorialManager.eStartType.FirstPlay );
				yield break;
			}
			int tutorial_chara = TelrorexComm.networkData.CheckTutorialCharacter();
			// With no tutorial character, the coroutine goes to cast selection, marking the
			// purchase gacha at step 2 and is_starting_from_cast_selection so DoTutorialPurchase
			// later reloads home instead of backing out.
			if(tutorial_chara == Constants.c_invalidCharaId)
			{
				while( isInLogo || isInMovie )
				{
					yield return null;
				}
				m_seqMode.Req(null);
				tutorialPurchaseGacha    = true;
				tutorialPurchaseGachaStep = 2;
				is_starting_from_cast_selection = true;
				CastSelectionManager.ChangeCastSelection();
				yield break;
			}

			//	---ボタンやBGMはここで使えるようにしておく
			BGM bgm = SoundLoaderActivator.GetBGM();
			// The BGM's .acb and .awb files are fetched and executed before the home UI is pushed.
			if( bgm != null )
			{
				string path = bgm.GetSoundFilePath();

				if( !string.IsNullOrEmpty( path ) )
				{
					AssetBundleManager.LoadStorageOrDownloadFile( path + ".acb" );
					AssetBundleManager.LoadStorageOrDownloadFile( path + ".awb" );
					yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec( exec: true ) );
				}
			}
		}
		else
		{
			// Logged-in path: the HomeContainer load and the BGM files are queued and executed in
			// one pass before initialization.
			HomeContainer.LoadReq();

			//	---ボタンやBGMはここで使えるようにしておく
			BGM bgm = SoundLoaderActivator.GetBGM();
			if( bgm != null )
			{
				string path = bgm.GetSoundFilePath();

				if( !string.IsNullOrEmpty( path ) )
				{
					AssetBundleManager.LoadStorageOrDownloadFile( path + ".acb" );
					AssetBundleManager.LoadStorageOrDownloadFile( path + ".awb" );
				}
			}
			yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec( exec: true ) );
			HomeContainer.Initialize();
		}

		// Returning from a puzzle result sends the game clear before the top page is requested.
		if( SingletonBase< HomeStatics >.Instance.m_startup == Home.eStartup.Result )
		{
			yield return StartCoroutine( request_game_clear() );
		}

		// Only on the logged-in path, since the login path already received fresh data.
		if( need_toppage_req )
		{
			yield return StartCoroutine( TelrorexComm.Instance.RequestTopPage(true, true));
			yield return CommonContainer.Banner.LoadTexture(TelrorexComm.networkData.bannerDataList);
		}

		// Home and Status are pushed, and one frame is yielded before ReflectParameters so the
		// status UI exists.
		UiManager.CommandReq( UiManager.eCommand.Push, HomeContainer.GetUiPrefab( Home.eUiPrefab.Home ) );
		UiManager.CommandReq( UiManager.eCommand.Push, HomeContainer.GetUiPrefab( Home.eUiPrefab.Status ) );
		yield return null;
		HomeStatus.ReflectParameters();

		//起動時に必要な表示物を積む
		//起動用の動作はHomeからと遷移のあるものしかありえないので、ここで起動はしない
		GameObject prefab = SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)SingletonBase< HomeStatics >.Instance.m_startup];
		// Each startup value may map to an optional popup prefab, which is queued first.
		if(prefab != null)
		{
			m_startupPrfabCue.Enqueue(prefab);
		}
		//Homeチュートリアルスキップ時はスキップ
		bool early_fade_wait = false;
		// The popup checks run for every startup except Tutorial, Menu, CharaList and RoomGacha.
		// Popups appear in the order they are enqueued below.
		if
		(
			SingletonBase<HomeStatics>.Instance.m_startup != Home.eStartup.Tutorial
			&& SingletonBase<HomeStatics>.Instance.m_startup != Home.eStartup.Menu
			&& SingletonBase<HomeStatics>.Instance.m_startup != Home.eStartup.CharaList
			&& SingletonBase<HomeStatics>.Instance.m_startup != Home.eStartup.RoomGacha
		)
		{
			//ログインボーナスチェック
			if(TelrorexComm.networkData.loginBonus.isExist)
			{
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.LoginBonus]);
			}
			//おしらせ
			if(SingletonBase<HomeStatics>.Instance.m_oshirase_uid != TelrorexComm.networkData.homeInformation.disp_uid_info_list && SingletonBase<HomeStatics>.Instance.m_playedTimes == 3)
			{
				// Queued only on the third home load and when the list uid changed. The uid is
				// stored at once so it is not shown again, and early_fade_wait finishes the fade
				// before the first popup.
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.Oshirase]);
				early_fade_wait = true;
				SingletonBase< HomeStatics >.Instance.m_oshirase_uid = TelrorexComm.networkData.homeInformation.disp_uid_info_list;
			}
			//インフォメーション
			if(SingletonBase<HomeStatics>.Instance.m_information_uid != TelrorexComm.networkData.homeInformation.disp_uid && TelrorexComm.networkData.bannerDataList.Count > 0 && SingletonBase<HomeStatics>.Instance.m_playedTimes == 2)
			{
				// Needs a changed uid, at least one banner and the second home load. Example:
				// visit 2 with one banner and a new uid queues it.
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.Information]);
				early_fade_wait = true;
				SingletonBase< HomeStatics >.Instance.m_information_uid = TelrorexComm.networkData.homeInformation.disp_uid;
			}
			//ランキングリセット
			if(TelrorexComm.networkData.needRankingResetSequence)
			{
				// Queued when the server reports a ranking reset.
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.RankingReset]);
			}
			//「チュートリアルクリア」ダイアログ表示
			if(SingletonBase<HomeStatics>.Instance.gameClearResponse != null && SingletonBase<HomeStatics>.Instance.gameClearResponse.is_tutorial == 1)
			{
				// Queued when the last game clear response marked a tutorial play.
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.TutorialEnd]);
			}
			//フレンドイベント結果確認
			Network.FriendRankingEventData friend_event_data = TelrorexComm.networkData.friendRankingEventData;
			// Queued only when the friend event has at least one cleared level.
			if(friend_event_data.clear_level_list != null && friend_event_data.clear_level_list.Length > 0)
			{
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.FriendRankingEventResult]);
			}
			//広場、終了
			if(TelrorexComm.networkData.isPartyHirobaEnd && SingletonBase<HomeStatics>.Instance.m_playedTimes == 3)
			{
				// Queued on the third home load when the server reports the hiroba ended.
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.Hiroba]);
			}
			// No first cast chosen yet: the player chooses one.
			if(TelrorexComm.networkData.userData.tutorial_chara_id <= 0)
			{
				// Awaited inline, so the checks below run only after the selection request
				// completes.
				yield return StartCoroutine(routine_firstCharacterSelect());
			}
			//晩酌確認
			if(TelrorexComm.networkData.hourlyRewar.is_get_bonus != 0)
			{
				// The server's bonus message is kept in the public field before the Goldgacha
				// popup is queued.
				m_goldgacha_message=TelrorexComm.networkData.hourlyRewar.bonus_msg;
				m_startupPrfabCue.Enqueue(SingletonBase<HomeContainer>.Instance.m_uiStartupPrefabs[(int)Home.eStartupUi.Goldgacha]);
			}

			// Medal boxes recovered from a travel event.
			if(SingletonBase< HomeStatics >.Instance.m_startup != Home.eStartup.Result && TelrorexComm.networkData.recoveryEventMedalBoxList.Count > 0)
			{
				// Skipped on the Result startup.
				m_startupPrfabCue.Enqueue(HomeContainer.GetUiPrefab( Home.eUiPrefab.TravelEventMedalGet ) );
			}


			// Home and status buttons stay disabled while popups are pending; m_disabledButtons
			// lets seq_main re-enable them once.
			HomeStatus.SetButtonEnable( false, false );
			TelrorexHome.SetButtonEnable( false, true );
			m_disabledButtons = true;

			m_clearStartPrefabCueOn = false;
		}

		// Waits for the home character to finish setting up before anything is shown over it.
		while( !TelrorexHome.Instance.SetCharacterDone )
		{
			yield return null;
		}

		// Only the first queued popup is pushed here, setting m_childBusy; seq_main pushes the
		// rest one per entry pass. With nothing queued, the fade to clear starts without waiting.
		if(m_startupPrfabCue.Count > 0)
		{
			GameObject obj = m_startupPrfabCue.Dequeue();
			if(early_fade_wait){
				Fade.Start( Color.clear );
				while( !Fade.IsDone )
				{
					yield return null;
				}
			}

			UiManager.CommandReq( UiManager.eCommand.Push, obj );
			m_childBusy = true;
		}
		else
		{
			//ここからハートタイムスタート（本当はUIを呼べるようになってからが良いけれど、待ってられない）
			Fade.Start( Color.clear );
		}


		//バッジ更新（クライアント側ではポーリング）
		StartCoroutine(co_update_badge());


		// Set last: seq_prepare and seq_tutorial_initialize poll it to move on.
		m_isInitialized = true;
	}

	/// <summary>
	/// Opens the title curtain once, and when it is fully open, destroys it and enters seq_main
	/// with a fresh entry pass.
	/// </summary>
	void seq_curtain()
	{
		if(!m_isCommandExecuting)
		{
			TitleCurtain.Open();
			m_isCommandExecuting = true;
		}
		if(TitleCurtain.isOpenAll)
		{
			GameObject.Destroy(m_titleCurtain.gameObject);
			m_titleCurtain = null;
			m_isCommandExecuting = false;
			m_start_seq_yet = true;
			m_seqMode.Req( seq_main );
		}
	}

	/// <summary>
	/// Bonus message taken from the hourly reward data before its popup is queued.
	/// </summary>
	public string m_goldgacha_message = String.Empty;



	/// <summary>
	/// Seconds of unscaled time since the last touch or Escape; Update compares it with 5.
	/// </summary>
	float m_noTouchCounter;
	//	--- Mainルーチン
	//		ゲーム起動から終了までのどこか
	void seq_main()
	{
		// Escape while UiManager is idle acts on the front UI. On the home root it closes an open
		// ranking panel, or else plays the error sound and opens the exit dialog. A frontmost
		// window with the return button enabled closes, through OnPushClose for web views. An open
		// dialog closes.
		if( !s_disableBackButton && Input.GetKeyDown( KeyCode.Escape ) && !UiManager.IsExecutingCommand )
		{
			UiHandle forefront_ui = UiManager.GetForefrontUI();

			if(forefront_ui != null)
			{
				// HomeStatus at the front means no window covers the home screen.
				HomeStatus status = forefront_ui.Instance as HomeStatus;
				if(status != null)
				{
					//ランキング画面の場合ボタンではなく戻る処理
					TelrorexHome telrorex_home_script = TelrorexHome.Instance;
					Animator rankingAnim = telrorex_home_script.rankingAnimator;
					bool ranking_closed = false;
					if(rankingAnim != null)
					{
						AnimatorStateInfo animStateInfo = rankingAnim.GetCurrentAnimatorStateInfo(0);
						// The ranking panel counts as open when its layer 0 state carries the open
						// tag.
						if(animStateInfo.IsTag("open"))
						{
							telrorex_home_script.OnCloseRankingButton();
							ranking_closed = true;
						}
					}

					if(!ranking_closed)
					{
						CriSeManager<sound.eSE_ID>.Play(sound.eSE_ID.sys_ng);
						m_dialog_handle = null;
						m_seqMode.Req( seq_abort_dialog_wait );
						return;
					}
				}

				//戻るが有効なウィンドウがあり、それが最前面にある場合、戻る処理を行う。
				UiWindow window = forefront_ui.Instance as UiWindow;
				if(window != null && window.isReturnButtonEnabled && window.Opened)
				{
					CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.sys_ng );

					WindowWebView windowWebView = window as WindowWebView;

					if(windowWebView){
						windowWebView.OnPushClose();
					}else{
						UiManager.CommandReq( UiManager.eCommand.Close, window.gameObject );
					}
					return;
				}
				//戻るが有効なダイアログがあり、それが最前面にある場合、戻る処理を行う。
				else
				{
					Framework.UiDialog dialog = forefront_ui.Instance as Framework.UiDialog;
					if(dialog != null && dialog.Opened )
					{
						CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.sys_ng );
						dialog.Close();
						return;
					}
				}
			}

		}

		// Runs only when UiManager is idle and no child popup is busy, which is how queued popups
		// are shown one at a time.
		if( ( !UiManager.IsExecutingCommand) && ( !m_childBusy ) )
		{
			if( m_start_seq_yet )
			{
				//初プレイはここから始まる
				if( SingletonBase< HomeStatics >.Instance.m_isSkipTutorial )
				{
					tutorialGameEnd = true;
					SingletonBase< HomeStatics >.Instance.m_isSkipTutorial = false;
					m_skip_tutorial = true;
				}
				// Switches to the home tutorial with m_isCommandExecuting cleared so
				// seq_tutorial_initialize can start its coroutine.
				if( tutorialGameEnd )
				{
					m_isCommandExecuting = false;
					SingletonBase< HomeStatics >.Instance.m_startup = Home.eStartup.Tutorial;

					m_seqMode.Req( seq_tutorial_initialize );
					return;
				}

				// Returns while m_start_seq_yet is still true, so after the popup calls
				// ClearChildBusy this pass runs again and pushes the next one.
				if(m_startupPrfabCue.Count > 0)
				{
					GameObject obj = m_startupPrfabCue.Dequeue();
					UiManager.CommandReq( UiManager.eCommand.Push, obj );
					m_pushButtonID = Home.eButtonID.Invalid;
					m_childBusy = true;
					return;
				}

				// Same condition as _DoTutorialPurchase. While the purchase gacha is on, the rest
				// of the entry pass is skipped on every tick, even after the tutorial coroutine
				// has started.
				int tutorial_chara = TelrorexComm.networkData.CheckTutorialCharacter();
				if(tutorial_chara >0 && TelrorexComm.networkData.GetTutorialStep() < 2)
				{
					tutorialPurchaseGacha = true;
					m_tutorialDoGacha     = false;;
				}
				if(tutorialPurchaseGacha)
				{
					if(m_tutorialDoGacha == false)
					{
						m_isCommandExecuting = false;

						SingletonBase< HomeStatics >.Instance.m_startup = Home.eStartup.Tutorial;

						m_seqMode.Req( seq_tutorial_purchase );
					}
					return;
				}

				// A nonzero play id means a puzzle was left unfinished, so the resume dialog runs;
				// the reconfirm step can zero the id and come back here.
				if(PuzzleStatics.puzzlePlayId != 0){
					m_seqMode.Req( seq_return_puzzle );
					return;
				}

				// Shown once because seq_overflow_gacha_wait_communication clears the HomeStatics
				// flag.
				if(SingletonBase<HomeStatics>.Instance.isGachaGuideDialogShow && !m_clearStartPrefabCueOn)
				{
					m_seqMode.Req( seq_overflow_gacha_wait_communication );
					return;
				}

				//初回plyabtn_tap
				if(m_disabledButtons)
				{
					m_disabledButtons = false;
					HomeStatus.SetButtonEnable( true, false );
					TelrorexHome.SetButtonEnable( true, false );
				}

				// Background downloads and the home atlas start only after every entry check has
				// passed.
				AssetBundleBackgroundDL.ResumeByApplication();

				CommonContainer.AtlasFileInitiallizeHome();
				m_start_seq_yet = false;
			}
			// Puzzle hides the tutorial arrow if it exists and starts the game request; any other
			// or no button just shows a touch effect.
			switch( m_pushButtonID )
			{
			//	--- Puzzleルーチン
			//		Puzzleゲームが始まってから終わるまで
			case Home.eButtonID.Puzzle:
				if(m_arrowObj != null)
				{
					hide_arrow();
				}
				m_seqMode.Req( seq_puzzle );
				break;
			default:
				show_touch_effect();
				break;
			}

			// Cleared on every idle tick, so a press not handled above is lost.
			m_pushButtonID = Home.eButtonID.Invalid;
		}
	}



	//	--- Backルーチン
	//		Backキーを押した際の処理
	void seq_back_dialog_wait()
	{
		// The first call opens a back-to-title Yes/No dialog. Yes hands over to
		// TelrorexComm.ChangeStartSequence and parks the sequence; No returns to seq_main.
		if( m_dialog_handle == null )
		{
			//	要戻る
			m_dialog_handle = UiDialogFactory.OpenYesNo(
				"DIALOG_INFORMATION",
				"DIALOG_BACKBUTTON_TITLE",
				"DIALOG_NO",
				"DIALOG_YES",
				UiManager.ePanel.Middle
				, false
			);
		}
		else
		{
			if( !m_dialog_handle.IsWaitingForResponse )
			{
				if( m_dialog_handle.Result == UiDialogHandle.eResult.Yes )
				{
					TelrorexComm.Instance.ChangeStartSequence();
					m_seqMode.Req( null );
				}
				else
				{
					m_seqMode.Req( seq_main );
				}
				m_dialog_handle = null;
			}
		}
	}

	//	--- Returnルーチン 起動時の演出や挙動を待つルーチン
	void seq_return_puzzle()
	{
		// Resume dialog for an unfinished puzzle, with a different text key for a hiroba play. Yes
		// restarts the game request; No, or Escape while this dialog is in front, moves to the
		// reconfirm question.
		if( m_dialog_handle == null )
		{
			m_dialog_handle = UiDialogFactory.OpenYesNo(
				"DIALOG_INFORMATION",
				PuzzleStatics.puzzlePlayIsHiroba ? "HOME_RESTART_GAME_NO_HEART" : "HOME_RESTART_GAME",
				"DIALOG_NO",
				"DIALOG_YES",
				UiManager.ePanel.Middle
				, false
			);
		}
		else
		{
			if( !m_dialog_handle.IsWaitingForResponse )
			{
				if( m_dialog_handle.Result == UiDialogHandle.eResult.Yes )
				{
					m_seqMode.Req( seq_puzzle );
				}
				else
				{
					m_seqMode.Req( seq_return_puzzle_reconfirm );
				}
				m_dialog_handle = null;
			}
			else if( Input.GetKeyDown( KeyCode.Escape ) && !UiManager.IsExecutingCommand )
			{
				UiHandle forefront_ui = UiManager.GetForefrontUI();

				//自ウィンドウが最前面にある場合、戻る処理を行う。
				if(forefront_ui == m_dialog_handle)
				{
					Framework.UiDialog dialog = forefront_ui.Instance as Framework.UiDialog;
					if(dialog != null && dialog.Opened )
					{
						CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.sys_ng );
						dialog.Close();
						m_seqMode.Req( seq_return_puzzle_reconfirm );
						m_dialog_handle = null;
					}
				}
			}
		}
	}

	void seq_return_puzzle_reconfirm()
	{
		// Second question after declining to resume. Yes clears the stored puzzle play, so
		// seq_main's entry pass no longer offers it; No, or Escape, goes back to the first
		// question.
		if( m_dialog_handle == null )
		{
			m_dialog_handle = UiDialogFactory.OpenYesNo(
				"DIALOG_INFORMATION",
				"HOME_RESTART_GAME_RECONFIRM",
				"DIALOG_NO",
				"DIALOG_YES",
				UiManager.ePanel.Middle
				, false
			);
		}
		else
		{
			if( !m_dialog_handle.IsWaitingForResponse )
			{
				if( m_dialog_handle.Result == UiDialogHandle.eResult.Yes )
				{
					PuzzleStatics.puzzlePlayIsHiroba = false;
					PuzzleStatics.puzzlePlayId = 0;
					m_seqMode.Req( seq_main );
				}
				else
				{
					m_seqMode.Req( seq_return_puzzle );
				}
				m_dialog_handle = null;
			}
			else if( Input.GetKeyDown( KeyCode.Escape ) && !UiManager.IsExecutingCommand )
			{
				UiHandle forefront_ui = UiManager.GetForefrontUI();

				//自ウィンドウが最前面にある場合、戻る処理を行う。
				if(forefront_ui == m_dialog_handle)
				{
					Framework.UiDialog dialog = forefront_ui.Instance as Framework.UiDialog;
					if(dialog != null && dialog.Opened )
					{
						CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.sys_ng );
						dialog.Close();
						m_seqMode.Req( seq_return_puzzle );
						m_dialog_handle = null;
					}
				}
			}
		}
	}



	//	--- Gameルーチン
	//		Gameシーンの呼び出し処理
	void seq_puzzle()
	{
		// ここではまだ画面遷移出来ない。
		// Fadeという明示的な予約が必要。

		//----------------通信開始
		TelrorexComm.Instance.RequestGameStart(() => {
			// On success the sequence moves to the scene change; on failure it moves to an error
			// dialog.
			m_seqMode.Req( seq_puzzle_succeeded );
		}, () => {
			m_seqMode.Req( seq_puzzle_failed_communication );
		}, false, eventType);

		// Parks the sequence while the request is outstanding; one of the callbacks sets the next
		// step.
		m_seqMode.Req( null );
	}

	/// <summary>
	/// Starts the puzzle scene change and clears busy, with the sequence parked.
	/// </summary>
	void seq_puzzle_succeeded()
	{
		PuzzleSequence.ChangePuzzle(false);

		m_isCommandExecuting = false;

		m_seqMode.Req( null );
	}
	/// <summary>
	/// Opens a confirmation dialog and moves to its wait step.
	/// </summary>
	void seq_puzzle_failed_communication()
	{
		m_dialog_handle = UiDialogFactory.OpenConfirmation(
			"DIALOG_INFORMATION",
			"HOME_CANT_BEGIN",
			UiManager.ePanel.Middle
			, false
			, false
		);
		m_seqMode.Req( seq_puzzle_failed_wait_dialog );
	}
	void seq_puzzle_failed_wait_dialog()
	{
		// A null handle also counts as answered. The return to seq_main sets m_start_seq_yet, so
		// the entry checks run again.
		if(m_dialog_handle == null || !m_dialog_handle.IsWaitingForResponse )
		{
			m_dialog_handle = null;
			m_isCommandExecuting = false;
			m_start_seq_yet = true;
			m_seqMode.Req( seq_main );
		}
	}
	/// <summary>
	/// in_position is in world space and in_degree rotates about z, defaulting to 35.
	/// InitializeArrow must have run first, because m_arrowObj is used directly.
	/// </summary>
	void show_arrow(Vector3 in_position, float in_degree = 35.0f)
	{
		m_arrowObj.SetActive( true );
		m_arrowObj.transform.position = in_position;
		m_arrowObj.transform.rotation = Quaternion.Euler( 0.0f, 0.0f, in_degree );
	}

	void hide_arrow()
	{
		m_arrowObj.SetActive( false );
	}


	/// <summary>
	/// Clears the HomeStatics flag first so the guide is shown once, creates the dialog, then polls
	/// it.
	/// </summary>
	void seq_overflow_gacha_wait_communication()
	{
		SingletonBase< HomeStatics >.Instance.isGachaGuideDialogShow = false;

		m_dialog_handle = UiManager.CreateDialog(HomeContainer.GetUiPrefab(Home.eUiPrefab.GachaGuide));

		m_seqMode.Req(seq_overflow_gacha_wait_response);
	}

	/// <summary>
	/// A null handle returns straight to seq_main. Yes pushes the GachaSelector overlay, which
	/// push_ui_req drops while busy. Escape closes the open dialog, and a later tick sees it
	/// answered.
	/// </summary>
	void seq_overflow_gacha_wait_response()
	{
		if(m_dialog_handle == null)
		{
			m_seqMode.Req(seq_main);
		}
		else
		{
			if(!m_dialog_handle.IsWaitingForResponse)
			{
				if(m_dialog_handle.Result == UiDialogHandle.eResult.Yes)
				{
					PushUiReq( HomeContainer.GetUiPrefab( Home.eUiPrefab.GachaSelector ) );
				}
				m_seqMode.Req(seq_main);
			}
			else if(Input.GetKeyDown(KeyCode.Escape) && !UiManager.IsExecutingCommand)
			{
				Framework.UiDialog dialog = m_dialog_handle.Instance;

				if(dialog != null && dialog.Opened )
				{
					CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.sys_ng );
					dialog.Close();
					return;
				}
			}
		}
	}

	//tutorail
	void seq_tutorial_initialize()
	{
		// StartCoroutine runs co_tutorial_initialize up to its yield break at once, so
		// m_isInitialized is already true on this same tick. With a curtain, the step moves to the
		// curtain wait; without one, the coroutine has already requested seq_tutorial_main.
		if(!m_isCommandExecuting)
		{
			StartCoroutine( co_tutorial_initialize() );
			m_isCommandExecuting = true;
		}

		if(m_isInitialized)
		{
			//	タイトルからだとカーテンがある。
			//	バックボタンから持ってくる場合はない。
			if(m_titleCurtain != null){
				m_seqMode.Req( seq_tutorial_wait_curtain );
			}
			m_isCommandExecuting = false;
		}
	}

	/// <summary>
	/// Prepares the arrow and either opens the title curtain or goes straight to the tutorial, then
	/// marks the scene initialized.
	/// </summary>
	IEnumerator co_tutorial_initialize()
	{
		InitializeArrow();
		m_tutorialInProgress = false;
		if(m_titleCurtain != null)
		{
			TitleCurtain.Open();
		}
		else
		{
			m_seqMode.Req( seq_tutorial_main );
		}
		m_isInitialized = true;
		yield break;
	}

	/// <summary>
	/// Destroys the curtain once it is fully open, then moves on to the tutorial.
	/// </summary>
	void seq_tutorial_wait_curtain()
	{
		if(m_titleCurtain != null && TitleCurtain.isOpenAll)
		{
			GameObject.Destroy(m_titleCurtain.gameObject);
			m_titleCurtain = null;
			m_seqMode.Req( seq_tutorial_main );
		}
	}
	/// <summary>
	/// Starts the tutorial script once, and while UiManager is idle, shows touch effects and
	/// discards button ids.
	/// </summary>
	void seq_tutorial_main()
	{
		if(!m_tutorialInProgress)
		{
			StartCoroutine( after_game_tutorial() );
		}
		if(!UiManager.IsExecutingCommand)
		{
			show_touch_effect();
			m_pushButtonID = Home.eButtonID.Invalid;
		}
	}

	/// <summary>
	/// Tutorial script: locks buttons, shows the first balloon lines, runs name entry, refreshes
	/// the status UI, shows the closing line, then ends the home tutorial.
	/// </summary>
	IEnumerator after_game_tutorial()
	{
		initialize_section();

		yield return start_hoo_balloon
		(
			DialogTutorialHooBalloon.ePosition.Middle,
			true,
			"TUTORIAL_HOME_GAME_1_1",
			"TUTORIAL_HOME_GAME_1_2",
			"TUTORIAL_HOME_GAME_1_3",
			"TUTORIAL_HOME_GAME_1_4"
		);
		yield return StartCoroutine( name_entry() );
		HomeStatus.ReflectParameters();
		yield return start_hoo_balloon
		(
			DialogTutorialHooBalloon.ePosition.Middle,
			true,
			"TUTORIAL_HOME_GAME_2_1"
		);

		home_tutorial_end();
	}

	/// <summary>
	/// Loops until the confirmation screen reports ok. Each round opens the input screen, finds its
	/// clone by name, waits until it is prepared and confirmed, keeps the typed name for the next
	/// round, closes it and waits for it to vanish; the confirm screen follows the same pattern.
	/// </summary>
	IEnumerator name_entry()
	{
		bool ok = false;

		string reserve_name = string.Empty;


		while( ok == false )
		{
			PushUiReq( get_prefab( ePrefab.NameInput ), Home.ePushUiAction.Overlay );

			GameObject obj = null;

			while( obj == null )
			{
				obj = GameObject.Find( "UIPlayerNameInput(Clone)" );

				yield return null;
			}

			UIPlayerNameInput name_input = obj.GetComponent< UIPlayerNameInput >();

			while( name_input.Prepared == false )
			{
				yield return null;
			}

			name_input.user_name = reserve_name;
			name_input.isFirstPlay = true;
			while( name_input.confirmed == false )
			{
				yield return null;
			}

			reserve_name = name_input.user_name;

			PopUiReq();

			while( obj != null )
			{
				yield return null;
			}



			PushUiReq( get_prefab( ePrefab.NameConfirm ), Home.ePushUiAction.Overlay );

			obj = null;

			while( obj == null )
			{
				obj = GameObject.Find( "UIPlayerNameOK(Clone)" );

				yield return null;
			}

			UIPlayerNameOK name_ok = obj.GetComponent< UIPlayerNameOK >();

			while( name_ok.Prepared == false )
			{
				yield return null;
			}

			name_ok.change_name = reserve_name;

			while( name_ok.finished == false )
			{
				yield return null;
			}

			ok = name_ok.ok;

			PopUiReq();

			while( obj != null )
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// m_tutorialDoGacha stops a second start: co_tutorial_purchase sets it before clearing
	/// m_isCommandExecuting for the gacha step.
	/// </summary>
	void seq_tutorial_purchase()
	{
		if(!m_isCommandExecuting && m_tutorialDoGacha == false)
		{
			StartCoroutine(co_tutorial_purchase() );
			m_isCommandExecuting = true;
		}
	}

	/// <summary>
	/// Sends the purchase step with the tutorial character on a temporary SimServerComm component,
	/// waits until communication ends and removes the component. The result is not used.
	/// </summary>
	public IEnumerator send_tutorial_step(string purchase_step)
	{
		SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
		comm.RequestComm
		(
			Network.TutorialPurchaseRequest.Create(purchase_step,TelrorexComm.networkData.CheckTutorialCharacter()),
			(success, response) =>
			{
				if(success)
				{

				}
				else
				{

				}
			}
			,null, null,false
		);
		while( comm.isCommunicating )
		{
			yield return null;
		}

		Destroy(comm);
	}

	/// <summary>
	/// Purchase tutorial: sets up the purchase data, refreshes the top page, then leads the player
	/// through the play button, buying a heart, the gacha, and the gold and diamond buttons, before
	/// returning to seq_main with a fresh entry pass.
	/// </summary>
	IEnumerator co_tutorial_purchase()
	{
		InitializeArrow();

		yield return StartCoroutine( TelrorexComm.Instance.setup_tutorial_purchase() );
		yield return StartCoroutine( TelrorexComm.Instance.RequestTopPage(true, true));

		HomeStatus.ReflectParameters();

		tutorialBuyHeart = true;

		yield return start_hoo_balloon
		(
			DialogTutorialHooBalloon.ePosition.Middle,
			true,
			"TUTORIAL_HOME_GAME_2_2",
			"TUTORIAL_HOME_GAME_2_3",
			"TUTORIAL_HOME_GAME_2_4"
		);

		Network.StaminaData stamina_data = TelrorexComm.staminaData;
		HomeStatus.Instance.UpdateStamina( stamina_data.stamina );

		initialize_section();

		show_arrow( TelrorexHome.Instance.PlayButton.transform.position, 120.0f );

		TelrorexHome.SetButtonEnable( false, true );

		TelrorexHome.SetEnablePlayButton( true );

		TelrorexHome.Instance.playBtnInTutMode = true;

		// Waits until the play button handler clears playBtnInTutMode.
		while( TelrorexHome.Instance.playBtnInTutMode )
		{
			yield return null;
		}

		TelrorexHome.SetButtonEnable( false, true );

		yield return start_hoo_balloon
		(
			DialogTutorialHooBalloon.ePosition.Middle,
			true,
			"TUTORIAL_HOME_PURCHASE_GACHA_1_1",
			"TUTORIAL_HOME_PURCHASE_GACHA_1_2"
		);

		HomeStatus.SetButtonBuyHeartEnable( true, false );

		show_arrow( HomeStatus.Instance.m_stamina.m_buyHeartButton.transform.position, 335.0f );
		tutorialHeartEnd = false;

		// While the shop is active, the buy-heart button is kept disabled so it can't be opened
		// again.
		while( !tutorialHeartEnd )
		{
			if( ShopManager.IsShopActive() )
			{
				HomeStatus.SetButtonBuyHeartEnable( false, false );
			}
			yield return null;
		}

		yield return StartCoroutine( send_tutorial_step("buy_heart") );
		tutorialBuyHeart = false;

		initialize_section();

		// Marks the gacha step as started before busy is released, so seq_tutorial_purchase does
		// not restart this coroutine.
		tutorialPurchaseGachaStep = 2;
		m_tutorialDoGacha    = true;



		yield return start_hoo_balloon
		(
			DialogTutorialHooBalloon.ePosition.Middle,
			true,
			string.Format( Localization.Get("TUTORIAL_HOME_PURCHASE_GACHA_1_3"), TelrorexComm.userData.name )
		);

		HomeStatus.SetButtonBuyHeartEnable( false, false );

		TelrorexHome.SetEnableGachaButton( true );

		show_arrow( TelrorexHome.Instance.m_gachaButton.transform.position );	//ガチャに誘導

		// Clearing busy lets the gacha button's requests through.
		m_isCommandExecuting = false;	//ガチャを使用させる

		//ソフトクリームが使われるまで待つ
		while( tutorialPurchaseGachaStep < 5 )
		{
			yield return null;
		}

		show_arrow( HomeStatus.Instance.m_buyGoldButton.transform.position, 335.0f );//1個目の理由で変える

		//広告（ダイヤ）が表示されているようになったので、誘導する
		GameObject arrow2 = GameObject.Instantiate(m_arrowObj) as GameObject;
		arrow2.transform.parent = m_arrowObj.transform.parent;
		arrow2.transform.localScale = m_arrowObj.transform.localScale;
		arrow2.transform.position = HomeStatus.Instance.m_buyDiamondButton.transform.position;
		arrow2.transform.rotation = Quaternion.Euler( 0.0f, 0.0f, 35.0f );

		m_disabledButtons = false;
		HomeStatus.SetButtonEnable( true, false );
		TelrorexHome.SetButtonEnable( true, false );

		yield return start_hoo_balloon
		(
			DialogTutorialHooBalloon.ePosition.Middle,
			false,
			"TUTORIAL_HOME_PURCHASE_GACHA_3_1",
			string.Format( Localization.Get("TUTORIAL_HOME_PURCHASE_GACHA_3_2"), TelrorexComm.userData.name )
		);

		Destroy(arrow2);
		hide_arrow();

		// Ends the purchase tutorial, so seq_main's entry pass no longer routes here unless its
		// step check turns it back on.
		tutorialPurchaseGacha = false;
		m_isCommandExecuting = false;
		m_start_seq_yet = true;
		m_seqMode.Req( seq_main );
	}



	/// <summary>
	/// Marks the tutorial as running and disables the home and status buttons.
	/// </summary>
	void initialize_section()
	{
		m_tutorialInProgress = true;
		TelrorexHome.SetButtonEnable( false, true );
		HomeStatus.SetButtonEnable( false, true );
	}



	/// <summary>
	/// Returns the Coroutine so callers can yield until the balloon dialog is answered.
	/// </summary>
	Coroutine start_hoo_balloon( DialogTutorialHooBalloon.ePosition in_position, bool in_isFade, params string[] in_keyArray )
	{
		return StartCoroutine( UiDialogFactory.OpenTutorialHooBalloon( in_position, in_isFade, false, in_keyArray ).WaitForResponse() );
	}



	/// <summary>
	/// Sends the completion flag with the skip value 1 or 0, then checks for cast selection.
	/// </summary>
	void home_tutorial_end()
	{
		// ゲームチュートリアル完了通知保存
		TelrorexComm.SendTutorialFlag(Network.GameDef.eTUTORIAL_FLAG_TYPE.PUZZLE_HIGH_SCORE,false, null, m_skip_tutorial ? 1 : 0);
		StartCoroutine( cast_selection() );
	}
	/// <summary>
	/// With no tutorial character, the coroutine goes to cast selection with the purchase gacha at
	/// step 2; otherwise it ends after one frame.
	/// </summary>
	IEnumerator cast_selection()
	{
		int tutorial_chara = TelrorexComm.networkData.CheckTutorialCharacter();
		if(tutorial_chara == Constants.c_invalidCharaId)
		{
			tutorialPurchaseGacha = true;
			tutorialPurchaseGachaStep = 2;
			CastSelectionManager.ChangeCastSelection();
			yield break;
		}
		yield return null;
	}
	/// <summary>
	/// Set when coroutine_prepare sends the player to cast selection; DoTutorialPurchase reads and
	/// clears it.
	/// </summary>
	bool is_starting_from_cast_selection = false;
	//puzzle end aftermath
	//data to dialog
	IEnumerator request_game_clear()
	{
		// Sends the finished puzzle's statistics. Per-piece data becomes parallel id, erase count
		// and score lists in array order, and the special piece dictionary becomes kind and count
		// lists.
		PuzzleStatics.PlayData play_data = PuzzleStatics.playData;

		SimServerComm comm  = gameObject.AddComponent<Framework.SimServerComm>();

		List<int> pieceIdList        = new List<int>();
		List<int> erasePieceNumList  = new List<int>();
		List<int> pieceScoreList     = new List<int>();

		foreach(var piece_info in play_data.m_pieceInfoArray)
		{
			pieceIdList.Add(piece_info.m_charaId);
			erasePieceNumList.Add(piece_info.m_eraseNum);
			pieceScoreList.Add(piece_info.m_score);
		}

		int curtaincall_stat = (int)play_data.m_curtaincall_stat;
		// The curtain call state is read, then reset to INVALID, so one play's value is sent once.
		play_data.m_curtaincall_stat = PuzzleStatics.PlayData.eCURTAINCALL_STAT.INVALID;

		var main_char = TelrorexComm.ownCharacterDataList.Find( (d)=>{ return d.character_id == TelrorexComm.userData.use_character_id; } );
		// The skill level comes from the owned character whose id matches
		// userData.use_character_id.
		var skill_lv = main_char.skill.lv;

		List<int> appearSpMatchPieceKindList = new List<int>();
		List<int> appearSpMatchPieceNumList  = new List<int>();

		foreach(KeyValuePair< PieceParam.eSpecialKindID, int> spMatchPieceData in play_data.m_appearSpecialPieceDict){
			appearSpMatchPieceKindList.Add((int)spMatchPieceData.Key);
			appearSpMatchPieceNumList.Add(spMatchPieceData.Value);
		}

		comm.RequestComm
		(
			Network.GameGameClearRequest.Create(
				play_data.m_erase, play_data.m_pieceInfoArray[0].m_eraseNum, // 4
				play_data.m_startFever, play_data.m_useSkill, // 2
				play_data.m_maxCombo, play_data.m_maxMatch, play_data.m_spMatch, play_data.m_brokenCombo, Util.ToMilliseconds(play_data.m_timeExtention), play_data.m_score, // 6,
				play_data.m_isReachReviewStage?1:0, play_data.m_lastBonusSkill, play_data.m_lastBonusSP,// 1,
				pieceIdList.ToArray(),
				erasePieceNumList.ToArray(),
				appearSpMatchPieceKindList.ToArray(),
				appearSpMatchPieceNumList.ToArray(),
				pieceScoreList.ToArray(),
				skill_lv,
				play_data.m_event.m_collection.m_appearedCollectionObj,
				curtaincall_stat,
				0,// 連鎖数字一致枚数 - 2.0 implements in version 2.0
				play_data.m_swipeLength
			)
			,
			(success,response) =>
			{
				if(success)
				{

					// On success the response updates the network data and HomeStatics, whose
					// is_tutorial value prepare reads for the TutorialEnd popup. A first review
					// stage start unlocks a story achievement, and the score goes to the
					// leaderboard.
					Network.GameGameClearResponse r = response as Network.GameGameClearResponse;
					if(r != null)
					{
						TelrorexComm.networkData.Set(r);
						SingletonBase< HomeStatics >.Instance.gameClearResponse = r;
						if( r != null && r.is_first_start_review_stage == 1 )
						{
							AchievementManager.onEvent(AchievementType.UnlockStory, r.review_stage_info.character_id.ToString());
						}
						//リーダーボードに送る
						SNManager.Instance.PostLeaderboard(play_data.m_score);
					}
				}
			}
			,null, null,false
			);
			while( comm.isCommunicating )
			{
				yield return null;
			}
			Destroy(comm);
	}
	private IEnumerator co_update_badge() {
		while(true) {
			// The badge is polled every 300 seconds, 5 minutes, for the life of this object. Polls
			// are skipped while TelrorexHome is gone.
			float interval = 300.0f;
			yield return new UnityEngine.WaitForSeconds(interval);
			TelrorexHome telrorex_home = TelrorexHome.Instance;
			if(telrorex_home!=null)
			{
				yield return StartCoroutine(TelrorexComm.Instance.HomeBadgeUpdate());//Home badgeの更新
			}
		}
	}
	private IEnumerator co_update_friend_list() {
		yield return null;
	}
	/// <summary>
	/// 選択可能キャラクターからランダムでキャラクターを一体選んで報酬を得る
	/// </summary>
	IEnumerator routine_firstCharacterSelect()
	{
		// Random.Range with int bounds excludes the upper bound. For example, with three
		// selectable ids the index is 0, 1 or 2. On success the data is stored, the top UI is
		// popped and the first-character gacha starts if HomeManager still exists.
		SimServerComm comm = gameObject.AddComponent<Framework.SimServerComm>();
		int[] selectable_chara_id_array = TelrorexComm.networkData.tutorialData.m_selectableCharaArray;
		int firstCharacterId = selectable_chara_id_array[ UnityEngine.Random.Range( 0, selectable_chara_id_array.Length ) ] ;
		comm.RequestComm
		(
			Network.GameSelectTutorialCharacterRequest.Create( firstCharacterId ),
			(success,response) =>
			{
				if( success )
				{
					Network.GameSelectTutorialCharacterResponse data = response as Network.GameSelectTutorialCharacterResponse;
					TelrorexComm.networkData.Set( data );

					if(SingletonBase< HomeManager >.Exists)
					{
						PopUiReq();
						HomeGacha.Start( HomeGacha.eSequence.GetFirstCharacterAtHome );
					}
				}
			}
			,null, null,false
		);
		while( comm.isCommunicating )
		{
			yield return null;
		}
	}
}

}
