/*
 * Purchase history window that fills five labels with the player's paid and free currency amounts
 * and current stamina. All values are read from TelrorexComm's user and stamina data once, in
 * UiAwake, so the labels do not change while the window stays open.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
    public class HomePurchaseHistory : UiWindow
    {
        [Header("- HomePurchaseHistory")]
        [SerializeField]
        private UILabel _cpBuyLabel;
        [SerializeField]
        private UILabel _cpFreeLabel;
        [SerializeField]
        private UILabel _coinBuyLabel;
        [SerializeField]
        private UILabel _coinFreeLabel;
        [SerializeField]
        private UILabel _staminaLabel;

        #region protected functions

        protected override void UiAwake()
        {
            // Base setup runs before the labels are filled.
            base.UiAwake();

            UserData user = TelrorexComm.userData;
            StaminaData stamina = TelrorexComm.staminaData;

            // "#,0" adds digit grouping and drops decimals; under a culture that groups with
            // commas, 1234567 is shown as "1,234,567" and 0 as "0".
            _cpBuyLabel.text = user.cp_buy.ToString("#,0");
            _cpFreeLabel.text = user.cp_free.ToString("#,0");
            _coinBuyLabel.text = user.coin_buy.ToString("#,0");
            _coinFreeLabel.text = user.coin_free.ToString("#,0");
            _staminaLabel.text = stamina.stamina.ToString("#,0");
        }
        #endregion
    }
}
