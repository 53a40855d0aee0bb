// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas, with a fill amount.
// Nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	/// <summary>The atlas; a sprite with no name yet takes the first sprite of a new atlas.</summary>
	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas == value)
			{
				return;
			}
			mAtlas = value;
			if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0 && mAtlas.spriteList[0] != null)
			{
				mSpriteName = mAtlas.spriteList[0].name;
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	/// <summary>How much of the sprite is filled, 0..1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = System.Math.Clamp(value, 0f, 1f); }
	}

	/// <summary>
	/// The atlas's data for the current sprite name. When there is no atlas, or the atlas lacks the
	/// sprite (missing art), a blank sprite of that name with the widget's own size.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp != null)
		{
			return sp;
		}
		UISpriteData blank = new UISpriteData();
		blank.name = mSpriteName;
		blank.width = mWidth;
		blank.height = mHeight;
		return blank;
	}
}
