namespace Framework
{
	/// <summary>
	/// The handle of a window (a UI that is not a dialog) that UiManager opened.
	/// </summary>
	public class UiWindowHandle : UiHandle
	{
	}
}
