using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Window shown after a game when the player has gone up a weekly ranking (friends or rivals):
	/// the rank before and now, the high score and the ranking table it is given, one
	/// HomeFriendCell a row with the player's own row marked. RankingType and RankingTable
	/// are set right after the window is opened; it is filled when it prepares.
	/// </summary>
	public class HomeRankingUp : UiWindow
	{
		public enum eRankingType
		{
			friend,
			rival,
		}

		[SerializeField]
		[Header("- HomeRankingUp")]
		private GameObject m_friendTitleObj;
		[SerializeField]
		private GameObject m_rivalTitleObj;

		[Space(8)]
		[SerializeField]
		private UILabel m_beforeRankLabel;
		[SerializeField]
		private UILabel m_nowRankLabel;
		[SerializeField]
		private UILabel m_scoreLabel;

		[Space(8)]
		[SerializeField]
		private GameObject m_cellPrefab;
		[SerializeField]
		private UIGrid m_grid;
		[SerializeField]
		private UIScrollView m_scrollView;

		public eRankingType RankingType { get; set; }
		public RankingTable RankingTable { get; set; }

		protected override void onStartPreparing()
		{
			m_friendTitleObj.SetActive(RankingType == eRankingType.friend);
			m_rivalTitleObj.SetActive(RankingType == eRankingType.rival);

			m_beforeRankLabel.text = RankingTable.before_ranking.ToString();
			m_nowRankLabel.text = RankingTable.now_ranking.ToString();
			m_scoreLabel.text = RankingTable.high_score.ToString("#,0");

			var rows = new List<NetworkData.ranking_data_t>();
			NetworkData.SetRankingData(ref rows, RankingTable);
			for (int i = 0; i < rows.Count; i++)
			{
				GameObject obj = UiManager.Instance.Instantiate(m_cellPrefab, UiManager.TAG_DEFAULT, m_grid.transform);
				HomeFriendCell cell = obj.GetComponent<HomeFriendCell>();
				cell.m_ref_data = rows[i];
				cell.rankingKind = TelrorexHome.eRankingKind.Friend;
				cell.isMyself = (rows[i].user_id == TelrorexComm.userData.user_id);
			}

			m_grid.Reposition();
			if (m_scrollView != null)
			{
				m_scrollView.ResetPosition();
			}

			selfPrepared = true;
		}
	}
}
