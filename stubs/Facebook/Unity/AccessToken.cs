// Stand-in for Facebook.Unity.AccessToken (the Facebook SDK for Unity): nobody signs in, so there is
// no current token.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get { return null; } }

		public string TokenString { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		private AccessToken()
		{
		}
	}
}
