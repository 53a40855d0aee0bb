using UnityEngine;

namespace Framework
{
	/// <summary>
	/// A UI that UiManager opened, from the request until it is closed. The manager keeps its place
	/// (panel, tag, order) here; Instance is the UI's component, created when the request was made.
	/// </summary>
	public class UiHandle
	{
		internal UiWindow m_instance;
		internal UiManager.ePanel m_panel;
		internal string m_tag;
		/// <summary>Put on the window stack by Push (Pop takes it off) rather than opened over it.</summary>
		internal bool m_pushed;
		/// <summary>Pushed as the scene's base screen: a Close with no target leaves it.</summary>
		internal bool m_base;
		internal int m_order;
		internal bool m_closing;
		internal bool m_closed;

		public UiWindow Instance
		{
			get { return m_instance; }
		}

		/// <summary>The component of type T on the UI's object, or null.</summary>
		public T InstanceAs<T>() where T : Component
		{
			return m_instance != null ? m_instance.GetComponent<T>() : null;
		}
	}
}
