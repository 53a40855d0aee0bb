/*
 * Extends the framework dialog with an optional shared window base. In UiAwake, when a base prefab
 * is set and the common container exists, it creates the base under the animator root (or the
 * dialog itself) and moves it onto the root's layer. It then turns every Close command on the
 * base's triggers into a click handler that calls OnSelectConfirmation. Finally it finds a child
 * button named "return_btn" and exposes it through returnButton and isReturnButtonEnabled.
 */
using UnityEngine;
using Framework;
using SGNFW.Common;
using Telrorex;

namespace Telrorex
{
	/// <summary>
	/// ダイアログ表示
	/// </summary>
	public class UiDialog : Framework.UiDialog
	{
		//============================================
		//		Public Field
		//--------------------------------------------

		public UIButton returnButton
		{
			get { return m_returnButton; }
		}
		
		public bool isReturnButtonEnabled
		{
			// Reads false and ignores writes when no "return_btn" child was found.
			get { return (m_returnButton != null) ? m_returnButton.isEnabled : false; }
			set
			{
				if (m_returnButton != null)
				{
					m_returnButton.isEnabled = value;
				}
			}
		}

		//============================================
		//		Private Field
		//--------------------------------------------
		[SerializeField]
		[Header("- Telrorex.UiDialog")]
		private UiAnimatorController m_rootAnimatorController = null;

		[SerializeField]
		private Home.eWindowBasePrefab m_windowBasePrefab = Home.eWindowBasePrefab.Invalid;

		private UIButton m_returnButton;
		
		//============================================
		//		Public Function
		//--------------------------------------------

		// 初期化
		protected override void UiAwake()
		{
			// Without an animator controller, the base goes under the dialog's own transform.
			Transform openAnimRoot = m_rootAnimatorController != null ? m_rootAnimatorController.transform : transform;
			if (CommonContainer.Instance != null && m_windowBasePrefab != Home.eWindowBasePrefab.Invalid)
			{
				GameObject windowBaseGameObject = CommonContainer.CreateWindowBase(m_windowBasePrefab, openAnimRoot);
				windowBaseGameObject.transform.position = Vector3.zero;
				
				// The base is relayered recursively only when its layer differs, so it ends up on
				// the same layer as the root it hangs under.
				int windowBaseLayer = openAnimRoot.gameObject.layer;
				if (windowBaseLayer != windowBaseGameObject.gameObject.layer)
				{
					Utility.ChangeLayerRecursively(windowBaseGameObject.transform, windowBaseLayer);
				}
				
				UiCommandEventTrigger[] commandTriggers = windowBaseGameObject.GetComponentsInChildren<UiCommandEventTrigger>();
				foreach (UiCommandEventTrigger commandTrigger in commandTriggers)
				{
					foreach (UiCommandEventTrigger.eEventType eventType in System.Enum.GetValues(typeof(UiCommandEventTrigger.eEventType)))
					{
						// Setting the command to Invalid stops the trigger from closing the dialog
						// directly; the click goes to OnSelectConfirmation instead. This needs a
						// UIButton on the same object as the trigger.
						if (commandTrigger[eventType] == UiManager.eCommand.Close)
						{
							commandTrigger[eventType] = UiManager.eCommand.Invalid;
							
							// 閉じるボタンに接触判定をつける
							UIButton overlayButton = commandTrigger.GetComponent<UIButton>();
							overlayButton.onClick.Add(new EventDelegate(OnSelectConfirmation));
						}
					}
				}
			}


			// Searches the whole dialog after the base is built, so a "return_btn" inside the base
			// is found too; if several match, the last one wins.
			foreach (UIButton button in gameObject.GetComponentsInChildren<UIButton>())
			{
				if (button.name == "return_btn")
				{
					m_returnButton = button;				
				}
			}
		}
		public void SetButtonColliderDisable()
		{
			// UIButton.current is only set while a button's click is being handled, so this is
			// meant to run from a button's onClick list, where it disables that button's collider.
			Collider col = UIButton.current.GetComponent<Collider>();
			col.enabled = false;
		}

	}
}
