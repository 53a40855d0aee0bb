// Stand-in for Facebook.Unity.ILoginResult (the Facebook SDK for Unity): the result of a login.
namespace Facebook.Unity
{
	public interface ILoginResult : IResult
	{
	}
}
