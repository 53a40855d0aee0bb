using System.Collections;
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// Window that asks whether to take the entered name (change_name). Yes sends it to the server
	/// (GameUserRename); once the server has taken it, the player's data is updated (the home status
	/// shows the new name) and the window is finished with ok. No finishes without ok, so the
	/// caller goes back to the input. A failed request leaves the window open for another try.
	/// </summary>
	public class UIPlayerNameOK : UiWindow
	{
		[SerializeField]
		[Header("- UIPlayerNameOK")]
		private UILabel m_nameLabel;
		[SerializeField]
		private UIButton m_yesButton;
		[SerializeField]
		private UIButton m_noButton;

		private bool m_prepared;
		private bool m_finished;
		private bool m_ok;
		private bool m_sending;
		private string m_changeName = string.Empty;

		/// <summary>True once the window is ready to take the name.</summary>
		public bool Prepared
		{
			get { return m_prepared; }
		}

		public string change_name
		{
			get { return m_changeName; }
			set
			{
				m_changeName = value ?? string.Empty;
				m_nameLabel.text = m_changeName;
			}
		}

		public bool finished
		{
			get { return m_finished; }
		}

		/// <summary>True when the server has taken the name.</summary>
		public bool ok
		{
			get { return m_ok; }
		}

		protected override void UiAwake()
		{
			base.UiAwake();
			if (m_yesButton != null)
			{
				m_yesButton.onClick.Add(new EventDelegate(OnClickYes));
			}
			if (m_noButton != null)
			{
				m_noButton.onClick.Add(new EventDelegate(OnClickNo));
			}
		}

		protected override void onPrepared()
		{
			m_prepared = true;
		}

		public void OnClickYes()
		{
			if (!m_finished && !m_sending)
			{
				StartCoroutine(routine_rename());
			}
		}

		public void OnClickNo()
		{
			if (!m_finished && !m_sending)
			{
				m_ok = false;
				m_finished = true;
			}
		}

		private IEnumerator routine_rename()
		{
			m_sending = true;

			GameUserRenameResponse rename_response = null;
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.RequestComm(GameUserRenameRequest.Create(m_changeName), (bool success, ServerWebResponse response) =>
			{
				if (success)
				{
					rename_response = response as GameUserRenameResponse;
				}
			});
			while (comm.isCommunicating)
			{
				yield return null;
			}
			Destroy(comm);

			m_sending = false;

			if (rename_response != null)
			{
				TelrorexComm.networkData.Set(rename_response);
				m_ok = true;
				m_finished = true;
			}
		}
	}
}
