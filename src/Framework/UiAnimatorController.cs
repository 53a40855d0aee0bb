using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Plays a UI's open and close animation. UiWindow opens and closes every controller under it
	/// and waits until none is playing; the loading indicator drives its own. An animation lasts
	/// m_frames frames; a closed controller's object stays active.
	/// </summary>
	public class UiAnimatorController : MonoBehaviour
	{
		[SerializeField]
		private int m_frames = 3;

		private int m_remaining;
		private bool m_isOpen;

		public bool IsPlaying
		{
			get { return m_remaining > 0; }
		}

		/// <summary>True from Open until Close is called.</summary>
		public bool IsOpen
		{
			get { return m_isOpen; }
		}

		public void Open()
		{
			m_isOpen = true;
			m_remaining = m_frames;
		}

		public void Close()
		{
			m_isOpen = false;
			m_remaining = m_frames;
		}

		void Update()
		{
			if (m_remaining > 0)
			{
				--m_remaining;
			}
		}
	}
}
