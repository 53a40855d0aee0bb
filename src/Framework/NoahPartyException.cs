/*
 * Exception whose ErrorCode is its message parsed as an integer, or zero when the message is not a
 * number.
 */
using System;

namespace Framework
{
    // Noah独自の例外
    public class NoahPartyException : System.Exception
    {
        private int _code;
        
        public NoahPartyException(string arg)
            : base(arg)
        {
            int.TryParse(arg, out _code);
        }

        public int ErrorCode
        {
            get { return _code; }
        }
    }
}
