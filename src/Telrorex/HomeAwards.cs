using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Window of the awards: one icon per award of the master data, in its order. Pushing an icon
	/// shows that award's name; on opening the award set by the player (userID) in the weekly
	/// ranking is shown. userID is set right after the window is opened; the icons are made when it
	/// prepares.
	/// </summary>
	public class HomeAwards : UiWindow
	{
		[SerializeField]
		[Header("- HomeAwards")]
		private GameObject m_iconPrefab;
		[SerializeField]
		private UIGrid m_grid;
		[SerializeField]
		private UIScrollView m_scrollView;
		[SerializeField]
		private UILabel m_nameLabel;

		public int userID { get; set; }

		protected override void onStartPreparing()
		{
			foreach (AwardBase award in TelrorexComm.networkData.awardBaseList)
			{
				GameObject obj = UiManager.Instance.Instantiate(m_iconPrefab, UiManager.TAG_DEFAULT, m_grid.transform);
				UiAwardIcon icon = obj.GetComponent<UiAwardIcon>();
				icon.Id = award.id;
				icon.Parent = this;
				icon.Path = award.file_name;
			}
			m_grid.Reposition();
			if (m_scrollView != null)
			{
				m_scrollView.ResetPosition();
			}

			m_nameLabel.text = string.Empty;
			NetworkData.ranking_data_t own = TelrorexComm.networkData.weeklyScoreList.Find(d => d.user_id == userID);
			if (own != null && own.ranking_tbl_set_award_id > 0)
			{
				OnPush(own.ranking_tbl_set_award_id);
			}

			selfPrepared = true;
		}

		/// <summary>Shows the name of the award with that id (nothing for an id the master data lacks).</summary>
		public void OnPush(int in_id)
		{
			AwardBase award = TelrorexComm.networkData.awardBaseList.Find(a => a.id == in_id);
			m_nameLabel.text = (award != null) ? award.names[LocalizationManager.GetLanguageId()] : string.Empty;
		}
	}
}
