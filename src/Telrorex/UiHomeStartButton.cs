/*
 * Waits for the base start-button coroutine to finish, then requests HomeManager handle the Start
 * button id.
 */
namespace Telrorex
{
    using System.Collections;
    using UnityEngine;
    using Framework;

    public class UiHomeStartButton : UiStartButtonBase
    {
        protected override IEnumerator CoroutineStart()
        {
            yield return StartCoroutine(base.CoroutineStart());

            HomeManager.PushButtonIDReq(Home.eButtonID.Start);
        }
    }
}
