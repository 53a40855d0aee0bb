using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// Window where the player types a name (first play and renaming from the menu). The caller
	/// waits for Prepared, may put a name in beforehand (user_name), then waits for confirmed and
	/// reads user_name. OK confirms a name that is not blank, with the characters the label's font
	/// cannot draw and those of four UTF-8 bytes or more replaced by '?'.
	/// </summary>
	public class UIPlayerNameInput : UiWindow
	{
		[SerializeField]
		[Header("- UIPlayerNameInput")]
		private UIInput m_input;
		[SerializeField]
		private UIButton m_okButton;

		[Space(8)]
		[SerializeField]
		private GameObject m_firstPlayObj;
		[SerializeField]
		private GameObject m_nameChangeObj;

		private bool m_prepared;
		private bool m_confirmed;
		private bool m_isFirstPlay;

		/// <summary>True once the window is ready to take a name.</summary>
		public bool Prepared
		{
			get { return m_prepared; }
		}

		public string user_name
		{
			get { return m_input.value; }
			set { m_input.value = value ?? string.Empty; }
		}

		/// <summary>Shows the first-play texts, or the rename texts.</summary>
		public bool isFirstPlay
		{
			get { return m_isFirstPlay; }
			set
			{
				m_isFirstPlay = value;
				if (m_firstPlayObj != null)
				{
					m_firstPlayObj.SetActive(value);
				}
				if (m_nameChangeObj != null)
				{
					m_nameChangeObj.SetActive(!value);
				}
			}
		}

		public bool confirmed
		{
			get { return m_confirmed; }
		}

		protected override void UiAwake()
		{
			base.UiAwake();
			if (m_okButton != null)
			{
				m_okButton.onClick.Add(new EventDelegate(OnClickOK));
			}
		}

		protected override void onPrepared()
		{
			m_prepared = true;
		}

		/// <summary>The input's change event: keeps only characters that can be shown and sent.</summary>
		public void CheckValidation()
		{
			if (string.IsNullOrEmpty(m_input.value))
			{
				return;
			}
			Font font = (m_input.label != null) ? m_input.label.trueTypeFont : null;
			m_input.value = Util.purify_UTF8_3byte_over_characters(FontUtil.ReplaceUndrawable(font, m_input.value, '?'), '?');
		}

		public void OnClickOK()
		{
			if (m_confirmed)
			{
				return;
			}

			CheckValidation();
			string entered = (m_input.value ?? string.Empty).Trim();
			if (entered.Length == 0)
			{
				return;
			}

			m_input.value = entered;
			m_confirmed = true;
		}
	}
}
