using System.Net;

namespace Framework
{
    /// <summary>
    /// The server answered with an HTTP status other than 200 OK.
    /// </summary>
    public class StatusCodeException : System.Exception
    {
        private HttpStatusCode _statusCode;

        public StatusCodeException(string message, HttpStatusCode statusCode)
            : base(message)
        {
            _statusCode = statusCode;
        }

        public HttpStatusCode statusCode
        {
            get { return _statusCode; }
        }
    }
}
