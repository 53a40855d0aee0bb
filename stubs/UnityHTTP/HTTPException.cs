// Stand-in for UnityHTTP's HTTP.HTTPException (the UnityHTTP library): a request that failed for a
// reason other than a socket error or a timeout.
using System;

namespace HTTP
{
	public class HTTPException : Exception
	{
		public HTTPException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
