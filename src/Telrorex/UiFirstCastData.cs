/*
 * Shows one character: setting charaId updates the sprite through CommonContainer and sets the
 * label to the name TelrorexComm returns for that id.
 */
using UnityEngine;
using Telrorex;

namespace Telrorex
{
    public class UiFirstCastData : MonoBehaviour
    {

        public UISprite m_sprite;
        public UILabel m_label;

        int m_charaId;

        public int charaId
        {
            get
            {
                return m_charaId;
            }
            set
            {
                m_charaId = value;
                CommonContainer.SetSpriteName(m_sprite, m_charaId);
                m_label.text = TelrorexComm.GetCharacterName( m_charaId );
            }
        }

    }
}
