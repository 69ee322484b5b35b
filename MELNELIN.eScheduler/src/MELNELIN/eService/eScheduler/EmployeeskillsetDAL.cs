/*
 * Fetches a company's skill set as a DataSet by running a stored procedure against the database
 * named by BAAN_CONNECTION_STRING. The session supplies the current user, which is used only for
 * logging, and the ERP data language. That language decides both which procedure runs and whether
 * a language-code parameter is added. When trace logging is enabled for the user, start and end
 * entries bracket the call. Any exception is logged with its parameters, message, stack trace and
 * serialized detail when exception logging is on, and is then rethrown. The method needs an HTTP
 * request with session state.
 */
using eInfra.Logging;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Web;
using System.Web.Services.Protocols;
using MELNELIN.eService.Common;
using static MELNELIN.eService.Common.eServiceConstants;



namespace MELNELIN.eService.eScheduler
{
    public class EmployeeSkillsetDAL
    {
        readonly string className = "EmployeeSkillsetDAL";
        readonly string source = "DAL";

        public EmployeeSkillsetDAL()
        {

        }

        /// <summary>
        /// Failures are never swallowed: the catch block rethrows, so callers either get the
        /// procedure's DataSet or see the original exception.
        /// </summary>
        public DataSet GetSkillSet(string strCompanyName)
        {
            string strMethodName = className + ".GetSkillSet";
            string strLogMsg = string.Empty;
            string username = string.Empty;

            DataSet ds = null;
            try
            {
                // Convert.ToString on a missing session entry gives an empty string rather than
                // null, so the logging calls below still get a string.
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Tracing needs both the global switch and the per-user check. The result is
                // stored so the start and end entries are written under the same condition.
                bool traceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
                if (traceEnabled)
                {
                    strLogMsg = "Parameters - Username: " + username + Environment.NewLine +
                                                          "Company: " + strCompanyName;

                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName,
                                             LoggingConstants.MSG_METHOD_START, source, strLogMsg, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(BAAN_CONNECTION_STRING);
                // If the session language equals DEFAULT_DATA_LANGUAGE, SP_GETSKILLSET runs with
                // only the company parameter. Any other value selects SP_GETSKILLSET_ML.
                string sp = (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"])) != DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GETSKILLSET_ML : DBProperties.SP_GETSKILLSET;
                DbCommand command = db.GetStoredProcCommand(sp);

                
                db.AddInParameter(command, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);

                //// V15.11 Code: Start - Support Multi Language requirement. Pass dlcode for multilanguage SP
                if ((Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"])) != DEFAULT_DATA_LANGUAGE)
                {
                    // This condition repeats the one used to pick the procedure, so the language
                    // code is sent only with the multilanguage procedure. Keep the two conditions
                    // identical.
                    db.AddInParameter(command, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                // V15.11 Code: End - Support Multi Language requirement. Pass dlcode for multilanguage SP

                ds = db.ExecuteDataSet(command);


                if (traceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName,
                                             LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exp)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // strLogMsg is still empty when tracing was off or the failure came before it
                    // was built, so the parameter text is rebuilt for the exception entry.
                    if (strLogMsg == string.Empty)
                    {
                        strLogMsg = "Parameters - Username: " + username + Environment.NewLine +
                                                          "Company: " + strCompanyName;
                    }
                    string strTraceLog = LogUtility.GetSerializedData(exp);

                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName,
                                             LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogMsg, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), strTraceLog);

                }
                // A bare throw keeps the original stack trace for callers.
                throw;


            }

            // This line is reached only when no exception occurred.
            return ds;
        }







    }
}
