/*
 * Gives a UISprite that has no atlas the atlas CommonContainer holds for the chosen atlas file,
 * either on Awake or for a whole hierarchy through InitializeAll.
 */
using UnityEngine;
using Telrorex;

namespace Telrorex
{
    public class UiSpriteInitializer : MonoBehaviour
    {

        public CommonContainer.eAtlasFile m_atlasFile;

        UISprite m_sprite;

        // Use this for initialization
        void Awake()
        {
            Execute();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {

        }

        public static void InitializeAll(Transform in_root)
        {
            // Passing true includes inactive children, whose Awake may not have run yet.
            foreach (UiSpriteInitializer initializer in in_root.GetComponentsInChildren<UiSpriteInitializer>(true))
            {
                initializer.Execute();
            }
        }


        public void Execute()
        {
            // The cached sprite makes this run only once; if CommonContainer has no instance yet,
            // nothing is cached, so a later call tries again.
            if (m_sprite == null)
            {
                if (CommonContainer.Instance != null)
                {
                    m_sprite = GetComponent<UISprite>();
                    if (m_sprite.atlas == null)
                    {
                        m_sprite.atlas = CommonContainer.Instance.m_atlasFileArray[(int)m_atlasFile].m_atlas;
                    }
                }
            }
        }
    }
}
