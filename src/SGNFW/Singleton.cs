namespace SGNFW.Common
{
	/// <summary>
	/// The common library's single-instance component: the same base as the game's
	/// Framework.SingletonBase (Instance set in Awake, OnSingletonAwake/OnSingletonDestroy hooks),
	/// so Singleton&lt;T&gt;.Instance finds a T made under either name. TALVORA.Common.Singleton
	/// derives from this class in turn.
	/// </summary>
	public class Singleton<T> : Framework.SingletonBase<T> where T : UnityEngine.MonoBehaviour
	{
	}
}
