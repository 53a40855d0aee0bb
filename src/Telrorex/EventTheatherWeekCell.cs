using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Home cell of the weekly friend ranking event: the points gathered, the points of the next
	/// reward step and a gauge of the one against the other.
	/// </summary>
	public class EventTheatherWeekCell : MonoBehaviour
	{
		[SerializeField] private UILabel m_pointLabel;
		[SerializeField] private UILabel m_nextClearPointLabel;
		[SerializeField] private UISprite m_gaugeSprite;

		private FriendRankingEventData m_evData;

		public FriendRankingEventData ev_data
		{
			get { return m_evData; }
			set
			{
				m_evData = value;

				m_pointLabel.text = value.point.ToString("#,0");
				m_nextClearPointLabel.text = value.next_clear_point.ToString("#,0");
				m_gaugeSprite.fillAmount = (value.next_clear_point > 0) ? Mathf.Clamp01((float)value.point / value.next_clear_point) : 1.0f;
			}
		}
	}
}
