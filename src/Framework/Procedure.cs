namespace Framework
{
	/// <summary>
	/// Runs one step function per Execute. A step hands over by setting Func (the new step runs
	/// at the next Execute) or FuncExec (it runs at once, within the same Execute). Func null
	/// stops the procedure.
	/// </summary>
	public class Procedure
	{
		System.Action m_func;
		bool m_execNow;

		public System.Action Func
		{
			set { m_func = value; }
		}

		public System.Action FuncExec
		{
			set
			{
				m_func = value;
				m_execNow = true;
			}
		}

		public void Execute()
		{
			do
			{
				m_execNow = false;
				if (m_func == null)
				{
					return;
				}
				m_func();
			} while (m_execNow);
		}
	}
}
