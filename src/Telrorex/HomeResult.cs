/*
 * Drives the result window shown after a play. It fills the bonus and play-data labels from
 * HomeResultManager, animates the score, coin and experience gauge, then opens a chain of overlay
 * windows and dialogs one at a time. co_Prepare, started from onStartPreparing, is the main
 * sequence: it sets selfPrepared, waits for Opened, then runs coroutine_add_score and
 * coroutine_add_exp before the overlays. Each overlay is pushed through HomeManager, then
 * m_pauseCoroutine is set and coroutine_pause spins until OnUiWindowWake clears it, so overlays
 * never overlap. The tab, average/max, retry, share and point handlers switch panels or start side
 * coroutines.
 */
using Framework;
using Telrorex;
using Telrorex.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Telrorex
{
    /// <summary>
    /// Public fields are serialized by Unity. The prefab fields are pushed as overlays, and the
    /// label and animator fields are filled in co_Prepare and the play-data helpers.
    /// </summary>
    public class HomeResult : UiWindow
    {
        // SCORE表示間
        [Header("- ScoreAnimation")]
        public LongIntegerAnimator m_score = null;

        // HIGHSCORE表示間
        [Header("- HighScore")]
        public UILabel m_highScore = null;

        // BONUS/PLAYDATA 切替用オブジェクト
        [Header("- TabButtons")]
        public GameObject m_yajiBonus = null;
        /// <summary>
        /// Each tab is shown by toggling its m_yaji object and swapping its button's normalSprite:
        /// "home_tab01" for the active tab and "home_tab00" for the inactive one. co_Prepare,
        /// open_playdata_scroll and close_playdata_scroll all apply this.
        /// </summary>
        public UIButton m_buttonBonus = null;
        public GameObject m_yajiPlayData = null;
        public UIButton m_buttonPlayData = null;
        /// <summary>
        /// Activated when the window prepares and hidden the first time the play-data tab opens;
        /// close_playdata_scroll does not activate it again.
        /// </summary>
        public GameObject m_noticePlaydata = null;

        // ボーナス加算結果用変数
        [Header("- Bonus")]
        public bonus_t m_bonus;

        // 再生結果用変数
        [Header("- PlayData")]
        public playdata_t m_playdata;

        // レベル加算プレハブ
        [Header("- Level Up")]
        public lvup_t m_lvup;

        /// <summary>
        /// Overlay prefabs pushed by co_Prepare and its helper coroutines, in the order their flags
        /// are checked there. Each push is followed by a wait on m_pauseCoroutine.
        /// </summary>
        [Header("- Result Overlay Prefab")]
        public GameObject m_highScoreLvUpPrefab = null;
        public GameObject m_rankUpPrefab = null;
        public GameObject m_dailyMissionClearPrefab = null;
        public GameObject m_posterSelectPrefab = null;
        public GameObject m_limitMissionClearPrefab = null;
        public GameObject m_allCriticMissionClearPrefab = null;
        public GameObject m_beginnerMissionClearPrefab = null;
        public GameObject m_reviewStagePrefab = null;
        public GameObject m_firstInformationPrefab = null;
        [Space(8)]
        public GameObject m_collectionGetPrefab = null;
        public GameObject m_collectionListPrefab = null;
        public GameObject m_collectionCompletePrefab = null;
        [Space(8)]
        public GameObject m_prereleaseCompletionPrefab = null;
        public GameObject m_prereleaseScoutPrefab = null;
        [Space(8)]
        public GameObject m_invitationSuccessPrefab = null;
        public GameObject m_invitationFailurePrefab = null;
        [Space(8)]
        public GameObject m_newCastGetPrefab = null;
        [Space(8)]
        public GameObject m_travelResultPrefab = null;

        // リーダーカード
        [Header("- CharacterPiece")]
        public UISprite m_leaderAdd = null;
        /// <summary>
        /// Both leader sprites get the current character's sprite_id in co_Prepare, and only when
        /// TelrorexComm exists.
        /// </summary>
        public UISprite m_leaderMul = null;

        // リトライボタン
        [Header("- Retry")]
        public GameObject m_retryButtonObj = null;

        // シェアボタン
        [Header("- Share")]
        public GameObject m_buttonShareObject = null;

        // ポイント
        [Header("- PointAdvice")]
        [ArrayEnumLabel(typeof(GameDef.eBEGINNER_TUTORIAL_TYPE))]
        public string[] m_pointTypes = null;

        /// <summary>
        /// Set true just before each overlay wait and cleared by OnUiWindowWake; coroutine_pause
        /// yields every frame while it stays true.
        /// </summary>
        private bool m_pauseCoroutine = false;
        /// <summary>
        /// Set by check_retry_button. When true, the end of co_Prepare disables the retry button
        /// and rewrites the info bar once the info stack settles.
        /// </summary>
        private bool m_reserveHidePause = false;

        /// <summary>
        /// Cleared before the last batch of level-up effects and set by callbackOnGoal when the
        /// final effect reaches its goal.
        /// </summary>
        private bool m_invokedLastEffect = false;

        // プレイデータ表示用
        private bool m_isPlayData = false;
        /// <summary>
        /// False shows averages and true shows maxima in the switchable play-data column; OnPushMax
        /// toggles it.
        /// </summary>
        private bool m_isPlayDataMax = false;

        #region - HOME_MAIN_WINDOW -

        protected override void UiAwake()
        {
            base.UiAwake();
        }

        protected override void onStartPreparing()
        {
            // Preparation runs as a coroutine so it can wait on timers, the Opened flag and
            // overlays while frames keep running.
            StartCoroutine(co_Prepare());
        }

        protected override void UiStart()
        {
        }

        protected override void UiUpdate()
        {
        }

        protected override void UiOnDestroy()
        {
            // On destruction, HomeManager's arrorObj is deactivated if it is set.
            var obj = HomeManager.Instance.arrorObj;
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }

        public void OnRetry()
        {
            if (HomeResultManager.Instance != null)
            {
                // The retry flag is set before the pop is requested. With no manager instance, the
                // window still pops, but without the flag.
                HomeResultManager.Instance.m_isRetry = true;
            }
            HomeManager.PopUiReq();
        }

        public void OnShareButton()
        {
            // Runs as a coroutine because the post waits on SNSPostManager before the buttons are
            // restored.
            StartCoroutine(co_post_sns());
        }

        /// <summary>
        /// ボーナスボタン.
        /// </summary>
        public void OnPushBonusButton()
        {
            // Acts only while the play-data panel is shown, so pressing the tab that is already
            // active does nothing.
            if (m_isPlayData)
            {
                // プレイデータ⇒ボーナスへ切替
                close_playdata_scroll();
            }
        }

        /// <summary>
        /// プレイデータボタン.
        /// </summary>
        public void OnPushPlayData()
        {
            if (!m_isPlayData)
            {
                // ボーナス⇒プレイデータへ切替
                open_playdata_scroll();
            }
        }

        /// <summary>
        /// MAX切替ボタン.
        /// </summary>
        public void OnPushMax()
        {
            // Flips between average and maximum and redraws only the switchable column; the
            // this-time column is left as it is.
            m_isPlayDataMax = !m_isPlayDataMax;
            switch_average_or_max_data();
        }

        public void OnPushPoint()
        {
            // NONE is used as an index into m_pointTypes, so the array needs an entry at that enum
            // position too.
            open_point_window(GameDef.eBEGINNER_TUTORIAL_TYPE.NONE);
        }

        private void OnUiWindowWake()
        {
            // In the shown code this is the only place m_pauseCoroutine is cleared, so each
            // overlay wait in co_Prepare ends only when this runs.
            m_pauseCoroutine = false;
            SetEffectEnable(true);
        }

        private void OnUiWindowSleep()
        {
            // Pausing also turns effects off through SetEffectEnable while another window is in
            // front.
            m_pauseCoroutine = true;
            SetEffectEnable(false);
        }

        /// <summary>
        /// Animates the score and coin counters from zero and returns once neither animator reports
        /// Animated. A left click ends both at once. The coin target excludes the friend bonus,
        /// which has its own label: coin 500 with friend_bonus 50 animates to 450.
        /// </summary>
        private IEnumerator coroutine_add_score(ScoreData in_scoreData, CoinData in_coinData)
        {
            // スコア表示
            m_score.Show();
            
            // スコア加算開始
            m_score.Value = m_bonus.m_acquisitionCoin.Value = 0;
            m_score.Begin(in_scoreData.score);
            m_bonus.m_acquisitionCoin.Begin(in_coinData.coin - in_coinData.friend_bonus);

            // アニメーション中は入力ブロック
            while (true)
            {
                // スキップ
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    m_score.End();
                    m_bonus.m_acquisitionCoin.End();
                }

                // Checked after the click handling, so a skipped animation exits in that same
                // frame.
                if (!m_score.Animated && !m_bonus.m_acquisitionCoin.Animated)
                {
                    break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Fills the level gauge from the before ratio to the after ratio, passing through a full
        /// gauge for each rank gained, and spawns flying effects along the way. It returns at once
        /// when rank and exp are both unchanged. Each ratio is exp divided by the exp needed for
        /// that rank, so before_exp 30 of 120 starts the gauge at 0.25; a need of zero leaves the
        /// ratio at 0.
        /// </summary>
        private IEnumerator coroutine_add_exp(PlayerRank in_playerRank)
        {
            // ランクとEXPに変化がない場合スキップ
            if (in_playerRank.before_rank == in_playerRank.after_rank && in_playerRank.before_exp == in_playerRank.after_exp)
            {
                yield break;
            }

            // 設定値を一時変数に代入
            int current_level = in_playerRank.before_rank;
            int target_level = in_playerRank.after_rank;
            float current_ratio = 0;
            // The speed is scaled 10 times at rank 1 and 3 times at other ranks. With
            // m_expAddSpeed 0.1, the gauge rises by 1.0 per unit of Util.deltaTime at rank 1 and
            // by 0.3 otherwise.
            float exp_add_speed = m_lvup.m_expAddSpeed;
            if(current_level == 1)
            {
                exp_add_speed = exp_add_speed * 10;
            }
            else
            {
                exp_add_speed = exp_add_speed * 3;
            }

            // ゲージの比率を計算
            if (0 < in_playerRank.before_need_exp)
            {
                current_ratio = (float)in_playerRank.before_exp / (float)in_playerRank.before_need_exp;
            }

            float target_ratio = 0;
            if (0 < in_playerRank.after_need_exp)
            {
                target_ratio = (float)in_playerRank.after_exp / (float)in_playerRank.after_need_exp;
            }

            // 加算エフェクト関連
            float efc_counter = 0;
            // One fewer than m_efcAmount. While remain still equals this value, no effect has been
            // spawned, which is how the first effect is marked. With m_efcAmount 5, both start at
            // 4.
            int efc_amount_initial = m_lvup.m_efcAmount - 1;
            int efc_amount_remain = efc_amount_initial;

            // ステータスアップ
            while (current_level < target_level)
            {
                // 増分を計算
                float add_ratio = exp_add_speed * Util.deltaTime;
                current_ratio += add_ratio;

                // A click jumps straight to the target rank and ratio, so the while condition ends
                // this loop. The next loop then runs only while current_ratio is still below
                // target_ratio.
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    // スキップ時
                    current_ratio = target_ratio;
                    current_level = target_level;
                    HomeStatus.SetLevel(current_level, current_ratio);
                }
                else
                {
                    // ゲージが一杯になったか.
                    if (1.0f <= current_ratio)
                    {
                        // Clamps to a full gauge and counts the rank, so SetLevel shows the new
                        // rank at 100% before the 0.2 second pause resets the gauge.
                        current_ratio = 1.0f;
                        ++current_level;
                    }
                }

                // 表記を変更
                HomeStatus.SetLevel(current_level, current_ratio);

                // エフェクト
                efc_counter -= Util.deltaTime;
                // efc_counter starts at 0, so the first effect spawns on the first frame and later
                // ones follow every m_efcInterval.
                if (efc_counter <= 0)
                {
                    // 一つ生成
                    create_effect((efc_amount_remain == efc_amount_initial), false);

                    // カウンタをリセット
                    efc_counter = m_lvup.m_efcInterval;
                    --efc_amount_remain;
                }

                // 待ち
                if (1.0f <= current_ratio)
                {
                    // レベルアップした.
                    yield return new WaitForSeconds(0.2f);
                    // The new rank's gauge restarts from empty; any overshoot past 1.0 is
                    // discarded.
                    current_ratio = 0;

                }
                else
                {
                    yield return null;
                }
            }

            // The second phase fills the final rank's gauge to target_ratio and clamps it so it
            // never goes past.
            while (current_ratio < target_ratio)
            {
                // 増分を計算
                float add_ratio = exp_add_speed * Util.deltaTime;
                current_ratio += add_ratio;
                // 規定値を超えたら切り捨てる
                if (target_ratio <= current_ratio)
                {
                    current_ratio = target_ratio;
                }

                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    // スキップ時
                    current_ratio = target_ratio;
                }

                // ゲージ表記を変更
                HomeStatus.SetLevel(current_level, current_ratio);

                // エフェクト
                efc_counter -= Util.deltaTime;
                if (efc_counter <= 0)
                {
                    // 一つ生成
                    create_effect((efc_amount_remain == efc_amount_initial), false);

                    // カウンタをリセット
                    efc_counter = m_lvup.m_efcInterval;
                    --efc_amount_remain;
                }
                // 待ち
                yield return null;
            }

            // Reset here so that only the callback of the effect spawned with is_last in the loop
            // below can set it.
            m_invokedLastEffect = false;
            if(efc_amount_remain <= 0)
            {
                // The final phase always spawns at least one effect, so a goal callback gets
                // registered even when the earlier phases used up or overran the count. Example:
                // m_efcAmount 5, with 2 spawned while filling, leaves remain 2, so 2 more spawn
                // and the second is marked last.
                efc_amount_remain = 1;
            }
        
            // 残りのエフェクトを生成してアニメーションさせる
            while (0 < efc_amount_remain)
            {
                // エフェクト
                efc_counter -= Util.deltaTime;
                if (efc_counter <= 0)
                {
                    // 一つ生成
                    --efc_amount_remain;
                    // After the decrement, remain equals efc_amount_initial - 1 only if nothing
                    // spawned in the earlier phases, and then this effect is marked first. remain
                    // reaching 0 marks the last effect.
                    create_effect((efc_amount_remain == (efc_amount_initial - 1)), (efc_amount_remain == 0));

                    // カウンタをリセット
                    efc_counter = 0;
                }

                // 待ち
                yield return null;
            }
            
            // 最後のエフェクトが到着していなければ1フレーム待つ
            if (!m_invokedLastEffect)
            {
                // Waits one extra frame only; the coroutine finishes even if the last effect has
                // not reached its goal by then.
                yield return null;
            }
        }

        /// <summary>
        /// Spawns one pooled effect that moves from m_startPos through the two control points to
        /// the goal. Each point is offset by a random amount inside a 0.1 radius (0.05 at the
        /// goal). The goal is HomeStatus.lvupEfcGoalPos when set, otherwise m_lvup.m_goalPos.
        /// </summary>
        private void create_effect(bool is_first = false, bool is_last = false)
        {
            Transform goal_pos = HomeStatus.lvupEfcGoalPos;
            if (goal_pos == null)
            {
                goal_pos = m_lvup.m_goalPos;
            }

            var obj = UiManager.Instance.InstantiateByPool(m_lvup.m_efcPrefab, UiManager.TAG_DEFAULT);
            var efc = obj.GetComponent<EfcMove>();
            // insideUnitCircle returns a Vector2, which converts to a Vector3 with z 0, so the
            // jitter stays in the XY plane.
            Vector3 s_off = (UnityEngine.Random.insideUnitCircle * 0.1f);
            Vector3 cp1_off = (UnityEngine.Random.insideUnitCircle * 0.1f);
            Vector3 cp2_off = (UnityEngine.Random.insideUnitCircle * 0.1f);
            Vector3 g_off = (UnityEngine.Random.insideUnitCircle * 0.05f);
            efc.Initialize((m_lvup.m_startPos.position + s_off), (m_lvup.m_ctrlPos1.position + cp1_off), (m_lvup.m_ctrlPos2.position + cp2_off), (goal_pos.position + g_off));
            if (!is_first && !is_last)
            {
                // 一時的に最初と最後以外は音を鳴らさないようにする
                efc.m_se_id = Telrorex.sound.eSE_ID.None;
            }
            // Only the last effect subscribes callbackOnGoal, which spawns the goal prefab and
            // sets m_invokedLastEffect.
            if (is_last)
            {
                efc.delegateOnGoal += callbackOnGoal;
            }
        }

        private void callbackOnGoal()
        {
            UiManager.Instance.InstantiateByPool(m_lvup.m_efcGoalPrefab, UiManager.TAG_DEFAULT);
            m_invokedLastEffect = true;
        }

        /// <summary>
        /// Callers set m_pauseCoroutine just before starting this, so it returns on the first frame
        /// that finds the flag false.
        /// </summary>
        private IEnumerator coroutine_pause()
        {
            while (m_pauseCoroutine)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Main result sequence: sets up tabs and labels from HomeResultManager, marks the window
        /// prepared, waits for it to open, runs the score and exp animations, then handles each
        /// pending overlay or dialog in a fixed order before re-enabling the buttons.
        /// </summary>
        private IEnumerator co_Prepare()
        {
            // リーダーカードを現在の表記に.
            if (TelrorexComm.Exists == true)
            {
                CommonContainer.SetSpriteName(m_leaderAdd, TelrorexComm.currentCharacterBase.sprite_id);
                CommonContainer.SetSpriteName(m_leaderMul, TelrorexComm.currentCharacterBase.sprite_id);
            }

            // ボーナスを表示
            m_playdata.m_root.SetActive(false);

            // 屋根を独自実装
            m_yajiBonus.SetActive(true);
            // The bonus tab starts active; these are the same sprite and object states that
            // close_playdata_scroll applies.
            m_buttonBonus.normalSprite = "home_tab01";

            m_yajiPlayData.SetActive(false);
            m_buttonPlayData.normalSprite = "home_tab00";

            m_noticePlaydata.SetActive(true);

            // Every flag defaults to false, so without a HomeResultManager no overlay opens. They
            // are copied from the manager below.
            bool is_high_score = false;
            bool is_player_level_up = false;
            bool is_rank_up_friend = false;
            bool is_rank_up_rival = false;
            bool is_daily_mission_clear = false;
            bool is_limit_mission_clear = false;
            int[] new_cast_list = null;
            bool is_all_critic_mission_clear = false;
            bool is_beginner_mission_clear = false;
            bool is_review_stage_first_clear = false;

            // === PRIZE_DROP OR COLLECTION ===
            bool is_collection_event_get = false;

            // === PRE-RELEASE ===
            bool is_prerelease_event_clear = false;

            // === Hiroba ===
            bool is_invitation_play = false;

            // === POSTER ===
            bool is_poster_mission_clear = false;

            // === TRAVEL ===
            bool is_travel_event = false;

            // === FirstData ===
            bool is_first_mission_clear_now = false;

            // === PointAdvice ===
            bool is_point_advice = false;

            int cur_level = 1;

            // Buttons stay disabled until the sequence reaches its end near the bottom of this
            // coroutine.
            Util.SetEnableButtons(gameObject, false, false);

            ScoreData score_data;
            CoinData coin_data;
            PlayerRank player_rank;

            // リザルトの実行クラスが割り当てられている時だけ結果を取得する
            if (HomeResultManager.Exists)
            {
                HomeResultManager result = HomeResultManager.Instance;
                score_data = result.scoreData;
                coin_data = result.coinData;
                player_rank = result.playerRank;

                is_high_score = result.isHighScore;
                is_player_level_up = result.isPlayerLevelUp;
                is_rank_up_friend = result.isFriendRankUp;
                is_rank_up_rival = result.isRivalRankUp;
                is_daily_mission_clear = result.isDailyMissionClear;
                is_limit_mission_clear = result.isLimitMissionClear;
                new_cast_list = result.newCharacterIdList;
                is_all_critic_mission_clear = result.isAllCriticMissionClear;
                is_beginner_mission_clear = result.isBeginnerMissionClear;
                is_review_stage_first_clear = result.isReviewStageFirstClear;
                is_poster_mission_clear = result.isPosterMissionClear;
			    // True when any entry in firstMissionClearNowFlagList equals 1.
			    is_first_mission_clear_now = Array.Exists(result.firstMissionClearNowFlagList, d => d == 1);

                cur_level = result.playerRank.after_rank;
                // Event-specific flags follow the event type the game was started with, which
                // check_retry_button compares with the event running now.
                switch (TelrorexComm.networkData.gameStartData.playingEventType)
                {
                    case GameDef.eEVENT_TYPE.COLLECTION:
                    case GameDef.eEVENT_TYPE.PRIZE_DROP:
                        var event_drop = result.collectionEventDrop;
                        // Only the first drop_data_list entry is checked. The event counts as got
                        // when it has at least one drop or one bonus.
                        if (event_drop != null && event_drop.drop_data_list != null && 0 < event_drop.drop_data_list.Length)
                        {
                            // ドロップしたデータを取得
                            var drop_array = event_drop.drop_data_list[0].drop_list;
                            var bonus_array = event_drop.drop_data_list[0].bonus_list;
                            is_collection_event_get = ((drop_array != null && 0 < drop_array.Length) || (bonus_array != null && 0 < bonus_array.Length));
                        }
                        break;
                    case GameDef.eEVENT_TYPE.PRE_RELEASE:
                        // is_clear is an integer flag; any nonzero value counts as cleared.
                        is_prerelease_event_clear = (result.prereleaseEventResult.is_clear != 0);
                        break;
                    case GameDef.eEVENT_TYPE.TRAVEL:
                        // A travel play always shows its result overlay, whatever the result
                        // contents.
                        is_travel_event = true;
                        break;
                    default:
                        break;
                }

                // === Hiroba ===
                is_invitation_play = result.isInvitationPlay;

                // A type other than NONE later opens the point web view for that type.
                is_point_advice = (result.beginnerTutorialType != GameDef.eBEGINNER_TUTORIAL_TYPE.NONE);

                if (is_player_level_up)
                {
                    // イベントタイプはここ
                    TrackingType eventType = TrackingType.PLAY_LV10_STEP_COUNT;
                    if(cur_level > 10)
                    {
                        eventType = TrackingType.PLAY_LV20_STEP_COUNT;
                    }
                }
            }
            else
            {
                // エラーを防ぐためScoreに初期化のみして終わる
                score_data = new ScoreData();
                coin_data = new CoinData();
                // With empty result objects the label code below still has data to read; the flags
                // stay false, so no overlays follow.
                player_rank = new PlayerRank();
            }

            // Decides before the animations whether the retry button is hidden and whether
            // m_reserveHidePause is set.
            check_retry_button();

            // エフェクト初期化.
            m_highScore.text = score_data.high_score.ToString("#,0");
            m_bonus.m_levelBonus.text = Util.CommaDelimitedString(score_data.score_lv_bonus);
            // Stored percentages are divided by 10 for display, so lv_bonus_percent 150 shows as
            // (15%). The friend coin percent below is shown without this division.
            m_bonus.m_levelBonusPercent.text = String.Format("({0:#,0}%)", score_data.lv_bonus_percent / 10);
            m_bonus.m_itemBonus.text = Util.CommaDelimitedString(score_data.score_item_bonus);
            m_bonus.m_itemBonusPercent.text = String.Format("({0:#,0}%)", score_data.item_bonus_percent / 10);
            m_bonus.m_roomBonus.text = Util.CommaDelimitedString(score_data.score_room_item_bonus);
            m_bonus.m_roomBonusPercent.text = String.Format("({0:#,0}%)", score_data.room_item_bonus_percent / 10);
            m_bonus.m_acquisitionCoinBonus.text = Util.CommaDelimitedString(coin_data.friend_bonus);
            m_bonus.m_acquisitionCoinBonusPercent.text = String.Format("({0:#,0}%)", coin_data.friend_bonus_percent);

            // An item bonus rate of 1000 or more turns the acquired coin label red.
            if (coin_data.item_bonus_rate >= 1000)
            {
                var acquisitionCoinLabel = m_bonus.m_acquisitionCoin.GetComponent<UILabel>();
                acquisitionCoinLabel.color = Color.red;
            }

            // The score stays hidden until coroutine_add_score calls Show.
            m_score.Hide();

            // 今回のプレイデータ表示
            set_thistime_data();

            // デフォルトは平均表示
            switch_average_or_max_data();

            // A fixed one second delay before the window reports itself prepared.
            yield return new WaitForSeconds(1.0f);

            // selfPrepared is set before waiting on Opened; the loop below polls Opened once per
            // frame.
            selfPrepared = true;

            // オープンされるまで待機
            while (!Opened)
            {
                yield return null;
            }

            // スコア加算演出 & レベル加算演出
            yield return StartCoroutine(coroutine_add_score(score_data, coin_data));
            yield return StartCoroutine(coroutine_add_exp(player_rank));

            // 開いたウインドウがあるか
            // 連続して開く時は、開く間の時間を取る
            bool window_opened = false;

            // Recorded here so the m_reserveHidePause block can wait for the info stack to return
            // to this depth.
            int info_stack_depth = UiHomeInfoManager.Instance.StackDepth;

            // Without a HomeManager instance, every overlay, the leaderboard post and every dialog
            // below are skipped, and only the button re-enable runs.
            if (HomeManager.Instance != null)
            {
                // 演出ステート.
                bool is_high_score_or_level_up = (is_high_score || is_player_level_up);

                // The high score is posted to the leaderboard before any window opens.
                if (is_high_score)
                {
                    // ハイスコア申請はここ
                    SNManager.Instance.PostLeaderboard(score_data.high_score);
                }

                // ハイスコア or レベルアップだったら.
                if (is_high_score_or_level_up)
                {
                    // This first possible overlay waits one second unconditionally; the blocks
                    // after it use the window_opened check instead.
                    yield return new WaitForSeconds(1.0f);

                    // ハイスコアウインドウを開く.
                    HomeManager.PushUiReq(m_highScoreLvUpPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }
                // Rating state is kept in PlayerPrefs under has_rateus, and only a stored value of
                // 1 counts as already rated.
                bool alreadyRate = PlayerPrefs.HasKey("has_rateus");
                if (alreadyRate)
                {
                    alreadyRate = (PlayerPrefs.GetInt("has_rateus") == 1);
                }
                //レベルアップダイアログラスト
                if (is_player_level_up)
                {
                    //レベルアップで10の倍数時　を満たす場合に、評価ダイアログを表示する
                    if (cur_level == 10 ||
                        (cur_level > 10 && cur_level % 5 == 0))
                    {
                        // すでに評価済みの場合はスキップ
                        if (alreadyRate == false)
                        {
                            // ダイアログを開く.
                            var handle = UiDialogFactory.OpenRating("DIALOG_RATE_TITLE", "DIALOG_RATE_TEXT");
                            // Shown at rank 10 and at every higher rank divisible by 5 (15, 20, 25
                            // and so on), only when not yet rated. The sequence waits for the
                            // answer.
                            yield return StartCoroutine(handle.WaitForResponse());
                            if (handle.Result == UiDialogHandle.eResult.Yes)
                            {
                                // Only Yes stores the rated flag, so after any other answer the
                                // dialog can appear again at the next qualifying rank.
                                PlayerPrefs.SetInt("has_rateus", 1);
                                global::RateUtil.OpenRate();
                            }
                            else if (handle.Result == UiDialogHandle.eResult.No)
                            {
                            }
                        }
                    }
                }

                // フレンドランキングアップ.
                if (is_rank_up_friend)
                {
                    // The one second delay runs only if no overlay has opened yet in this
                    // sequence. Once window_opened is true, later overlays open right after the
                    // previous one closes.
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    UiWindowFactory.OpenRankingUp(HomeRankingUp.eRankingType.friend, HomeResultManager.Instance.weeklyFriendRankingData);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    // Ranking windows are opened through UiWindowFactory instead of PushUiReq, but
                    // they are waited on the same way through m_pauseCoroutine.
                    yield return StartCoroutine(coroutine_pause());
                }

                // ライバルランキングアップ.
                if (is_rank_up_rival)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    UiWindowFactory.OpenRankingUp(HomeRankingUp.eRankingType.rival, HomeResultManager.Instance.weeklyRivalRankingData);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                // デイリーミッションクリア時.
                if (is_daily_mission_clear)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_dailyMissionClearPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                // ポスターミッションクリア時.
                if (is_poster_mission_clear)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_posterSelectPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                // 期間限定ミッションクリア時.
                if (is_limit_mission_clear)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_limitMissionClearPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());

                    // 新規加入キャストがいる場合.
                    if (new_cast_list != null && 0 < new_cast_list.Length)
                    {
                        // New cast overlays follow only a limited mission clear. For each id,
                        // newCastGetEach is set on the manager before its overlay is pushed, and
                        // each overlay is waited on in turn.
                        var result_manager = HomeResultManager.Instance;

                        // キャスト取得演出
                        foreach (int new_cast in new_cast_list)
                        {
                            result_manager.newCastGetEach = new_cast;
                            HomeManager.PushUiReq(m_newCastGetPrefab, Home.ePushUiAction.Overlay);
                            m_pauseCoroutine = true;
                            yield return StartCoroutine(coroutine_pause());
                        }
                    }
                }

                // 全評論論に使用されていないキャスト使用時.
                if (is_all_critic_mission_clear)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_allCriticMissionClearPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                // ビギナーミッション.
                if (is_beginner_mission_clear)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_beginnerMissionClearPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                // 再挑戦ステージのRouteFirst.
                if (is_review_stage_first_clear)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_reviewStagePrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                if (is_first_mission_clear_now)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く.
                    HomeManager.PushUiReq(m_firstInformationPrefab, Home.ePushUiAction.Overlay);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                // === PRIZE_DROP OR COLLECTION ===
                if (is_collection_event_get)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く
                    window_opened = true;
                    // co_collection sets m_pauseCoroutine and waits itself for each overlay it
                    // pushes, so no flag is set here; the same holds for the prerelease and travel
                    // routines below.
                    yield return StartCoroutine(co_collection());
                }
                
                // === PRE-RELEASE ===
                if (is_prerelease_event_clear)
                {
                    if(!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く
                    window_opened = true;
                    yield return StartCoroutine(routine_prerelease());
                }

                // === TRAVEL ===
                if (is_travel_event)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // ウインドウを開く
                    window_opened = true;
                    yield return StartCoroutine(routine_travel());
                }

                // Returns before the invitation result, the tips window and the login prompt, and
                // also before the buttons are re-enabled at the end of this coroutine.
                if (HomeResultManager.Exists && HomeResultManager.Instance.m_isCommDisconnect)
                {
                    // === 通信タイムアウト == 
                    // 広場招待の処理は特殊なため、打ち切られた場合これ以上処理しない
                    yield break;
                }

                // === INVITATION === 

                if (is_invitation_play)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // An is_success of 1 selects the success overlay; any other value selects the
                    // failure overlay.
                    if(HomeResultManager.Instance.hirobaPlayResult.is_success == 1)
                    {
                        HomeManager.PushUiReq(m_invitationSuccessPrefab, Home.ePushUiAction.Overlay);
                    }
                    else
                    {
                        HomeManager.PushUiReq(m_invitationFailurePrefab, Home.ePushUiAction.Overlay);
                    }
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                #region === TIPS EFFECT ===

                if (is_point_advice)
                {
                    if (!window_opened)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }

                    // Unlike OnPushPoint, this opens the page for the tutorial type sent with the
                    // result.
                    open_point_window(HomeResultManager.Instance.beginnerTutorialType);
                    window_opened = true;

                    // 終了を待つ.
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }

                #endregion
                
                // レベルアップ時にnキャラで一回、ログイン促すぜ
                int step_level = 6;
                // Login is requested only from players with no SNAccount who levelled up to a rank
                // divisible by step_level. Ranks 6, 12 and 18 qualify; rank 10 does not.
                bool isNonLogin = string.IsNullOrEmpty(SaveContext.SNAccount);
                bool requestLogin = (isNonLogin && is_player_level_up && (cur_level > 0 && (cur_level % step_level == 0)));
                if (requestLogin)
                {
                    var handle = UiDialogFactory.OpenYesNo(
                        "DIALOG_NOTICE", "DIALOG_PUSH_LOGIN",
                        "DIALOG_LATER_BTN", "DIALOG_LOGIN", UiManager.ePanel.Middle, false);
                    yield return StartCoroutine(handle.WaitForResponse());
                    if (handle.Result == UiDialogHandle.eResult.Yes)
                    {
                        // routine_login is started without being awaited, so this sequence goes on
                        // to the button re-enable while login proceeds.
                        StartCoroutine(routine_login());
                    }
                    else if (handle.Result == UiDialogHandle.eResult.No)
                    {
                    }
                }
            }

            // Buttons come back only after every overlay and dialog above has been handled.
            Util.SetEnableButtons(gameObject, true, false);

            if (m_reserveHidePause)
            {
                var retryButton = m_retryButtonObj.GetComponentInChildren<UIButton>();
                retryButton.isEnabled = false;

                // The pre-decrement caps the wait at 9 frames: escape takes 9, 8 ... 1. The loop
                // stops when it reaches 0 or when the info stack is back at the depth recorded
                // before the overlays.
                int escape = 10;
                while (info_stack_depth != UiHomeInfoManager.Instance.StackDepth && 0 < --escape)
                {
                    yield return null;
                }

                UiHomeInfoManager.Overwrite("INFO_WINDOW_CLOSE_1");
            }
        }

        /// <summary>
        /// Shows the collection get overlay, then one list overlay per queued box result, plus a
        /// complete overlay for any result whose round_clear is positive. The loop ends when
        /// current is null after a Dequeue.
        /// </summary>
        private IEnumerator co_collection()
        {
            HomeManager.PushUiReq(m_collectionGetPrefab, Home.ePushUiAction.Overlay);
            m_pauseCoroutine = true;
            yield return StartCoroutine(coroutine_pause());

            HomeStatics.collection_box_result_t collection_box_drop_result;
            while (true)
            {
                HomeStatics.EventData.Collection.BoxResult.Dequeue();
                // ボックスを開き終えたのではなく、現在のレスポンスを取り出す。
                collection_box_drop_result = HomeStatics.EventData.Collection.BoxResult.current;
                if (collection_box_drop_result == null)
                {
                    break;
                }

                // コレクションボックスのビュー
                HomeManager.PushUiReq(m_collectionListPrefab, Home.ePushUiAction.Overlay);
                m_pauseCoroutine = true;
                yield return StartCoroutine(coroutine_pause());

                if (collection_box_drop_result.m_status.round_clear > 0)
                {
                    HomeManager.PushUiReq(m_collectionCompletePrefab, Home.ePushUiAction.Overlay);
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }
            }
        }

        /// <summary>
        /// Shows the completion overlay, then the scout overlay only when event_base.is_complete is
        /// nonzero. A null result or event_base skips the second overlay.
        /// </summary>
        private IEnumerator routine_prerelease()
        {
            HomeManager.PushUiReq(m_prereleaseCompletionPrefab, Home.ePushUiAction.Overlay);
            m_pauseCoroutine = true;
            yield return StartCoroutine(coroutine_pause());

            var event_result = HomeResultManager.Instance.prereleaseEventResult;
            if (event_result != null && event_result.event_base != null)
            {
                if (event_result.event_base.is_complete != 0)
                {
                    // 配布請求
                    HomeManager.PushUiReq(m_prereleaseScoutPrefab, Home.ePushUiAction.Overlay);
                    m_pauseCoroutine = true;
                    yield return StartCoroutine(coroutine_pause());
                }
            }
        }

        private IEnumerator routine_travel()
        {
            // A single overlay, waited on through m_pauseCoroutine like the others.
            HomeManager.PushUiReq(m_travelResultPrefab, Home.ePushUiAction.Overlay);
            m_pauseCoroutine = true;
            yield return StartCoroutine(coroutine_pause());
        }

        /// <summary>
        /// Hides retry outright for hiroba play. Otherwise it only sets m_reserveHidePause, which
        /// makes the end of co_Prepare disable the retry button.
        /// </summary>
        private void check_retry_button()
        {
            // 広場プレイ中だったら表示しない
            if (HomeResultManager.Instance.isHirobaPlay)
            {
                m_retryButtonObj.SetActive(false);
                UiHomeInfoManager.Overwrite("INFO_WINDOW_CLOSE_1");
            }
            else
            {
                // played_event_type is the event the game was started with, and
                // TelrorexComm.Event.eventType is the event running now. Travel sets the flag when
                // the two differ.
                GameDef.eEVENT_TYPE played_event_type = TelrorexComm.networkData.gameStartData.playingEventType;

                // 現在プレリリースイベント開催中
                if (TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.PRE_RELEASE &&
                    played_event_type == GameDef.eEVENT_TYPE.PRE_RELEASE)
                {
                    var event_result = HomeResultManager.Instance.prereleaseEventResult;
                    if (event_result != null && event_result.event_base != null)
                    {
                        // Reached only when both the running event and the played event are
                        // PRE_RELEASE and a result with event_base exists.
                        if (event_result.event_base.is_complete != 0)
                        {
                            // 全スカウト完了済みなので遷移しない
                            m_reserveHidePause = true;
                        }
                    }
                }
                // 現在旅行イベント開催中
                if (played_event_type == GameDef.eEVENT_TYPE.TRAVEL
                    && played_event_type != TelrorexComm.Event.eventType)
                {
                    // イベントに入った時は最初から挿して終わりです
                    m_reserveHidePause = true;
                }
            }
        }

        /// <summary>
        /// While SNSPostManager posts, this hides the share, return and retry buttons and turns off
        /// buttons and effects. It restores them once the post coroutine returns.
        /// </summary>
        private IEnumerator co_post_sns()
        {
            SetEffectEnable(false);
            Util.SetEnableButtons(gameObject, false, false);
            m_buttonShareObject.SetActive(false);
            // Saved so retry goes back to its earlier state instead of being forced on; a hidden
            // retry stays hidden.
            bool retry_btn_active = m_retryButtonObj.activeSelf;
            if (retry_btn_active)
            {
                m_retryButtonObj.SetActive(false);
            }
            returnButton.gameObject.SetActive(false);

            // SNS投稿
            yield return StartCoroutine(
                SNSPostManager.Instance.Post(
                    "DIALOG_SHARE_RESULT_TITLE",
                    "DIALOG_SHARE_RESULT_MESSAGE",
                    "DIALOG_SHARE_RESULT_POST_MSG"));

            returnButton.gameObject.SetActive(true);
            if (retry_btn_active)
            {
                m_retryButtonObj.SetActive(true);
            }
            m_buttonShareObject.SetActive(true);
            Util.SetEnableButtons(gameObject, true, false);
            SetEffectEnable(true);
        }

        /// <summary>
        /// Swaps the bonus panel for the play-data panel and records the state checked by the two
        /// tab handlers.
        /// </summary>
        private void open_playdata_scroll()
        {
            m_yajiBonus.SetActive(false);
            m_buttonBonus.normalSprite = "home_tab00";

            m_yajiPlayData.SetActive(true);
            m_buttonPlayData.normalSprite = "home_tab01";

            m_noticePlaydata.SetActive(false);

            m_playdata.m_root.SetActive(true);
            m_bonus.m_root.SetActive(false);

            m_isPlayData = true;
        }

        private void close_playdata_scroll()
        {
            m_yajiBonus.SetActive(true);
            m_buttonBonus.normalSprite = "home_tab01";

            m_yajiPlayData.SetActive(false);
            m_buttonPlayData.normalSprite = "home_tab00";

            m_playdata.m_root.SetActive(false);
            m_bonus.m_root.SetActive(true);

            m_isPlayData = false;
        }

        /// <summary>
        /// 今回のプレイデータをテキストへ挿す.
        /// </summary>
        private void set_thistime_data()
        {
            // Fills the this-time column with raw counts and sets the three item-use labels from
            // the same play data.
            GamePlayData play_data = HomeResultManager.Instance.playDataNow;
            set_play_data(m_playdata.m_thistimeScores, play_data);
            m_playdata.m_spTime.text = play_data.user_timeplus.ToString();
            m_playdata.m_spMagnet.text = play_data.use_magnet.ToString();
            m_playdata.m_spPinball.text = play_data.use_pinball.ToString();
        }

        /// <summary>
        /// 平均/最大切替及びテキスト挿し.
        /// </summary>
        private void switch_average_or_max_data()
        {
            // The localization key follows the mode, and the column shows playDataMax in max mode
            // and playDataAverage otherwise.
            m_playdata.m_switchButtonText.text = Localization.Get(m_isPlayDataMax ? "RESULT_PLAYDATA_MAX" : "RESULT_PLAYDATA_AVERAGE");
            GamePlayData play_data = m_isPlayDataMax ? HomeResultManager.Instance.playDataMax : HomeResultManager.Instance.playDataAverage;
            // is_average is true only for the average data, which set_play_data scales down.
            set_play_data(m_playdata.m_switchScores, play_data, !m_isPlayDataMax);
        }

        /// <summary>
        /// Average values are multiplied by 0.01 and shown with one decimal, so max_comboo 1234
        /// shows as 12.3. Other data is shown as its plain integer string.
        /// </summary>
        private void set_play_data(score_t in_current_score, GamePlayData in_play_data, bool is_average = false)
        {
            if (is_average == true)
            {
                in_current_score.combo.text = (in_play_data.max_comboo * 0.01f).ToString("F1");
                in_current_score.missmatch.text = (in_play_data.miss_match * 0.01f).ToString("F1");
                in_current_score.fever.text = (in_play_data.fever * 0.01f).ToString("F1");
                in_current_score.skill.text = (in_play_data.use_skill * 0.01f).ToString("F1");
                in_current_score.spmatch.text = (in_play_data.sp_match * 0.01f).ToString("F1");

            }
            else
            {
                in_current_score.combo.text = in_play_data.max_comboo.ToString();
                in_current_score.missmatch.text = in_play_data.miss_match.ToString();
                in_current_score.fever.text = in_play_data.fever.ToString();
                in_current_score.skill.text = in_play_data.use_skill.ToString();
                in_current_score.spmatch.text = in_play_data.sp_match.ToString();
            }
        }

        private void open_point_window(GameDef.eBEGINNER_TUTORIAL_TYPE in_type)
        {
            // m_pointTypes is indexed by the enum's integer value. The string is passed to
            // GetCommonURL, and the web view is parented to this window's transform.
            string id = m_pointTypes[(int)in_type];
            Transform parent = gameObject.transform;
            UiWindowFactory.OpenWebView(Localization.Get("RESULT_POINT"), TelrorexComm.networkData.GetCommonURL(id), "INFO_WINDOW_CLOSE_1", false, parent, true);
        }

        /// <summary>
        /// Removes the linked account if one is stored. Otherwise it shows DialogChooseLogin, polls
        /// IsDone each frame, closes the dialog and runs the setup coroutine for the chosen
        /// LoginMethod. Home parameters are reflected at the end in both cases.
        /// </summary>
        private IEnumerator routine_login()
        {
            if (!string.IsNullOrEmpty(SaveContext.SNAccount))
            {
                // ログイン済みのアカウントを解除する
                yield return StartCoroutine(SNManager.Instance.Coroutine_RemoveSnID(true));
            }
            else
            {
                // ログインしているアカウントから選択していく
                var handle = UiManager.CreateDialog(UiDialogFactory.getPrefab("DialogChooseLogin"), UiManager.ePanel.Front, false, UiManager.TAG_RESIDENT);
                DialogChooseLogin dialog = handle.Instance.GetComponent<DialogChooseLogin>();
                dialog.title = "Login";
                while (dialog.IsDone == false)
                {
                    yield return null;
                }
                dialog.Close();

                // 選ばれた種別に合わせて、関数処理をスルー
                if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK)
                {
                    yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_Facebook(true));
                }
                else if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.GOOGLE_PLAY)
                {
                    yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_GooglePlay(true));
                }
				else if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.GAME_CENTER)
                {
                    yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_GameCenter(true));
                }
				// Runs after any of the three login coroutines, and also when LoginMethod matches
				// none of them.
				OnePF.OpenIAB.setEmail(SNManager.Instance.GetEmail());
            }

            TelrorexHome.ReflectParametersAtHome();
        }

        #endregion

        /// <summary>
        /// Inspector group for the bonus panel. The tab handlers swap m_root with the play-data
        /// root, and coroutine_add_score animates m_acquisitionCoin.
        /// </summary>
        [Serializable]
        public class bonus_t
        {
            public GameObject m_root = null;
            public UILabel m_levelBonus = null;
            public UILabel m_levelBonusPercent = null;
            public UILabel m_itemBonus = null;
            public UILabel m_itemBonusPercent = null;
            public UILabel m_roomBonus = null;
            public UILabel m_roomBonusPercent = null;
            public IntegerAnimator m_acquisitionCoin = null;
            public UILabel m_acquisitionCoinBonus = null;
            public UILabel m_acquisitionCoinBonusPercent = null;
        }

        /// <summary>
        /// One column of five play-data labels, filled by set_play_data either as raw counts or as
        /// scaled averages.
        /// </summary>
        [Serializable]
        public class score_t
        {
            public UILabel combo = null;
            public UILabel missmatch = null;
            public UILabel fever = null;
            public UILabel skill = null;
            public UILabel spmatch = null;
        }

        /// <summary>
        /// m_thistimeScores holds this play's values, and m_switchScores holds the average or
        /// maximum values chosen by m_isPlayDataMax.
        /// </summary>
        [Serializable]
        public class playdata_t
        {
            public GameObject m_root = null;
            public UILabel m_switchButtonText = null;
            public score_t m_thistimeScores = null;
            public score_t m_switchScores = null;
            public UILabel m_spTime = null;
            public UILabel m_spMagnet = null;
            public UILabel m_spPinball = null;
        }

        /// <summary>
        /// Settings read by coroutine_add_exp and create_effect: the curve points for the flying
        /// effects, the gauge speed before its rank-based scaling, and the effect count and
        /// spacing.
        /// </summary>
        [Serializable]
        public class lvup_t
        {
            // 表現用プレハブ
            public GameObject m_efcPrefab = null;

            // 開始地点
            public Transform m_startPos = null;

            // 制御点１
            public Transform m_ctrlPos1 = null;

            // 制御点２
            public Transform m_ctrlPos2 = null;

            // 終了地点
            public Transform m_goalPos = null;

            // 1フレームで増加する割合(レベルアップを10とした指定。)
            public float m_expAddSpeed = 0;

            // 生成する数
            public int m_efcAmount = 0;

            // 生成するインターバル
            public float m_efcInterval = 0;

            // Goalプレハブ
            public GameObject m_efcGoalPrefab = null;
        }
    }
}
