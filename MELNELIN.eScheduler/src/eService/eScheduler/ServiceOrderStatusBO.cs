/*
 * Business-layer entry point for technician GPS data: GetGPSData passes the technician and date
 * strings unchanged to ServiceOrderStatusDAL and returns its DataSet. Around that call it writes
 * start and end trace entries when trace logging is enabled for the current session user. On any
 * exception it logs the inputs and rethrows.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Web;
using eInfra.Logging;

namespace eService.eScheduler
{
    public class ServiceOrderStatusBO
    {
        private readonly string className = "ServiceOrderStatusBO";
        private readonly string source = "BAL";

        /// <summary>
        /// Gets the GPS data.
        /// </summary>
        /// <param name="strTechnician">The string technician.</param>
        /// <param name="strDate">The string date.</param>
        public DataSet GetGPSData(string strTechnician, string strDate)
        {
            string methodName = className + ".GetGPSData";
            string methodInput = string.Empty;
            string currentUser = string.Empty;
            DataSet retVal = null;

            try
            {
                currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Trace logging needs both the global switch and the per-user check. The flag is
                // computed once, so the end entry is written only when the start entry was.
                var writeLogs = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (writeLogs)
                {
                    methodInput = "Parameters - Username: " + currentUser + Environment.NewLine
                      + "Technician: " + strTechnician + Environment.NewLine
                      + "Date: " + strDate;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                     LoggingConstants.MSG_METHOD_START, source, methodInput);
                }
                var objServiceOrderStatusDAL = new ServiceOrderStatusDAL();
                retVal = objServiceOrderStatusDAL.GetGPSData(strTechnician, strDate);

                if (writeLogs)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                    LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // When trace logging was off, methodInput is still empty, so the same
                    // parameter text is built here for the exception entry.
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username: " + currentUser + Environment.NewLine
                        + "Technician: " + strTechnician + Environment.NewLine
                        + "Date: " + strDate;
                    }
                    String sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                    LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "",
                    Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
                // The exception is rethrown after logging, and retVal is returned only when the
                // data call succeeds.
                throw;
            }

            return retVal;
        }
    }
}
