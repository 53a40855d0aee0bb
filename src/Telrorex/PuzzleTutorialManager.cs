/*
 * Runs the puzzle tutorial scene as a singleton. Start reads the START_TYPE scene argument. A user
 * who is not logged in goes through routine_title: logo, optional intro movie, downloads, the
 * DlgKiyaku dialog, registration and first-cast selection. A logged-in user goes through
 * routine_halfway straight to loading. Both paths end in the routine_tutorial_select loop. That
 * loop opens a selection dialog and runs the challenge coroutine picked by m_tutorialFlagType.
 * Each challenge resets shared puzzle state, plays hoo balloon talk and a fake-touch demo, then
 * polls progress flags that other code sets through the static setters. skip_req stops every
 * coroutine and restarts the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using FlagType = Telrorex.Network.GameDef.eTUTORIAL_FLAG_TYPE;

namespace Telrorex
{
	// チュートリアル
	public class PuzzleTutorialManager : Framework.SingletonBase< PuzzleTutorialManager >
	{
		/// <summary>
		/// get_prefab indexes this array by casting an ePrefab value to int, so element order must
		/// match the enum order; the attribute labels the inspector slots with the enum names.
		/// </summary>
		[ArrayEnumLabel( typeof( ePrefab ) )]
		public Util.PrefabFile[]
		m_prefabFileArray;
		[Space(8)]

		public float					m_matchDisplayPosOffsetY;					// ＸＭＡＴＣＨ！の位置のオフセット
		public float					m_comboPosOffsetY;							// コンボ数のオフセット

		/// <summary>
		/// Resource path that movieTutorialDefinition loads from the first time that property is
		/// read.
		/// </summary>
		public string					m_movieTutorialDifinitionFile;				// ムービーチュートリアル定義データ

		/// <summary>
		/// Set by asset_bundle_load_req and cleared by asset_bundle_unload, so unload requests are
		/// sent only after a load request and never twice in a row.
		/// </summary>
		private bool					m_isAssetBundleLoaded;						// アセットバンドルがロード済みかどうか？

		/// <summary>
		/// Read in Start. Update uses it to decide which dialog ESC may close.
		/// routine_tutorial_select uses it to pick the home startup screen when leaving the
		/// tutorial.
		/// </summary>
		private eStartType				m_startType;								// 起動タイプ

		/// <summary>
		/// ChangePuzzleTutorial passes this under START_TYPE; when the argument is absent, Start
		/// falls back to FirstPlay.
		/// </summary>
		public enum eStartType
		{
			FirstPlay,		// 初回プレイのカットシーンから起動する
			MenuButton,		// メニューのボタンから起動する
			HomeButton,		// ホームのラインのボタンから起動する
		}
		// スタートが押されたかどうか
		private bool					m_isPressStart;

		// まだチュートリアルが続いている間に次へ遷移しないようにするためのフラグ
		private bool					m_isSkipSequence;

		#region PREFAB
		/// <summary>
		/// get_prefab uses (int) of the value as the index into m_prefabFileArray, so inserting a
		/// value in the middle shifts every later prefab slot.
		/// </summary>
		public enum ePrefab
		{
			TitleCurtain,					// タイトルカーテン

			UiArrow,						// 矢印
			UiFinger,						// 指

			Instruction,					// 説明
			Good,							// Good!

			UiStartButtonGroup,				// スタートボタングループ
			UiStartButton,					// スタートボタン
			UiStartLoginButton,				// スタート後の画面のログインボタン
			DlgKiyaku,						// 規約
			DlgTutorialSelect,				// チュートリアル選択画面
			Bg,								// チュートリアル背景

			UiSelectFirstCast,				// 初期キャラ選択画面

			DlgMovieTutorialSelect,			// ムービーチュートリアル選択画面

			UiTapArrow,						// タップ可能な手前オブジェクトの上に出す矢印オブジェクト
		};
		#endregion // PREFAB

		/// <summary>
		/// 実演の最初のピースの位置
		/// </summary>
		private enum eFirstPiecePosition
		{
			/// <summary>
			/// Used by play_example. LeftBottom takes the second piece when ordered by x minus y.
			/// Left takes the piece with the smallest x, and Right the one with the largest x.
			/// </summary>
			LeftBottom,
			Left,
			Right,
		}

		#region UI
		/// <summary>
		/// Set by start_hoo_balloon and cleared once the balloon answers. routine_skip and the end
		/// of a challenge run close it if it is still set.
		/// </summary>
		private Framework.UiDialogHandle		m_dialogHooBalloonHandle		= null;
		/// <summary>
		/// Kept in a field so routine_skip can push the pooled READY GO object back when the
		/// coroutine waiting on it was stopped.
		/// </summary>
		private GameObject						m_readyGoObj					= null;
		private GameObject						m_arrowObj						= null;
		/// <summary>
		/// Arrow and finger are created inactive in routine_asset_bundle_instantiate.
		/// set_fake_touch_pos moves the finger to the same world point it feeds to the fake touch.
		/// </summary>
		private GameObject						m_fingerObj						= null;
		/// <summary>
		/// Instantiated in Start under this object and destroyed in OnSingletonDestroy.
		/// </summary>
		private GameObject						m_titleCurtainObj				= null;
		private UiTutorialInstruction			m_uiTutorialInstruction			= null;
		private UiPopInWindowCtrl				m_uiTutorialGood				= null;
		#endregion // UI

		/// <summary>
		///	show UiTutorialInstruction? (tutorial demo)
		/// </summary>
		private bool							isShowingTutorialDemo;

		// ユーザーの進度
		private int								m_matchCount					= 0;
		/// <summary>
		/// Progress flags written from other code through the static setters below and polled each
		/// frame by the challenge loops; the challenges clear the flags they wait on before the
		/// timed attempt.
		/// </summary>
		private bool							m_isReleasePinball				= false;
		private bool							m_isSpecialPieceExplode			= false;
		private bool							m_isSpecialPieceImpactFinish	= false;
		private bool							m_isUseSkill					= false;
		/// <summary>
		/// challenge_009_swipe resets this to 0 before its attempt and clears once it goes above 2.
		/// </summary>
		private float							m_swipeLength					= 0f;

		/// <summary>
		/// ページ数
		/// -1 : 指定なし
		/// 0 ～ : 指定するページ数
		/// </summary>
		private int								m_currentPageIndex				= 0;
		/// <summary>
		/// 現在のチュートリアルタイプ
		/// </summary>
		private PuzzleTutorialManager.ePrefab	m_currentTutorialPrefab			= ePrefab.DlgTutorialSelect;
		/// <summary>
		/// 終了時セットするチュートリアルフラグタイプ
		/// </summary>
		private GameDef.eTUTORIAL_FLAG_TYPE		m_tutorialFlagType;

		/// <summary>
		/// スキルレベル
		/// </summary>
		private static readonly int				c_skillLevel					= 1;

		/// <summary>
		/// 通信中フラグ
		/// </summary>
		private bool							m_networkWaiting;

		/// <summary>
		/// routine_title activates the logo. Update watches IsDone on the logo, then on the movie,
		/// destroying each in turn.
		/// </summary>
		public GameObject	logoObj,	movieObj;
		public Framework.LogoMain				logo;
		public OpeningMovieMainFenvebex			movie;
		/// <summary>
		/// True while the logo or movie is still playing; routine_title yields one extra frame
		/// whenever either is set before looping or leaving.
		/// </summary>
		private bool							isInLogo, isInMovie;

		/// ***********************************
		/// start - delegate setter
		/// ***********************************
		public static bool isPressStart
		{
			// The static setters do nothing when no instance exists, so puzzle code can report
			// progress even outside this scene.
			set { if ( Exists ) { Instance.m_isPressStart = value; } }
		}

		public static int currentPageIndex
		{
			// Returns 0 when no instance exists.
			get { return ( Exists ) ? Instance.m_currentPageIndex : 0; }
			set { if ( Exists ) { Instance.m_currentPageIndex = value; } }
		}

		public static GameDef.eTUTORIAL_FLAG_TYPE tutorialFlagType
		{
			set { if ( Exists ) { Instance.m_tutorialFlagType = value; } }
		}

		public static int matchCount
		{
			// Only raises the stored count: with 3 stored, setting 2 keeps 3 and setting 5 stores
			// 5.
			set { if ( Exists ) { Instance.m_matchCount = Mathf.Max( Instance.m_matchCount, value ); } }
		}
		public static bool isReleasePinball
		{
			set { if ( Exists ) { Instance.m_isReleasePinball = value; } }
		}
		public static bool isSpecialPieceExplode
		{
			set { if ( Exists ) { Instance.m_isSpecialPieceExplode = value; } }
		}
		public static bool isSpecialPieceImpactFinish
		{
			set { if ( Exists ) { Instance.m_isSpecialPieceImpactFinish = value; } }
		}
		public static bool isUseSkill
		{
			set { if ( Exists ) { Instance.m_isUseSkill = value; } }
		}
		/// <summary>
		/// challenge_009_swipe zeroes this before its attempt and treats any value above 2 as a
		/// clear.
		/// </summary>
		public static float swipeLength
		{
			get { return Instance.m_swipeLength; }
			set { Instance.m_swipeLength = value; }
		}
		/// ***********************************
		/// end - delegate setter
		/// ***********************************

		/// <summary>
		/// ムービーチュートリアル定義情報
		/// </summary>
		public MovieTutorialDefinition movieTutorialDefinition
		{
			get
			{
				// Loaded on first access and cached; asset_bundle_unload sends its unload request
				// only if this getter has run.
				if ( m_movieTutorialDifinition == null )
				{
					m_movieTutorialDifinition = Framework.ResourceLoader.Load< MovieTutorialDefinition >( m_movieTutorialDifinitionFile );
				}
				return m_movieTutorialDifinition;
			}
		}
		/// <summary>
		/// Backing field for movieTutorialDefinition; stays null until that getter is read.
		/// </summary>
		private MovieTutorialDefinition			m_movieTutorialDifinition;

		//-----------------------------------------------
		// バトル中に使う TAP ARROW
		//-----------------------------------------------
		private bool							m_isAttachTapArrowEnabled		= false;		// 特定の手前オブジェクトの上に TAP ARROW を付けるための許可フラグ
		/// <summary>
		/// AttachTapArrow and ShowTapArrow do nothing unless their flag is set.
		/// challenge_common_initialize clears both. challenge_movie_002_sp_match enables attaching,
		/// and challenge_movie_003_skill enables showing until the skill is used.
		/// </summary>
		private bool							m_isShowTapArrowEnabled			= false;		// 特定の手前オブジェクトの上で TAP ARROW を表示するための許可フラグ
		/// <summary>
		/// Only the arrow made by ShowTapArrow is kept here, which lets show_tap_arrow create at
		/// most one and hide_tap_arrow destroy it; arrows from AttachTapArrow are not tracked.
		/// </summary>
		private GameObject						m_tapArrowObj					= null;			// 特定の手前オブジェクトの上で使用する TAP ARROW

		#region UNITY_EVENT
		/// <summary>
		/// Clears any pause state carried in from the previous scene.
		/// </summary>
		protected override void OnSingletonAwake()
		{
			Util.Unpause();
		}

		/// <summary>
		/// Teardown in order: unpause, empty all pools, destroy the curtain, request asset unloads,
		/// stop BGM, drop the gacha event handler and hide the title.
		/// </summary>
		protected override void OnSingletonDestroy()
		{
			Util.Unpause();
			Framework.PoolManager.ClearAll();

			Util.SafeDestroy( ref m_titleCurtainObj );

			asset_bundle_unload();

			Framework.BgmManagerBase.Stop();

			HomeGacha.Event = null;	// シーン変わったら登録しなくていい

			CommonContainer.Title.Hide();
		}

		private IEnumerator Start()
		{
			// Falls back to FirstPlay when the scene was entered without a START_TYPE argument.
			m_startType = Framework.SceneManager.CurrentScene.GetArgValue< eStartType >( "START_TYPE", eStartType.FirstPlay );
			// The screen starts fully black; routine_title or routine_halfway fades it out later.
			Util.SetFadeImmediate( Color.black );

			yield return null;

			m_titleCurtainObj = Instantiate( get_prefab( ePrefab.TitleCurtain ) );
			m_titleCurtainObj.transform.SetParent( transform, false );

			// A user who is not logged in goes through title and registration; a logged-in user
			// resumes loading directly in routine_halfway.
			if( !LoginManager.isLoggedIn )
			{
				StartCoroutine( routine_title() );
			}
			else
			{
				StartCoroutine( routine_halfway() );
			}
		}

		void Update()
		{
			// When the logo ends, it is destroyed and the intro movie is activated, unless
			// SaveContext.showIntroMovie is 0, in which case the fade is cleared instead.
			if( isInLogo && logo.IsDone )
			{
				isInLogo	= false;

				Destroy( logoObj );
				logo		= null;

				if( Framework.SaveContext.showIntroMovie != 0 )
				{
					movieObj.SetActive( true );
					isInMovie	= true;
				}
				else
				{
					Framework.Fade.SetColor(Color.clear);
				}
			}

			// When the movie ends, its object is destroyed; isInMovie going false lets
			// routine_title stop yielding its extra frame.
			if( isInMovie && movie.IsDone )
			{
				isInMovie	= false;

				Destroy( movieObj );
				movie		= null;
			}
		
			//-----------------------------------------------
			// ESC キーで最前面のダイアログを閉じる
			//-----------------------------------------------
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				// ESC acts only on the foremost UI, and never while the UI manager is running a
				// command.
				Framework.UiHandle handle = Framework.UiManager.GetForefrontUI();
				if( handle != null && !Framework.UiManager.IsExecutingCommand )
				{
					// Outside the first-play flow, ESC closes only an opened DialogTutorialSelect,
					// with the error sound, and only while the pause menu is missing or disabled.
					if( m_startType != eStartType.FirstPlay )
					{	
						if( Framework.SingletonBase< UiPauseMenu >.Instance == null ||
							!UiPauseMenu.isEnabled )
						{
							DialogTutorialSelect dlgTutorialSelect = handle.Instance as DialogTutorialSelect;
							if( dlgTutorialSelect != null && dlgTutorialSelect.Opened )
							{
								// エラー音
								Framework.CriSeManager< Telrorex.sound.eSE_ID >.Play( Telrorex.sound.eSE_ID.sys_ng );
								dlgTutorialSelect.Close();
							}
						}
					}
					else
					{
						// In the first-play flow, ESC closes an opened dialog only while
						// m_networkWaiting is set, which routine_title does around the URL
						// request, the DlgKiyaku dialog and the refusal error dialog.
						if( m_networkWaiting )
						{
							Framework.UiDialog nwDialog = handle.Instance as Framework.UiDialog;
							if( nwDialog != null && nwDialog.Opened )
							{
								// エラー音
								Framework.CriSeManager< Telrorex.sound.eSE_ID >.Play( Telrorex.sound.eSE_ID.sys_ng );
								nwDialog.Close();
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Loads the puzzle_tutorial scene with in_type under START_TYPE; Start reads it back with
		/// the same key.
		/// </summary>
		public static void ChangePuzzleTutorial( eStartType in_type = eStartType.FirstPlay )
		{
			Framework.SceneManager.ChangeScene(
				"puzzle_tutorial",
				Framework.SceneManager.Type.Level,
				true,
				0.5f,
				false,
				true,
				true,
				true,
				new KeyValuePair< string, object >( "START_TYPE", in_type ) );
		}

		/// <summary>
		/// Does nothing when no instance exists; repeated calls while a skip runs are ignored by
		/// skip_req.
		/// </summary>
		public static void SkipReq()
		{
			if( Instance != null )
			{
				Instance.skip_req();
			}
		}

		/// <summary>
		/// These three forward straight to the instance; the tap-arrow enable flags decide whether
		/// anything is created.
		/// </summary>
		public static void AttachTapArrow( Transform in_root )
		{
			Instance.attach_tap_arrow( in_root );
		}

		public static void ShowTapArrow( Transform in_root )
		{
			Instance.show_tap_arrow( in_root );
		}

		public static void HideTapArrow()
		{
			Instance.hide_tap_arrow();
		}

		#region ASSET_BUNDLE
		/// <summary>
		/// Only queues requests: the puzzle container, every prefab file and the tutorial voice.
		/// The main BGM is added only when tutorial_chara_id is 0 or less. The callers wait for the
		/// requests elsewhere.
		/// </summary>
		private void asset_bundle_load_req()
		{
			// コンテナ
			PuzzleContainer.AssetBundleLoadReq();

			foreach ( Util.PrefabFile prefab_file in m_prefabFileArray )
			{
				prefab_file.LoadReq();
			}

			string sound_file_path;

			// チュートリアルボイス
			sound_file_path = Framework.CriBgmManager<sound.eBGM_ID>.GetSoundFilePath( sound.eBGM_ID.tutorial );
			// Each sound needs both its .acb and .awb files; an empty path skips both.
			if( !System.String.IsNullOrEmpty( sound_file_path ) )
			{
				Framework.AssetBundleManager.LoadStorageOrDownloadFile( sound_file_path + ".acb" );
				Framework.AssetBundleManager.LoadStorageOrDownloadFile( sound_file_path + ".awb" );
			}

			// 既にチュートリアルプレイ済み？
			if( TelrorexComm.networkData.userData.tutorial_chara_id <= 0 )
			{
				// メインBGM
				sound_file_path = Framework.CriBgmManager<sound.eBGM_ID>.GetSoundFilePath( sound.eBGM_ID.main );
				// Queued only while no tutorial character is set, which is the case that leads
				// routine_halfway to routine_select_first_cast, where the main BGM plays.
				if( !System.String.IsNullOrEmpty( sound_file_path ) )
				{
					Framework.AssetBundleManager.LoadStorageOrDownloadFile( sound_file_path + ".acb" );
					Framework.AssetBundleManager.LoadStorageOrDownloadFile( sound_file_path + ".awb" );
				}
			}

			// Set when the requests are queued, not when the loads finish.
			m_isAssetBundleLoaded = true;
		}

		/// <summary>
		/// Must run after the queued loads complete. It pre-warms pools, adjusts the shared UI,
		/// then creates this tutorial's own UI objects.
		/// </summary>
		private IEnumerator routine_asset_bundle_instantiate()
		{
			yield return PuzzleContainer.Initialize();

			// Each count is the number of instances pre-created in the pool for that prefab, e.g.
			// 30 pieces and 15 of each erase or trail effect.
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiPiece,			30, Framework.PoolManager.ePOOL_TYPE.NGUI );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiPieceScore,		15, Framework.PoolManager.ePOOL_TYPE.NGUI );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiPieceScoreFever,	15, Framework.PoolManager.ePOOL_TYPE.NGUI );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcErase,			15, Framework.PoolManager.ePOOL_TYPE.OBJECT );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcFeverTrail,		15, Framework.PoolManager.ePOOL_TYPE.OBJECT );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcSkillTrail,		15, Framework.PoolManager.ePOOL_TYPE.OBJECT );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiEfcMagnet,		 1, Framework.PoolManager.ePOOL_TYPE.OBJECT );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcSkillCharge,	 1, Framework.PoolManager.ePOOL_TYPE.OBJECT );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiFeverMiddle,		 1, Framework.PoolManager.ePOOL_TYPE.NGUI );
			PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiFeverMiddleLow,	 1, Framework.PoolManager.ePOOL_TYPE.OBJECT );

			yield return null;

			// 生成物の微調整

			UiFixedMatchDisplay.Instance.transform.localPosition	+= new Vector3( 0f, m_matchDisplayPosOffsetY, 0f );
			// The offsets are added, not assigned, so each run of this routine shifts the displays
			// by them again.
			UiCombo.Instance.transform.localPosition				+= new Vector3( 0f, m_comboPosOffsetY, 0f );
			
			PuzzleCurtain.HideStoryBoard();

			UiAudience.InitActiveAudience( 0 );
			// The timer stays in tutorial mode until routine_create_piece_first_set gets a
			// positive maximum.
			UiGameTimer.SetTutorialMode( true );
			
			UiPauseMenu.isCurtainControlOff = true;

			PuzzleCurtain.OpenImm();

			// Prefab files are initialized here, after loading, before get_prefab is used for the
			// instantiations below.
			foreach ( Util.PrefabFile prefab_file in m_prefabFileArray )
			{
				prefab_file.Initialize();
			}
			
			// The background goes on the Back panel and the instruction on MiddleLow. Good, the
			// arrow and the finger go on MiddleHigh.
			instantiate_by_ui( ePrefab.Bg, Framework.UiManager.ePanel.Back );

			{
				GameObject go = instantiate_by_ui( ePrefab.Instruction, Framework.UiManager.ePanel.MiddleLow );
				m_uiTutorialInstruction = go.GetComponent< UiTutorialInstruction >();
			}
			{
				GameObject go = instantiate_by_ui( ePrefab.Good, Framework.UiManager.ePanel.MiddleHigh );
				m_uiTutorialGood = go.GetComponent< UiPopInWindowCtrl >();
			}

			m_arrowObj  = instantiate_by_ui( ePrefab.UiArrow,  Framework.UiManager.ePanel.MiddleHigh );
			// Both start hidden; show_arrow and the demo routines activate them when needed.
			m_arrowObj.SetActive( false );

			m_fingerObj = instantiate_by_ui( ePrefab.UiFinger, Framework.UiManager.ePanel.MiddleHigh );
			m_fingerObj.SetActive( false );
		}

		private void asset_bundle_unload()
		{
			// Unload requests go out only if asset_bundle_load_req has run since the last unload.
			if( m_isAssetBundleLoaded )
			{
				if( m_movieTutorialDifinition != null )
				{
					m_movieTutorialDifinition.UnloadReq();
				}

				foreach ( Util.PrefabFile prefab_file in m_prefabFileArray )
				{
					prefab_file.UnloadReq();
				}

				m_isAssetBundleLoaded = false;
			}
		}
		#endregion // ASSET_BUNDLE

		#region UI
		/// <summary>
		/// Returns the coroutine so callers can yield on it; it ends once TitleCurtain reports
		/// everything closed.
		/// </summary>
		private Coroutine title_curtain_close()
		{
			return StartCoroutine( title_curtain_close_core() );
		}

		IEnumerator title_curtain_close_core()
		{
			TitleCurtain.Close();
			// Polled every frame with no timeout.
			while( !TitleCurtain.isCloseAll ){ yield return null; }
		}

		/// <summary>
		/// Opens the balloon with the given localization keys and returns a coroutine that ends
		/// when the balloon answers. The stored handle lets skip and challenge cleanup close it
		/// early.
		/// </summary>
		private Coroutine start_hoo_balloon( DialogTutorialHooBalloon.ePosition in_position, bool in_isFade, params string[] in_keyArray )
		{
			m_dialogHooBalloonHandle = UiDialogFactory.OpenTutorialHooBalloon( in_position, in_isFade, false, in_keyArray );
			return StartCoroutine( routine_dialog_hoo_balloon_wait() );
		}

		private IEnumerator routine_dialog_hoo_balloon_wait()
		{
			// With no handle the coroutine ends at once.
			if( m_dialogHooBalloonHandle != null )
			{
				yield return StartCoroutine( m_dialogHooBalloonHandle.WaitForResponse() );
				// Cleared after the response, so later cleanup does not try to close a finished
				// dialog.
				m_dialogHooBalloonHandle = null;
			}
		}

		/// <summary>
		/// hoo balloon のキーが指定の値になったら、終了しないようにロック
		/// </summary>
		private IEnumerator lock_hoo_balloon( Framework.UiDialogHandle in_dialoghandle, string in_localizationKey )
		{
			// Waits until the dialog shows in_localizationKey or stops waiting for a response,
			// then sets isLock in either case.
			DialogTutorialHooBalloon dialog = in_dialoghandle.Instance as DialogTutorialHooBalloon;
			while( in_dialoghandle.IsWaitingForResponse && dialog.currentKey != in_localizationKey )
			{
				yield return null;
			}
			dialog.isLock = true;
		}

		/// <summary>
		/// hoo balloon の終了ロックを解除
		/// </summary>
		private void unlock_hoo_balloon( Framework.UiDialogHandle in_dialoghandle )
		{
			// Counterpart of lock_hoo_balloon; expects the handle to still hold a
			// DialogTutorialHooBalloon.
			DialogTutorialHooBalloon dialog = in_dialoghandle.Instance as DialogTutorialHooBalloon;
			dialog.isLock = false;
		}

		/// <summary>
		/// Default tilt is 35° about z; callers pass -35° for the mirrored side.
		/// </summary>
		private void show_arrow( Vector3 in_position, float in_degree = 35f )
		{
			m_arrowObj.SetActive( true );
			m_arrowObj.transform.position = in_position;
			m_arrowObj.transform.rotation = Quaternion.Euler( 0f, 0f, in_degree );
		}

		private void show_arrow_at_skill_button()
		{
			// The skill button position enum doubles as the index into the gauge's arrow targets.
			// The tilt is 35° for Left and -35° for any other position.
			show_arrow(
					UiSkillGauge.Instance.m_tutorialArrowTargetArray[ (int)RuleManager.skillButtonPosition ].position,
					( RuleManager.skillButtonPosition == RuleManager.eSkillButtonPosition.Left ) ? 35f : -35f );
		}

		private void hide_arrow()
		{
			m_arrowObj.SetActive( false );
		}

		private IEnumerator open_example_instruction()
		{
			// Set before the delays so IsShowingTutorialDemo reports true for the whole demo,
			// until close_example_instruction resets it.
			isShowingTutorialDemo = true;
			// Open and close each take about one second, 0.5 s before and 0.5 s after the
			// instruction changes.
			yield return new WaitForSeconds( 0.5f );
			m_uiTutorialInstruction.SetMessage( "TUTORIAL_PUZZLE_INSTRUCTION_EXAMPLE" );
			m_uiTutorialInstruction.Open();
			yield return new WaitForSeconds( 0.5f );
		}

		private IEnumerator close_example_instruction()
		{
			yield return new WaitForSeconds( 0.5f );
			m_uiTutorialInstruction.Close();
			yield return new WaitForSeconds( 0.5f );

			// 終わったらリセット
			isShowingTutorialDemo = false;
		}

		/// <summary>
		/// Lets other components ask whether a demo is on screen.
		/// </summary>
		public bool IsShowingTutorialDemo() { return isShowingTutorialDemo; }
		#endregion // UI

		#region CHALLENGE_STEP
		/// <summary>
		/// 2-match challenge. No special pieces and no skill charge; 30 s on the timer; cleared as
		/// soon as UiCombo.Count goes above zero.
		/// </summary>
		private IEnumerator challenge_movie_001_erase_piece()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_001" );
			yield return coroutine;

			// 特殊ピースを出さない、スキルゲージを溜めない
			PuzzleRiver.isCreateSpecialPieceOff = true;
			UiSkillGauge.ignoreAddFillAmount = true;

			// The balloon runs first; create_piece_first_set then closes the curtain before
			// building the board.
			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_MOVIE_001_TALK_001",
				"TUTORIAL_PUZZLE_MOVIE_001_TALK_002",
				"TUTORIAL_PUZZLE_MOVIE_001_TALK_003" );
			yield return coroutine;

			coroutine = create_piece_first_set(
							in_progressIdx		: 1,
							in_instructionKey	: "TUTORIAL_PUZZLE_MOVIE_001_INSTRUCTION",
							in_gameTimerMax		: 30f );
			yield return coroutine;

			// The first set uses progress entry 1 and play uses 2; the indices refer to the
			// progress entries that challenge_common_initialize loaded from the stage file.
			PuzzleRiver.SetProgress( 2 );

			coroutine = StartCoroutine( routine_ready_go() );
			yield return coroutine;
			
			bool isClear = false;
			// The clear condition is checked before the timer each frame, so a combo in the frame
			// the time runs out still counts.
			while(true)
			{
				if ( UiCombo.Count > 0 )
				{
					isClear = true;
					break;
				}
				if ( update_game_timer() ){ break; }

				yield return null;
			}

			// Only a clear sends the tutorial flag; a timeout runs routine_common_failed and the
			// selection loop resumes without sending.
			if( isClear )
			{
				coroutine = StartCoroutine( routine_good() );
				yield return coroutine;

				coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_2MATCH ) );
				yield return coroutine;
			}
			else
			{
				coroutine = StartCoroutine( routine_common_failed() );
				yield return coroutine;
			}
		}

		/// <summary>
		/// 5-match challenge. Pinball is the only special kind and tap arrows may be attached;
		/// clearing waits for m_isReleasePinball.
		/// </summary>
		private IEnumerator challenge_movie_002_sp_match()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_002_spmatch" );
			yield return coroutine;

			// スキルゲージを溜めない
			UiSkillGauge.ignoreAddFillAmount = true;

			// 手前オブジェクトに矢印を付ける
			m_isAttachTapArrowEnabled = true;

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_MOVIE_002_TALK_001",
				"TUTORIAL_PUZZLE_MOVIE_002_TALK_002",
				"TUTORIAL_PUZZLE_MOVIE_002_TALK_003" );
			yield return coroutine;

			// 停電(Pinball)ピースだけ出現するようにしてみる
			PuzzleContainer.InitializeSpecialPieceKind( 1, PieceParam.eSpecialKindID.Pinball );
			// Cleared again after the balloon so a release reported earlier does not count.
			m_isReleasePinball = false;

			coroutine = create_piece_first_set(
							in_progressIdx		: 0,
							in_instructionKey	: "TUTORIAL_PUZZLE_MOVIE_002_INSTRUCTION",
							in_gameTimerMax		: 30f );
			yield return coroutine;

			// Unlike challenge 001, the first set uses progress 0 and play uses 1.
			PuzzleRiver.SetProgress( 1 );

			coroutine = StartCoroutine( routine_ready_go() );
			yield return coroutine;

			bool isClear = false;
			while(true)
			{
				if ( m_isReleasePinball )
				{
					isClear = true;
					break;
				}
				if ( update_game_timer() ){ break; }

				yield return null;
			}

			if( isClear )
			{
				// Waits one pinball span from the rule definition before showing Good.
				yield return new WaitForSeconds( RuleDefinition.piece.m_pinballParam.m_span );

				coroutine = StartCoroutine( routine_good() );
				yield return coroutine;

				coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_5MATCH ) );
				yield return coroutine;
			}
			else
			{
				coroutine = StartCoroutine( routine_common_failed() );
				yield return coroutine;
			}
		}
		
		/// <summary>
		/// Runs three sub-challenges in a row, each loading its own stage. If one times out, its
		/// success flag stays false; the method then waits 1 s and returns without sending
		/// PUZZLE_SP_PEICE.
		/// </summary>
		private IEnumerator challenge_003_sp_piece()
		{
			Coroutine coroutine;

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_003_TALK_FIRST_001",
				"TUTORIAL_PUZZLE_003_TALK_FIRST_002",
				"TUTORIAL_PUZZLE_003_TALK_FIRST_003" );
			yield return coroutine;

			// タイム+
			coroutine = StartCoroutine( challenge_003_sp_piece_time_plus() );
			yield return coroutine;
			// Time plus counts as done when m_isSpecialPieceExplode is set.
			if( !m_isSpecialPieceExplode ){ yield return new WaitForSeconds( 1f ); yield break; }	// 時間切れ

			// ＭＡＧＮＥＴＢＯＭＢ
			coroutine = StartCoroutine( challenge_003_sp_piece_magnet() );
			yield return coroutine;
			// The magnet step counts as done when m_isSpecialPieceImpactFinish is set.
			if( !m_isSpecialPieceImpactFinish ){ yield return new WaitForSeconds( 1f ); yield break; }	// 時間切れ

			// ＰＩＮＢＡＬＬ
			coroutine = StartCoroutine( challenge_003_sp_piece_pinball() );
			yield return coroutine;
			if( !m_isSpecialPieceExplode ){ yield return new WaitForSeconds( 1f ); yield break; }	// 時間切れ

			// これで基本は終わり
			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_003_TALK_LAST_001",
				"TUTORIAL_PUZZLE_003_TALK_LAST_002" );
			yield return coroutine;

			coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_SP_PEICE ) );
			yield return coroutine;
		}
		
		/// <summary>
		/// Demos ordinary matching and moves a time-plus piece to the centre, then times the player
		/// until one explodes. Auto-explode is off during the demo so the piece stays put.
		/// </summary>
		private IEnumerator challenge_003_sp_piece_time_plus()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_003_timeplus" );
			yield return coroutine;
			
			// スキルゲージを溜めない
			UiSkillGauge.ignoreAddFillAmount = true;

			// タイムプラス
			{
				// 自動的に爆発しないように
				PuzzleRiver.isTimePlusAutoExplodeOff = true;

				// タイムプラス(TimePlus)ピースだけ出現するようにしてみる
				PuzzleContainer.InitializeSpecialPieceKind( 1, PieceParam.eSpecialKindID.TimePlus );

				// Progress 0 and a full first set fill the board for the demo.
				PuzzleRiver.SetProgress( 0 );
				PuzzleRiver.CreatePieceFirstSetFull();

				TitleCurtain.Open();

				coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_003_TALK_FIRST_004",
					"TUTORIAL_PUZZLE_003_TALK_FIRST_005" );
				yield return coroutine;

				// 実演
				yield return StartCoroutine( open_example_instruction() );
				// The demo starts from the leftmost touchable piece.
				yield return StartCoroutine( play_example( eFirstPiecePosition.Left ) );
				yield return StartCoroutine( close_example_instruction() );

				// タイムプラスピースを中央へ移動
				yield return StartCoroutine( move_special_piece_center( PieceParam.eSpecialKindID.TimePlus ) );

				coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_003_TALK_TIMEPLUS_001",
					"TUTORIAL_PUZZLE_003_TALK_TIMEPLUS_002",
					"TUTORIAL_PUZZLE_003_TALK_TIMEPLUS_003" );
				yield return coroutine;

				// 解除しておく
				PuzzleRiver.isTimePlusAutoExplodeOff = false;

				// Reset after the demo so explosions there do not count for the attempt.
				m_isSpecialPieceExplode = m_isSpecialPieceImpactFinish = false;

				coroutine = create_piece_first_set(
								in_progressIdx		: 0,
								in_instructionKey	: "TUTORIAL_PUZZLE_003_INSTRUCTION_TIMEPLUS",
								in_gameTimerMax		: 30f );
				yield return coroutine;

				PuzzleRiver.SetProgress( 1 );

				// 準備
				coroutine = StartCoroutine( routine_ready_go() );
				yield return coroutine;
			
				// 実行
				bool isClear = false;
				while(true)
				{
					if ( m_isSpecialPieceExplode )
					{
						isClear = true;
						break;
					}
					if ( update_game_timer() ){ break; }

					yield return null;
				}

				if( isClear )
				{
					// A 1 s pause lets the explosion play before Good; on timeout the flags stay
					// false and the caller stops.
					yield return new WaitForSeconds( 1f );

					coroutine = StartCoroutine( routine_good() );
					yield return coroutine;
				}
			}
		}

		/// <summary>
		/// Magnet step. Places a magnet piece at a fixed point and demonstrates dragging from it.
		/// After the impact ends, it times the player.
		/// </summary>
		private IEnumerator challenge_003_sp_piece_magnet()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_003_magnet" );
			yield return coroutine;
			
			// スキルゲージを溜めない
			UiSkillGauge.ignoreAddFillAmount = true;

			// ＭＡＧＮＥＴＢＯＭＢ
			{
				// 磁石(MagnetBomb)ピースだけ出現するようにしてみる
				PuzzleContainer.InitializeSpecialPieceKind( 1, PieceParam.eSpecialKindID.MagnetBomb );

				PuzzleRiver.SetProgress( 0 );
				PuzzleRiver.CreatePieceFirstSetFull();

				// Placing it explicitly gives the demo a known start point for the finger.
				GameObject piece_obj_magnet =
						PuzzleRiver.CreateSpecialPiece(
						in_eSpecialKindId: PieceParam.eSpecialKindID.MagnetBomb,
						in_direction:      0,
						in_position:       new Vector3( 0f, -0.35f, 0f ) );

				TitleCurtain.Open();

				coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_003_TALK_MAGNET_001",
					"TUTORIAL_PUZZLE_003_TALK_MAGNET_002",
					"TUTORIAL_PUZZLE_003_TALK_MAGNET_003" );
				yield return coroutine;

				// フラグのリセット
				m_isSpecialPieceExplode = m_isSpecialPieceImpactFinish = false;

				// 実演開始
				yield return open_example_instruction();

				// The demo drag goes from the magnet piece's world position to (0, -0.1, 0) at 0.4
				// units per second.
				Vector3 finger_pos    = piece_obj_magnet.transform.position;
				Vector3 finger_pos_to = new Vector3( 0f, -0.1f, 0f );
				{
					// プレイヤー入力の代わりをさせる fake touch 用意
					PuzzleCursor.isControllable       = true;
					// The fake touch must be enabled and begun before positions are fed;
					// isControllable lets the cursor act on it.
					PuzzleCursor.FakeTouch.Enabled    = true;
					PuzzleCursor.FakeTouch.Begin();

					// 指の画像のオンオフ
					m_fingerObj.SetActive( true );

					// 指の初期位置
					set_fake_touch_pos( finger_pos );

					// 一瞬待つ
					yield return new WaitForSeconds( 1f );

					// 移動
					yield return move_finger( finger_pos, finger_pos_to, 0.4f );

					// 一瞬待つ
					yield return new WaitForSeconds( 1f );

					// fake touch 解除
					PuzzleCursor.FakeTouch.Finish();

					// 指の画像のオンオフ
					m_fingerObj.SetActive( false );
				}

				// 爆発終了まで待つ
				while( !m_isSpecialPieceImpactFinish )
				{
					// No timeout: the demo waits until the magnet reports its impact finished.
					yield return null;
				}

				yield return close_example_instruction();

				// The combo from the demo is cleared before the player's attempt.
				UiCombo.Reset();

				coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_003_TALK_MAGNET_004" );
				yield return coroutine;

				// フラグのリセット
				m_isSpecialPieceExplode = m_isSpecialPieceImpactFinish = false;

				coroutine = create_piece_first_set(
								in_progressIdx		: 1,
								in_instructionKey	: "TUTORIAL_PUZZLE_003_INSTRUCTION_MAGNET",
								in_gameTimerMax		: 30f );
				yield return coroutine;

				// Same 1-then-2 progress pattern as challenge 001.
				PuzzleRiver.SetProgress( 2 );

				// 準備
				coroutine = StartCoroutine( routine_ready_go() );
				yield return coroutine;
			
				// 実行
				bool isClear = false;
				while(true)
				{
					if ( m_isSpecialPieceImpactFinish )
					{
						isClear = true;
						break;
					}
					if ( update_game_timer() ){ break; }

					yield return null;
				}

				if( isClear )
				{
					yield return new WaitForSeconds( 1f );

					coroutine = StartCoroutine( routine_good() );
					yield return coroutine;
				}
			}
		}

		/// <summary>
		/// Mirrors the magnet step with three differences: the drag is a short diagonal from the
		/// piece, the touch ends before a 0.1 s pause, and clearing needs the explosion and then
		/// the impact finish.
		/// </summary>
		private IEnumerator challenge_003_sp_piece_pinball()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_003_pinball" );
			yield return coroutine;
			
			// スキルゲージを溜めない
			UiSkillGauge.ignoreAddFillAmount = true;

			// ＰＩＮＢＡＬＬ
			{
				// 停電(Pinball)ピースだけ出現するようにしてみる
				PuzzleContainer.InitializeSpecialPieceKind( 1, PieceParam.eSpecialKindID.Pinball );

				PuzzleRiver.SetProgress( 0 );
				PuzzleRiver.CreatePieceFirstSetFull();

				GameObject piece_obj_pinball =
							PuzzleRiver.CreateSpecialPiece(
							in_eSpecialKindId: PieceParam.eSpecialKindID.Pinball,
							in_direction:      0,
							in_position:       new Vector3( -0.001761f, -0.09329676f, 0f ) );

				TitleCurtain.Open();

				coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_003_TALK_PINBALL_001",
					"TUTORIAL_PUZZLE_003_TALK_PINBALL_002",
					"TUTORIAL_PUZZLE_003_TALK_PINBALL_003" );
				yield return coroutine;

				// フラグのリセット
				m_isSpecialPieceExplode = m_isSpecialPieceImpactFinish = false;

				// 実演開始
				yield return open_example_instruction();

				Vector3 finger_pos    = piece_obj_pinball.transform.position;
				// The drag target is offset by (-0.05, 0.05, 0) from the piece.
				Vector3 finger_pos_to = finger_pos + new Vector3( -0.05f, 0.05f, 0f );
				{
					// プレイヤー入力の代わりをさせる fake touch 用意
					PuzzleCursor.isControllable       = true;
					PuzzleCursor.FakeTouch.Enabled    = true;
					PuzzleCursor.FakeTouch.Begin();

					// 指の画像のオンオフ
					m_fingerObj.SetActive( true );

					// 指の初期位置
					set_fake_touch_pos( finger_pos );

					// 一瞬待つ
					yield return new WaitForSeconds( 1f );

					// 移動
					yield return move_finger( finger_pos, finger_pos_to, 0.4f );

					// fake touch 解除
					PuzzleCursor.FakeTouch.Finish();

					// 一瞬待つ
					yield return new WaitForSeconds( 0.1f );

					// 指の画像のオンオフ
					m_fingerObj.SetActive( false );
				}

				// 爆発終了まで待つ
				while( !m_isSpecialPieceImpactFinish )
				{
					yield return null;
				}

				yield return close_example_instruction();

				UiCombo.Reset();

				coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_003_TALK_PINBALL_004" );
				yield return coroutine;

				// フラグのリセット
				m_isSpecialPieceExplode = m_isSpecialPieceImpactFinish = false;

				coroutine = create_piece_first_set(
								in_progressIdx		: 1,
								in_instructionKey	: "TUTORIAL_PUZZLE_003_INSTRUCTION_PINBALL",
								in_gameTimerMax		: 30f );
				yield return coroutine;

				PuzzleRiver.SetProgress( 2 );

				// 準備
				coroutine = StartCoroutine( routine_ready_go() );
				yield return coroutine;
			
				// 実行
				bool isClear = false;
				while(true)
				{
					if ( m_isSpecialPieceExplode )
					{
						isClear = true;
						break;
					}
					if ( update_game_timer() ){ break; }

					yield return null;
				}

				// The explosion flag decides the clear; the following wait for impact finish has
				// no timer, so Good waits for the effect to end.
				if( isClear )
				{
					// 爆発終了を待つ
					while( !m_isSpecialPieceImpactFinish )
					{
						yield return null;
					}

					coroutine = StartCoroutine( routine_good() );
					yield return coroutine;
				}
			}
		}

		/// <summary>
		/// Combo challenge. Three demo drags on piece kinds 1, 2 and 3, each searched from a
		/// different side; the player then needs five combos within 30 s.
		/// </summary>
		private IEnumerator challenge_005_combo()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_005_combo" );
			yield return coroutine;

			// スキルゲージを溜めない
			UiSkillGauge.ignoreAddFillAmount = true;

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_005_TALK_COMBO_001",
				"TUTORIAL_PUZZLE_005_TALK_COMBO_002",
				"TUTORIAL_PUZZLE_005_TALK_COMBO_002_001",
				"TUTORIAL_PUZZLE_005_TALK_COMBO_002_002",
				"TUTORIAL_PUZZLE_005_TALK_COMBO_003",
				"TUTORIAL_PUZZLE_005_TALK_COMBO_004" );
			yield return coroutine;
			
			PuzzleRiver.SetProgress( 0 );
			PuzzleRiver.CreatePieceFirstSetFull();

			TitleCurtain.Open();

			yield return open_example_instruction();

			// 実演開始
			{
				// プレイヤー入力の代わりをさせる fake touch 用意
				PuzzleCursor.isControllable       = true;
				PuzzleCursor.FakeTouch.Enabled    = true;

				// The comparison sorts the touchable pieces before find_piece takes the first of
				// the requested kind, so it picks the side the demo starts from.
				System.Comparison<PuzzlePiece> comparison;

				// 左から探す
				comparison = (PuzzlePiece lhs, PuzzlePiece rhs) =>
				{
					return lhs.transform.position.x.CompareTo( rhs.transform.position.x );
				};
				// Drags among kind 1 pieces until the cursor's match count reaches 2.
				yield return move_finger_piece_touch_move_release(  1, 2, comparison );

				yield return new WaitForSeconds( 0.5f );

				// The arrow points at the combo counter, tilted -35°, while the balloon explains
				// it.
				show_arrow( UiCombo.Instance.m_tutorialArrowTarget.position, -35f );
				
				yield return new WaitForSeconds( 0.5f );

				yield return start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
					"TUTORIAL_PUZZLE_005_TALK_COMBO_005",
					"TUTORIAL_PUZZLE_005_TALK_COMBO_006" );

				hide_arrow();
				
				yield return new WaitForSeconds( 0.5f );

				// 上から探す
				comparison = (PuzzlePiece lhs, PuzzlePiece rhs) =>
				{
					// Descending y, so the topmost piece of the kind is found first.
					return rhs.transform.position.y.CompareTo( lhs.transform.position.y );
				};
				yield return move_finger_piece_touch_move_release(  2, 2, comparison );

				yield return new WaitForSeconds( 0.5f );

				// 右から探す
				comparison = (PuzzlePiece lhs, PuzzlePiece rhs) =>
				{
					// Descending x, so the rightmost piece of the kind is found first.
					return rhs.transform.position.x.CompareTo( lhs.transform.position.x );
				};
				yield return move_finger_piece_touch_move_release(  3, 2, comparison );

				yield return new WaitForSeconds( 0.5f );
			}
			
			yield return close_example_instruction();
			
			UiCombo.Reset();

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
				"TUTORIAL_PUZZLE_005_TALK_COMBO_007" );
			yield return coroutine;

			coroutine = create_piece_first_set(
							in_progressIdx		: 1,
							in_instructionKey	: "TUTORIAL_PUZZLE_005_INSTRUCTION_COMBO",
							in_gameTimerMax		: 30f );
			yield return coroutine;

			PuzzleRiver.SetProgress( 2 );

			// 準備
			coroutine = StartCoroutine( routine_ready_go() );
			yield return coroutine;
			
			// 実行
			{
				bool isClear = false;
				while(true)
				{
					// Cleared at five or more combos.
					if ( UiCombo.Count >= 5 )
					{
						isClear = true;
						break;
					}
					if ( update_game_timer() ){ break; }

					yield return null;
				}

				if( isClear )
				{
					coroutine = StartCoroutine( routine_good() );
					yield return coroutine;

					coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_COMBO ) );
					yield return coroutine;
				}
				else
				{
					coroutine = StartCoroutine( routine_common_failed() );
					yield return coroutine;
				}
			}
		}

		/// <summary>
		/// Fever challenge. Fever is enabled with a changed gauge amount per piece, and the demo
		/// drags up to three times until fever starts. The player must then reach fever and play it
		/// out.
		/// </summary>
		private IEnumerator challenge_006_fever()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_006_fever" );
			yield return coroutine;

			// スキルゲージを溜めない
			UiSkillGauge.ignoreAddFillAmount = true;

			// フィーバーを有効にする
			PuzzleFever.isEnabled = true;

			// フィーバーゲージ緩和
			RuleManager.addFeverGaugeAmountPerPiece = 0.11764706f;

			// The per-piece fever gauge amount set above is not restored in this method, so it
			// stays in force for both demo and attempt.
			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_001",
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_002",
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_003",
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_004" );
			yield return coroutine;
			
			PuzzleRiver.SetProgress( 0 );
			PuzzleRiver.CreatePieceFirstSetFull();

			TitleCurtain.Open();

			// フィーバーゲージに矢印
			yield return new WaitForSeconds( 1f );
			// Default 35° arrow on the fever gauge.
			show_arrow( UiFeverGauge.Instance.m_tutorialArrowTarget.position );
			yield return new WaitForSeconds( 0.5f );

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_005",
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_006",
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_007" );
			yield return coroutine;

			hide_arrow();
			
			yield return open_example_instruction();

			// プレイヤー入力の代わりをさせる fake touch 用意
			PuzzleCursor.isControllable       = true;
			PuzzleCursor.FakeTouch.Enabled    = true;

			// 指移動
			IEnumerator operation_func;
			System.Comparison<PuzzlePiece> comparison;

			// 左から探す
			comparison = ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
			{
				return lhs.transform.position.x.CompareTo( rhs.transform.position.x );
			};
			// First kind 4 from the left with three matches. The next drags run only while fever
			// has not started: kind 3 from the right, then kind 2 from the left.
			operation_func = move_finger_piece_touch_move_release( 4, 3, comparison );
			yield return operation_func;
			if( !PuzzleFever.isFever )
			{
				// 右から探す
				comparison = ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
				{
					return rhs.transform.position.x.CompareTo( lhs.transform.position.x );
				};
				operation_func = move_finger_piece_touch_move_release( 3, 3, comparison );
				yield return operation_func;
				if( !PuzzleFever.isFever )
				{
					// 左から探す
					comparison = ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
					{
						return lhs.transform.position.x.CompareTo( rhs.transform.position.x );
					};
					operation_func = move_finger_piece_touch_move_release( 2, 3, comparison );
					yield return operation_func;
				}
			}

			yield return close_example_instruction();
			yield return new WaitForSeconds( 1.5f );

			// 強制的にフィーバーから抜け出す
			PuzzleFever.ForceStop();

			// Fever is forced off and the combo cleared so the attempt starts without demo state.
			UiCombo.Reset();

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
				"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_1_008" );
			yield return coroutine;

			// Progress 0 for the set and 1 for play, as in challenge 002.
			coroutine = create_piece_first_set(
							in_progressIdx		: 0,
							in_instructionKey	: "TUTORIAL_PUZZLE_006_INSTRUCTION_FEVER_001",
							in_gameTimerMax		: 30f );
			yield return coroutine;

			PuzzleRiver.SetProgress( 1 );

			// 準備
			coroutine = StartCoroutine( routine_ready_go() );
			yield return coroutine;
			
			// 実行
			bool isClear = false;
			{
				while(true)
				{
					if( PuzzleFever.isFever ){
						isClear = true;
						break;
					}
					if( update_game_timer() ){
						break;
					}
					yield return null;
				}

				if( isClear )
				{
					// Once fever starts, input, flow and the gauge's decrease are held while the
					// balloon explains, then restored in reverse order.
					PuzzleCursor.isControllable = false;
					PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
					PuzzleFever.SetFeverGaugeDecreaseOff( true );

					m_uiTutorialInstruction.Close();

					yield return start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
						"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_2_001",
						"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_2_002",
						"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_2_003",
						"TUTORIAL_PUZZLE_006_TALK_FEVER_SECTION_2_004" );

					m_uiTutorialInstruction.SetMessage( "TUTORIAL_PUZZLE_006_INSTRUCTION_FEVER_002" );
					m_uiTutorialInstruction.Open();

					PuzzleFever.SetFeverGaugeDecreaseOff( false );
					PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, false );
					PuzzleCursor.isControllable = true;

					// The loop below waits until isFever goes false or the timer runs out.
					PuzzleFever.isEnabled = false;
					
					// フィーバー終了まで待機
					while( true )
					{
						// Either fever ending or a timeout leads to Good and the flag; this branch
						// has no failure path.
						if( !PuzzleFever.isFever || update_game_timer() ){ break; }
						yield return null;
					}

					yield return new WaitForSeconds( 0.5f );

					coroutine = StartCoroutine( routine_good() );
					yield return coroutine;

					coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_FEVER ) );
					yield return coroutine;
				}
				else
				{
					coroutine = StartCoroutine( routine_common_failed() );
					yield return coroutine;
				}
			}
		}

		/// <summary>
		/// Skill challenge. ShowTapArrow may place one arrow until m_isUseSkill is reported; after
		/// that it waits for the skill effect plus 1.5 s before Good.
		/// </summary>
		private IEnumerator challenge_movie_003_skill()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_007_skill" );
			yield return coroutine;

			// スキルボタンに矢印を表示できるようにする
			m_isShowTapArrowEnabled = true;

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_MOVIE_003_TALK_SKILL_001",
				"TUTORIAL_PUZZLE_MOVIE_003_TALK_SKILL_002",
				"TUTORIAL_PUZZLE_MOVIE_003_TALK_SKILL_003" );
			yield return coroutine;

			m_isUseSkill = false;
			
			coroutine = create_piece_first_set(
							in_progressIdx		: 0,
							in_instructionKey	: "TUTORIAL_PUZZLE_MOVIE_003_INSTRUCTION_SKILL",
							in_gameTimerMax		: 30f );
			yield return coroutine;

			PuzzleRiver.SetProgress( 1 );

			coroutine = StartCoroutine( routine_ready_go() );
			yield return coroutine;
			
			bool isClear = false;
			while(true)
			{
				if ( m_isUseSkill )
				{
					// Further ShowTapArrow calls stop creating arrows.
					m_isShowTapArrowEnabled = false;

					isClear = true;
					break;
				}
				if ( update_game_timer() ){ break; }

				yield return null;
			}

			if( isClear )
			{
				// No timeout on the wait for the skill effect.
				while( PuzzleSkill.isPlayingUseSkillEffect )
				{
					yield return null;
				}

				yield return new WaitForSeconds( 1.5f );

				coroutine = StartCoroutine( routine_good() );
				yield return coroutine;

				coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_CAST_SKILL ) );
				yield return coroutine;
			}
			else
			{
				coroutine = StartCoroutine( routine_common_failed() );
				yield return coroutine;
			}
		}
	
		/// <summary>
		/// Swipe challenge. Demonstrates two straight downward drags, then the player must push
		/// swipeLength above 2 within 30 s.
		/// </summary>
		private IEnumerator challenge_009_swipe()
		{
			Coroutine coroutine;

			coroutine = challenge_common_initialize( "stgdef_challenge_009_swipe" );
			yield return coroutine;

			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
				"TUTORIAL_PUZZLE_009_TALK_SWIPE_001",
				"TUTORIAL_PUZZLE_009_TALK_SWIPE_002",
				"TUTORIAL_PUZZLE_009_TALK_SWIPE_003" );
			yield return coroutine;
			
			PuzzleRiver.SetProgress( 0 );
			PuzzleRiver.CreatePieceFirstSetFull();
			// The board is filled at progress 0, then set to 1 for pieces that flow during the
			// demo.
			PuzzleRiver.SetProgress( 1 );

			TitleCurtain.Open();

			yield return new WaitForSeconds( 1f );
			
			coroutine = start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
				"TUTORIAL_PUZZLE_009_TALK_SWIPE_004" );
			yield return coroutine;

			yield return open_example_instruction();
			
			// 実演開始
			{
				// プレイヤー入力の代わりをさせる fake touch 用意
				PuzzleCursor.isControllable       = true;
				PuzzleCursor.FakeTouch.Enabled    = true;
				
				// フローストップ解除
				PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, false );

				// Two identical strokes from (-0.213, 0.2) down to (-0.213, -0.35). Begin is
				// called at the start of each stroke, but Finish only once after both.
				for( int cnt = 0; cnt < 2; cnt++ )
				{
					Vector3 touch_pos_from   = new Vector3( -0.213f,  0.2f, 0f );
					Vector3 touch_pos_to     = new Vector3( -0.213f, -0.35f, 0f );
					Vector3 touch_pos        = touch_pos_from;
					float   touch_move_speed = 0.7f;

					// touch開始
					PuzzleCursor.FakeTouch.Begin();

					// 指の画像のオンオフ
					m_fingerObj.SetActive( true );

					// 指の初期位置
					set_fake_touch_pos( touch_pos_from );

					yield return new WaitForSeconds( 0.5f );

					while( true )
					{
						bool isTouchFinish = false;
						Vector3 dir = touch_pos_to - touch_pos;
						// Moves 0.7 units per second and snaps to the end when the remaining
						// distance fits in one step; the 0.55-unit stroke takes about 0.79 s.
						float   f_speed = touch_move_speed * Util.deltaTime;
						Vector3 v_speed;
						// Squared lengths are compared so no square root is needed.
						if( dir.sqrMagnitude <= f_speed * f_speed )
						{
							v_speed       = dir;
							isTouchFinish = true;
						}
						else
						{
							v_speed = f_speed * dir.normalized;
						}
						touch_pos += v_speed;
						set_fake_touch_pos( touch_pos );

						if( isTouchFinish ){ break; }
						yield return null;
					}

					yield return new WaitForSeconds( 0.2f );
				}

				yield return new WaitForSeconds( 0.5f );

				// 指の画像のオンオフ
				m_fingerObj.SetActive( false );

				// touch終了
				PuzzleCursor.FakeTouch.Finish();

				// 実演終了
				PuzzleCursor.isControllable     = false;
				// Demo input is switched off and the flow stopped again before the real attempt.
				PuzzleCursor.FakeTouch.Enabled  = false;
				PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			}
			
			yield return close_example_instruction();
			yield return start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Low, false,
				"TUTORIAL_PUZZLE_009_TALK_SWIPE_005" );

			// Reset just before the attempt so the demo strokes do not count.
			m_swipeLength = 0f;

			// 本番開始
			coroutine = create_piece_first_set(
							in_progressIdx		: 0,
							in_instructionKey	: "TUTORIAL_PUZZLE_009_INSTRUCTION_SWIPE",
							in_gameTimerMax		: 30f );
			yield return coroutine;

			PuzzleRiver.SetProgress( 1 );

			// 準備
			coroutine = StartCoroutine( routine_ready_go() );
			yield return coroutine;
			
			// 実行
			bool isClear = false;
			{
				while(true)
				{
					// Strictly greater than 2.
					if( m_swipeLength > 2f )
					{
						isClear = true;
						break;
					}
					if( update_game_timer() ){
						break;
					}
					yield return null;
				}
			}

			if( isClear )
			{
				coroutine = StartCoroutine( routine_good() );
				yield return coroutine;

				coroutine = StartCoroutine( routine_send_tutorial_flag( FlagType.PUZZLE_SWIPE ) );
				yield return coroutine;
			}
			else
			{
				coroutine = StartCoroutine( routine_common_failed() );
				yield return coroutine;
			}
		}

		/// <summary>
		/// Final step. After the balloon, it asks the server to start a real game. On success it
		/// stops BGM, finalizes puzzle state and changes to the puzzle scene; the other callback
		/// does nothing.
		/// </summary>
		private IEnumerator challenge_movie_004_play_game()
		{
			yield return start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, false,
					"TUTORIAL_PUZZLE_MOVIE_004_TALK_001",
					"TUTORIAL_PUZZLE_MOVIE_004_TALK_002",
					"TUTORIAL_PUZZLE_MOVIE_004_TALK_003",
					"TUTORIAL_PUZZLE_MOVIE_004_TALK_004" );

			Framework.SingletonBase<TelrorexComm>.Instance.RequestGameStart(
			() =>
			{
				Framework.BgmManagerBase.Stop();
				PuzzleCommon.DoFinalization();
				PuzzleSequence.ChangePuzzle( true );
			},
			() =>
			{

			},
			true,
			GameDef.eEVENT_TYPE.NONE
			);
		}
		#endregion // CHALLENGE_STEP

		#region ETC
		/// <summary>
		/// Initializes the gauge for the character, then sets the first-level charge piece count to
		/// 5 before PuzzleSkill.Initialize reads the skill data.
		/// </summary>
		private void initialize_skill( int in_charaId )
		{
			UiSkillGauge.Initialize( in_charaId );
			
			// スキル発動が 10 からになったから、5 で溜まるように溜まるのを早くする
			PuzzleSkill.currentSkillData.firstLevelParam.m_chargePieceNum = 5;
			
			PuzzleSkill.Initialize();
		}

		/// <summary>
		/// すべてのチュートリアル共通の初期化
		/// </summary>
		private Coroutine challenge_common_initialize( string in_stageDefFile )
		{
			// Every challenge step yields on this first. It closes the curtain and loads the stage
			// file. It then returns shared river, cursor, skill, combo, fever, score and tap-arrow
			// state to one baseline.
			return StartCoroutine( challenge_common_initialize_core( in_stageDefFile ) );
		}

		private IEnumerator challenge_common_initialize_core( string in_stageDefFile )
		{
			// タイトル表示中なら閉じる
			yield return title_curtain_close();

			StageDefinition stageDef = CommonContainer.LoadStageDefinition( in_stageDefFile );

			// Two special kinds by default; steps that want a single kind call
			// InitializeSpecialPieceKind(1, kind) after this.
			PuzzleContainer.InitializeSpecialPieceKind( 2 );

			PuzzleRiver.ResetRiver();

			// The stage file's progress entries are what the later SetProgress indices refer to.
			PuzzleRiver.InitializeProgress( stageDef.m_sceneProgressParamArray );
			// The river starts stopped; the swipe demo and the fever step release this flag
			// explicitly.
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleRiver.isOverrideFlowSpeed = false;
			PuzzleRiver.isCreateSpecialPieceOff = false;
			PuzzleRiver.isTimePlusAutoExplodeOff = false;	// オフにしている場合もあるのでここで処理する

			PuzzleCursor.isControllable    = false;
			PuzzleCursor.FakeTouch.Enabled = false;

			UiSkillGauge.ignoreUseSkilReq     = false;
			UiSkillGauge.ignoreAddFillAmount  = false;

			// The skill button stays untouchable until routine_ready_go enables it.
			UiSkillGauge.Instance.m_buttonCollider2D.enabled = false;
			UiSkillGauge.Instance.Reset();

			UiCombo.Reset();

			PuzzleFever.isEnabled = false;
			PuzzleFever.ResetFeverGaugeDecreaseOff();
			PuzzleFever.ForceStop();

			UiScore.Set( 0u );

			hide_tap_arrow();
			m_isAttachTapArrowEnabled = false;
			m_isShowTapArrowEnabled   = false;

			m_isReleasePinball = false;
			// Tutorial mode on; create_piece_first_set with a positive maximum switches it off
			// again.
			UiGameTimer.SetTutorialMode( true );
		}

		/// <summary>
		/// 指定種類のピースを探す
		/// </summary>
		private PuzzlePiece find_piece( int in_pieceKind, System.Comparison< PuzzlePiece > in_comparison = null )
		{
			// Returns null when the list is null or empty, or when no piece of the kind is
			// present. A given comparison sorts the list first, so the result is the first match
			// in that order.
			PuzzlePiece piece = null;
			List< PuzzlePiece > piece_list = PuzzleRiver.GetTouchablePieceList();
			if( piece_list != null && piece_list.Count > 0 )
			{
				if( in_comparison != null )
				{
					piece_list.Sort( in_comparison );
				}
				int index = piece_list.FindIndex( ( PuzzlePiece p ) => p.kindId == in_pieceKind );
				if( index >= 0 )
				{
					piece = piece_list[ index ];
				}
			}
			return piece;
		}

		private PuzzlePiece find_piece( PieceParam.eSpecialKindID in_specialPieceKind, System.Comparison< PuzzlePiece > in_comparison = null )
		{
			// Special kinds are matched through the same kindId field by casting the enum to int.
			return find_piece( (int)in_specialPieceKind, in_comparison );
		}

		/// <summary>
		/// 先頭のピースを動かす（実演）
		/// </summary>
		private IEnumerator play_example( eFirstPiecePosition in_firstPiecePosition )
		{
			PuzzlePiece first_piece = null;
			switch( in_firstPiecePosition )
			{
				// Sorts by x minus y ascending and takes index 1, which needs more than two
				// pieces. Example: (-0.2, 0.1) scores -0.3, (0.2, 0.3) scores -0.1 and (0, -0.1)
				// scores 0.1; index 1 is (0.2, 0.3).
				case eFirstPiecePosition.LeftBottom:
				{
					List< PuzzlePiece > piece_list = PuzzleRiver.GetTouchablePieceList();
					if( piece_list.Count > 2 )
					{
						piece_list.Sort( ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
						{
							float lhs_val = lhs.transform.position.x - lhs.transform.position.y;
							float rhs_val = rhs.transform.position.x - rhs.transform.position.y;
							return lhs_val.CompareTo( rhs_val );
						} );
						first_piece = piece_list[ 1 ];
					}
					break;
				}

				case eFirstPiecePosition.Left:
				{
					List< PuzzlePiece > piece_list = PuzzleRiver.GetTouchablePieceList();
					if( piece_list.Count > 0 )
					{
						piece_list.Sort( ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
						{
							return lhs.transform.position.x.CompareTo( rhs.transform.position.x );
						} );
						first_piece = piece_list[ 0 ];
					}
					break;
				}

				case eFirstPiecePosition.Right:
				{
					List< PuzzlePiece > piece_list = PuzzleRiver.GetTouchablePieceList();
					if( piece_list.Count > 0 )
					{
						piece_list.Sort( ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
						{
							return rhs.transform.position.x.CompareTo( lhs.transform.position.x );
						} );
						first_piece = piece_list[ 0 ];
					}
					break;
				}
			}

			// プレイヤー入力の代わりをさせる fake touch 用意
			PuzzleCursor.isControllable       = true;
			PuzzleCursor.FakeTouch.Enabled    = true;
			PuzzleCursor.FakeTouch.Begin();

			// 指の画像のオンオフ
			m_fingerObj.SetActive( true );

			// 指の初期位置
			set_fake_touch_pos( first_piece.transform.position );

			// 一瞬待つ
			yield return new WaitForSeconds( 1f );

			// Repeats until no touchable piece is left: picks the piece nearest the finger along x
			// and steers toward it until the cursor's match count rises.
			while( true )
			{
				List< PuzzlePiece > piece_listA = PuzzleRiver.GetTouchablePieceList();
				if( piece_listA.Count == 0 )
				{
					break;
				}

				// 指にX軸で近いピースを選択
				piece_listA.Sort( ( PuzzlePiece lhs, PuzzlePiece rhs ) =>
				{
					return compare_distance_x( m_fingerObj.transform, lhs.transform, rhs.transform );
				} );
				PuzzlePiece target_piece  = piece_listA[ 0 ];

				// 探索開始時点のマッチ数
				int old_match_count = PuzzleCursor.currentMatchCount;

				while( true )
				{
					Vector3 dir      = target_piece.transform.position - m_fingerObj.transform.position;
					// 0.4 units per second toward the target, recomputed every frame because the
					// pieces move.
					Vector3 deltaV   = 0.4f * dir.normalized * Util.deltaTime;
					set_fake_touch_pos( m_fingerObj.transform.position + deltaV );

					yield return null;

					// マッチしたら次へ
					int current_match_count = PuzzleCursor.currentMatchCount;
					// The inner loop ends only when currentMatchCount increases; there is no
					// timer.
					if( old_match_count < current_match_count )
					{
						break;
					}
				}
			}

			// 一瞬待つ
			yield return new WaitForSeconds( 0.5f );

			// fake touch 解除
			PuzzleCursor.FakeTouch.Finish();

			// 指の画像のオンオフ
			m_fingerObj.SetActive( false );

			// 一瞬待つ
			yield return new WaitForSeconds( 1f );

			// マッチコンボをリセットし、次へ
			UiCombo.Reset();
		}

		/// <summary>
		/// 特殊ピースを中心まで動かす
		/// </summary>
		private IEnumerator move_special_piece_center( PieceParam.eSpecialKindID in_specialPieceKind )
		{
			// Target is (0, 0.095, 0) in world space; when no piece of the kind is on the board,
			// one is created there.
			Vector3 pos_to  = new Vector3( 0f, 0.095f, 0f );
			float   c_speed = 1.5f;

			// 指定ピースを探す
			PuzzlePiece special_piece = find_piece( in_specialPieceKind );

			// 出ていなかったら出す
			if( special_piece == null )
			{
				GameObject go = PuzzleRiver.CreateSpecialPiece( in_specialPieceKind, 0, pos_to );
				special_piece = go.GetComponent< PuzzlePiece >();
			}

			// 移動開始位置
			Vector3 pos_from  = special_piece.transform.position;
			Vector3 pos_diff  = pos_to - pos_from;
			float   ratio = 0f;

			// 移動
			while( ratio < 1f )
			{
				// ratio grows 1.5 per second, so the move takes about 0.67 s. Using the square
				// root eases it out: at ratio 0.25 the piece is already halfway.
				ratio = Mathf.Clamp01( ratio + c_speed * Util.deltaTime );
				special_piece.transform.position = pos_from + pos_diff * Mathf.Sqrt( ratio );
				yield return null;
			}
		}

		/// <summary>
		/// 指の移動を止める判定
		/// </summary>
		private delegate bool			move_finger_stop_func_t();	

		/// <summary>
		/// 指を動かす
		/// </summary>
		private IEnumerator move_finger( Vector3 in_from, Vector3 in_to, float in_speed, move_finger_stop_func_t in_moveFingerStopFunc = null )
		{
			// Moves the fake touch from in_from toward in_to at in_speed per second, snapping onto
			// in_to on the last step. When a stop function is given, its result alone decides
			// whether to stop, replacing the arrival check.
			Vector3 pos     = in_from;

			// 近づくまで移動
			while( true )
			{
				bool be_break = false;
				Vector3 dir     = in_to - pos;
				Vector3 deltaV  = in_speed * dir.normalized * Util.deltaTime;
				// Example: with 0.01 units left and a frame step of 0.4 × 1/30 ≈ 0.0133, the
				// position snaps to in_to.
				if( dir.sqrMagnitude <= deltaV.sqrMagnitude )
				{
					deltaV = dir;
					be_break = true;
				}
				pos      += deltaV;

				set_fake_touch_pos( pos );

				if( in_moveFingerStopFunc != null )
				{
					be_break = in_moveFingerStopFunc();
				}
				if( be_break )
				{
					break;
				}

				yield return null;
			}
		}

		/// <summary>
		/// Drags among pieces of in_pieceKind until the cursor's match count reaches in_matchCount;
		/// returns at once when no such piece exists.
		/// </summary>
		private IEnumerator move_finger_piece_touch_move_release( int in_pieceKind, int in_matchCount = 2, System.Comparison< PuzzlePiece > in_comparison = null )
		{
			PuzzlePiece piece_from = find_piece( in_pieceKind, in_comparison );
			if( piece_from == null ){ yield break; }
			
			PuzzleCursor.FakeTouch.Begin();

			// 指の画像のオンオフ
			m_fingerObj.SetActive( true );

			// 指の初期位置
			set_fake_touch_pos( piece_from.transform.position );

			// 一瞬待つ
			yield return new WaitForSeconds( 0.5f );

			// 指定マッチ数までドラッグする
			while( true )
			{
				// Each pass searches again and starts the move from piece_from's current position.
				PuzzlePiece piece_to = find_piece( in_pieceKind, in_comparison );
				if( piece_to == null ){ break; }

				// 探索開始時点のマッチ数
				int old_match_count = PuzzleCursor.currentMatchCount;

				// 近づくまで移動
				yield return move_finger(
								piece_from.transform.position,
								piece_to.transform.position,
								0.4f,
								() =>
								{
									int match_count = PuzzleCursor.currentMatchCount;
									// The stop function ends the move as soon as one more match
									// registers.
									return old_match_count < match_count;
								} );
															
				yield return null;

				// マッチ数が足りてるから終わっていい
				int current_match_count = PuzzleCursor.currentMatchCount;
				// Compared with the cursor's total count, not with the matches added in this call.
				if( current_match_count >= in_matchCount )
				{
					break;
				}
			}

			// 0.5秒待つ
			yield return new WaitForSeconds( 0.5f );

			// fake touch 解除
			PuzzleCursor.FakeTouch.Finish();

			// 指の画像のオンオフ
			m_fingerObj.SetActive( false );

			// 一瞬待つ
			yield return new WaitForSeconds( 0.5f );
		}

		/// <summary>
		/// フリック発動の実演
		/// </summary>
		private IEnumerator use_skill_by_flick()
		{
			// Loops with no exit. Each cycle shows two upward flicks of 0.2 units, each taking 0.5
			// s plus a 0.1 s pause, then hides the finger for 0.5 s.
			Vector3 c_base_position = Vector3.zero;
			float   c_max_offset_y  = 0.2f;
			float   c_speed = 2f;

			while( true )
			{
				m_fingerObj.SetActive( true );

				for( int i = 0; i < 2; i++ )
				{
					m_fingerObj.transform.position = c_base_position;

					float ratio = 0f;
					while( ratio < 1f )
					{
						ratio = Mathf.Clamp01( ratio + c_speed * Util.deltaTime );
						m_fingerObj.transform.position = new Vector3( c_base_position.x, c_base_position.y + c_max_offset_y * ratio, c_base_position.z );
						yield return null;
					}

					yield return new WaitForSeconds( 0.1f );
				}
				m_fingerObj.SetActive( false );
				yield return new WaitForSeconds( 0.5f );
			}
		}

		/// <summary>
		/// Closes and disables the pause menu, sends the flag with true, then closes the curtain.
		/// </summary>
		private IEnumerator routine_send_tutorial_flag( GameDef.eTUTORIAL_FLAG_TYPE in_tutorialFlagType )
		{
			UiPauseMenu.ForceClose();
			UiPauseMenu.isEnabled = false;
			TelrorexComm.SendTutorialFlag( in_tutorialFlagType, true );
			yield return title_curtain_close();
		}

		/// <summary>
		/// Keeps the finger sprite and the fake touch together: world position for the sprite, and
		/// the screen position from the UI camera for the touch.
		/// </summary>
		private void set_fake_touch_pos( Vector3 in_position )
		{
			m_fingerObj.transform.position = in_position;
			PuzzleCursor.FakeTouch.Position = global::UICamera.mainCamera.WorldToScreenPoint( in_position );
		}

		/// <summary>
		/// 距離で比較
		/// </summary>
		private int compare_distance( Transform in_origin, Transform in_lhs, Transform in_rhs )
		{
			return compare_distance( in_origin.transform.position, in_lhs.transform.position, in_rhs.transform.position );
		}
		/// <summary>
		/// Orders by the dot product of each position with the origin position.
		/// </summary>
		private int compare_distance( Vector3 in_origin, Vector3 in_lhs, Vector3 in_rhs )
		{
			float l_distance = Vector3.Dot( in_origin, in_lhs );
			float r_distance = Vector3.Dot( in_origin, in_rhs );
			return l_distance.CompareTo( r_distance );
		}

		/// <summary>
		/// X軸の距離で比較
		/// </summary>
		private int compare_distance_x( Transform in_origin, Transform in_lhs, Transform in_rhs )
		{
			return compare_distance_x( in_origin.transform.position, in_lhs.transform.position, in_rhs.transform.position );
		}
		/// <summary>
		/// Orders by absolute x difference from the origin. Example: origin x 0.1 with pieces at
		/// -0.2 and 0.3 gives 0.3 and 0.2, so the second sorts first.
		/// </summary>
		private int compare_distance_x( Vector3 in_origin, Vector3 in_lhs, Vector3 in_rhs )
		{
			float l_distance = Mathf.Abs( in_origin.x - in_lhs.x );
			float r_distance = Mathf.Abs( in_origin.x - in_rhs.x );
			return l_distance.CompareTo( r_distance );
		}

		private void attach_tap_arrow( Transform in_root )
		{
			if( m_isAttachTapArrowEnabled )
			{
				create_tap_arrow( in_root );
			}
		}

		private void show_tap_arrow( Transform in_root )
		{
			// At most one shown arrow; later calls do nothing until hide_tap_arrow clears the
			// field.
			if( m_isShowTapArrowEnabled && m_tapArrowObj == null )
			{
				m_tapArrowObj = create_tap_arrow( in_root );
			}
		}

		private void hide_tap_arrow()
		{
			Util.SafeDestroy( ref m_tapArrowObj );
		}

		private GameObject create_tap_arrow( Transform in_root )
		{
			// Created under in_root through the UI manager and zeroed locally so it sits on the
			// root; Initialize receives the same root.
			GameObject obj =
				Framework.SingletonBase< Framework.UiManager >.Instance.Instantiate(
					get_prefab( ePrefab.UiTapArrow ),
					Framework.UiManager.TAG_DEFAULT,
					in_root
				);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;

			UiTutorialTapArrow tap_arrow = obj.GetComponent< UiTutorialTapArrow >();
			tap_arrow.Initialize( in_root );
			return obj;
		}
		#endregion // ETC

		#region TITLE
		/// <summary>
		/// Title loop. Each pass downloads, shows the DlgKiyaku dialog and registers; a refusal or
		/// failed registration restarts the pass. It exits only after login, starting
		/// routine_select_first_cast.
		/// </summary>
		IEnumerator routine_title()
		{
			while(true)
			{
				isInLogo	= false;
				isInMovie	= false;

				// hasShown is static on LogoMain, so the logo plays on the first pass only; later
				// passes destroy the logo and movie objects.
				if( !Framework.LogoMain.hasShown ){
					Framework.LogoMain.hasShown	= true;

					// バージョン情報を入手
					yield return StartCoroutine( Framework.DownloadUtil.FirstDownload( Framework.AssetBundleData.eMODE.FIXED ) );

					logoObj.SetActive( true );
					isInLogo	= true;

					// When SaveContext.showIntroMovie is 0, the movie is destroyed up front and
					// Update clears the fade instead of starting it.
					if( Framework.SaveContext.showIntroMovie == 0 ){
						Destroy( movieObj );
						movie = null;
					}
				}else{
					if( logoObj != null ){
						Destroy( logoObj );
						logo      = null;
						logoObj   = null;
					}
					if( movieObj != null ){
						Destroy( movieObj );
						movie     = null;
						movieObj  = null;
					}
				}

				// 効果音読み込み
				SoundLoaderActivator.Activate( Framework.sound.eKind.SE );

				// スタートボタンの判定
				m_isPressStart = false;

				// 言語情報の更新
				yield return StartCoroutine( LocalizeFontHelper.Instance.PreUpdateLanguageId() );

				// The pre-login request runs alongside and is not awaited.
				if( !TelrorexComm.DonePreLoginRequest() )
				{
					StartCoroutine( TelrorexComm.PreLoginRequest( false ) );
				}

				//スタートボタン表示。
				CommonContainer.Title.Show();

				//スタート画面の表示待ち
				if( isInLogo ){
					// While the logo plays, the fade is set to white. Otherwise a fully opaque
					// fade is faded out and waited on.
					Framework.Fade.SetColor( Color.white );
				}else if( Framework.Fade.GetAlpha() >= 1f ){
					Framework.Fade.Start( Color.clear );

					while( !Framework.Fade.IsDone ){ yield return null; }
				}

				// ダウンロード
				yield return StartCoroutine( Framework.DownloadUtil.FirstDownload(
													mode						: Framework.AssetBundleData.eMODE.DOWNLOAD,
													in_bEnablePushCancelButton	: true,
													in_downloadSizeDispPrefab	: CommonContainer.GetPrefab( CommonContainer.ePrefab.ProgressBar ),
													callBack					: () =>
													{
														// The download callback adds the font category, the
														// chara_def category and this scene's asset
														// requests.
														Framework.AssetBundleDownload.Instance.AddDownloadCategory( LocalizeFontHelper.Instance.GetFontCat() );
														Framework.AssetBundleManager.LoadStorageOrDownloadCategory( "chara_def" );
														asset_bundle_load_req();
													} ) );
				
				yield return StartCoroutine( LocalizeFontHelper.Instance.PostUpdateLanguageId() );

				// スタートで通信中にしちゃう
				isPressStart = true;
				CommonContainer.Title.Hide();

				// While set, Update lets ESC close the foremost dialog in the first-play flow.
				m_networkWaiting = true;

				// URL情報を入手
				yield return TelrorexComm.RequestGetURL( true );

				// 規約画面表示
				Framework.UiDialogHandle handle =
							Framework.UiManager.CreateDialog(
							get_prefab( ePrefab.DlgKiyaku ),
							Framework.UiManager.ePanel.MiddleHigh,
							in_bFadeBlack: false );
				yield return StartCoroutine( handle.WaitForResponse() );

				m_networkWaiting = false;

				// 規約が「いいえ」になった場合
				if( handle.Result != Framework.UiDialogHandle.eResult.Yes )
				{
					// Any result other than Yes shows the error dialog and restarts the pass from
					// the top.
					m_networkWaiting = true;

					// 確認ボタンを押したらタイトルに戻る
					Framework.UiDialogHandle errorHandle = UiDialogFactory.OpenError(
						"REGISTER_KIYAKU_ERROR_TITLE",
						"REGISTER_KIYAKU_ERROR",
						"REGISTER_KIYAKU_ERROR_BUTTON",
						in_ePanel	: Framework.UiManager.ePanel.MiddleHigh
					);

					yield return StartCoroutine( errorHandle.WaitForResponse() );

					m_networkWaiting = false;

					// One extra frame while the logo or movie is still up, then the loop restarts.
					if( isInLogo || isInMovie ){ yield return null; }
					continue;
				}

				// Registration always uses the default name constant.
				string user_name = Constants.c_defaultUserName;
		
				// 強制登録
				yield return StartCoroutine( Framework.SingletonBase< LoginManager >.Instance.BeginRegister( user_name ) );

				if( !LoginManager.isReg )
				{
					if( isInLogo || isInMovie ){ yield return null; }
					continue;
				}

				yield return new WaitForSeconds( 1f );

				// 規約画面から抜けたら通信とダウンロード
				yield return TelrorexComm.FirstCommAndDownload( false, () => { asset_bundle_load_req(); } );

				// The FirstCommAndDownload callback queues this scene's asset requests again
				// before the instantiation.
				yield return routine_asset_bundle_instantiate();

				if( LoginManager.isLoggedIn )
				{
					// ログイン済みになったら抜ける
					if( isInLogo || isInMovie ){ yield return null; }
					// Records the tutorial start for tracking, then hands off; routine_title ends
					// here.
					TrackingManager.onEvent( TrackingType.TUTORIAL_START, "GAMEPLAY" );
					StartCoroutine( routine_select_first_cast() );
					break;
				}

				if( isInLogo || isInMovie ){ yield return null; }
			}
		}

		/// <summary>
		/// Path for a logged-in user. Loads and instantiates, then fades in with the tutorial BGM.
		/// It then goes to the selection dialog if a tutorial character exists, or to first-cast
		/// selection otherwise.
		/// </summary>
		private IEnumerator routine_halfway()
		{
			// 効果音読み込み
			SoundLoaderActivator.Activate( Framework.sound.eKind.SE );

			// コンテナ読み込み
			asset_bundle_load_req();
				yield return StartCoroutine( Framework.AssetBundleManager.LoadStorageOrDownloadExec() );

			yield return routine_asset_bundle_instantiate();

			// 画面のフェードインと同時に BGM を再生
			Framework.Fade.Start( Color.clear );
			Framework.CriBgmManager< sound.eBGM_ID >.Play( sound.eBGM_ID.tutorial, 1f, 0f );
				while( !Framework.Fade.IsDone ){ yield return null; }

			if( TelrorexComm.networkData.userData.tutorial_chara_id > 0 )
			{
				// ハイスコアチュートリアルの済み具合で選択画面を切り替える
				PuzzleTutorialManager.ePrefab	tutorialPrefab;
				// The dialog is chosen by whether PUZZLE_HIGH_SCORE is already set.
				if( TelrorexComm.networkData.CheckTutorialFlag( GameDef.eTUTORIAL_FLAG_TYPE.PUZZLE_HIGH_SCORE ) )
				{
					tutorialPrefab = PuzzleTutorialManager.ePrefab.DlgTutorialSelect;
				}
				else
				{
					tutorialPrefab = PuzzleTutorialManager.ePrefab.DlgMovieTutorialSelect;
				}

				yield return StartCoroutine( routine_tutorial_initialize() );

				StartCoroutine( routine_tutorial_select( tutorialPrefab ) );
			}
			else
			{
				// The tutorial BGM is stopped because routine_select_first_cast plays the main
				// BGM.
				Framework.CriBgmManager< sound.eBGM_ID >.Stop( sound.eBGM_ID.tutorial );

				StartCoroutine( routine_select_first_cast() );
			}
		}

		private IEnumerator routine_select_first_cast()
		{
			// Auto-instantiated puzzle UI is hidden during character selection and shown again
			// afterwards.
			PuzzleContainer.HideAutoInstantiateUi();

			Framework.sound.HandleOfBGM hObjectBGM = Framework.CriBgmManager< sound.eBGM_ID >.Play( sound.eBGM_ID.main, 1f, 0f );

			yield return StartCoroutine( routine_firstCharacterSelect() );
			PuzzleCurtain.Hide();

			// The BGM volume goes to 0 over 0.2 s before the gacha sequence starts.
			hObjectBGM.SetVolumeRate( 0f, 0.2f );
			yield return new WaitForSeconds( 0.2f );
			
			bool be_open_curtain	= false;
			bool be_show_message	= false;
			// Gacha events set local flags that the waits below poll. The handler is removed at
			// the end here and in OnSingletonDestroy.
			HomeGacha.Event = ( gacha_event ) =>
			{
				switch( gacha_event )
				{
					case HomeGacha.eEvent.OnAppearCharacter:
						be_open_curtain = true;
						break;

					case HomeGacha.eEvent.OnInformationEffectEnded:
						be_show_message = true;
						break;
				}
			};

			HomeGacha.Start( HomeGacha.eSequence.GetFirstCharacter );

			// No timeout on either gacha wait.
			while( !be_open_curtain ){ yield return null; }
			yield return new WaitForSeconds( 0.25f );
			TitleCurtain.Open();

			while( !be_show_message ){ yield return null; }
			yield return new WaitForSeconds( 0.75f );

			yield return start_hoo_balloon( DialogTutorialHooBalloon.ePosition.Middle, true,
				"SELECT_1ST_CAST_TUTORIAL_AFTER_01"
				);

			yield return title_curtain_close();
			HomeGacha.ForceFinish = true;
			HomeGacha.Event       = null;

			// Waits until the current scene is puzzle_tutorial again before restoring the BGM and
			// the puzzle curtain.
			while( Framework.SceneManager.CurrentScene.name != "puzzle_tutorial" )
			{
				yield return null;
			}

			// 待たないとうまく動かない・・・
			hObjectBGM.Stop();
			yield return null;
			Framework.BgmManagerBase.Stop();
			yield return null;
			Framework.CriBgmManager< sound.eBGM_ID >.Play( sound.eBGM_ID.tutorial, 1f, 0f );

			PuzzleCurtain.Show();
			PuzzleCurtain.OpenImm();
			PuzzleContainer.ShowAutoInstantiateUi();

			yield return StartCoroutine( routine_tutorial_initialize() );

			// ハイスコアはまだやっていないので、ムービーチュートリアル
			StartCoroutine( routine_tutorial_select( PuzzleTutorialManager.ePrefab.DlgMovieTutorialSelect ) );
		}

		/// <summary>
		/// 初期キャラクターを選択する
		/// </summary>
		private IEnumerator routine_firstCharacterSelect()
		{
			// Picks a random entry from the selectable character array; int Random.Range excludes
			// the upper bound, so each index from 0 to Length-1 can be picked.
			Framework.SimServerComm comm = GetComponent< Framework.SimServerComm >();
			int[] selectable_chara_id_array = TelrorexComm.networkData.tutorialData.m_selectableCharaArray;
			int first_chara_id = selectable_chara_id_array[ UnityEngine.Random.Range( 0, selectable_chara_id_array.Length ) ];
			comm.RequestComm(
					GameSelectTutorialCharacterRequest.Create( first_chara_id ),
					( bool success, Framework.ServerWebResponse response ) =>
					{
						if( success )
						{
							GameSelectTutorialCharacterResponse typedResponse = response as GameSelectTutorialCharacterResponse;
							TelrorexComm.networkData.Set( typedResponse );
							// When a home manager exists, its UI is popped and the at-home gacha
							// sequence started.
							if( Framework.SingletonBase< HomeManager >.Exists )
							{
								HomeManager.PopUiReq();
								HomeGacha.Start( HomeGacha.eSequence.GetFirstCharacterAtHome );
							}
						}
					},
					null,
					null,
					false );

			// Whether the request succeeds or not, the coroutine ends once communication stops.
			while( comm.isCommunicating )
			{
				yield return null;
			}
		}

		/// <summary>
		/// Loads the tutorial character's skill and the movie tutorial definition, waits for the
		/// loads and initializes the skill. It then restores tutorial state from the server and
		/// rebuilds the piece info.
		/// </summary>
		private IEnumerator routine_tutorial_initialize()
		{
			// スキルのロードリクエスト
			{
				int chara_id = TelrorexComm.networkData.userData.tutorial_chara_id;
				CharacterBase chara_base = TelrorexComm.GetCharacterBase( chara_id );
				int skill_id = chara_base.skill_id;

				// The skill level is always c_skillLevel, 1.
				PuzzleSkill.LoadRequest( chara_id, skill_id, c_skillLevel );
			}

			// ムービーチュートリアル定義のロードリクエスト
			MovieTutorialDefinition.Instance.LoadReq();

			// ロード待ち
			yield return StartCoroutine( Framework.AssetBundleManager.LoadStorageOrDownloadExec() );

			{
				int chara_id = TelrorexComm.networkData.userData.tutorial_chara_id;
				initialize_skill( chara_id );
			}

			// Tutorial index 情報を復元する
			Framework.SimServerComm comm = GetComponent< Framework.SimServerComm >();
			// The response fills the tutorial data that InitTutorialPieceInfo reads below, hence
			// the wait on isCommunicating.
			comm.RequestComm(
					GameTutorialStartRequest.Create(),
					( bool success, Framework.ServerWebResponse response ) =>
					{
						if( success )
						{
							GameTutorialStartResponse typedResponse = response as GameTutorialStartResponse;
							TelrorexComm.networkData.Set( typedResponse );
						}
					},
					null,
					null,
					false );

			// 一つ前のシーンで「出るピース」情報がなくなっているので、作る
			{
				while( comm.isCommunicating )
				{
					yield return null;
				}

				PuzzleStatics.InitTutorialPieceInfo( TelrorexComm.networkData.tutorialData.m_useCharaArray );
			}
		}

		/// <summary>
		/// Selection loop. Shows the dialog and runs the chosen challenge on Yes, then cleans up
		/// and shows it again. Any other result leaves for home.
		/// </summary>
		private IEnumerator routine_tutorial_select( PuzzleTutorialManager.ePrefab in_prefab )
		{
			m_currentTutorialPrefab = in_prefab;

			Framework.UiRuntimeOption ui_runtime_option = new Framework.UiRuntimeOption();
			ui_runtime_option.UntouchableWall.HideBackground = true;

			bool show_clear_stamp = false;
			while(true)
			{
				Framework.UiDialogHandle handle =
							Framework.UiManager.CreateDialog(
										get_prefab( m_currentTutorialPrefab ),
										Framework.UiManager.ePanel.MiddleHigh,
										in_bFadeBlack: false,
										in_closCallBack: null,
										in_uiRuntimeOption: ui_runtime_option );

				// UI
				DialogTutorialSelect dialog_tutorial_select = handle.Instance.GetComponent< DialogTutorialSelect >();
				
				// 初回プレイに設定
				dialog_tutorial_select.isFirstPlay  = !TelrorexComm.networkData.CheckTutorialFlag( GameDef.eTUTORIAL_FLAG_TYPE.PUZZLE_HIGH_SCORE );
				// The stamp shows only on the pass after a first-time clear.
				dialog_tutorial_select.showClearStamp = show_clear_stamp;

				yield return StartCoroutine( handle.WaitForClose() );
					
				// チュートリアルへ
				if( handle.Result == Framework.UiDialogHandle.eResult.Yes )
				{
					UiPauseMenu.isEnabled = true;
					// Captured before the run so the stamp appears only when the flag changes from
					// unset to set.
					bool	is_cleared_old		= TelrorexComm.networkData.CheckTutorialFlag( m_tutorialFlagType );

					// 開始フラグを送る
					TelrorexComm.SendTutorialStartFlag( m_tutorialFlagType );

					// The stored flag type, writable through the static tutorialFlagType setter,
					// picks the challenge; a type not listed runs nothing and goes straight to
					// cleanup.
					switch( m_tutorialFlagType )
					{
						case FlagType.PUZZLE_2MATCH:
						{
							yield return StartCoroutine( challenge_movie_001_erase_piece() );
						}
						break;

						case FlagType.PUZZLE_5MATCH:
						{
							yield return StartCoroutine( challenge_movie_002_sp_match() );
						}
						break;

						case FlagType.PUZZLE_SP_PEICE:
						{
							yield return StartCoroutine( challenge_003_sp_piece() );
						}
						break;

						case FlagType.PUZZLE_COMBO:
						{
							yield return StartCoroutine( challenge_005_combo() );
						}
						break;

						case FlagType.PUZZLE_FEVER:
						{
							yield return StartCoroutine( challenge_006_fever() );
						}
						break;

						case FlagType.PUZZLE_CAST_SKILL:
						{
							yield return StartCoroutine( challenge_movie_003_skill() );
						}
						break;

						case FlagType.PUZZLE_SWIPE:
						{
							yield return StartCoroutine( challenge_009_swipe() );
						}
						break;

						case FlagType.PUZZLE_HIGH_SCORE:
						{
							// The high-score step leaves the scene, so no cleanup or loop follows.
							yield return StartCoroutine( challenge_movie_004_play_game() );

							// 次のシーンに行くので、待受に戻さなくていい
							yield break;
						}
					}

					// Back キーが押せちゃうから先に閉じる
					UiPauseMenu.ForceClose();
					UiPauseMenu.isEnabled = false;

					// After any challenge, cleared or not, the curtain closes, a still-open
					// balloon is closed, and the board and fever are reset before the dialog
					// returns.
					yield return title_curtain_close();

					if( m_dialogHooBalloonHandle != null)
					{
						m_dialogHooBalloonHandle.Close();
						m_dialogHooBalloonHandle = null;
					}

					PuzzleRiver.ResetRiver();
					PuzzleFever.ForceStop();

					// 今回初めてクリアした場合には、クリアスタンプを表示
					show_clear_stamp = !is_cleared_old && TelrorexComm.networkData.CheckTutorialFlag( m_tutorialFlagType );
				}
				// チュートリアルをスキップして本編に移動
				else
				{
					Framework.BgmManagerBase.Stop();

					PuzzleCommon.DoFinalization();
					// MenuButton returns to the home menu; every other start type returns to home.
					if( m_startType == eStartType.MenuButton )
					{
						HomeManager.ChangeHome( Home.eStartup.Menu );
					}
					else
					{
						HomeManager.ChangeHome( Home.eStartup.Home );
					}
					yield break;
				}
			}
		}

		#endregion // TITLE

		#region SKIP
		/// <summary>
		/// チュートリアルの途中でＢＡＣＫキーが押されたら
		/// </summary>
		private void skip_req()
		{
			// A second request during a skip does nothing; the flag clears at the end of
			// routine_skip.
			if( !m_isSkipSequence )
			{
				m_isSkipSequence = true;
				// Stops every coroutine on this object, including the selection loop, which
				// routine_skip restarts.
				StopAllCoroutines();
				StartCoroutine( routine_skip() );
			}
		}

		private IEnumerator routine_skip()
		{
			// ポーズメニューを閉じる
			UiPauseMenu.ForceClose();
			UiPauseMenu.isEnabled = false;

			// 操作停止
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleCursor.isControllable = false;

			// コルーチン止めて消えずに残る可能性がある
			Framework.PoolManager.SafePushInstance( ref m_readyGoObj );
			hide_arrow();
			m_fingerObj.SetActive( false );
			m_uiTutorialInstruction.Close();
			m_uiTutorialGood.Close();

			if( m_dialogHooBalloonHandle != null)
			{
				m_dialogHooBalloonHandle.Close();
				m_dialogHooBalloonHandle = null;
			}

			// タイトルを隠す
			yield return title_curtain_close();

			// Undoes any pause left by the pause menu before returning to selection.
			Util.Unpause();

			UiPauseMenuButton.SetColliderDisable( UiPauseMenuButton.eColliderEnabledMask.PauseMenu, false );
			
			// 見えているピースはすべて消す
			PuzzlePiece.EraseImmediate( PuzzleRiver.GetTouchablePieceList() );

			yield return null;

			// 選択画面に戻る
			StartCoroutine( routine_tutorial_select( m_currentTutorialPrefab ) );
			// Cleared in the same frame the loop restarts, so the next BACK press can skip again.
			m_isSkipSequence = false;
		}
		#endregion // SKIP

		/// <summary>
		/// ゲームタイマーを減らす
		/// タイムアップしたら true を返す
		/// </summary>
		private bool update_game_timer()
		{
			// Takes one frame off UiGameTimer.Timer and returns true once it is zero or less, also
			// cutting input. Below 6 s, the countdown fires each time the integer part drops: 6.01
			// to 5.99 shows 5, while 0.02 to -0.01 truncates both to 0 and shows nothing.
			bool isTimeup = false;
			float gameTimer = UiGameTimer.Timer;
			float gameTimerOld = gameTimer;
			gameTimer -= Util.deltaTime;
			// Requires the old value to be positive, so a timer already at zero does not keep
			// firing the countdown.
			if( gameTimerOld > 0 && gameTimer < 6f )
			{
				int currentCount = (int)gameTimer;
				int oldCount     = (int)gameTimerOld;
				if( currentCount != oldCount )
				{
					UiGameTimer.CountDownAnimationReq();
					UiCountDown.Show( currentCount );
				}
			}
			UiGameTimer.Timer = gameTimer;
			if( gameTimer <= 0f )
			{
				PuzzleCursor.isControllable = false;
				isTimeup = true;
			}
			return isTimeup;
		}

		/// <summary>
		/// Clears and refills the board at the given progress, opens the curtain and shows the
		/// instruction. A positive in_gameTimerMax turns tutorial mode off and fills the timer;
		/// zero or less keeps tutorial mode on.
		/// </summary>
		private Coroutine create_piece_first_set(
							int				in_progressIdx,
							string			in_instructionKey,
							System.Action	in_extraAction		= null,
							float			in_gameTimerMax		= 0f )
		{
			return StartCoroutine( routine_create_piece_first_set( in_progressIdx, in_instructionKey, in_extraAction, in_gameTimerMax ) );
		}

		private IEnumerator routine_create_piece_first_set(
							int				in_progressIdx,
							string			in_instructionKey,
							System.Action	in_extraAction,
							float			in_gameTimerMax )
		{
			// タイトル表示中なら閉じる
			yield return title_curtain_close();

			UiScore.Set( 0u );
			if( in_gameTimerMax > 0 )
			{
				UiGameTimer.SetTutorialMode( false );
				UiGameTimer.Timer = UiGameTimer.TimerMax = in_gameTimerMax;
				UiGameTimer.SetImmediate();
			}
			else
			{
				UiGameTimer.SetTutorialMode( true );
			}

			// 全部のピースを消去。
			{
				List<PuzzlePiece> touchablePieceList = PuzzleRiver.GetTouchablePieceList();
				PuzzlePiece.EraseImmediate( touchablePieceList );
			}

			// 一瞬待つ
			yield return null;

			{
				// 次のピースを決めた状態にする
				PuzzleRiver.SetProgress( in_progressIdx );

				// セット
				PuzzleRiver.CreatePieceFirstSetFull();
			}
			
			// 指定があれば実行
			if( in_extraAction != null )
			{
				// The optional action runs after the new set is created and before the curtain
				// opens.
				in_extraAction();
			}

			// 一瞬待つ
			yield return new WaitForSeconds( 0.1f );

			// 画面の表示
			TitleCurtain.Open();

			// ヘルプテキスト表示
			m_uiTutorialInstruction.SetMessage( in_instructionKey );
			m_uiTutorialInstruction.Open();

			// 演出待ち
			yield return new WaitForSeconds( 1.4f );
		}

		/// <summary>
		/// Stops flow and input and enables the skill button, then waits while the pooled READY GO
		/// object stays active.
		/// </summary>
		private IEnumerator routine_ready_go()
		{
			// READY GO! を表示し、終わるまで待つ
			PuzzleRiver.isOverrideFlowSpeed = false;
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleCursor.isControllable    = false;
			PuzzleCursor.FakeTouch.Enabled = false;
			UiSkillGauge.Instance.m_buttonCollider2D.enabled = true;

			m_readyGoObj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiReadyGo,  Framework.PoolManager.ePOOL_TYPE.NGUI );
			while( Framework.PoolManager.IsActive( m_readyGoObj ) )
			{
				yield return null;
			}
			// Cleared so routine_skip does not push an object that is already back in the pool.
			m_readyGoObj = null;
		}

		/// <summary>
		/// Shows Good, then erases every touchable piece with the erase effect and waits 1 s.
		/// </summary>
		private IEnumerator routine_good()
		{
			yield return routine_good_common();

			// 全部ポンっ
			erase_all_piece();
			yield return new WaitForSeconds( 1f );
		}

		private IEnumerator routine_good_leave_magnet()
		{
			yield return routine_good_common();

			// 磁石以外ポンっ
			List< PuzzlePiece > erase_piece_list = PuzzleRiver.GetTouchablePieceList().FindAll( p => p.kindId != (int)PieceParam.eSpecialKindID.MagnetBomb );
			// Erases every touchable piece except magnet pieces; an empty list skips the call.
			if( erase_piece_list.Count > 0 )
			{
				PuzzlePiece.EraseOnSuccess( erase_piece_list, 0f, PuzzleContainer.GetPrefab( PuzzleContainer.ePrefab.EfcErase ), PuzzlePiece.eScoreDispType.Individual, 0 );
			}

			yield return new WaitForSeconds( 1f );
		}

		/// <summary>
		/// Stops flow, input and the skill button, then shows Good for one second. It then closes
		/// Good and the instruction and resets the combo.
		/// </summary>
		private IEnumerator routine_good_common()
		{
			// 進まないように操作停止
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleCursor.isControllable = false;
			UiSkillGauge.Instance.m_buttonCollider2D.enabled = false;

			// goodウィンドウ表示
			m_uiTutorialGood.Open();
			yield return new WaitForSeconds( 1f );
			m_uiTutorialGood.Close();
			m_uiTutorialInstruction.Close();
			UiCombo.Reset();
		}

		/// <summary>
		/// Same stop as on success but with no message; the caller then returns to the selection
		/// loop.
		/// </summary>
		private IEnumerator routine_common_failed()
		{
			// 進まないように操作停止
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleCursor.isControllable = false;
			UiSkillGauge.Instance.m_buttonCollider2D.enabled = false;

			yield return new WaitForSeconds( 1f );
		}

		private void erase_all_piece()
		{
			PuzzlePiece.EraseOnSuccess( PuzzleRiver.GetTouchablePieceList(), 0f, PuzzleContainer.GetPrefab( PuzzleContainer.ePrefab.EfcErase ), PuzzlePiece.eScoreDispType.Individual, 0 );
		}

		private GameObject get_prefab( ePrefab in_ePrefab )
		{
			// Indexed by the enum value, so the array order must match ePrefab.
			return m_prefabFileArray[ (int)in_ePrefab ].m_prefab;
		}

		/// <summary>
		/// Returns a pooled UI instance on the given panel, MiddleHigh by default.
		/// </summary>
		private GameObject instantiate_by_ui( ePrefab in_prefab, Framework.UiManager.ePanel in_panel = Framework.UiManager.ePanel.MiddleHigh  )
		{
			return
				Framework.SingletonBase< Framework.UiManager >.Instance.InstantiateByPool(
					get_prefab( in_prefab ),
					Framework.UiManager.TAG_DEFAULT,
					in_panel
				);
		}
	}
}
