// Stand-in for NGUI's UIInput: a text field. value keeps the typed text and shows it on its label;
// a change runs the onChange list with UIInput.current set. No keyboard is opened.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onChange list is running, else null.</summary>
	public static UIInput current;

	/// <summary>The label that shows the text.</summary>
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";

	/// <summary>The text; null is kept as "".</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			if (label != null)
			{
				label.text = v;
			}
			UIInput before = current;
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
}
