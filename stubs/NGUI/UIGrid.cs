// Stand-in for NGUI's UIGrid: lays its active children out in cells, row by row (or column by
// column), starting at its own origin and going right and down. Reposition does it now;
// repositionNow asks for it on the next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	/// <summary>Cells a row (Horizontal) or column (Vertical) holds before the next begins; 0 is no limit.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Inactive children take no cell.</summary>
	public bool hideInactive = true;
	/// <summary>Set to lay the children out on the next Update.</summary>
	public bool repositionNow = false;

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (repositionNow)
		{
			Reposition();
		}
	}

	/// <summary>The children that take cells, in cell order.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf))
			{
				list.Add(t);
			}
		}
		if (sorting == Sorting.Alphabetic)
		{
			// Stable: children of the same name keep their sibling order.
			Transform[] copy = list.ToArray();
			list.Sort((a, b) =>
			{
				int c = string.CompareOrdinal(a.name, b.name);
				return c != 0 ? c : Array.IndexOf(copy, a).CompareTo(Array.IndexOf(copy, b));
			});
		}
		return list;
	}

	/// <summary>Makes the object a child of the grid and lays the cells out again.</summary>
	public void AddChild(Transform trans)
	{
		if (trans == null)
		{
			return;
		}
		trans.parent = transform;
		Reposition();
	}

	/// <summary>Takes the child out of the layout (it stays a child) and lays the others out again. False when it had no cell.</summary>
	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (list.Remove(t))
		{
			Place(list);
			return true;
		}
		return false;
	}

	/// <summary>Puts every active child in its cell now.</summary>
	public void Reposition()
	{
		repositionNow = false;
		Place(GetChildList());
	}

	void Place(List<Transform> list)
	{
		int line = 0;
		int index = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				pos.x = cellWidth * index;
				pos.y = 0f - cellHeight * line;
			}
			else
			{
				pos.x = cellWidth * line;
				pos.y = 0f - cellHeight * index;
			}
			t.localPosition = pos;
			if (++index >= maxPerLine && maxPerLine > 0)
			{
				index = 0;
				++line;
			}
		}
	}
}
