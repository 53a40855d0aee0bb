/*
 * Maps NGUI input events on this object to UI prefabs and pushes the prefab for each event as an
 * overlay through HomeManager. Each event has its own prefab field, and a null field leaves that
 * event without effect. Nothing is pushed while no HomeManager instance exists.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    public class UiHomeEventTriggerUiInstantiater : MonoBehaviour
    {
        public GameObject m_onClick = null;
        public GameObject m_onDoubleClick = null;
        public GameObject m_onPress = null;
        public GameObject m_onRelease = null;
        public GameObject m_onHoverOver = null;
        public GameObject m_onHoverOut = null;

        #region private functions
        void OnClick(){
            instantiate_ui(m_onClick);
        }
        void OnDoubleClick(){
            instantiate_ui(m_onDoubleClick);
        }
        /// <summary>
        /// True pushes the press prefab and false pushes the release prefab, so a full tap can open
        /// two windows if both are set.
        /// </summary>
        void OnPress(bool pressed){
            if(pressed){
                instantiate_ui(m_onPress);
            }else{
                instantiate_ui(m_onRelease);
            }
        }
        void OnHover(bool isOver){
            if(isOver){
                instantiate_ui(m_onHoverOver);
            }else{
                instantiate_ui(m_onHoverOut);
            }
        }

        private void instantiate_ui(GameObject in_uiPrefab){
            // Always pushes as an overlay, so earlier windows stay open underneath.
            if(in_uiPrefab != null && SingletonBase<HomeManager>.Instance != null){
                HomeManager.PushUiReq(in_uiPrefab, Home.ePushUiAction.Overlay);
            }
        }
        #endregion
    }
}
