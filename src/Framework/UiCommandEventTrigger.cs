using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Sends a UiManager command for the UI it sits in when an event reaches its object, e.g. a
	/// frame's close button set to Close for OnClick. Invalid sends nothing.
	/// </summary>
	public class UiCommandEventTrigger : MonoBehaviour
	{
		public enum eEventType
		{
			OnClick,
		}

		/// <summary>The command for each event, indexed by eEventType.</summary>
		[SerializeField]
		private UiManager.eCommand[] m_commands = new UiManager.eCommand[System.Enum.GetValues(typeof(eEventType)).Length];

		public UiManager.eCommand this[eEventType in_eventType]
		{
			get { return m_commands[(int)in_eventType]; }
			set { m_commands[(int)in_eventType] = value; }
		}

		void OnClick()
		{
			fire(eEventType.OnClick);
		}

		private void fire(eEventType in_eventType)
		{
			UiManager.eCommand command = this[in_eventType];
			if (command == UiManager.eCommand.Invalid)
			{
				return;
			}
			UiManager.CommandReq(GetComponentInParent<UiWindow>(), command);
		}
	}
}
