using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Dialog with one mission's details (the message is set by UiDialogFactory.OpenOrder): its
	/// title (the mission's own, else the list's title for the kind of mission), progress, prize
	/// and whether it is cleared.
	/// </summary>
	public class HomeOrderDialog : UiDialog
	{
		[SerializeField]
		[Header("- HomeOrderDialog")]
		private UILabel m_progressLabel;
		[SerializeField]
		private UISprite m_prizeSprite;
		[SerializeField]
		private UILabel m_prizeNameLabel;
		[SerializeField]
		private UILabel m_prizeNumLabel;
		[SerializeField]
		private GameObject m_clearObj;

		private int m_missionType;
		private MissionData m_refData;

		/// <summary>A HomeMissionTop.eMissionType value; set it before RefData.</summary>
		public int MissionType
		{
			get { return m_missionType; }
			set { m_missionType = value; }
		}

		public MissionData RefData
		{
			get { return m_refData; }
			set
			{
				m_refData = value;

				if (!string.IsNullOrEmpty(value.title))
				{
					title = value.title;
				}
				else
				{
					title = LocalizationManager.Get(m_missionType == (int)HomeMissionTop.eMissionType.Limited ? "SELECT_ITEM_EVENT_MISSION_TITLE" : "MISSION_DAILY");
				}

				m_progressLabel.text = Mathf.Min(value.value, value.clear_value).ToString("#,0") + "/" + value.clear_value.ToString("#,0");

				GameDef.ePRIZE_TYPE prize_type = (GameDef.ePRIZE_TYPE)value.prize_type;
				m_prizeSprite.spriteName = HomeStatics.PrizeNameToSpriteName(prize_type, value.prize_id);
				m_prizeNameLabel.text = HomeStatics.PrizeTypeToPrizeName(prize_type, value.prize_id);
				m_prizeNumLabel.text = value.prize_num.ToString("#,0");

				m_clearObj.SetActive(value.is_clear > 0);
			}
		}
	}
}
