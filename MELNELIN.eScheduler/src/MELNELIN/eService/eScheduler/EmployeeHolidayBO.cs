/*
 * Wraps each employee-holiday operation of EmployeeHolidayDAL in the same logging shell. Each
 * public method resolves a username, usually from the ASP.NET session key "CURRENT_USER", and
 * decides once whether trace logging applies. It then writes a start entry, makes a single DAL
 * call and writes an end entry. On any exception it logs the parameters, message, stack trace and
 * serialized exception, then rethrows. No state is shared between calls other than the two
 * readonly label fields, each method creates its own DAL instance, and the methods can be called
 * in any order.
 */
using System;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web;
using eInfra.Logging;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Business-layer facade: holds no data of its own, and its methods either hand back the DAL's
    /// result or let the DAL's exception through.
    /// </summary>
    public class EmployeeHolidayBO
    {
        /// <summary>
        /// Prefix for the method label in every log entry; for example, Insert logs under
        /// "EmployeeHolidayBO.Insert".
        /// </summary>
        private readonly string className = "EmployeeHolidayBO";
        /// <summary>
        /// Passed as the source argument of every AddLogDetails call in this class, so all of its
        /// entries share one layer tag.
        /// </summary>
        private readonly string source = "BAL";
        /// <summary>
        /// Adds one holiday range for an employee and returns the integer that
        /// InsertNewEmployeeHoliday reports; the dates reach the DAL unchanged and their order is
        /// not checked here.
        /// </summary>
        public int Insert(string strOrganisation_ID, string EmployeeID, DateTime dtHolidayFromDate, DateTime dtHolidayToDate)
        {
            EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
            string method = className + "." + "Insert";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            int maxSSCDPartRequestID = 0;
            try
            {
                // Convert.ToString(object) turns a missing session entry into an empty string, so
                // the username is "" rather than null. If there is no current HttpContext or
                // session, this line throws inside the try and goes through the exception logging
                // below.
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // The && short-circuits, so the per-user check GetUserForTraceLog runs only when
                // global logging is on; this method passes CALL_FROM_AD, while other methods pass
                // CALL_FROM_TR or CALL_FROM_BOTH.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);
                if (isDebugLogEnabled)
                {
                    // The parameter text is built only when tracing is on, so it stays empty
                    // otherwise; the catch block relies on that emptiness to know it must build
                    // the text itself. DateTime values are concatenated with their default
                    // culture-dependent ToString.
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                      + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                      + "EmployeeID: " + EmployeeID + Environment.NewLine
                                      + "HolidayFromDate: " + dtHolidayFromDate + Environment.NewLine
                                      + "HolidayToDate: " + dtHolidayToDate;
                    // Start entries leave the message, stack trace and serialized-data slots
                    // empty; only the exception entry fills them.
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                // The only data access in this method; everything around it is logging.
                maxSSCDPartRequestID = objEmployeeHolidayDAL.InsertNewEmployeeHoliday(strOrganisation_ID, EmployeeID, dtHolidayFromDate, dtHolidayToDate);

                if (isDebugLogEnabled)
                {
                    // Reached only if the DAL call returned, so a failed call gets an exception
                    // entry instead of an end entry.
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                // Exception logging has its own switch, separate from EnableLog, so failures can
                // be recorded even when per-user tracing is off.
                if (LogUtility.EnableExceptionLog)
                {
                    // Empty here means tracing was off or the failure came before the text was
                    // built, for example when the session read threw; the same text is then built
                    // so the exception entry always carries the parameters.
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                            + "EmployeeID: " + EmployeeID + Environment.NewLine
                                            + "HolidayFromDate: " + dtHolidayFromDate + Environment.NewLine
                                            + "HolidayToDate: " + dtHolidayToDate;
                    }
                    // The exception is serialized so the log keeps more than just the message and
                    // stack trace passed alongside it.
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the DAL or session failure, not a new one.
                throw;
            }
            finally
            {
                // Runs on success and on failure; it only clears the local reference and does not
                // close or dispose anything.
                objEmployeeHolidayDAL = null;
            }

            return maxSSCDPartRequestID;
        }

        /// <summary>
        /// Lists an organisation's employee holidays. The optional user is used for logging and is
        /// also passed to the DAL, so it affects the query as well as the logs.
        /// </summary>
        public DataSet GetEmployeeHolidays(string strOrganisationID, string user = "")
        {
            string method = className + "." + "GetEmployeeHolidays";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            DataSet dsEmployeeHoliday = null;
            try
            {
                // Only the exact empty string falls back to the session; a null user is not equal
                // to "" and is kept as the username.
                if(user != "")
                {
                    username = user;
                }
                else
                {
                    username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // Unlike Insert, this method asks for trace logging with CALL_FROM_TR.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
                if (isDebugLogEnabled)
                {
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                     + "OrganisationID: " + strOrganisationID;
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                // The DAL is created after the start entry and inside the try, so a failure while
                // creating it is logged like a query failure.
                EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
                // The resolved username, whether passed in or taken from the session, goes to the
                // DAL as the second argument.
                dsEmployeeHoliday = objEmployeeHolidayDAL.GetAllEmployeeHolidays(strOrganisationID,username);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "OrganisationID: " + strOrganisationID;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }

            // The caller gets exactly the DataSet that GetAllEmployeeHolidays returned; failures
            // never reach this line because the catch rethrows.
            return dsEmployeeHoliday;
        }

        /// <summary>
        /// Changes the dates of one holiday identified only by its ID, with no organisation
        /// argument. It returns the DAL's integer result, which stays at its initial 0 only if the
        /// DAL itself returns 0.
        /// </summary>
        public int UpdateHoliday(int Holiday_ID, DateTime Holiday_FromDate, DateTime Holiday_ToDate)
        {
            string method = className + "." + "UpdateHoliday";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
            int result = 0;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Uses CALL_FROM_AD for the trace check, the same as Insert and DeleteHoliday.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);
                if (isDebugLogEnabled)
                {
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                      + "Holiday_ID: " + Holiday_ID + Environment.NewLine
                                      + "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine
                                      + "Holiday_ToDate: " + Holiday_ToDate;
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                // The two dates are forwarded without any check that the from date comes before
                // the to date.
                result = objEmployeeHolidayDAL.UpdateHoliday(Holiday_ID, Holiday_FromDate, Holiday_ToDate);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "Holiday_ID: " + Holiday_ID + Environment.NewLine
                                            + "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine
                                            + "Holiday_ToDate: " + Holiday_ToDate;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }
            finally
            {
                objEmployeeHolidayDAL = null;
            }

            return result;
       }

        /// <summary>
        /// Removes one holiday. Unlike UpdateHoliday, it passes the organisation ID along with the
        /// holiday ID, and it returns the DAL's integer result.
        /// </summary>
        public int DeleteHoliday(string strOrganisation_ID, int Holiday_ID)
        {
            string method = className + "." + "DeleteHoliday";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
            int result = 0;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);
                if (isDebugLogEnabled)
                {
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                      + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                      + "Holiday_ID: " + Holiday_ID;
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                // The organisation ID and holiday ID are forwarded in that order; what the
                // returned number counts is decided by the DAL.
                result = objEmployeeHolidayDAL.DeleteHoliday(strOrganisation_ID,Holiday_ID);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                            + "Holiday_ID: " + Holiday_ID;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }
            finally
            {
                objEmployeeHolidayDAL = null;
            }

            return result;
        }

        /// <summary>
        /// Fetches holidays for one employee within a date window. It is the only method here that
        /// checks trace logging with CALL_FROM_BOTH.
        /// </summary>
        public DataSet GetEmployeeWeekHoliday(string strOrganisation_ID, DateTime Holiday_FromDate, DateTime Holiday_ToDate, string EmployeeID)
        {
            string method = className + "." + "GetEmployeeWeekHoliday";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            DataSet ds = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // With CALL_FROM_BOTH, the per-user decision is the same GetUserForTraceLog call,
                // just given a different caller constant.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_BOTH);
                if (isDebugLogEnabled)
                {
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                      + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                      + "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine
                                      + "Holiday_ToDate: " + Holiday_ToDate + Environment.NewLine
                                      + "EmployeeID: " + EmployeeID;
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
                // Note the argument order: organisation, from date, to date, then employee ID
                // last, the same order the method itself takes.
                ds = objEmployeeHolidayDAL.GetAllEmployeeWeekHolidays(strOrganisation_ID, Holiday_FromDate, Holiday_ToDate, EmployeeID);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                            + "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine
                                            + "Holiday_ToDate: " + Holiday_ToDate + Environment.NewLine
                                            + "EmployeeID: " + EmployeeID;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }

            return ds;
        }

        /// <summary>
        /// The same date-window lookup as GetEmployeeWeekHoliday but without an employee filter, so
        /// the DataSet covers every employee of the organisation.
        /// </summary>
        public DataSet GetAllEmpWeekHolidaysForAllEmployee(string strOrganisation_ID, DateTime Holiday_FromDate, DateTime Holiday_ToDate)
        {
            string method = className + "." + "GetAllEmpWeekHolidaysForAllEmployee";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            DataSet ds = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Traced under CALL_FROM_TR, like GetEmployeeHolidays.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
                if (isDebugLogEnabled)
                {
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                      + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                      + "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine
                                      + "Holiday_ToDate: " + Holiday_ToDate;
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
                // The DAL method of the same name receives the three arguments unchanged.
                ds = objEmployeeHolidayDAL.GetAllEmpWeekHolidaysForAllEmployee(strOrganisation_ID, Holiday_FromDate, Holiday_ToDate);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "Organisation_ID: " + strOrganisation_ID + Environment.NewLine
                                            + "Holiday_FromDate: " + Holiday_FromDate + Environment.NewLine
                                            + "Holiday_ToDate: " + Holiday_ToDate;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }

            return ds;
        }

        /// <summary>
        /// Returns the technician list for a company and service-centre pair; the two strings are
        /// logged and forwarded without validation.
        /// </summary>
        public DataSet GetTechnicianList(string strCompanyName, string strServiceCenter)
        {
            string method = className + "." + "GetTechnicianList";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            DataSet ds = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Uses CALL_FROM_AD for the trace check.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);
                if (isDebugLogEnabled)
                {
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                     + "CompanyName: " + strCompanyName + Environment.NewLine
                                     + "ServiceCenter: " + strServiceCenter;

                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
                ds = new DataSet();
                // The returned set is whatever GetAllTechnician hands back, null included.
                ds = objEmployeeHolidayDAL.GetAllTechnician(strCompanyName, strServiceCenter);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "CompanyName: " + strCompanyName + Environment.NewLine
                                            + "ServiceCenter: " + strServiceCenter;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }

            return ds;
        }

        /// <summary>
        /// Despite its name, it returns the DAL's DataSet rather than a bool, so callers have to
        /// inspect the rows to learn whether the employee exists.
        /// </summary>
        public DataSet GetIsEmployeeExist(string EmployeeID, string CompanyName)
        {
            string method = className + "." + "GetIsEmployeeExist";
            string strParameterInfo = string.Empty;
            string username = string.Empty;
            DataSet ds = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Traced under CALL_FROM_AD.
                Boolean isDebugLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_AD);
                if (isDebugLogEnabled)
                {
                    // The log text lists CompanyName before EmployeeID, the reverse of the
                    // parameter order.
                    strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                     + "CompanyName: " + CompanyName + Environment.NewLine
                                     + "EmployeeID: " + EmployeeID;

                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_START, source, strParameterInfo, "", "", "", "");
                }

                EmployeeHolidayDAL objEmployeeHolidayDAL = new EmployeeHolidayDAL();
                // The DAL receives EmployeeID first, then CompanyName, matching this method's own
                // parameter order.
                ds = objEmployeeHolidayDAL.GetIsEmployeeExist(EmployeeID, CompanyName);

                if (isDebugLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameterInfo == string.Empty)
                    {
                        strParameterInfo = "Parameters - Username: " + username + Environment.NewLine
                                            + "CompanyName: " + CompanyName + Environment.NewLine
                                            + "EmployeeID: " + EmployeeID;
                    }
                    string serializedStringifiedData = LogUtility.GetSerializedData(ex);
                    // As in every method here, the exception entry reuses the parameter text from
                    // the start entry when tracing had built it, so both entries show the same
                    // values.
                    LogUtility.AddLogDetails(Convert.ToString(username), method, LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameterInfo, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedStringifiedData);
                }
                throw;
            }

            return ds;
        }
    }
}
