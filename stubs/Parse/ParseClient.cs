// Stand-in for the Parse SDK: the client entry point and its errors. There is no network here;
// every call is answered by the in-process Parse server stand-in (ParseServer.cs).
using System;

namespace Parse
{
    public static class ParseClient
    {
        public class Configuration
        {
            public string ApplicationId { get; set; }
            public string WindowsKey { get; set; }
            public string Server { get; set; }
        }

        static volatile bool serverUnreachable;

        // Stand-in only, for tests: while true every call faults with ErrorCode.ConnectionFailed.
        public static bool ServerUnreachable
        {
            get { return serverUnreachable; }
            set { serverUnreachable = value; }
        }

        // Stand-in only: no request is being answered.
        public static bool StandInIdle
        {
            get { return ParseServer.inFlight == 0; }
        }

        public static void Initialize(Configuration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Called on the main thread: remember the data folder for calls made from continuations.
            ParseServer.DataPath();
        }
    }

    public class ParseException : Exception
    {
        // Parse protocol error codes (the ones this stand-in raises or the game names).
        public enum ErrorCode
        {
            OtherCause = -1,
            InternalServerError = 1,
            ConnectionFailed = 100,
            ObjectNotFound = 101,
            MissingObjectId = 104,
            ScriptFailed = 141,
            InvalidSessionToken = 209
        }

        public ParseException(ErrorCode code, string message, Exception cause = null) : base(message, cause)
        {
            Code = code;
        }

        public ErrorCode Code { get; private set; }
    }

    public class ParseAggregateException : AggregateException
    {
    }
}
