// Stand-in for NGUI's UIToggle: an on/off value. A tap flips it; toggles of one group (group != 0)
// switch the others off; a change runs the onChange list with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange list is running, else null.</summary>
	public static UIToggle current;

	/// <summary>Toggles with the same non-zero group are exclusive.</summary>
	public int group = 0;
	/// <summary>The value before Start (and the value Start applies).</summary>
	public bool startsActive = false;
	/// <summary>Whether a group's checked toggle may be switched off, leaving none on.</summary>
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	/// <summary>On or off. Before Start this only sets startsActive.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
			{
				startsActive = value;
			}
			else if (group == 0 || value || optionCanBeNone)
			{
				Set(value);
			}
		}
	}

	protected virtual void OnEnable()
	{
		list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}

	protected virtual void Start()
	{
		if (mStarted)
		{
			return;
		}
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	/// <summary>A tap flips the value.</summary>
	protected virtual void OnClick()
	{
		if (enabled && NGUITools.ColliderEnabled(gameObject))
		{
			value = !value;
		}
	}

	/// <summary>Sets the value: switches the group's others off when on, and runs onChange unless a toggle's list is already running.</summary>
	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state)
		{
			return;
		}
		if (group != 0 && state)
		{
			list.RemoveAll(t => t == null);
			UIToggle[] others = list.ToArray();
			for (int i = 0; i < others.Length; ++i)
			{
				if (others[i] != this && others[i].group == group)
				{
					others[i].Set(false);
				}
			}
		}
		mIsActive = state;
		if (current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}
}
