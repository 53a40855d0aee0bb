// Stand-in for NGUI's EventDelegate: one entry of a widget's event list (UIButton.onClick,
// UIToggle.onChange, ...), either a C# callback or a method named on a MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// The target and method name are what a copy (Instantiate) carries; a C# callback is not copied.
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCallback;

	/// <summary>Removed from its list after it has run once.</summary>
	public bool oneShot = false;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>False once the target object is destroyed or when nothing is set.</summary>
	public bool isValid
	{
		get
		{
			if (mCallback != null)
			{
				UnityEngine.Object owner = mCallback.Target as UnityEngine.Object;
				return !(mCallback.Target is UnityEngine.Object) || owner != null;
			}
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	/// <summary>Runs the callback, or the named parameterless method of the target. False when nothing ran.</summary>
	public bool Execute()
	{
		if (!isValid)
		{
			return false;
		}
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(m.IsStatic ? null : mTarget, null);
				return true;
			}
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
		return false;
	}

	/// <summary>Runs every entry of the list in order; an entry that throws is logged and the rest still run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
				}
				// The callback may have changed the list.
				if (i >= list.Count)
				{
					break;
				}
				if (list[i] != del)
				{
					continue;
				}
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null)
		{
			return false;
		}
		if (mCallback != null && other.mCallback != null)
		{
			return Equals(mCallback, other.mCallback);
		}
		// A copy keeps only the target and method name, so it equals a callback on the same method.
		return mTarget != null && ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode()
	{
		return mMethodName != null ? mMethodName.GetHashCode() : 0;
	}
}
