using UnityEngine;

namespace Framework
{
	/// <summary>
	/// A window that asks something and is answered. It shows a title and a message; its Yes, No
	/// and Confirmation buttons call OnSelectYes, OnSelectNo and OnSelectConfirmation, which play
	/// the UI sound, give the answer to the handle (see UiDialogHandle) and close the dialog. The
	/// first answer counts. onClose is called when the dialog has closed.
	/// </summary>
	public class UiDialog : UiWindow
	{
		//============================================
		//		Inspector
		//--------------------------------------------
		[SerializeField]
		[Header("- Framework.UiDialog")]
		protected UILabel _title;

		[SerializeField]
		protected UILabel _message;

		[SerializeField]
		private UIButton _yesButton;

		[SerializeField]
		private UIButton _noButton;

		[SerializeField]
		private UIButton _confirmationButton;

		//============================================
		//		Public Field
		//--------------------------------------------

		public System.Action onClose;

		private bool m_answered;

		public string title
		{
			get { return _title != null ? _title.text : string.Empty; }
			set
			{
				if (_title != null)
				{
					_title.text = value ?? string.Empty;
				}
			}
		}

		public string message
		{
			get { return _message != null ? _message.text : string.Empty; }
			set
			{
				if (_message != null)
				{
					_message.text = value ?? string.Empty;
				}
			}
		}

		/// <summary>The font the message is drawn with, for checking which characters it can draw.</summary>
		public Font message_ttf
		{
			get { return _message != null ? _message.trueTypeFont : null; }
		}

		//============================================
		//		Buttons
		//--------------------------------------------

		public virtual void OnSelectYes()
		{
			PlaySE(UiConfig.eSE.Yes);
			set_result(UiDialogHandle.eResult.Yes);
		}

		public virtual void OnSelectNo()
		{
			PlaySE(UiConfig.eSE.No);
			set_result(UiDialogHandle.eResult.No);
		}

		public virtual void OnSelectConfirmation()
		{
			PlaySE(UiConfig.eSE.Yes);
			set_result(UiDialogHandle.eResult.Confirmation);
		}

		//============================================
		//		Protected Function
		//--------------------------------------------

		protected void PlaySE(UiConfig.eSE in_se)
		{
			string se_name;
			if (UiConfig.SE.TryGetValue(in_se, out se_name) && !string.IsNullOrEmpty(se_name))
			{
				SeManagerBase.Play(se_name);
			}
		}

		/// <summary>Answers (once) and closes the dialog.</summary>
		protected void set_result(UiDialogHandle.eResult in_result)
		{
			if (m_answered)
			{
				return;
			}
			m_answered = true;

			UiDialogHandle dialog_handle = handle as UiDialogHandle;
			if (dialog_handle != null)
			{
				dialog_handle.Result = in_result;
			}
			Close();
		}

		internal override void onFrameworkAwake()
		{
			add_click(_yesButton, OnSelectYes);
			add_click(_noButton, OnSelectNo);
			add_click(_confirmationButton, OnSelectConfirmation);
		}

		internal override void onFrameworkClosed()
		{
			if (onClose != null)
			{
				onClose();
			}
		}

		private static void add_click(UIButton in_button, EventDelegate.Callback in_callback)
		{
			if (in_button != null)
			{
				in_button.onClick.Add(new EventDelegate(in_callback));
			}
		}
	}
}
