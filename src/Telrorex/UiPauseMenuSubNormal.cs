/*
 * Inspector references to the pause panel's buttons, quit label, volume sliders and step labels.
 * OnOpen is an empty per-opening hook.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	//! ポーズメニュー:通常用
	public class UiPauseMenuSubNormal : MonoBehaviour
	{
		public UIButton m_cotinueButton;

		[Space(8)]
		public UIButton m_quitButton;

		public UILabel m_quitButtonLabel;

		[Space(8)]
		public UISlider m_volumeSliderBGM;

		public UILabel m_volumeLabelBGM;

		[Space(8)]
		public UISlider m_volumeSliderSE;

		public UILabel m_volumeLabelSE;

		public virtual void OnOpen()
		{
		}
	}
}
