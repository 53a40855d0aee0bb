using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Base of the component that watches the UI for debugging, placed on a scene object. It shows
	/// nothing in this build.
	/// </summary>
	public class UiMonitor : MonoBehaviour
	{
	}
}
