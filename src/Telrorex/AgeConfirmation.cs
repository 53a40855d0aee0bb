/*
 * Configures the age confirmation dialog, setting its title from a localized key and marking it
 * ready at once. A coroutine also fetches the legal notice text: it attaches a temporary
 * SimServerComm, sends a language-specific request, polls every frame until the callback signals
 * success or failure, copies the text into the dialog message on success, then marks the dialog
 * prepared and removes the comm component.
 */
using System;
using System.Collections;
using Framework;
using UnityEngine;
using Telrorex.Network;

namespace Telrorex
{
    public class AgeConfirmation : UiDialog
    {
        protected override void onStartPreparing()
        {
            title = LocalizationManager.Get("SHOP_AGE_CONFIRMATION");
            selfPrepared = true;
        }

        /// <summary>
        /// 法的表記を取得する
        /// </summary>
        /// <returns>The legal message.</returns>
        IEnumerator get_legal_msg () {
            // Stays null on a failed request or a response of another type, and both cases end as
            // ng.
            CommonActOnSpecifiedCommercialTransactionsResponse response_legal = null;
			bool ok = false;
			bool ng = false;
			SimServerComm comm = gameObject.AddComponent<SimServerComm>();
			comm.RequestComm(
				CommonActOnSpecifiedCommercialTransactionsRequest.Create(LocalizationManager.GetLanguageId()), 
				(success, response) => {
					if (success) {
						response_legal = response as CommonActOnSpecifiedCommercialTransactionsResponse;
					}
					if (response_legal != null) {
						ok = true;
					}
					else {
						ng = true;
					}
				},
				null, null, false);
			// Waits frame by frame because RequestComm reports through the callback; exactly one
			// of ok or ng is set, so the loop ends only once the callback has run.
			while (!ok && !ng) {
				yield return new WaitForEndOfFrame();
			}

			if (ok)
			{
				// On failure message is left unchanged, but the dialog is still marked prepared
				// below.
				message  = response_legal.act_on_specified_commercial_transactions;
			}
			selfPrepared = true;
			// Destroys only the component added above, not the dialog's GameObject.
			UnityEngine.Object.Destroy(comm);
		}
    }
}
