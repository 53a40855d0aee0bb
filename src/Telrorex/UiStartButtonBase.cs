/*
 * Singleton start button that finds its child UIButton lazily and lets other code toggle that
 * button's collider through a static setter, which does nothing when no instance exists.
 * PressStart runs the plugin's device check before its coroutine reads IsHackDevice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

namespace Telrorex {

	public class UiStartButtonBase : Framework.SingletonBase< UiStartButtonBase >
	{
		private UIButton m_button = null;

		public static bool isColliderEnabled {
			set {
				if (UiStartButtonBase.Instance != null)
				{
					UiStartButtonBase.Instance.init_button();
					UiStartButtonBase.Instance.m_button.GetComponent<Collider>().enabled = value;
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
			// Only a flagged device reaches the notification below; subclasses may override this
			// coroutine.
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
