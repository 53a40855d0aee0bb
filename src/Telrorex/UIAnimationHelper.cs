/*
 * Two small NGUI helpers. UISpriteAnimationModifier restarts its sprite animation from the first
 * frame every time the object is enabled. UiAnimationHelper watches its sprite's color and marks
 * the sprite as changed when that color differs from the last one seen.
 */
using UnityEngine;

namespace Telrorex
{
    [RequireComponent(typeof(UISpriteAnimation))]
    public class UISpriteAnimationModifier : MonoBehaviour
    {
        UISpriteAnimation m_UISpriteAnimation;

        void Awake()
        {
            m_UISpriteAnimation = GetComponent<UISpriteAnimation>();
        }

        void OnEnable()
        {
            m_UISpriteAnimation.ResetToBeginning();
        }
    }

    public class UiAnimationHelper : MonoBehaviour
    {
        UISprite m_sprite;
        Color m_color;
        void Awake()
        {
            m_sprite = this.GetComponent<UISprite>();
            m_color = m_sprite.color;
        }

        void Start()
        {

        }

        void Update()
        {

        }

        void LateUpdate()
        {
            // Checked once per frame after Update, so a change made in Update triggers one rebuild
            // in that same frame.
            if (m_color != m_sprite.color)
            {
                m_sprite.MarkAsChanged();
                m_color = m_sprite.color;
            }
        }

        void OnDestroy()
        {
        }
    }
}
