namespace Telrorex
{
	/// <summary>
	/// The mission screens' shared definitions: the kinds of mission a list or a cell shows.
	/// </summary>
	public class HomeMissionTop
	{
		public enum eMissionType
		{
			Daily,
			Limited,
		}
	}
}
