/*
 * Reads scheduling data through Enterprise Library stored-procedure commands on the BAAN
 * connection string. One method returns the highest assignment line for a service order through an
 * output parameter, and the other returns pending service assignments as a table. Both methods
 * follow the same pattern. They take the user name from the web session and write start and end
 * trace entries only when logging is on and enabled for that user. On any exception they write an
 * exception entry with the input parameters and rethrow. Calls share no state beyond the two
 * readonly labels used in log entries.
 */
using System;
using System.Data;
using System.Web;
using eInfra.Logging;
using MELNELIN.eService.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MELNELIN.eService.eScheduler
{
    public class ResourceAllocationDAL
    {

        /// <summary>
        /// Prefixed to each method name so that log entries show which class wrote them.
        /// </summary>
        private readonly string className = "ResourceAllocationDAL";
        /// <summary>
        /// Layer tag passed to every log entry from this class, which keeps these entries apart
        /// from the business layer's entries.
        /// </summary>
        private readonly string source = "DAL";

        //GET MAX ASSIGNMENT LINE
        public int GetMaxAssignmentLine(String strCompanyName, String strServiceCenter, String strServiceOrderNo)
        {

            String methodName = className + ".GetMaxAssignmentLine";
            String s_Parameter = string.Empty;
            String userName = string.Empty;
            int intMaxLine = 0;
            try
            {
                // Read inside the try so that a missing HTTP context or session, which throws
                // here, still reaches the exception log and is rethrown.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Tracing needs both the global switch and a per-user check. When it is false, no
                // start or end entries are written and the parameter text stays empty.
                bool enableTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);

                if (enableTrace)
                {
                    s_Parameter = "Parameters - Username: " + userName
                    + Environment.NewLine + "CompanyName" + strCompanyName
                    + Environment.NewLine + "ServiceCenter: " + strServiceCenter
                    + Environment.NewLine + "ServiceOrderNo: " + strServiceOrderNo;
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, s_Parameter, "", "", "", "");
                }

                Database objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string strSPGetMaxofAssignmentLine = DBProperties.SP_GET_MAX_OF_ASSIGNMENT_LINE;
                var dbCmdMaxLine = objDatabase.GetStoredProcCommand(strSPGetMaxofAssignmentLine);
                objDatabase.AddInParameter(dbCmdMaxLine, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                objDatabase.AddInParameter(dbCmdMaxLine, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                objDatabase.AddInParameter(dbCmdMaxLine, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrderNo);
                // Size 4 matches a 32-bit integer. The procedure reports the maximum line through
                // this output parameter, not through a result set.
                objDatabase.AddOutParameter(dbCmdMaxLine, DBProperties.PARAM_MAXLINE, DbType.Int32, 4);
                intMaxLine = objDatabase.ExecuteNonQuery(dbCmdMaxLine);
                // The method's result is the output parameter's value, which can only be read
                // after the command has run.
                intMaxLine = Convert.ToInt32(objDatabase.GetParameterValue(dbCmdMaxLine, DBProperties.PARAM_MAXLINE));

                if (enableTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // The parameter text is built here only when tracing did not already build it,
                    // so the exception entry carries the inputs either way.
                    if (s_Parameter == string.Empty)
                    {
                        s_Parameter = "Parameters - Username: " + userName
                        + Environment.NewLine + "CompanyName" + strCompanyName
                        + Environment.NewLine + "ServiceCenter: " + strServiceCenter
                    + Environment.NewLine + "ServiceOrderNo: " + strServiceOrderNo;
                    }
                    string exceptionDetail = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, s_Parameter, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exceptionDetail);
                }

                // A bare throw keeps the original stack trace, so callers get the same exception
                // after it has been logged.
                throw;
            }
            return intMaxLine;
        }


        public DataTable GetPendingServiceAssignments(string CompanyName, string EmpNo, string FromDate, string NoOfdays) {

            string methodName = className + ".GetPendingServiceAssignments";
            String s_Parameter = string.Empty;
            String userName = string.Empty;
            DataTable dt_PendingService = null;
            DataSet ds_Service = new DataSet();
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool enableTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);

                if (enableTrace)
                {
                    s_Parameter = "Parameters - Username: " + userName
                    + Environment.NewLine + "CompanyName" + CompanyName
                    + Environment.NewLine + "EmpNo: " + EmpNo
                    + Environment.NewLine + "FromDate: " + FromDate
                    + Environment.NewLine + "NoOfdays: " + NoOfdays;

                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, s_Parameter, "", "", "", "");
                }

                // Starts as an empty table, so a procedure that returns no result sets yields an
                // empty table rather than null.
                dt_PendingService = new DataTable();

                Database objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string strPendingService = DBProperties.SP_GET_PENDING_SERVICE_ASSIGN;
                var dbCmdPendingService = objDatabase.GetStoredProcCommand(strPendingService);
                objDatabase.AddInParameter(dbCmdPendingService, DBProperties.PARAM_COMPANYNAME, DbType.String, CompanyName);
                objDatabase.AddInParameter(dbCmdPendingService, DBProperties.PARAM_EMPNO, DbType.String, EmpNo);
                // The date and the day count are passed on as strings, with no parsing or
                // validation in this method.
                objDatabase.AddInParameter(dbCmdPendingService, DBProperties.PARAM_FROMDATE, DbType.String, FromDate);
                objDatabase.AddInParameter(dbCmdPendingService, DBProperties.PARAM_DAYS, DbType.String, NoOfdays);
                ds_Service = objDatabase.ExecuteDataSet(dbCmdPendingService);
                // Only the first result set is returned. For example, a procedure that yields two
                // tables gives back Tables[0] and the second is ignored.
                if (ds_Service.Tables.Count > 0) {
                    dt_PendingService = ds_Service.Tables[0];
                }
               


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
                    + Environment.NewLine + "NoOfdays: " + NoOfdays;
                    }
                    string exceptionDetail = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, s_Parameter, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exceptionDetail);
                }

                // Rethrown unchanged after logging, so the business layer sees the original
                // exception and logs it again under its own source.
                throw;
            }

            return dt_PendingService;
        }

    }

}
