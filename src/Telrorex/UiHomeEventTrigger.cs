/*
 * Maps NGUI input events on this object (click, double click, press, release, hover in and out) to
 * home button IDs and sends each through HomeManager.PushButtonIDReq. Each event has its own ID
 * field, and one left at NONE is ignored. Nothing is sent while no HomeManager instance exists.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    public class UiHomeEventTrigger : MonoBehaviour
    {
        public Home.eButtonID m_onClick = Home.eButtonID.NONE;
        public Home.eButtonID m_onDoubleClick = Home.eButtonID.NONE;
        public Home.eButtonID m_onPress = Home.eButtonID.NONE;
        public Home.eButtonID m_onRelease = Home.eButtonID.NONE;
        public Home.eButtonID m_onHoverOver = Home.eButtonID.NONE;
        public Home.eButtonID m_onHoverOut = Home.eButtonID.NONE;

        #region private functions
        void OnClick(){
            set_push_button_id(m_onClick);
        }
        void OnDoubleClick(){
            set_push_button_id(m_onDoubleClick);
        }
        void OnHover(bool isOver){
            if(isOver){
                set_push_button_id(m_onHoverOver);
            }else{
                set_push_button_id(m_onHoverOut);
            }
        }
        /// <summary>
        /// The pressed flag chooses the field: true sends the press ID and false sends the release
        /// ID.
        /// </summary>
        void OnPress(bool pressed){
            if(pressed){
                set_push_button_id(m_onPress);
            }else{
                set_push_button_id(m_onRelease);
            }
        }

        private void set_push_button_id(Home.eButtonID in_buttonID){
            // Both checks gate every event: an unset ID or a missing HomeManager means nothing is
            // sent.
            if(in_buttonID != Home.eButtonID.NONE && SingletonBase<HomeManager>.Instance != null){
                HomeManager.PushButtonIDReq(in_buttonID);
            }
        }
        #endregion

    }
}
