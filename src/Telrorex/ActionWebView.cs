using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// The web page area of a web view window: the address it shows (m_URL) and whether it is
	/// shown. This build has no embedded browser, so the page itself is not drawn.
	/// </summary>
	public class ActionWebView : MonoBehaviour
	{
		public string m_URL;

		private bool m_visibility = true;

		public bool Visibility
		{
			get { return m_visibility; }
			set { m_visibility = value; }
		}
	}
}
