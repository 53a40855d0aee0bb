using System.Collections;
using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// A small window that pops in over the play (the tutorial's "good" window). Its content
	/// (m_root) starts hidden; Open shows it with the open animation, Close plays the close
	/// animation and hides it. Closing a hidden window does nothing.
	/// </summary>
	public class UiPopInWindowCtrl : MonoBehaviour
	{
		public GameObject m_root;
		public Framework.UiAnimatorController m_animatorController;

		void Awake()
		{
			m_root.SetActive(false);
		}

		public void Open()
		{
			StopAllCoroutines();
			m_root.SetActive(true);
			if (m_animatorController != null)
			{
				m_animatorController.Open();
			}
		}

		public void Close()
		{
			if (!m_root.activeSelf)
			{
				return;
			}
			StopAllCoroutines();
			if (m_animatorController != null && m_animatorController.gameObject.activeInHierarchy && gameObject.activeInHierarchy)
			{
				StartCoroutine(routine_close());
			}
			else
			{
				m_root.SetActive(false);
			}
		}

		private IEnumerator routine_close()
		{
			m_animatorController.Close();
			while (m_animatorController.IsPlaying)
			{
				yield return null;
			}
			m_root.SetActive(false);
		}
	}
}
