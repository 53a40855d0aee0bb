/*
 * Drives the result screen after a stage clear. On singleton awake it takes the cached clear
 * response from HomeStatics and exposes its parts through read-only properties. A TinyMode state
 * machine, ticked each Update, waits for HomeManager, fades in and pushes the flagged info windows
 * one at a time; OnUiWindowWake resumes the sequence after each window. When no flagged window
 * remains, md_close either sets up a retry or pops the UI. Tutorial results skip the windows and
 * pop directly. On destroy, the cached response is cleared and the home buttons are restored.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
  /// <summary>
  /// リザルトマネージャ
  /// </summary>
  public class HomeResultManager : SingletonBase<HomeResultManager>
  {
    #region【inspector公開変数】
    // 情報表示用プレハブ配列
    public enum eInfoPrefab
    {
      /// <summary>
      /// These values index both m_infoPrefabs and the open flags, and their order is the order in
      /// which windows are shown.
      /// </summary>
      ExpGet = 0,   // レベルアップ情報
      Result,       // リザルト情報
      HirobaSent,   // 広場：チャレンジ送信完了
    }
    /// <summary>
    /// Holds one prefab per eInfoPrefab value, in enum order.
    /// </summary>
    [ArrayEnumLabel( typeof( eInfoPrefab ) )]
    public GameObject[]   m_infoPrefabs;
    
    // コールポスト用プレハブ.
    [Header("- Prefabs")]
    public GameObject     m_retryWindowPrefab;
    public GameObject     m_gachaWindowPrefab;
    public GameObject     m_noLifePrefab;
    #endregion


    #region【内部変数】

    // リトライフラグ
    public bool m_isRetry;

    public bool m_isCommDisconnect;

    // 情報表示フラグ
    private bool[] m_isOpenInfoFlags = new bool[System.Enum.GetNames( typeof( eInfoPrefab ) ).Length];

    // 情報表示用インデックス
    private int m_infoIdx;

    // 情報を複製保持
    private Network.GameGameClearResponse m_game_clear_response;

    // このステージでゲットしたピース
    private int m_new_cast_get_each;

    // アップデートモードマシン
    private TinyMode m_updateMode = new TinyMode();
    #endregion


    #region【プロパティ】
    // コインの内訳
    public CoinData coinData { get { return m_game_clear_response.coin; } }

    // プレイヤーランク
    public PlayerRank playerRank { get { return m_game_clear_response.player_rank; } }

    // キャラクターレベル
    public CharacterLevel[] characterLevelList { get { return m_game_clear_response.character_level_list; } }

    // スコアデータ
    public ScoreData scoreData { get { return m_game_clear_response.score; } }

    // 週間フレンドランキング
    public RankingTable weeklyFriendRankingData { get { return m_game_clear_response.weekly_ranking; } }
    
    // 週間ライバルランキング
    public RankingTable weeklyRivalRankingData { get { return m_game_clear_response.rival_ranking; } }

    // ベース作戦
    public ClearSubMissionData[] clearSubMissionDataArray { get { return m_game_clear_response.clear_sub_mission_list; } }

    // 通常作戦リスト
    public MissionData[] clearRegularMissionList { get { return m_game_clear_response.clear_regular_mission_list; } }

    // デイリー作戦リスト
    public MissionData[] clearDailyMissionList { get { return m_game_clear_response.clear_daily_mission_list; } }

    // 期間限定作戦リスト
    public MissionData[] clearLimitedMissionList { get { return m_game_clear_response.clear_limited_mission_list; } }

    // 初心者作戦リスト
    public MissionData[] clearBeginnerMissionList { get { return m_game_clear_response.clear_beginner_mission_list; } }

    // 初心者作戦(次へ)
    public MissionData nextBeginnerMission { get { return m_game_clear_response.next_beginner_mission; } }

    // 評論家イベントクリア情報
    public CriticEventComplete criticEventInfo { get { return m_game_clear_response.critic_event_complete; } }

    // 見聞伝達書情報
    public ReviewStageInfo reviewStageInfo { get {return m_game_clear_response.review_stage_info;} }

    // コレクションイベント獲得データ
    public CollectionEventDrop collectionEventDrop { get { return m_game_clear_response.collection_event_drop; } }

    // プレリリースイベント結果情報
    public PreReleaseEventResult prereleaseEventResult { get { return m_game_clear_response.pre_release_event_result; } }

    // ハイスコアかどうか
    public bool isHighScore { get { return m_game_clear_response.score.update_high_score > 0; } }

    // プレイヤーランクアップしたかどうか
    public bool isPlayerLevelUp { get { return ( playerRank.after_rank > playerRank.before_rank ); } }

    // フレンド順位が上がったかどうか
    public bool isFriendRankUp { get { return DipSwitchTelrorex.Instance[DipSwitchTelrorex.eDIP_MYPAGE.FORCE_RANKING_UP] || weeklyFriendRankingData.now_ranking < weeklyFriendRankingData.before_ranking; } }

    // ライバル順位が上がかどうか
    public bool isRivalRankUp { get { return DipSwitchTelrorex.Instance[DipSwitchTelrorex.eDIP_MYPAGE.FORCE_RANKING_UP] || weeklyRivalRankingData.now_ranking < weeklyRivalRankingData.before_ranking; } }

    // デイリークリアしたかどうか
    public bool isDailyMissionClear { get { return clearDailyMissionList.Length > 0; } }

    // イベントクリアしたかどうか
    public bool isLimitMissionClear { get { return clearLimitedMissionList.Length > 0; } }

    // 初心者作戦クリアしたかどうか
    public bool isBeginnerMissionClear { get { return clearBeginnerMissionList.Length > 0; } }

    // 全ての評論家メッセージクリアしたかどうか
    public bool isAllCriticMissionClear { get { return criticEventInfo.is_complete == 1; } }

    // 見聞短絡が初クリアされたものかどうか
    public bool isReviewStageFirstClear { get { return m_game_clear_response.is_first_start_review_stage == 1; } }

    // ゲストのキャスト
    public int[] newCharacterIdList { get { return m_game_clear_response.new_character_id_list; } }

    // このステージでゲットしたピース
    public int newCastGetEach { get { return m_new_cast_get_each; } set { m_new_cast_get_each = value; } }

    // ゲストのポスター
    public PosterData[] activePosterDataList { get { return m_game_clear_response.active_poster_list; } }

    // ゲストポスター作戦達成
    public bool isPosterMissionClear { get { return m_game_clear_response.active_poster_list != null && m_game_clear_response.active_poster_list.Length > 0 && m_game_clear_response.active_poster_list[0].clear_mission_id_list != null && m_game_clear_response.active_poster_list[0].clear_mission_id_list.Length > 0; } }

    // ギミック隠しイベントステージクリア情報
    public Network.TravelEventStageData travelEventStageData { get { return m_game_clear_response.travel_stage_data; } }

    // 広場ごっこプレイデータ
    public HirobaPlayResult hirobaPlayResult { get { return m_game_clear_response.hiroba_play_result; } }

    // 今回のプレイ結果.
    public GamePlayData playDataNow { get { return m_game_clear_response.play_data_now; } }

    // このステージの平均プレイ結果.
    public GamePlayData playDataAverage { get { return m_game_clear_response.play_data_average; } }

    // このステージのMAXプレイ結果.
    public GamePlayData playDataMax { get { return m_game_clear_response.play_data_max; } }

    // ハイライト作戦結果
    public bool isFirstMissionClearAll { get { return m_game_clear_response.is_first_mission_clear_all == 1; } }
    public int[] firstMissionClearFlagList { get { return m_game_clear_response.first_mission_clear_flg_list; } }
    public int[] firstMissionClearNowFlagList { get { return m_game_clear_response.first_mission_clear_now_flg_list; } }
    
    // 初心者チュートリアル
    public bool isTutorial { get { return m_game_clear_response.is_tutorial == 1; } }
    /// <summary>
    /// The raw response integer is cast directly to the tutorial type.
    /// </summary>
    public GameDef.eBEGINNER_TUTORIAL_TYPE beginnerTutorialType { get { return (GameDef.eBEGINNER_TUTORIAL_TYPE)m_game_clear_response.force_disp_beginner_tutorial; } }
    
    /// <summary>
    /// 広場の招待での結果かどうか
    /// </summary>
    public bool isInvitationPlay
    {
			get{return m_game_clear_response.hiroba_play_result.rule_category == (int)GameDef.eRULE_CATEGORY.INVITATION;}
    }
		/// <summary>
		/// True for any category other than NORMAL, including INVITATION.
		/// </summary>
		public bool isHirobaPlay
		{
			get{return m_game_clear_response.hiroba_play_result.rule_category != (int)GameDef.eRULE_CATEGORY.NORMAL;}
		}
    #endregion

    #region【MonoBehaviourルーチン】
    /**
    * @brief 初期化
    */
    protected override void OnSingletonAwake()
    {
      // Every property reads through this reference, so they are only usable between awake and
      // destroy.
      m_game_clear_response = HomeStatics.Instance.gameClearResponse;

      // ゲームクリア情報からボタン挙動を設定
      HomeStatus.SetButtonEnable(false, false);

      m_isCommDisconnect = false;
		}

		/**
		 * デストラクタ
		 */
		protected override void OnSingletonDestroy()
		{
      // A tutorial result flags the tutorial game as ended instead of re-enabling the buttons.
      if( isTutorial )
      {
        HomeManager.Instance.tutorialGameEnd = true;
      }
      else
      {
        HomeStatus.SetButtonEnable(true, false);
      }

			m_game_clear_response = null;
      // Clears the cached copy too, so a later result screen cannot pick up this response.
      HomeStatics.Instance.gameClearResponse = null;

      // HomeManager may already be gone during teardown, hence the null check.
      if( HomeManager.Instance != null ) HomeManager.Instance.ClearChildBusy();
    }

    /**
    * @brief Update
    */
    void Start ()
    {
        // Start only queues the first mode; Update runs it.
        m_updateMode.Req( md_initialize );
    }

    void Update()
    {
      m_updateMode.Exec( Util.deltaTime );
    }
	#endregion

		#region 【情報ウィンドウ復帰時】

		void OnUiWindowWake()
		{
			// m_infoIdx already points past the last pushed window. If slots remain, md_open_info
			// scans them for the next flag; otherwise the screen closes.
			if( m_infoIdx < m_isOpenInfoFlags.Length )
			{
				m_updateMode.Req( md_open_info );
			}
			else
			{
				m_updateMode.Req( md_close );
			}
		}

		void OnUiWindowSleep()
		{
		}

		#endregion

    #region【画面制御モード】

    void md_initialize()
    {
      // Returning leaves this mode queued, so it is retried on later ticks until HomeManager is
      // ready.
      if( !HomeManager.isInitialized )
      {
          return;
      }
      
      // Later modes wait on Fade.IsDone before continuing.
      Fade.Start( Color.clear );

      if( isTutorial )
      {
        m_updateMode.Req( md_close_tutorial );
      }
      else
      {
        // Shows the pre-clear rank and exp values.
        HomeStatus.SetLevel(playerRank.before_rank, playerRank.before_exp, playerRank.before_need_exp);
        m_updateMode.Req( md_initialize_phase2 );
      }
    }

    void md_close_tutorial()
    {
      if( Fade.IsDone )
      {
        HomeManager.PopUiReq();
        m_updateMode.Req( null );
      }
    }

    void md_initialize_phase2()
    {
      if( Fade.IsDone )
      {
        // 各情報ウィンドウを開くフラグを立てる
        m_isOpenInfoFlags[(int)eInfoPrefab.ExpGet] = !isHirobaPlay;						// レベルアップ
        m_isOpenInfoFlags[(int)eInfoPrefab.Result] = true;                            // リザルト
				// HirobaSent is shown only for hiroba play that is not an invitation, while ExpGet
				// is skipped for any hiroba play.
				m_isOpenInfoFlags[(int)eInfoPrefab.HirobaSent] = isHirobaPlay && !isInvitationPlay;		// 広場チャレンジ送信結果

        // 各ウィンドウを順番に表示
        m_infoIdx = 0;
        m_updateMode.Req( md_open_info, 0.1f );
      }
    }

    void md_open_info()
    {
      bool can_open = false;

      // For example, normal play gives the flags [true, true, false]. The first call pushes ExpGet
      // and sets m_infoIdx to 1. The next wake pushes Result and sets it to 2. The third scan
      // finds no flag and moves to md_close.
      for( int i = m_infoIdx; i < m_isOpenInfoFlags.Length; i++ )
      {
        if( m_isOpenInfoFlags[i] )
        {
          m_infoIdx = i;
          can_open = true;
          break;
        }
      }

      if( can_open )
      {
        HomeManager.PushUiReq( m_infoPrefabs[m_infoIdx], Home.ePushUiAction.Overlay );
        
        // Advancing past the pushed window makes the next scan start after it.
        m_infoIdx++;
        // Stops the machine until OnUiWindowWake queues the next step.
        m_updateMode.Req( null );
      }
      else
      {
        m_updateMode.Req( md_close );
      }
    }

    void md_close()
    {
			// コマンド実行中は待つ
			if( HomeManager.Instance.isCommandExecuting )
			{
				// Stays in md_close and retries each tick while a command is running.
				return;
			}

      if( m_isRetry )
      {
				GameDef.eEVENT_TYPE type = TelrorexComm.networkData.gameStartData.playingEventType;
				HomeManager.eventType = type;

				// The cost is the event's consumptionStamina for event play and 1 otherwise.
				int consumtion;
				if( type != GameDef.eEVENT_TYPE.OTHER )
				{
					HomeManager.playMode = Home.ePlayMode.Event;
					consumtion = TelrorexComm.Event.consumptionStamina;
				}
				else
				{
					HomeManager.playMode = Home.ePlayMode.Normal;
					consumtion = 1;
				}
				HomeManager.Instance.ClearStartPrefabCue();
				StaminaData stamina = TelrorexComm.staminaData;
        // For example, with 2 stamina and an event costing 3, the no-life window is pushed instead
        // of a retry.
        if( stamina.stamina >= consumtion )
        {
					// Travel events go back to their stage select with item selection opened right
					// away, rather than to the retry window.
					if( type == GameDef.eEVENT_TYPE.TRAVEL )
					{
						HomeStatics.EventData.Travel.isOpenSelectItemImmediately = true;
						GameObject prefab = HomeContainer.GetUiPrefab( Home.eUiPrefab.TravelEventStageSelect );
						HomeManager.PushUiReq( prefab, Home.ePushUiAction.ClosePreviousWindow );
					}
					else
					{
						HomeManager.PushUiReq( m_retryWindowPrefab, Home.ePushUiAction.ClosePreviousWindow );
					}
        }
        else
        {
					HomeManager.PushUiReq( m_noLifePrefab, Home.ePushUiAction.ClosePreviousWindow );
        }
      }
      else
      {
        HomeManager.PopUiReq();
      }
      // Every branch ends the machine here, so md_close acts only once.
      m_updateMode.Req( null );
    }

    #endregion
  }
}
