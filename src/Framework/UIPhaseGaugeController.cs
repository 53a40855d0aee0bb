using UnityEngine;

namespace Framework
{
	/// <summary>
	/// A gauge that fills phase by phase (a level gauge): the value is a total, and m_phaseBorders
	/// holds the totals at which phase 2, 3, ... begin. Phase is the 1-based phase of the value and
	/// PhaseRate how far the value is through it (1 in the last phase). Begin moves the value to a
	/// new total over a time; while it moves, AnimatedPhaseRate is the rate of the moving value and
	/// the bar shows it.
	/// </summary>
	public class UIPhaseGaugeController : MonoBehaviour
	{
		public int[] m_phaseBorders = new int[0];
		public UIProgressBar m_bar;

		private float m_value;
		private float m_begin;
		private float m_end;
		private float m_time;
		private float m_duration;
		private bool m_animated;

		public bool Animated
		{
			get { return m_animated; }
		}

		/// <summary>The phase of the value the gauge is moving to (or stands at).</summary>
		public int Phase
		{
			get { return phase_of(m_end); }
		}

		public float PhaseRate
		{
			get { return rate_of(m_end); }
		}

		public float AnimatedPhaseRate
		{
			get { return rate_of(m_value); }
		}

		public void Begin(int in_value, float in_time)
		{
			m_begin = m_value;
			m_end = in_value;
			m_time = 0.0f;
			m_duration = in_time;
			m_animated = true;
		}

		public void End()
		{
			m_value = m_end;
			m_animated = false;
			show_value();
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
				End();
				return;
			}
			m_value = Mathf.Lerp(m_begin, m_end, m_time / m_duration);
			show_value();
		}

		private void show_value()
		{
			if (m_bar != null)
			{
				m_bar.value = AnimatedPhaseRate;
			}
		}

		private int phase_of(float in_value)
		{
			int phase = 1;
			foreach (int border in m_phaseBorders)
			{
				if (in_value >= border)
				{
					++phase;
				}
			}
			return phase;
		}

		private float rate_of(float in_value)
		{
			int phase = phase_of(in_value);
			if (phase > m_phaseBorders.Length)
			{
				return 1.0f;
			}
			float lower = phase >= 2 ? m_phaseBorders[phase - 2] : 0.0f;
			float upper = m_phaseBorders[phase - 1];
			return upper > lower ? Mathf.Clamp01((in_value - lower) / (upper - lower)) : 1.0f;
		}
	}
}
