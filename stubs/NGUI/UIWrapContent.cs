// Stand-in for NGUI's UIWrapContent: lays its children out in a line, itemSize apart, along the
// scroll view's direction, and tells onInitializeItem which item each child shows. Nothing
// scrolls past the ends here, so children are not moved round to the other end.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	/// <summary>go is the child, wrapIndex its place in the line, realIndex the item it shows.</summary>
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	/// <summary>Distance between neighbouring children, in pixels.</summary>
	public int itemSize = 100;
	public OnInitializeItem onInitializeItem;

	readonly List<Transform> mChildren = new List<Transform>();
	bool mFirstTime = true;

	/// <summary>Orders the children by name and puts them in a line in that order.</summary>
	public void SortAlphabetically()
	{
		CollectChildren();
		// Stable: children of the same name keep their sibling order.
		Transform[] copy = mChildren.ToArray();
		mChildren.Sort((a, b) =>
		{
			int c = string.CompareOrdinal(a.name, b.name);
			return c != 0 ? c : System.Array.IndexOf(copy, a).CompareTo(System.Array.IndexOf(copy, b));
		});
		bool vertical = IsVertical();
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			pos.x = vertical ? 0f : i * itemSize;
			pos.y = vertical ? 0f - i * itemSize : 0f;
			t.localPosition = pos;
			UpdateItem(t, i);
		}
	}

	/// <summary>The first time, tells onInitializeItem about every child; later there is nothing to wrap.</summary>
	public void WrapContent()
	{
		if (!mFirstTime)
		{
			return;
		}
		mFirstTime = false;
		mChildren.RemoveAll(t => t == null || t.parent != transform);
		if (mChildren.Count == 0)
		{
			CollectChildren();
		}
		for (int i = 0; i < mChildren.Count; ++i)
		{
			UpdateItem(mChildren[i], i);
		}
	}

	void CollectChildren()
	{
		mChildren.Clear();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			mChildren.Add(myTrans.GetChild(i));
		}
	}

	bool IsVertical()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
		return sv != null && sv.movement == UIScrollView.Movement.Vertical;
	}

	void UpdateItem(Transform t, int wrapIndex)
	{
		if (onInitializeItem == null)
		{
			return;
		}
		Vector3 pos = t.localPosition;
		float along = IsVertical() ? -pos.y : pos.x;
		int realIndex = itemSize != 0 ? (int)System.MathF.Round(along / itemSize) : wrapIndex;
		onInitializeItem(t.gameObject, wrapIndex, realIndex);
	}
}
