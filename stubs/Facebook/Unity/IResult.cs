// Stand-in for Facebook.Unity.IResult (the Facebook SDK for Unity): what every SDK callback gets.
namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}
}
