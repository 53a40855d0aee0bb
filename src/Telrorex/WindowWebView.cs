/*
 * Window hosting an ActionWebView. On start it shows its info key in the home ticker. Closing
 * hides the view, waits a frame, destroys it, pops the ticker text and asks UiManager to close.
 * Destruction also destroys the view if still present and removes the window handle from
 * TelrorexComm.WebViewHandle.
 */
using UnityEngine;
using System.Collections;
using Framework;

namespace Telrorex
{
	public class WindowWebView : UiWindow
    {
        [Header(" - Components")]
        public UILabel _titleLabel;
        public ActionWebView _webView;
        public UIToggle _toggle;
        public GameObject _titleBase;
        string _infoText = "INFO_CONFIRM";

        public UiWindowHandle windowHandle { get; set; }
        public string url { get { return _webView.m_URL; } set { _webView.m_URL = value; } }
        /// <summary>
        /// Must be set before UiStart reads _infoText; later changes do not reach the ticker.
        /// </summary>
        public string infoText { set { _infoText = value; } }

		protected override void UiStart()
		{
			base.UiStart();
			UiHomeInfoManager.Set(_infoText);
        }
		
		protected override void UiOnDestroy()
		{
            safe_webview_destroy();

            if (windowHandle != null) { TelrorexComm.WebViewHandle.Remove(windowHandle); windowHandle = null; }
		}
		
		public void OnPushClose() {
			StartCoroutine(co_close());
		}
		
		private IEnumerator co_close() {
            if (_webView != null) {
                _webView.Visibility = false;
                yield return null;
                safe_webview_destroy();
            }			
            UiHomeInfoManager.Pop();

            Framework.UiManager.CommandReq(this, Framework.UiManager.eCommand.Close);
		}
		
		/// <summary>
		/// Nulling the field makes a second call, from co_close then UiOnDestroy, do nothing.
		/// </summary>
		void safe_webview_destroy() {
            if (_webView != null) {
                Destroy(_webView);
				_webView = null;
	        }
		}
	}
}
