/*
 * Same event-to-overlay mapping as the prefab version, but each prefab is named by a resource path
 * and loaded once in Awake. Loading happens only if a HomeManager instance exists at Awake. If
 * none exists then, every prefab stays null and no event here pushes anything, even after a
 * HomeManager appears later. An empty name leaves that event without a prefab.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    public class UiHomeEventTriggerUiNameInstantiater : MonoBehaviour
    {
        /// <summary>
        /// Resource paths set in the inspector; each one that is not empty is loaded into the
        /// matching private field below.
        /// </summary>
        public string m_onClickName = null;
        public string m_onDoubleClickName = null;
        public string m_onPressName = null;
        public string m_onReleaseName = null;
        public string m_onHoverOverName = null;
        public string m_onHoverOutName = null;

        /// <summary>
        /// Filled only by Awake; a null field means that event does nothing.
        /// </summary>
        private GameObject m_onClick = null;
        private GameObject m_onDoubleClick = null;
        private GameObject m_onPress = null;
        private GameObject m_onRelease = null;
        private GameObject m_onHoverOver = null;
        private GameObject m_onHoverOut = null;

        #region private functions
        void Awake(){
            // This check runs only at Awake, so loading is not tried again later.
            if(SingletonBase<HomeManager>.Instance != null){
                // Empty or null names are skipped, so that event keeps no prefab.
                if(!string.IsNullOrEmpty(m_onClickName)){
                    m_onClick = ResourceLoader.Load<GameObject>(m_onClickName);
                }
                if(!string.IsNullOrEmpty(m_onDoubleClickName)){
                    m_onDoubleClick = ResourceLoader.Load<GameObject>(m_onDoubleClickName);
                }
                if(!string.IsNullOrEmpty(m_onPressName)){
                    m_onPress = ResourceLoader.Load<GameObject>(m_onPressName);
                }
                if(!string.IsNullOrEmpty(m_onReleaseName)){
                    m_onRelease = ResourceLoader.Load<GameObject>(m_onReleaseName);
                }
                if(!string.IsNullOrEmpty(m_onHoverOverName)){
                    m_onHoverOver = ResourceLoader.Load<GameObject>(m_onHoverOverName);
                }
                if(!string.IsNullOrEmpty(m_onHoverOutName)){
                    m_onHoverOut = ResourceLoader.Load<GameObject>(m_onHoverOutName);
                }
            }
        }

        void OnClick(){
            instantiate_ui(m_onClick);
        }
        void OnDoubleClick(){
            instantiate_ui(m_onDoubleClick);
        }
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
            // Checks HomeManager again at event time, since it may be gone after Awake.
            if(in_uiPrefab != null && SingletonBase<HomeManager>.Instance != null){
                HomeManager.PushUiReq(in_uiPrefab, Home.ePushUiAction.Overlay);
            }
        }
        #endregion
    }
}
