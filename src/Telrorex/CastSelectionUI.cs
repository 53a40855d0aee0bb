/*
 * Builds a wrapping carousel of character nodes from the network character list, loading each
 * character in turn, then centers the first one. Centering a node, by drag or by the left/right
 * buttons, fires onCenterCast. That handler records the selected node and its index and shows the
 * localized name and fairytale. Each frame, nodes sink and fade with their distance from the view
 * center. Choosing sends the selected id to the server and then sets isFinished; isReady turns
 * true only after the whole list is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using UnityEngine;

namespace Telrorex
{
    public class CastSelectionUI : UiWindow
    {
        [SerializeField]
        private GameObject				m_chooseButton              = null;

        [SerializeField]
        private UILabel					m_charaName                 = null;

        [SerializeField]
        private GameObject				m_castNodePrefab            = null;

        [SerializeField]
        private UIWrapContent			m_wrapObject                = null;

        [SerializeField]
        private UIPanel					m_scrollView                = null;

        [SerializeField]
        private CastSelectionUIInstruction instructor               = null;

        [SerializeField]
        [Header( "List Feel" )]
        float range                                                 = 30;

        [SerializeField]
        float minAlpha                                              = 0.8f;

        private List<GameObject>		m_castNodeList              = new List<GameObject>();

        private CastSelectionCharacterNode m_selectedNode           = null;
        private int m_curCastNodeIndex                              = 0;

        private bool                    m_finished                  = false;
        private bool                    m_ready                     = false;

        public bool isFinished
        {
            get { return m_finished; }
        }

        public bool isReady
        {
            get { return m_ready; }
        }

        /// <summary>
        /// m_selectedNode is set only by onCenterCast, so a node must have been centered before
        /// this is clicked.
        /// </summary>
        public void OnChooseCastClick()
        {
            StartCoroutine( coroutine_choose_character( m_selectedNode.CharacterId ) );
        }

        protected override void UiAwake()
        {
            base.UiAwake();
            StartCoroutine( initialize_character() );
        }

        /// <summary>
        /// Nodes are created and loaded one at a time. Each yield waits for that character's model
        /// and data before the next node is spawned, so list order matches characterListData.
        /// </summary>
        private IEnumerator initialize_character()
        {
            int id = 0;

            Transform trns = m_wrapObject.transform;
            foreach( var data in TelrorexComm.networkData.characterListData )
            {
                GameObject go = SingletonBase<UiManager>.Instance.Instantiate( m_castNodePrefab, "cast_select", trns );
                // Names are the zero-padded list index, so the alphabetical sort below keeps list order.
                go.name = id.ToString( "D10" );
                ++id;

                m_castNodeList.Add( go );

                CastSelectionCharacterNode selectionNode = go.GetComponent<CastSelectionCharacterNode>();
                yield return StartCoroutine( selectionNode.coroutine_set_character( data.character_id ) );
            }

            UIWrapContent wrap = m_wrapObject.GetComponent<UIWrapContent>();

            wrap.SortAlphabetically();
            wrap.WrapContent();

            UICenterOnChild center = m_wrapObject.GetComponent<UICenterOnChild>();
            // The onCenter hook is set before CenterOn, so the first centering fills
            // m_selectedNode and the name label.
            center.onCenter = onCenterCast;
            center.CenterOn( m_castNodeList[0].transform );

            m_curCastNodeIndex = 0;

            m_ready = true;
        }

        protected override void UiStart()
        {
            base.UiStart();
            StartCoroutine( show_instructor() );
        }

        private IEnumerator show_instructor()
        {
            // The instruction panel appears two seconds after start, whether or not loading has
            // finished.
            yield return new WaitForSeconds( 2.0f );

            instructor.gameObject.SetActive( true );
        }

        private IEnumerator coroutine_choose_character( int charaId )
        {
            // isFinished turns true only after the server call's coroutine has completed.
            yield return StartCoroutine( TelrorexComm.Instance.choose_main_cast( charaId ) );
            m_finished = true;
        }

        private void onCenterCast( GameObject obj )
        {
            CastSelectionCharacterNode node = obj.GetComponent<CastSelectionCharacterNode>();
            m_selectedNode = node;
            // Keeps the button index in step with drag-based centering, so the left/right buttons
            // continue from the node actually shown.
            m_curCastNodeIndex = m_castNodeList.IndexOf( obj );

            // The name is picked by language id and followed by the fairytale name in parentheses
            // on a new line. The Replace turns literal backslash-n sequences from the data into
            // real line breaks.
            string cast_name = m_selectedNode.CharacterBase.names[LocalizationManager.GetLanguageId()] + "\n (" + TelrorexComm.GetFairytaleName( m_selectedNode.CharacterBase.fairytale_id ) + ")";
            m_charaName.text = cast_name.Replace( "\\n", "\n" );
        }

        protected override void UiUpdate()
        {
            base.UiUpdate();

            for( int i = 0; i < m_castNodeList.Count; ++i )
            {
                // p is the distance from the view center in item widths. With itemSize 200, a node
                // 100 units off gives p = 0.5, so it sits at y = -15 with range 30 and has alpha
                // 0.9 with minAlpha 0.8. Lerp clamps p, so nodes one item or more away stay at
                // -range and minAlpha.
                float distance = m_castNodeList[i].transform.localPosition.x - m_scrollView.clipOffset.x;
                float p = Mathf.Abs( distance ) / m_wrapObject.itemSize;

                Vector3 pos = m_castNodeList[i].transform.localPosition;
                // Only y is rewritten from p; x is left to the scroll view and z is reset to 0.
                m_castNodeList[i].transform.localPosition = new Vector3( pos.x, Mathf.Lerp( 0, -range, p ), 0);

                UISprite[] sprites = m_castNodeList[i].GetComponentsInChildren<UISprite>();
                foreach( UISprite sprite in sprites )
                {
                    sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp( 1, minAlpha, p ) );
                }
            }
        }

        public void OnLeftCastPush()
        {
            // Stepping left from the first node wraps to the last.
            if( m_curCastNodeIndex > 0 )
            {
                --m_curCastNodeIndex;
            }
            else
            {
                m_curCastNodeIndex = m_castNodeList.Count - 1;
            }

            UICenterOnChild center = m_wrapObject.GetComponent<UICenterOnChild>();
            center.CenterOn( m_castNodeList[m_curCastNodeIndex].transform );
        }

        public void OnRightCastPush()
        {
            // Stepping right from the last node wraps to the first.
            if( m_curCastNodeIndex < m_castNodeList.Count - 1 )
            {
                ++m_curCastNodeIndex;
            }
            else
            {
                m_curCastNodeIndex = 0;
            }
            UICenterOnChild center = m_wrapObject.GetComponent<UICenterOnChild>();
            center.CenterOn( m_castNodeList[m_curCastNodeIndex].transform );
        }
    }
}
