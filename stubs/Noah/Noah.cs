// Stand-in for NoahUnity.Noah (the Noah SDK for Unity): no banner is ever shown and nothing is
// committed or sent.
namespace NoahUnity
{
	public class Noah
	{
		// The default value (0) is no commit; the stand-in never reaches SUCCESS.
		public enum ResultState
		{
			NOAH_RESULT_COMMIT_STATE_SUCCESS = 1,
		}

		public static Noah Instance { get; } = new Noah();

		private Noah()
		{
		}

		public void CloseBanner()
		{
		}
	}
}
