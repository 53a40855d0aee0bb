// Stand-in for NGUI's UIPopupList: a list of items (each with an optional data object) and the
// selected one. Selecting a new item runs the onChange list with UIPopupList.current set. No popup
// is shown.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose onChange list is running, else null.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;
	bool mExecuting;

	/// <summary>The selected item's text.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value)
			{
				return;
			}
			mSelectedItem = value;
			if (mSelectedItem != null && !mExecuting)
			{
				mExecuting = true;
				UIPopupList before = current;
				current = this;
				try
				{
					EventDelegate.Execute(onChange);
				}
				finally
				{
					current = before;
					mExecuting = false;
				}
			}
		}
	}

	/// <summary>The data object of the selected item, or null.</summary>
	public object data
	{
		get
		{
			int index = mSelectedItem != null ? items.IndexOf(mSelectedItem) : -1;
			return index >= 0 && index < itemData.Count ? itemData[index] : null;
		}
	}

	public void Clear()
	{
		items.Clear();
		itemData.Clear();
	}

	public void AddItem(string text, object data)
	{
		items.Add(text);
		itemData.Add(data);
	}
}
