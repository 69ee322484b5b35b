/*
 * Business-layer entry point that fetches pending service assignments by passing its four inputs
 * unchanged to ResourceAllocationDAL.GetPendingServiceAssignments and returning that table. It
 * wraps the call in the same session-user tracing and exception logging as the data layer, but
 * tags entries with its own source. As a result, one failure in the data layer is logged twice,
 * once per layer, before it propagates.
 */
using System;
using System.Data;
using System.Web;
using eInfra.Logging;
using MELNELIN.eService.Common;

namespace MELNELIN.eService.eScheduler
{
    public class ResourceAllocationManager
    {

        private readonly string className = "ResourceAllocationManager";
        private readonly string source = "BAL";

        public DataTable FetchPendingServiceAssignment(string CompanyName, string EmpNo, string FromDate, string NoOfDays)
        { 

            string methodName = className + ".FetchPendingServiceAssignment";
            String s_Parameter = string.Empty;
            String userName = string.Empty;

            DataTable dt_PendingService = null;

            try
            {

                // A missing HTTP context or session throws here and is caught below, where it is
                // logged and rethrown.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool enableTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);

                if (enableTrace)
                {
                    s_Parameter = "Parameters - Username: " + userName
                    + Environment.NewLine + "CompanyName" + CompanyName
                    + Environment.NewLine + "EmpNo: " + EmpNo
                    + Environment.NewLine + "FromDate: " + FromDate
                    + Environment.NewLine + "NoOfdays: " + NoOfDays;

                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, s_Parameter, "", "", "", "");
                }


                ResourceAllocationDAL objResourceAllocationDAL = new ResourceAllocationDAL();
                dt_PendingService = new DataTable();

                // A new data-layer instance is created for each call. The table it returns is
                // handed back as is, and it is empty when the procedure gives no result set.
                dt_PendingService = objResourceAllocationDAL.GetPendingServiceAssignments(CompanyName, EmpNo, FromDate, NoOfDays);

               

                if (enableTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (s_Parameter == string.Empty)
                    {
                        s_Parameter = "Parameters - Username: " + userName
                        + Environment.NewLine + "CompanyName" + CompanyName
                    + Environment.NewLine + "EmpNo: " + EmpNo
                    + Environment.NewLine + "FromDate: " + FromDate
                    + Environment.NewLine + "NoOfdays: " + NoOfDays;
                    }
                    string exceptionDetail = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, s_Parameter, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exceptionDetail);
                }
                // Rethrows without wrapping, so callers receive the original exception type that
                // the data layer raised and already logged.
                throw;
            };
            return dt_PendingService;
        }




    }


}
