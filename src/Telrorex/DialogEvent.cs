/*
 * Event window that loads the current event's banner texture before it reports itself prepared.
 * Its two buttons pop the home info UI early and then start either normal play or event play on
 * the home screen.
 */
using Telrorex.Network;
using System.Collections;
using UnityEngine;

namespace Telrorex
{
    public class DialogEvent : UiWindow
    {
        [SerializeField]
        UiBanner m_banner;

        protected override void onStartPreparing()
        {
            // Preparation finishes asynchronously: selfPrepared becomes true only when the
            // coroutine below ends.
            StartCoroutine(co_load_banner());
        }

        public void OnPressNormal()
        {
            UiHomeInfoManager.EarlyPop();
            TelrorexHome.Instance.OnPlayClick();
        } 
        
        public void OnPressEvent()
        {
            UiHomeInfoManager.EarlyPop();
            TelrorexHome.Instance.OnEventPlayClick();
        }

        private IEnumerator co_load_banner()
        {
            EventBase event_base = TelrorexComm.networkData.eventBase;
            // Waits for the texture to load before it hands the banner data to the banner.
            yield return CommonContainer.Banner.LoadTexture(event_base.banner, false);
            m_banner.bannerData = event_base.banner;
            selfPrepared = true;
        }
    }
}
