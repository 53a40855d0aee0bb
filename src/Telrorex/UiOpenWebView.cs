using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// webview用のタグ
	/// </summary>
	public class UiOpenWebView : MonoBehaviour
	{
		/// <summary>
		/// テキストのローカライズキー.
		/// </summary>
		public string m_titleKey;

		/// <summary>
		/// 開くアドレス.
		/// </summary>
		[Space( 8f )]
		public NetworkData.eURL m_url;

		/// <summary>
		/// WebView上部のガイドメッセージのローカライズキー.
		/// </summary>
		[Space( 8f )]
		public string m_infoTextKey;

		private void OnClick()
		{
			// Only the title is localized here; the info text goes on as its key, and the URL is
			// resolved from the enum value.
			UiWindowFactory.OpenWebView(
				Framework.LocalizationManager.Get( m_titleKey ),
				TelrorexComm.networkData.GetURL( m_url ),
				m_infoTextKey,
				false,
				null,
				true
			);
		}
	}
}
