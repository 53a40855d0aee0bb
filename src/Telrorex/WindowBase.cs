/*
 * Sets the return label to the localized DIALOG_RETURN text when the object awakes.
 */
namespace Telrorex
{
	using UnityEngine;

	public class WindowBase : MonoBehaviour 
	{

		[SerializeField] UILabel m_return;
		void Awake () {

				this.m_return.text = Framework.LocalizationManager.Get("DIALOG_RETURN");

		}

	}
}
