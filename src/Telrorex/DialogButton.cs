/*
 * Single-button dialog whose caption setter writes the assigned label, does nothing when none is
 * assigned, and turns null into an empty string.
 */
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// ボタン1つダイアログ
	/// </summary>
    public class DialogButton : Framework.UiDialog
    {
		//-----[Inspector]

		public UILabel	m_button;

		//-----[Property]

		public string button
		{
			set
			{
				if( m_button != null )
				{
					m_button.text = value ?? string.Empty;
				}
			}
		}
    }
}
