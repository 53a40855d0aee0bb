/*
 * Loads one character's asset bundle, spawns its model under a root transform playing the stay
 * motion, and caches the character's base data for the selection list. The coroutine has to finish
 * before CharacterBase is read. CharacterBase stays null when CommonContainer is absent.
 */
using System.Collections;
using Framework;
using UnityEngine;


namespace Telrorex
{
    public class CastSelectionCharacterNode : MonoBehaviour
    {
        [SerializeField]
        private Transform               m_charaRoot;

        private int                     m_characterId                   = 0;
        private Network.CharacterBase   m_characterBase                 = null;

        private GameObject              m_doll                          = null;
        private Animator                m_doll_animator                 = null;

        private int                     m_dollCharaId                   = 0;

        private Coroutine               m_coroutine_set_character       = null;
        private bool                    m_set_character_done            = false;

        public int CharacterId
        {
            get { return m_characterId; }
        }

        public Network.CharacterBase CharacterBase
        {
            get { return m_characterBase; }
        }

        /// <summary>
        /// The id is recorded first, so CharacterId is set even when no container exists and
        /// nothing is loaded.
        /// </summary>
        public IEnumerator coroutine_set_character( int in_charaId )
        {
            m_characterId = in_charaId;

            if( CommonContainer.Instance != null )
            {
                CommonContainer.AssetBundle.Character.AddRequest( in_charaId );
                // Waits for the queued bundle to be loaded from storage or downloaded before the
                // model is instantiated.
                yield return StartCoroutine( AssetBundleManager.LoadStorageOrDownloadExec() );

                m_doll = CommonContainer.InstantiateCharacter( in_charaId );
                if( m_doll != null )
                {
                    // Passing false keeps the model's local position, rotation and scale instead
                    // of preserving its world placement.
                    m_doll.transform.SetParent( m_charaRoot, false );
                    m_doll_animator = m_doll.GetComponent<Animator>();
                    if( m_doll_animator != null )
                    {
                        m_doll_animator.Play( "character_mot_stay" );
                    }
                }

                m_characterBase = TelrorexComm.GetCharacterBase( in_charaId );
            }

            m_set_character_done = true;
        }
    }
}
