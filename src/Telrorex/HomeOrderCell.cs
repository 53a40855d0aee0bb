using System;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// One mission (order) in a list: its title and text, progress, prize, clear mark and, while
	/// it runs out, the time left. A tap opens the order dialog for it.
	/// </summary>
	public class HomeOrderCell : MonoBehaviour
	{
		[SerializeField] private UILabel m_titleLabel;
		[SerializeField] private UILabel m_messageLabel;
		[SerializeField] private UILabel m_progressLabel;

		[Space(8)]
		[SerializeField] private UISprite m_prizeSprite;
		[SerializeField] private UILabel m_prizeNumLabel;

		[Space(8)]
		[SerializeField] private GameObject m_clearObj;
		[SerializeField] private GameObject m_deadlineObj;
		[SerializeField] private UILabel m_deadlineLabel;

		private HomeMissionTop.eMissionType m_missionType;
		private MissionData m_missionData;

		public void SetMissionData(HomeMissionTop.eMissionType in_type, MissionData in_missionData)
		{
			m_missionType = in_type;
			m_missionData = in_missionData;

			m_titleLabel.text = in_missionData.title ?? string.Empty;
			m_messageLabel.text = in_missionData.message ?? string.Empty;
			m_progressLabel.text = Mathf.Min(in_missionData.value, in_missionData.clear_value).ToString("#,0") + "/" + in_missionData.clear_value.ToString("#,0");

			m_prizeSprite.spriteName = HomeStatics.PrizeNameToSpriteName((GameDef.ePRIZE_TYPE)in_missionData.prize_type, in_missionData.prize_id);
			m_prizeNumLabel.text = in_missionData.prize_num.ToString("#,0");

			m_clearObj.SetActive(in_missionData.is_clear > 0);

			set_deadline(in_missionData.remain_time_milli);
		}

		public void OnClick()
		{
			if (m_missionData != null)
			{
				UiDialogFactory.OpenOrder(m_missionData, (int)m_missionType);
			}
		}

		/// <summary>Days while a day or more is left, then hours, then minutes (at least 1).</summary>
		private void set_deadline(long in_remainMilli)
		{
			m_deadlineObj.SetActive(in_remainMilli > 0);
			if (in_remainMilli <= 0)
			{
				return;
			}

			TimeSpan ts = TimeSpan.FromMilliseconds(in_remainMilli);
			if (ts.Days > 0)
			{
				m_deadlineLabel.text = string.Format(LocalizationManager.Get("MISSION_REMAIN_DAYS"), ts.Days);
			}
			else if (ts.Hours > 0)
			{
				m_deadlineLabel.text = string.Format(LocalizationManager.Get("MISSION_REMAIN_HOURS"), ts.Hours);
			}
			else
			{
				m_deadlineLabel.text = string.Format(LocalizationManager.Get("MISSION_REMAIN_MINS"), Math.Max(ts.Minutes, 1));
			}
		}
	}
}
