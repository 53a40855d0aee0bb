/*
 * Shop points dialog that switches between a yes/no choice and a single return button, shows
 * current and price points with group separators, and pops its info-bar entry on close.
 */
using UnityEngine;

namespace Telrorex
{
    public class DialogShopPoints : UiDialog
    {
        public enum eMode
        {
            YesNo,
            Confirmation,
        }

        [Header("- HomeDialogShopPointsYesNo")]
        public GameObject m_yesObj;
        public GameObject m_noObj;
        public GameObject m_returnObj;
        public UILabel m_currentPointsLabel;
        public UILabel m_pricePointsLabel;

        public eMode mode
        {
            set
            {
                // Shows yes and no together in YesNo mode and only the return button otherwise,
                // and pushes the matching info text.
                var isYesNo = value == eMode.YesNo;
                m_yesObj.SetActive(isYesNo);
                m_noObj.SetActive(isYesNo);
                m_returnObj.SetActive(!isYesNo);
                UiHomeInfoManager.Set(isYesNo ? "INFO_CHOICE_1" : "INFO_WINDOW_CLOSE_1");
            }
        }

        public int currentPoints
        {
            // "#,0" adds the current culture's group separator with no decimals, so 12345 shows as
            // 12,345.
            set { m_currentPointsLabel.text = value.ToString("#,0"); }
        }

        public int pricePoints
        {
            set { m_pricePointsLabel.text = value.ToString("#,0"); }
        }

        protected override void UiOnClose()
        {
            // Removes the info entry before the base close logic runs.
            UiHomeInfoManager.Pop();
            base.UiOnClose();
        }
    }
}
