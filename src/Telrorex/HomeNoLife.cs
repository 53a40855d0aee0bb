/*
 * Shows how long stamina takes to refill. The awake step prints the per-point recovery time in
 * minutes, and each UI update recomputes a mm:ss countdown from TelrorexComm.staminaData.
 * Recomputing stops once the total reaches zero.
 */
using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeNoLife : UiWindow
	{
		[SerializeField][Header("- Components")]
		private UILabel _recoverTimeLabel;
		[SerializeField]
		private UILabel _remainTimeLabel;
		private bool isRemainTimePositive = true;

		#region UiWindow Implementation

		protected override void UiAwake ()
		{
			base.UiAwake ();
			if (TelrorexComm.staminaData != null) {
				// recovery_time_max is in milliseconds, so 300000 becomes 5 minutes; integer
				// division drops any leftover seconds.
				int recoverTimeMinute = TelrorexComm.staminaData.recovery_time_max / 1000 / 60;
				_recoverTimeLabel.text = string.Format (Localization.Get ("STAMINA_NOT_ENOUGH_RECOVER_TIME"), recoverTimeMinute);
			}
		}

		protected override void onStartPreparing ()
		{
			UiHomeInfoManager.Overwrite ("INFO_NO_HEART");
			selfPrepared = true;
		}

		protected override void UiUpdate ()
		{
			base.UiUpdate ();
			StaminaData staminaData = TelrorexComm.staminaData;
			if (staminaData != null && isRemainTimePositive) {
				update_stamina_recovery_time (TelrorexComm.staminaData);
			}
		}
		#endregion
	
		#region Public Method
        public void OnClickOpenShop()
        {
            ShopManager.OpenShop(HomeShopMoney.eShopType.STAMINA, Framework.UiManager.ePanel.Middle, true);
        }        
		#endregion

		#region Private Method

		private void update_stamina_recovery_time (StaminaData in_staminaData)
		{
			// The point that is currently recovering is covered by recovery_rest_time, so one
			// point is subtracted here. With stamina_recovery_max 5, stamina 2, recovery_time_max
			// 300000 and rest 120000, the points left are 2, the time is 600000 + 120000 = 720000
			// ms, and the label shows "12:00".
			int staminaRecoveryRemain = in_staminaData.stamina_recovery_max - in_staminaData.stamina - 1;
			int staminaRemainTime = staminaRecoveryRemain > 0 ? staminaRecoveryRemain * in_staminaData.recovery_time_max : 0;
			int totalMilliSec = staminaRemainTime + in_staminaData.recovery_rest_time;
			int seconds = (totalMilliSec / 1000);
			int minutes = (seconds / 60);
			int remainSeconds = seconds % 60;

			_remainTimeLabel.text = string.Format ("{0:00}:{1:00}", minutes, remainSeconds);
			// When this flag turns false, UiUpdate skips further recalculation, so the label stays
			// at its last value.
			isRemainTimePositive = totalMilliSec > 0;
		}

		#endregion


	}
}
