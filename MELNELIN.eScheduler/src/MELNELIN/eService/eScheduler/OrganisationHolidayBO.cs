/*
 * Business-layer wrappers for organisation holiday records: each public method works out the
 * acting username, optionally writes method-start and method-end trace entries, hands the real
 * work to a fresh OrganisationHolidayDAL instance, and returns the DAL's result unchanged. On any
 * exception, the method writes an exception log entry carrying the parameters, message, stack
 * trace and serialized exception, then rethrows. Trace logging depends on LogUtility.EnableLog
 * plus a per-user check keyed by a call-origin constant, while exception logging depends only on
 * LogUtility.EnableExceptionLog. Apart from two readonly strings, no state is kept between calls.
 */
using System;
using System.Data;
using eInfra.Logging;

namespace MELNELIN.eService.eScheduler
{
    public class OrganisationHolidayBO
    {
        /// <summary>
        /// Joined with each method's name to form the method label passed to every AddLogDetails
        /// call, for example "OrganisationHolidayBO.Insert".
        /// </summary>
        private readonly string className = "OrganisationHolidayBO";
        /// <summary>
        /// Passed as the source argument on every log entry this class writes.
        /// </summary>
        private readonly string source = "BAL";

        /// <summary>
        /// Returns whatever status integer InsertNewHoliday yields; when the DAL throws, nothing is
        /// returned and the exception propagates after logging.
        /// </summary>
        public int Insert(string strOrganisation_ID, string strHolidayName, DateTime dtHolidayDateTime,
            string strServiceCenter)
        {
            var intStatus = 0;
            var strMethodName = className + ".Insert";
            var strMessage = string.Empty;
            var username = string.Empty;
            // Created before the try block, so an exception from this constructor escapes without
            // an exception log entry; the other overloads that create the DAL inside try do log
            // it.
            var objOrganisation_BO = new OrganisationHolidayDAL();

            try
            {
                // Needs an HTTP request with session state; if HttpContext.Current is null, the
                // NullReferenceException is caught below and logged with username still empty.
                // Convert.ToString turns a missing session value into an empty string.
                username = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                // The && short-circuits, so GetUserForTraceLog is consulted only when global
                // logging is on; the result is cached so the start and end entries are both
                // written or both skipped.
                var blnIsLoggingEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);

                if (blnIsLoggingEnabled)
                {
                    // Built only when tracing is on; the catch block reuses it instead of
                    // rebuilding, so both the trace entry and the exception entry show the same
                    // parameter text.
                    strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " +
                                  strOrganisation_ID + Environment.NewLine + "HolidayName: " + strHolidayName +
                                  Environment.NewLine + "HolidayDateTime: " + dtHolidayDateTime + Environment.NewLine +
                                  "ServiceCenter: " + strServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_START, source, strMessage, "", "", "", "");
                }

                //Above code is for trace logging. Please put your code below this line. 
                intStatus = objOrganisation_BO.InsertNewHoliday(strOrganisation_ID, strHolidayName, dtHolidayDateTime,
                    strServiceCenter);

                // Reached only if the DAL call returned normally, so a failed call leaves a start
                // entry with no matching end entry, followed by an exception entry.
                if (blnIsLoggingEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // An empty message means tracing was off or the failure came before the
                    // message was built, so the parameter text is rebuilt here and the exception
                    // entry always includes the inputs.
                    if (strMessage == string.Empty)
                    {
                        strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " +
                                      strOrganisation_ID + Environment.NewLine + "HolidayName: " + strHolidayName +
                                      Environment.NewLine + "HolidayDateTime: " + dtHolidayDateTime + Environment.NewLine +
                                      "ServiceCenter: " + strServiceCenter;
                    }
                    // The serialized exception goes into the last AddLogDetails argument,
                    // alongside the plain message and stack trace.
                    var errorLogs = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strMessage, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorLogs);
                }
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the DAL's failure rather than a wrapped one.
                throw;
            }
            finally
            {
                // Runs on both the success path and the rethrow path.
                objOrganisation_BO = null;
            }

            return intStatus;
        }

        /// <summary>
        /// Fetches every holiday for one organisation without a year filter; the DataSet stays null
        /// only if the DAL returns null.
        /// </summary>
        public DataSet GetOrganisationHolidays(string strOrganisationID)
        {
            var strMethodName = className + ".GetOrganisationHolidays";
            var strMessage = string.Empty;
            var username = string.Empty;

            DataSet objDataSet = null;

            try
            {
                // Unlike the overloads with a user parameter, this one always reads the session,
                // so it can't be used outside a web request.
                username = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                var blnIsLoggingEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);

                if (blnIsLoggingEnabled)
                {
                    strMessage = "Parameters - Username: " + username + Environment.NewLine + "OrganisationID: " + strOrganisationID;
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_START, source, strMessage, "", "", "", "");
                }

                //Above code is for trace logging. Please put your code below this line. 
                var objOrganisation_BO = new OrganisationHolidayDAL();

                objDataSet = objOrganisation_BO.GetAllOrganisationHolidays(strOrganisationID);

                if (blnIsLoggingEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strMessage == string.Empty)
                    {
                        strMessage = "Parameters - Username: " + username + Environment.NewLine + "OrganisationID: " + strOrganisationID;
                    }
                    var errorLogs = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strMessage, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorLogs);
                }
                throw;
            }
            return objDataSet;
        }

        /// <summary>
        /// A non-empty user replaces the session lookup, which lets callers without an HTTP context
        /// use this overload. Only the exact empty string triggers the lookup, so a null user is
        /// taken as supplied and stays null.
        /// </summary>
        public DataSet GetOrganisationHolidays(string strOrganisationID, int Year,string user="")
        {
            var strMethodName = className + ".GetOrganisationHolidays";
            var strMessage = string.Empty;
            var username = string.Empty;

            DataSet objDataSet = null;

            try
            {
                if (user != "")
                {
                    username = user;
                }
                else
                {
                    username = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                }

                // Uses CALL_FROM_BOTH for the per-user trace check, where the other methods in
                // this class use CALL_FROM_AD or CALL_FROM_TR, so whether tracing happens can
                // differ for the same user.
                var blnIsLoggingEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_BOTH);

                if (blnIsLoggingEnabled)
                {
                    strMessage = "Parameters - Username: " + username + Environment.NewLine 
                        + "Year: " + Year + Environment.NewLine 
                        + "OrganisationID: " + strOrganisationID;
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_START, source, strMessage, "", "", "", "");
                }

                //Above code is for trace logging. Please put your code below this line. 
                var objOrganisation_BO = new OrganisationHolidayDAL();

                // The resolved username (explicit or from the session) is passed on to the DAL
                // together with the organisation and year.
                objDataSet = objOrganisation_BO.GetAllOrganisationHolidays(strOrganisationID, Year, username);

                if (blnIsLoggingEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strMessage == string.Empty)
                    {
                        strMessage = "Parameters - Username: " + username + Environment.NewLine
                            + "Year: " + Year + Environment.NewLine 
                            + "OrganisationID: " + strOrganisationID;
                    }
                    var errorLogs = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strMessage, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorLogs);
                }
                throw;
            }
            return objDataSet;
        }
        /// <summary>
        /// Returns the status from UpdateHoliday unchanged; Holiday_ID picks the record and the
        /// other arguments are its new values.
        /// </summary>
        public int Update(string strOrganisation_ID, int Holiday_ID, string strHolidayName, DateTime dtHolidayDateTime,
                                string ServiceCenter)
        {
            var strMethodName = className + ".Update";
            var strMessage = string.Empty;
            var username = string.Empty;

            int intStatus = 0;

            // As in Insert, this constructor runs outside try, so its failure is not logged here.
            var objOrganisation_BO = new OrganisationHolidayDAL();

            try
            {
                // Always read from the session; there is no user override on this method.
                username = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                var blnIsLoggingEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);

                if (blnIsLoggingEnabled)
                {
                    strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " +
                                  strOrganisation_ID + Environment.NewLine + "Holiday_ID: " + Holiday_ID +
                                  Environment.NewLine + "HolidayName: " + strHolidayName + Environment.NewLine +
                                  "HolidayDateTime: " + dtHolidayDateTime + Environment.NewLine + "ServiceCenter: " +
                                  ServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_START, source, strMessage, "", "", "", "");
                }

                //Above code is for trace logging. Please put your code below this line. 
                intStatus = objOrganisation_BO.UpdateHoliday(strOrganisation_ID, Holiday_ID, strHolidayName, dtHolidayDateTime,
                    ServiceCenter);

                if (blnIsLoggingEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strMessage == string.Empty)
                    {
                        strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " +
                                      strOrganisation_ID + Environment.NewLine + "Holiday_ID: " + Holiday_ID +
                                      Environment.NewLine + "HolidayName: " + strHolidayName + Environment.NewLine +
                                      "HolidayDateTime: " + dtHolidayDateTime + Environment.NewLine + "ServiceCenter: " +
                                      ServiceCenter;
                    }
                    var errorLogs = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strMessage, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorLogs);
                }
                throw;
            }
            finally
            {
                objOrganisation_BO = null;
            }

            return intStatus;
        }
        /// <summary>
        /// Returns the status from the DAL's DeleteHoliday; the record is picked by organisation
        /// plus Holiday_ID.
        /// </summary>
        public int DeleteHoliday(string strOrganisation_ID, int Holiday_ID)
        {
            var strMethodName = className + ".DeleteHoliday";
            var strMessage = string.Empty;
            var username = string.Empty;

            int intStatus = 0;

            // Constructed before try, so a constructor exception propagates without an exception
            // log entry.
            var objOrganisation_BO = new OrganisationHolidayDAL();

            try
            {
                username = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                var blnIsLoggingEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);

                if (blnIsLoggingEnabled)
                {
                    strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " +
                                  strOrganisation_ID + Environment.NewLine + "Holiday_ID: " + Holiday_ID;
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_START, source, strMessage, "", "", "", "");
                }

                //Above code is for trace logging. Please put your code below this line. 
                intStatus = objOrganisation_BO.DeleteHoliday(strOrganisation_ID, Holiday_ID);

                // Written only when the DAL delete returned without throwing.
                if (blnIsLoggingEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strMessage == string.Empty)
                    {
                        strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " +
                                      strOrganisation_ID + Environment.NewLine + "Holiday_ID: " + Holiday_ID;
                    }
                    var errorLogs = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strMessage, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorLogs);
                }
                throw;
            }
            finally
            {
                objOrganisation_BO = null;
            }

            return intStatus;
        }
        
        /// <summary>
        /// The date bounds arrive as strings and are passed on without parsing or validation, so
        /// their format is whatever the DAL expects.
        /// </summary>
        public DataSet GetOrganisationWeekHolidays(string strOrganisationID,string dtHolidayDateTime, string dtHoliday_ToDate, string strServiceCenter,string user="")
        {
            var strMethodName = className + ".GetOrganisationWeekHolidays";
            var strMessage = string.Empty;
            var username = string.Empty;

            DataSet objDataSet = null;

            try
            {
                // Same override rule as the Year overload: any value other than the empty string,
                // null included, skips the session lookup.
                if (user != "")
                {
                    username = user;
                }
                else
                {
                    username = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                }

                // Uses CALL_FROM_TR for the per-user trace check, unlike the AD-origin checks in
                // Insert, Update and DeleteHoliday.
                var blnIsLoggingEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

                if (blnIsLoggingEnabled)
                {
                    strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " + 
                        strOrganisationID + Environment.NewLine + "HolidayDateTime: " + dtHolidayDateTime +
                        Environment.NewLine + "Holiday_ToDate: " + dtHoliday_ToDate + Environment.NewLine + "ServiceCenter: " + strServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_START, source, strMessage, "", "", "", "");
                }

                //Above code is for trace logging. Please put your code below this line. 
                var objOrganisation_BO = new OrganisationHolidayDAL();

                // Forwards the raw user argument rather than the resolved username, so when the
                // default "" is used the DAL receives an empty string even though the session user
                // was read for logging.
                objDataSet = objOrganisation_BO.GetOrganisationWeekHolidays(strOrganisationID,dtHolidayDateTime, dtHoliday_ToDate, strServiceCenter, user);

                if (blnIsLoggingEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                // Exception logging is checked on its own switch, so failures are recorded even
                // when trace logging is off.
                if (LogUtility.EnableExceptionLog)
                {
                    if (strMessage == string.Empty)
                    {
                        strMessage = "Parameters - Username: " + username + Environment.NewLine + "Organisation_ID: " + strOrganisationID + Environment.NewLine + "HolidayDateTime: " + dtHolidayDateTime +
                                      Environment.NewLine + "Holiday_ToDate: " + dtHoliday_ToDate + Environment.NewLine + "ServiceCenter: " + strServiceCenter;
                    }
                    var errorLogs = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strMessage, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorLogs);
                }
                // Rethrown after logging; objDataSet is never returned on this path.
                throw;
            }
            // Holds the DAL's DataSet on success; it is null only if the DAL returned null.
            return objDataSet;
        }
    }
}
