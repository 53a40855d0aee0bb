/*
 * Extends the two-button dialog with a second message label, and on awake blanks both messages and
 * both button captions until callers fill them.
 */
using UnityEngine;

namespace Telrorex
{
    public class Dialog2Buttons2Msg : Dialog2Buttons {

		//-----[Inspector]

		[SerializeField]
		[Header( "- Dialog2Buttons2Msg" )]
		private UILabel		m_message2Label;

		//-----[Property]

		public string message2
		{
			// Reads back as empty when no label is assigned, matching the setter, which then does
			// nothing.
			get { return m_message2Label != null ? m_message2Label.text : string.Empty; }
			set
			{
				if( m_message2Label != null )
				{
					m_message2Label.text = value;
					// Tells the label its content changed so it is redrawn.
					m_message2Label.MarkAsChanged();
				}
			}
		}

		//-----[Method]

		protected override void UiAwake()
		{
			base.UiAwake();

			// UI上のstring.Emptyとして扱えれば良いので、一旦emptyを入れておく
			message = string.Empty;
			message2 = string.Empty;
			buttonYes = string.Empty;
			buttonNo = string.Empty;
		}

	}
}
