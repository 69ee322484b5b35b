/*
 * Runs the scheduler's stored-procedure reads and writes, and its service-text web service calls,
 * for service order segments, notifications and allocations. The database methods each open their
 * own Database by connection-string name, bind parameters, execute once, and return a DataSet, a
 * string or nothing; the web-service methods build a proxy per call. Web-side methods read the
 * user and the ERP data language from the ASP.NET session. A non-default language picks the _ML
 * procedure and adds DLCODE, so procedure and parameters change together. Job-side methods log as
 * "others" with source "JOB" and skip the session. Failures are logged when exception logging is
 * on, then rethrown or wrapped.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Configuration;

using System.Data;

using System.Data.Common;


using System.Linq;

using System.Web;


using eInfra.Logging;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MELNELIN.eInfra.Admin.DAL;

using MELNELIN.eService.Common;


using eService.eScheduler.SegmentText;

using MELNELIN.eInfra.DiagnosticsSetup;





namespace MELNELIN.eService.eScheduler

{
    /// <summary>
    /// Keeps no database objects between calls: every database method builds its own Database and
    /// DbCommand, so instances can be created per request. The shared state is limited to two
    /// fields. SegmentData is filled by GetAllMiscellaneousDetailsFromBDE. The static htAppSetting
    /// table is overwritten by GetEquipmentDetails.
    /// </summary>
    public class ServiceOrderSegmentDAL

    {

        /// <summary>
        /// Prefix of every strMethodName, so log entries read as
        /// "ServiceOrderSegmentDAL.MethodName". LogUtility receives it as the method field, so
        /// renaming the class without changing this string leaves log entries under the old name.
        /// </summary>
        private readonly string className = "ServiceOrderSegmentDAL";

        /// <summary>
        /// Source tag passed to LogUtility by the web-side methods. The job-side methods pass the
        /// literal "JOB" instead, and GetAllocationDetails chooses between the two through its
        /// local sSource.
        /// </summary>
        private readonly string source = "DAL";
        /// <summary>
        /// Static, so one table is shared by every instance and every thread in the process.
        /// GetEquipmentDetails replaces it with a fresh settings load on each call and reads
        /// IsJapanAddressFormat from it right after. No other shown method reads it.
        /// </summary>
        private static Hashtable htAppSetting = new Hashtable();
        /// <summary>
        /// Accumulator filled and returned by GetAllMiscellaneousDetailsFromBDE. Lines are appended
        /// with +=, so a second call on the same DAL instance adds to whatever the first call left
        /// in the entity. Texts for different segments stay apart only when each call uses a new
        /// instance.
        /// </summary>
        ServiceTextEntity SegmentData = new ServiceTextEntity();

        public ServiceOrderSegmentDAL() { }

        /// <summary>
        /// This method will fetch Service Order Segment Details.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceHeader"></param>
        /// <param name="intServiceSegment"></param>
        /// <returns></returns>
        public DataSet GetServiceOrderSegmentDetails(string strCompanyName, string strServiceHeader, int intServiceSegment, string user = "")
        {
            // Looks up one segment by company, order and integer segment number. When user is
            // supplied, the session is not read for the user name, and the procedure choice below
            // tolerates a missing HttpContext, so this overload can run outside a web request.
            // With user left as "", it needs an active session to read CURRENT_USER.
            string strMethodName = className + ".GetServiceOrderSegmentDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                if (user != "")
                {
                    loggedInUser = user;
                }
                else
                {
                    loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }

                // Tracing needs both the global EnableLog switch and LogUtility's per-user check
                // for web calls (CALL_FROM_TR). When tracing is off, strLogDetails stays empty,
                // and the parameter text is only built later if the catch block actually writes an
                // exception entry.
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {

                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader + System.Environment.NewLine + "SOS:" + intServiceSegment;
                    // Start entries fill only the user, method, message, source and details
                    // fields. The last four arguments stay empty because exception entries use the
                    // last three for the message, stack trace and serialized exception.
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                // Opened by the name of the BAAN connection string. The notification methods
                // further down use CONNECTION_STRING and CalculateDelay a third name, so a
                // procedure must exist in the database that its method opens.
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                //Get the stored procedure
                string sp = HttpContext.Current == null || Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) == eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_SERVICE_ORDER_SEGMENT_DETAILS : DBProperties.SP_SERVICE_ORDER_SEGMENT_DETAILS_ML;

                // The procedure was picked just above. No HttpContext, or a session language equal
                // to DEFAULT_DATA_LANGUAGE, gives SP_SERVICE_ORDER_SEGMENT_DETAILS with three
                // parameters. Any other session language gives
                // SP_SERVICE_ORDER_SEGMENT_DETAILS_ML, and a fourth parameter, DLCODE, is added
                // below.
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                // The (object) casts only box or pass the value through, because AddInParameter
                // takes an object value. They do not change what is sent: the order stays a string
                // and the segment an Int32.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, (object)strServiceHeader);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, System.Data.DbType.Int32, (object)intServiceSegment);

                // Same test as the procedure choice with the outcome inverted, so DLCODE is bound
                // exactly when the _ML procedure was chosen. Changing one of the two conditions
                // without the other would send the wrong parameter set.
                if (HttpContext.Current != null && Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // ExecuteDataSet fills one table per result set the procedure returns. The DataSet
                // goes back to the caller without any check on tables or rows.
                ds = database.ExecuteDataSet(storedProcedure);

                // The end entry is written only on success. A trace therefore shows a start entry
                // followed by either an end entry or an exception entry.
                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // strLogDetails is non-empty only when tracing already built it. Otherwise the
                    // same parameter text is built here, so the exception entry carries the inputs
                    // either way.
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader + System.Environment.NewLine + "SOS:" + intServiceSegment;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    // The exception's message, its stack trace and the serialized exception go
                    // into three separate fields of one log entry.
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                // A bare throw keeps the original stack trace for the caller. Writing the log
                // depends on EnableExceptionLog, but the rethrow happens either way.
                throw;
            }

            return ds;
        }



        /// <summary>
        /// Map-view variant: the order and segment arrive already combined in one string, which is
        /// bound to the service-order parameter. It has no user override and no null-context guard,
        /// so it needs a live HTTP session for both the user name and the data language.
        /// </summary>
        public DataSet GetServiceOrderSegmentDetailsMapView(string strCompanyName, string strServiceHeaderWithSegment)
        {
            string strMethodName = className + ".GetServiceOrderSegmentDetailsMapView";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "SO: " + strServiceHeaderWithSegment;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                //Get the stored procedure
                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_SERVICE_ORDER_SEGMENT_DETAILS_MAP_VIEW_ML : DBProperties.SP_SERVICE_ORDER_SEGMENT_DETAILS_MAP_VIEW;

                // The procedure choice above compares with != and picks the _ML procedure on a
                // mismatch. The DLCODE test below uses the identical comparison, which keeps the
                // procedure and its parameters matched.
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, (object)strServiceHeaderWithSegment);

                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // Unlike the first overload, there is no segment-number parameter; the procedure
                // receives only company, the combined order string and, for _ML, DLCODE.
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username:" + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeaderWithSegment;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }

            return ds;
        }


        /// <summary>
        /// This method will fetch Service Order Segment Details.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceHeader"></param>
        /// <param name="intServiceSegment"></param>
        /// <returns></returns>
        public DataSet GetServiceOrderSegmentDetails(string strCompanyName, string strServiceHeader, int intServiceSegment, string LineNumber, string user = "", string erpDataLang = "")
        {
            // Overload with a line number and an explicit erpDataLang that takes precedence over
            // the session language. When both user and erpDataLang are supplied and there is no
            // HTTP context, neither the session user nor the session language is read, so it can
            // run from code outside a request.
            string strMethodName = className + ".GetServiceOrderSegmentDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                if (user != "")
                {
                    loggedInUser = user;
                }
                else
                {
                    loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // Tracing uses the resolved user, so an explicit user value is what LogUtility
                // checks for per-user tracing, not the session user.
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "SO: " + intServiceSegment + System.Environment.NewLine + "LineNumber: " + LineNumber;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                //Get the stored procedure
                string sp = (erpDataLang != "" && erpDataLang != eServiceConstants.DEFAULT_DATA_LANGUAGE) || (HttpContext.Current != null && Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE) ? DBProperties.SP_SERVICE_ORDER_SEGMENT_DETAILS_FOR_MAIL_ML : DBProperties.SP_SERVICE_ORDER_SEGMENT_DETAILS_FOR_MAIL;

                // Worked cases for the choice above. erpDataLang "X", not the default, gives
                // SP_SERVICE_ORDER_SEGMENT_DETAILS_FOR_MAIL_ML with DLCODE "X". erpDataLang ""
                // inside a request whose session language is non-default gives the _ML procedure
                // with the session code. erpDataLang "" with no HTTP context gives the base
                // _FOR_MAIL procedure and no DLCODE.
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, (object)strServiceHeader);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, System.Data.DbType.Int32, (object)intServiceSegment);
                // LineNumber is bound as a string, while the segment number stays Int32. The
                // procedure receives the line text exactly as given.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_LINENUMBER, System.Data.DbType.String, LineNumber);

                // Mirrors the procedure condition term for term. The DLCODE value is erpDataLang
                // whenever that is non-empty and falls back to the session value only when it is
                // empty.
                if ((erpDataLang != "" && erpDataLang != eServiceConstants.DEFAULT_DATA_LANGUAGE) || (HttpContext.Current != null && Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE))
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, erpDataLang != "" ? erpDataLang : Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "SO: " + intServiceSegment + System.Environment.NewLine + "LineNumber: " + LineNumber;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            // Reached only on the success path, since the catch leaves through throw. No other
            // method in this class calls TraceUtils.
            TraceUtils.TraceMethodExit(strMethodName);

            return ds;
        }



        /// <summary>
        ///  This method will fetch Equipment Location Details.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceHeaderWithSegment"></param>
        /// <returns></returns>
        public DataSet GetEquipmentDetails(string strCompanyName, string strServiceHeaderWithSegment)
        {
            // Returns location data for a unit. The combined order/segment string is bound as the
            // unit-number parameter, together with the site's address-format flag from application
            // settings and, for the _ML procedure, DLCODE.
            string strMethodName = className + ".GetEquipmentDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeaderWithSegment;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }


                // Reloads all application settings on every call and stores them in the static
                // table shared by every instance. IsJapanAddressFormat is read from that table
                // immediately afterwards.
                htAppSetting = new ApplicationSettings().GetApplicationSettings();
                // Convert.ToString of a missing entry yields an empty string, and ToLower
                // normalises case, so a stored "True" is sent as "true". The procedure receives
                // whatever text results.
                String isJapanAddressFormat = Convert.ToString(htAppSetting["IsJapanAddressFormat"]).ToLower();

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_eScheduler_GetEquipmentLocation_ML : DBProperties.SP_eScheduler_GetEquipmentLocation;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);

                // Only this method sets a command timeout, in seconds, from the ConnectionTimeOut
                // app setting. A missing setting converts to 0, which ADO.NET treats as no limit.
                // A non-numeric value throws FormatException before the query runs, and the catch
                // logs and rethrows it.
                storedProcedure.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_UNITNUMBER, System.Data.DbType.String, (object)strServiceHeaderWithSegment);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_JAPANADDRFORMAT, DbType.String, isJapanAddressFormat);

                // Same language test as the procedure choice, so DLCODE comes after the
                // Japan-format parameter only for the _ML procedure.
                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                ds = database.ExecuteDataSet(storedProcedure);
                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeaderWithSegment;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }

            return ds;
        }

       /// <summary>
        /// This method fetches the skill settings of a company
        /// </summary>
        public DataSet GetSkillSetting(string strCompanyName)
        {
            // Company-wide skill settings. No language switch is made here, so the same procedure
            // and single company parameter are used whatever the session language. The session is
            // still read, for the user name used in logging.
            string strMethodName = className + ".GetSkillSetting";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "CompanyName: " + strCompanyName;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = DBProperties.SP_GET_SKILL_SETTING;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);

                // The whole DataSet is returned; any interpretation of the settings rows is left
                // to the caller.
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "CompanyName: " + strCompanyName;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;

            }
            return ds;
        }

        /// <summary>
        /// This method will fetch Service Center details with other details.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceCenterList"></param>
        /// <returns></returns>
        public DataSet GetAllBranchNamesForUser(string strCompanyName, string strServiceCenterList)
        {
            // The service-center list arrives as one string and is bound unchanged as a single
            // parameter. This method does not split or check it, and its format is whatever the
            // procedure expects.
            string strMethodName = className + ".GetAllBranchNamesForUser";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);
                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC List:" + strServiceCenterList;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                // Same base/_ML switch as the segment lookups, applied to the branch-name
                // procedure pair, with DLCODE added below under the same condition.
                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_ALL_BRANCH_NAMES_FOR_USER_ML : DBProperties.SP_GET_ALL_BRANCH_NAMES_FOR_USER;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenterlist, System.Data.DbType.String, strServiceCenterList);

                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC List:" + strServiceCenterList;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;

            }

            return ds;
        }

        /// <summary>
        /// This method will fetch Groupname as per code.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public DataSet GetMiscellaneousDetails(string strCompanyName, string strCode, string CultureCode, string usr = "")
        {
            // Miscellaneous lookup by code and culture. The caller's CultureCode is passed
            // directly, and the session's ERP data language is not consulted. When usr is
            // non-empty it replaces the session user, and since nothing else is read from the
            // session, the method can then run without an HTTP context.
            string strMethodName = className + ".GetMiscellaneousDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = usr != "" ? usr : Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);
                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "Code:" + strCode + System.Environment.NewLine + "CultureCode:" + CultureCode;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = DBProperties.SP_GET_MISCELLANEOUS_DETAILS;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                // The three parameters are company, code and culture code, all bound as strings in
                // that order. A wrong code yields whatever the procedure returns for it, with no
                // check here.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_CODE, System.Data.DbType.String, strCode);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_CULTURE_CODE, System.Data.DbType.String, CultureCode);

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "Code:" + strCode + System.Environment.NewLine + "CultureCode:" + CultureCode;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;

            }

            return ds;
        }

        /// <summary>
        /// This method will fetch the default service center.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strDefaultServiceCenter"></param>
        /// <returns></returns>
        public string GetDefaultServiceCenter(string strCompanyName, string strDefaultServiceCenter)
        {
            // Resolves one service center through an output parameter rather than a result set.
            // ExecuteNonQuery runs the procedure, and the PARAM_RESULT value is read back
            // afterwards.
            string strMethodName = className + ".GetDefaultServiceCenter";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "DefaultServiceCenter:" + strDefaultServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_DEFAULT_SERVICE_CENTER_ML : DBProperties.SP_GET_DEFAULT_SERVICE_CENTER;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                // The incoming service center is bound under the same list parameter name that
                // GetAllBranchNamesForUser uses for its service-center list.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenterlist, System.Data.DbType.String, strDefaultServiceCenter);
                // Declared as a string output parameter with a size of 50 characters; this is the
                // only value the method returns.
                database.AddOutParameter(storedProcedure, DBProperties.PARAM_RESULT, DbType.String, 50);

                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // Output parameter values are available only after the command has run, so the
                // GetParameterValue call must stay after this line.
                database.ExecuteNonQuery(storedProcedure);

                // Overwrites the input argument with the result, which is then returned. A DBNull
                // output converts to an empty string, not null. If the failure happens before this
                // line, the exception log shows the value the caller passed in.
                strDefaultServiceCenter = Convert.ToString(database.GetParameterValue(storedProcedure, DBProperties.PARAM_RESULT));

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "DefaultServiceCenter:" + strDefaultServiceCenter;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;

            }

            return strDefaultServiceCenter;
        }


        /// <summary>
        /// This method will fetch Service Planning Details.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="SO"></param>
        /// <param name="SOS"></param>
        /// <returns></returns>
        public DataSet GetServicePlanningDetails(string strCompanyName, string SO, string SOS)
        {
            // SO and SOS arrive as strings, and the segment is bound as DbType.String, unlike the
            // Int32 segment of the other order-segment lookups. No language switch is made, so the
            // one planning procedure is used for every session language.
            string strMethodName = className + ".GetServicePlanningDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + SO + System.Environment.NewLine + "SOS:" + SOS;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = DBProperties.SP_eScheduler_GetServicePlanningDetails;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, SO);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, System.Data.DbType.String, SOS);

                // The result goes back to the caller without any check on tables or rows.
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + SO + System.Environment.NewLine + "SOS:" + SOS;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }

            return ds;
        }


        /// <summary>
        /// This method will fetch Service Center Address.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceCenter"></param>
        /// <returns></returns>
        public DataSet GetServiceCenterAddress(string strCompanyName, string strServiceCenter)
        {
            // Address of a service center, using the base and _ML department-address procedures.
            // The DLCODE parameter is added only together with the _ML one.
            string strMethodName = className + ".GetServiceCenterAddress";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = new DataSet();

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);
                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC:" + strServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_DEPARTMENT_ADDRESS_ML : DBProperties.SP_GET_DEPARTMENT_ADDRESS;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                // The service center is bound under PARAM_SERVICECENTER, not the list parameter
                // used by GetDefaultServiceCenter and GetAllBranchNamesForUser.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICECENTER, System.Data.DbType.String, strServiceCenter);

                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username:" + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC:" + strServiceCenter;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// This method will fetch skills by service order segment
        /// </summary>
        public DataSet GetSkillsByServiceOrderSeg(string strCompanyName, string strServiceHeader, int intServiceSegment)
        {
            // Skills required by a segment, keyed by company, order and Int32 segment number. This
            // procedure is used regardless of session language, so no DLCODE is bound.
            string strMethodName = className + ".GetSkillsByServiceOrderSeg";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "ServiceHeader: " + strServiceHeader + System.Environment.NewLine + "ServiceSegment: " + intServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = DBProperties.SP_GET_SKILL_FOR_SERVICE_ORDERS;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, strServiceHeader);

                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, System.Data.DbType.Int32, (object)intServiceSegment);

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "ServiceHeader: " + strServiceHeader + System.Environment.NewLine + "ServiceSegment: " + intServiceSegment;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// This method will fetch skill details for  service orders
        /// </summary>
        public DataSet GetServiceOrderSkillDetails(string strCompanyName, string strServiceHeader, int intServiceSegment)
        {
            // Skill details for the same company, order and segment key as
            // GetSkillsByServiceOrderSeg, but through a language-aware pair of procedures. DLCODE
            // is therefore bound only when the _ML one is chosen.
            string strMethodName = className + ".GetServiceOrderSkillDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeader + System.Environment.NewLine + " SOS:" + intServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_SERVICE_ORDERS_SKILL_DETAILS_ML : DBProperties.SP_GET_SERVICE_ORDERS_SKILL_DETAILS;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, strServiceHeader);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, System.Data.DbType.Int32, (object)intServiceSegment);

                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeader + System.Environment.NewLine + " SOS:" + intServiceSegment;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// This method will fetch tasks details for  service orders
        /// </summary>
        public DataSet GetServiceOrderTaskDetails(string strCompanyName, string strServiceHeader, int intServiceSegment)
        {
            // Task details for an order segment, built like GetServiceOrderSkillDetails, with its
            // own base/_ML task procedure pair and the same DLCODE rule.
            string strMethodName = className + ".GetServiceOrderTaskDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeader + System.Environment.NewLine + " SOS:" + intServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_SERVICE_TASK_DETAILS_ML : DBProperties.SP_GET_SERVICE_TASK_DETAILS;

                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, System.Data.DbType.String, strCompanyName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, System.Data.DbType.String, strServiceHeader);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, System.Data.DbType.Int32, (object)intServiceSegment);

                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(storedProcedure, DBProperties.PARAM_DLCODE, System.Data.DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeader + System.Environment.NewLine + " SOS:" + intServiceSegment;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        #region
        /// <summary>
        /// This method returns the service text of a service order segment
        /// </summary>
        /// <param name="Company">company</param>
        /// <param name="ServiceorderNo">Service Order</param>
        /// <param name="segmentNo">Segment no</param>
        /// <param name="result">Language</param>
        /// <returns></returns>
        /// 
        public string GetMiscellaneousDetailsFromBDE(String Company, String ServiceorderNo, String segmentNo, String result, string SegmentDetails)
        {
            // Reads one kind of service text for a segment from the service-text web service and
            // returns it as one string. SegmentDetails is a numeric string naming the text kind,
            // and result is sent as the language. Lines come back as an array and are joined in
            // order. Any failure, including an information message from the service, reaches the
            // caller as a localized InvalidOperationException.
            String strException = "";
            string strMethodName = className + ".GetMiscellaneousDetailsFromBDE";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            // Starts as null, so when the service returns no non-empty line the method returns
            // null rather than an empty string.
            string strSegmentData = null;
            string strData = string.Empty;

            try
            {
                loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " SegmentDetails:" + SegmentDetails;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                //Creates proxy class.
                GetSetServiceTextService wsCustomer = new GetSetServiceTextService();


                //Get serservice URL
                wsCustomer.Url = ConfigurationManager.AppSettings["SegmentTextDetailsService_" + Company] ?? ConfigurationManager.AppSettings["SegmentTextDetailsService"];
                //Create object for rquest type.
                retrieveTextRequestType request = new retrieveTextRequestType();

                //Create submit request  object
                retrieveTextRequestTypeGetSetServiceText[] reqCreate = new retrieveTextRequestTypeGetSetServiceText[1];

                //Passign the required parameters to client.
                retrieveTextRequestTypeGetSetServiceText reqCreate1 = new retrieveTextRequestTypeGetSetServiceText();
                // The endpoint was chosen above with ??. For Company "100", the setting
                // SegmentTextDetailsService_100 is used when present, otherwise the shared
                // SegmentTextDetailsService. The request carries exactly one entry, which is why
                // only element 0 of the response is read below.
                reqCreate1.ordNo = ServiceorderNo;
                reqCreate1.segNo = segmentNo;
                reqCreate1.language = result.ToString();
                // Convert.ToInt64 parses the text-kind string. A non-numeric value throws
                // FormatException before the service is called, and the catch turns it into the
                // wrapped exception.
                reqCreate1.servText = Convert.ToInt64(SegmentDetails);
                // For XmlSerializer-generated proxies, a Specified flag set to true makes the
                // optional servText element appear in the request. Without it, the value would be
                // left out.
                reqCreate1.servTextSpecified = true;
                reqCreate[0] = reqCreate1;
                request.DataArea = reqCreate;
                //retrieve text from servicetext retrievetext
                retrieveTextResponseType response = wsCustomer.retrieveText(request);

                // Text lines are taken from the first response entry only, matching the single
                // entry sent.
                retrieveTextResponseTypeGetSetServiceText[] retValues = response.DataArea;
                //to get text value from BDE service
                if (retValues[0].textDataStr != null && retValues[0].textDataStr.Length > 0)
                {
                    // Null and empty lines are skipped. Each kept line loses trailing whitespace,
                    // because TrimEnd with an empty array trims white space, and is appended with
                    // no separator. Example: lines "Pump   " and "leaks" give "Pumpleaks".
                    for (int j = 0; j < retValues[0].textDataStr.Length; j++)
                    {
                        if (retValues[0].textDataStr[j].text != null && retValues[0].textDataStr[j].text != String.Empty)
                        {
                            strData = retValues[0].textDataStr[j].text;

                            strSegmentData += strData.TrimEnd(new char[] { });
                        }

                    }
                }


                // Only messages whose numeric type equals BDE_INFORMATION_KEY are collected, one
                // per line; other message types are ignored. If at least one is collected, the
                // joined text is discarded and an exception with Source "eXtend" is thrown. The
                // catch below logs it and replaces it like any other failure.
                if (response.InformationArea != null && response.InformationArea.Length > 0)
                {
                    foreach (InformationMessage information in response.InformationArea)
                    {
                        if (Convert.ToInt32(information.messageType) == eServiceConstants.BDE_INFORMATION_KEY)
                        {
                            strException += information.messageText + System.Environment.NewLine;
                        }
                    }

                    if (!strException.Equals(String.Empty))
                    {
                        throw new Exception(strException) { Source = "eXtend" };
                    }
                }

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " SegmentDetails:" + SegmentDetails;
                    }

                    String serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                // Replaces whatever was caught with an InvalidOperationException whose message is
                // the _OperationCannotbePerformed_ entry of the _Default global resource. The
                // original is not attached as an inner exception, so its details survive only in
                // the exception log, and only when EnableExceptionLog is on.
                throw new InvalidOperationException(HttpContext.GetGlobalResourceObject("_Default", "_OperationCannotbePerformed_") as string);
            }
            return strSegmentData;
        }

        /// <summary>
        /// This method saves the service text of a service order segment
        /// </summary>
        /// <param name="Company">Company</param>
        /// <param name="ServiceorderNo">Service oder</param>
        /// <param name="segmentNo">Segment no</param>
        /// <returns></returns>
        public string SaveMiscellaneousDetailsToBDE(String Company, String ServiceorderNo, String segmentNo, String result, string segmentdata, List<string> txtdata, string bdeSrc, string userName)
        {

            // Writes service text lines for one segment and returns the lines the service echoes
            // back, joined. Unlike the retrieve in GetMiscellaneousDetailsFromBDE, it sets an
            // activation header with the company number, and it also sends the source application
            // and the technician name. Failures surface as the same localized
            // InvalidOperationException.
            String strException = "";
            string strMethodName = className + ".SaveMiscellaneousDetailstoBDE";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            string strData = null;

            try
            {
                loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " Segment data:" + segmentdata + System.Environment.NewLine + " Txt data:" + txtdata + System.Environment.NewLine + " BDE Src:" + bdeSrc + System.Environment.NewLine + "User Name:" + userName;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                // Company must be numeric here. Convert.ToInt32 throws FormatException for other
                // text before the proxy is even created, and the catch turns that into the generic
                // exception.
                ActivationType activation = new ActivationType();
                activation.company = Convert.ToInt32(Company);
                activation.companySpecified = true;

                //Creates proxy class
                GetSetServiceTextService wsCustomer = new GetSetServiceTextService();
                // The activation header is attached before the URL is set and before any call, so
                // it travels with insertText.
                wsCustomer.Activation = activation;
                //Get service text web service URL from config file.
                if (ConfigurationManager.AppSettings["SegmentTextDetailsService_" + Company] != null)
                {
                    wsCustomer.Url = ConfigurationManager.AppSettings["SegmentTextDetailsService_" + Company].ToString();
                }
                else
                {
                    wsCustomer.Url = ConfigurationManager.AppSettings["SegmentTextDetailsService"].ToString();
                }
                //Create object for rquest type.
                insertTextRequestType request = new insertTextRequestType();

                //Create submit request  object
                insertTextRequestTypeGetSetServiceText[] reqCreate = new insertTextRequestTypeGetSetServiceText[1];

                //Passign the required parameters to client.
                insertTextRequestTypeGetSetServiceText reqCreate1 = new insertTextRequestTypeGetSetServiceText();
                // Order, segment, language and text kind are set exactly as in the retrieve
                // request. The text kind is parsed from segmentdata, so a non-numeric value fails
                // the same way.
                reqCreate1.ordNo = ServiceorderNo;
                reqCreate1.segNo = segmentNo;
                reqCreate1.language = result.ToString();
                reqCreate1.servText = Convert.ToInt64(segmentdata);
                reqCreate1.servTextSpecified = true;
                // The source application and technician fields exist only on the insert request.
                // They are sent as given, with no check on either value.
                reqCreate1.sourceAppl = bdeSrc;
                reqCreate1.technician = userName;

                // Builds one request text entry per element of txtdata, in the same order. An
                // empty list sends an empty array.
                insertTextRequestTypeGetSetServiceTextTextDataStr[] txtObj = new insertTextRequestTypeGetSetServiceTextTextDataStr[(txtdata.Count)];
                for (int i = 0; i < txtdata.Count; i++)
                {
                    txtObj[i] = new insertTextRequestTypeGetSetServiceTextTextDataStr();
                    if (txtdata != null)
                        txtObj[i].text = txtdata[i].ToString();
                    else
                        txtObj[i].text = "";
                }
                reqCreate1.textDataStr = txtObj;
                reqCreate[0] = reqCreate1;
                // As in the retrieve, the request holds a single entry, so the response is read
                // from element 0 only.
                request.DataArea = reqCreate;
                //Send request
                // insert text from servicetext
                insertTextResponseType response = wsCustomer.insertText(request);
                insertTextResponseTypeGetSetServiceText[] retValues = response.DataArea;
                // Unlike the retrieve methods, this checks DataArea for null and for emptiness
                // before indexing. Echoed lines are appended without trimming or skipping empty
                // ones, and the result stays null when nothing is echoed.
                if (retValues != null && retValues.Length > 0)
                {
                    if (retValues[0].textDataStr != null && retValues[0].textDataStr.Length > 0)
                    {
                        // The echoed lines together are the saved text.
                        for (int j = 0; j < retValues[0].textDataStr.Length; j++)
                        {
                            strData += retValues[0].textDataStr[j].text;
                        }
                    }
                }

                // Same information-message rule as the retrieve. A collected message discards the
                // echoed text and ends in the generic InvalidOperationException from the catch.
                if (response.InformationArea != null && response.InformationArea.Length > 0)
                {
                    foreach (InformationMessage information in response.InformationArea)
                    {
                        if (Convert.ToInt32(information.messageType) == eServiceConstants.BDE_INFORMATION_KEY)
                        {
                            strException += information.messageText + System.Environment.NewLine;
                        }
                    }

                    if (!strException.Equals(String.Empty))
                    {
                        throw new Exception(strException) { Source = "eXtend" };
                    }
                }

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " Segment data:" + segmentdata + System.Environment.NewLine + " Txt data:" + txtdata + System.Environment.NewLine + " BDE Src:" + bdeSrc + System.Environment.NewLine + "User Name:" + userName;
                    }

                    String serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                // Same replacement as in the retrieve: callers always see the localized message,
                // whatever actually failed.
                throw new InvalidOperationException(HttpContext.GetGlobalResourceObject("_Default", "_OperationCannotbePerformed_") as string);
            }

            return strData;
        }
        #endregion

        /// <summary>
        /// Fills the instance field SegmentData instead of returning a string. The integer
        /// SegmentDetails picks both the text kind requested and the property that receives the
        /// lines. Unlike the other two service-text methods, failures are rethrown unchanged with
        /// throw. The activation header and endpoint choice follow the save method.
        /// </summary>
        public ServiceTextEntity GetAllMiscellaneousDetailsFromBDE(String Company, String ServiceorderNo, String segmentNo, String Language, int SegmentDetails)
        {
            String strException = "";
            string strMethodName = className + ".GetAllMiscellaneousDetailsFromBDE";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;

            try
            {
                loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Language:" + Language;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                ActivationType activation = new ActivationType();
                // As in the save, a non-numeric Company throws FormatException here, before any
                // request is built; it is logged and rethrown as is.
                activation.company = Convert.ToInt32(Company);
                activation.companySpecified = true;

                //Creates proxy class
                GetSetServiceTextService wsCustomer = new GetSetServiceTextService();
                wsCustomer.Activation = activation;
                //Get service text web service URL from config file.
                if (ConfigurationManager.AppSettings["SegmentTextDetailsService_" + Company] != null)
                {
                    wsCustomer.Url = ConfigurationManager.AppSettings["SegmentTextDetailsService_" + Company].ToString();
                }
                else
                {
                    wsCustomer.Url = ConfigurationManager.AppSettings["SegmentTextDetailsService"].ToString();
                }
                //Create object for rquest type.
                retrieveTextRequestType request = new retrieveTextRequestType();

                //Create submit request  object
                retrieveTextRequestTypeGetSetServiceText[] reqCreate = new retrieveTextRequestTypeGetSetServiceText[1];

                //Passign the required parameters to client.
                retrieveTextRequestTypeGetSetServiceText reqCreate1 = new retrieveTextRequestTypeGetSetServiceText();
                reqCreate1.ordNo = ServiceorderNo;
                reqCreate1.segNo = segmentNo;
                reqCreate1.language = Language.ToString();
                // Here Convert.ToInt64 only widens an int, so it cannot fail, unlike the string
                // parse in GetMiscellaneousDetailsFromBDE.
                reqCreate1.servText = Convert.ToInt64(SegmentDetails);
                reqCreate1.servTextSpecified = true;
                reqCreate[0] = reqCreate1;
                request.DataArea = reqCreate;
                //retrieve text from servicetext retrievetext
                retrieveTextResponseType response = wsCustomer.retrieveText(request);

                retrieveTextResponseTypeGetSetServiceText[] retValues = response.DataArea;
                //to get text value from BDE service
                if (retValues[0].textDataStr != null && retValues[0].textDataStr.Length > 0)
                {
                    for (int j = 0; j < retValues[0].textDataStr.Length; j++)
                    {
                        if (retValues[0].textDataStr[j].text != null && retValues[0].textDataStr[j].text != String.Empty)
                        {
                            // Each non-empty line is appended untrimmed to the property that
                            // matches SegmentDetails. Example: SERVICETEXT_CAUSE with lines "A"
                            // and "B" adds "AB" to CauseText. A value matching none of the five
                            // constants drops every line and leaves the entity as it was.
                            switch (SegmentDetails)
                            {
                                case eServiceConstants.SERVICETEXT_CAUSE:
                                    SegmentData.CauseText += retValues[0].textDataStr[j].text;
                                    break;

                                case eServiceConstants.SERVICETEXT_COMPLAINT:
                                    SegmentData.ComplaintText += retValues[0].textDataStr[j].text;
                                    break;

                                case eServiceConstants.SERVICETEXT_CORRECTION:
                                    SegmentData.CorrectionText += retValues[0].textDataStr[j].text;
                                    break;

                                case eServiceConstants.SERVICETEXT_COVERAGE:
                                    SegmentData.CoverageText += retValues[0].textDataStr[j].text;
                                    break;

                                case eServiceConstants.SERVICETEXT_GENERAL_REMARK:
                                    SegmentData.GeneralText += retValues[0].textDataStr[j].text;
                                    break;
                            }
                        }

                    }
                }

                // Same information-message rule as the other service-text methods, but the
                // exception thrown here reaches the caller unchanged because the catch uses a bare
                // throw.
                if (response.InformationArea != null && response.InformationArea.Length > 0)
                {
                    foreach (InformationMessage information in response.InformationArea)
                    {
                        if (Convert.ToInt32(information.messageType) == eServiceConstants.BDE_INFORMATION_KEY)
                        {
                            strException += information.messageText + System.Environment.NewLine;
                        }
                    }

                    if (!strException.Equals(String.Empty))
                    {
                        throw new Exception(strException) { Source = "eXtend" };
                    }
                }

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Language:" + Language;
                    }

                    String serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return SegmentData;
        }

        /// <summary>
        /// Notification list from the CONNECTION_STRING database. No trace entries are written,
        /// only an exception entry on failure. The session user is read before the try so the catch
        /// can log it. It is logged next to strUserName, which is what gets bound as the
        /// employee-name parameter.
        /// </summary>
        public DataSet GetNotificationDetailsForUser(string strUserName, string company, string serviceCenter, int Count, string isRead, string SearchText)
        {
            string strLogDetails = string.Empty;
            string strMethodName = className + ".GetNotificationDetailsForUser";
            string loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
            DataSet ds = null; 

            try
            {
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                //Get the stored procedure
                string sp = DBProperties.SP_GET_ALLNOTIFICATION_FOR_USER;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters for procedure
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPLOYEE_NAME, System.Data.DbType.String, strUserName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, System.Data.DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenter, System.Data.DbType.String, serviceCenter);
                // Count is bound as an Int32 record count and isRead as text, both passed through
                // as given.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_RecordCount, DbType.Int32, Count);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_IsRead, DbType.String, isRead);
                // ArchiveDays is read from app settings on every call. A missing setting converts
                // to 0. A non-numeric value throws FormatException, which the catch logs and
                // rethrows.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ArchiveDays, DbType.Int32, Convert.ToInt32(Convert.ToString(ConfigurationManager.AppSettings["ArchiveDays"])));
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SEARCHTEXT, DbType.String, SearchText);
                //Executes and fetches the dataset
                ds = database.ExecuteDataSet(storedProcedure);
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - LoggedInUser:" + loggedInUser + System.Environment.NewLine + "Username:" + strUserName + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter + System.Environment.NewLine + "Count:" + Count + System.Environment.NewLine + "IsRead:" + isRead + System.Environment.NewLine + "SearchText:" + SearchText;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// Count query that shares the employee, company and service-center parameters of
        /// GetNotificationDetailsForUser. It has none of the count, read-state, archive or search
        /// inputs, and it likewise logs only on failure.
        /// </summary>
        public DataSet GetNotificationCountForUser(string strUserName, string company, string serviceCenter)
        {
            string strLogDetails = string.Empty;
            string strMethodName = className + ".GetNotificationCountForUser";
            string loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
            DataSet ds = null;

            try
            {
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                //Get the stored procedure
                string sp = DBProperties.SP_GET_ALLNOTIFICATION_COUNT_FOR_USER;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters for procedure
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPLOYEE_NAME, System.Data.DbType.String, strUserName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, System.Data.DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenter, System.Data.DbType.String, serviceCenter);
                //Executes and fetches the dataset
                ds = database.ExecuteDataSet(storedProcedure);
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - LoggedInUser:" + loggedInUser + System.Environment.NewLine + "Username:" + strUserName + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// Updates notifications for one notification ID and user through ExecuteNonQuery. The
        /// affected-row count is not read and nothing is returned. The session is never read, so
        /// the method can run without an HTTP context.
        /// </summary>
        public void UpdateNotificationDetailsForUser(string notificationID, string strUserName, string company, string serviceCenter)
        {
            string strLogDetails = string.Empty;
            string strMethodName = className + ".UpdateNotificationDetailsForUser";
            string loggedInUser = string.Empty;

            try
            {
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                //Get the stored procedure
                string sp = DBProperties.SP_UPDATE_ALLNOTIFICATION_FOR_USER;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters for procedure
                database.AddInParameter(storedProcedure, DBProperties.PARAM_NOTIFICATIONID, System.Data.DbType.String, notificationID);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPLOYEE_NAME, System.Data.DbType.String, strUserName);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, System.Data.DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenter, System.Data.DbType.String, serviceCenter);
                //Executes the procedure
                database.ExecuteNonQuery(storedProcedure);
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - LoggedInUser:" + loggedInUser + System.Environment.NewLine + "NotificationID:" + notificationID + System.Environment.NewLine + "Username:" + strUserName + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
        }

        /// <summary>
        /// This method to search notification by serviceorder,employeename,status
        /// </summary>
        /// <param name="searchText">serviceorder</param>
        /// <param name="Employeename">employee name</param>
        /// <param name="isRead">status</param>
        /// <param name="company">company</param>
        /// <param name="serviceCenter">service center</param>
        /// <returns></returns>
        public DataSet SearchNotificationForUser(string searchText, string Employeename, string isRead, string company, string serviceCenter)
        {
            // Search over notifications by text, employee, read state, company and service center,
            // using the same ArchiveDays setting as the list query. Unlike the other notification
            // methods, this one writes start and end trace entries.
            string strMethodName = className + ".SearchNotification";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Searchtext:" + searchText + System.Environment.NewLine + "Employeename:" + Employeename + System.Environment.NewLine + "IsRead:" + isRead + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }


                //Get the database connection
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);

                //Get the stored procedure
                string sp = DBProperties.SP_SEARCHNOTIFICATION_FOR_USER;
                // Opened on CONNECTION_STRING like the other notification methods, not the BAAN
                // database the segment lookups use.
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);

                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SEARCHTEXT, DbType.String, searchText);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPLOYEE_NAME, DbType.String, Employeename);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_IsRead, DbType.String, isRead);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenter, DbType.String, serviceCenter);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ArchiveDays, DbType.Int32, Convert.ToInt32(Convert.ToString(ConfigurationManager.AppSettings["ArchiveDays"])));

                //Execute the Procedure
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Searchtext:" + searchText + System.Environment.NewLine + "Employeename:" + Employeename + System.Environment.NewLine + "IsRead:" + isRead + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// This method to get all allocation details
        /// </summary>
        /// <param name="company">company</param>
        /// <param name="callFrom">caller</param>
        /// <returns></returns>
        /// 
        public DataSet GetAllocationDetails(string company, string callFrom = "")
        {
            // Allocation data for a company from the BAAN database, callable both from web pages
            // and from a job. callFrom must be exactly "JOB", which is case-sensitive, for the job
            // path. Any other value, including the default "", takes the web path and needs a
            // session.
            string strMethodName = className + ".GetAllocationDetails";
            string strLogDetails = string.Empty;
            string loggedInUser = "";
            string strCallForm = "";
            string sSource = "";
            DataSet ds = null;

            try
            {
                // Job path: no session is touched, tracing is checked for the fixed user "others"
                // with CALL_FROM_JOB, and entries use source "JOB". sSource carries this choice
                // into every log call below, including the exception entry.
                if (callFrom == "JOB")
                {
                    loggedInUser = "others";
                    strCallForm = LoggingConstants.CALL_FROM_JOB;
                    sSource = "JOB";
                }
                else
                {
                    loggedInUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    strCallForm = LoggingConstants.CALL_FROM_TR;
                    sSource = source;
                }

                // The per-user trace check receives whichever caller type was chosen above, so job
                // and web tracing can be switched on separately.
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, strCallForm);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, sSource, strLogDetails, "", "", "", "");
                }

                // this method fetches information about all employees and despatch related  
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                //Get the stored procedure
                string sp = DBProperties.SP_GET_ALLOCATION_DETAILS;
                // The company is bound under PARAM_Company, not the PARAM_COMPANYNAME used by the
                // segment lookups.
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, DbType.String, company);

                //Execute the Procedure
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, sSource, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + company;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, sSource, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// Checks for an existing notification matching company, order, segment, employee and
        /// estimated start/end, and returns the result set for the caller to inspect; the method
        /// makes no decision itself. It runs on the job path only: fixed user "others",
        /// CALL_FROM_JOB, source "JOB", and no session access.
        /// </summary>
        public DataSet isNotificationExist(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd)
        {
            string strMethodName = className + ".isNotificationExist";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;
            // Created only for WriteLogFile, which this method calls unconditionally: once at the
            // start and once with the exception message on failure, independent of the LogUtility
            // switches.
            ServiceOrderSegmentManager srvsegobj = new ServiceOrderSegmentManager();

            try
            {
                loggedInUser = "others";
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_JOB);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, "JOB", strLogDetails, "", "", "", "");
                }

                srvsegobj.WriteLogFile("ServiceOrderSegmentDal : Start -");

                // this method to check whether same allocation is already exist in job table or not       
                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);


                //Get the stored procedure
                string sp = DBProperties.SP_IS_NOTIFICATION_EXIST;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, DbType.String, SO);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, DbType.String, SOS);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPNO, DbType.String, Emp);
                // EstStart and EstEnd are parsed with Convert.ToDateTime, which uses the current
                // culture. Text that does not parse throws FormatException, which is caught below
                // and rethrown after both log writes. A null string converts to DateTime.MinValue.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EST_START, DbType.DateTime, Convert.ToDateTime(EstStart));
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EST_END, DbType.DateTime, Convert.ToDateTime(EstEnd));

                //Execute the Procedure
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, "JOB", "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                srvsegobj.WriteLogFile("Error: ServiceOrderSegmentDal : " + exception.Message);
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    }
                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// This method to calculate the delay
        /// </summary>
        /// <param name="company">company</param>
        /// <param name="SO">serviceoder</param>
        /// <param name="SOS">segment no</param>
        /// <param name="Emp">emp no</param>
        /// <param name="EstStart">start time</param>
        /// <param name="EstEnd">end time</param>
        /// <returns></returns>

        public DataSet CalculateDelay(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd)
        {
            // Delay calculation in the database named by ESERVICETECH_CONNECTION_STRING; no other
            // method here opens it. The inputs match isNotificationExist, but the dates bind to
            // the start/end date-time parameters rather than the estimated ones. The DataSet is
            // returned as the procedure produced it.
            string strMethodName = className + ".CalculateDelay";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = "others";
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_JOB);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, "JOB", strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.ESERVICETECH_CONNECTION_STRING);

                string sp = DBProperties.SP_CALCULATEDELAY;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, DbType.String, SO);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, DbType.String, SOS);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPNO, DbType.String, Emp);
                // The same culture-dependent Convert.ToDateTime parsing applies. An unparsable
                // value stops the call before the procedure runs and is logged with source "JOB".
                database.AddInParameter(storedProcedure, DBProperties.PARAM_STARTDATETIME, DbType.DateTime, Convert.ToDateTime(EstStart));
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ENDDATETIME, DbType.DateTime, Convert.ToDateTime(EstEnd));

                //Executes and fetches the dataset
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, "JOB", "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    }
                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;

        }

        /// <summary>
        /// Takes the same six inputs as CalculateDelay, sends them to SP_GET_TOTAL_WORK_HOURS in
        /// the BAAN database, and logs on the job path.
        /// </summary>
        public DataSet Get_Max_Work_Hours(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd)
        {
            string strMethodName = className + ".Get_Max_Work_Hours";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            DataSet ds = null;

            try
            {
                loggedInUser = "others";
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_JOB);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, "JOB", strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                string sp = DBProperties.SP_GET_TOTAL_WORK_HOURS;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, DbType.String, SO);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, DbType.String, SOS);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMPNO, DbType.String, Emp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_STARTDATETIME, DbType.DateTime, Convert.ToDateTime(EstStart));
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ENDDATETIME, DbType.DateTime, Convert.ToDateTime(EstEnd));

                //Executes and fetches the dataset
                ds = database.ExecuteDataSet(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, "JOB", "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    }
                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// Inserts one notification in the CONNECTION_STRING database for the job. Several
        /// parameters are fixed here: empty service center and foreman, other-line number "0", and
        /// IsRead "0", so every saved notification starts with that read flag. Nothing is returned;
        /// failures are logged with source "JOB" and rethrown.
        /// </summary>
        public void SaveNotifications(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd, string MessageCode)
        {
            string strMethodName = className + ".SaveNotifications";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;

            try
            {
                loggedInUser = "others";
                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_JOB);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "MessageCode: " + MessageCode;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, "JOB", strLogDetails, "", "", "", "");
                }

                //This method will save notification details in job table

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);

                //Get the stored procedure
                string sp = DBProperties.SP_SAVE_NOTIFICATIONS;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);
                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_Company, DbType.String, company);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_ServiceCenter, DbType.String, "");
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICEORDER, DbType.String, SO);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_SERVICESEGMENT, DbType.String, SOS);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EST_START, DbType.DateTime, EstStart);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EST_END, DbType.DateTime, EstEnd);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_OtherLineNo, DbType.String, "0");
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EmployeeNo, DbType.String, Emp);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_EMP_FOREMAN, DbType.String, "");
                // MessageCode is passed through unchanged.
                database.AddInParameter(storedProcedure, DBProperties.PARAM_MessageCode, DbType.String, MessageCode);
                database.AddInParameter(storedProcedure, DBProperties.PARAM_IsRead, DbType.String, "0");

                //Executes the procedure
                database.ExecuteNonQuery(storedProcedure);

                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, "JOB", "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "MessageCode: " + MessageCode;
                    }
                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }
                throw;
            }
        }

        /// <summary>
        /// Reads the labor-rate time unit for a company as a single value with ExecuteScalar, which
        /// returns the first column of the first row. The user override works as in the first
        /// GetServiceOrderSegmentDetails overload, so a caller that passes user needs no session.
        /// </summary>
        public string GetLaborRateTimeUnit(string company, string user="")
        {
            string strMethodName = className + ".GetLaborRateTimeUnit";
            string strLogDetails = string.Empty;
            string loggedInUser = string.Empty;
            string TotalWorkHoursUnit = string.Empty;
            try
            {
                if (user != "")
                {
                    loggedInUser = user;
                }
                else
                {
                    loggedInUser = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                }

                bool bIsTraceEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(loggedInUser, LoggingConstants.CALL_FROM_TR);

                if (bIsTraceEnabled)
                {
                    strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, strLogDetails, "", "", "", "");
                }

                Database database = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);

                //Get the stored procedure
                string sp = DBProperties.SP_GET_LABOR_RATE_TIME_UNIT;
                DbCommand storedProcedure = database.GetStoredProcCommand(sp);

                //Add parameters
                database.AddInParameter(storedProcedure, DBProperties.PARAM_COMPANYNAME, DbType.String, company);

                // A DBNull cell becomes an empty string through ToString. The text is returned
                // without any check against known units.
                TotalWorkHoursUnit = database.ExecuteScalar(storedProcedure).ToString();


                if (bIsTraceEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strLogDetails == string.Empty)
                    {
                        strLogDetails = "Parameters - Username: " + loggedInUser + System.Environment.NewLine + "Company: " + company;
                    }

                    string serializedSt = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(loggedInUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strLogDetails, "", Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), serializedSt);
                }


                throw;
            }

            return TotalWorkHoursUnit;
        }
    }
}
