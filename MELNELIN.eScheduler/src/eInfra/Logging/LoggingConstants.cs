namespace eInfra.Logging
{
    /// <summary>
    /// Kinds of log entry, the areas a trace is asked for, and where an entry comes from.
    /// </summary>
    public static class LoggingConstants
    {
        public const string CALL_FROM_TR = "TR";
        public const string CALL_FROM_AD = "AD";
        public const string CALL_FROM_BOTH = "BOTH";
        public const string CALL_FROM_JOB = "JOB";

        public const string MSG_METHOD_START = "Method Start";
        public const string MSG_METHOD_END = "Method End";
        public const string MSG_METHOD_EXCEPTION = "Method Exception";

        public const string SOURCE_WEB = "Web";
        public const string SOURCE_JAVASCRPT = "JavaScript";
    }
}
