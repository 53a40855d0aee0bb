/*
 * Builds the collection event's list screen. While preparing, it gets the event status, either
 * from the stored game-clear result or from the server. It then loads the event assets, shows the
 * period and rank, creates the prize panel, picks a box prefab by round and places every
 * collection the player already owns on that box. Once prepared, any collections dropped in the
 * game-clear result are revealed one at a time, and a touch places all the rest at once.
 * routine_prepared relies on the box and frame prefab that routine_prepare sets up.
 */
using UnityEngine;
using Telrorex.Network;
using Telrorex.sound;
using Framework;
using System.Collections;
using System.Collections.Generic;

namespace Telrorex
{
#pragma warning disable 108

	// ================================================================ //
	// クラス定義.
	// ================================================================ //

	/// <summary>
	/// コレクションイベント「Collection List」
	/// </summary>
	public class HomeEventCollectionList : UiWindow
	{
		/// <summary>
		/// Highest box file number probed by get_collection_box_file; numbers 1 through this value
		/// are checked and only those found in the bundle data are used.
		/// </summary>
		const int c_collectionBoxFileMaxIndex = 20;

		[Header("- HomeEventCollectionList")]
		public Transform					m_objRoot;

		public Transform					m_objRankingTopRoot;

		[Space(8)]
		public UILabel						m_labelPeriod;
		public UILabel						m_labelRank;

		// ---.

		private CollectionEventDropData		m_collectionEventDropData;
		private CollectionEventStatus		m_collectionEventStatus;
		private EventRankingData			m_eventRankingData;

		private HomeEventCollectionBox		m_homeEventCollectionBox;
		GameObject							m_prefabObjFrame;

		// ---.

		private string	period
		{
			set
			{
				m_labelPeriod.text = string.Format(LocalizationManager.Get("EVENT_COLLECTION_PERIOD_FORMAT"), value);
			}
		}

		/// <summary>
		/// Shows the player's rank in the localized format, or "--" when the value is zero or
		/// negative, so an unranked player never sees 0.
		/// </summary>
		private int		rank
		{
			set
			{
				string	str = LocalizationManager.Get("EVENT_COLLECTION_LIST_RANK_FORMAT");
				if( value>0 )
				{
					m_labelRank.text = string.Format(str, value);
				}
				else
				{
					m_labelRank.text = string.Format(str, "--");
				}
			}
		}

		// ------------------------------------------------ //
		// メソッド.
		// ------------------------------------------------ //

		/// <summary>
		/// UI用Awake.
		/// </summary>
		protected sealed override void UiAwake()
		{
			base.UiAwake();

			m_labelPeriod.text	= string.Empty;
		}

		/// <summary>
		/// 準備開始処理.
		/// </summary>
		protected sealed override void onStartPreparing()
		{
			// Preparation only starts for a collection event; for any other event type no routine
			// is started here and selfPrepared is not set by this window.
			bool	isCollectionEvent = (TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.COLLECTION);
			if( isCollectionEvent )
			{
				StartCoroutine(routine_prepare());
			}
		}

		/// <summary>
		/// 準備完了処理.
		/// </summary>
		protected sealed override void onPrepared()
		{
			// Drop data is only filled from a game-clear result, so the reveal runs after a play;
			// when the screen is opened without one, the first help window opens instead.
			if( m_collectionEventDropData != null )
			{
				StartCoroutine(routine_prepared());
			}
			else
			{
				HomeCommon.Event.OpenFirstHelpWindow();
			}
		}

		/// <summary>
		/// この画面で遊び方み見るが押されたら.
		/// </summary>
		public void OnClickHowToPlay()
		{
			// The help link is only read while some event is active, and no web view opens when
			// the link is empty.
			string url = null;
			if( TelrorexComm.Event.eventType != GameDef.eEVENT_TYPE.NONE )
			{
				url = TelrorexComm.networkData.eventBase.url_help;
			}
			if( !string.IsNullOrEmpty(url) )
			{
				UiWindowFactory.OpenWebView(LocalizationManager.Get("EVENT_COLLECTION_LIST_BTN_HOW_TO_PLAY"), url);
			}
		}

		/// <summary>
		/// 準備.
		/// </summary>
		private IEnumerator routine_prepare()
		{
			// 受信データ破棄.
			m_collectionEventDropData	= null;
			m_collectionEventStatus		= null;

			// イベントデータを受信する.
			if( TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.COLLECTION )
			{
				// ゲーム終了後の初回表示対応.
				yield return StartCoroutine(routine_load_data());
			}

			// データの取得に失敗.
			{
				// Without a status there is nothing to draw, so the window is marked prepared and
				// the box, prize and labels are not built.
				if( m_collectionEventStatus == null )
				{
					selfPrepared	= true;
					yield break;
				}
			}

			// AB.
			CommonContainer.Event.Collection.AssetBundleLoadReq();
			// Queues the collection assets and waits until they are loaded or downloaded; the
			// frame prefab and box files below are read from them, so this step must come first.
			yield return StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec(null, null, true));

			m_prefabObjFrame	= ResourceLoader.Load<GameObject>(CommonContainer.Event.Collection.collectionBoxObjFrameFile);

			// 表示.
			period	= TelrorexComm.Event.periodMessage;
			// Ranking data comes with the status; without it the whole rank area is hidden rather
			// than showing "--".
			if( m_eventRankingData != null )
			{
				rank	= m_eventRankingData.rank;
			}
			else
			{
				m_objRankingTopRoot.gameObject.SetActive((false));
			}

			// BOXのオブジェ表示.
			string	collection_box_file	= get_collection_box_file();

			// The prize panel shows the current round, the reward text and only the first prize,
			// so prize_list needs at least one entry.
			var		prize_obj = SingletonBase<UiManager>.Instance.Instantiate(CommonContainer.Event.Collection.collectionBoxPrizeFile, UiManager.TAG_DEFAULT, m_objRoot);
			var		prize = prize_obj.GetComponent<HomeEventCollectionListPrize>();
			prize.NumberOfBox			= m_collectionEventStatus.now_round;
			prize.PresentCondition		= m_collectionEventStatus.text_reword;
			prize.prizeData				= m_collectionEventStatus.prize_list[0];
			// All-complete is shown only when this visit carries no drop data and the server's
			// all_complete flag is nonzero.
			prize.isAllComplete			= (m_collectionEventDropData == null) && (m_collectionEventStatus.all_complete != 0);

			GameObject	box_obj	= null;
			// An empty name means no box file exists in the bundle data; then no box is created
			// and owned collections are not placed.
			if( collection_box_file!=null && collection_box_file!=string.Empty )
			{
				box_obj = SingletonBase<UiManager>.Instance.Instantiate(collection_box_file, UiManager.TAG_DEFAULT, m_objRoot);
			}

			if( box_obj != null )
			{
				m_homeEventCollectionBox	= box_obj.GetComponent<HomeEventCollectionBox>();

				// 獲得済みのコレクションのオブジェクト生成.
				foreach( var collection_id in m_collectionEventStatus.have_collection_list )
				{
					// Each owned id is placed on the box's attach node that matches it.
					create_collection_obj(collection_id);
				}
			}

			// 準備完了.
			selfPrepared	= true;
		}

		/// <summary>
		/// データの読み込み.
		/// </summary>
		private IEnumerator routine_load_data()
		{
			// After a game clear, the drop result stored with that response is used and no request
			// is sent; this is the only path that fills m_collectionEventDropData.
			if( SingletonBase<HomeStatics>.Instance.gameClearResponse != null )
			{
				// ゲームのレスポンスに収録されているデータを採用する.
				var	collection_box_drop_result	= HomeStatics.EventData.Collection.BoxResult.current;

				if( collection_box_drop_result != null )
				{
					m_collectionEventDropData	= collection_box_drop_result.m_dropData;
					m_collectionEventStatus		= collection_box_drop_result.m_status;

					m_eventRankingData			= m_collectionEventStatus.my_ranking;
				}
			}
			else
			{
				// 送受信する.
				var	comm	= GetComponent<SimServerComm>();
				// Otherwise the event info is requested; the callback stores the response in the
				// network data and takes the status and ranking from it, leaving drop data null.
				comm.RequestComm(
									GameCollectionEventInfoRequest.Create(TelrorexComm.Event.eventId),
									(success, ret) =>
									{
										if( success )
										{
											var	res = ret as GameCollectionEventInfoResponse;

											TelrorexComm.networkData.Set(res);
											m_collectionEventStatus	= res.collection_event_info.status;

											m_eventRankingData		= res.collection_event_info.status.my_ranking;
										}
									}
								);
				while( comm.isCommunicating )
				{
					yield return null;
				}
				// On failure the status stays null, which routine_prepare treats as a data
				// failure.
				if( !comm.isSuccess )
				{
					yield break;
				}
			}
		}

		/// <summary>
		/// 準備完了処理.
		/// </summary>
		private IEnumerator routine_prepared()
		{
			// ドロップデータなし.
			if( m_collectionEventDropData == null )
			{
				yield break;
			}

			// There is nothing to reveal when both the drop list and the bonus list are empty.
			if( m_collectionEventDropData.drop_list.Length<=0 && m_collectionEventDropData.bonus_list.Length<=0 )
			{
				yield break;
			}

			// Queueに積む.
			List<int>	collection_list	= new List<int>();
			collection_list.AddRange(m_collectionEventDropData.drop_list);
			collection_list.AddRange(m_collectionEventDropData.bonus_list);
			if( collection_list.Count > 0 )
			{
				// Drops and bonuses are merged and sorted by id, so they appear in ascending
				// order; for example, drops {3,1} and bonus {2} are revealed as 1, 2, 3.
				collection_list.Sort();

				// 順次表示する.
				Queue<int>	collection_queue	= new Queue<int>(collection_list);

				// The timed reveal and this loop share the queue; the loop only watches the count
				// and the mouse button, so it ends when the reveal has taken every id or on a
				// touch.
				var	coroutine_show_drop_data	= StartCoroutine(routine_show_drop_data(collection_queue));
				while( collection_queue.Count > 0 )
				{
					// タッチしたら飛ばす.
					if( Input.GetMouseButton(0) )
					{
						// Stopping the reveal leaves the remaining ids in the queue for the code
						// below.
						StopCoroutine(coroutine_show_drop_data);
						break;
					}

					yield return null;
				}
				// Ids left after a skip are all placed in one frame with a single sound, instead
				// of one sound per id.
				if( collection_queue.Count > 0 )
				{
					// 残りを表示し切る.
					while( collection_queue.Count > 0 )
					{
						int		collection_id	= collection_queue.Dequeue();
						create_collection_obj(collection_id);
					}

					CriSeManager<eSE_ID>.Play(eSE_ID.result_exp);
				}
			}
		}

		/// <summary>
		/// 一定時間ごとに１つずつ、順次表示する.
		/// </summary>
		private IEnumerator routine_show_drop_data(Queue<int> in_collectionQueue)
		{
			// 少し待って開始(演出から遷移してすぐ実行しない対応).
			yield return new WaitForSeconds(0.25f);

			// After the first 0.25 s wait, each id waits another 0.25 s, so the first appears at
			// 0.5 s and the third at 1.0 s.
			while( in_collectionQueue.Count > 0 )
			{
				yield return new WaitForSeconds(0.25f);

				int		collection_id	= in_collectionQueue.Dequeue();
				create_collection_obj(collection_id);

				CriSeManager<eSE_ID>.Play(eSE_ID.result_exp);
			}
		}



		// ---- BOX ---- //

		/// <summary>
		/// 回数を元に、表示するBOXのファイル名を取得する.
		/// </summary>
		private string get_collection_box_file()
		{
			// 最初に、存在するファイルを取ってくる.
			List<string>	collection_box_file_list	= new List<string>();
			// Box files are numbered from 1; every number up to the limit is checked, so gaps in
			// the numbering are allowed.
			for( int i=1 ; i<=c_collectionBoxFileMaxIndex ; i++ )
			{
				string		file_path	= CommonContainer.Event.Collection.collectionBoxFile(i);
				if( ABD.DataDictionary.ContainsKey(file_path) )
				{
					collection_box_file_list.Add(file_path);
				}
			}

			// なければ空文字をリターン.
			if( collection_box_file_list.Count == 0 )
			{
				return string.Empty;
			}

			// 並び替える.
			if( collection_box_file_list.Count >= 2 )
			{
				// The found paths are sorted as strings, and that order decides which file each
				// round gets.
				collection_box_file_list.Sort();
			}

			// ランダムではなく周期的に割り当てる.
			int		index		= Mathf.Max(m_collectionEventStatus.now_round-1, 0)%collection_box_file_list.Count;
			string	collection_box_file	= collection_box_file_list[index];

			return collection_box_file;
		}



		// ---- コレクション ---- //

		/// <summary>
		/// コレクションのオブジェクトを生成する.
		/// </summary>
		private void create_collection_obj(int in_collectionId)
		{
			// Collection ids are 1-based, so id 1 goes on attach node 0; an id outside 1 to the
			// node count is logged and nothing is created.
			int		index	= in_collectionId-1;
			if( 0<=index && index<m_homeEventCollectionBox.m_attachNodeArray.Length )
			{
				// 生成.
				index	= Mathf.Clamp(index, 0, m_homeEventCollectionBox.m_attachNodeArray.Length-1);

				var		attach_node	= m_homeEventCollectionBox.m_attachNodeArray[index];

				// Each collection sits inside a new frame under its attach node, and the
				// collection model is then created under the frame's own root.
				GameObject	frame_obj	= SingletonBase<UiManager>.Instance.Instantiate(m_prefabObjFrame, UiManager.TAG_DEFAULT, attach_node);
				var			frame		= frame_obj.GetComponent<HomeEventCollectionBox_ObjFrame>();

				// コレクションオブジェクト.
				var			collection_obj	= SingletonBase<UiManager>.Instance.Instantiate(CommonContainer.Event.Collection.collectionObjFile(in_collectionId), UiManager.TAG_DEFAULT, frame.m_objRoot);
			}
			else
			{
				TheDebug.LogError("=== IndexError ===");
			}
		}
	}
}
