using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// One button of the room menu. Initialize gives it its id with its label and icon; a tap
	/// while it is enabled hands the id to RoomSequence.
	/// </summary>
	public class RoomMenuButton : MonoBehaviour
	{
		[SerializeField] private UIButton m_button;
		[SerializeField] private UILabel m_label;
		[SerializeField] private UISprite m_iconSprite;

		private RoomDef.eMenuButton m_menuButton = RoomDef.eMenuButton.None;
		private bool m_isEnable = true;

		public RoomDef.eMenuButton menuButton
		{
			get { return m_menuButton; }
		}

		public void Initialize(RoomDef.MenuButtonParam in_param)
		{
			m_menuButton = in_param.menuButton;

			if (m_label != null && !string.IsNullOrEmpty(in_param.labelKey))
			{
				m_label.text = LocalizationManager.Get(in_param.labelKey);
			}
			if (m_iconSprite != null && !string.IsNullOrEmpty(in_param.spriteName))
			{
				m_iconSprite.spriteName = in_param.spriteName;
			}

			SetButtonEnable(true);
		}

		public void SetButtonEnable(bool in_onoff)
		{
			m_isEnable = in_onoff;
			if (m_button != null)
			{
				m_button.isEnabled = in_onoff;
			}
		}

		public void OnClick()
		{
			if (m_isEnable)
			{
				RoomSequence.PushMenuButton(m_menuButton);
			}
		}
	}
}
