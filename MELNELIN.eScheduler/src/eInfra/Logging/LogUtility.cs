using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;

namespace eInfra.Logging
{
    /// <summary>
    /// Writes the trace and exception log of the application to System.Diagnostics.Trace, whose
    /// listeners the configuration file sets. appSettings: EnableLog and EnableExceptionLog switch the two
    /// logs on ("true"); TraceLogUsers lists the users whose calls are traced (comma separated, "*" or
    /// empty for everybody).
    /// </summary>
    public static class LogUtility
    {
        public static bool EnableLog
        {
            get { return IsOn("EnableLog"); }
        }

        public static bool EnableExceptionLog
        {
            get { return IsOn("EnableExceptionLog"); }
        }

        public static bool GetUserForTraceLog(string user, string callFrom)
        {
            string users = ConfigurationManager.AppSettings["TraceLogUsers"];
            return string.IsNullOrEmpty(users) || users.Trim() == "*"
                || users.Split(',').Any(u => string.Equals(u.Trim(), user, StringComparison.OrdinalIgnoreCase));
        }

        public static void AddLogDetails(string user, string methodName, string messageType, string source, string parameters = "",
            string details = "", string message = "", string stackTrace = "", string data = "")
        {
            string entry = string.Join(" | ", new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), messageType, source, user, methodName }
                .Concat(new[] { parameters, details, message, stackTrace, data }.Where(s => !string.IsNullOrEmpty(s))));
            if (messageType == LoggingConstants.MSG_METHOD_EXCEPTION)
                Trace.TraceError(entry);
            else
                Trace.TraceInformation(entry);
        }

        public static string GetSerializedData(Exception exception)
        {
            return exception == null ? string.Empty : exception.ToString();
        }

        private static bool IsOn(string key)
        {
            return string.Equals(ConfigurationManager.AppSettings[key], "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
