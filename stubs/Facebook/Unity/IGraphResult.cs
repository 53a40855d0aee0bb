// Stand-in for Facebook.Unity.IGraphResult (the Facebook SDK for Unity): the result of FB.API.
namespace Facebook.Unity
{
	public interface IGraphResult : IResult
	{
	}
}
