namespace TALVORA.Common
{
	/// <summary>
	/// The same single-instance base under the library's other name; it shares its Instance with
	/// SGNFW.Common.Singleton&lt;T&gt;, through which the game also reaches these components.
	/// </summary>
	public class Singleton<T> : SGNFW.Common.Singleton<T> where T : UnityEngine.MonoBehaviour
	{
	}
}
