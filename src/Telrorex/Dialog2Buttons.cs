/*
 * Adds yes and no button captions to the base dialog; each setter writes its label only when that
 * label is assigned and turns null into an empty string.
 */
using UnityEngine;

namespace Telrorex {
	/// <summary>
	/// 2択ダイアログベース
	/// </summary>
	public class Dialog2Buttons : Framework.UiDialog
	{
		//-----[Inspector]

		public UILabel	m_buttonNo;
		public UILabel	m_buttonYes;

		//-----[Property]

		public string buttonNo
		{
			set
			{
				if( m_buttonNo != null )
				{
					m_buttonNo.text = value ?? string.Empty;
				}
			}
		}

		public string buttonYes
		{
			set
			{
				if( m_buttonYes != null )
				{
					m_buttonYes.text = value ?? string.Empty;
				}
			}
		}
	}
}
