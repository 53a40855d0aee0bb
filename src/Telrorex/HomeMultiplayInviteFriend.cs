/*
 * Hides the Facebook invite button and re-lays out the grid when the login method is not Facebook.
 * Facebook invites also run only under a Facebook login, while link sharing is always offered.
 */
using UnityEngine;

namespace Telrorex
{
	public class HomeMultiplayInviteFriend : UiWindow
	{
		public GameObject inviteNormalBtn;
		public GameObject inviteFacebookBtn;
		public UIGrid grid;

		#region Monobehaviour

		protected override void UiAwake ()
		{	
			base.UiAwake ();
			// Repositioning right away closes the gap left by the hidden button, so the remaining
			// buttons do not keep its empty slot.
			if (SNManager.Instance.LoginMethod != SNManager.LoginMethodType.FACEBOOK) {
				inviteFacebookBtn.SetActive (false);
				grid.repositionNow = true;
				grid.Reposition ();
			}
		}

		#endregion

		#region Public Method

		public void OnFacebookInviteClick ()
		{
			if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK) {
				StartCoroutine (SNManager.Instance.Coroutine_Invite_Facebook (true));
			}
		}
		public virtual void OnShareLinkClick ()
		{
			StartCoroutine (SNManager.Instance.Coroutine_ShareLink (true));
		}

		#endregion
	}
}
