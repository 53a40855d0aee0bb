/*
 * Waits for the base start-login coroutine to finish, then requests HomeManager handle the
 * StartLogin button id.
 */
namespace Telrorex
{
    using System.Collections;
    using UnityEngine;
    using Framework;

    public class UiHomeStartLoginButton : UiStartLoginButtonBase
    {
        protected override IEnumerator CoroutineStart()
        {
            yield return StartCoroutine(base.CoroutineStart());

            HomeManager.PushButtonIDReq(Home.eButtonID.StartLogin);
        }
    }
}
