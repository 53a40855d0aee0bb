/*
 * Draws two debug buttons near the top of the screen that set the shared stamina, or its recovery
 * wait, to zero.
 */
using UnityEngine;

namespace Telrorex
{
	public class TestEditStamina : MonoBehaviour {

		void OnGUI()
		{
			if (GUI.Button(new Rect (300, 0, 100, 50), "Clear Stamina")) 
			{
				TelrorexComm.staminaData.stamina = 0;
			}
			if (GUI.Button(new Rect (300, 50, 100, 50), "Cheat Stamina")) 
			{
				TelrorexComm.staminaData.recovery_rest_time = 0;
			}
		}
	}
}
