/*
 * Reads technician data from the ERP database through stored procedures and stores map positions,
 * logging every call. The read methods go through the private Execute helper. It takes the user
 * and data language from the session when they are not passed, picks the single- or multi-language
 * procedure, and returns the raw DataSet; callers either use Tables[0] or copy the first row into
 * a ServiceEmployee. The insert builds its own command on the same connection. Each database call
 * writes a start and end entry through Trace and, on failure, an exception entry through
 * LogException before rethrowing.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using eInfra.Logging;
using MELNELIN.eService.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Reads and writes technicians (service employees) in the ERP database. User and data language
    /// come from the session unless the caller passes them.
    /// </summary>
    public class ServiceEmployeeDAL
    {
        /// <summary>
        /// Prefixed to each method suffix to form the logged method name, e.g.
        /// ".GetServiceEmployeeSkills" becomes "ServiceEmployeeDAL.GetServiceEmployeeSkills".
        /// </summary>
        readonly string className = "ServiceEmployeeDAL";
        /// <summary>
        /// Written as the source field of every log entry this class adds.
        /// </summary>
        readonly string source = "DAL";

        /// <summary>
        /// A user or erpDataLang left at "" is filled from the session inside Execute.
        /// </summary>
        public ServiceEmployee GetServiceEmployeeDetails(string strCompanyName, string strEmpNo, string user = "", string erpDataLang = "")
        {
            DataSet ds = Execute(".GetServiceEmployeeDetails", DBProperties.SP_GET_SERVICE_EMPLOYEE_DETAILS, DBProperties.SP_GET_SERVICE_EMPLOYEE_DETAILS_ML,
                strCompanyName, DBProperties.PARAM_EMPNO, strEmpNo, user, erpDataLang);
            ServiceEmployee employee = new ServiceEmployee();
            // With no table or no row, the employee comes back with ServiceEmployeeName1 null
            // instead of the call failing; only the first row is read.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                employee.ServiceEmployeeName1 = Convert.ToString(ds.Tables[0].Rows[0]["EmployeeName1"]);
            return employee;
        }

        /// <summary>
        /// Tables[0]: one row per technician of the list; Tables[1]: their assigned segments with work sites.
        /// </summary>
        public DataSet FetchServiceEmployeeDetailsMapView(string strCompanyName, string strEmpList)
        {
            // Both result tables are returned untouched; the employee list goes to the procedure
            // as one string parameter.
            return Execute(".FetchServiceEmployeeDetailsMapView", DBProperties.SP_GET_SERVICE_EMPLOYEE_DETAILS_MAP_VIEW, DBProperties.SP_GET_SERVICE_EMPLOYEE_DETAILS_MAP_VIEW_ML,
                strCompanyName, DBProperties.PARAM_EMPLOYEE_LIST, strEmpList);
        }

        public int InsertServiceEmployeeDetailsMapView(string strCompanyName, string strEmpNo, double latitude, double longitude)
        {
            string strMethodName = className + ".InsertServiceEmployeeDetailsMapView";
            // Unlike the read methods, the user is always the session's, so this needs a current
            // HttpContext with a session; the data language plays no part here.
            string username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            string strLogMsg = "Parameters - Username: " + username + Environment.NewLine + "Company: " + strCompanyName + Environment.NewLine +
                "EmpNo: " + strEmpNo + Environment.NewLine + "Latitude: " + latitude + Environment.NewLine + "Longitude: " + longitude;
            try
            {
                Trace(username, strMethodName, LoggingConstants.MSG_METHOD_START, strLogMsg);
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                DbCommand command = db.GetStoredProcCommand(DBProperties.SP_Insert_SERVICE_EMPLOYEE_DETAILS_MAP_VIEW);
                db.AddInParameter(command, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(command, DBProperties.PARAM_EMPNO, DbType.String, strEmpNo);
                db.AddInParameter(command, DBProperties.PARAM_LATITUDE, DbType.Double, latitude);
                db.AddInParameter(command, DBProperties.PARAM_LONGITUDE, DbType.Double, longitude);
                // The count is whatever the provider reports for the insert, passed straight back
                // to the caller.
                int rows = db.ExecuteNonQuery(command);
                Trace(username, strMethodName, LoggingConstants.MSG_METHOD_END, string.Empty);
                return rows;
            }
            catch (Exception exp)
            {
                LogException(username, strMethodName, strLogMsg, exp);
                // A bare throw keeps the original stack trace for the caller after the entry is
                // logged.
                throw;
            }
        }

        public DataTable GetServiceEmployeeSkills(string strCompanyName, string strEmpNo)
        {
            // Only the first table is returned; any further result sets are dropped.
            return Execute(".GetServiceEmployeeSkills", DBProperties.SP_GET_SERVICE_EMPLOYEE_SKILLS, DBProperties.SP_GET_SERVICE_EMPLOYEE_SKILLS_ML,
                strCompanyName, DBProperties.PARAM_EMPNO, strEmpNo).Tables[0];
        }

        public DataTable GetServiceAssignments(string strCompanyName, string strEmpNo)
        {
            return Execute(".GetServiceAssignments", DBProperties.SP_GET_SERVICE_ORDER_ASSIGNMENTS, DBProperties.SP_GET_SERVICE_ORDER_ASSIGNMENTS_ML,
                strCompanyName, DBProperties.PARAM_EMPNO, strEmpNo).Tables[0];
        }

        /// <summary>
        /// Runs the procedure for the company and one employee parameter; any data language other than
        /// the default, including a missing one, selects the multi-language procedure with the language code.
        /// </summary>
        private DataSet Execute(string method, string sp, string spML, string strCompanyName, string paramName, string paramValue,
            string user = "", string erpDataLang = "")
        {
            string strMethodName = className + method;
            // Only an exact "" falls back to the session, which the default parameter values make
            // the usual case.
            string username = user != "" ? user : Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            // A session without a language gives "" here, because Convert.ToString turns a null
            // object into an empty string.
            string dataLanguage = erpDataLang != "" ? erpDataLang : Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]);
            string strLogMsg = "Parameters - Username: " + username + Environment.NewLine + "Company: " + strCompanyName + Environment.NewLine +
                paramName + ": " + paramValue;
            try
            {
                Trace(username, strMethodName, LoggingConstants.MSG_METHOD_START, strLogMsg);
                bool multiLanguage = dataLanguage != eServiceConstants.DEFAULT_DATA_LANGUAGE;
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                DbCommand command = db.GetStoredProcCommand(multiLanguage ? spML : sp);
                db.AddInParameter(command, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(command, paramName, DbType.String, paramValue);
                // The single-language procedure is called with just the company and the employee
                // parameter.
                if (multiLanguage)
                {
                    db.AddInParameter(command, DBProperties.PARAM_DLCODE, DbType.String, dataLanguage);
                }
                DataSet ds = db.ExecuteDataSet(command);
                // The end entry is written only on success; a failure leaves a start entry
                // followed by an exception entry.
                Trace(username, strMethodName, LoggingConstants.MSG_METHOD_END, string.Empty);
                return ds;
            }
            catch (Exception exp)
            {
                LogException(username, strMethodName, strLogMsg, exp);
                throw;
            }
        }

        private void Trace(string username, string strMethodName, string message, string strLogMsg)
        {
            // Both checks must pass: EnableLog is "true" in appSettings, and the user is listed in
            // TraceLogUsers or that list is empty or "*"; GetUserForTraceLog does not use the call
            // area passed to it.
            if (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR))
            {
                LogUtility.AddLogDetails(username, strMethodName, message, source, strLogMsg, "", "", "", "");
            }
        }

        private void LogException(string username, string strMethodName, string strLogMsg, Exception exp)
        {
            // Exception entries depend only on EnableExceptionLog, not on the trace switch or the
            // user list, so failures are logged even for untraced users; AddLogDetails writes them
            // with Trace.TraceError.
            if (LogUtility.EnableExceptionLog)
            {
                // The last field is exp.ToString(), which includes any inner exceptions along with
                // the message and stack trace.
                LogUtility.AddLogDetails(username, strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogMsg, "",
                    Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), LogUtility.GetSerializedData(exp));
            }
        }
    }
}
