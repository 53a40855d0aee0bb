// Stand-in for NGUI's UIScrollView: content (the widgets under it) seen through its panel's clip
// rectangle. Scrolling moves the scroll view's transform and shifts the panel's clipOffset the other
// way, so the content stays put in the scroll view's space and the view moves over it. There is no
// dragging or momentum: positions change only through the calls below.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	/// <summary>Called when the player starts dragging the content.</summary>
	public OnDragNotification onDragStarted;

	UIPanel mPanel;
	Vector2 mMin;
	Vector2 mMax;

	/// <summary>The scroll view's panel (added when the object lacks one, as the library requires one).</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
				if (mPanel == null)
				{
					mPanel = gameObject.AddComponent<UIPanel>();
				}
			}
			return mPanel;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}

	/// <summary>Whether the content is taller than the view.</summary>
	public bool shouldMoveVertically
	{
		get
		{
			if (!GetBounds())
			{
				return false;
			}
			return (int)System.MathF.Round(mMax.y - mMin.y - panel.finalClipRegion.w) > 0;
		}
	}

	/// <summary>The content's extent is to be measured again; here it is measured on every use anyway.</summary>
	public void InvalidateBounds()
	{
	}

	/// <summary>Shows the content's top-left corner and sets the scroll bars to match.</summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
		UpdateScrollbars();
	}

	/// <summary>
	/// Scrolls to a place given as fractions of the scrollable range: x 0 shows the content's left
	/// edge, 1 its right edge; y 0 its top edge, 1 its bottom edge. Only the axes the movement
	/// allows change.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (!GetBounds())
		{
			return;
		}
		Vector4 clip = panel.finalClipRegion;
		float hw = clip.z * 0.5f;
		float hh = clip.w * 0.5f;
		float cx = Lerp(mMin.x + hw, mMax.x - hw, x);
		float cy = Lerp(mMax.y - hh, mMin.y + hh, y);
		MoveViewTo(cx, cy);
		if (updateScrollbars)
		{
			UpdateScrollbars();
		}
	}

	/// <summary>Sets the scroll bars' values from where the view is over the content.</summary>
	public void UpdateScrollbars()
	{
		if (horizontalScrollBar == null && verticalScrollBar == null)
		{
			return;
		}
		if (!GetBounds())
		{
			return;
		}
		if (horizontalScrollBar != null)
		{
			horizontalScrollBar.value = AmountX();
		}
		if (verticalScrollBar != null)
		{
			verticalScrollBar.value = AmountY();
		}
	}

	/// <summary>Scrolls to where the scroll bars' values say.</summary>
	public void UpdatePosition()
	{
		if (!GetBounds())
		{
			return;
		}
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : AmountX();
		float y = verticalScrollBar != null ? verticalScrollBar.value : AmountY();
		SetDragAmount(x, y, false);
	}

	/// <summary>Scrolls back so the view does not go past the content's edges. True when it moved.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		if (!GetBounds())
		{
			return false;
		}
		Vector4 clip = panel.finalClipRegion;
		float hw = clip.z * 0.5f;
		float hh = clip.w * 0.5f;
		float cx = Clamp(clip.x, mMin.x + hw, mMax.x - hw);
		float cy = Clamp(clip.y, mMin.y + hh, mMax.y - hh);
		if (cx == clip.x && cy == clip.y)
		{
			return false;
		}
		MoveViewTo(cx, cy);
		return true;
	}

	/// <summary>The centre of the view in the scroll view's space.</summary>
	internal Vector2 viewCenter
	{
		get
		{
			Vector4 clip = panel.finalClipRegion;
			return new Vector2(clip.x, clip.y);
		}
	}

	/// <summary>Moves the view's centre to (cx, cy) along the axes the movement allows.</summary>
	internal void MoveViewTo(float cx, float cy)
	{
		Vector4 clip = panel.finalClipRegion;
		float dx = canMoveHorizontally ? cx - clip.x : 0f;
		float dy = canMoveVertically ? cy - clip.y : 0f;
		if (dx == 0f && dy == 0f)
		{
			return;
		}
		Vector2 offset = panel.clipOffset;
		panel.clipOffset = new Vector2(offset.x + dx, offset.y + dy);
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x -= dx;
		pos.y -= dy;
		t.localPosition = pos;
	}

	float AmountX()
	{
		Vector4 clip = panel.finalClipRegion;
		float hw = clip.z * 0.5f;
		float range = (mMax.x - hw) - (mMin.x + hw);
		return range > 0f ? System.Math.Clamp((clip.x - (mMin.x + hw)) / range, 0f, 1f) : 0f;
	}

	float AmountY()
	{
		Vector4 clip = panel.finalClipRegion;
		float hh = clip.w * 0.5f;
		float range = (mMax.y - hh) - (mMin.y + hh);
		return range > 0f ? System.Math.Clamp(((mMax.y - hh) - clip.y) / range, 0f, 1f) : 0f;
	}

	/// <summary>Measures the rectangle that the active widgets under the scroll view cover, in its space. False when there are none.</summary>
	bool GetBounds()
	{
		bool found = false;
		Transform self = transform;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			if (w == null || !w.enabled)
			{
				continue;
			}
			Vector3 p = NGUITools.OffsetFrom(w.transform, self);
			Vector4 d = w.drawingDimensions;
			Vector2 min = new Vector2(p.x + d.x, p.y + d.y);
			Vector2 max = new Vector2(p.x + d.z, p.y + d.w);
			if (!found)
			{
				mMin = min;
				mMax = max;
				found = true;
			}
			else
			{
				mMin = new Vector2(System.MathF.Min(mMin.x, min.x), System.MathF.Min(mMin.y, min.y));
				mMax = new Vector2(System.MathF.Max(mMax.x, max.x), System.MathF.Max(mMax.y, max.y));
			}
		}
		return found;
	}

	static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
	}

	/// <summary>Clamps v between a and b in whichever order they come (content smaller than the view may sit anywhere inside it).</summary>
	static float Clamp(float v, float a, float b)
	{
		return a <= b ? System.Math.Clamp(v, a, b) : System.Math.Clamp(v, b, a);
	}
}
