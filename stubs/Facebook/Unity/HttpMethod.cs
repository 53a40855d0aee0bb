// Stand-in for Facebook.Unity.HttpMethod (the Facebook SDK for Unity): the verb of a Graph API call.
namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET,
		POST,
	}
}
