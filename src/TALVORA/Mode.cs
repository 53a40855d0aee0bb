using System.Collections.Generic;
using System.Reflection;

namespace TALVORA.Common
{
	/// <summary>
	/// A state machine over an enum: for each state, proc() calls the owner's method named
	/// "&lt;State&gt;_Proc" (private ones too); a state without such a method does nothing. set()
	/// changes the state, and with enabledChangeStateLog each change is logged.
	/// </summary>
	public class Mode
	{
		const BindingFlags METHOD_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		readonly object m_owner;
		readonly Dictionary<System.Enum, System.Action> m_procs = new Dictionary<System.Enum, System.Action>();
		System.Enum m_state;

		public bool enabledChangeStateLog { get; set; }

		Mode(object in_owner)
		{
			m_owner = in_owner;
		}

		public static Mode create<TState>(object in_owner) where TState : struct, System.Enum
		{
			Mode mode = new Mode(in_owner);
			foreach (TState state in System.Enum.GetValues(typeof(TState)))
			{
				// The owner's class and its bases are searched, nearest first.
				for (System.Type type = in_owner.GetType(); type != null; type = type.BaseType)
				{
					MethodInfo method = type.GetMethod(state + "_Proc", METHOD_FLAGS, null, System.Type.EmptyTypes, null);
					if (method != null)
					{
						mode.m_procs[state] = (System.Action)method.CreateDelegate(typeof(System.Action), in_owner);
						break;
					}
				}
			}
			return mode;
		}

		public void set(System.Enum in_state)
		{
			if (enabledChangeStateLog)
			{
				UnityEngine.Debug.Log(string.Format("{0}: {1} -> {2}", m_owner.GetType().Name, m_state, in_state));
			}
			m_state = in_state;
		}

		public void proc()
		{
			System.Action proc;
			if (m_state != null && m_procs.TryGetValue(m_state, out proc))
			{
				proc();
			}
		}
	}
}
