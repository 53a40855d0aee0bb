/*
 * Ranking window that shows either the top list or the player's own ranking, chosen by m_type.
 * Preparation requests that ranking type from the server and creates one cell per entry in the
 * grid, highlighting the player's row. It also fills a summary cell if one is on the window
 * itself. In my-ranking mode it scrolls until the player's cell is centred, then marks itself
 * prepared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
#pragma warning disable 108

	// ================================================================ //
	// クラス定義.
	// ================================================================ //

	/// <summary>
	/// イベント「Ranking」.
	/// </summary>
	public class HomeEventRanking : UiWindow
	{
		public enum eType
		{
			Top100,     // Top100
			MyRanking   // 自分のランキング
		};

		[Header("- HomeEventRanking")]

		public eType			m_type;

		[Space(8)]

		public GameObject		m_cellPrefab;
		public UIGrid			m_grid;
		public UICenterOnChild	m_centerOnChild;
		public UIScrollView		m_scrollView;



		Telrorex.Network.EventRankingData[]	m_rankingDataArray;
		Telrorex.Network.EventRankingData	m_myRankingData;
		string								m_unitStr;


		/// <summary>
		/// 準備開始時の処理.
		/// </summary>
		protected sealed override void onStartPreparing()
		{
			StartCoroutine(routine_prepare());
		}


		/// <summary>
		/// ボーナスボタン押下.
		/// </summary>
		public void OnClickBonus()
		{
			HomeCommon.Event.OpenWebView_RewardRanking("EVENT_RANKING_BONUS_TITLE");
		}


		/// <summary>
		/// 準備.
		/// </summary>
		private IEnumerator routine_prepare()
		{
			//ランキングを取得する
			int event_id = Telrorex.TelrorexComm.Event.eventId;
			// With no event id, no request is sent; the array then stays as it was and is treated
			// as empty below if null.
			if( event_id > 0 )
			{
				// サーバからデータを取得.
				var	comm	= GetComponent<Framework.SimServerComm>();
				comm.RequestComm(
					Telrorex.Network.GameEventRankingInfoRequest.Create(event_id, m_type == HomeEventRanking.eType.MyRanking ? (int)Telrorex.Network.GameDef.eEVENT_RANKING_TYPE.MY_RANKING:(int)Telrorex.Network.GameDef.eEVENT_RANKING_TYPE.TOP_RANKING),
					(success, ret) =>{
						if( success )
						{
							var	res = ret as Telrorex.Network.GameEventRankingInfoResponse;
							m_rankingDataArray  = res.event_ranking_list;
							m_myRankingData     = res.my_ranking;
						}
					}
				);
				while( comm.isCommunicating ){
					yield return null;
				}
				// When the request fails, the routine ends without setting selfPrepared.
				if( !comm.isSuccess ){
					yield break;
				}
			}

			//単位を取得
			if( TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.COLLECTION )
			{
				// The unit text is only set for a collection event; for other events the field is
				// left unchanged.
				m_unitStr = TelrorexComm.networkData.eventBase.unit_str;
			}

			//セル作成
			{
				var cell_list = new List<HomeEventRankingCell>();
				foreach( var ranking_data in m_rankingDataArray ?? new Telrorex.Network.EventRankingData[0] )
				{
					var go = SingletonBase<UiManager>.Instance.Instantiate(m_cellPrefab, UiManager.TAG_DEFAULT, m_grid.transform);
					var cell = go.GetComponent<HomeEventRankingCell>();
					// A cell is drawn as the player's own when its user id matches my_ranking.
					cell.SetRankingData(ranking_data, m_unitStr, m_myRankingData!=null ? m_myRankingData.user_id == ranking_data.user_id:false);
					cell_list.Add(cell);
				}

				m_grid.Reposition();
				m_scrollView.ResetPosition();
				m_scrollView.InvalidateBounds();

				if( m_myRankingData != null ){
					// This looks for a cell component on the window object itself, not in the
					// grid; when there is none, the summary row is skipped.
					var my_ranking_cell = GetComponent<HomeEventRankingCell>();
					if( my_ranking_cell != null ){
						my_ranking_cell.SetRankingData(m_myRankingData, m_unitStr, true);
					}
				}

				// スクロール
				if( m_type == HomeEventRanking.eType.MyRanking && m_myRankingData != null && m_centerOnChild != null && m_scrollView.shouldMoveVertically )
				{
					// Centring needs my-ranking mode, the player's data, a centring component and
					// a list tall enough to scroll, and it happens only when the player's row is
					// in the list.
					var idx = cell_list.FindIndex((HomeEventRankingCell cell) => cell.userId==m_myRankingData.user_id);
					if( idx >= 0 )
					{
						var my_cell = cell_list[idx];

						// A very large spring strength makes the centring jump almost at once, and
						// setting it to zero stops any further pull; after one frame, the view is
						// clamped back inside its bounds.
						m_centerOnChild.springStrength = 100000f;
						m_centerOnChild.CenterOn(my_cell.transform);
						m_centerOnChild.springStrength = 0f;
						yield return null;
						m_scrollView.RestrictWithinBounds(true);
					}
				}
			}

			// 準備完了.
			selfPrepared	= true;
		}
	}
}
