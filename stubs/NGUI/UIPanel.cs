// Stand-in for NGUI's UIPanel: the clipped view that widgets are shown through, with an alpha, a
// depth and a clip rectangle that scrolling shifts by clipOffset. Nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>0..1.</summary>
	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = System.Math.Clamp(value, 0f, 1f); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>How far the view has been scrolled from the clip rectangle.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>The clip rectangle as (centre x, centre y, width, height) in the panel's space, before clipOffset.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>The clip rectangle with clipOffset applied: what is in view now.</summary>
	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	/// <summary>Sets the clip rectangle: centre rounded to whole pixels, size to even pixels, at least 2.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		int w = (int)System.MathF.Floor(width + 0.5f);
		int h = (int)System.MathF.Floor(height + 0.5f);
		w = (w >> 1) << 1;
		h = (h >> 1) << 1;
		if (w < 2)
		{
			w = 2;
		}
		if (h < 2)
		{
			h = 2;
		}
		mClipRange = new Vector4(System.MathF.Floor(x + 0.5f), System.MathF.Floor(y + 0.5f), w, h);
	}

	/// <summary>The size of the view: the clip rectangle's width and height.</summary>
	public Vector2 GetViewSize()
	{
		return new Vector2(mClipRange.z, mClipRange.w);
	}
}
