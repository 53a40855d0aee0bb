// Stand-in for NGUI's UICenterOnChild: scrolls the scroll view above it so that one child of this
// object is at the centre of the view, and reports that child through onCenter. The move is
// immediate (no spring animation).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	/// <summary>How fast the library's spring moves; the stand-in moves at once whatever it is.</summary>
	public float springStrength = 8f;
	/// <summary>Called with the centred child (or null) after each centring.</summary>
	public OnCenterCallback onCenter;

	GameObject mCenteredObject;

	/// <summary>The child centred last, or null.</summary>
	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	protected virtual void Start()
	{
		Recenter();
	}

	/// <summary>Centres on the active child nearest to the centre of the view.</summary>
	public void Recenter()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
		Transform space = sv != null ? sv.transform : transform;
		Vector2 center = sv != null ? sv.viewCenter : Vector2.zero;
		Transform myTrans = transform;
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			Vector3 p = NGUITools.OffsetFrom(t, space);
			float dx = sv == null || sv.canMoveHorizontally ? p.x - center.x : 0f;
			float dy = sv == null || sv.canMoveVertically ? p.y - center.y : 0f;
			float d = dx * dx + dy * dy;
			if (d < best)
			{
				best = d;
				closest = t;
			}
		}
		CenterOn(closest);
	}

	/// <summary>Scrolls so the target is at the centre of the view, then calls onCenter with it (null: nothing is centred).</summary>
	public void CenterOn(Transform target)
	{
		if (target != null)
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
			if (sv != null)
			{
				Vector3 p = NGUITools.OffsetFrom(target, sv.transform);
				sv.MoveViewTo(p.x, p.y);
			}
		}
		mCenteredObject = target != null ? target.gameObject : null;
		if (onCenter != null)
		{
			onCenter(mCenteredObject);
		}
	}
}
