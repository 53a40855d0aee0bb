/*
 * Fills a scroll view with fixed placeholder events. On Awake, one prefab instance is created
 * under m_eventRoot for each m_tmp_event entry, and its HomeEventItem title and content labels are
 * set. After all entries are added, the grid is repositioned and the scroll view is reset once.
 */
using UnityEngine;
using Framework;
using DG.Tweening;

namespace Telrorex
{
	/**
	 * @brief イベントスクロールビュー
	 */
	public class HomeEvent : MonoBehaviour
	{
		// イベント情報のプレハブ
		public GameObject				m_eventPrefab;
		public Transform				m_eventRoot;

		public UIScrollView				m_scrollView;
		public UIGrid					m_grid;


		/**
		 * @brief インスペクタには表示しない
		 */
		tmp_event[] m_tmp_event = new tmp_event[]
		{
			new tmp_event("イベント1", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント2", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント3", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント4", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント5", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント6", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント7", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント8", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベント9", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントA", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントB", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントC", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントD", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントE", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントF", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントG", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントH", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントI", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントJ", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
			new tmp_event("イベントK", "テストテストテストテストテストテストテストテストテストテストテストテストテストテスト"),
		};
		/// <summary>
		/// A plain title and content pair, used only to seed the list in initialize_event.
		/// </summary>
		struct tmp_event
		{
			public string title;
			public string content;
			public tmp_event(string in_title, string in_content)
			{
				title	= in_title;
				content	= in_content;
			}
		}


		/**
		 * メソッド群
		 */
		void Awake()
		{
			// Building in Awake means the rows exist before any Start runs.
			initialize_event();
		}
		void Start(){}
		void Update(){}
		void OnDestroy(){}
		void initialize_event()
		{
			//
			// NOTE : テスト用のイベントを一覧に並べる
			//
			foreach( tmp_event evt in m_tmp_event )
			{
				GameObject go = UiManager.Instance.Instantiate( m_eventPrefab, UiManager.TAG_DEFAULT, m_eventRoot );
				// Assumes m_eventPrefab carries a HomeEventItem; otherwise comp is null and the
				// label writes throw.
				HomeEventItem comp = go.GetComponent<HomeEventItem>();
				comp.m_title.text	= evt.title;
				comp.m_content.text	= evt.content;
			}

			//
			// NOTE : グリッドオブジェクトのリスト追加のトリガーを、外からかけています
			// 　　　 もしかしたらパフォーマンスの向上が期待できるかもなので、 
			// 　　　 このままにしておく。
			//
			m_grid.Reposition();
			// Runs after Reposition, so the scroll view resets against the final layout.
			m_scrollView.ResetPosition();
		}
	}
}
