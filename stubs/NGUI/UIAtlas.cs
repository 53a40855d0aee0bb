// Stand-in for NGUI's UIAtlas: a named list of sprites. An atlas may hand everything on to a
// replacement atlas. No texture is held; a blank atlas has no sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] UIAtlas mReplacement;

	/// <summary>The sprites of this atlas, or of its replacement when it has one.</summary>
	public List<UISpriteData> spriteList
	{
		get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
	}

	/// <summary>The atlas this one hands on to; setting itself clears it, and a loop of two is broken.</summary>
	public UIAtlas replacement
	{
		get { return mReplacement; }
		set
		{
			UIAtlas rep = value;
			if (rep == this)
			{
				rep = null;
			}
			if (rep != null && rep.replacement == this)
			{
				rep.replacement = null;
			}
			mReplacement = rep;
		}
	}

	/// <summary>The sprite of that name, or null.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		List<UISpriteData> list = spriteList;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].name == name)
			{
				return list[i];
			}
		}
		return null;
	}
}
