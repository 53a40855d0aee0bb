// Stand-in for NGUI's UIButton: a tap (OnClick, sent by EngineHost.Tap) runs the onClick list with
// UIButton.current set, unless the button is disabled. isEnabled switches the collider and the
// state; normalSprite is the sprite its target shows in the normal state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running, else null.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	UISprite mSprite;

	/// <summary>
	/// Whether the button takes taps: the component is enabled and its collider (if it has one)
	/// is enabled. Setting it switches the collider (or, with none, the component) and sets the
	/// state to Normal or Disabled.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			return enabled && NGUITools.ColliderEnabled(gameObject);
		}
		set
		{
			if (isEnabled == value)
			{
				return;
			}
			Collider col = GetComponent<Collider>();
			Collider2D col2 = col == null ? GetComponent<Collider2D>() : null;
			if (col != null)
			{
				col.enabled = value;
			}
			else if (col2 != null)
			{
				col2.enabled = value;
			}
			else
			{
				enabled = value;
			}
			foreach (UIButton b in GetComponents<UIButton>())
			{
				b.SetState(value ? State.Normal : State.Disabled, false);
			}
		}
	}

	/// <summary>The sprite name the target sprite shows in the normal state.</summary>
	public string normalSprite
	{
		get
		{
			if (!mInitDone)
			{
				OnInit();
			}
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone)
			{
				OnInit();
			}
			mNormalSprite = value;
			if (mState == State.Normal)
			{
				SetSprite(value);
			}
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite))
		{
			mNormalSprite = mSprite.spriteName;
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Normal)
		{
			SetSprite(mNormalSprite);
		}
	}

	void SetSprite(string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp))
		{
			mSprite.spriteName = sp;
		}
	}

	/// <summary>A tap: runs onClick when enabled and no other button's list is running.</summary>
	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onClick);
			}
			finally
			{
				current = null;
			}
		}
	}
}
