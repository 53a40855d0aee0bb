using UnityEngine;

namespace Telrorex
{
	/// <summary>The instruction of a tutorial lesson: a pop-in window with the lesson's text.</summary>
	public class UiTutorialInstruction : UiPopInWindowCtrl
	{
		public UILabel m_messageLabel;

		/// <summary>Shows the text of the localization key in_key.</summary>
		public void SetMessage( string in_key )
		{
			m_messageLabel.text = Framework.LocalizationManager.Get( in_key );
		}
	}
}
