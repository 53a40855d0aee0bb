/*
 * Forwards a click received on this object to the assigned skill gauge's OnClick.
 */
using UnityEngine;

namespace Telrorex
{
	public class UiSkillGaugeEventTrigger : MonoBehaviour
	{ 
		public UiSkillGauge m_skillGauge;

		public void OnClick()
		{
			m_skillGauge.OnClick();
		}
	}
}
