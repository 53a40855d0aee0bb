/*
 * On Start, when atlasId is zero or more, loads the fairytale atlas prefab for that id and makes
 * it this atlas's replacement; a failed load leaves the atlas unchanged.
 */
using UnityEngine;
using Telrorex;
using Framework;

public class UiFairytaleAtlas : MonoBehaviour {

    [SerializeField]
    private int atlasId = -1;

    void Start()
    {
        if(atlasId >= 0)
        {
            UIAtlas uiAtlas = gameObject.GetComponent<UIAtlas>();
            GameObject prefab = ResourceLoader.Load<GameObject>(PuzzleCutScene.GetFairytaleAtlasPath(atlasId));

            if(prefab != null)
            {
                uiAtlas.replacement = prefab.GetComponent<UIAtlas>();
            }
        }
    }
}
