using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Shows a long on the label of its object and counts it up (or down) to a new value over
	/// m_duration seconds. Setting Value shows it at once and stops the count; End jumps to the end.
	/// Hide turns the object off and Show on again.
	/// </summary>
	[RequireComponent(typeof(UILabel))]
	public class LongIntegerAnimator : MonoBehaviour
	{
		public float m_duration = 1.0f;
		/// <summary>Format of the shown number; "#,0" shows 12345 as 12,345.</summary>
		public string m_format = "#,0";

		private long m_value;
		private long m_begin;
		private long m_end;
		private float m_time;
		private bool m_animated;

		public long Value
		{
			get { return m_value; }
			set
			{
				m_animated = false;
				m_value = value;
				show_value();
			}
		}

		public bool Animated
		{
			get { return m_animated; }
		}

		/// <summary>Counts from the shown value to in_end.</summary>
		public void Begin(long in_end)
		{
			m_begin = m_value;
			m_end = in_end;
			m_time = 0.0f;
			m_animated = true;
		}

		public void End()
		{
			if (m_animated)
			{
				Value = m_end;
			}
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		void Update()
		{
			if (!m_animated)
			{
				return;
			}
			m_time += Time.deltaTime;
			if (m_duration <= 0.0f || m_time >= m_duration)
			{
				Value = m_end;
				return;
			}
			m_value = m_begin + (long)((m_end - m_begin) * (double)(m_time / m_duration));
			show_value();
		}

		private void show_value()
		{
			GetComponent<UILabel>().text = m_value.ToString(m_format);
		}
	}
}
