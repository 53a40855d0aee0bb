using System.Collections;

namespace Framework
{
	/// <summary>
	/// The handle of a dialog that UiManager opened. The dialog answers by setting Result (its Yes,
	/// No and Confirmation buttons do so and close it); it waits for a response until it has an
	/// answer or is closed without one.
	/// </summary>
	public class UiDialogHandle : UiHandle
	{
		public enum eResult
		{
			None,
			Yes,
			No,
			Confirmation,
		}

		private eResult m_result = eResult.None;

		public new UiDialog Instance
		{
			get { return m_instance as UiDialog; }
		}

		public eResult Result
		{
			get { return m_result; }
			set { m_result = value; }
		}

		public bool IsWaitingForResponse
		{
			get { return !m_closed && m_result == eResult.None; }
		}

		/// <summary>Runs until the dialog has answered or closed.</summary>
		public IEnumerator WaitForResponse()
		{
			while (IsWaitingForResponse)
			{
				yield return null;
			}
		}

		/// <summary>Runs until the dialog has closed.</summary>
		public IEnumerator WaitForClose()
		{
			while (!m_closed)
			{
				yield return null;
			}
		}

		/// <summary>Closes the dialog without an answer (a Result already set stays).</summary>
		public void Close()
		{
			UiDialog dialog = Instance;
			if (dialog != null)
			{
				dialog.Close();
			}
		}
	}
}
