// Stand-in for NGUI's UILabel: a widget that keeps its text and text settings. Nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] Font mTrueTypeFont;
	[SerializeField] Color mGradientTop = Color.white;

	/// <summary>The text; null is kept as "".</summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { mSpacingY = value; }
	}

	/// <summary>The dynamic font, when the label uses one; null for a blank label.</summary>
	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { mGradientTop = value; }
	}
}
