// Stand-in for Facebook.Unity.FacebookDelegate<T> (the Facebook SDK for Unity): an SDK callback.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
