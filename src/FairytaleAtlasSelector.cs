/*
 * Setup caches the required UIAtlas on first call, then loads the atlas prefab for atlasId and
 * makes its UIAtlas this atlas's replacement.
 */
using UnityEngine;
using Framework;

using Telrorex;

[RequireComponent(typeof(UIAtlas))]
public class FairytaleAtlasSelector : MonoBehaviour
{
	private UIAtlas atlas;
	public int atlasId = 0;

	public void Setup()
	{
		if (atlas == null)
		{
			atlas = GetComponent<UIAtlas>();
		}

		GameObject atlasObj = ResourceLoader.Load<GameObject>(PuzzleCutScene.GetFairytaleAtlasPath(atlasId));
		atlas.replacement = atlasObj.GetComponent<UIAtlas>();
	}
}
