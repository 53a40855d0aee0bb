/*
 * Keeps home-screen state on a singleton: the startup mode, play count, the values from
 * SetHirobaParameter, the last game clear response, and read positions loaded from PlayerPrefs on
 * awake. Static tables map prize, item and price types to sprite names and localization keys, and
 * lookups supply a fallback value for unlisted keys. Assigning gameClearResponse rebuilds a queue
 * of collection event drops, which EventData.Collection.BoxResult.Dequeue pops one at a time into
 * a current entry. EventData also exposes the private travel event fields as static properties
 * that go through Instance.
 */
using Telrorex.Network;
using System.Collections.Generic;
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// ゲームロードしてから常駐して参照するための情報置き場
	/// </summary>
	public class	HomeStatics : Framework.SingletonBase<HomeStatics>
	{
		// プレゼントの報酬名と画像名
		// (prize_typeで分類した場合、prize_statesが複数個ある場合は表現しきれていないことに注意)
		private static readonly Dictionary<GameDef.ePRIZE_TYPE, string>	c_prizeSpriteNameDict = new Dictionary<GameDef.ePRIZE_TYPE, string>()
		{
			{ GameDef.ePRIZE_TYPE.STAMINA,		"life_icon" },
			{ GameDef.ePRIZE_TYPE.ITEM,			"present_icon" },
			{ GameDef.ePRIZE_TYPE.DP,			"money_icon" },
			{ GameDef.ePRIZE_TYPE.CP,			"dia_icon" },
			{ GameDef.ePRIZE_TYPE.CHARACTER,	"present_icon" },
			{ GameDef.ePRIZE_TYPE.FSPOINT,		"fp_icon" },
			{ GameDef.ePRIZE_TYPE.ROOM_ITEM,	"room_present_icon" },
		};

		/// <summary>
		/// Keyed by ItemDef ids and consulted only for ITEM prizes in PrizeNameToSpriteName.
		/// </summary>
		private static readonly Dictionary<int, string>	c_itemSpriteNameDict = new Dictionary<int, string>()
		{
			{ ItemDef.TIME_PLUS_TICKET,	"ticket_item_icon" },
			{ ItemDef.PIECE_MINUS_TICKET,	"ticket_item_icon" },
			{ ItemDef.SP_MATCH_TICKET,	"ticket_item_icon" },
			{ ItemDef.SCORE_UP_TICKET,	"ticket_item_icon" },
			{ ItemDef.EXP_UP_TICKET,	"ticket_item_icon" },
			{ ItemDef.COIN_UP_TICKET,	"ticket_item_icon" },

			{ ItemDef.SKILL_UP_TICKET,	"ticket_skill_icon" },

			{ ItemDef.NORMAL_GACHA_TICKET,	"ticket_normal_icon" },
			{ ItemDef.PREMIUM_GACHA_TICKET,	"ticket_premium_icon" },
			{ ItemDef.EVENT_GACHA_TICKET,	"ticket_special_icon" },
			{ ItemDef.GOLD_GACHA_TICKET,	"ticket_free_icon" },
			{ ItemDef.SUPER_PREMIUM_GACHA_TICKET,	"ticket_normal_icon" },
		};

		/// <summary>
		/// Used by PriceTypeToSpriteName, which also passes each entry's own value as its fallback.
		/// </summary>
		private static readonly Dictionary<GameDef.ePRICE_TYPE, string>	c_priceSpriteNameDict = new Dictionary<GameDef.ePRICE_TYPE, string>()
		{
			{ GameDef.ePRICE_TYPE.COIN,		"money_icon" },
			{ GameDef.ePRICE_TYPE.DIAMOND,	"dia_icon" },
		};

		// プレゼントの報酬名
		private static readonly Dictionary<GameDef.ePRIZE_TYPE, string>	c_prizeTypeNameDict = new Dictionary<GameDef.ePRIZE_TYPE, string>()
		{
			{ GameDef.ePRIZE_TYPE.STAMINA,		"ITEM_STAMINA" },
			{ GameDef.ePRIZE_TYPE.ITEM,			"ITEM_GENERAL" },
			{ GameDef.ePRIZE_TYPE.DP,			"ITEM_COIN" },
			{ GameDef.ePRIZE_TYPE.CP,			"ITEM_DIA" },
			{ GameDef.ePRIZE_TYPE.CHARACTER,	"ITEM_CHARACTER" },
			{ GameDef.ePRIZE_TYPE.FSPOINT,		"ITEM_FSPOINT" },
			{ GameDef.ePRIZE_TYPE.ROOM_ITEM,	"ITEM_ROOM" },
		};
		/// <summary>
		/// Has no entries for GOLD_GACHA_TICKET or SUPER_PREMIUM_GACHA_TICKET, so those ids are
		/// looked up with the ITEM_COIN fallback in PrizeTypeToPrizeName.
		/// </summary>
		private static readonly Dictionary<int, string>	c_itemTypeNameDict = new Dictionary<int, string>()
		{
			{ ItemDef.TIME_PLUS_TICKET,	"ITEM_TIME_PLUS" },
			{ ItemDef.PIECE_MINUS_TICKET,	"ITEM_PIECE_MINUS" },
			{ ItemDef.SP_MATCH_TICKET,	"ITEM_SP_MATCH" },
			{ ItemDef.SCORE_UP_TICKET,	"ITEM_SCORE_UP" },
			{ ItemDef.EXP_UP_TICKET,	"ITEM_EXP_UP" },
			{ ItemDef.COIN_UP_TICKET,	"ITEM_COIN_UP" },

			{ ItemDef.SKILL_UP_TICKET,	"ITEM_SKILL_TICKET" },

			{ ItemDef.NORMAL_GACHA_TICKET,	"ITEM_NORMAL_TICKET" },
			{ ItemDef.PREMIUM_GACHA_TICKET,	"ITEM_PREMIUM_TICKET" },
			{ ItemDef.EVENT_GACHA_TICKET,	"ITEM_EVENT_TICKET" },
		};

		/// <summary>
		/// ホーム起動方法
		/// </summary>
		public Home.eStartup m_startup;

		/// <summary>
		/// 年齢確認済みなら true が入る
		/// </summary>
		public bool m_alreadyCheckAge;

		/// <summary>
		/// ユーザーが何回プレイしたか(初回プレイは0)
		/// </summary>
		public int m_playedTimes;

		/// <summary>
		/// チュートリアルをスキップするかどうか
		/// </summary>
		public bool m_isSkipTutorial;

		/// <summary>
		/// クリア時レスポンス
		/// </summary>
		private	GameGameClearResponse m_game_clear_response;

		/// <summary>
		/// 広場 ID
		/// </summary>
		private	long m_hiroba_id;

		/// <summary>
		/// ルール ID
		/// </summary>
		private int m_rule_id;

		/// <summary>
		/// ガチャガイドの広告が表示済みかどうか
		/// </summary>
		private bool m_is_gacha_guide_dialog_show;

		/// <summary>
		/// ガチャガイドの情報
		/// </summary>
		private BannerData m_gachaGuideBannerData;

		/// <summary>
		/// どこまでお知らせを見たか
		/// </summary>
		public	int m_oshirase_uid;

		/// <summary>
		/// どこまで運営情報を見たか
		/// </summary>
		public	int m_information_uid;

		/// <summary>
		/// ホームで見るパーソナルデータランキングのフィルタリング種別
		/// </summary>
		public	TelrorexHome.eRankingKind m_personalDataRankingKind = TelrorexHome.eRankingKind.Friend;

		/// <summary>
		/// Reachable only through EventData.Travel, whose static properties read and write these
		/// fields on Instance.
		/// </summary>
		private travel_event_t m_travelEvent = new travel_event_t();
		private class travel_event_t // キャラの移動イベントの奴らは普通のことに使わないから扱いにくくしておいた
		{
			/// <summary>
			/// 移動イベントで訪問した先のデータ
			/// </summary>
			public	TravelEventStageData	m_stageData;

			/// <summary>
			/// 移動先で獲得できるアイテムの情報をみて、インスタンスを作って描画を開始する
			/// </summary>
			public	bool					m_isOpenSelectItemImmediately;
		}

		/// <summary>
		/// 実質おみくじアニメーションの再生が完了したら抹消されるデーターたち
		/// </summary>
		public class collection_box_result_t
		{
			/// <summary>
			/// Both fields come from the same index of the clear response's drop and status lists.
			/// </summary>
			public	CollectionEventDropData	m_dropData;
			public	CollectionEventStatus	m_status;
		}
		/// <summary>
		/// Entry last taken by Dequeue. It is null before the first Dequeue, once the queue runs
		/// out, and after every assignment of gameClearResponse.
		/// </summary>
		private	collection_box_result_t						m_collectionBoxResult;
		/// <summary>
		/// Pending entries in drop order; Dequeue removes them from the front.
		/// </summary>
		private	LinkedList<collection_box_result_t>		m_collectionBoxResultList = new LinkedList<collection_box_result_t>();

		/// <summary>
		/// クリア時レスポンス
		/// </summary>
		public GameGameClearResponse gameClearResponse {
			get {
				return m_game_clear_response;
			}
			// Any assignment, even of the same value or null, discards pending and current box
			// results and rebuilds the queue.
			set {
				m_game_clear_response = value;
				initialize_collection_box_result();
			}
		}

		/// <summary>
		/// ホーム起動直前に選択した広場 ID
		/// </summary>
		public long hirobaID {
			// Read-only here; only SetHirobaParameter changes it.
			get {
				return m_hiroba_id;
			}
		}

		/// <summary>
		/// ホーム起動直前に選択したルール ID
		/// </summary>
		public int ruleID {
			get {
				return m_rule_id;
			}
		}

		/// <summary>
		/// ガチャガイドの広告が表示済みかどうか
		/// </summary>
		public bool isGachaGuideDialogShow {
			get {
				return m_is_gacha_guide_dialog_show;
			}
			set {
				m_is_gacha_guide_dialog_show = value;
			}
		}

		public	Telrorex.Network.BannerData	gachaGUideBannerData {
			get {
				return m_gachaGuideBannerData;
			}
			set {
				m_gachaGuideBannerData = value;
			}
		}

		/// <summary>
		/// Read positions come from PlayerPrefs, falling back to the HomeManager defaults when
		/// nothing is stored.
		/// </summary>
		protected override void OnSingletonAwake()
		{
			m_oshirase_uid = PlayerPrefs.GetInt( HomeManager.OSHIRASE_UID, HomeManager.OSHIRASE_DEFAULT );
			m_information_uid = PlayerPrefs.GetInt( HomeManager.INFORMATION_UID, HomeManager.INFORMATION_DEFAULT );
		}

		private void Start()
		{
		}
		
		// Update is called once per frame
		private void Update()
		{
		}

		protected override void OnSingletonDestroy ()
		{
		}

		/// <summary>
		/// ITEM prizes are looked up by prize id, every other type by the type itself. Both lookups
		/// pass money_icon as the fallback, so an unlisted item id still gets a sprite name.
		/// </summary>
		public static string PrizeNameToSpriteName( GameDef.ePRIZE_TYPE in_prizeType, int in_prizeId )
		{
			string spriteName = null;
			if( in_prizeType == GameDef.ePRIZE_TYPE.ITEM )
			{
				spriteName = Util.GetDictValue<int, string>( c_itemSpriteNameDict, in_prizeId, "money_icon" );
			}
			else
			{
				spriteName = Util.GetDictValue<GameDef.ePRIZE_TYPE, string>( c_prizeSpriteNameDict, in_prizeType, "money_icon" );
			}
			return spriteName;
		}

		public static string PrizeDataToSpriteName( PrizeData in_prizeData )
		{
			return PrizeNameToSpriteName( (GameDef.ePRIZE_TYPE)in_prizeData.prize_type, in_prizeData.prize_id );
		}

		/// <summary>
		/// Picks a localization key the same way as PrizeNameToSpriteName, with ITEM_COIN as the
		/// fallback key, then resolves it through LocalizationManager.Get.
		/// </summary>
		public static string PrizeTypeToPrizeName( GameDef.ePRIZE_TYPE in_prizeType, int in_prizeId )
		{
			string keyString = null;
			if( in_prizeType == GameDef.ePRIZE_TYPE.ITEM )
			{
				keyString = Util.GetDictValue<int, string>( c_itemTypeNameDict, in_prizeId, "ITEM_COIN" );
			}
			else
			{
				keyString = Util.GetDictValue<GameDef.ePRIZE_TYPE, string>( c_prizeTypeNameDict, in_prizeType, "ITEM_COIN" );
			}
			return Framework.LocalizationManager.Get( keyString );
		}

		public static string PrizeDataToPrizeName( PrizeData in_prizeData )
		{
			return PrizeTypeToPrizeName( (GameDef.ePRIZE_TYPE)in_prizeData.prize_type, in_prizeData.prize_id );
		}

		/// <summary>
		/// Any price type other than COIN or DIAMOND returns null.
		/// </summary>
		public static string PriceTypeToSpriteName( GameDef.ePRICE_TYPE in_priceType )
		{
			string spriteName = null;
			if( in_priceType == GameDef.ePRICE_TYPE.COIN )
			{
				spriteName = Util.GetDictValue<GameDef.ePRICE_TYPE, string>( c_priceSpriteNameDict, in_priceType, "money_icon" );
			}
			else if( in_priceType == GameDef.ePRICE_TYPE.DIAMOND )
			{
				spriteName = Util.GetDictValue<GameDef.ePRICE_TYPE, string>( c_priceSpriteNameDict, in_priceType, "dia_icon" );
			}
			return spriteName;
		}

		/// <summary>
		/// 広場情報とルール情報を設定する
		/// </summary>
		/// <param name="in_hiroba_id">広場 ID</param>
		/// <param name="in_rule_id">ルール ID</param>
		public void SetHirobaParameter( long in_hiroba_id, int in_rule_id )
		{
			// Passing 0, 0 clears both values, as HomeSelectItemBase does on destroy when no
			// puzzle was started.
			m_hiroba_id = in_hiroba_id;
			m_rule_id = in_rule_id;
		}

		/// <summary>
		/// The queue and current entry are reset first, so no entry from an earlier response
		/// survives. A null response, drop, drop list or status list leaves the queue empty.
		/// status_list is read at each index of drop_data_list, so it must be at least as long.
		/// </summary>
		private void	initialize_collection_box_result()
		{
			m_collectionBoxResult = null;
			m_collectionBoxResultList.Clear();

			if( m_game_clear_response == null ) return;
			var eventDrop = m_game_clear_response.collection_event_drop;
			if( eventDrop == null ) return;
			if( eventDrop.drop_data_list == null ) return;
			if( eventDrop.status_list == null ) return;

			for( int i = 0; i < eventDrop.drop_data_list.Length; ++i )
			{
				m_collectionBoxResultList.AddLast( new collection_box_result_t() { m_dropData = eventDrop.drop_data_list[i], m_status = eventDrop.status_list[i] } );
			}
		}

		/// <summary>
		/// Static access points over Instance fields; every property read or write resolves
		/// HomeStatics.Instance at that moment.
		/// </summary>
		public class EventData
		{
			public class Travel
			{
				public static TravelEventStageData	stageData { get { return HomeStatics.Instance.m_travelEvent.m_stageData; } set { HomeStatics.Instance.m_travelEvent.m_stageData = value; } }
				public static bool					isOpenSelectItemImmediately { get { return HomeStatics.Instance.m_travelEvent.m_isOpenSelectItemImmediately; } set { HomeStatics.Instance.m_travelEvent.m_isOpenSelectItemImmediately = value; } }
			}
			public class	Collection
			{
				public class BoxResult
				{
					// 真実は右に
					public	static LinkedList<collection_box_result_t>	List { get { return Telrorex.HomeStatics.Instance.m_collectionBoxResultList; } }
					public	static collection_box_result_t				current { get { return Telrorex.HomeStatics.Instance.m_collectionBoxResult; } }
					/// <summary>
					/// Moves the front entry into current; with an empty queue, current becomes
					/// null, which marks the queue as used up.
					/// </summary>
					public	static void									Dequeue()
					{
						if( Telrorex.HomeStatics.Instance.m_collectionBoxResultList.Count > 0 )
						{
							Telrorex.HomeStatics.Instance.m_collectionBoxResult = Telrorex.HomeStatics.Instance.m_collectionBoxResultList.First.Value;
							Telrorex.HomeStatics.Instance.m_collectionBoxResultList.RemoveFirst();
						}
						else
						{
							Telrorex.HomeStatics.Instance.m_collectionBoxResult = null;
						}
					}
				}
			}
		}
	}
}
