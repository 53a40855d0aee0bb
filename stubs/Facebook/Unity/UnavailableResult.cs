// Part of the Facebook SDK for Unity stand-in: the one result every call gets, an error saying
// that Facebook is not available here.
namespace Facebook.Unity
{
	internal sealed class UnavailableResult : IGraphResult, ILoginResult, IAppInviteResult
	{
		public string Error { get { return "Facebook is not available"; } }
		public bool Cancelled { get { return false; } }
		public string RawResult { get { return string.Empty; } }

		internal static void Answer<T>(FacebookDelegate<T> callback) where T : IResult
		{
			if (callback != null)
			{
				callback((T)(IResult)new UnavailableResult());
			}
		}
	}
}
