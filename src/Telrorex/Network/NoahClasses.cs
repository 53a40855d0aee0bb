using UnityEngine;
using Telrorex.Network;

namespace Telrorex.Network {
	/// <summary>
	/// ゲーム定義
	/// </summary>
    public class GameDef
    {
        //==== Noah用定義(一時的) ============================================
        public const string NOAH_CLIENT_ID = "YOUR_NOAH_CLIENT_ID";
        public const string NOAH_CLIENT_SECRET = "YOUR_NOAH_CLIENT_SECRET";
        public const string NOAH_GAME_ID = "YOUR_NOAH_GAME_ID";
        //==================================================================

		public const int GACHA_EXEC_COUNT_1						= 1;
		public const int GACHA_EXEC_COUNT_10					= 10;
		public const int GACHA_ID_TUTORIAL						= 1;
		public const int USER_NAME_LENGTH_MAX					= 10;
		/// <summary>
		/// Claims per request are capped at 10 while the box holds up to 100, so emptying a full
		/// box takes 10 rounds of receiving.
		/// </summary>
		public const int PRESENT_RECV_LIMIT						= 10;
		public const int USER_PROFILE_MESSAGE_LENGTH_MAX		= 24;
		public const int PRESENT_BOX_MAX_SIZE					= 100;
		public const int ACTOR_MAX								= 9;
		/// <summary>
		/// Purchase failure codes are grouped by hundreds: 11 to 13 for product and request
		/// mismatches, 101 for the store status, 201 to 203 for verification and order state.
		/// </summary>
		public const int CPBUY_FAILURE_NO_PRODUCT_ID			= 11;
		public const int CPBUY_FAILURE_TRANSACTIONID_MISMATCH	= 12;
		public const int CPBUY_FAILURE_REQUEST_NOT_REGISTERED	= 13;
		public const int CPBUY_FAILURE_STATUS_CODE				= 101;
		public const int CPBUY_FAILURE_VERIFICATION				= 201;
		public const int CPBUY_FAILURE_NOT_PURCHASE				= 202;
		public const int CPBUY_FAILURE_ORDER_ALREADY_PROCESSED	= 203;
		public const int FRIEND_SEARCH_LIMIT					= 20;
		/// <summary>
		/// The item and card ranges do not overlap: items span 100000 to 299999 and cards 300000 to
		/// 399999, so 250000 is an item and 350000 a card.
		/// </summary>
		public const int STDID_ITEM_MIN							= 100000;
		public const int STDID_ITEM_MAX							= 299999;
		public const int STDID_CARD_MIN							= 300000;
		public const int STDID_CARD_MAX							= 399999;
		/// <summary>
		/// The currency IDs 10000 (gold), 10001 (CP) and 10003 (gacha points) sit below
		/// STDID_ITEM_MIN, so item and card range checks never match them.
		/// </summary>
		public const int STDID_CP								= 10001;
		public const int STDID_GOLD								= 10000;
		public const int STDID_GACHA_POINT						= 10003;
		public const int FRIEND_PRESENT_REC_TIME				= 3600000;
		public const int COIN_MAX								= 999999;
		public const int SKILL_LV_MAX							= 6;

		/// アカウント引継ぎ要求実行結果
		public enum eACCOUNT_TRANSFER_STATUS
		{
			/// <summary>
			/// SUCCESS is 0, so an unset value of this enum reads as success.
			/// </summary>
			SUCCESS						= 0,							/// 成功
			NO_CHANGE					= 1,							/// 変更なし
			NOT_FOUND					= 2,							/// 該当ユーザなし
		};
		/// <summary>
		/// アプリストア
		/// </summary>
		public enum eAPP_STORE : int {
			/// <summary>
			/// Values 0 to 2 match eSTORE, but 3 is APPOTA here and GOPAY there, and APTOIDE (4)
			/// has no eSTORE counterpart. Casting between the two enums is only faithful for 0 to
			/// 2.
			/// </summary>
			NONE						= 0,							//未設定
			APP_STORE					= 1,							//AppStore
			GOOGLE_PLAY					= 2,							//Google Play
			APPOTA						= 3,							//APPOTA
			APTOIDE						= 4,							//APTOIDE
		}

        /// <summary>
        /// Campaign kinds run 0 to 6 without gaps; NORMAL_SERIAL is 0 and so is also the default
        /// value.
        /// </summary>
        public enum eATOM_CAMPAIGN
        {
            NORMAL_SERIAL               = 0,                            // シリアルコード（キャンペーンID有り/無し兼用）
            NORMAL_SINGLE               = 1,                            // 短縮コード
            PRE_REGISTRATION            = 2,                            // 事前登録（事前登録者）
            PRE_REGISTRATION_EXT        = 3,                            // 事前登録（非登録者）
            INVITE                      = 4,                            // 招待系（招待者報酬）
            INVITED                     = 5,                            // 招待系（被招待者報酬）
            PRE_REGISTRATION_GACHA      = 6,                            // 事前登録（限定ガチャ）
        }
        
        /// <summary>
        /// ATOMサーバ 環境定義
        /// </summary>
        public enum eATOM_SERVER_ENV_TYPE
        {
            /// <summary>
            /// BOTH is 0, so an unset environment value means both.
            /// </summary>
            BOTH            = 0,
            SANDBOX         = 1,
            SERVICE         = 2,
        }

		/// <summary>
		/// オールアクセス報酬集中演出
		/// </summary>
		public enum eAWARD_TAP_EFFECT : int
		{
			NONE					= 0,						// なし
			PLAY_BGM				= 1,						// 豪華報酬時
		}

		/// <summary>
		/// バナーアクション
		/// </summary>
		public enum eBANNER_ACTION : int
		{
			/// <summary>
			/// NONE is 0, which is also what an unset action reads as. Codes 4 to 7 follow the ID
			/// and URL targets 1 to 3.
			/// </summary>
			NONE					= 0,							/// 無し
			GACHA					= 1, 							/// ガチャID指定
			EVENT					= 2, 							/// イベントID指定
			WEB_VIEW				= 3, 							/// WEBviewで指定URLを表示する→ハウス・オブ・ブラウザなどで表示する

			PARTY_REGIST			= 4,							/// PARTY登録促進バナー
			NOAH_OFFER				= 5,							/// Noah OfferWall
			PARTY_FRIEND			= 6,							/// PARTYフレンド招待促進バナー
			WEB_OPEN				= 7,							/// 外部ブラウザ起動（外部URL指定）
		}

		/// <summary>
		/// Only NONE has an explicit number. FIXATION and SWIPE take 1 and 2 from declaration
		/// order, so inserting a member before them shifts their values.
		/// </summary>
		public enum eBANNER_TYPE
		{
			NONE					= 0,
			FIXATION,												// 固定
			SWIPE,													// スワイプ
		};

		/// <summary>
		/// ビギナーチュートリアルの種類
		/// </summary>
		public enum eBEGINNER_TUTORIAL_TYPE : int
		{
			NONE						= 0,				//チュートリアル無し
			MISS_MATCH					= 1,				//ミスマッチ体験
			SWIPE						= 2,				//スワイプ体験
			COMBO						= 3,				//コンボ体験
		}

		/// <summary>
		/// ランキング状態
		/// </summary>
		public enum eCAST_RANKING_STATUS : int
		{
			NONE						= 0,				//ランキングの状態では無い
			ACTIVE						= 1,				//ランキング実施中
			AGGREGATE					= 2,				//ランキング集計中
		}

		/// <summary>
		/// 消費タイプ定義
		/// </summary>
		public enum eCONSUME_TYPE : int
		{
			/// <summary>
			/// NONE is 2, not 0, so a default or unset eCONSUME_TYPE reads as CP. MAX is 3, the
			/// member count.
			/// </summary>
			CP							= 0,				// ＣＰ
			ITEM						= 1,				// アイテム
			NONE						= 2,				// 無し
			MAX
		}

		/// 課金確認状態
		public enum eCPBUY_QUALIFY_STATE
		{
			NONE						= 0,
			CONFIRMED					= 1,				/// 現在の購入データは正しく一致した状態である
			AGE_QUALIFIED				= 2,				/// 現在の購入で、年齢確認が完了した状態である
		}

        /// <summary>
		/// CP加算宛先定義
		/// </summary>
		public enum eCP_DESTINATION : int
		{
			NONE						= 0,
			USER_RESOURCE				= 1,				// user_resource
			PRESENTBOX					= 2,				// 報酬結果シーン／プレゼントボックス／メール
		}

		/// <summary>
		/// CP個数変更ショップ
		/// </summary>
		public enum eCP_SHOP_TYPE : int
		{
			HEART						= 0,				//ハート
			CP							= 1,				//コンティニューpt
		};


		/// <summary>
		/// イベントタイプ
		/// </summary>
		public enum eEVENT_TYPE : int
		{
			/// <summary>
			/// Values 8 to 19 are unused; CP_SHOP and IN_PLAY start a second block at 20.
			/// </summary>
			NONE						= 0,				//イベントは無し

			COLLECTION					= 1,				//コレクションイベント
			PRE_RELEASE					= 2,				//先行公開イベント
			FRIEND_RAID					= 3,				//協力レイド
			CRITIC						= 4,				//会心の一手イベント
			LIMITED_MISSION				= 5,				//期間限定ミッションイベント
			TRAVEL						= 6,				//ツアー
			PRIZE_DROP					= 7,				//景品をゲットだイベント
			
			CP_SHOP						= 20,				//ハートと交換イベント
			IN_PLAY						= 21,				//期間限定アイテムイベント

			/// <summary>
			/// A play that belongs to no event: the same value as NONE.
			/// </summary>
			OTHER						= NONE,
		}

		/// <summary>
		/// イベントランキングの種類 (GameEventRankingInfoRequest)
		/// </summary>
		public enum eEVENT_RANKING_TYPE : int
		{
			TOP_RANKING					= 0,				//上位ランキング
			MY_RANKING					= 1,				//自分の順位の周り
		}


		/// <summary>
		/// NAME is 0, so an unset search type searches by name.
		/// </summary>
		public enum eFRIEND_SEARCH_TYPE : int
		{
			NAME						= 0,				// フレンド名検索	
			ID							= 1,				// フレンドID検索
			RECOMMEND					= 2,				// おすすめフレンド検索
			LV							= 3,				// レベル検索
		}

		/// ガチャ表示不可理由
		public enum eGACHA_DISABLE_CAUSE
		{
			/// <summary>
			/// NONE (0) means the gacha can be shown; any non-zero value is a reason to hide it.
			/// </summary>
			NONE						= 0,				/// ガチャ表示有効
			COMPLETE					= 1,				/// 全引き完了
			LIMIT_OVER					= 2,				/// 回数制限オーバー
		}

		/// <summary>
		/// ガチャ割引種類
		/// </summary>
		public enum eGACHA_DISCOUNT_TYPE : int
		{
			NONE						= 0,				// 割引無し
			FIRSTTIME					= 1,				// 初回のみ割引
			DAILY						= 2,				// 1日１回割引
		}

		/// <summary>
		/// サーバ返却情報ガチャ開放可否ステータス
		/// </summary>
		public enum eGACHA_DISP_GET_STATUS : int
		{
			/// <summary>
			/// 0 is the hidden, not-drawable state, so an unset status hides the gacha.
			/// </summary>
			DISP_NG_GET_NG						= 0,			/// 表示：不可
                                                            /// 挙動：必要all無し
			DISP_OK_GET_OK						= 1,			/// 表示：順序通り、プルダウンで指定が必要なガチャもここ
                                                            /// 挙動：有効

			DISP_OK_GET_NG_LEVEL				= 2,			/// 表示：不可
                                                            /// 挙動：レベル無
			DISP_OK_GET_NG_DUNGEON				= 3,			/// 表示：不可
                                                            /// 挙動：ダンジョン無

			DISP_OK_GET_OK_TICKET_ONLY			= 4,			/// チケットだけでも引ける   // 引けるものの見た目でガチャチケットがあればソレで
		}

		/// <summary>
		/// ガチャ種類
		/// </summary>
		public enum eGACHA_TYPE : int
		{
			/// <summary>
			/// Types start at 1, and 0 matches no member, so an unset value is not a valid gacha
			/// type.
			/// </summary>
			NORMAL						= 1,				//通常ガチャ
			PREMIUM						= 2,				//プレミアムガチャ
			EVENT						= 3,				//イベントガチャ
			DAILY_FREE					= 4,				//日替わりガチャ
			CAST_RANKING				= 5,				//ランキング報酬ガチャ
			ROOM_ITEM					= 6,				//ルーム部屋アイテムガチャ
			PREMIUMX5					= 7,				//ダイヤ５倍ガチャ
			
		}

		/// <summary>
		/// ポイントタイプ
		/// </summary>
		public enum eGACHA_POINT_TYPE : int
		{
			NONE						= 0,				//未設定

			FREE						= 1,				//無料
			ITEM						= 2,				//ゴールド
			CP							= 3,				//CP
			MATOME						= 4,				//matome
			DP							= 5,				//DP
		}

		/// <summary>
		/// ゲームオプション種類
		/// </summary>
		public enum eGAME_OPTION : int
		{
			NONE						= 0,				//未設定	
			BGM							= 1,				//BGMのオンオフ
			SE							= 2,				//効果音のオンオフ
			SKILL_BTN					= 3,				//オートスキルのオンオフ
			PUSH						= 4,				//プッシュ通知のオンオフ
		}

		/// <summary>
		/// アイテム種類 (prize_id of an ePRIZE_TYPE.ITEM prize); the values are those of ItemDef.
		/// </summary>
		public enum eITEM : int
		{
			SKILL						= ItemDef.SKILL_UP_TICKET,				//スキルアップチケット
			NORMAL_GACHA				= ItemDef.NORMAL_GACHA_TICKET,			//ノーマルガチャチケット
			PREMIUM_GACHA				= ItemDef.PREMIUM_GACHA_TICKET,			//プレミアムガチャチケット
			EVENT_GACHA					= ItemDef.EVENT_GACHA_TICKET,			//イベントガチャチケット
			SUPER_PREMIUM_GACHA_TICKET	= ItemDef.SUPER_PREMIUM_GACHA_TICKET,	//スーパープレミアムガチャチケット
		}

		/// <summary>
		/// アイテム単位種類
		/// </summary>
		public enum eITEM_UNIT : int
		{
			NONE						= 0,
			GOLD						= 1,				//ゴールド
			KO							= 2,				//コ
			MAI							= 3,				//枚
			TAI							= 4,				//体
			POINT						= 5,				//ポイント
		}

        /// 言語種類
		public enum eLANGUAGE : int
		{
			/// <summary>
			/// MAX is 5, the language count, usable as the length of a table indexed by language.
			/// </summary>
			JA							= 0,
			EN							= 1,
			SC							= 2,
			TC							= 3,
			TH							= 4,
			MAX,

			/// <summary>
			/// The same value as EN; declared after MAX so that MAX stays the language count.
			/// </summary>
			ENGLISH						= EN,
		};

		/// <summary>
		/// ログインスタンプ用アイコン定義
		/// </summary>
		public enum eLOGIN_STAMP_ICON : int
		{
			NONE						= 0,		// 無し
			GOLD						= 1,		// ゴールド
			COIN_NORMAL					= 2,		// コイン(ノーマル)
			CP							= 3,		// コンティニューポイント
			GOLD_COIN_NORMAL			= 4,		// ゴールドコイン(ノーマル)
			TREASURE_BOX				= 5,		// 宝箱
			TREASURE_BOX_BLUE			= 6,		// 宝箱(青)
			GACHA_PREMIUM				= 7,		// ガチャ(プレミアム)
			POT_STAMINA					= 8,		// ポット(スタミナ)
			POT_POWER					= 9,		// ポット(パワー)
			POT_REVIVE					= 10,		// ポット(リバイブ)
			FORTUNE_RING				= 11,		// 運命の祝福リング
			TREASURE_BOX_GOLD			= 12,		// 宝箱(金)
		}

		/// <summary>
		/// ログインスタンプ用プレート定義
		/// </summary>
		public enum eLOGIN_STAMP_PLATE : int
		{
			/// <summary>
			/// SILVER is 0 and so is also the plate of an unset value.
			/// </summary>
			SILVER						= 0,		// 銀
			GOLD						= 1,		// 金
		}

		/// <summary>
		/// ログインスタンプ種類定義
		/// </summary>
		public enum eLOGIN_STAMP_TYPE : int
		{
			NORMAL						= 0,		// ノーマル
			STARTUP						= 1,		// スタートアップ
			COMEBACK					= 2,		// 復帰
            DAY                         = 3,        // 連続ログイン
			SPECIAL						= 4,        // スペシャル
		}

		//ミッション達成回数タイプ
		public enum eMISSION_COUNT_TYPE : int {
			/// <summary>
			/// Counting types start at 1, and 0 matches no member.
			/// </summary>
			OnePlay						= 1,		//1回（プレイ毎で達成条件が満たされるもの）
			Total						= 2,		//累計
			Passive						= 3,		//パッシブ
		};

		//ミッション有効難易度
		public enum eMISSION_DIFFICULTY : int {
			EASY						= 0,		//EASY
			NORMAL						= 1,		//NORMAL
			HARD						= 2,		//HARD
			VERY_HARD					= 3,		//VERY HARD
		}

		//ミッション種類
		public enum eMISSION_TYPE : int {
			/// <summary>
			/// Types run 1 to 23 without gaps. The figures in these comments are examples; the enum
			/// value carries only the type, not a threshold.
			/// </summary>
			SCORE						= 1,		//一回の得点が100万点以上
			FEVER						= 2,		//フィーバーを3回以上
			SKILL						= 3,		//スキルを3回以上
			SP_MATCH					= 4,		//色ギフトを3回以上
			COIN						= 5,		//コインを1500以上獲得
			HEART						= 6,		//ハートを5つ以上獲得
			TIME						= 7,		//99秒以上残して
			COMBO						= 8,		//コンボ30以上

			REVIEW_STAGE				= 9,		//ステージを10個クリア
			ERACE						= 10,		//特定ピースを10回以上消す タイプ
			FRIEND_NUM					= 11,		//フレンドを10人以上獲得する
			PUZZLE_CLEAR				= 12,		//PUZZLEをクリアする
			MAX_MATCH					= 13,		//ピースを30以上消す
			SCORE_END					= 14,		//累計score100000点達成

			LAST_ROULETTE				= 15,		//最後のルーレット成功

			PLAY_TIME					= 16,		//ゲームを15時間プレイしている
			MAGNET_USE					= 17,		//マグネット使用回数5回

			COIN_END					= 18,		//累計コイン100000枚達成
			NOT_FAILURE_SCORE			= 19,		//失敗せず、50000点達成する

			CLEAR_MISSION				= 20,		//0020	デイリーミッションを3つ達成
			ALL_CLEAR					= 21,		//0021	ゲーム終了時にパズル5面連続クリア

			PINBALL_USE					= 22,       //0022   特定ピンボールを10回ターン消しさせる

			SP_TIME_PLUS_USE			= 23,       //0023   ゲーム始動毎に SP_TIME_PLUS を一度も使用していない。
		};

		/// <summary>
		/// 保護者の同意が必要か (need_parental_confirm); any other value asks for consent.
		/// </summary>
		public enum eNEED_PARENTAL_CONFIRM_FLAG : int
		{
			OFF							= 0,				//同意不要
		}

		/// <summary>
		/// 適用NGワードの範囲
		/// </summary>
		public enum eNG_WORD_SCOPE : int
		{			
			ALL							= 0,							// 全体
			NAME						= 1,							// 名前
		}

		/// <summary>
		/// パーティー広場の種類
		/// </summary>
		public enum ePARTY_HIROBA_CATEGORY : int
		{
			NONE						= 0,
			NORMAL						= NONE,				//広場でない通常のプレイ
			INVITATION					= 1,				//友達招待広場（招待される側から招待する側へ）
			QUICK						= 2,				//直近広場
			HIGHSCORE					= 3,				//最高スコア広場
			RAID						= 4,				//協力レイド広場
		}

		/// <summary>
		/// プラットフォームコード
		/// </summary>
		public enum ePLATFORM : int
		{
			NONE						= 0,				//なし
			IOS							= 1,				//iPhone系
			ANDROID						= 2,				//Android系
            VITA                        = 3,                //PSVita系
		}


		/// <summary>
		/// 先行イベント中の各先行イベントのラウンド
		/// </summary>
		public enum ePRE_RELEASE_EVENT_ROUND : int
		{
			NONE						= 0,
			SCENARIO					= 1,
			LARGE_PROPS					= 2,
			PROPS						= 3,
			COSTUME						= 4,
		}

		/// <summary>
		/// 値引き対象種類
		/// </summary>
		public enum ePRICE_TYPE : int
		{
			/// <summary>
			/// There is no 0 member, so an unset price type matches neither DIAMOND nor COIN.
			/// </summary>
			DIAMOND						= 3,				//有料ダイヤ購入
			COIN						= 5,				//ノーマルコイン購入
		}

		/// <summary>
		/// プレゼント品目種類
		/// </summary>
		public enum ePRIZE_TYPE : int
		{
			NONE						= 0,				//なし
			STAMINA						= 100,				//スタミナ数
			ITEM						= 300,				//ギフトとアイテム所持数
			DP							= 600,				//DP
			COIN						= 600,				//コイン所持数
			CP							= 700,				//コンティニューポイント所持数
			CHARACTER					= 800,				//キャラクター
			FSPOINT						= 900,				//過去所持していたその他のポイント
			ROOM_ITEM					= 1000,				//ルームアイテム
			EVENT_COIN					= 1100,				//イベントコイン
			EVENT_JEWEL					= 1200,				//イベントジュエル

			/// <summary>
			/// Other names that the gacha code uses for the types above.
			/// </summary>
			HP							= STAMINA,			//ハート
			DOLLER						= COIN,				//コイン
			CHARGE						= CP,				//ダイヤ
			GACHA_ITEM					= CHARACTER,		//ガチャのキャラクター
			ROOMITEM					= ROOM_ITEM,		//ルームアイテム
		}

        /// <summary>
		/// プレゼント値種類
		/// </summary>
		public enum ePRIZE_VALUE_TYPE : int
		{
			NONE						= 0,				// なし
			INIT_LEVEL					= 1,				// 初期選択までのレベル
			INIT_ABILITY_SLOT			= 2,				// 初期アビリティスロット数
		}

		/// <summary>
		/// パズル中に使うアイテム種類
		/// </summary>
		public enum ePUZZLE_ITEM : int
		{
			NONE						= 0,
			
			TIME_PLUS					= 1,				//残り時間が増える	
			PIECE_MINUS					= 2,				//おじゃまの数が減る
			SP_MATCH					= 3,				//SP消し
			SCORE_UP					= 4,				//スコア

			EXP_UP						= 5,				//経験値
			COIN_UP						= 6,				//コイン

			EVENT_BOOST					= 7,				//イベントブースト
		}

		public enum eRARITY : int
		{
			NONE						= 0,				//未設定

			/// <summary>
			/// MAX is 7, one past UR, so a table indexed by rarity needs 7 slots, counting the
			/// unused slot 0.
			/// </summary>
			N							= 1,				//N
			HN							= 2,				//HN
			R							= 3,				//R	
			SR							= 4,				//SR	
			SSR							= 5,				//SSR
			UR							= 6,				//UR

			MAX,
		}

		/// <summary>
		/// データの報酬種類
		/// </summary>
		public enum eREWARD_TYPE : int
		{
			/// <summary>
			/// CARD is 0, so an unset reward type reads as a card.
			/// </summary>
			CARD						= 0,				//カード
			ITEM						= 1,				//アイテム
			OTHER						= 2,				//その他
		}

		/// <summary>
		/// ランキングタイプ
		/// </summary>
		public enum eRIVAL_RANKING_TYPE : int
		{
			NONE						= 0,				// なし
			NORMAL						= 1,				// 通常
			SPECIAL						= 2,				// 特殊
		}


		/// <summary>
        /// パズルゲーム部屋アイテム種類
        /// </summary>
        public enum eROOM_ITEM_KIND : int
        {
			NONE						= 0,				//なし

            /// <summary>
            /// These names overlap eROOM_ITEM_TYPE but the numbers differ: AWARD is 4 here and 3
            /// there, WALLPAPER 5 here and 4 there. Do not cast one enum into the other.
            /// </summary>
            WALL                        = 1,
            FLOOR                       = 2,
            SPECIAL                     = 3,
            AWARD                       = 4,
            WALLPAPER                   = 5,
        }

		/// <summary>
        /// パズルゲーム部屋アイテム種類
        /// </summary>
        public enum eROOM_ITEM_TYPE : int
        {
			NONE						= 0,				//なし

            /// <summary>
            /// SPECIAL exists only in eROOM_ITEM_KIND and CARPET only here; only WALL (1) and FLOOR
            /// (2) share a value in both.
            /// </summary>
            WALL                        = 1,
            FLOOR                       = 2,
            AWARD                       = 3,
            WALLPAPER                   = 4,
            CARPET                      = 5,
        }


		/// <summary>
		/// プレイのルール種類 (rule_category of a hiroba play result); the values are those of
		/// ePARTY_HIROBA_CATEGORY.
		/// </summary>
		public enum eRULE_CATEGORY : int
		{
			NORMAL						= (int)ePARTY_HIROBA_CATEGORY.NONE,			//通常プレイ
			INVITATION					= (int)ePARTY_HIROBA_CATEGORY.INVITATION,	//招待広場
		}

		/// <summary>
		/// 値引き品目種類
		/// </summary>
		public enum eSALE_TYPE : int
		{
			NONE						= 0,				// なし
			CP							= 1,				// CP
			COIN						= 2,				// コイン
			STAMINA						= 3,				// スタミナ
			GACHA						= 4,				// ガチャ
			PUZZLE_ITEM					= 5,				// パズルゲームアイテム
		}

		/// <summary>
		/// シーン種類
		/// </summary>
		public enum eSCENE
		{
			NONE						= 0,	//未設定
			HOME						= 1,	//ホーム
			GACHA						= 2,	//ガチャ
			SHOP_COIN					= 3,	//コインショップ
			SHOP_CP						= 4,	//CP購入ダイアログ
			SHOP_STAMINA				= 5,	//スタミナショップ
			FRIEND_MENU					= 6,	//フレンドメニュー
            FSP_SHOP                    = 7,    //FSPSHOPを見ているの時
            CAST_RANKING                = 8,    //ランキング報酬ガチャを見ているの時
		}

		/// <summary>
		/// ショップアイテム効果タイプ
		/// </summary>
		public enum eSHOPITEM_EFFECT : int
		{
			NONE						= 0,				//未設定
			CONTINUE					= 1,				//未使用　コンティニュー効果

			DP							= 2,				//ガチャポイントの増減
			STAMINA						= 3,				//スタミナ（パズル放置プレイ回復値）
			ITEM						= 4,				//アイテムの増減
			
			PRIZEPACK					= 5,				//予約購入を行う商品　予約分の報酬をまとめて回収入手する商品

			OPEN_MEDAL_BOX				= 6,				// メダル表示箱
			GACHA_RESET					= 7,				// ガチャリセット

		}

		/// <summary>
		/// ショップ購入条件
		/// </summary>
		public enum eSHOP_BUY_CONDITION :int
		{
			NONE						= 0,				// 未設定
			USER_COUNT					= 1,
			ALL_USER_SUM				= 2,
		}

		/// <summary>
		/// ショップのカテゴリ
		/// </summary>
		public enum eSHOP_CATEGORY
		{
			NONE						= 0,				// 未設定
			COIN						= 1,				// ゴールド
			STAMINA						= 2,				// スタミナ
		}

		/// <summary>
		/// ショップの表示タイプ
		/// </summary>
		public enum eSHOP_DISPLAY_TYPE
		{
			NONE						= 0,				// 未設定
			CPSHOP						= 1,				// CPショップ
			RING_CHANGE					= 2,				// RING
			EVENT_CHANGE				= 3,				// EVENT
            EVENT_REWARD                = 4,                // イベント報酬
			BANNER						= 5,				// BANNER
			NOAH						= 6,				// Noah OfferWall
		}

		/// <summary>
		/// ストア種類
		/// </summary>
		public enum eSTORE : int
		{
			NONE						= 0,				//未設定
			APP_STORE					= 1,				//AppStore
			GOOGLE_PLAY					= 2,				//Google Play
			GOPAY						= 3,				//GoPay
		}

		public enum eTUTORIAL_FLAG_TYPE
		{
			INVALID						= 0,
			/// <summary>
			/// Values are grouped, not declared in order: puzzle hints 1 to 8, purchase steps 9 to
			/// 11 (declared last), home and mission steps 20 to 27, later steps 30 to 34, and skip
			/// flags from 51.
			/// </summary>
			PUZZLE_2MATCH				= 1,				// 2コボ説明
			PUZZLE_5MATCH				= 2,				// 5コボ説明
			PUZZLE_SP_PEICE				= 3,				// ギフトピース
			PUZZLE_COMBO				= 4,				// コンボ
			PUZZLE_FEVER				= 5,				// フィーバー
			PUZZLE_CAST_SKILL			= 6,				// キャストスキル
			PUZZLE_SWIPE				= 7,				// スワイプ
			PUZZLE_HIGH_SCORE			= 8,				// ハイスコア

			HOME_GACHA					= 20,				// チュートリアルガチャ
			HOME_ITEM					= 21,				// アイテム
			HOME_CHARACTER_LIST			= 22,				// キャラクター一覧

			CHARACTER_MAIN				= 23,				// メインキャラクター
			CHARACTER_SUB				= 24,				// サブキャラクター

			LEVEL_CAP					= 25,				// レベルキャップ

			MISSION_FIRST				= 26,				// ミッション未達成
			MISSION_CLEAR				= 27,				// ミッション達成済み

			SERVER_CHARACTER_LEVEL_UNLOCK	= 30,			// キャラクターのレベルアンロック開放

			FIRST_MISSION_1				= 31,				// 最初のミッション 前半
			FIRST_MISSION_2				= 32,				// 最初のミッション 後半
			FIRST_MISSION_3				= 33,				// 最初のミッション ピンボール

			ROOM_EDIT					= 34,				// 初回ルーム編集


			/// <summary>
			/// These three fill 9 to 11 between the puzzle block and 20, so a new puzzle hint
			/// cannot take 9 without clashing.
			/// </summary>
			PURCHASE_PICK_CHARACTER		= 9,				// 初回キャスト加入
			PURCHASE_BUY_HEART			= 10,				// 初回ハート購入
			PURCHASE_NORMAL_GACHA		= 11,				// 初回ガチャ

			SKIP_PUZZLE_HIGH_SCORE		= 51,				// パズルハイスコアSkip
		}

		/// <summary>
		/// ユーザ毎カウントデータ
		/// </summary>
		public enum eUSER_FREE_NUM_DATA_TYPE
		{
			/// <summary>
			/// Indices 0 to 6 have no gaps, so a new type takes 7.
			/// </summary>
			POINT_SHOP_VERSION					= 0,			// 所持ポイントで購入できるショップアイテムのバージョンID
            ROOM_SET_SAVE_SLOT                  = 1,            // ユーザーの保有スロット数
            NEW_ROOM_ITEM                       = 2,            // 更新された部屋アイテムのバージョン
			TUTORIAL_MISS_MATCH					= 3,			//ミスマッチチュートリアル
			TUTORIAL_SWIPE						= 4,			//スワイプチュートリアル
			TUTORIAL_COMBO						= 5,			//コンボチュートリアル
			LIMITED_MISSION_VIEW_TM				= 6,			//期間限定ミッションのバナーをクリックした時刻
		}

		/// <summary>
		/// ユーザ毎PUSH受信用ステータス
		/// </summary>
		public enum eUSER_PUSH_RECIEVE_TYPE	: int
		{
			HEART_PRESENT				= 0,				//受信用ハートプレゼント受信ステータス
		}

		/// <summary>
		/// 週間ランキングタイプ
		/// </summary>
		public enum eWEEKLY_RANKING_TYPE : int
		{
			/// <summary>
			/// Same numbering as eRIVAL_RANKING_TYPE: 0 none, 1 normal, 2 special.
			/// </summary>
			NONE						= 0,				// なし
			NORMAL						= 1,				// 通常
			SPECIAL						= 2,				// 特殊
		}

	}

	/// <summary>
	/// Tickets 1 to 6 carry the same numbers as ePUZZLE_ITEM TIME_PLUS through COIN_UP, so a puzzle
	/// item value and its ticket ID line up.
	/// </summary>
	public class ItemDef
	{
		//====== 課金以外のアイテム ==============================================================================
		public const int						TIME_PLUS_TICKET						= 1;
		public const int						PIECE_MINUS_TICKET						= 2;
		public const int						SP_MATCH_TICKET							= 3;
		public const int						SCORE_UP_TICKET							= 4;
		public const int						EXP_UP_TICKET							= 5;
		public const int						COIN_UP_TICKET							= 6;
		//====== システム系アイテム ==============================================================================
		public const int						SKILL_UP_TICKET							= 100;
		//====== ガチャチケット ==================================================================================
		public const int						NORMAL_GACHA_TICKET						= 1000;
		public const int						PREMIUM_GACHA_TICKET					= 1001;
		public const int						EVENT_GACHA_TICKET						= 1002;
		public const int						GOLD_GACHA_TICKET						= 1003;
		// スーパープレミアムガチャ
		public const int						SUPER_PREMIUM_GACHA_TICKET				= 1004;

		//==== その他 ============================
        public const int                        DP_FREE                                 = 200000;   // 無料ガチャ回転時所持DPガチャポイント
        /// <summary>
        /// DP_FREE (200000) and DP_BUY (200001) fall inside GameDef's item range of 100000 to
        /// 299999, so an item range check treats them as items.
        /// </summary>
        public const int DP_BUY = 200001;   // 有料ガチャ回転時所持DPガチャポイント
        public const int FSP_FREE = 200010;   // 無料TapDP増加

	}

	/// <summary>
	/// レスポンスコード定義
	/// </summary>
	public class ResCode
	{
		//==== ミッション進捗送信系 ==========
		public const int			ERR_MISSION_NON_EXIST_MISSION_ID						=		-601;
		/// <summary>
		/// Mission progress errors are negative, -601 to -605. The tamper, tournament and
		/// event-period codes are negative too, so a negative sign alone does not mark a fatal
		/// error.
		/// </summary>
		public const int			ERR_MISSION_NON_EXIST_USER_MISSION_ID					=		-602;
		public const int			ERR_MISSION_NOT_COMPLETE_PARENT							=		-603;
		public const int			ERR_MISSION_OUTSIDE_USER_LV								=		-604;
		public const int			ERR_MISSION_COMPLETED									=		-605;

		//==== 不正検知系 ====================
		public const int			FATAL_ERR_TERMINAL_TAMPERED		= -2300;				//端末改竄

		//==== 大会系 ========================
		public const int			FATAL_PARTY_SCORE_SEND			= -20000;				//大会スコア違い

		//==== ガチャ系 ======================
		public const int			ERR_GACHA_INVALID_GACHA_ID		= 203;					//ガチャIDが画面表示ガチャと一致しないエラー
		/// <summary>
		/// 30204 shares the gacha heading with 203 and 208 but lies in another numeric range, so
		/// match on the constant, not on a range.
		/// </summary>
		public const int			ERR_GACHA_FINISHED              = 30204;				//ガチャを引く事が出来ない未達成エラー
		public const int			ERR_GACHA_COMPLETE				= 208;					//ガチャを全引きしていたエラー
		
		//==== NGワード系 ====================
		public const int			ERR_NGWORD_NAME					= 250;					//名前にNGワードが入っていたエラー

        //==== チャット系 ====================
        public const int            ERR_CHAT_INVALID_MESSAGE        = 251;                  //チャットメッセージが存在しないエラー

		//==== ダンジョン開始系 ==============
		public const int			ERR_USER_FULL_STAMINA			= 20109;				//スタミナがMAXダンジョン開始エラー

		//==== フレンド系 ====================
		public const int			ERR_FRIEND_ALREADY_CREATED_CODE = 401;					// 友達コード作成済み
		public const int			ERR_FRIEND_OVER_REQUEST_CNT		= 402;					// フレンド申請数上限オーバー
		public const int			ERR_FRIEND_NOT_OFFERED			= 405;					// 申請を承認できる条件を満たしていない
		public const int			ERR_FRIEND_LONELY_BOY			= 407;					// さみしがり屋上限オーバー・申請時
		public const int			ERR_FRIEND_NOT_FRIEND			= 408;					// すでに削除されたユーザー・最新ステータス参照
		public const int			ERR_FRIEND_INVALID_USER_ID		= 409;					// 無効ユーザーID参照

		public const int			ERR_PRESENT_SERVERTIME			= 1000;					// 端末日時チェックにNGになった場合のエラーコード

		//==== プレゼント時刻チェック系 ==============
		public const int                ERR_RELOAD_TIME_HEART_PRESENT   = 500;              // ハート再送信ができるエラーコード
		public const int                ERR_RELOAD_TIME_HEART_ONEDARI   = 501;              // ハート再送信ができないエラーコード

		//==== パーティー系  =================
		public const int			ERR_PARTY_DEFAULT				= 200000;				//パーティーエラー
		public const int			ERR_PARTY_FRIEND_UPDATE			= 200001;				//パーティーエラー：フレンド情報送信エラー
		public const int			ERR_PARTY_PARAMETER				= 201001;				//パーティーエラー：不正パラーメータチェックエラー
		public const int			ERR_PARTY_MAINTANANCE			= 201098;				//パーティーエラー：メンテナンス
		public const int			ERR_PARTY_HIROBA_END			= 204012;				//対象の広場が終了しています
		public const int			ERR_PARTY_HIROBA_NOT_OPEN		= 204013;				//対象の広場が参加できない状態です
		public const int			ERR_PARTY_ITEM_USE				= 204014;				//対象の広場参加で指定アイテムが所持数０
		
		//==== パーティー系：アカウント認証系 ===
		public const int			ERR_PARTY_AUTH_ACCOUNT			= 205000;				//パーティーアカウント認証エラー
		public const int			ERR_PARTY_AUTH_INVITE			= 205001;				//パーティー招待者認証エラー

		/// <summary>
		/// The name suffix is the code minus 200000, so 203004 becomes 3004. The block is not in
		/// numeric order: 3013 and 3014 sit before 3007.
		/// </summary>
		public const int			ERR_PARTY_3004					= 203004;				//パーティーエラー3004「コードの認証失敗」
		public const int			ERR_PARTY_3005					= 203005;				//203005	参加済み
		public const int			ERR_PARTY_3006					= 203006;				//203006	既に満員に達しています。
		public const int			ERR_PARTY_3013					= 203013;				//203013	BAN中
		public const int			ERR_PARTY_3014					= 203014;				//203014	プラットフォーム違い
		public const int			ERR_PARTY_3007					= 203007;				//203007	ゲーム時間制限エラー
		public const int			ERR_PARTY_3008					= 203008;				//203008	ダンジョンレベル制限エラー
		public const int			ERR_PARTY_3016					= 203016;				//203016	NGワード含まれている文
		public const int			ERR_PARTY_3017					= 203017;				//203017	アーチエラー　アカウント引継ぎで前のスコアを送る処理

		public const int			ERR_INVITED						= 206000;				//すでに招待されているエラーコード
		public const int			ERR_INVITE_SELF					= 206001;				//招待した相手が自分のエラーコード

		/// <summary>
		/// ILLEGAL_ARGUMENT (10000) equals GameDef.STDID_GOLD, and ERR_PARTY_DEFAULT (200000)
		/// equals ItemDef.DP_FREE. Response codes and item IDs are separate number spaces, so check
		/// which table a value came from before comparing.
		/// </summary>
		public const int			ILLEGAL_ARGUMENT				= 10000;				// 引数の値が不正
		public const int			ILLEGAL_GACHA_ID				= 10021;				// 不正なガチャID
		public const int			ILLEGAL_GACHA_TYPE				= 10022;				// 不正なガチャタイプ
		public const int			LESS_CP							= 10104;				// ＣＰ不足エラー

		public const int			QUEST_ERROR						= 30000;				// クエストエラー
		public const int			ACTPLAY_RESURRECTION_ERROR		= 31010;				// ゲーム復活エラー

		public const int			ITEM_ERROR						= 37100;				// アイテム関連エラー

		/// <summary>
		/// General gacha errors sit at 40000 to 40015, apart from the 203, 208 and 30204 codes
		/// above.
		/// </summary>
		public const int			GACHA_ERROR						= 40000;				// ガチャ共通
		public const int			GACHA_LESS_CLEAR_TICKET			= 40003;				// クリアチケット不足
		public const int			GACHA_TICKET_ONLY				= 40011;				// ガチャチケットしか使えません
		public const int			GACHA_CONTINUOUS_DISCOUNT_FINISH = 40013;				// 今回のガチャは未入手
		public const int			GACHA_LIMIT_COUNT_OVER			= 40014;				// ガチャ回転制限回数オーバー
		public const int			GACHA_FINISH					= 40015;				// 対象ガチャは終了しています

		public const int			ERR_PUZZLE_RETURN				= 50000;				// パズルエラー

		public const int			FRIEND_ERROR_ALREADY_FRIEND		= 50011;				// すでに友達申請
		public const int				BATTLE_ERROR						= 52000;			// バトルゲーム


		/// <summary>
		/// CP codes run 50201 to 50208, one step apart, each naming a different outcome of adding
		/// CP.
		/// </summary>
		public const int			CP_ERROR						= 50201;				// CPエラー
		public const int			CP_ADD_BUY						= 50202;				// CP課金追加エラー
		public const int			CP_ADD_FREE_IMM					= 50203;				// CP加算即時
		public const int			CP_ADD_FREE_REQ					= 50204;				// CP加算予約
		public const int			CP_ADD_COVER_REQ				= 50205;				// CP加算債務弁済(課金取消)
		public const int			CP_ADD_EXEC						= 50206;				// CP加算報酬回収
		public const int			CP_ADD_OVER_LIMIT				= 50207;				// CP上限オーバー
        public const int            CP_ADD_NEED_AGE                 = 50208;                // 年齢確認(未成年CP課金)

		public const int			GAME_START_STAMINA_SHORTAGE		= 55000;				// ゲーム開始スタミナ不足エラー
		public const int			LESS_COIN						= 55001;				// コイン不足

        /// ATOM ショップ定義
        public const int            ERR_SHOP_OVER_LIMIT             = 60901;                // ショップランキング報酬制限エラー
        public const int            ERR_SHOP_NOT_SELL               = 60902;                // ショップ商品販売外エラー

		/// ATOM キャンペーン報酬と招待報酬定義
        public const int            ATOM_SERVER_CONNECTION_ERROR    = 107000;               // 通信エラー
        public const int            ATOM_SERVER_PARAMETER_NG        = 107001;               // パラメータNGエラー
        
        // ATOMキャンペーン報酬受け取り関連定義
        public const int            ATOM_REWARD_INTERNAL_ERROR      = 107010;               // 集計サーバ通信エラー
        public const int            ATOM_REWARD_GIFTBOX_FULL        = 107011;               // プレゼントボックス容量不足エラー
        public const int            ATOM_REWARD_PREINST_DOUBLE      = 107020;               // 事前インストール報酬二重受け取りエラー
        public const int            ATOM_REWARD_PREINST_NO_REWARD   = 107021;               // 事前インストール報酬なしエラー
		public const int            ATOM_REWARD_CAMP_DOUBLE         = 107030;               // キャンペーン報酬二重受け取りエラー
        public const int            ATOM_REWARD_CAMP_NO_REWARD      = 107031;               // キャンペーン報酬なしエラー
		public const int            ATOM_REWARD_CAMP_MAX_REACHED    = 107032;               // キャンペーン報酬受け取り回数エラー
		
        // ATOM招待報酬リレー受け取り関連定義
        public const int            ATOM_REWARD_INVITE_MYSELF       = 107040;               // 自分の友達コード入力エラー
        public const int            ATOM_REWARD_INVITE_ALREADY_INVITED = 107041;            // 招待済みエラー
        public const int            ATOM_REWARD_INVITE_EACH_OTHER   = 107042;               // 招待しあいエラー
        public const int            ATOM_REWARD_INVITE_INVITER_NOT_EXIST = 107043;          // 紹介したプレイヤー存在なしエラー
		
		/// <summary>
		/// The event-period errors are negative (-500001, -500002), while the sale period error is
		/// positive (510001).
		/// </summary>
		public const int			ERR_EVENT_NOT_STARTED			= -500001;				// イベント開始時間前
		public const int			ERR_EVENT_ENDED          		= -500002;				// イベント終了済み
        public const int            SALE_OUT_OF_PERIOD              = 510001;               // セール期間外エラー

        //ミッションの値チェック用
        public const int            ERR_MISSION_NOT_CLEAR           = 520000;               // クリア扱いとなっていない場合のエラーコード
	    public const int            ERR_MISSION_PRIZE_RECVED        = 520001;               // 報酬受け取り済み場合のエラーコード

        // スキルレベルアップ
        public const int ERR_SKILL_LV_MAX = 530000;       //スキルレベルがMAXのエラーコード
        public const int ERR_SKILL_LV_MAX_INCLUD_PRESENT = 540000;       //プレゼント分を含めてスキルレベルがMAXのエラーコード

	}

	/// <summary>
	/// 報酬で付与するパラメーター種類
	/// </summary>
	public class RoomItemParamTypeDef
	{
		/// <summary>
		/// The hundreds digit picks the group: 1 to 4 puzzle effects, 101 to 108 specials, 201 to
		/// 205 piece shapes and 301 to 305 piece colours.
		/// </summary>
		public const int NONE							=	0;						// なし

		// パズル効果
		public const int CAST_EXP＿UP						=	1;				// キャスト経験値up(%)
		public const int PIECE_SCORE_UP					=	2;				// どのタイプでも１ポイントスコアアップ
        public const int TIME_PLUS						=	3;				// ピース落とし時間延長
        public const int SCORE_UP						=	4;				// 得点(%)

		// スペシャル
		public const int PIECE_TYPE_DECREASE			=	101;			// ピース種類減少
		public const int FEVER_GAUGE_BOOST				=	102;			// フィーバーゲージに加算値

		public const int SP_PIECE_LVEL_UP				= 103;				//キャスト毎の固有ピースが自動的に SP_CLR ピースに変化する
		public const int COMBO_SCORE_UP					= 104;				//コンボの追加分スコア
		public const int MATCH_SCORE_UP					= 105;				//マッチの追加分スコア
		public const int FEVER_TIME_PLUS				= 106;				//フィーバー残り時間延長(+秒)
		/// <summary>
		/// The unit is 0.01 percent, so a value of 250 means 2.5 percent.
		/// </summary>
		public const int DECREASE_SP_MATCH_PIECE		= 107;				//パネル上から消えるおじゃま数(0.01%)
		public const int TIME_PLUS_SPECIAL				= 108;				// ピース落とし時間延長 追加補正値×1秒 

		// 属性スコアアップ系
		public const int CIRCLE_PIECE_SCORE_UP			= 201;				// ●
		public const int SQUARE_PIECE_SCORE_UP			= 202;				// ■
		public const int TRIANGLE_PIECE_SCORE_UP		= 203;				// ▲
		public const int STAR_PIECE_SCORE_UP			= 204;				// ★
		public const int HEART_PIECE_SCORE_UP			= 205;				// ♥
		public const int BLUE_PIECE_SCORE_UP			= 301;				// 青
		public const int RED_PIECE_SCORE_UP				= 302;				// 赤
		public const int YELLOW_PIECE_SCORE_UP			= 303;				// 黄
		public const int GREEN_PIECE_SCORE_UP			= 304;				// 緑
		public const int PURPLE_PIECE_SCORE_UP			= 305;				// 桃
		
	}

}
