namespace Framework
{
    /// <summary>
    /// A reply that is not the JSON the response class expects. ErrorCode tells which check failed
    /// (it shows in the low bits of the network error number).
    /// </summary>
    public class JSONFormatException : System.Exception
    {
        /// <summary> The reply text is not a JSON object. </summary>
        public const int NOT_OBJECT = 1;
        /// <summary> No ParseClass_ parser exists for the response class. </summary>
        public const int NO_PARSER = 2;
        /// <summary> A value has a type that its field cannot take. </summary>
        public const int BAD_VALUE = 3;
        /// <summary> The reply has no res_code. </summary>
        public const int NO_RES_CODE = 4;

        private int _code;

        public JSONFormatException(string message, int errorCode, System.Exception inner = null)
            : base(message, inner)
        {
            _code = errorCode;
        }

        public int ErrorCode
        {
            get { return _code; }
        }
    }
}
