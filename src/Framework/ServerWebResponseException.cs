namespace Framework
{
    /// <summary>
    /// The server refused a request (res_code other than 0) and sent its own text for the player
    /// (res_msg); the error dialog shows that text as it is.
    /// </summary>
    public class ServerWebResponseException : System.Exception
    {
        public ServerWebResponseException(string message)
            : base(message)
        {
        }
    }
}
