namespace Framework
{
	/// <summary>
	/// A one-step-at-a-time sequencer. Exec runs the current step once per call. Req names the
	/// step that takes over at the next Exec, optionally after a wait (seconds, or until a
	/// condition stops holding); ReqExec hands over and runs the new step at once. Req(null)
	/// stops the sequence.
	/// </summary>
	public class TinyMode
	{
		public delegate void ModeFuncDelegate();

		/// <summary>Holds the hand-over while it returns true; gets the seconds waited so far.</summary>
		public delegate bool WaitFuncDelegate(float in_elapsedTime);

		ModeFuncDelegate m_current;
		ModeFuncDelegate m_next;
		bool m_requested;
		float m_waitTime;
		WaitFuncDelegate m_waitFunc;
		float m_elapsedTime;

		public void Req(ModeFuncDelegate in_func)
		{
			request(in_func, 0.0f, null);
		}

		public void Req(ModeFuncDelegate in_func, float in_waitTime)
		{
			request(in_func, in_waitTime, null);
		}

		public void Req(ModeFuncDelegate in_func, WaitFuncDelegate in_waitFunc)
		{
			request(in_func, 0.0f, in_waitFunc);
		}

		public void ReqExec(ModeFuncDelegate in_func)
		{
			m_requested = false;
			m_waitFunc = null;
			m_current = in_func;
			if (m_current != null)
			{
				m_current();
			}
		}

		public void Exec(float in_deltaTime)
		{
			if (m_requested)
			{
				// No step runs while a hand-over is waiting.
				m_elapsedTime += in_deltaTime;
				if (m_elapsedTime < m_waitTime || (m_waitFunc != null && m_waitFunc(m_elapsedTime)))
				{
					return;
				}
				m_requested = false;
				m_waitFunc = null;
				m_current = m_next;
				m_next = null;
			}
			if (m_current != null)
			{
				m_current();
			}
		}

		void request(ModeFuncDelegate in_func, float in_waitTime, WaitFuncDelegate in_waitFunc)
		{
			m_next = in_func;
			m_waitTime = in_waitTime;
			m_waitFunc = in_waitFunc;
			m_elapsedTime = 0.0f;
			m_requested = true;
		}
	}
}
