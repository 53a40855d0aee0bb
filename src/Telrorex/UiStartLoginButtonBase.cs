/*
 * Same pattern for the login start button: the child UIButton is found on awake or on first use of
 * the static isColliderEnabled setter, which is ignored without an instance. PressStart asks the
 * plugin to run its device check, then the coroutine reads IsHackDevice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

namespace Telrorex {

	public class UiStartLoginButtonBase : Framework.SingletonBase< UiStartLoginButtonBase >
	{
		private UIButton m_button = null;

		public static bool isColliderEnabled {
			set {
				if (UiStartLoginButtonBase.Instance != null)
				{
					UiStartLoginButtonBase.Instance.init_button();
					// Throws if no child UIButton or no Collider on it is found.
					UiStartLoginButtonBase.Instance.m_button.GetComponent<Collider>().enabled = value;
				}
			}
		}

		protected override void OnSingletonAwake()
		{
			this.init_button();
		}

		public void ClickGuard()
		{
			CommonContainer.Title.SetButtonEnable(false);
		}

		public void PressStart()
		{
			Framework.CppPluginFramework.DetectRoot();

			StartCoroutine(CoroutineStart());
		}

		virtual protected IEnumerator CoroutineStart()
		{
			if (! Framework.CppPluginFramework.IsHackDevice)
			{
				yield break;
			}
			TelrorexComm.on_root_detected();
		}

		private void init_button()
		{
			if (this.m_button == null)
			{
				this.m_button = this.GetComponentInChildren<UIButton>();
			}
		}
	}
}
