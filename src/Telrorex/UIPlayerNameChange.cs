using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// Dialog telling the player that the name has changed: it shows the new name, and a note that
	/// the name shown in parties changes too when isPartyNameChage is set.
	/// </summary>
	public class UIPlayerNameChange : UiDialog
	{
		[SerializeField]
		[Header("- UIPlayerNameChange")]
		private UILabel m_nameLabel;
		[SerializeField]
		private GameObject m_partyNameChangeObj;

		public string NewPlayerName
		{
			set { m_nameLabel.text = value ?? string.Empty; }
		}

		public bool isPartyNameChage
		{
			set
			{
				if (m_partyNameChangeObj != null)
				{
					m_partyNameChangeObj.SetActive(value);
				}
			}
		}
	}
}
