/*
 * Opens the information web view once the home screen is initialized, no command is running and
 * any title curtain is open. When the window wakes, it records the information UID if the view's
 * toggle is on. It then waits for HomeManager to go idle and pops the UI. On destroy, it clears
 * HomeManager's child-busy state.
 */
using UnityEngine;
using System.Collections;
using Telrorex;
using Framework;

namespace Telrorex
{
	public class HomeOshiraseManager : SingletonBase<HomeOshiraseManager>
	{
		private UiHandle m_handle;

		#region Monobehaviour

		private void Start ()
		{
			StartCoroutine (routine_open_window ());
		}
		#endregion

		#region SingletonBase Implementation

		protected override void OnSingletonAwake ()
		{
		}

		protected override void OnSingletonDestroy ()
		{
			if (HomeManager.Instance != null) {
				HomeManager.Instance.ClearChildBusy ();
			}
		}
		#endregion

		#region Public Method_EventCallback

		/// <summary>
		/// m_handle is set only at the end of routine_open_window, so the UID step is skipped if
		/// this runs before the view has opened.
		/// </summary>
		private void OnUiWindowWake() {
			if (m_handle != null) {
				WindowWebView window = m_handle.Instance as WindowWebView;
				if(window != null) {
					if(window._toggle.value) {
						HomeManager.Instance.SetOshiraseUID();
					}
				}
			}

			StartCoroutine(wait_busy());
		}

		#endregion

		#region Private Method

		private IEnumerator routine_open_window ()
		{
			// Polls once per frame. Opening the view while HomeManager is uninitialized or busy
			// would race with its command queue.
			while (!HomeManager.isInitialized || HomeManager.Instance.isCommandExecuting) {
				yield return null;
			}

			if (TitleCurtain.Instance != null) {
				while (!TitleCurtain.isOpen) {
					yield return null;
				}

				// The extra half-second delay applies only when a curtain exists. Without one, the
				// view opens as soon as HomeManager is ready.
				yield return new WaitForSeconds (0.5f);
			}

			m_handle = UiWindowFactory.OpenWebView (Localization.Get ("MENU_INFO"), Telrorex.TelrorexComm.networkData.GetURL (Telrorex.NetworkData.eURL.Information), null, true, null, true);
		}

		/// <summary>
		/// Pops the UI only after any running HomeManager command has finished.
		/// </summary>
		private IEnumerator wait_busy ()
		{
			while (HomeManager.Instance.isCommandExecuting) {
				yield return null;
			}

			HomeManager.PopUiReq ();
		}

		#endregion
	}
}
