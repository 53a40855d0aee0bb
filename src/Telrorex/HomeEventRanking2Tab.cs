/*
 * Ranking window with two tabs, the top list and the player's ranking, each with its own grid and
 * scroll view in m_tabParamArray. Preparation opens the top tab. Every tab change, including that
 * first one, disables all tab buttons and loads the tab's ranking from the server. On success it
 * hides both tabs, rebuilds the chosen tab's cells, updates the rank label and centres on the
 * player in the my-ranking tab, then re-enables only the other tab's button. routine_tab_activate
 * and routine_load_ranking_data share the ranking data, the unit string and m_loadFailed.
 */
using UnityEngine;
using System;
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
	/// イベント「Ranking2Tab」.
	/// </summary>
	public class HomeEventRanking2Tab : UiWindow
	{
		public enum eTab
		{
			Top100 = 0,
			MyRanking,
		};

		/// <summary>
		/// Holds the widgets for one tab; m_tabParamArray is indexed by eTab, so it needs one entry
		/// per tab in enum order.
		/// </summary>
		[System.Serializable]
		public class tab_param_t
		{
			public GameObject		m_rootObj;
			public UIButton			m_button;		// 無効にするためのボタン
			public UIGrid			m_grid;
			public UICenterOnChild	m_centerOnChild;
			public UIScrollView		m_scrollView;

			public void Clear()
			{
				// 一度listに追加して、ForEachでまとめて消す.
				var	go_list = new List<GameObject>();

				// Children are gathered first so the loop reads a fixed list instead of the grid's
				// live child list while objects are being destroyed.
				for( int i=0 ; i<m_grid.transform.childCount ; i++ )
				{
					go_list.Add(m_grid.transform.GetChild(i).gameObject);
				}

				go_list.ForEach(go => GameObject.Destroy(go));
			}

			public void ResetScrollView()
			{
				m_grid.Reposition();
				m_scrollView.ResetPosition();
				m_scrollView.InvalidateBounds();
			}
			
			/// <summary>
			/// Snaps the scroll view to the given cell by applying a very strong spring and then
			/// zero strength, and after one frame clamps the view inside its bounds. Without a
			/// centring component, it does nothing.
			/// </summary>
			public IEnumerator RoutineCentering(Transform in_transform)
			{
				if( m_centerOnChild != null )
				{
					m_centerOnChild.springStrength	= 100000f;
					m_centerOnChild.CenterOn(in_transform);
					m_centerOnChild.springStrength	= 0f;
					yield return null;
					m_scrollView.RestrictWithinBounds(true);
				}
			}

		};


		[Header("- HomeEventRanking2Tab")]
		public UILabel	m_rankingLabel;

		[Space(8)]
		public GameObject			m_cellPrefab;

		[Space(8)]
		[ArrayEnumLabel(typeof(eTab))]
		public tab_param_t[]		m_tabParamArray;

		Telrorex.Network.EventRankingData[]	m_rankingDataArray;
		Telrorex.Network.EventRankingData	m_myRankingData;
		string								m_unitStr;
		/// <summary>
		/// Set by routine_load_ranking_data when the server request fails; routine_tab_activate
		/// checks it right after the load.
		/// </summary>
		bool								m_loadFailed;



		/// <summary>
		/// UI用Awake.
		/// </summary>
		protected sealed override void UiAwake()
		{
			base.UiAwake();

			m_rankingLabel.text	= string.Empty;
		}

		/// <summary>
		/// 準備開始処理.
		/// </summary>
		protected sealed override void onStartPreparing()
		{
			StartCoroutine(routine_prepare());
		}



		// タブ切り替え
		public void OnClickTop100()
		{
			StartCoroutine(routine_tab_activate(eTab.Top100));
		}

		// タブ切り替え
		public void OnClickMyRanking()
		{
			StartCoroutine(routine_tab_activate(eTab.MyRanking));
		}

		// ボーナスボタン押下.
		public void OnClickBonus()
		{
			HomeCommon.Event.OpenWebView_RewardRanking("EVENT_RANKING_BONUS_TITLE");
		}




		/// <summary>
		/// 準備.
		/// </summary>
		private IEnumerator routine_prepare()
		{
			// 初期状態:Top100
			yield return StartCoroutine(routine_tab_activate(eTab.Top100));

			// 準備完了.
			selfPrepared	= true;
		}


		/// <summary>
		/// Routine：タブの有効化処理
		/// </summary>
		private IEnumerator routine_tab_activate(eTab in_tab)
		{
			// 旧表示を押せなくする.
			Array.ForEach(m_tabParamArray, t => t.m_button.isEnabled = false);

			// ---- ランキングデータ取得 ---- //
			yield return StartCoroutine(routine_load_ranking_data(in_tab));
			// A failed load keeps the old tab on screen and re-enables every button so the player
			// can try again.
			if( m_loadFailed )
			{
				// 取得失敗時は表示を変えず、ボタンを押せるように戻す.
				Array.ForEach(m_tabParamArray, t => t.m_button.isEnabled = true);
				yield break;
			}

			// ---- セル作成 ---- //

			// 全部消す.
			Array.ForEach(m_tabParamArray, t => t.m_rootObj.SetActive(false));
			var tab_param = m_tabParamArray[(int)in_tab];
			// Only the chosen tab's grid is emptied; the other tab's old cells stay in place but
			// are hidden.
			tab_param.Clear();
			tab_param.ResetScrollView();


			// GameObject.Destroy takes effect at the end of the frame, so waiting one frame lets
			// the cleared cells disappear before new ones are added to the grid.
			yield return null;


			// 新表示を有効化.
			tab_param.m_rootObj.SetActive(true);

			// 生成
			var cell_list = new List<HomeEventRankingCell>();
			foreach( var ranking_data in m_rankingDataArray )
			{
				var go = SingletonBase<UiManager>.Instance.Instantiate(m_cellPrefab, UiManager.TAG_DEFAULT, tab_param.m_grid.transform);
				var cell = go.GetComponent<HomeEventRankingCell>();
				// The player's own row is drawn highlighted when its user id matches my_ranking.
				cell.SetRankingData(ranking_data, m_unitStr, m_myRankingData!=null ? m_myRankingData.user_id == ranking_data.user_id:false);
				cell_list.Add(cell);
			}

			tab_param.ResetScrollView();

			// 自分の順位取得.
			if( m_myRankingData != null )
			{
				// If the rank has no valid value, the label shows the "--" fallback passed to
				// SetRankStr.
				HomeCommon.Event.SetRankStr(m_rankingLabel, "EVENT_RANKING_MEDAL_NOW_RANK_FORMAT", m_myRankingData.rank, "--");

				// Looks for a cell component on the window object itself; when none is attached,
				// the summary row is skipped.
				var my_ranking_cell = GetComponent<HomeEventRankingCell>();
				if( my_ranking_cell != null )
				{
					my_ranking_cell.SetRankingData(m_myRankingData, m_unitStr, true);
				}
			}

			// スクロール
			if( in_tab == eTab.MyRanking && m_myRankingData != null )
			{
				var idx = cell_list.FindIndex((HomeEventRankingCell cell) => cell.userId==m_myRankingData.user_id);
				if( idx >= 0 )
				{
					// The routine waits for RoutineCentering to finish, so the buttons are
					// re-enabled only after the scroll has been clamped.
					yield return StartCoroutine( tab_param.RoutineCentering(cell_list[idx].transform) );
				}
			}

			// 押せなくしたボタンを戻す. 選択中のタブのボタンは押せないままにする
			for( int i = 0; i < m_tabParamArray.Length; ++ i )
			{
				// The selected tab's button stays disabled, so pressing the current tab again does
				// nothing; after MyRanking, for example, only the Top100 button is enabled.
				m_tabParamArray[i].m_button.isEnabled = ( i != (int)in_tab );
			}
		}

		/// <summary>
		/// Routine：ランキングデータのロード
		/// </summary>
		private IEnumerator routine_load_ranking_data(eTab in_tab)
		{
			//ランキングを取得する
			m_loadFailed = false;
			// With no event id, nothing is requested and the ranking data from the previous load
			// is used.
			int event_id = Telrorex.TelrorexComm.Event.eventId;
			if( event_id > 0 )
			{
				// サーバからデータを取得.
				var	comm	= GetComponent<Framework.SimServerComm>();
				comm.RequestComm(
					Telrorex.Network.GameEventRankingInfoRequest.Create(event_id, in_tab == eTab.MyRanking ? (int)Telrorex.Network.GameDef.eEVENT_RANKING_TYPE.MY_RANKING:(int)Telrorex.Network.GameDef.eEVENT_RANKING_TYPE.TOP_RANKING),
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
				if( !comm.isSuccess ){
					m_loadFailed = true;
					yield break;
				}
			}

			//単位を取得
			if( TelrorexComm.Event.eventType == GameDef.eEVENT_TYPE.COLLECTION )
			{
				// Unit text comes from the event base only for collection events; for other events
				// it is cleared.
				m_unitStr = TelrorexComm.networkData.eventBase.unit_str;
			}
			else
			{
				m_unitStr = string.Empty;
			}
		}
	}
}
