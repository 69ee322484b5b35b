/*
 * Reads and writes organisation holiday records through stored procedures, using the Enterprise
 * Library Database API against the connection named by eServiceConstants.CONNECTION_STRING. Every
 * public method follows the same steps: find the calling user, decide whether trace logging
 * applies, log a start entry with the parameters, build and run a stored-procedure command, then
 * log an end entry. On any exception each method writes an exception log entry with the same
 * parameter text and rethrows. The insert, update and delete methods close the command's
 * connection in a finally block; the query methods return a DataSet. Calls share no state beyond
 * the two read-only label strings, so they can be made in any order.
 */
using System;
using System.Data;
using System.Web;
using MELNELIN.eService.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

using System.Data.SqlClient;

using System.Security.Principal;
using eInfra.Logging;
namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Each method creates its own Database and command, so an instance holds only the two log
    /// labels and one instance can serve many calls.
    /// </summary>
    public class OrganisationHolidayDAL
    {
        #region Required Variables

        /// <summary>
        /// Prefixed to each method's own name to build the method name written in every log entry,
        /// for example "OrganisationHolidayDAL.DeleteHoliday".
        /// </summary>
        private readonly string className = "OrganisationHolidayDAL";
        /// <summary>
        /// Layer label passed unchanged to every LogUtility.AddLogDetails call, so entries from
        /// this class can be told apart from other layers.
        /// </summary>
        private readonly string source = "DAL";

        #endregion

        #region Public Methods

        /// <summary>
        /// Nothing to set up, because the database handle is created inside each method.
        /// </summary>
        public OrganisationHolidayDAL()
        {
        }

        #region HOLIDAYS AND SERVICE CENTRES

        /// <summary>
        /// Adds one holiday for an organisation and service centre, and returns the row count that
        /// ExecuteNonQuery reports for the insert procedure.
        /// </summary>
        public int InsertNewHoliday(string strOrganisation_ID, string strHolidayName, DateTime HolidayDateTime, string ServiceCenter)
        {
            // This name is also built in the catch block, so a failure is logged under the same
            // name as the start entry.
            string strMethodName = className + "." + "InsertNewHoliday";
            // Stays empty unless trace logging is on; the catch block tests for empty to decide
            // whether it must build the parameter text itself.
            string strLogData = string.Empty;
            string callFrom = string.Empty;
            int intRowsAffected = 0;
            // Declared outside the try so the finally block can reach it; it is still null if the
            // failure happens before the command is created.
            DbCommand objDbCommand = null;
            try
            {
                // Reads HttpContext.Current.Session, so this needs a live web request with session
                // state; outside one this throws, and the catch block logs the error and rethrows
                // it. A missing session value becomes an empty string through Convert.ToString.
                callFrom = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Trace logging needs both the global switch and a per-user check with the
                // CALL_FROM_AD mode; because of &&, GetUserForTraceLog is not called when
                // EnableLog is false.
                var enableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(callFrom, LoggingConstants.CALL_FROM_AD);
                if (enableLog)
                {
                    // The DateTime is turned into text with the current culture's default format,
                    // so the log text depends on server culture.
                    strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                 "Organisation_ID: " + strOrganisation_ID + Environment.NewLine +
                                 "HolidayName: " + strHolidayName + Environment.NewLine +
                                 "HolidayDateTime: " + HolidayDateTime + Environment.NewLine +
                                 "ServiceCenter: " + ServiceCenter;

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogData);
                }

                // Initialize variables
                Database l_objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                // The procedure name comes from LocalDBProperties, while the parameter names come
                // from DBProperties; both must match the procedure's signature.
                string SP_strName = LocalDBProperties.SP_INSERT_NEW_HOLIDAY;

                objDbCommand = l_objDatabase.GetStoredProcCommand(SP_strName);
                // The four parameters are bound by name, so a rename in the procedure needs a
                // matching change in DBProperties.
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_HOLIDAY_NAME, DbType.String, strHolidayName);
                // Bound as DbType.DateTime, so any time-of-day part of HolidayDateTime is passed
                // to the procedure unchanged.
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_HOLIDAY_DATE, DbType.DateTime, HolidayDateTime);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, ServiceCenter);

                // Execute insert
                intRowsAffected = l_objDatabase.ExecuteNonQuery(objDbCommand);

                // Reached only when the insert did not throw, so an end entry in the log means the
                // procedure ran.
                if (enableLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception objException)
            {
                // Exception logging has its own switch, separate from trace logging, so failures
                // can be recorded while trace logging is off.
                if (LogUtility.EnableExceptionLog)
                {
                    // Reuses the start-entry text when trace logging already built it; otherwise
                    // it builds the same text, so the exception entry always carries the
                    // parameters.
                    if (strLogData == string.Empty)
                    {
                        strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                     "Organisation_ID: " + strOrganisation_ID + Environment.NewLine +
                                     "HolidayName: " + strHolidayName + Environment.NewLine +
                                     "HolidayDateTime: " + HolidayDateTime + Environment.NewLine +
                                     "ServiceCenter: " + ServiceCenter;
                    }
                    // The full exception is serialized and logged next to the message and stack
                    // trace.
                    string strExceptionData = LogUtility.GetSerializedData(objException);

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogData, "",
                        Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strExceptionData);
                }
                // A bare throw keeps the original stack trace; the caller gets the exception and
                // no row count.
                throw;
            }
            finally
            {
                // Runs on success and on failure, and closes the connection only when it exists
                // and is still open. The null checks cover a failure that happens before
                // GetStoredProcCommand.
                if (objDbCommand != null && objDbCommand.Connection != null && objDbCommand.Connection.State == ConnectionState.Open)
                    objDbCommand.Connection.Close();
            }

            // Reached only after a successful ExecuteNonQuery.
            return intRowsAffected;
        }

        /// <summary>
        /// Returns every holiday of one organisation as a DataSet, with no year or service-centre
        /// filter.
        /// </summary>
        public DataSet GetAllOrganisationHolidays(string strOrganisationID)
        {
            // The year overload logs under this same name, so the two overloads can be told apart
            // in the log only by whether a Year line appears in the parameter text.
            string strMethodName = className + "." + "GetOrganisationHolidays";
            string strLogData = string.Empty;
            string callFrom = string.Empty;
            // The return line is reached only after ExecuteDataSet succeeds, because every
            // exception is rethrown.
            DataSet objHolidayDS = null;
            try
            {
                callFrom = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                var enableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(callFrom, LoggingConstants.CALL_FROM_AD);
                if (enableLog)
                {
                    strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                 "OrganisationID: " + strOrganisationID;

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogData);
                }

                // Initialize variables
                Database l_objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string SP_strName = LocalDBProperties.SP_GET_ALL_HOLIDAYS;

                // Kept local to the try with no finally block, unlike the write methods.
                DbCommand objDbCommand = l_objDatabase.GetStoredProcCommand(SP_strName);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisationID);

                // Execute query
                objHolidayDS = l_objDatabase.ExecuteDataSet(objDbCommand);
                if (enableLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogData == string.Empty)
                    {
                        strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                     "OrganisationID: " + strOrganisationID;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(objException);

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogData, "",
                        Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strExceptionData);
                }
                throw;
            }
            return objHolidayDS;
        }

        /// <summary>
        /// Year-filtered overload. The optional user lets callers with no web session supply an
        /// identity; the empty-string default falls back to the session.
        /// </summary>
        public DataSet GetAllOrganisationHolidays(string strOrganisationID, int year, string user = "")
        {
            string strMethodName = className + "." + "GetOrganisationHolidays";
            string strLogData = string.Empty;
            string callFrom = string.Empty;
            DataSet objHolidayDS = null;
            try
            {
                // Only the empty string selects the session path. Passing null also makes this
                // test true, so callFrom becomes null and the session is not read.
                if (user != "")
                {
                    callFrom = user;
                }
                else
                {
                    callFrom = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // Uses the CALL_FROM_BOTH trace mode, where the session-only methods use
                // CALL_FROM_AD.
                var enableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(callFrom, LoggingConstants.CALL_FROM_BOTH);
                if (enableLog)
                {
                    strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                 "Year: " + year + Environment.NewLine +
                                 "OrganisationID: " + strOrganisationID;

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogData);
                }

                // Initialize variables
                Database l_objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string SP_strName = LocalDBProperties.SP_GET_ALL_HOLIDAYS_BY_YEAR;

                DbCommand objDbCommand = l_objDatabase.GetStoredProcCommand(SP_strName);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisationID);
                // The year is bound as Int32, for example 2024, and the procedure applies it as a
                // filter alongside the organisation ID.
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_YEAR, DbType.Int32, year);

                // Execute query
                objHolidayDS = l_objDatabase.ExecuteDataSet(objDbCommand);
                if (enableLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogData == string.Empty)
                    {
                        strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                     "Year: " + year + Environment.NewLine +
                                     "OrganisationID: " + strOrganisationID;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(objException);

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogData, "",
                        Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strExceptionData);
                }
                throw;
            }
            return objHolidayDS;
        }

        /// <summary>
        /// Changes the name, date and service centre of the holiday found by organisation ID and
        /// Holiday_ID, and returns the row count that ExecuteNonQuery reports.
        /// </summary>
        public int UpdateHoliday(string strOrganisation_ID, int Holiday_ID, string strHolidayName, DateTime HolidayDateTime, string ServiceCenter)
        {
            string strMethodName = className + "." + "UpdateHoliday";
            string strLogData = string.Empty;
            string callFrom = string.Empty;
            int intRowsAffected = 0;
            // Held outside the try for the finally block, the same as in InsertNewHoliday.
            DbCommand objDbCommand = null;
            try
            {
                callFrom = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                var enableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(callFrom, LoggingConstants.CALL_FROM_AD);
                if (enableLog)
                {
                    // Holiday_ID is an int, so it always appears in the log text, even when it is
                    // 0.
                    strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                 "Organisation_ID: " + strOrganisation_ID + Environment.NewLine +
                                 "Holiday_ID: " + Holiday_ID + Environment.NewLine +
                                 "HolidayName: " + strHolidayName + Environment.NewLine +
                                 "HolidayDateTime: " + HolidayDateTime + Environment.NewLine +
                                 "ServiceCenter: " + ServiceCenter;

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogData);
                }

                // Initialize variables
                Database l_objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string SP_strName = LocalDBProperties.SP_UPDATE_HOLIDAYS;

                objDbCommand = l_objDatabase.GetStoredProcCommand(SP_strName);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                // Holiday_ID is bound as Int32 together with the organisation ID, so the procedure
                // receives both keys.
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_HOLIDAY_ID, DbType.Int32, Holiday_ID);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_HOLIDAY_NAME, DbType.String, strHolidayName);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_HOLIDAY_DATE, DbType.DateTime, HolidayDateTime);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, ServiceCenter);

                // Execute update
                intRowsAffected = l_objDatabase.ExecuteNonQuery(objDbCommand);

                if (enableLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogData == string.Empty)
                    {
                        strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                     "Organisation_ID: " + strOrganisation_ID + Environment.NewLine +
                                     "Holiday_ID: " + Holiday_ID + Environment.NewLine +
                                     "HolidayName: " + strHolidayName + Environment.NewLine +
                                     "HolidayDateTime: " + HolidayDateTime + Environment.NewLine +
                                     "ServiceCenter: " + ServiceCenter;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(objException);

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogData, "",
                        Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                // Closes the connection only when it is open; a null command means the failure
                // happened before it was created.
                if (objDbCommand != null && objDbCommand.Connection != null && objDbCommand.Connection.State == ConnectionState.Open)
                    objDbCommand.Connection.Close();
            }

            return intRowsAffected;
        }

        /// <summary>
        /// Removes the holiday found by organisation ID and Holiday_ID, and returns the row count
        /// that ExecuteNonQuery reports.
        /// </summary>
        public int DeleteHoliday(string strOrganisation_ID, int Holiday_ID)
        {
            string strMethodName = className + "." + "DeleteHoliday";
            string strLogData = string.Empty;
            string callFrom = string.Empty;
            int intRowsAffected = 0;
            DbCommand objDbCommand = null;
            try
            {
                callFrom = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Trace logging uses the same CALL_FROM_AD mode as the other session-only methods.
                var enableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(callFrom, LoggingConstants.CALL_FROM_AD);
                if (enableLog)
                {
                    strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                 "Organisation_ID: " + strOrganisation_ID + Environment.NewLine +
                                 "Holiday_ID: " + Holiday_ID;

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogData);
                }



                // Initialize variables
                Database l_objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string SP_strName = LocalDBProperties.SP_DELETE_HOLIDAYS;

                objDbCommand = l_objDatabase.GetStoredProcCommand(SP_strName);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisation_ID);
                // Both keys are sent, so the procedure receives the organisation as well as the
                // holiday ID when it decides which rows to delete.
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_HOLIDAY_ID, DbType.Int32, Holiday_ID);

                // Execute delete
                intRowsAffected = l_objDatabase.ExecuteNonQuery(objDbCommand);

                if (enableLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogData == string.Empty)
                    {
                        strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                     "Organisation_ID: " + strOrganisation_ID + Environment.NewLine +
                                     "Holiday_ID: " + Holiday_ID;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(objException);

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogData, "",
                        Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                // Same open-connection check as the other write methods, and it runs whether the
                // delete succeeded or threw.
                if (objDbCommand != null && objDbCommand.Connection != null && objDbCommand.Connection.State == ConnectionState.Open)
                    objDbCommand.Connection.Close();
            }

            return intRowsAffected;
        }

        /// <summary>
        /// Returns the holidays of one organisation and service centre between two dates, which are
        /// given as strings. Like the year overload, it takes an optional user for callers without
        /// a session.
        /// </summary>
        public DataSet GetOrganisationWeekHolidays(string strOrganisationID, string Holiday_FromDate, string Holiday_ToDate, string strServiceCenter, string user = "")
        {
            string strMethodName = className + "." + "GetOrganisationWeekHolidays";
            string strLogData = string.Empty;
            string callFrom = string.Empty;

            DataSet objHolidayDS = null;
            try
            {
                // Only the empty string falls back to the session; a null user is used as it
                // stands and becomes a null callFrom.
                if (user != "")
                {
                    callFrom = user;
                }
                else
                {
                    callFrom = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // Uses the CALL_FROM_TR trace mode, unlike the other methods in this class.
                var enableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(callFrom, LoggingConstants.CALL_FROM_TR);
                if (enableLog)
                {
                    strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                 "Organisation_ID: " + strOrganisationID + Environment.NewLine +
                                 "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine +
                                 "Holiday_ToDate: " + Holiday_ToDate + Environment.NewLine +
                                 "ServiceCenter: " + strServiceCenter;

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogData);
                }


                // Initialize variables
                Database l_objDatabase = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string SP_strName = LocalDBProperties.SP_GET_ORGANISATION_WEEK_HOLIDAYS;

                DbCommand objDbCommand = l_objDatabase.GetStoredProcCommand(SP_strName);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ORGANISATION_ID, DbType.String, strOrganisationID);
                // The dates are bound as DbType.String and are not parsed or checked here, so the
                // procedure or the database decides how the text is read. The caller must send a
                // format that this reading accepts.
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_STARTDATETIME, DbType.String, Holiday_FromDate);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_ENDDATETIME, DbType.String, Holiday_ToDate);
                l_objDatabase.AddInParameter(objDbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);

                // Execute query
                objHolidayDS = l_objDatabase.ExecuteDataSet(objDbCommand);
                if (enableLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception objException)
            {
                // Exception logging depends only on EnableExceptionLog, so a date string the
                // database rejects is still logged together with the raw date strings.
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogData == string.Empty)
                    {
                        strLogData = "Parameters - Username: " + callFrom + Environment.NewLine +
                                     "Organisation_ID: " + strOrganisationID + Environment.NewLine +
                                     "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine +
                                     "Holiday_ToDate: " + Holiday_ToDate + Environment.NewLine +
                                     "ServiceCenter: " + strServiceCenter;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(objException);

                    LogUtility.AddLogDetails(Convert.ToString(callFrom), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogData, "",
                        Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strExceptionData);
                }
                throw;
            }
            // Reached only after a successful query, because the catch block always rethrows.
            return objHolidayDS;
        }
        #endregion

        #endregion
    }
}
