// Stand-in for NGUI's UITexture: a widget showing a whole texture. Nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	/// <summary>Sizes the widget to its texture (no texture: the size stays).</summary>
	public void MakePixelPerfect()
	{
		if (mTexture == null)
		{
			return;
		}
		width = mTexture.width;
		height = mTexture.height;
	}
}
