/*
 * Lets the player choose how many units of one warehouse item to exchange and shows the total
 * price for that amount. Item must be set before preparation, because onStartPreparing reads it to
 * fill the name label and compute the unused count. Each up or down press changes the amount, then
 * check_exchange_amount clamps it and refreshes the buttons and labels. Yes hands the item id and
 * amount to Delegate, and No asks UiManager to close the window.
 */
using UnityEngine;
using Framework;


namespace Telrorex
{
    public class UiRoomWarehouseExchange : UiWindow
    {
        /*
         * fields
         */
        [SerializeField]
        [Header("- UiRoomWarehouseExchange")]
        private UILabel m_itemNameLabel;
        [SerializeField]
        private UILabel m_exchangeNumLabel;
        [SerializeField]
        private UILabel m_pointLabel;
     
        [SerializeField]
        private UIButton m_exchangeNumDown;
        [SerializeField]
        private UIButton m_exchangeNumUp;

        private RoomDef.WarehouseItem m_item = null;
        private int m_exchangeAmount = 1;
        private int m_canSellAmount = 1;

        /*
         * properties
         */ 
        public RoomDef.WarehouseItem Item { set { m_item = value; } }
        public RoomWarehouseCell.ExchangeDelegate Delegate { get; set; }

        /*
         * UiWindow
         */ 
        protected override void UiAwake()
        {
            base.UiAwake();
        }

        protected override void onStartPreparing()
        {
            m_itemNameLabel.text = m_item.roomItemBase.names[LocalizationManager.GetLanguageId()];
            // Only unused units can be exchanged, e.g. num 5 with use_num 2 allows at most 3.
            m_canSellAmount = m_item.roomItemData.num - m_item.roomItemData.use_num;

            check_exchange_amount();

            selfPrepared = true;
        }

        /*
        * event handlers
        */
        public void OnClickAmountUp()
        {
            // The step can overshoot; check_exchange_amount pulls it back into range.
            ++m_exchangeAmount;
            check_exchange_amount();
        }

        public void OnClickAmountDown()
        {
            --m_exchangeAmount;
            check_exchange_amount();
        }

        public void OnClickYes()
        {
            if (Delegate != null)
            {
                Delegate(m_item.roomItemBase.id, m_exchangeAmount);
            }
        }

        public void OnClickNo()
        {
            UiManager.CommandReq(UiManager.eCommand.Close, null, null);
        }

        /*
         * etc.
         */
        private void check_exchange_amount()
        {
            // Keeps the amount between 1 and the unused count, e.g. 4 with 3 unused becomes 3,
            // which also disables the Up button.
            m_exchangeAmount = Mathf.Clamp(m_exchangeAmount, 1, m_canSellAmount);
            m_exchangeNumDown.isEnabled = m_exchangeAmount > 1;
            m_exchangeNumUp.isEnabled = m_exchangeAmount < m_canSellAmount;
            m_exchangeNumLabel.text = m_exchangeAmount.ToString();
            // The "#,0" format groups thousands, so a price of 1500 times 3 shows as 4,500 with
            // the current culture's separator.
            m_pointLabel.text = (m_item.roomItemBase.price * m_exchangeAmount).ToString("#,0");
        }
    }
}
