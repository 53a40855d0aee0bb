// Stand-in for Facebook.Unity.IAppInviteResult (the Facebook SDK for Unity): the result of
// FB.Mobile.AppInvite.
namespace Facebook.Unity
{
	public interface IAppInviteResult : IResult
	{
	}
}
