// Stand-in for NGUI's UISpriteAnimation: steps the sprite on its object through the atlas's sprites
// whose names start with namePrefix, framesPerSecond a second, on the engine's clock.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	readonly List<string> mSpriteNames = new List<string>();
	UISprite mSprite;
	int mIndex;
	float mDelta;
	bool mActive = true;

	/// <summary>Plays again from the first frame.</summary>
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		RebuildSpriteList();
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[0];
		}
	}

	protected virtual void Update()
	{
		if (mSprite == null)
		{
			RebuildSpriteList();
		}
		if (!mActive || mSprite == null || mSpriteNames.Count < 2 || framesPerSecond <= 0)
		{
			return;
		}
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		bool changed = false;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (mIndex + 1 < mSpriteNames.Count)
			{
				++mIndex;
				changed = true;
			}
			else if (loop)
			{
				mIndex = 0;
				changed = true;
			}
			else
			{
				mActive = false;
			}
		}
		if (changed)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null)
		{
			mSprite = GetComponent<UISprite>();
		}
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null)
		{
			return;
		}
		foreach (UISpriteData sp in mSprite.atlas.spriteList)
		{
			if (sp != null && (string.IsNullOrEmpty(namePrefix) || sp.name.StartsWith(namePrefix, System.StringComparison.Ordinal)))
			{
				mSpriteNames.Add(sp.name);
			}
		}
		mSpriteNames.Sort(string.CompareOrdinal);
	}
}
