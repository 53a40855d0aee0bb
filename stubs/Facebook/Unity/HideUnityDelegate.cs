// Stand-in for Facebook.Unity.HideUnityDelegate (the Facebook SDK for Unity): called when an SDK
// screen covers or uncovers the game; nothing here ever does.
namespace Facebook.Unity
{
	public delegate void HideUnityDelegate(bool isUnityShown);
}
