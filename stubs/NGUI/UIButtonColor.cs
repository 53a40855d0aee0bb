// Stand-in for NGUI's UIButtonColor: gives a target widget a colour per button state (normal,
// hover, pressed, disabled). Colours change at once; nothing is drawn.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	/// <summary>
	/// The object whose widget takes the colours; this object when unset. Not serialized here, so a
	/// placeholder button is not given a blank target in place of itself.
	/// </summary>
	[System.NonSerialized] public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.gray;

	protected State mState = State.Normal;
	protected Color mDefaultColor;
	protected UIWidget mWidget;
	protected bool mInitDone;

	/// <summary>The normal colour: the target widget's colour when first looked at.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mInitDone)
			{
				OnInit();
			}
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone)
			{
				OnInit();
			}
			mDefaultColor = value;
			ApplyColor();
		}
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
		mWidget = tweenTarget.GetComponent<UIWidget>();
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	/// <summary>Sets the state and gives the target widget that state's colour (instant or not, the change is immediate here).</summary>
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			OnInit();
		}
		mState = state;
		ApplyColor();
	}

	void ApplyColor()
	{
		if (mWidget == null)
		{
			return;
		}
		switch (mState)
		{
			case State.Hover:
				mWidget.color = hover;
				break;
			case State.Pressed:
				mWidget.color = pressed;
				break;
			case State.Disabled:
				mWidget.color = disabledColor;
				break;
			default:
				mWidget.color = mDefaultColor;
				break;
		}
	}
}
