namespace eInfra.DiagnosticsSetup
{
    /// <summary>
    /// Names of the session keys that sign-in fills and the library reads.
    /// </summary>
    public static class SessionParameters
    {
        public const string CURRENT_USER = "CURRENT_USER";
        public const string CURR_USER_ERPDATALANG = "CURR_USER_ERPDATALANG";
    }
}
