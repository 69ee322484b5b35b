/*
 * Gives employee-holiday data access by running stored procedures through the Enterprise Library
 * Database abstraction. Each public method follows the same path: get the user name (from the
 * ASP.NET session, or from an argument in one read method), optionally write a start trace entry,
 * build a stored procedure command from a named connection, add typed input parameters, execute
 * it, and write an end trace entry. On any exception the method writes an exception entry holding
 * the input parameters and the serialized exception, then rethrows the same exception. The three
 * write methods return the ExecuteNonQuery count and close the command's connection in a finally
 * block, while the five read methods return a DataSet. Holiday procedures use one connection name,
 * while the technician and employee lookups use another and pick a language-specific procedure
 * from the session's data language.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Web;
using MELNELIN.eService.Common;
using eInfra.Logging;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Holds no mutable state, so one instance can serve repeated calls. Every method except
    /// GetAllEmployeeHolidays (when given a user) reads HttpContext.Current and so needs a live web
    /// request.
    /// </summary>
    public class EmployeeHolidayDAL
    {
        /// <summary>
        /// Prefix joined with each method's label to form the methodName passed to every log call.
        /// </summary>
        private readonly string className = "EmployeeHolidayDAL";
        /// <summary>
        /// Layer tag passed as the source argument of every log entry this class writes.
        /// </summary>
        private readonly string source = "DAL";

        /// <summary>
        /// Adds one holiday for an employee in an organisation and returns the row count reported
        /// by ExecuteNonQuery. The two dates go to the procedure as invariant text rather than as
        /// DateTime values.
        /// </summary>
        public int InsertNewEmployeeHoliday(string strOrganisation_ID, string EmployeeID, DateTime dtHolidayFromDate, DateTime dtHolidayToDate)
        {
            string methodName = this.className + ".InsertNewEmployeeHoliday";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            int iResultSet = 0;
            // Declared outside the try block so the finally block can reach it. It stays null if
            // the failure happens before GetStoredProcCommand runs, and the null check there
            // allows for that.
            DbCommand dbCommand = null;
            try
            {
                // Outside a web request HttpContext.Current is null and this line throws; the
                // exception is then logged with an empty user name and rethrown. A missing session
                // entry becomes an empty string through Convert.ToString.
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // The && short-circuits, so the per-user check runs only when logging is globally
                // enabled. The same flag gates both the start and the end trace entries.
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_AD);
                if (TraceLogOn)
                {
                    // Built here only when tracing is on and reused by the catch block. The dates
                    // are joined with their default culture-dependent ToString, so the log text
                    // may differ in form from the ISO text sent to the procedure.
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "EmployeeID: " + EmployeeID + System.Environment.NewLine +
                                                            "HolidayFromDate: " + dtHolidayFromDate + System.Environment.NewLine +
                                                            "HolidayToDate: " + dtHolidayToDate;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                // Resolves the named connection from configuration on each call; no Database
                // instance is kept between calls.
                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string strSPName = LocalDBProperties.SP_INSERT_NEW_EMPLOYEE_HOLIDAY;
                dbCommand = dbObject.GetStoredProcCommand(strSPName);

                // Both identifiers are passed as strings exactly as the caller supplied them; no
                // trimming or validation happens here.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_ID, DbType.String, EmployeeID);
                // Both dates are sent as text in the culture-independent ISO 8601 form, including
                // the time of day. The procedure therefore receives the same format on every
                // server, not a DateTime value.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_FROMDATE, DbType.String, dtHolidayFromDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                // Example: a to-date at 14:05 becomes text ending in T14:05:00, and any
                // milliseconds are dropped by the format.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_TODATE, DbType.String, dtHolidayToDate.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                // The count comes back unchanged to the caller; this method does not interpret it.
                iResultSet = dbObject.ExecuteNonQuery(dbCommand);

                if (TraceLogOn)
                {
                    // Written only when execution reached this point without an exception, so a
                    // start entry with no end entry marks a failed call.
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // An empty string means the trace branch did not run, so the same parameter
                    // text is built now for the exception entry. When tracing was on, the text
                    // built earlier is reused.
                    if (strInputLog == string.Empty)
                    {
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "EmployeeID: " + EmployeeID + System.Environment.NewLine +
                                                            "HolidayFromDate: " + dtHolidayFromDate + System.Environment.NewLine +
                                                            "HolidayToDate: " + dtHolidayToDate;
                    }
                    // The serialized exception goes into the same entry as the message and stack
                    // trace, giving the log the full exception object.
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                // throw; rethrows the original exception with its stack trace intact, so callers
                // see the database or session error itself, not a wrapper.
                throw;
            }
            finally
            {
                // Runs after both success and failure, before the rethrown exception leaves the
                // method. The three checks cover a command never created, a command with no
                // connection attached, and a connection already closed.
                if (dbCommand != null && dbCommand.Connection != null && dbCommand.Connection.State == ConnectionState.Open)
                {
                    dbCommand.Connection.Close();
                }
            }
            // Reached only on success, because the catch block always rethrows; the initial 0 is
            // never returned after a failure.
            return iResultSet;
        }

        /// <summary>
        /// Returns the DataSet from the all-holidays procedure for one organisation. The optional
        /// user supplies the name used for logging.
        /// </summary>
        public DataSet GetAllEmployeeHolidays(string strOrganisationID, string user = "")
        {
            // Log entries for this method carry the GetEmployeeHolidays label built here, so
            // search the logs by that text.
            string methodName = this.className + ".GetEmployeeHolidays";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            DataSet dsResult = null;

            try
            {
                // Any value other than the empty string, null included, is used as is and the
                // session is not read. With a user given this method never touches HttpContext, so
                // it can run outside a web request.
                if (user != "")
                {
                    strUserName = user;
                }
                else
                {
                    // Only the default empty argument falls back to the session user, with the
                    // same empty-string result when the entry is missing.
                    strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // The category constant passed to the per-user check differs between methods in
                // this class; it is forwarded unchanged.
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (TraceLogOn)
                {
                    // Only the user and organisation are recorded, matching the single procedure
                    // parameter.
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine + "OrganisationID: " + strOrganisationID;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string strSPName = LocalDBProperties.SP_GET_ALL_EMP_HOLIDAYS;
                // The command is local to the try block here, unlike the write methods, which keep
                // it outside for their finally step.
                DbCommand dbCommand = dbObject.GetStoredProcCommand(strSPName);

                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisationID);

                // ExecuteDataSet fills and returns a new DataSet from the procedure's result sets;
                // the table layout is whatever the procedure returns.
                dsResult = dbObject.ExecuteDataSet(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Rebuilt with the same text as the trace entry, so both log kinds show
                        // identical parameter values.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine + "OrganisationID: " + strOrganisationID;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            // Reached only after ExecuteDataSet succeeded, so the initial null is never returned.
            return dsResult;
        }
        /// <summary>
        /// Changes the date range of one holiday and returns the row count from ExecuteNonQuery.
        /// Only the numeric Holiday_ID identifies the row in what this call sends; no organisation
        /// or employee is passed.
        /// </summary>
        public int UpdateHoliday(int Holiday_ID, DateTime Holiday_FromDate, DateTime Holiday_ToDate)
        {
            string methodName = this.className + ".UpdateHoliday";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            int iResultSet = 0;
            DbCommand dbCommand = null;
            try
            {
                // Same session lookup as the insert; a missing request context throws here and is
                // logged and rethrown.
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_AD);
                if (TraceLogOn)
                {
                    // Holiday_ID is an int, so it concatenates as its decimal digits; the dates
                    // use the culture's default ToString.
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Holiday_ID: " + Holiday_ID + System.Environment.NewLine +
                                                            "Holiday_FromDate: " + Holiday_FromDate + System.Environment.NewLine +
                                                            "Holiday_ToDate: " + Holiday_ToDate;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string strSPName = LocalDBProperties.SP_UPDATE_EMP_HOLIDAYS;
                dbCommand = dbObject.GetStoredProcCommand(strSPName);

                // The id is sent as Int32, so the procedure receives a number rather than text.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_HOLIDAY_ID, DbType.Int32, Holiday_ID);
                // Dates go as DbType.DateTime values with their time of day, whereas the insert
                // sends the same parameter names as ISO text.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_FROMDATE, DbType.DateTime, Holiday_FromDate);
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_TODATE, DbType.DateTime, Holiday_ToDate);
                // The count reflects what the procedure reports; a Holiday_ID matching no row does
                // not raise an exception here.
                iResultSet = dbObject.ExecuteNonQuery(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Rebuilt only when tracing was off, keeping the same four-field layout as
                        // the trace entry.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Holiday_ID: " + Holiday_ID + System.Environment.NewLine +
                                                            "Holiday_FromDate: " + Holiday_FromDate + System.Environment.NewLine +
                                                            "Holiday_ToDate: " + Holiday_ToDate;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            finally
            {
                // Same cleanup rule as the insert: close only an existing, open connection, after
                // either outcome.
                if (dbCommand != null && dbCommand.Connection != null && dbCommand.Connection.State == ConnectionState.Open)
                {
                    dbCommand.Connection.Close();
                }
            }
            // Reached only on success; failures leave through the rethrow above.
            return iResultSet;
        }

        /// <summary>
        /// Removes a holiday by id, passing the organisation alongside, and returns the row count
        /// reported by ExecuteNonQuery.
        /// </summary>
        public int DeleteHoliday(string strOrganisation_ID, int Holiday_ID)
        {
            string methodName = this.className + ".DeleteHoliday";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            int iResultSet = 0;
            DbCommand dbCommand = null;
            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Uses the same category constant as GetAllEmployeeHolidays for the per-user trace
                // check.
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (TraceLogOn)
                {
                    // Records the organisation and the holiday id, the two values the procedure
                    // receives.
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "Holiday_ID: " + Holiday_ID;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string strSPName = LocalDBProperties.SP_DELETE_EMP_HOLIDAYS;
                dbCommand = dbObject.GetStoredProcCommand(strSPName);

                // The organisation goes as a string and the id as Int32; both are sent even though
                // only the id names the holiday.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_HOLIDAY_ID, DbType.Int32, Holiday_ID);
                // As with the update, a delete that matches nothing returns the procedure's count
                // rather than throwing.
                iResultSet = dbObject.ExecuteNonQuery(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Same text as the trace entry, so exception and trace logs list identical
                        // parameters.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "Holiday_ID: " + Holiday_ID;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            finally
            {
                // Closes an open connection left on the command after either success or failure.
                if (dbCommand != null && dbCommand.Connection != null && dbCommand.Connection.State == ConnectionState.Open)
                {
                    dbCommand.Connection.Close();
                }
            }
            return iResultSet;
        }

        /// <summary>
        /// Returns the holidays for one employee in an organisation between two dates, as the
        /// DataSet produced by the week-holiday procedure.
        /// </summary>
        public DataSet GetAllEmployeeWeekHolidays(string strOrganisation_ID, DateTime Holiday_FromDate, DateTime Holiday_ToDate, string EmployeeID)
        {
            // The logged label is GetEmployeeWeekHoliday, so log searches must use that text.
            string methodName = this.className + ".GetEmployeeWeekHoliday";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            DataSet dsResult = null;

            try
            {
                // Reads the session user even though the user name is used only for logging in
                // this method.
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Passes CALL_FROM_BOTH to the per-user check, unlike the other methods here.
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_BOTH);
                if (TraceLogOn)
                {
                    // The full DateTime values, time included, are logged here, while the
                    // procedure receives only their short date text.
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "Holiday_FromDate: " + Holiday_FromDate + System.Environment.NewLine +
                                                            "Holiday_ToDate: " + Holiday_ToDate + System.Environment.NewLine +
                                                            "EmployeeID: " + EmployeeID;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string strSPName = LocalDBProperties.SP_GET_EMP_WEEK_HOLIDAYS;
                DbCommand dbCommand = dbObject.GetStoredProcCommand(strSPName);

                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                // ToShortDateString uses the current thread culture's short date pattern and drops
                // the time, and the provider converts that text to the DateTime parameter type.
                // For example, a from-date at 17:45 reaches the procedure as the bare date.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_FROMDATE, DbType.DateTime, Holiday_FromDate.ToShortDateString());
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_TODATE, DbType.DateTime, Holiday_ToDate.ToShortDateString());
                // The employee filter is added last; parameters are matched by name through
                // DBProperties constants.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_ID, DbType.String, EmployeeID);
                // The result shape is whatever the procedure returns; callers read the tables
                // directly.
                dsResult = dbObject.ExecuteDataSet(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Built only when tracing was off, repeating the five-field layout of the
                        // trace entry.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "Holiday_FromDate: " + Holiday_FromDate + System.Environment.NewLine +
                                                            "Holiday_ToDate: " + Holiday_ToDate + System.Environment.NewLine +
                                                            "EmployeeID: " + EmployeeID;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            // Reached only after a successful query; the initial null is never returned.
            return dsResult;
        }
        /// <summary>
        /// Same range query as GetAllEmployeeWeekHolidays, without the employee filter, returning
        /// holidays for every employee in the organisation.
        /// </summary>
        public DataSet GetAllEmpWeekHolidaysForAllEmployee(string strOrganisation_ID, DateTime Holiday_FromDate, DateTime Holiday_ToDate)
        {
            string methodName = this.className + ".GetAllEmpWeekHolidaysForAllEmployee";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            DataSet dsResult = null;

            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Uses the CALL_FROM_TR category for the per-user trace check.
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (TraceLogOn)
                {
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "Holiday_FromDate: " + Holiday_FromDate + System.Environment.NewLine +
                                                            "Holiday_ToDate: " + Holiday_ToDate;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                // A separate procedure serves the all-employee case, not the single-employee one
                // with an empty id.
                string strSPName = LocalDBProperties.SP_GET_ALL_EMP_WEEK_HOLIDAYS_FOR_ALL_EMP;
                DbCommand dbCommand = dbObject.GetStoredProcCommand(strSPName);

                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                // Same short-date conversion as the single-employee query, so both range bounds
                // carry no time of day and follow the current culture's format.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_FROMDATE, DbType.DateTime, Holiday_FromDate.ToShortDateString());
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_HOLIDAY_TODATE, DbType.DateTime, Holiday_ToDate.ToShortDateString());
                // Returns the procedure's DataSet unchanged; no filtering happens in this layer.
                dsResult = dbObject.ExecuteDataSet(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Same four fields as the trace entry, rebuilt only when tracing was off.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "Organisation_ID: " + strOrganisation_ID + System.Environment.NewLine +
                                                            "Holiday_FromDate: " + Holiday_FromDate + System.Environment.NewLine +
                                                            "Holiday_ToDate: " + Holiday_ToDate;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            // Reached only on success, since the catch block rethrows.
            return dsResult;
        }

        /// <summary>
        /// Lists technicians for a company and service centre from the BAAN_CONNECTION_STRING
        /// connection, choosing the _ML procedure when the user's data language is not the default.
        /// </summary>
        public DataSet GetAllTechnician(string strCompanyName, string strServiceCenter)
        {
            // The logged label is GetTechnicianList, not the method's own name.
            string methodName = this.className + ".GetTechnicianList";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            DataSet dsResult = null;

            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_AD);
                if (TraceLogOn)
                {
                    // The language code is not written into this log text, though it decides which
                    // procedure runs.
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "CompanyName: " + strCompanyName + System.Environment.NewLine +
                                                            "ServiceCenter: " + strServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }
                dsResult = new DataSet();
                // Uses the BAAN_CONNECTION_STRING name, not the one the holiday methods use, so
                // the lookup runs against that connection's database.
                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // A missing session value converts to an empty string and is compared as such; any
                // value other than DEFAULT_DATA_LANGUAGE selects the _ML procedure.
                string strSPName = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_TECHNICIAN_ML : DBProperties.SP_GET_TECHNICIAN;
                DbCommand dbCommand = dbObject.GetStoredProcCommand(strSPName);

                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                // This test repeats the one above so the language-code parameter is added exactly
                // when the _ML procedure was chosen. Changing one condition without the other
                // would leave the parameter list out of step with the procedure.
                if(Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    // Passes the session language value itself as the language code.
                    dbObject.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                // ExecuteDataSet returns the technician rows from whichever procedure was
                // selected.
                dsResult = dbObject.ExecuteDataSet(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Same three fields as the trace entry, without the language code.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "CompanyName: " + strCompanyName + System.Environment.NewLine +
                                                            "ServiceCenter: " + strServiceCenter;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            // Reached only after a successful query.
            return dsResult;
        }

        /// <summary>
        /// Looks up an employee by id within a company on the BAAN_CONNECTION_STRING connection and
        /// returns the raw DataSet. No boolean is computed here; callers decide existence from the
        /// rows returned.
        /// </summary>
        public DataSet GetIsEmployeeExist(string EmployeeID, string CompanyName)
        {
            string methodName = this.className + ".GetIsEmployeeExist";
            string strInputLog = string.Empty;
            string strUserName = string.Empty;
            DataSet dsResult = null;

            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Uses the CALL_FROM_AD category for the per-user trace check.
                bool TraceLogOn = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_AD);
                if (TraceLogOn)
                {
                    strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "CompanyName: " + CompanyName + System.Environment.NewLine +
                                                            "EmployeeID: " + EmployeeID;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_START, source, strInputLog);
                }

                Database dbObject = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // Same language rule as GetAllTechnician: anything other than
                // DEFAULT_DATA_LANGUAGE, including a missing value, selects the _ML procedure.
                string strSPName = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_IS_EMPLOYEE_EXIST_ML : DBProperties.SP_IS_EMPLOYEE_EXIST;
                DbCommand dbCommand = dbObject.GetStoredProcCommand(strSPName);

                // The employee id is added before the company name; both are strings sent as
                // supplied.
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_ID, DbType.String, EmployeeID);
                dbObject.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, CompanyName);
                // Must stay in step with the procedure choice above so the _ML procedure always
                // receives its language code and the plain one never does.
                if(Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    dbObject.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                // An unknown employee yields whatever the procedure returns, such as empty tables,
                // not an exception from this method.
                dsResult = dbObject.ExecuteDataSet(dbCommand);

                if (TraceLogOn)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strInputLog == string.Empty)
                    {
                        // Rebuilt only when tracing was off, with the company name first as in the
                        // trace entry.
                        strInputLog = "Parameters - Username: " + strUserName + System.Environment.NewLine +
                                                            "CompanyName: " + CompanyName + System.Environment.NewLine +
                                                            "EmployeeID: " + EmployeeID;
                    }
                    string strSerializedObject = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strInputLog,
                                        "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strSerializedObject);
                }
                throw;
            }
            // Reached only on success; errors are logged and rethrown above.
            return dsResult;
        }
    }
}
