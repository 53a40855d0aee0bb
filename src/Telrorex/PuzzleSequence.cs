/*
 * Runs one puzzle play scene from loading through to the result screen. Start logs in and fetches
 * game-start data when needed, queues and loads asset bundles, pre-fills pools, sets up the
 * gauges, timer, audience, stage definition and cut scene, then fades in and starts
 * routine_time_plus. That coroutine shows any time bonuses and then routine_ready_go, which hands
 * control to m_mode. Update runs m_mode each frame: md_game_phase2 counts the timer down, and at
 * zero either routine_curtain_call offers extra time or md_finish ends play. The finish path shows
 * last-bonus dialogs, then seq_change_result fades out and switches to the result home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Telrorex.sound;
using Telrorex.Network;


namespace Telrorex
{
	/// <summary>
	/// Static members reach the scene object through SingletonBase&lt;PuzzleSequence&gt;.Instance.
	/// The Event getters check it for null; stageDefinition reads it directly and returns null
	/// until Start has loaded a stage definition.
	/// </summary>
	public class PuzzleSequence : SingletonBase<PuzzleSequence>
	{
		/// <summary>
		/// Fallback stage definition, used when the start data names none or the named one fails to
		/// load.
		/// </summary>
		public static readonly string c_defaultStageDefFile = "StageDef_001";

		public static StageDefinition stageDefinition { get { return SingletonBase<PuzzleSequence>.Instance.m_stageDefinition; } }
		StageDefinition m_stageDefinition = null;


		/// <summary>
		/// Read-only views of the event being played, taken from TelrorexComm.networkData. Each
		/// getter returns a neutral value (false, NONE or 0) when no PuzzleSequence instance exists
		/// or its event type is not active.
		/// </summary>
		public class Event
		{
			public class Prerelease
			{
				/// <summary>
				/// True only when the start data's playingEventType is PRE_RELEASE. Start uses this
				/// to choose the cut scene loader and to zero the audience count.
				/// </summary>
				public static bool isEnabled { get {
					bool result = false;
					if( SingletonBase<PuzzleSequence>.Instance != null ) {
						result = TelrorexComm.networkData.gameStartData.playingEventType == GameDef.eEVENT_TYPE.PRE_RELEASE;
					}
					return result;
				} }
				
				/// <summary>
				/// NONE unless a pre-release event is active; otherwise the round comes straight
				/// from gameStartData.
				/// </summary>
				public static GameDef.ePRE_RELEASE_EVENT_ROUND round { get {
					GameDef.ePRE_RELEASE_EVENT_ROUND result = GameDef.ePRE_RELEASE_EVENT_ROUND.NONE;
					if( SingletonBase<PuzzleSequence>.Instance != null && isEnabled ) {
						result = TelrorexComm.networkData.gameStartData.currentPrereleaseEventRound;
					}
					return result;
				} }
				
				/// <summary>
				/// Unlike the other getters, the character id comes from eventBase, not
				/// gameStartData.
				/// </summary>
				public static int charaId { get {
					int result = 0;
					if( SingletonBase<PuzzleSequence>.Instance != null && isEnabled ) {
						result = TelrorexComm.networkData.eventBase.new_character_id;
					}
					return result;
				} }
			};


			public class Collection
			{
				/// <summary>
				/// COLLECTION and PRIZE_DROP both count as enabled, so both event types share the
				/// drop settings below.
				/// </summary>
				public static bool isEnabled {
					get {
						bool result = false;
						if( SingletonBase<PuzzleSequence>.Instance != null ) {
							GameDef.eEVENT_TYPE eventType = TelrorexComm.networkData.gameStartData.playingEventType;
							result = eventType == GameDef.eEVENT_TYPE.COLLECTION
								|| eventType == GameDef.eEVENT_TYPE.PRIZE_DROP;
						}
						return result;
					}
				}
				
				
				/// <summary>
				/// drop_max from the start data's drop-rate block; 0 when the event is off or the
				/// block is null.
				/// </summary>
				public static int numberOfCollectionObj {
					get {
						int result = 0;
						if( SingletonBase<PuzzleSequence>.Instance != null && isEnabled ) {
							CollectionEventDropRate dropRate = TelrorexComm.networkData.gameStartData.collectionEventDropRate;
							if( dropRate != null ) {
								result = dropRate.drop_max;
							}
						}
						return result;
					}
				}
				
				
				/// <summary>
				/// drop_rate returned as stored, with no scaling; 0 when the event is off or the
				/// block is null.
				/// </summary>
				public static int frequencyPerMill {
					get {
						int result = 0;
						if( SingletonBase<PuzzleSequence>.Instance != null && isEnabled ) {
							CollectionEventDropRate dropRate = TelrorexComm.networkData.gameStartData.collectionEventDropRate;
							if( dropRate != null ) {
								result = dropRate.drop_rate;
							}
						}
						return result;
					}
				}
			};


			/// <summary>
			/// Travel also sets the pause menu to Event mode and controls loading and unloading of
			/// the travel stage cell assets.
			/// </summary>
			public class Travel
			{
				public static bool isEnabled { get {
					bool result = false;
					if( SingletonBase<PuzzleSequence>.Instance != null ) {
						result = TelrorexComm.networkData.gameStartData.playingEventType == GameDef.eEVENT_TYPE.TRAVEL;
					}
					return result;
				} }
			};
		};

		/// <summary>
		/// Per-frame state machine stepped by Update with Util.deltaTime. Req(null) leaves no state
		/// running, which is used while a coroutine owns the flow (ready-go, curtain call, last
		/// bonus).
		/// </summary>
		TinyMode m_mode = new TinyMode();


		/// <summary>
		/// Outcome of one pass of the curtain-call dialog loop. Yes resumes play; Shop opens the
		/// shop and asks again; OneMoreTime asks again; No ends play.
		/// </summary>
		enum eCurtainCallResult
		{
			No,
			Yes,
			Shop,
			OneMoreTime,
		}
		/// <summary>
		/// False until the PUZZLE_HIGH_SCORE tutorial flag is set. Otherwise there are two ways to
		/// get true, checked in order. The first needs no earlier curtain call, a positive weekly
		/// high score, and an extension_score no higher than UiScore.ExpectationValue. The second
		/// needs the cut scene to be before ACT5, rest-time curtain call enabled, and progress
		/// within m_remainingTimeToReviewStage of the total. Example: total 120 and margin 15 give
		/// true once progress reaches 105.
		/// </summary>
		bool is_open_curtain_call_dialog { get {
			bool result = false;
			
			if( !TelrorexComm.networkData.CheckTutorialFlag( Network.GameDef.eTUTORIAL_FLAG_TYPE.PUZZLE_HIGH_SCORE ) ) {
				return false;
			}
			
			// Only this first branch checks m_isCurtainCalled. The rest-time branch below can
			// still return true after a curtain call has already been granted.
			if( !m_isCurtainCalled && TelrorexComm.networkData.gameExtension.weekly_high_score > 0 && (ulong)TelrorexComm.networkData.gameExtension.extension_score <= UiScore.ExpectationValue ) {
				result = true;
			}
			else if( PuzzleCutScene.currentAct < Telrorex.eACT.ACT5 && TelrorexComm.networkData.gameStartData.isCurtainCallByRestTime ) {
				float totalTime = 0f;
				float progressTime = 0f;
				PuzzleCutScene.CalcProgressParam( out totalTime, out progressTime );
				if( progressTime >= totalTime - RuleDefinition.curtainCall.m_remainingTimeToReviewStage ) {
					result = true;
				}
			}
			
			return result;
		} }
		/// <summary>
		/// Set when extra time is granted, either from the curtain-call dialog or from
		/// continue_play.
		/// </summary>
		bool m_isCurtainCalled = false;
		
		/// <summary>
		/// Encore BGM handle. It is cleared through safe_bgm_stop on every path that leaves the
		/// curtain call.
		/// </summary>
		Framework.sound.HandleOfBGM m_bgmCurtainCallHandle;


		protected override void OnSingletonAwake()
		{
		}
		
		
		/// <summary>
		/// Undoes the global state this scene may leave behind (pause, pools, BGM, asset bundles),
		/// whatever state play was in when the object is destroyed.
		/// </summary>
		protected override void OnSingletonDestroy()
		{
			Util.Unpause();
			PoolManager.ClearAll();
			BgmManagerBase.Stop();
			unload_assetbundle();
		}


		/// <summary>
		/// Created inactive in Start. It is switched on whenever input must be blocked: during the
		/// curtain call, at finish and on quit.
		/// </summary>
		GameObject m_touchRestrictionWall;			// タッチ操作を無効にする壁


		/// <summary>
		/// Scene setup runs as a coroutine. m_mode has no state until routine_ready_go, so the
		/// timer does not run during loading or the bonus effects.
		/// </summary>
		IEnumerator Start()
		{
			LoadingIndicatorFenvebex.SetMode( LoadingIndicatorFenvebex.eMode.Tips );
			Util.SetFadeImmediate( Color.black );
			
			// 未ログインの場合
			if( !LoginManager.isLoggedIn ) {
				// ログインまで待つ
				yield return TelrorexComm.FirstCommAndDownload( false );
				
				// ルールをロード
				RuleDefinition.Instance.Initialize();
				
				// Rules are initialized before this check, and login is checked again here because
				// the first communication can end without logging in.
				if( !LoginManager.isLoggedIn ) {
					// オープニングムービーに飛ばされたらプレイ終了
					OpeningMovieMainFenvebex.ChangeOpeningMovie();
					yield break;
				}
				
				// The success and failure callbacks both set the flag, so the loop below only
				// waits for the request to finish and carries on either way.
				bool be_game_start = false;
				// 初回ゲームスタート通信
				SingletonBase<TelrorexComm>.Instance.RequestGameStart( 
						delegate(){ be_game_start = true; },
						delegate(){ be_game_start = true; },
						false,
						Network.GameDef.eEVENT_TYPE.NONE
					);
				while( !be_game_start ) {
					yield return null;
				}
			}


			// 前ページのpoolクリア漏れ対策
			PoolManager.ClearAll();

			// アセットバンドルの遅延ロードリクエスト
			{
				// These calls only queue bundle loads; LoadStorageOrDownloadExec below performs
				// them.
				PuzzleContainer.AssetBundleLoadReq();

				PuzzleSkill.LoadRequest();

				// Cut scene source in priority order: the pre-release event, then a special
				// background animation with a positive bgId, then the current fairy tale.
				if( Event.Prerelease.isEnabled ) {
					PuzzleCutScene.LoadRequestByEventPreRelease( Event.Prerelease.round, Event.Prerelease.charaId );
				}
				else if( TelrorexComm.currentSpecialBgAnim.bgId > 0 ) {
					PuzzleCutScene.LoadRequestBySpecial( TelrorexComm.currentSpecialBgAnim.bgId, TelrorexComm.currentSpecialBgAnim.bgmNormal, TelrorexComm.currentSpecialBgAnim.bgmFever );
				}
				else {
					PuzzleCutScene.LoadRequestByFairyTale( TelrorexComm.currentFairytaleId );
				}

				if( Event.Travel.isEnabled ) {
					UiTravelEventStageCell.LoadReq();
				}
			}
			// PuzzleContainer.Initialize and the Prepare calls run only after every queued bundle
			// has been loaded or downloaded.
			yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec() );
			{
				yield return PuzzleContainer.Initialize();

				// prefab prepare
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiPiece, 30, PoolManager.ePOOL_TYPE.NGUI );
				// Each call pre-fills one prefab's pool with the given quantity. NGUI pools hold
				// UI pieces and OBJECT pools hold effects.
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiPieceScore, 15, PoolManager.ePOOL_TYPE.NGUI );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiPieceScoreFever, 15, PoolManager.ePOOL_TYPE.NGUI );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcErase, 15, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcReplacePiece, 10, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcFeverTrail, 15, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcSkillTrail, 15, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiEfcTimePlus, 1, PoolManager.ePOOL_TYPE.NGUI );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiEfcPinball, 1, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiEfcMagnet, 1, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcSkillCharge, 1, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.EfcSKillChargePiece, 15, PoolManager.ePOOL_TYPE.OBJECT );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiCountDown, 2, PoolManager.ePOOL_TYPE.NGUI );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiFeverMiddle, 1, PoolManager.ePOOL_TYPE.NGUI );
				PuzzleContainer.Prepare( PuzzleContainer.ePrefab.UiFeverMiddleLow, 1, PoolManager.ePOOL_TYPE.OBJECT );
			}
			yield return null;
			

			// The IS_FIRST_PLAY scene argument comes from ChangePuzzle and takes priority over the
			// travel event.
			UiPauseMenu.eMode pause_menu_mode = UiPauseMenu.eMode.Puzzle;
			if( SceneManager.CurrentScene.GetArgValue<bool>("IS_FIRST_PLAY",false) ) 
			{
				pause_menu_mode = UiPauseMenu.eMode.Tutorial;
			} 
			else if(Event.Travel.isEnabled)
			{
				pause_menu_mode = UiPauseMenu.eMode.Event;
			}
			
			UiPauseMenu.SetMode(pause_menu_mode);
	
			PuzzleCurtain.SetTitleLabel( TelrorexComm.GetFairytaleName( TelrorexComm.currentFairytaleId ) );

			UiSkillGauge.Initialize( TelrorexComm.currentCharaId );
			
			// Fever gain per erased piece is 1/m_numberOfPiece, or 0 when the rule count is not
			// positive, which avoids a division by zero. Example: 50 pieces gives 0.02.
			float add_fever_gauge_amount_per_piece = RuleDefinition.feverGauge.m_numberOfPiece > 0 ? (1.0f / RuleDefinition.feverGauge.m_numberOfPiece) : 0;
			
			int fever_gauge_boost_percent = TelrorexComm.networkData.gameStartData.GetRoomImpactParam( RoomDef.eItemParamType.FeverGaugeBoost );
			// Only boosts above 100 percent apply. Example: 0.02 × 150 × 0.01 = 0.03. Values of
			// 100 or less leave the rate unchanged.
			if( fever_gauge_boost_percent > 100 ) {
				add_fever_gauge_amount_per_piece *= fever_gauge_boost_percent;
				add_fever_gauge_amount_per_piece *= 0.01f;
			}
			
			RuleManager.addFeverGaugeAmountPerPiece = add_fever_gauge_amount_per_piece;
			
			PuzzleFever.ResetFeverGaugeDecreaseOff();
			
			m_touchRestrictionWall = PuzzleContainer.Create( PuzzleContainer.ePrefab.UiTouchRestrictionWall );
			m_touchRestrictionWall.SetActive(false);

			PuzzleSkill.Initialize();

			// The timer and its maximum both start at the rule game time. Time-plus bonuses later
			// push Timer above TimerMax.
			UiGameTimer.Timer = UiGameTimer.TimerMax = SingletonBase<RuleManager>.Instance.m_gameTime;
			UiGameTimer.SetImmediate();

			UiTimesUpFlashing.isEnabled = true;

			// 観客の数
			int audience_num = 0;
			// One audience member per started block of ten friends. weeklyScoreList.Count - 1 is
			// taken as the friend count. Example: 23 entries give 22 friends, so 22/10 = 2 plus 1
			// for the remainder, which is 3. An empty list gives -1, so the count stays 0.
			if( Event.Prerelease.isEnabled ) {
				audience_num = 0;
			}
			else {
				int friend_num = TelrorexComm.networkData.weeklyScoreList.Count - 1;
				if( friend_num > 0 ) {
					audience_num = friend_num / 10 + (((friend_num % 10) > 0) ? 1 : 0);
				}
			}
			UiAudience.InitActiveAudience( audience_num );
			
			// 共通データ
			string stage_def_file = TelrorexComm.networkData.gameStartData.stageDefFile;
			// An empty name falls back to the default. A name that loads null is retried with the
			// default.
			if( string.IsNullOrEmpty(stage_def_file) ) {
				stage_def_file = c_defaultStageDefFile;
			}
			m_stageDefinition = CommonContainer.LoadStageDefinition( stage_def_file );
			if( m_stageDefinition == null ) {
				stage_def_file = c_defaultStageDefFile;
				m_stageDefinition = CommonContainer.LoadStageDefinition( stage_def_file );
			}
			
			PuzzleRiver.InitializeProgress( m_stageDefinition.m_sceneProgressParamArray );
			
			// 特別ピース
			PuzzleContainer.InitializeSpecialPieceKind( 1, TelrorexComm.networkData.gameStartData.specialPieceArray );


			// Wait for the cut scene to initialize. The story board stays visible only when the
			// background animation starts with INTRO.
			yield return PuzzleCutScene.Initialize();	// カットシーン初期化
			if( PuzzleCutScene.currentBgAnimType != ePuzzleBgAnimType.INTRO ) {
				PuzzleCurtain.HideStoryBoard();
			}


			// Only half the starting pieces are created here.
			PuzzleRiver.CreatePieceFirstSetHalf();		// ピースを半分生成



			// AssetBundleの残り（必要なだけ）ロード
			{
				// Runs after the loads above have finished with the web stream.
				PuzzleContainer.AssetBundle.ReleaseWebStream();
			}


			LoadingIndicatorFenvebex.SetMode( LoadingIndicatorFenvebex.eMode.Normal );
			PuzzleStatics.puzzlePlayIsHiroba = false;
			PuzzleStatics.puzzlePlayId = 0;
			Fade.Start( Color.clear );

			UiPauseMenu.isEnabled = true;

			// The remaining setup (time bonuses, countdown, game start) continues in
			// routine_time_plus.
			StartCoroutine( routine_time_plus() );
		}


		void Update()
		{
			// Back-key handling runs here only when the pause menu is missing or disabled. It
			// closes the forefront window or dialog if that UI is open and its return button is
			// enabled.
			if( SingletonBase<UiPauseMenu>.Instance == null || !UiPauseMenu.isEnabled ) {
				if( Input.GetKeyDown( KeyCode.Escape ) ) {
					if( !UiManager.IsExecutingCommand ) {
						UiHandle handle = UiManager.GetForefrontUI();
						if( handle != null ) {
							UiWindow window_ui = handle.Instance as UiWindow;
							if( window_ui != null && window_ui.isReturnButtonEnabled && window_ui.Opened ) {
								CriSeManager<eSE_ID>.Play( eSE_ID.sys_ng );
								UiManager.CommandReq( UiManager.eCommand.Close, window_ui.gameObject );
								// Returning skips m_mode.Exec for this frame.
								return;
							}
							
							UiDialog dialog_ui = handle.Instance as UiDialog;
							if( dialog_ui != null && dialog_ui.isReturnButtonEnabled && dialog_ui.Opened ) {
								CriSeManager<eSE_ID>.Play( eSE_ID.sys_ng );
								UiDialogHandle dialog_handle = handle as UiDialogHandle;
								if( dialog_handle != null ) {
									// The dialog's result is set to No before it closes, so a
									// coroutine waiting on it reads No.
									dialog_handle.Result = UiDialogHandle.eResult.No;
								}
								dialog_ui.Close();
								return;
							}
						}
					}
				}
			}
			
			m_mode.Exec( Util.deltaTime );

			// frameCount & 0x1f is zero once every 32 frames, so a full collection is forced at
			// that interval.
			if( (Time.frameCount & 0x1f) == 0 ) {
				System.GC.Collect();
			}
		}
		
		
		/// <summary>
		/// Reloads the "puzzle" scene. IS_FIRST_PLAY is read back in Start to choose the pause menu
		/// mode.
		/// </summary>
		public static void ChangePuzzle( bool in_isFirstPlay )
		{
			SceneManager.ChangeScene( "puzzle", SceneManager.Type.Level, true, 0.5f, false, true, true, true, new KeyValuePair<string, object>("IS_FIRST_PLAY",in_isFirstPlay) );
		}
		
		
		/// <summary>
		/// Static entry point for the pause menu. It does nothing when no instance exists.
		/// </summary>
		public static void OnClickMenuQuitButton()
		{
			if( SingletonBase<PuzzleSequence>.Instance != null ) {
				SingletonBase<PuzzleSequence>.Instance.on_click_menu_quit_button();
			}
		}


		/// <summary>
		/// Removes the finish overlay and stores the time. routine_last_bonus checks this value
		/// after the skill bonus dialog, and any positive value resumes play instead of going to
		/// the result.
		/// </summary>
		public static void ContinuePlay( float time )
		{
			if( SingletonBase<PuzzleSequence>.Instance != null ) {
				if( SingletonBase<PuzzleSequence>.Instance.m_finishObj != null ) {
					Destroy( SingletonBase<PuzzleSequence>.Instance.m_finishObj );
					SingletonBase<PuzzleSequence>.Instance.m_finishObj = null;
				}
				SingletonBase<PuzzleSequence>.Instance.m_replayLastSkillBonusTime = time;
			}
		}


		void unload_assetbundle()
		{
			// Travel stage cell assets are unloaded only when the travel event is active, matching
			// the condition used to load them in Start.
			if( Event.Travel.isEnabled ) {
				UiTravelEventStageCell.UnloadReq();		// トラベルイベントキャラクター
			}

			AssetBundleManager.UnloadExec();
		}


		/// <summary>
		/// Stops the state machine and every coroutine on this object first, so no curtain-call or
		/// bonus routine keeps running during finalization.
		/// </summary>
		void on_click_menu_quit_button()
		{
			m_mode.Req( null );
			
			StopAllCoroutines();			// シーケンス終了

			m_touchRestrictionWall.SetActive( true );		// タッチ操作禁止

			BgmManagerBase.Stop();														// BGMストップ
			PuzzleCommon.DoFinalization();													// パズルの共通ファイナライズ
			HomeManager.ChangeHome( Home.eStartup.Home );
		}


		/// <summary>
		/// Used on paths that run after Util.Pause, in place of WaitForSeconds.
		/// </summary>
		Coroutine wait_for_real_seconds( float in_span )
		{
			return StartCoroutine( CoroutineUtil.WaitForRealSeconds(in_span) );
		}
		
		
		/// <summary>
		/// Takes the handle by ref so the caller's field is nulled. A second call on the same field
		/// does nothing.
		/// </summary>
		void safe_bgm_stop( ref Framework.sound.HandleOfBGM in_handle )
		{
			if( in_handle != null ) {
				in_handle.Stop();
				in_handle = null;
			}
		}
		
		
		Coroutine coroutine_show_countdown( AnimatorUpdateMode in_updateMode )
		{
			return StartCoroutine( routine_show_countdown(in_updateMode) );
		}
		/// <summary>
		/// Sets every animator under the pooled Ready-Go object to the given update mode.
		/// UnscaledTime makes them ignore Time.timeScale. Waits until the pool reports the object
		/// inactive.
		/// </summary>
		IEnumerator routine_show_countdown( AnimatorUpdateMode in_updateMode )
		{
			GameObject ready_go_obj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiReadyGo, PoolManager.ePOOL_TYPE.NGUI );
			System.Array.ForEach( ready_go_obj.GetComponentsInChildren<Animator>(), a => a.updateMode = in_updateMode );
			while( PoolManager.IsActive( ready_go_obj ) ) {
				yield return null;
			}
		}


		/// <summary>
		/// Room bonus time is TimePlus plus TimePlusSpecial. Item bonus time applies only when the
		/// TIME_PLUS item is used and has a rule entry. The room effect goes first, after 2 s. The
		/// item effect waits 0.5 s after a room effect, or 2 s when there was none. Only item time
		/// is recorded into m_timeExtention.
		/// </summary>
		IEnumerator routine_time_plus()
		{
			int room_impact_time_plus = TelrorexComm.networkData.gameStartData.GetRoomImpactParam( RoomDef.eItemParamType.TimePlus )
										+ TelrorexComm.networkData.gameStartData.GetRoomImpactParam( RoomDef.eItemParamType.TimePlusSpecial );
			
			float item_impact_time_plus = 0;
			if( RuleManager.IsUseItem( GameDef.ePUZZLE_ITEM.TIME_PLUS ) ) {
				RuleDefinition.item_impact_t.param_t time_plus_param = RuleDefinition.Instance.m_itemImpact.get_param( GameDef.ePUZZLE_ITEM.TIME_PLUS );
				if( time_plus_param != null ) {
					item_impact_time_plus = time_plus_param.m_impact;
				}
			}
			
			
			if( room_impact_time_plus > 0 ) {
				yield return new WaitForSeconds( 2.0f );
				// The room effect is waited out only when no item effect follows it.
				yield return StartCoroutine( routine_time_plus_sub( PuzzleContainer.ePrefab.UiEfcRoomTimePlus, room_impact_time_plus, false, item_impact_time_plus <= 0.0f ) );
			}
			
			if( item_impact_time_plus > 0 ) {
				yield return new WaitForSeconds( room_impact_time_plus > 0 ? 0.5f : 2.0f );
				yield return StartCoroutine( routine_time_plus_sub( PuzzleContainer.ePrefab.UiEfcItemTimePlus, item_impact_time_plus, true, true ) );
			}
			
			// Started in every case, even when both bonuses are zero.
			StartCoroutine( routine_ready_go() );
		}
		
		
		/// <summary>
		/// Shows the effect, then waits until it ends, is destroyed, starts counting up, or the
		/// screen is tapped. A tap destroys the effect and skips the animation. Then Timer is
		/// lerped from its current value to current plus in_extendTime.
		/// </summary>
		IEnumerator routine_time_plus_sub( PuzzleContainer.ePrefab in_prefab, float in_extendTime, bool in_isRecord, bool in_isWaitEfcFinish )
		{
			GameObject efc_obj = PuzzleContainer.Create( in_prefab );
			EfcItemTimePlus efc_item_time_plus = efc_obj.GetComponent<EfcItemTimePlus>();
			
			efc_item_time_plus.dispSec = in_extendTime;
			if( in_isRecord && PuzzleStatics.PlayData.isRecord ) {
				PuzzleStatics.playData.m_timeExtention += in_extendTime;
			}
			
			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_timeplus );
			
			bool is_skip = false;
			while( true ) {
				if( !Util.IsActive( efc_obj ) ) break;
				if( efc_item_time_plus == null ) break;		// 外から消されたとき
				if( efc_item_time_plus.beginCountUp ) break;
				if( Input.GetMouseButtonDown(0) ) {
					Util.SafeDestroy( ref efc_obj );
					efc_item_time_plus = null;
					is_skip = true;
					break;
				}
				yield return null;
			}

			float time_plus_span = 0.5f;
			float gauge_timer_max = UiGameTimer.Timer;
			float disp_timer_max = gauge_timer_max + in_extendTime;

			// The frame rate cancels out: step × deltaTime / base_delta_time = deltaTime / 0.5.
			// Example: at 60 fps with deltaTime 1/30, each frame adds 1/15, so the fill takes 15
			// frames, which is 0.5 s.
			float base_delta_time = 1f / Application.targetFrameRate;
			float step = 1f / ( time_plus_span * Application.targetFrameRate );

			float ratio = 0f;
			while( ratio < 1f ) {
				// A tap at any point jumps straight to the full value.
				if( is_skip || Input.GetMouseButtonDown(0) ) {
					ratio = 1f;
					is_skip = true;
				}
				else {
					ratio += step * ( Util.deltaTime / base_delta_time );
					if( ratio >= 1f ) {
						ratio = 1f;
					}
				}
				UiGameTimer.Timer = Mathf.Lerp( gauge_timer_max, disp_timer_max, ratio );
				UiGameTimer.SetImmediate();
				yield return null;
			}
			
			if( in_isWaitEfcFinish ) {
				while( Util.IsActive(efc_obj) ) {
					yield return null;
				}
			}
		}


		IEnumerator routine_ready_go()
		{
			// Waits for the fade-in from Start to finish. The countdown uses Normal update mode
			// because nothing is paused yet.
			while( !Fade.IsDone ) {
				yield return null;
			}

			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_buzzer_applause );
			yield return new WaitForSeconds( 0.5f );
			yield return coroutine_show_countdown( AnimatorUpdateMode.Normal );
			
			PuzzleCutScene.Begin();		// カットシーン開始
			PuzzleCurtain.Open();


			// アニメーション開始
			UiAudience.Begin();
			
			// Control passes to the state machine; md_game runs on the next Exec.
			m_mode.Req( md_game );
		}

		
		/// <summary>
		/// Runs once to turn on fever and the swipe sign, then moves to the per-frame timer state.
		/// </summary>
		void md_game()
		{
			// フィーバー開始
			PuzzleFever.isEnabled = true;
			UiSwipeSign.SetHideMask(UiSwipeSign.eHideMask.NoPlaying, false);
			
			m_mode.ReqExec( md_game_phase2 );
		}
		
		
		void md_game_phase2()
		{
			// The timer does not tick while a skill effect plays, while the StopGameTimer ability
			// is active, or while the debug switch is on.
			if(	PuzzleSkill.isPlayingUseSkillEffect ||
				PuzzleSkill.IsImpact( SkillData.eAbility.StopGameTimer ) ||
				DipSwitchTelrorex.eDIP_PUZZLE.STOP_GAME_TIMER.On() ) {
				return;
			}
			
			// 0になったらタイムアウト
			float cur = UiGameTimer.Timer;
			float prv = cur;
			cur = Mathf.Max( cur - Util.deltaTime, 0 );
			
			// カウントダウン
			if( (prv > 0) && (cur < 6) ) {
				int curSec = (int)cur;
				int prvSec = (int)prv;
				if( curSec != prvSec ) {
					UiGameTimer.CountDownAnimationReq();
					UiCountDown.Show( curSec );
				}
			}
			
			UiGameTimer.Timer = cur;
			
			if( cur <= 0 ) {
				PuzzleFever.isEnabled = false;
				// At zero, further fever and skill gauge gain is stocked rather than applied. The
				// curtain-call resume releases the stock with UseGaugeStock.
				UiFeverGauge.enableGaugeStock = true;
				
				UiSkillGauge.ignoreAddFillAmount = true;	// ゲージの増加を無視する設定
				UiSkillGauge.enableGaugeStock = true;		// ストック機能を有効にする
				
				if( is_open_curtain_call_dialog ) {
					UiPauseMenu.isEnabled = false;
					
					StartCoroutine( routine_curtain_call() );
					
					// No state runs while the curtain-call dialog is open; the coroutine later
					// requests md_game_phase2 or md_finish.
					m_mode.Req( null );		// 再度パズルを行うか確認中はMDなし
				}
				else {
					// Only NONE is overwritten, so an earlier EXECUTE from a granted curtain call
					// is kept.
					if( PuzzleStatics.playData.m_curtaincall_stat == PuzzleStatics.PlayData.eCURTAINCALL_STAT.NONE ) {
						PuzzleStatics.playData.m_curtaincall_stat = PuzzleStatics.PlayData.eCURTAINCALL_STAT.NOT_INVOKED;
					}

					m_mode.ReqExec( md_finish );
				}
			}
		}


		/// <summary>
		/// Marks the curtain call as used, so the score-based branch of is_open_curtain_call_dialog
		/// cannot fire again.
		/// </summary>
		void continue_play(float time)
		{
			m_isCurtainCalled = true;
			StartCoroutine( routine_continue_play() );
		}

		/// <summary>
		/// Resume steps from the last-bonus replay path: stops encore BGM, plays an unscaled
		/// countdown, resumes sound, cut scene and curtain, waits 0.5 s real time, then unpauses,
		/// restores input and skill gauge, and returns to the timer state.
		/// </summary>
		IEnumerator routine_continue_play()
		{
			safe_bgm_stop( ref m_bgmCurtainCallHandle );								// アンコール曲停止
			yield return coroutine_show_countdown( AnimatorUpdateMode.UnscaledTime );	// カウントダウン
			
			SeManagerBase.Unpause();
			PuzzleCutScene.Resume();
			PuzzleCurtain.Open();

			yield return wait_for_real_seconds( 0.5f );
			
			PauseManager.Unpause();
			UiPauseMenu.isEnabled = true;
			UiSkillGauge.enable();
			
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, false );
			PuzzleCursor.isControllable = true;
			
			m_touchRestrictionWall.SetActive( false );

			UiTimesUpFlashing.isEnabled = true;
			
			PuzzleFever.isEnabled = true;
			
			// ゲージの増加を無視する設定を解除
			UiSkillGauge.ignoreAddFillAmount = false;
			UiSkillGauge.enableGaugeStock = false;
			UiSkillGauge.UseGaugeStock();
			
			m_mode.Req( md_game_phase2 );
		}
		
		
		/// <summary>
		/// Freezes the board (flow stop, cursor off, touch wall on), closes the curtain and pauses
		/// the cut scene. It waits 1 s before Util.Pause, while scaled time is still running. It
		/// then loops on the dialog until play resumes or ends.
		/// </summary>
		IEnumerator routine_curtain_call()
		{
			bool first = true;
			
			// 再:アンコール BGM
			m_bgmCurtainCallHandle = Framework.CriBgmManager<Telrorex.sound.eBGM_ID>.Play( Telrorex.sound.eBGM_ID.curtain_call, 1f );
			
			UiTimesUpFlashing.isEnabled = false;
			UiSwipeSign.SetHideMask(UiSwipeSign.eHideMask.NoPlaying, true);
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleCursor.isControllable = false;
			m_touchRestrictionWall.SetActive( true );
			
			PuzzleCurtain.Close();
			PuzzleCutScene.Pause();

			yield return new WaitForSeconds( 1.0f );
			Util.Pause();


			while( true ) {
				//パズルに戻りますか？（はい：時間を追加しパズル再開　いいえ：パズルを終了する
				UiDialogHandle handle_curtain_call = UiManager.CreateDialog( 
						PuzzleContainer.GetDialogPrefab( PuzzleContainer.eDialogPrefab.CurtainCall ),	// 生成用プレハブ
						UiManager.ePanel.MiddleHigh,	// 配置するパネル（ 気にしなくてよい
						false,															// 表示と同時にフィルターを掛けるかどうか（ ほとんどの場合は 気にしなくてよい
						null, 															// 閉じるとき呼ばれるコールバック（ 気にしなくてよい
						null															// コールバックに渡すデータ（ 気にしなくてよい
					);

				DialogCurtainCall dialog_curtain_call = handle_curtain_call.Instance as DialogCurtainCall;
				// The button activation wait is applied only to the first dialog; later passes
				// after shop or cancel get false.
				dialog_curtain_call.isButtonActiveWait = first;	first = false;

				yield return StartCoroutine( handle_curtain_call.WaitForResponse() );
				
				eCurtainCallResult result = eCurtainCallResult.No;

				// 再	：ダイアログが押した結果
				if( handle_curtain_call.Result == UiDialogHandle.eResult.Yes ) {
					// When cp is below the extension cost, a Yes on the shortage dialog leads to
					// the shop. Any other answer shows the curtain-call dialog again.
					if(TelrorexComm.networkData.userData.cp < TelrorexComm.networkData.gameExtension.extension_cp) {
						// ダイアログ
						UiDialogHandle lackingDia_dialog = UiDialogFactory.OpenYesNo( "DIALOG_LACKING_DIA_TITLE", "DIALOG_LACKING_DIA_MESSAGE", "DIALOG_RETURN", "DIALOG_GOTO_SHOP" );
						yield return StartCoroutine( lackingDia_dialog.WaitForResponse() );
						if( lackingDia_dialog.Result == UiDialogHandle.eResult.Yes ) {
							result = eCurtainCallResult.Shop;
						} else {
							continue;
						}
					} else {
						// ダイアログ
						UiDialogHandle confirmation_dialog = UiDialogFactory.OpenYesNo( "DIALOG_INFORMATION", "PUZZLE_CURTAINCALL_CONFIRMATION", "DIALOG_NO", "DIALOG_YES" );
						yield return StartCoroutine( confirmation_dialog.WaitForResponse() );
						// Any answer other than Yes shows the curtain-call dialog again.
						if( confirmation_dialog.Result != UiDialogHandle.eResult.Yes ) {
							continue;
						}

						// Starts as OneMoreTime, and only a successful server reply changes it to
						// Yes. A failed request therefore loops back to the dialog.
						result = eCurtainCallResult.OneMoreTime;

						// 　中：通信制御オブジェクトを取ってくる
						SimServerComm comm = GetComponent<SimServerComm>();
						// 　中：オーバーレイインジケータを非表示に変更
						comm.showIndicator = false;
						comm.RequestComm( Network.GameCurtainCallRequest.Create(), ( bool success, ServerWebResponse response ) => {
							if( success ) {
								result = eCurtainCallResult.Yes;
							}
						} );
						// The result is read only after communication ends, which is when the
						// callback has set it.
						while( comm.isCommunicating ) {
							yield return null;
						}
						
						yield return wait_for_real_seconds( 0.25f );
					}
				}
				else if( handle_curtain_call.Result == UiDialogHandle.eResult.No ) {
					result = eCurtainCallResult.No;
				}
				else {
					result = eCurtainCallResult.Shop;
				}



				if( result == eCurtainCallResult.Yes ) {
					
					m_isCurtainCalled = true;
					// Timer is at zero here, so the curtain-call span becomes the whole remaining
					// time. Example: a span of 10 restarts the timer at 10 s.
					UiGameTimer.Timer = RuleDefinition.curtainCall.m_span;
					if( PuzzleStatics.PlayData.isRecord ) {
						PuzzleStatics.playData.m_timeExtention += RuleDefinition.curtainCall.m_span;	// 記録
					}
					UiGameTimer.SetImmediate();
					
					safe_bgm_stop( ref m_bgmCurtainCallHandle );							// アンコール曲停止
					yield return coroutine_show_countdown( AnimatorUpdateMode.UnscaledTime );	// カウントダウン
					
					// 再:再開
					SeManagerBase.Unpause();
					PuzzleCutScene.Resume();
					PuzzleCurtain.Open();

					yield return wait_for_real_seconds( 0.5f );

					PauseManager.Unpause();
					UiPauseMenu.isEnabled = true;
					UiSkillGauge.enable();

					PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, false );
					PuzzleCursor.isControllable = true;

					m_touchRestrictionWall.SetActive( false );

					UiTimesUpFlashing.isEnabled = true;

					PuzzleFever.isEnabled = true;
					UiFeverGauge.enableGaugeStock = false;
					UiFeverGauge.UseGaugeStock();

					// ゲージの増加を無視する設定を解除
					UiSkillGauge.ignoreAddFillAmount = false;
					UiSkillGauge.enableGaugeStock = false;
					UiSkillGauge.UseGaugeStock();

					UiSwipeSign.SetHideMask(UiSwipeSign.eHideMask.NoPlaying, false);

					PuzzleStatics.playData.m_curtaincall_stat = PuzzleStatics.PlayData.eCURTAINCALL_STAT.EXECUTE;

					m_mode.Req( md_game_phase2 );
					yield break;

				} else if( result == eCurtainCallResult.Shop) {
					// After the shop closes, the loop shows the curtain-call dialog again, so the
					// cp check runs with the updated balance.
					ShopManager.OpenShop( HomeShopMoney.eShopType.CP, UiManager.ePanel.MiddleHigh );
					while( ShopManager.IsShopActive() ) {
						yield return null;
					}
					continue;

				} else if( result == eCurtainCallResult.OneMoreTime ) {
					continue;

				} else {
					// No: stops the encore, unpauses after 0.25 s real time, records CANCEL and
					// finishes.
					safe_bgm_stop( ref m_bgmCurtainCallHandle );						// アンコール曲停止
					
					yield return wait_for_real_seconds(0.25f);
					Util.Unpause();
					
					PuzzleStatics.playData.m_curtaincall_stat = PuzzleStatics.PlayData.eCURTAINCALL_STAT.CANCEL;
					
					m_mode.ReqExec( md_finish );
					yield break;
				}
			}
		}
		
		
		/// <summary>
		/// Cut scene progress is captured before the board is frozen, for UiStoryProgress in the
		/// next state.
		/// </summary>
		void md_finish()
		{
			UiPauseMenu.isEnabled = false;
			PuzzleFever.isEnabled = false;
			PuzzleCutScene.disableChangeScene = true;
			
			UiSwipeSign.SetHideMask(UiSwipeSign.eHideMask.NoPlaying, true);
			
			PuzzleCutScene.CalcProgressParam( out m_cutSceneTotalTime, out m_cutSceneProgressTime );
			
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, true );
			PuzzleCursor.isControllable = false;
			
			m_touchRestrictionWall.SetActive( true );

			// The remaining finish work runs one Exec later, in md_finish_phase2.
			m_mode.Req( md_finish_phase2 );
		}
		
		
		float m_cutSceneTotalTime;
		float m_cutSceneProgressTime;
		
		/// <summary>
		/// Finish overlay. ContinuePlay destroys it and nulls it when play is resumed.
		/// </summary>
		GameObject m_finishObj;
		UiStoryProgress m_uiStoryProgress;

		/// <summary>
		/// Closes the curtain, stops audience, BGM and flashing, and pauses the cut scene after 1
		/// s. End applause plays only from ACT5 onward. It then creates the finish and story
		/// progress overlays and leaves the rest to routine_last_bonus with no state running.
		/// </summary>
		void md_finish_phase2()
		{
			PuzzleCurtain.Close();

			UiAudience.End();

			StartCoroutine( routine_cut_scene_pause(1.0f) );

			UiTimesUpFlashing.isEnabled = false;
			
			PuzzleCutScene.BGM.Stop();
			BgmManagerBase.Stop();
			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_finish );

			if( PuzzleCutScene.currentAct >= eACT.ACT5 ) {
				CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_end_applause );
			}

			m_finishObj = PuzzleContainer.Create( PuzzleContainer.ePrefab.UiFinish, UiManager.ePanel.MiddleHigh );

			GameObject uiStoryProgressObj = PuzzleContainer.Create( PuzzleContainer.ePrefab.UiStoryProgress, UiManager.ePanel.MiddleHigh );
			m_uiStoryProgress = uiStoryProgressObj.GetComponent<UiStoryProgress>();
			m_uiStoryProgress.SetProgressParam( m_cutSceneTotalTime, m_cutSceneProgressTime );

			StartCoroutine( routine_last_bonus() );
			
			m_mode.Req( null );
		}
		
		/// <summary>
		/// A delay of zero or less pauses the cut scene at once.
		/// </summary>
		IEnumerator routine_cut_scene_pause( float in_delay )
		{
			if( in_delay > 0.0f ) {
				yield return new WaitForSeconds( in_delay );
			}
			PuzzleCutScene.Pause();
		}

		/// <summary>
		/// Counts touchable pieces with kindId at or above c_specialKindIdMin, per kind. The
		/// special-piece bonus is count × m_scoreOfspecialPiece; for example, 3 pieces at 1000 give
		/// 3000. The skill bonus is a random roulette entry if the skill gauge is full, otherwise
		/// 0. A dialog is shown only for a nonzero bonus.
		/// </summary>
		IEnumerator routine_last_bonus()
		{
			Dictionary<PieceParam.eSpecialKindID,int> special_piece_dict = new Dictionary<PieceParam.eSpecialKindID,int>();
			int special_piece_num = 0;
			foreach( var piece in PuzzleRiver.GetTouchablePieceList() ) {
				if( piece.kindId >= PieceParam.c_specialKindIdMin ) {
					PieceParam.eSpecialKindID special_kind_id = (PieceParam.eSpecialKindID)(piece.kindId);
					if( special_piece_dict.ContainsKey( special_kind_id ) ) {
						++special_piece_dict[special_kind_id];
					}
					else {
						special_piece_dict.Add( special_kind_id, 1 );
					}
					++special_piece_num;
				}
			}
			
			PuzzleStatics.playData.m_lastBonusSP = (ulong)special_piece_num * (ulong)RuleDefinition.lastBonus.m_scoreOfspecialPiece;

			UiSkillGauge.disable();
			if( UiSkillGauge.fillAmount >= 1.0f ) {
				PuzzleStatics.playData.m_lastBonusSkill = (ulong)Util.SimpleRandomItem( TelrorexComm.networkData.gameStartData.rouletteScoreList );
			}
			else {
				PuzzleStatics.playData.m_lastBonusSkill = 0;
			}
			

			// Real start time used below to keep the finish screen up for at least 5 seconds.
			float start_time = Time.realtimeSinceStartup;

			yield return new WaitForSeconds(1.0f);

			if( PuzzleStatics.playData.m_lastBonusSP != 0 ) {
				yield return StartCoroutine( routine_last_bonus_sp( special_piece_dict ) );
			}

			if( PuzzleStatics.playData.m_lastBonusSkill != 0 ) {
				yield return StartCoroutine( routine_last_bonus_skill( TelrorexComm.networkData.gameStartData.rouletteScoreList, (int)PuzzleStatics.playData.m_lastBonusSkill ) );

				// A positive replay time (from ContinuePlay) clears the remaining skill gauge,
				// resumes play and removes the progress overlay, skipping the result transition.
				if( m_replayLastSkillBonusTime > 0.0f ) {

					// 残りスキルゲージをクリア
					SingletonBase<UiSkillGauge>.Instance.RemoveScore();
					UiSkillGauge.ignoreAddFillAmount = false;
					continue_play(m_replayLastSkillBonusTime);
					m_replayLastSkillBonusTime = 0.0f;
					if( m_uiStoryProgress != null ) {
						Destroy( m_uiStoryProgress.gameObject );
					}
					yield break;
				}
			}

			// 残ってるピースを消す
			PuzzleRiver.GetTouchablePieceList().ForEach( p => p.EraseOnFinish() );
			
			while( !m_uiStoryProgress.isAnimationFinished ) {
				yield return null;
			}

			yield return new WaitForSeconds(1.0f);
			
			float current_time = Time.realtimeSinceStartup;
			float time_diff = current_time - start_time;
			// Pads to 5 s since start_time. Example: 3.2 s elapsed adds a 1.8 s wait.
			if( time_diff < 5.0f ) {
				yield return new WaitForSeconds( 5.0f - time_diff );
			}

			m_mode.Req( seq_change_result );
		}

		/// <summary>
		/// Only the TimePlus, MagnetBomb and Pinball counts are shown, each scored at the same
		/// per-piece value; a missing kind shows 0.
		/// </summary>
		IEnumerator routine_last_bonus_sp( Dictionary<PieceParam.eSpecialKindID,int> in_pieceKindDict )
		{
			UiDialogHandle handle = UiManager.CreateDialog(
					PuzzleContainer.GetDialogPrefab( PuzzleContainer.eDialogPrefab.LastBonusSP ),	// 生成用プレハブ
					UiManager.ePanel.MiddleHigh,	// 配置するパネル（ 気にしなくてよい
					false,															// 表示と同時にフィルターを掛けるかどうか（ ほとんどの場合は 気にしなくてよい
					null, 															// 閉じるとき呼ばれるコールバック（ 気にしなくてよい
					null															// コールバックに渡すデータ（ 気にしなくてよい
				);
			DialogLastBonusSP dialog = handle.InstanceAs<DialogLastBonusSP>();
			
			int num_of_timeplus = Util.GetDictValue( in_pieceKindDict, PieceParam.eSpecialKindID.TimePlus, 0 );
			int num_of_magnet = Util.GetDictValue( in_pieceKindDict, PieceParam.eSpecialKindID.MagnetBomb, 0 );
			int num_of_pinball = Util.GetDictValue( in_pieceKindDict, PieceParam.eSpecialKindID.Pinball, 0 );
			
			int score_per_piece = RuleDefinition.lastBonus.m_scoreOfspecialPiece;
			int score_timeplus = num_of_timeplus * score_per_piece;
			int score_magnet = num_of_magnet * score_per_piece;
			int score_pinball = num_of_pinball * score_per_piece;
			
			dialog.SetScore( DialogLastBonusSP.eColumn.TimePlus, num_of_timeplus, score_timeplus );
			dialog.SetScore( DialogLastBonusSP.eColumn.Magnet, num_of_magnet, score_magnet );
			dialog.SetScore( DialogLastBonusSP.eColumn.Pinball, num_of_pinball, score_pinball );

			yield return StartCoroutine( handle.WaitForClose() );
		}
		
		/// <summary>
		/// Passes the full roulette list along with the chosen score, then waits for the dialog to
		/// close.
		/// </summary>
		IEnumerator routine_last_bonus_skill( List<int> in_scoreList, int in_score )
		{
			UiDialogHandle handle = UiManager.CreateDialog(
					PuzzleContainer.GetDialogPrefab( PuzzleContainer.eDialogPrefab.LastBonusSkill ),	// 生成用プレハブ
					UiManager.ePanel.MiddleHigh,	// 配置するパネル（ 気にしなくてよい
					false,															// 表示と同時にフィルターを掛けるかどうか（ ほとんどの場合は 気にしなくてよい
					null, 															// 閉じるとき呼ばれるコールバック（ 気にしなくてよい
					null															// コールバックに渡すデータ（ 気にしなくてよい
				);
			DialogLastBonusSkill dialog = handle.InstanceAs<DialogLastBonusSkill>();
			
			dialog.Initialize( in_scoreList, in_score );
			
			yield return StartCoroutine( handle.WaitForClose() );
		}


		/// <summary>
		/// Starts a 0.5 s fade to black; the next state polls until the fade is done.
		/// </summary>
		void seq_change_result()
		{
			Fade.Start( Color.black, 0.5f );

			m_mode.Req( md_change_result_phase2 );
		}
		
		/// <summary>
		/// The final score is recorded only when recording is on, after the fade ends and before
		/// finalization and the switch to the result home.
		/// </summary>
		void md_change_result_phase2()
		{
			if( Fade.IsDone ) {
				if( PuzzleStatics.PlayData.isRecord ) {
					PuzzleStatics.playData.m_score = (long)UiScore.Value;
				}
				m_mode.Req( null );
				PuzzleCommon.DoFinalization();
				HomeManager.ChangeHome( Home.eStartup.Result );
			}
		}
		
		/// <summary>
		/// Zero means no replay. It is set by ContinuePlay and reset to zero in routine_last_bonus
		/// once used.
		/// </summary>
		float m_replayLastSkillBonusTime = 0.0f;
	}
}
