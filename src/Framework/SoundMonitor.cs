using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Base of the game's sound monitor (Telrorex.SoundMonitor), whose own empty callbacks are all it runs.
	/// </summary>
	public class SoundMonitor : MonoBehaviour
	{
	}
}
