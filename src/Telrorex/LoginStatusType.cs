namespace Telrorex
{
	/// <summary>
	/// Outcome of a sign-in to a social network, kept by SNManager as an int (-1 while the
	/// sign-in is under way, 0 before any sign-in).
	/// </summary>
	public enum LoginStatusType
	{
		SUCCEED = 1,
		FAILED,
		CANCEL,
	}
}
