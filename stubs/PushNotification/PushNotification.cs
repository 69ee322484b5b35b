// Stand-in for the push-notification service (Apple and Google push), which can't be reached from here.
// It sends nothing: each message it would send is appended as one line to the file that the appSetting
// "PushNotificationLog" names (to the trace when the setting is absent).
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace eInfra.PushNotification
{
    public static class PushNotification
    {
        private static readonly object sync = new object();

        public static void pushMessage(string deviceToken, string employee, string company, string serviceCenter, string serviceOrder,
            string segment, string action, string startTime, string endTime, string user, string offset)
        {
            Record("ios", deviceToken, employee, company, serviceCenter, serviceOrder, segment, action, startTime, endTime, user, offset);
        }

        public static void pushMessageAndroid(string deviceToken, string employee, string company, string serviceCenter, string serviceOrder,
            string segment, string action, string startTime, string endTime, string user, string offset)
        {
            Record("android", deviceToken, employee, company, serviceCenter, serviceOrder, segment, action, startTime, endTime, user, offset);
        }

        private static void Record(params string[] fields)
        {
            string line = string.Join("|", fields);
            string path = ConfigurationManager.AppSettings["PushNotificationLog"];
            if (string.IsNullOrEmpty(path))
            {
                Trace.WriteLine("push: " + line);
                return;
            }
            lock (sync)
                File.AppendAllText(path, line + Environment.NewLine);
        }
    }
}
