/*
 * Shows a skill's description and charge count in labels that may be left unassigned and, while
 * the skill is still locked, opens a dialog explaining how to level it up.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Telrorex;

using Telrorex.Network;

namespace Telrorex {

	public class UISkillDescription : MonoBehaviour
	{
		public UILabel m_description = null;
		public UILabel m_chargeNum = null;
		public GameObject lockBtn;
	
		bool isUnlocked = false;

		public StatsPanel[] panels;

		/// <summary>
		/// 解除状態(親から指定する)
		/// </summary>
		public bool IsUnlocked {
			get { return this.isUnlocked; }
			// Setting true hides the lock button, but setting false does not show it again;
			// lockBtn must be assigned or this throws.
			set
			{
				this.isUnlocked = value;

				if(this.isUnlocked)
				{
					this.lockBtn.SetActive(false);
				}
			}
		}

		public string Description
		{
			set
			{
				if (m_description != null)
				{
					m_description.text = value;
				}
			}
		}
		public string ChargeNumb
		{
			set
			{
				if (m_chargeNum != null)
				{
					m_chargeNum.text = value;
				}
			}
		}

		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start()
		{



		}

		void Update()
		{

		}

		public void OpenLevelUpDialog()
		{
			//レベルアップされているならやらない
			if (this.IsUnlocked)
			{
				return;
			}
			
			// ダイアログを開く
			StartCoroutine(skill_unlock_info());
		}

		/// <summary>
		/// The title and message go in as literal English text while the button uses a localization
		/// key; the coroutine ends once the player responds.
		/// </summary>
		IEnumerator skill_unlock_info()
		{
			var handle = UiDialogFactory.OpenSkillLevelUp("HOW TO LEVEL UP SKILL",
			                                              "You need to scout the same character again to level up that character skill!",
			                                              "DIALOG_OK", UiManager.ePanel.Middle, false);
			yield return StartCoroutine(handle.WaitForResponse());

		}
	}
}
