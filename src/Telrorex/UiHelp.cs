/*
 * Opens the GoWrap menu when the help button's click handler runs.
 */
using UnityEngine;

namespace Telrorex
{
public class UiHelp : MonoBehaviour {

	public void OnClickHelp()
	{
		gogame.GoWrap.INSTANCE.showMenu();
	}
}
}
