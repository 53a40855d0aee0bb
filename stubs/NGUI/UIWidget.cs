// Stand-in for NGUI's UIWidget: a rectangle with a colour, alpha, depth and size, centred on its
// transform. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Width in pixels; at least 2, as the library keeps it.</summary>
	public int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	/// <summary>Height in pixels; at least 2, as the library keeps it.</summary>
	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	/// <summary>The drawn rectangle in the widget's own space: (left, bottom, right, top), centred on the transform.</summary>
	public virtual Vector4 drawingDimensions
	{
		get
		{
			float w = mWidth * 0.5f;
			float h = mHeight * 0.5f;
			return new Vector4(-w, -h, w, h);
		}
	}

	/// <summary>Asks for a redraw; nothing is drawn here.</summary>
	public void MarkAsChanged()
	{
	}

	/// <summary>Fits the object's box collider, if it has one, to the drawn rectangle.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null)
		{
			return;
		}
		Vector4 d = drawingDimensions;
		box.center = new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f, 0f);
		box.size = new Vector3(d.z - d.x, d.w - d.y, 0f);
	}
}
