/*
 * Click handler that turns one click into a HomeManager request chosen by m_command. ButtonID
 * sends a button ID, and the three Ui commands push m_uiPrefab as an overlay, after closing the
 * previous window, or after closing all windows. Clicks are ignored while no HomeManager instance
 * exists or when the ID or prefab for the chosen command is unset.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
    public class UiHomeClickTrigger : MonoBehaviour
    {
        /// <summary>
        /// Selects which field is used: ButtonID uses m_buttonID, and the other three use
        /// m_uiPrefab.
        /// </summary>
        public enum eCommand
        {
            ButtonID = 0,
            PushUi,
            PopAndPushUi,
            PopAllAndPushUi,
        }

        public eCommand m_command = eCommand.ButtonID;
        public Home.eButtonID m_buttonID = Home.eButtonID.NONE;
        public GameObject m_uiPrefab = null;

        #region private functions
        void OnClick(){
            // No request is sent while no HomeManager exists.
            if(SingletonBase<HomeManager>.Instance != null){
                switch(m_command){
                case eCommand.ButtonID:
                    // NONE means no button ID is set, so nothing is sent.
                    if(m_buttonID != Home.eButtonID.NONE){
                        HomeManager.PushButtonIDReq(m_buttonID);
                    }
                    break;
                case eCommand.PushUi:
                    if(m_uiPrefab != null){
                        HomeManager.PushUiReq(m_uiPrefab, Home.ePushUiAction.Overlay);
                    }
                    break;
                case eCommand.PopAndPushUi:
                    if(m_uiPrefab != null){
                        HomeManager.PushUiReq(m_uiPrefab, Home.ePushUiAction.ClosePreviousWindow);
                    }
                    break;
                case eCommand.PopAllAndPushUi:
                    if(m_uiPrefab != null){
                        HomeManager.PushUiReq(m_uiPrefab, Home.ePushUiAction.CloseAllWindow);
                    }
                    break;
                default:
                    break;
                }
            }
        }
        #endregion
    }
}
