// Stand-in for NGUI's UIProgressBar: a value kept in 0..1 (optionally in steps). A change runs the
// onChange list with UIProgressBar.current set, once the bar has started. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange list is running, else null.</summary>
	public static UIProgressBar current;

	/// <summary>With more than one step, value is snapped to one of that many evenly spaced values.</summary>
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;
	protected bool mStarted = false;

	/// <summary>0..1, snapped to numberOfSteps when set.</summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1)
			{
				return System.MathF.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			}
			return mValue;
		}
		set
		{
			float v = System.Math.Clamp(value, 0f, 1f);
			if (mValue == v)
			{
				return;
			}
			float before = this.value;
			mValue = v;
			if (mStarted && before != this.value && NGUITools.IsActive(this))
			{
				Notify();
			}
		}
	}

	/// <summary>At start the onChange list runs once with the value the bar starts with.</summary>
	protected virtual void Start()
	{
		if (mStarted)
		{
			return;
		}
		mStarted = true;
		if (current == null)
		{
			Notify();
		}
	}

	void Notify()
	{
		UIProgressBar before = current;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = before;
		}
	}
}
