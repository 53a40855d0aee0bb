// Stand-in for UnityHTTP's HTTP.Response (the UnityHTTP library): the status, reason text, headers
// and body of a reply that HTTP.Request received.
namespace HTTP
{
	public class Response
	{
		public int status { get; private set; }
		public string message { get; private set; }
		public Headers headers { get; } = new Headers();
		public byte[] Bytes { get; private set; }

		internal Response(int status, string message, byte[] bytes)
		{
			this.status = status;
			this.message = message;
			Bytes = bytes;
		}
	}
}
