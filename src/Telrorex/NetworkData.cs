/*
 * Keeps the client's copy of server state: user and stamina data, rankings, owned characters,
 * badge counts and flags, URLs, tutorial data and the data for the current puzzle play. Each Set
 * overload takes one command's response type and copies the fields it carries into private fields,
 * and most of those fields are exposed read-only through properties. Most overloads end with
 * HomeStatus.ReflectParameters, HomeStatus.ReflectStamina or TelrorexHome.SetBadge, called after
 * all fields are stored. Lists are mostly cleared and refilled in place rather than replaced, so a
 * list taken from a property stays the same object. Some reads depend on call order: the
 * game-clear handler uses the event type saved by the game-start handler, GetURL needs the
 * URL-list response, and GetCommonURL needs the login response.
 */
using System;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	// NetworkDataクラス構成
	// ---
	// 大枠
	// プロパティ宣言（クラスのメンバ変数）
	// コマンド
	// パラメータ初期化
	// レスポンスデータの保存
	// ユーティリティ

	/// <summary>
	/// ネットワークデータ
	/// プロパティ名、バインド変数名はつじつまが合っていません。
	/// setterのないプロパティがあるが、プロパティがnon-publicでネット経由のデータ以外で設定してるので、
	/// 仕方ないのよ。。。
	/// </summary>
	public class NetworkData
	{
		// ---大枠
		
		public NetworkData()
		{
		}

		// Home画面No.1で使われる。
		public Telrorex.Network.UserData userData
		{
			// user_data starts as an empty UserData and is replaced whole by most Set overloads.
			// The CP-only handlers and the login handler instead write into the current instance.
			get{ return user_data; }
		}

		public int goPaySandbox {
			get {
				return goPay_sandbox;
			}
		}

		// ユーザーのスタミナ状態を管理する構造体
		public Telrorex.Network.StaminaData staminaData
		{
			get
			{
				return stamina_data;
			}
		}

		// weeklyScoreList、rivalScoreList
		// t→タイムトライアルの略
		public List<ranking_data_t> weeklyScoreList
		{
			get{ return weekly_score_data; }
		}
		
		public List<ranking_data_t> rivalScoreList
		{
			get{ return rival_score_data; }
		}

		// フレンドランキングイベント情報
		public FriendRankingEventData friendRankingEventData
		{
			get { return friend_ranking_event; }
		}

		// フレンドランキングイベントが有効か
		public bool isFriendRankingEventEnable
		{
			// Only is_enable == 1 counts as enabled, so 2 or -1 give false. The field starts as a
			// new FriendRankingEventData, and the home response replaces it.
			get { return (friendRankingEventData.is_enable == 1); }
		}

		public WeeklyRankingReset weeklyRankResetData
		{
			get{ return weekly_rank_reset_data; }
		}

		public List<CharacterData> ownCharacterDataList
		{
			get{ return own_character_data_list; }
		}

		// ポスターのオーダー
		public PickupOrderData pickupOrderData
		{
			get{ return pickup_order_data; }
		}

		public long weeklyHighscore
		{
			get{ return weekly_highscore; }
		}
		
		public int skillUpTicket
		{
			get{ return skill_up_ticket; }
		}
		
		public int orderNum
		{
			get{ return order_num; }
		}
		
		/// <summary>
		/// The backing field holds whole milliseconds, and this property shows seconds. A stored
		/// 2500 reads as 2.5f, and setting 1.5f stores Math.Round(1500.0f) = 1500. Any part smaller
		/// than a millisecond is rounded away, with Math.Round's default midpoint rounding to even.
		/// The friend-board response writes the millisecond field directly.
		/// </summary>
		public float reloadTimeFriend
		{
			get{ return ((float)reload_time_friend) * 0.001f; }
			set{ reload_time_friend = (int)Math.Round(value * 1000.0f); }
		}
		
		public int presentNum
		{
			get{ return present_num; }
		}
		
		public bool isCoinSale
		{
			get{ return is_coin_sale; }
		}
		
		public bool isCpSale
		{
			get{ return is_cp_sale; }
		}
		
		public bool isHeartSale
		{
			get{ return is_heart_sale; }
		}
		
		public bool isPartyHirobaEnd
		{
			get{ return is_party_hiroba_end; }
		}
		
		public bool isDailyMissionBonus
		{
			get{ return is_daily_mission_bonus; }
		}
		
		public bool isUpdateFriend
		{
			get{ return is_update_friend; }
		}
		
		public int invitationNum
		{
			get{ return invitation_num; }
		}

		// ゲーム拡張情報
		public GameExtension gameExtension
		{
			get{ return game_extension; }
		}

		// ホーム画面で下の方に使われている構造体
		public Network.HomeInformation homeInformation
		{
			get{ return home_information; }
		}

		public List<AwardBase> awardBaseList
		{
			get { return award_base_list; }
		}
		/// <summary>
		/// Finds the award by id in the master list that InitializeAwardBaseList loaded. If no id
		/// matches, it falls back to the first entry instead of returning null. For example, with
		/// ids {10, 20}, asking for 20 returns index 1 and asking for 99 returns index 0. Index 0
		/// is always read on a miss, so the list must already be loaded and non-empty.
		/// </summary>
		public AwardBase GetAwardBase(int in_award_id)
		{
			int find_index = awardBaseList.FindIndex(d => d.id == in_award_id);
			if (find_index < 0)
			{
				find_index = 0;
			}

			return awardBaseList[find_index];
		}

		// 引き継ぎボタンが有効か
		public bool isTakeoverButtonActive
		{
			get { return is_takeover_button_active; }
		}

		// ログインボーナス
		public login_bonus_t loginBonus
		{
			get { return login_bonus; }
		}
		
		// イベント情報
		public EventBase eventBase
		{
			get{ return m_eventBase; }
			set { m_eventBase = value; }
		}
		
		// 有効キャラクターIDリスト（キャラ一覧に表示される）
		private void set_enableCharacterIdList(int[] in_list)
		{
			// Clears and refills the same list instance, so a reference returned earlier by
			// enableCharacterIdList sees the new ids. The gacha handler checks for null before
			// calling this. The home and level-cap handlers pass the response array directly.
			enable_character_id_list.Clear();
			enable_character_id_list.AddRange(in_list);
		}

		public List<int> enableCharacterIdList
		{
			get { return enable_character_id_list; }
		}

		public List<CharacterListData> characterListData
		{
			get { return character_list_data; }
		}

		/// <summary>
		/// Unlike the rename handler, which refills character_list_data in place, this swaps in a
		/// new list object. A reference taken earlier from characterListData keeps the old contents
		/// after this call.
		/// </summary>
		public void setCharacterList(List<CharacterListData> list)
		{
			character_list_data = list;
		}

		public List<BannerData> bannerDataList
		{
			get { return banner_data_list; }
		}

		public CharacterGet presentCharacterGet
		{
			get{ return present_character_get; }
		}

		public RoomItemGet presentRoomItemGet
		{
			get{ return present_room_item_get; }
		}

		public int partyFriendRequestNum
		{
			get{ return party_friend_request_num; }
		}

		public int newFriendNum
		{
			get{ return new_friend_num; }
		}

		public int partyHirobaUpdateNum
		{
			get{ return party_hiroba_update_num; }
		}

		public List<MissionData> beginnerMissionList
		{
			get{ return beginner_mission_list; }
		}

		public bool isBeginnerMissionComplete
		{
			get{ return is_beginner_mission_complete; }
		}

		public bool isFirstMissionClearAll
		{
			get{ return is_first_mission_clear_all; }
		}

		public List<int> firstMissionClearList
		{
			get { return first_mission_clear_list; }
		}

		public bool isGachaBadgeActive
		{

			get{ return is_gacha_badge_active; }

			// A local write can clear the badge, but the next home response overwrites it with
			// gacha_badge > 0.
			set { is_gacha_badge_active = value; }
		}

		// キャストランキング情報
		// キャストランキングデータがある場合は、アフターフォローダイアログを表示中
		// ホーム画面表示直後、キャストランキング締め直にキャストランキングメニューを開いている必要がある。
		public CastRankingInfo castRankingInfo
		{
			get { return cast_ranking_info; }
		}

		public bool isPointShopNewItem
		{
			get{ return is_point_shop_new_item; }
		}

		public bool isRoomNewItem
		{
			get{ return is_room_new_item; }
		}

		// 魔法石Gacha実行時のうレスポンス
		public GameGachaExecResponse lastGachaExecResponse
		{
			// Holds the whole response of the most recent gacha Set. It is null until the first
			// gacha call and is replaced on every later one.
			get{ return this._lastGachaExecResponse; }
		}
		
		public List<MedalBoxData> recoveryEventMedalBoxList
		{
			get{ return recovery_event_medal_box_list; }
		}

		public int recoveryEventMedalBoxNeepCp
		{
			// Stays 0 unless the last home response had a play id above 0 and at least one entry
			// in opened_medal_list.
			get{ return recovery_event_medal_box_need_cp; }
		}
		
		public bool isInviteCampaignActive
		{
			get { return is_invite_campaign_active; }
		}

		public HourlyReward hourlyRewar
		{
			get { return hourly_reward; }
		}

		public int sandBox_Flag
		{
			// Starts at 1 and is overwritten by the login response's sandbox value.
			get { return sandbox_flag; }
		}


		// ---プロパティ宣言終了---

		// ---ユーティリティ---

		/// <summary>
		/// 指定したURLが取れなかった場合は、デフォルトの値を返す
		/// </summary>
		/// <param name="in_name">データ名</param>
		/// <returns>URLのデータ</returns>
		public string GetCommonURL(string in_name)
		{
			// url_data is filled only by the login handler. Before login, or for a name the server
			// did not send, this returns the fixed default string given here.
			return Util.GetDictValue(url_data, in_name, "http://publisher.example/");
		}

		/// <summary>
		/// Each value is also an index into URLs, which is sized from the count of names (18 now).
		/// The values must therefore stay contiguous from 0. A new member grows the array
		/// automatically, but the URL-list handler must also write its slot.
		/// </summary>
		public enum eURL
		{
			GachaLineup = 0,
			ShopLicenseInfo = 1,
			Help = 2,
			UserAgreement = 3,// ユーザー利用規約
			Information = 4,
			Event = 5,
			Contact = 6,
			RightsExpression = 7,// 権利表示
			Credit = 8,
			HowToMakeFriend = 9,
			HowToPlayHiroba = 10,
			BannerRoot = 11,
			AppLinkPlayStore = 12,
			AppLinkIos = 13,
			AppLinkAppota = 14,
			AppLinkAptoide = 15,
			Privacy = 16, 
			TermsOfService = 17,
		}

		public string GetURL(eURL id)
		{
			// Every slot is null until the CommonGetUrlResponse handler runs. That handler writes
			// string.Empty into GachaLineup, ShopLicenseInfo, UserAgreement and RightsExpression
			// instead of a server value.
			return URLs[(int)id];
		}

		// チュートリアルフラグがONか
		public bool CheckTutorialFlag(int in_flag)
		{
			// Tests one bit of the 64-bit flag word. For example, in_flag 3 builds the mask 1L <<
			// 3 = 8, so a flag word of 0x0C (12) returns true and 0x04 returns false. in_flag
			// should be 0..63, because C# masks a long's shift count to its low six bits, so 64
			// would test bit 0 again.
			return ((user_data.tutorial_flag & (1L << in_flag)) != 0);
		}

		// チュートリアルフラグがONか
		public bool CheckTutorialFlag(GameDef.eTUTORIAL_FLAG_TYPE in_flag)
		{
			// Casts the enum to its int value and uses the bit-test overload, so each enum value
			// is a bit position.
			return CheckTutorialFlag((int)in_flag);
		}

		// チュートリアルで選んだキャラ
		public int CheckTutorialCharacter()
		{
			return user_data.tutorial_character_id;
		}

		// チュートリアル進行状況
		// 何もしてない時はキャラ選択前での「0」
		public int GetTutorialStep()
		{
			return user_data.tutorial_step;
		}

		// チュートリアルチャレンジが終わったか（2、4、8、32、64ビットが立っている事）
		public bool CheckTutorialFlagChallengeAll()
		{
			// TutorialChallengeAllFlags is 2+4+8+32+64 = 110 (0x6E), which is bits 1, 2, 3, 5 and 6. Bits 0 and 4 are ignored
			// here, and every one of the five must be set for this to return true.
			return ((user_data.tutorial_flag & Constants.TutorialChallengeAllFlags) == Constants.TutorialChallengeAllFlags);
		}

		/// <summary>
		/// Tutorial defaults used until the server sends its own. Both arrays have five entries.
		/// The login handler replaces m_selectableCharaArray, and the tutorial-start handler
		/// replaces m_useCharaArray and refills m_prizeDataDict.
		/// </summary>
		public class tutorial_data_t
		{
			public int[] m_selectableCharaArray = new int[]{1,1,1,1,1};
			public int[] m_useCharaArray = new int[]{1,16,14,3,10};
			public Dictionary<GameDef.eTUTORIAL_FLAG_TYPE, PrizeData> m_prizeDataDict
				= new Dictionary<GameDef.eTUTORIAL_FLAG_TYPE, PrizeData>();
		}

		public tutorial_data_t tutorialData
		{
			get{ return tutorial_data; }
		}

		// ログインボーナスデータ
		public class login_bonus_t
		{
			/// <summary>
			/// The home response appends to both queues and never clears them, so entries stay
			/// until something dequeues them. A second home response before that adds its bonuses
			/// behind the first response's bonuses.
			/// </summary>
			public Queue<LoginBonus> normalQueue = new Queue<LoginBonus>();
			public Queue<LoginBonus> specialQuene = new Queue<LoginBonus>();

			// 受け取るログインボーナスがあるか
			public bool isExist
			{
				// True while either queue still holds a bonus, and false only when both are empty.
				get { return (normalQueue.Count > 0 || specialQuene.Count > 0); }
			}
		}

		// ゲーム開始データ
		public class game_start_data_t
		{
			public game_start_data_t()
			{}

			/// <summary>
			/// Builds per-play data from the start response. It keeps only three known special
			/// pieces, records the event type only for the four handled kinds, converts the two
			/// review and guide counts to flags, and turns the room bonus list into a lookup by
			/// parameter type.
			/// </summary>
			public game_start_data_t(Telrorex.Network.GameGameStartResponse in_response)
			{
				this.m_stageDefFile = in_response.stage_def;
				this.m_rouletteScoreList = new List<int>(in_response.last_bonus_roulette_list);
				List<PieceParam.eSpecialKindID> spList = new List<PieceParam.eSpecialKindID>();
				// Any sp_list value other than TimePlus, MagnetBomb or Pinball is dropped. For
				// example, a list of three values where only the first and last are among those
				// kinds gives a two-element array, in the original order.
				foreach( int rawSpData in in_response.sp_list )
				{
					PieceParam.eSpecialKindID id = (PieceParam.eSpecialKindID)rawSpData;
					switch( id )
					{
						case PieceParam.eSpecialKindID.TimePlus:
						case PieceParam.eSpecialKindID.MagnetBomb:
					case PieceParam.eSpecialKindID.Pinball:
							spList.Add( id );
							break;
						default:
							break;
					}
				}
				this.m_specialPieceArray = spList.ToArray();

				GameDef.eEVENT_TYPE eventType = (GameDef.eEVENT_TYPE)in_response.event_type;
				// NONE is the fallback, so event types not listed below (including NONE itself)
				// leave no event data. The game-clear handler then takes no event update.
				this.m_playingEventType = GameDef.eEVENT_TYPE.NONE;
				switch (eventType)
				{
					case GameDef.eEVENT_TYPE.COLLECTION:
					case GameDef.eEVENT_TYPE.PRIZE_DROP:
						// コレクションイベント or 対象キャラドロップイベント
						this.m_playingEventType = eventType;
						// Collection and prize-drop plays share this branch, so both store the
						// drop rate. Later, the game-clear handler updates m_eventBase only for
						// COLLECTION.
						this.m_collectionEventDropRate = in_response.collection_event_drop_rate;
						break;
					case GameDef.eEVENT_TYPE.PRE_RELEASE:
						// プレリリースイベント
						this.m_playingEventType = eventType;
						this.m_currentPrereleaseEventRound = (GameDef.ePRE_RELEASE_EVENT_ROUND)in_response.pre_release_event_status.round;
						break;
					case GameDef.eEVENT_TYPE.TRAVEL:
						// トリップイベントステージ情報
						this.m_playingEventType = eventType;
						this.m_travelEventStageData = in_response.travel_stage_data;
						break;
				}
				// Stored even when null. specialBgAnimId handles the null case by returning 0.
				this.m_specialStageEffects = in_response.sp_stage_effects;

				// Any positive count becomes true. For example, curtain_call_for_review 3 gives
				// true, and 0 or a negative value gives false.
				this.m_isCurtainCallByRestTime = (in_response.curtain_call_for_review > 0);
				this.m_isSwipeSignEnabled = (in_response.is_enable_swipe_guide > 0);

				// パズルにおけるルーム効果をセットアップ
				m_roomImpactDict.Clear();
				// A null list leaves the dictionary empty, so GetRoomImpactParam returns 0 for
				// every type.
				if (in_response.room_item_bonus_list != null )
				{
					List<RoomDef.eItemParamType> item_param_type_value_list = new List<RoomDef.eItemParamType>();
					// Collects the values defined in RoomDef.eItemParamType, so that server type
					// numbers with no enum member are skipped instead of being cast to an
					// undefined value.
					foreach ( RoomDef.eItemParamType param_type in Enum.GetValues(typeof(RoomDef.eItemParamType)) )
					{
						item_param_type_value_list.Add(param_type);
					}

					Array.ForEach(in_response.room_item_bonus_list,
					              param => {
							if (item_param_type_value_list.Exists(value => ( (int)value ) == param.type ) )
							{
								RoomDef.eItemParamType room_param_type = (RoomDef.eItemParamType)param.type;
								// If the server sends the same type twice, the first entry's param
								// is kept and later ones are ignored, which avoids the exception
								// Dictionary.Add throws on a duplicate key.
								if (!m_roomImpactDict.ContainsKey(room_param_type))
								{
									m_roomImpactDict.Add(room_param_type, param.param);
								}
							}
						}
					);
				}
			}

			/** ステージのアセット **/
			public string stageDefFile
			{
				get
				{
					return this.m_stageDefFile;
				}
			}
			private string m_stageDefFile;

			public List<int> rouletteScoreList
			{
				get
				{
					return this.m_rouletteScoreList;
				}
				set
				{
					this.m_rouletteScoreList = value;
				}
			}
			
			/// <summary>
			/// Starts empty. The start-response constructor replaces it with a copy of
			/// last_bonus_roulette_list, and the setter lets other code replace it.
			/// </summary>
			private List<int> m_rouletteScoreList = new List<int>();

			/** 特殊ピース配列 **/
			public PieceParam.eSpecialKindID[] specialPieceArray
			{
				get
				{
					return this.m_specialPieceArray;
				}
			}
			/// <summary>
			/// The parameterless constructor leaves this empty array in place, so callers can loop
			/// over specialPieceArray without a null check.
			/// </summary>
			private PieceParam.eSpecialKindID[] m_specialPieceArray = new PieceParam.eSpecialKindID[0];

			/** イベントの種別 **/
			public GameDef.eEVENT_TYPE playingEventType
			{
				get { return m_playingEventType; }
			}
			private GameDef.eEVENT_TYPE m_playingEventType;

			/** コレクションイベントのキャラクター排出割合 **/
			public CollectionEventDropRate collectionEventDropRate
			{
				get { return m_collectionEventDropRate; }
			}
			private CollectionEventDropRate m_collectionEventDropRate;

			// プレリリースイベント 開催ラウンド
			public GameDef.ePRE_RELEASE_EVENT_ROUND currentPrereleaseEventRound
			{
				get{ return m_currentPrereleaseEventRound; }
			}
			private GameDef.ePRE_RELEASE_EVENT_ROUND m_currentPrereleaseEventRound;

			// トリップイベントステージ情報
			public TravelEventStageData travelEventStageData
			{
				get { return m_travelEventStageData; }
			}
			private TravelEventStageData m_travelEventStageData;

			// 特別演出
			private SpecialStageEffects m_specialStageEffects;

			// 特別演出： 背景アニメ
			public int specialBgAnimId
			{
				get
				{
					// Returns 0 when the start response had no special stage effects. Otherwise it
					// returns the effects' bg_id.
					return (m_specialStageEffects != null) ?  m_specialStageEffects.bg_id : 0;
				}
			}

			// 特別演出： BGM
			public string specialBgAnimBgmNormal
			{
				get
				{
					return m_specialStageEffects.bgm;
				}
			}

			public string specialBgAnimBgmFever
			{
				get
				{
					return m_specialStageEffects.bgm_fever;
				}
			}

			public bool isCurtainCallByRestTime
			{
				get { return m_isCurtainCallByRestTime; }
			}
			private bool m_isCurtainCallByRestTime;

			public bool isSwipeSignEnabled
			{
				get { return m_isSwipeSignEnabled; }
			}
			private bool m_isSwipeSignEnabled;

			// ルーム効果
			private Dictionary<RoomDef.eItemParamType, int> m_roomImpactDict = new Dictionary<RoomDef.eItemParamType, int>();

			public int GetRoomImpactParam(RoomDef.eItemParamType in_itemParamType)
			{
				// Returns the bonus the start response stored for this parameter type, or 0 when
				// none was stored.
				return Util.GetDictValue(m_roomImpactDict, in_itemParamType, 0);
			}

		}

		public game_start_data_t gameStartData
		{
			get { return game_start_data; }
		}

		// ランキングデータ
		public class ranking_data_t
		{
			/// <summary>
			/// One row of a ranking list, built by SetRankingData from the parallel arrays of a
			/// RankingTable. time_till_present is also rewritten locally by the present-receive
			/// handler.
			/// </summary>
			public int	user_id;					// プレイヤーのユーザーid
			public long	score;						// スコア
			public int	ranking;					// 今のランキング？
			public string name;						// ユーザー名
			public int 	use_character_id;	    	// 使用キャラクターid
			public int	time_till_present;			// プレゼント委譲までの残り時間
			public int ranking_tbl_set_award_id;	// 報酬ID

			public string GetName(UnityEngine.Font in_font)
			{
				// Replaces characters that the given font cannot draw with '?', so the stored name
				// itself is not changed.
				return FontUtil.ReplaceUndrawable(in_font, name, '?');
			}
		}

		// ---パラメータ初期化---

		/// <summary>
		/// ランキングデータをセットする
		/// </summary>
		/// <param name="ref_ranking_data">セット対象のランキングデータリスト</param>
		/// <param name="in_ranking_tbl">ランキングテーブルデータ</param>
		public static void SetRankingData(ref List<ranking_data_t> ref_ranking_data, RankingTable in_ranking_tbl)
		{
			// 順位データにセット
			var data_num = in_ranking_tbl.ranking_tbl_user_id.Length;

			// The row count comes from ranking_tbl_user_id.Length, and every other ranking_tbl_
			// array is read at the same index, so they must be at least that long. Rows are
			// appended, so callers clear the list first, as the home and badge handlers do.
			for (int i = 0; i < data_num; i++)
			{
				// セットする順位データ
				ranking_data_t ranking_data = new ranking_data_t();
				ranking_data.user_id = in_ranking_tbl.ranking_tbl_user_id[i];
				ranking_data.score = in_ranking_tbl.ranking_tbl_score[i];
				ranking_data.ranking = in_ranking_tbl.ranking_tbl_ranking[i];
				ranking_data.name = in_ranking_tbl.ranking_tbl_name[i];
				ranking_data.use_character_id = in_ranking_tbl.ranking_tbl_use_character_id[i];
				ranking_data.time_till_present = in_ranking_tbl.ranking_tbl_time_till_present[i];
				ranking_data.ranking_tbl_set_award_id = in_ranking_tbl.ranking_tbl_set_award_id[i];
				ref_ranking_data.Add(ranking_data);
			}
		}
		
		// ---コマンドを叩いた時の処理---
		
		/// <summary>
		/// グラタブ・マイページ（No.1）
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameHomeResponse in_response)
		{
			// Replaces user and stamina data before anything else, so that the refresh call at the
			// end reads values from this response.
			user_data = in_response.user_data;
			stamina_data = in_response.stamina;
			// ランキングデータをクリアしてからセット
			weekly_score_data.Clear();
			SetRankingData(ref weekly_score_data, in_response.weekly_ranking);
			// The weekly high score comes from the same ranking table that filled the weekly list.
			weekly_highscore = in_response.weekly_ranking.high_score;

			rival_score_data.Clear();
			SetRankingData(ref rival_score_data, in_response.rival_ranking);

			
			// フレンドランキングイベント情報
			friend_ranking_event = in_response.friend_ranking_event;

			// 毎週ランキングリセット
			weekly_rank_reset_data = in_response.weekly_ranking_reset;

			// Refills own_character_data_list in place. The game-clear handler later updates
			// levels in these same objects by character_id.
			set_own_character_data_list(in_response.characters);

			pickup_order_data = in_response.pick_up_order;

			skill_up_ticket = in_response.skill_up_ticket_num;
			present_num = in_response.present_num;
			order_num = in_response.poster_mission_new_num;
			invitation_num = in_response.invitation_num;

			// Each sale and end flag is true only for the exact value 1.
			is_coin_sale = (in_response.sale_flg_coin == 1) ? true : false;
			is_cp_sale = (in_response.sale_flg_cp == 1) ? true : false;
			is_heart_sale = (in_response.sale_flg_heart == 1) ? true : false;

			is_party_hiroba_end = (in_response.is_party_hiroba_end == 1) ? true : false;

			is_daily_mission_bonus = (in_response.sale_flg_daily_mission == 1) ? true : false;

			// home information
			home_information = in_response.home_information;

			// ログインボーナス
			Array.ForEach(in_response.login_bonus_list, lb => {
				// Appends without clearing. See login_bonus_t for how entries build up.
				login_bonus.normalQueue.Enqueue(lb);
			});

			Array.ForEach(in_response.login_bonus_sp_list, lb => {
				login_bonus.specialQuene.Enqueue(lb);
			});

			// それ以外のデータ
			m_eventBase = in_response.event_base;

			// Passes the array without a null check, unlike the gacha handler.
			set_enableCharacterIdList( in_response.enable_character_id_list );
			
			banner_data_list.Clear();
			banner_data_list.AddRange( in_response.banner_list );

			party_friend_request_num = in_response.party_friend_request_num;
			new_friend_num = in_response.new_friend_num;
			party_hiroba_update_num = in_response.party_hiroba_update_num;
			
			//ビギナーミッションリスト
			beginner_mission_list.Clear();
			beginner_mission_list.AddRange(in_response.beginner_mission_list);

			is_beginner_mission_complete = (in_response.is_beginner_mission_comp == 1);

			is_first_mission_clear_all = (in_response.is_first_mission_clear_all == 1);

			// ファミリエピソードミッションクリアフラグリスト
			first_mission_clear_list.Clear();
			first_mission_clear_list.AddRange(in_response.first_mission_clear_flg_list);

			// ガチャバッジ
			is_gacha_badge_active = in_response.gacha_badge > 0;

			// キャストランキング情報
			cast_ranking_info = in_response.cast_ranking;

			// ポイントショップバッジ
			is_point_shop_new_item = in_response.point_shop_new_item_flg > 0;
			
			// ルームのNEWバッジ
			is_room_new_item = in_response.is_new_room_item == 1;
			
			// メダル箱
			recovery_event_medal_box_list.Clear();
			// Resets the medal state first, so a response with no pending play id leaves an empty
			// box list and a needed CP of 0.
			recovery_event_medal_box_need_cp = 0;
			// リカバリーイベントの未開催PlayIDがあるならば、取得したメダルリストからメダルデータをセット
			if (in_response.not_open_play_id > 0)
			{
				int[] medal_list = in_response.opened_medal_list;
				// Box ids are 1-based positions in opened_medal_list, and a positive medal count
				// marks the box as open. For example, {0, 5, 0} gives boxes 1 to 3, where only box
				// 2 is open and holds 5 medals. need_cp_open_box is stored inside the loop, so it
				// is kept only when at least one box exists.
				for (int medalLoopCnt = 0; medalLoopCnt < medal_list.Length; medalLoopCnt++)
				{
					MedalBoxData medal_box_data = new MedalBoxData()
					{
						play_id = in_response.not_open_play_id,
						box_id = medalLoopCnt + 1,
						base_medal_num = medal_list[medalLoopCnt],
						medal_num = medal_list[medalLoopCnt],
						open_flg = (medal_list[medalLoopCnt] > 0)? 1 : 0,
						open_now_flg = 0,
					};
					recovery_event_medal_box_list.Add(medal_box_data);
					// リカバリーイベント開放に必要なCP量は取れる限り保存しておく
					recovery_event_medal_box_need_cp = in_response.need_cp_open_box;
				}
			}

			is_invite_campaign_active = in_response.is_invite_campaign_active == 1 ? true : false;

			hourly_reward = in_response.hourly_reward;

			// Called after every field above is stored.
			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// チーム編成
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(Telrorex.Network.GameSetUseCharacterResponse in_response)
		{
			user_data = in_response.user_data;
			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// プレイ開始
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameGameStartResponse in_response)
		{
			// Records the play id from the start response in PuzzleStatics.
			PuzzleStatics.puzzlePlayId = in_response.puzzle_play_id;
			user_data = in_response.user_data;
			stamina_data = in_response.stamina;
			// ゲーム拡張情報
			game_extension = in_response.game_extension;

			// Each start builds a fresh game_start_data_t, so the data from the previous play is
			// dropped. The game-clear handler reads its playingEventType.
			game_start_data = new game_start_data_t(in_response);
			
			// Only the stamina display is refreshed here, not the full ReflectParameters.
			HomeStatus.ReflectStamina();

			// キャラごとのピーススコアを初期化する
			PuzzleStatics.InitPieceScore( in_response.chara_score_data );
		}

		/// <summary>
		/// プレイ終了
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameGameClearResponse in_response)
		{
			user_data = in_response.user_data;
			stamina_data = in_response.stamina;

			present_num = in_response.present_num;

			HomeStatics.Instance.isGachaGuideDialogShow = (in_response.gacha_push_flg > 0);
			// The banner data is stored only when gacha_push_flg is positive. Otherwise it is set
			// to null, so the banner and the dialog flag always agree.
			HomeStatics.Instance.gachaGUideBannerData = (in_response.gacha_push_flg > 0) ? in_response.gacha_banner_data : null;
			
			// 全キャラクターのレベルを、セットする。
			foreach (CharacterLevel characterLevel in in_response.character_level_list)
			{
				// キャラクターID
				int chara_id = characterLevel.character_id;
				
				// ローカルのキャラデータリストにマッチするキャラがあれば
				CharacterData matched_chara_data = own_character_data_list.Find(d => d.character_id == chara_id);
				// Only characters already in own_character_data_list are updated, and ids missing
				// from that list are skipped. The list entries are changed in place, so no refill
				// is needed.
				if (matched_chara_data != null)
				{
					// キャラレベルをセットする
					matched_chara_data.lv = characterLevel.after_level;
					matched_chara_data.max_level = characterLevel.max_level;
					matched_chara_data.exp = characterLevel.after_exp;
					matched_chara_data.need_exp = characterLevel.after_need_exp;
					matched_chara_data.score = characterLevel.after_score;
					matched_chara_data.level_cap = characterLevel.level_cap;
				}
			}
			
			EventBase eventBase = null;
			// Uses the event type saved by the most recent GameGameStartResponse, so a clear must
			// come after its start. COLLECTION and PRE_RELEASE read their event base from the
			// matching response part, and the other types leave eventBase null.
			switch (this.game_start_data.playingEventType)
			{
				case GameDef.eEVENT_TYPE.COLLECTION:		// コレクション
					eventBase = in_response.collection_event_drop.event_base;
					break;
				case GameDef.eEVENT_TYPE.PRE_RELEASE:	// プレリリース
					eventBase = in_response.pre_release_event_result.event_base;
					break;
				case GameDef.eEVENT_TYPE.TRAVEL:	// トリップイベント
				case GameDef.eEVENT_TYPE.PRIZE_DROP:	// 対象キャラドロップ
					/* イベント情報更新レスポンスなし */
					break;
			}
			
			// A null result keeps the current m_eventBase instead of clearing it.
			if( eventBase != null )
			{
				m_eventBase = eventBase;
			}

			is_first_mission_clear_all = (in_response.is_first_mission_clear_all == 1);

			// ファミリエピソードミッションクリアフラグリスト
			first_mission_clear_list.Clear();
			first_mission_clear_list.AddRange(in_response.first_mission_clear_flg_list);

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// 管理者メニューCP設定
		/// </summary>
		/// <param name="cp">CP</param>
		/// <param name="cpBuy">購入CP</param>
		/// <param name="cpFree">無料CP</param>
		public void SetCp(int cp, int cpBuy, int cpFree)
		{
			// Writes the three CP values into the current user_data instead of replacing it, so
			// the other user fields stay as they were.
			user_data.cp = cp;
			user_data.cp_buy = cpBuy;
			user_data.cp_free = cpFree;
			
			HomeStatus.ReflectParameters();
		}
		
		/// <summary>
		/// 管理者メニューCP設定（ヤギレス）
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(DbgDbgCpShopExecResponse in_response)
		{
			// Writes into the current user_data like SetCp. Stamina is replaced only when the
			// response carries it.
			user_data.cp = in_response.cp;
			user_data.cp_buy = in_response.cp_buy;
			user_data.cp_free = in_response.cp_free;
			
			// stamina_dataがnullの場合もあり
			if (in_response.stamina_data != null)
			{
				this.stamina_data = in_response.stamina_data;
			}
			
			HomeStatus.ReflectParameters();
		}
		
		/// <summary>
		/// ショップ購入
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameShopBuyResponse in_response)
		{
			user_data = in_response.user_data;
			stamina_data = in_response.stamina;
			
			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// 魔法石GACHA実行
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameGachaExecResponse in_response)
		{
			// Every field below except present_num and is_new_room_item is applied only when
			// non-null, so a partial response keeps the current values.
			_lastGachaExecResponse = in_response;

			// キャラクターデータがあるならセットする
			if (in_response.characters != null)
			{
				set_own_character_data_list(in_response.characters);
			}

			// 有効キャラクターIDリスト
			if( in_response.enable_character_id_list != null )
			{
				set_enableCharacterIdList( in_response.enable_character_id_list );
			}
			
			if (in_response.user_data != null)
			{
				this.user_data = in_response.user_data;
			}
			
			if (in_response.stamina_data != null)
			{
				this.stamina_data = in_response.stamina_data;
			}
			
			present_num = in_response.present_num;

			is_room_new_item = in_response.is_new_room_item == 1;

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// プレゼント受け取り
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GamePresentRecvResponse in_response)
		{
			user_data = in_response.user_data;
			
			stamina_data = in_response.stamina;
			
			present_num = in_response.present_num;
			
			present_character_get = in_response.character_get;
			present_room_item_get = in_response.room_item_get;
			skill_up_ticket = in_response.skill_up_ticket_num;
			
			// For each user who was just sent a heart, the ranking rows are found by user_id with
			// FindIndex, which returns -1 when the user is not in the list.
			foreach (int user_id in in_response.send_heart_user_id_list)
			{
				// ランキングデータのtime_till_presentをセットする
				int target_index = 0;
				target_index = weekly_score_data.FindIndex(d => d.user_id == user_id);
				if (target_index >= 0)
				{
					// Each user who was just sent a heart has the timer set to the fixed value
					// FRIEND_PRESENT_REC_TIME in both ranking lists. Ids that are in neither list are skipped.
					weekly_score_data[target_index].time_till_present = GameDef.FRIEND_PRESENT_REC_TIME;
				}
				
				target_index = rival_score_data.FindIndex(d => d.user_id == user_id);
				if (target_index >= 0)
				{
					rival_score_data[target_index].time_till_present = GameDef.FRIEND_PRESENT_REC_TIME;
				}
			}
			
			is_room_new_item = in_response.is_new_room_item == 1;

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// プレゼント一覧
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GamePresentListResponse in_response)
		{
			// The present count is set from the number of entries in the returned list, not from a
			// count field.
			present_num = in_response.present_list.Length;
			
			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// 本日のミッションシーケンス開始
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GamePosterOpenResponse in_response)
		{
			// Only the poster mission count changes here, so only the badges are refreshed.
			order_num = in_response.poster_mission_new_num;

			TelrorexHome.SetBadge();
		}

		/// <summary>
		/// ハート・友達ボード情報更新
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameUpdatePartyFriendResponse in_response)
		{
			// Stores the raw millisecond value. reloadTimeFriend converts it to seconds when read.
			reload_time_friend = in_response.reload_time_friend;
			is_update_friend = in_response.is_update_friend == 1;

			TelrorexHome.SetBadge();
		}

		/// <summary>
		/// Google ショップ購入
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(IapCompleteIapPurchaseGoogleResponse in_response)
		{
			// Cp を更新
			if (user_data != null) {
				// The CP values are written only when user_data is non-null. The stamina data is
				// replaced only when the response carries it. The Apple handler below follows the
				// same steps.
				user_data.cp = in_response.cp;
				user_data.cp_buy = in_response.cp_buy;
				user_data.cp_free = in_response.cp_free;
			}
			
			// 無料回復数を更新
			// stamina_dataがnullの場合もあり
			if (in_response.stamina_data != null) {
				this.stamina_data = in_response.stamina_data;
			}

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// Apple ショップ購入
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(IapCompleteIapPurchaseAppleResponse in_response)
		{
			// Cp を更新
			if (user_data != null) {
				user_data.cp = in_response.cp;
				user_data.cp_buy = in_response.cp_buy;
				user_data.cp_free = in_response.cp_free;
			}
			
			// 無料回復数を更新
			// stamina_dataがnullの場合もあり
			if (in_response.stamina_data != null) {
				this.stamina_data = in_response.stamina_data;
			}

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// チュートリアル: トライアルートを完了する
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set( GameTutorialResponse in_response )
		{
			user_data = in_response.user_data;
			present_num = in_response.present_num;

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// 引き継ぎ可否チェック
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(CommonCheckEnableTransferResponse in_response)
		{
			// A null response turns the button off. Otherwise any non-zero is_enable turns it on.
			// The field starts as true before this runs.
			is_takeover_button_active = in_response != null ? (in_response.is_enable != 0) : false;
		}

		/// <summary>
		/// URL付きリスト
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(CommonGetUrlResponse in_response)
		{
			// Fills every URLs slot by its eURL index. Four slots are set to string.Empty instead
			// of a server value, and the rest come from url_list.
			URLs[(int)eURL.GachaLineup] = string.Empty;
			URLs[(int)eURL.ShopLicenseInfo] = string.Empty;
			URLs[(int)eURL.Help] = in_response.url_list.help;
			URLs[(int)eURL.UserAgreement] = string.Empty;
			URLs[(int)eURL.Information] = in_response.url_list.notice;
			URLs[(int)eURL.Event] = in_response.url_list.event_info;
			URLs[(int)eURL.Contact] = in_response.url_list.contact;
			URLs[(int)eURL.RightsExpression] = string.Empty;
			URLs[(int)eURL.Credit] = in_response.url_list.credit;
			URLs[(int)eURL.HowToMakeFriend] = in_response.url_list.help_friend;
			URLs[(int)eURL.HowToPlayHiroba] = in_response.url_list.help_hiroba;
			URLs[(int)eURL.BannerRoot] = in_response.url_list.banner_url;
			URLs[(int)eURL.AppLinkPlayStore] = in_response.url_list.applink_playstore;
			URLs[(int)eURL.AppLinkIos] = in_response.url_list.applink_ios;
			URLs[(int)eURL.AppLinkAppota] = in_response.url_list.applink_appota;
			URLs[(int)eURL.AppLinkAptoide] = in_response.url_list.applink_aptoide;
			URLs[(int)eURL.Privacy] = in_response.url_list.privacy;
			URLs[(int)eURL.TermsOfService] = in_response.url_list.terms_of_service;

			// Also saves the environment value from this response into SaveContext.game_env.
			SaveContext.game_env = in_response.env;
		}

		/// <summary>
		/// 名前を変更する
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameUserRenameResponse in_response)
		{
			user_data = in_response.user_data;
			// myteam情報を更新
			character_list_data.Clear();
			// Refills character_list_data in place, unlike setCharacterList, which swaps the list.
			character_list_data.AddRange(in_response.character_list);

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// コレクションイベント情報
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameCollectionEventInfoResponse in_response)
		{
			// Only a non-null event base replaces m_eventBase.
			EventBase eventBase = in_response.collection_event_info.event_base;
			if( eventBase != null )
			{
				this.m_eventBase = eventBase;
			}
		}

		/// <summary>
		/// キャラクター一覧画面でキャラクタを選ぶ
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameSeenCharacterResponse in_response)
		{
			// キャラデータを更新する
			set_own_character_data_list( in_response.characters );
			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// レベル上限解放コマンド実行
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameUnlockCharaLevelCapResponse in_response)
		{
			// ユーザーデータ
			user_data = in_response.user_data;
			// 所持キャラクター情報
			set_own_character_data_list( in_response.characters );
			// 有効キャラクターIDリスト
			set_enableCharacterIdList( in_response.enable_character_id_list );
			
			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// ホームバッジ情報
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameHomeBadgeResponse in_response)
		{
			user_data = in_response.user_data;
			present_num = in_response.present_num;

			// ランキング情報をセット
			weekly_score_data.Clear();
			// Both ranking lists are cleared and rebuilt from this response, as in the home
			// handler. The weekly high score is left unchanged.
			SetRankingData(ref weekly_score_data, in_response.weekly_ranking);

			// VS情報をセット
			rival_score_data.Clear();
			SetRankingData(ref rival_score_data, in_response.rival_ranking);

			is_party_hiroba_end = (in_response.is_party_hiroba_end == 1) ? true : false;

			invitation_num = in_response.invitation_num;
			party_friend_request_num = in_response.party_friend_request_num;
			party_hiroba_update_num = in_response.party_hiroba_update_num;
			new_friend_num = in_response.new_friend_num;

			HomeStatus.ReflectParameters();
		}

		/// <summary>
		/// ログイン
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameLoginResponse in_response)
		{
			// Rebuilds the name-to-URL map that GetCommonURL reads. Dictionary.Add throws if the
			// response repeats a name.
			url_data.Clear();

			foreach (var data in in_response.url_list)
			{
				url_data.Add(data.name, data.url);
			}

			// Writes into the current user_data, so the login handler expects a UserData object to
			// already be present, such as the one the field starts with.
			this.user_data.tutorial_chara_id = in_response.use_tutorial_chara_id;
			// Replaces the five-entry default array with the server's array, which may have a
			// different length.
			this.tutorial_data.m_selectableCharaArray = in_response.tutorial_chara_list;
			this.sandbox_flag = in_response.sandbox;
		}

		/// <summary>
		/// チュートリアル: キャラクター選択
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameSelectTutorialCharacterResponse in_response)
		{
			this.user_data = in_response.user_data;
		}

		/// <summary>
		/// チュートリアル: ダンジョンステージ開始
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameTutorialStartResponse in_response)
		{
			this.user_data = in_response.user_data;
			this.tutorial_data.m_useCharaArray = in_response.piece_chara_list;
			
			this.tutorial_data.m_prizeDataDict.Clear();
			// Pairs the two lists by index and stops at the shorter one. For example, 3 tutorial
			// ids and 2 prize entries add 2 dictionary entries. The dictionary is cleared first,
			// but a repeated tutorial id within one response makes Add throw.
			for (int loop = 0;loop < in_response.prize_tutorial_id_list.Length;++loop)
			{
				if(loop >= in_response.prize_data_list.Length)
				{
					break;
				}
				GameDef.eTUTORIAL_FLAG_TYPE tutorialType= (GameDef.eTUTORIAL_FLAG_TYPE)in_response.prize_tutorial_id_list[loop];
				this.tutorial_data.m_prizeDataDict.Add(tutorialType, in_response.prize_data_list[loop]);
			}
		}	

		/// <summary>
		/// フレンド申請済み一覧
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameFriendMenuTopResponse in_response)
		{
			// Updates only the two friend counts and then the badges.
			party_friend_request_num = in_response.party_friend_request_num;
			new_friend_num = in_response.new_friend_num;

			TelrorexHome.SetBadge();
		}

		/// <summary>
		/// フレンド申請者一覧？
		/// </summary>
		/// <param name="in_response">コマンド結果</param>
		public void Set(GameFriendWaitApprovalListResponse in_response)
		{
			// The pending request count comes from the number of entries in the returned user
			// list.
			party_friend_request_num = in_response.user_list.Length;
			
			TelrorexHome.SetBadge();
		}

		public void Set(GameSkillUpCharacterResponse in_response)
		{
			// Only the ticket count changes, and no home refresh or badge call follows.
			skill_up_ticket = in_response.skill_up_ticket_num;
		}

		public void Set(GameOpenMedalBoxResponse in_response)
		{
			user_data = in_response.user_data;

			HomeStatus.ReflectParameters();
		}

		// ポイントショップアイテム購入
		// ゲームデータのプレゼント数しか変更しないので、そのままセットする」
		public void Set( GamePointShopItemBuyResponse in_response )
		{
			// The present count is the only value taken from this response.
			present_num = in_response.present_num;

			TelrorexHome.SetBadge();
		}

		// ゴールドGacha回数リセット
		public void Set( GameGoldGachaResetResponse in_response )
		{
			// user_data is replaced only when the response carries it, but the home refresh runs
			// either way.
			if (in_response.user_data != null)
			{
				user_data = in_response.user_data;
			}

			HomeStatus.ReflectParameters();
		}

		// ---ユーティリティ---

		/// <summary>
		/// フレンド申請承認or却下処理
		/// </summary>
		public void AcceptOrDenyFriendRequest()
		{
			// フレンド申請残数をデクリメント
			party_friend_request_num--;
			
			// ホーム画面のバッヂ状況を確認
			TelrorexHome.SetBadge();
		}

		/// <summary>
		/// 新規フレンド数を0に更新
		/// </summary>
		public void UpdateNewFriendNum()
		{
			// 新規フレンド数を0に更新
			new_friend_num = 0;
			
			// ホーム画面のバッヂ状況を確認
			TelrorexHome.SetBadge();
		}


		// ---プライベート---

		// 所持キャラクター情報リストをセット
		private void set_own_character_data_list(CharacterData[] in_characterDataArray)
		{
			// Clears and refills the same list instance, so earlier references returned by
			// ownCharacterDataList see the new contents.
			own_character_data_list.Clear();
			own_character_data_list.AddRange(in_characterDataArray);
		}

		public void InitializeAwardBaseList()
		{
			// Loads the award master data stored under the name "award" and refills
			// award_base_list in place. This must run before GetAwardBase is used.
			var award_base_response = MasterDataManagerFenvebex.GetWebResponse<DataAwardBaseResponse>("award");
			award_base_list.Clear();
			award_base_list.AddRange(award_base_response.award_base_list);
		}

		public bool isFirstMissionClear(Constants.eFirstMission in_firstMission)
		{
			// Uses the enum value as an index into the flag list from the last home or clear
			// response. A value above 0 means cleared. The index must be smaller than the list
			// length.
			return ( first_mission_clear_list[(int)in_firstMission] > 0 );
		}

		/* 判定結果を返すメソッド */
		public bool isCastRankReset
		{
			get
			{
				// True when the stored cast ranking info has a fixed ranking list. A home response
				// without one makes this false.
				return ( cast_ranking_info.fix_ranking_list != null );
			}
		}

		public bool isWeeklyRankReset
		{
			get
			{
				// Only reset == 1 counts as a weekly reset.
				return ( weekly_rank_reset_data.reset == 1 );
			}
		}

		public bool isWeeklyRankHighScore
		{
			get
			{
				// Any bonus high score above 0 counts.
				return ( weekly_rank_reset_data.bonus_high_score > 0 );
			}
		}

		public bool needRankingResetSequence
		{
			// True when any of the three checks above is true, so one reset condition is enough.
			get { return ( isCastRankReset || isWeeklyRankReset || isWeeklyRankHighScore ); }
		}

		// プレイヤー情報
		private UserData user_data = new UserData();
		// スタミナ情報
		private StaminaData stamina_data = new StaminaData();
		// 毎週ランキング情報（週間TOP３０）
		private List<ranking_data_t> weekly_score_data = new List<ranking_data_t>();	// タイムトライアルランキング（週間TOP30）
		// ライバルランキング情報
		private List<ranking_data_t> rival_score_data = new List<ranking_data_t>();
		// フレンドランキングイベント情報
		private FriendRankingEventData friend_ranking_event = new FriendRankingEventData();
		// 毎週ランキング情報の報酬情報
		private WeeklyRankingReset weekly_rank_reset_data = new WeeklyRankingReset();
		// 選択可能なキャラクターIDリスト
		private List<int> enable_character_id_list = new List<int>();
		// 選択可能なキャラクター情報
		private List<CharacterListData> character_list_data = new List<CharacterListData>();
		// 所持するキャラクター情報のリスト
		private List<CharacterData> own_character_data_list = new List<CharacterData>();
		// デイリーミッション情報
		private PickupOrderData pickup_order_data = new PickupOrderData();
		// weekly_highscore
		private long weekly_highscore;

		// 最後のガチャ実行レスポンス
		private GameGachaExecResponse _lastGachaExecResponse;

		// スキルアップチケット
		private int skill_up_ticket;
		// オーダー数
		private int order_num;
		// ハート・友達ボード情報更新
		private int reload_time_friend;
		// プレゼント数
		private int present_num;
		// コイン割引フラグ
		private bool is_coin_sale;
		// ガチャクリスタル割引フラグ
		private bool is_cp_sale;
		// ハート割引フラグ
		private bool is_heart_sale;
		// 広場終了フラグ
		private bool is_party_hiroba_end;
		// デイリーミッションのボーナスもちかどうか
		private bool is_daily_mission_bonus;
		// 友達ボード更新
		private bool is_update_friend;
		// 招待数
		private int invitation_num;
		// ゲーム拡張情報
		private GameExtension game_extension = new GameExtension();
		// ホーム情報
		private Network.HomeInformation home_information = new Network.HomeInformation();
		// ログインボーナス
		private login_bonus_t login_bonus = new login_bonus_t();
		// イベント情報（コレクション、プレリリース）
		private EventBase m_eventBase = new EventBase();
		// バナーデータリスト
		private List<BannerData> banner_data_list = new List<BannerData>();
		// プレゼントで受け取ったキャラクター
		private CharacterGet present_character_get = new CharacterGet();
		// プレゼントで受け取ったルームアイテム
		private RoomItemGet present_room_item_get = new RoomItemGet();
		// 報酬リスト
		private List<AwardBase> award_base_list = new List<AwardBase>();
		/// <summary>
		/// Changed by the home, badge and friend responses, and decremented by
		/// AcceptOrDenyFriendRequest.
		/// </summary>
		private int party_friend_request_num;// フレ申請数
		private int new_friend_num;// 新規フレンド数
		private int party_hiroba_update_num;// 更新数
		// ビギナーミッションリスト
		private List<MissionData> beginner_mission_list = new List<MissionData>();
		// ビギナーミッション完了フラグ
		private bool is_beginner_mission_complete;
		// ファーストミッションクリア
		// ファーストミッション達成フラグ
		private bool is_first_mission_clear_all;
		// ファーストミッション結果フラグ
		private List<int> first_mission_clear_list = new List<int>();
		// ガチャバッジ
		private bool is_gacha_badge_active;
		// キャストランキング情報
		private CastRankingInfo cast_ranking_info = new CastRankingInfo();
		// ポイントショップ
		private bool is_point_shop_new_item;
		// ホームにルームバッジ
		private bool is_room_new_item;
		// リカバリーイベント
		private List<MedalBoxData> recovery_event_medal_box_list = new List<MedalBoxData>();
		// リカバリーイベント：CPboxの状態　開放に必要なCP量を保存する用
		private int recovery_event_medal_box_need_cp;
		// 招待キャンペーン
		private bool is_invite_campaign_active;
		// 時間毎ボーナス
		private HourlyReward hourly_reward = new HourlyReward();
		// 引き継ぎボタン有効フラグ
		private bool is_takeover_button_active = true;
		// URLリスト
		private string[] URLs = new string[Enum.GetNames(typeof(eURL)).Length];
		// URL情報
		private Dictionary<string, string> url_data = new Dictionary<string, string>();
		/// <summary>
		/// Starts at 1 until the login response sets it.
		/// </summary>
		private int sandbox_flag = 1;

		private tutorial_data_t		tutorial_data = new tutorial_data_t();
		/// <summary>
		/// Both start as default instances, so tutorialData and gameStartData are never null. Until
		/// a start response arrives, gameStartData has an empty roulette list and an empty special
		/// piece array.
		/// </summary>
		private game_start_data_t	game_start_data = new game_start_data_t();

		// goPay サンドボックス
		private int goPay_sandbox;
	}
}
