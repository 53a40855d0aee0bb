/*
 * Fills the instruction label with a localized tutorial line formatted with the user's name, then
 * raises the label by half the panel's height.
 */
using UnityEngine;
using Telrorex;

public class CastSelectionUIInstruction : MonoBehaviour
{
    [SerializeField]
    private UILabel m_content = null;

    [SerializeField]
    private UISprite m_panel  = null;


    void Awake()
    {
        m_content.text = string.Format( Localization.Get( "TUTORIAL_CHARACTER_TALK_001" ),  TelrorexComm.userData.name );
        m_content.transform.localPosition = new Vector3(0, m_panel.height * 0.5f, 0) ;
    }
}
