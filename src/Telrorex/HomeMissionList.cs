using System.Collections.Generic;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Window listing missions of one kind: one HomeOrderCell per entry of MissionDataList, in
	/// order, or the empty notice when there is none (also when the mission list request failed
	/// and MissionListResponse is null). The three properties are set right after the window is
	/// opened; the list is built when it prepares.
	/// </summary>
	public class HomeMissionList : UiWindow
	{
		[SerializeField]
		[Header("- HomeMissionList")]
		private GameObject m_cellPrefab;
		[SerializeField]
		private UIGrid m_grid;
		[SerializeField]
		private UIScrollView m_scrollView;
		[SerializeField]
		private GameObject m_emptyObj;
		[SerializeField]
		private UILabel m_titleLabel;

		public GameMissionListResponse MissionListResponse { get; set; }
		public List<MissionData> MissionDataList { get; set; }
		public HomeMissionTop.eMissionType MissionType { get; set; }

		protected override void onStartPreparing()
		{
			m_titleLabel.text = LocalizationManager.Get(MissionType == HomeMissionTop.eMissionType.Limited ? "SELECT_ITEM_EVENT_MISSION_TITLE" : "MISSION_DAILY");

			List<MissionData> list = MissionDataList ?? new List<MissionData>();
			foreach (MissionData data in list)
			{
				GameObject obj = UiManager.Instance.Instantiate(m_cellPrefab, UiManager.TAG_DEFAULT, m_grid.transform);
				obj.GetComponent<HomeOrderCell>().SetMissionData(MissionType, data);
			}
			m_emptyObj.SetActive(list.Count == 0);

			m_grid.Reposition();
			if (m_scrollView != null)
			{
				m_scrollView.ResetPosition();
			}

			selfPrepared = true;
		}
	}
}
