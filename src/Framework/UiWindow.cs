using System.Collections;
using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Base of every screen and pop-up. The engine's Awake, Start, Update and OnDestroy come to the
	/// subclass as UiAwake, UiStart, UiUpdate and UiOnDestroy. Opening runs after UiStart:
	/// onStartPreparing (by default the window is prepared at once; a window that loads its content
	/// sets selfPrepared itself when done), then onPrepared, the open animation of every
	/// UiAnimatorController under the window, and UiOnOpen, after which Opened and Touchable are
	/// true. Closing runs UiOnClose and the close animation and destroys the window. UiManager opens
	/// and closes the windows it made, one command at a time; a window it did not make opens itself
	/// after UiStart and closes itself on Close.
	/// </summary>
	public class UiWindow : MonoBehaviour
	{
		private UiHandle m_handle;
		private bool m_selfPrepared;
		private bool m_opened;
		private bool m_touchable;
		private bool m_started;
		private bool m_closing;

		/// <summary>Set by the window once its content is ready; it opens only after that.</summary>
		protected bool selfPrepared
		{
			get { return m_selfPrepared; }
			set { m_selfPrepared = value; }
		}

		/// <summary>True from the end of the open animation until closing starts.</summary>
		public bool Opened
		{
			get { return m_opened; }
		}

		/// <summary>Whether the window takes touches; it does once opened, and not while closing.</summary>
		public bool Touchable
		{
			get { return m_touchable; }
			set { m_touchable = value; }
		}

		/// <summary>The handle UiManager gave the window; null for a window it did not make.</summary>
		internal UiHandle handle
		{
			get { return m_handle; }
			set { m_handle = value; }
		}

		//============================================
		//		Engine messages
		//--------------------------------------------

		void Awake()
		{
			onFrameworkAwake();
			UiAwake();
		}

		void Start()
		{
			m_started = true;
			UiStart();
			if (m_handle == null)
			{
				StartCoroutine(open_routine());
			}
		}

		void Update()
		{
			UiUpdate();
		}

		void OnDestroy()
		{
			UiOnDestroy();
			if (m_handle != null)
			{
				UiManager.on_ui_destroyed(m_handle);
			}
		}

		//============================================
		//		Overridable
		//--------------------------------------------

		protected virtual void UiAwake()
		{
		}

		protected virtual void UiStart()
		{
		}

		protected virtual void UiUpdate()
		{
		}

		protected virtual void UiOnDestroy()
		{
		}

		protected virtual void onStartPreparing()
		{
			selfPrepared = true;
		}

		protected virtual void onPrepared()
		{
		}

		protected virtual void UiOnOpen()
		{
		}

		protected virtual void UiOnClose()
		{
		}

		/// <summary>Before UiAwake, for what the framework's own subclasses set up.</summary>
		internal virtual void onFrameworkAwake()
		{
		}

		/// <summary>After the close animation, just before the window is destroyed.</summary>
		internal virtual void onFrameworkClosed()
		{
		}

		//============================================
		//		Public Function
		//--------------------------------------------

		/// <summary>Closes the window: through UiManager when it made the window, at once otherwise.</summary>
		public virtual void Close()
		{
			if (m_handle != null)
			{
				UiManager.CommandReq(this, UiManager.eCommand.Close);
			}
			else if (!m_closing)
			{
				StartCoroutine(close_routine());
			}
		}

		//============================================
		//		Opening and closing
		//--------------------------------------------

		internal IEnumerator open_routine()
		{
			while (this != null && !m_started && !m_closing)
			{
				yield return null;
			}
			if (this == null || m_closing)
			{
				yield break;
			}

			onStartPreparing();
			while (this != null && !m_selfPrepared && !m_closing)
			{
				yield return null;
			}
			if (this == null || m_closing)
			{
				yield break;
			}

			onPrepared();
			yield return play_animation(true);
			if (this == null || m_closing)
			{
				yield break;
			}

			m_opened = true;
			m_touchable = true;
			UiOnOpen();
		}

		internal IEnumerator close_routine()
		{
			if (m_closing)
			{
				yield break;
			}
			m_closing = true;
			m_opened = false;
			m_touchable = false;
			UiOnClose();

			yield return play_animation(false);
			if (this == null)
			{
				yield break;
			}

			onFrameworkClosed();
			Destroy(gameObject);
		}

		private IEnumerator play_animation(bool in_open)
		{
			UiAnimatorController[] controllers = GetComponentsInChildren<UiAnimatorController>();
			foreach (UiAnimatorController controller in controllers)
			{
				if (in_open)
				{
					controller.Open();
				}
				else
				{
					controller.Close();
				}
			}

			bool playing = true;
			while (playing)
			{
				playing = false;
				foreach (UiAnimatorController controller in controllers)
				{
					if (controller != null && controller.IsPlaying)
					{
						playing = true;
					}
				}
				if (playing)
				{
					yield return null;
				}
			}
		}
	}
}
