/*
 * Data-access side of the GPS lookup: GetGPSData runs the stored procedure named by
 * LocalDBProperties.SP_TECHNICIAN_TRACKING on the database behind
 * eServiceConstants.CONNECTION_STRING. It passes the technician and the from-date as string
 * parameters and returns the whole result as a DataSet. Trace and exception logging follow the
 * business layer's pattern with the source marked "DAL", and exceptions are rethrown after
 * logging.
 */
using System;
using System.Data;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MELNELIN.eService.eScheduler;
using System.Data.Common;
using MELNELIN.eService.Common;
using eInfra.Logging;

namespace eService.eScheduler
{
    public class ServiceOrderStatusDAL
    {
        private readonly string className = "ServiceOrderStatusDAL";
        private readonly string source = "DAL";

        /// <summary>
        /// Gets the GPS data.
        /// </summary>
        /// <param name="strTechnician">The string technician.</param>
        /// <param name="strFromDate">From date.</param>
        public DataSet GetGPSData(string strTechnician, string strFromDate)
        {
            string methodName = className + ".GetGPSData";
            string methodInput = string.Empty;
            string currentUser = string.Empty;
            DataSet retVal = null;

            try
            {
                currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Trace entries are written only when both the global log switch and the per-user
                // check allow it. Start and end entries share this one flag.
                var writeLogs = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (writeLogs)
                {
                    methodInput = "Parameters - Username: " + currentUser + Environment.NewLine
                    + "Technician: " + strTechnician + Environment.NewLine
                    + "FromDate: " + strFromDate;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                       LoggingConstants.MSG_METHOD_START, source, methodInput);
                }

                // The database is resolved by connection name through Enterprise Library's
                // DatabaseFactory. A configuration failure raised here is logged and rethrown like
                // any other exception below.
                var eServiceCommonDb = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                var storedProcName = LocalDBProperties.SP_TECHNICIAN_TRACKING;
                var objCommand = eServiceCommonDb.GetStoredProcCommand(storedProcName);
                eServiceCommonDb.AddInParameter(objCommand, DBProperties.PARAM_SERVICEENGINEER, DbType.String, strTechnician);
                // The date is sent as DbType.String exactly as received, so its format is whatever
                // the caller supplied, and this layer does no parsing.
                eServiceCommonDb.AddInParameter(objCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                // ExecuteDataSet places every result set the procedure returns as a table in one
                // DataSet.
                retVal = eServiceCommonDb.ExecuteDataSet(objCommand);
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
                    // Without trace logging the parameter text was never built, so it is assembled
                    // here for the exception entry.
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username: " + currentUser + Environment.NewLine
                        + "Technician: " + strTechnician + Environment.NewLine
                        + "FromDate: " + strFromDate;
                    }
                    String sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                    LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "",
                    Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
                // The exception is rethrown so it reaches ServiceOrderStatusBO, whose own catch
                // logs it again under the "BAL" source.
                throw;
            }
            return retVal;
        }
    }
}
