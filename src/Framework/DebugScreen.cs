using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Base of the game's debug overlay, placed on a scene object. It draws nothing in this build.
	/// </summary>
	public class DebugScreen : MonoBehaviour
	{
	}
}
