/*
 * Reads scheduling, allocation and report data for service orders, segments, technicians and
 * employees by running stored procedures and returning their DataSets without changing them. Most
 * methods follow the same path: take the user from the ASP.NET session and write a start trace if
 * tracing is on for that user. They then open the database named by a configuration key and pick a
 * procedure name, usually the _ML one when the session's ERP data language differs from the
 * default. Next they add named parameters, execute, and write an end trace. On any exception a
 * method builds the parameter text if it does not have it yet, logs it when exception logging is
 * enabled, and rethrows. The methods share no data between calls beyond the two label strings and
 * the request session.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web.Security;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Collections.Generic;
using eInfra.Logging;
using eInfra.DiagnosticsSetup;
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
using MELNELIN.eService.Common;
using System.Runtime.Serialization.Json;
using System.Web;
using Newtonsoft.Json;
using MELNELIN.IDMManager;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Each call creates its own Database and DbCommand and keeps nothing once it returns, so one
    /// instance can serve any number of calls. The only instance data are the two label strings
    /// written into every log entry.
    /// </summary>
    public class ResourceAllocCalendarDAL
    {

        /// <summary>
        /// Prefix for the method name in log entries. Each method appends a dot and its own name,
        /// so className + ".GetAgingData" gives "ResourceAllocCalendarDAL.GetAgingData".
        /// </summary>
        private readonly string className = "ResourceAllocCalendarDAL";
        /// <summary>
        /// Passed as the source argument of every LogUtility.AddLogDetails call here, so every
        /// start, end and exception entry from these methods carries the value "DAL".
        /// </summary>
        private readonly string source = "DAL";

        static Hashtable htAppSetting = new Hashtable();

        public ResourceAllocCalendarDAL()
        {
        }

        /// <summary>
        /// Returns one page of service orders for a company and service center, filtered and sorted
        /// by the caller's strings. The stored procedure does the paging: pageIndex and pageSize go
        /// through as Int32 parameters and the DataSet comes back as the procedure filled it. The
        /// warranty, open, blocked, Japan-address and actual-hours flags are forwarded as text
        /// without parsing. Only isAutoWorkProgress is turned into a number here.
        /// </summary>
        public DataSet GetAllServiceOrdersWithPaging(string strCompanyName, string strServiceCenter, string strServiceCenterList,
            int pageIndex, int pageSize, string searchCriteria, string sorting, string isAutoWorkProgress, string WarrantyExpDays,
            string allowExpWarr, string showOpenOrders, string japanAddrFlag, string showBlckOrders, string showActHrsExceedEstHrs)
        {
            // Set before the try so the catch block can name the method in the exception entry,
            // even when the failure happens on the very first session read.
            string strMethodName = className + ".GetAllServiceOrdersWithPaging";
            // Stays empty unless trace logging is on for this user. The catch block tests for
            // empty to decide whether it still has to build the parameter text before logging a
            // failure.
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            // Remains null if execution throws. The catch block always rethrows, so a null DataSet
            // is never returned through the error path.
            DataSet dsResult = null;
            try
            {
                // Convert.ToString turns a missing session entry into an empty string, not null,
                // so the tracing test and log calls below always receive a string.
                // HttpContext.Current must be set here: outside a request this line throws, and
                // the catch block logs the failure with an empty user.
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                // Tracing needs both the global EnableLog switch and the per-user check. The
                // result is kept in a local so the end entry below is written exactly when the
                // start entry was, never one without the other on a successful call.
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    // The parameter text is built only when it will be written, so untraced calls
                    // skip the string work. It is kept in StrTrace, where the catch block can
                    // reuse it instead of building it again.
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        " ServiceCenter:" + strServiceCenter + Environment.NewLine +
                        " ServiceCenterList:" + strServiceCenterList + Environment.NewLine +
                        " PageIndex:" + pageIndex + Environment.NewLine +
                        " PageSize" + pageSize + Environment.NewLine +
                        " SearchCriteria:" + searchCriteria + Environment.NewLine +
                        " Sorting:" + sorting + Environment.NewLine +
                        " AutoWorkProgress" + isAutoWorkProgress + Environment.NewLine +
                        " WarrantyExpDays:" + WarrantyExpDays + Environment.NewLine +
                        " AllowExpWarr:" + allowExpWarr + Environment.NewLine +
                        " showOpenOrders:" + showOpenOrders + Environment.NewLine +
                        " IsJapanAddrFormat:" + japanAddrFlag + Environment.NewLine +
                        " showBlckOrders:" + showBlckOrders;

                    // Start entry. The last three empty arguments sit where the exception entry in
                    // the catch block passes the message, the stack trace and the serialized
                    // exception.
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                // The connection is resolved by key through Enterprise Library's DatabaseFactory,
                // so configuration decides which server and provider answer. An unknown key fails
                // here and goes through the catch block.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                // Any session language other than DEFAULT_DATA_LANGUAGE selects the _ML procedure,
                // and a missing session entry is compared as an empty string. The same test runs
                // again before PARAM_DLCODE is added, so the language code goes with the _ML
                // procedure and is left off the default one.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_ALL_SERVICE_ORDERS_PAGING_ML : DBProperties.SP_GET_ALL_SERVICE_ORDERS_PAGING);

                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                // The timeout comes from the ConnectionTimeOut app setting. Convert.ToInt32 turns
                // a missing key (null) into 0. A non-numeric value throws FormatException, which
                // is logged and rethrown like any other failure. Methods that skip this line keep
                // the provider's default command timeout.
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                // An empty service center is sent as DBNull, so the procedure gets SQL NULL
                // instead of an empty string. A null strServiceCenter throws
                // NullReferenceException at Equals before any parameter is added.
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }
                // The service center list goes through as one string and is not split or checked
                // here, so an empty list reaches the procedure as an empty string, not DBNull.
                db.AddInParameter(dbCommand, DBProperties.PARAM_ServiceCenterlist, DbType.String, strServiceCenterList);
                // Page values are not range-checked. Zero or negative numbers reach the procedure
                // exactly as given, and whatever page it returns is passed back unchanged.
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_INDEX, DbType.Int32, pageIndex);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_SIZE, DbType.Int32, pageSize);
                // searchCriteria and sorting are bound as parameter values, not pasted into
                // command text here. Any further handling of them happens inside the procedure.
                db.AddInParameter(dbCommand, DBProperties.PARAM_SEARCH_CRITERIA, DbType.String, searchCriteria);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SORTING, DbType.String, sorting);

                // An empty string becomes 0. Other text goes through Convert.ToInt32: "1" gives 1,
                // null gives 0, and a non-numeric value such as "yes" throws FormatException
                // before the procedure runs.
                if (isAutoWorkProgress == "")
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_IS_AUTO_PROGRESS, DbType.Int32, 0);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_IS_AUTO_PROGRESS, DbType.Int32, Convert.ToInt32(isAutoWorkProgress));
                }
                // These values are sent as strings exactly as received. Empty text is not turned
                // into DBNull or given a default, so the procedure sees '' for any flag the caller
                // left blank.
                db.AddInParameter(dbCommand, DBProperties.PARAM_WARRANTY_EXP_DAYS, DbType.String, WarrantyExpDays);
                db.AddInParameter(dbCommand, DBProperties.PARAM_ALLOWEXPWARRANTY, DbType.String, allowExpWarr);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SHOWOPENORDERS, DbType.String, showOpenOrders);
                db.AddInParameter(dbCommand, DBProperties.PARAM_JAPANADDRFORMAT, DbType.String, japanAddrFlag);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SHOWBLOCKORDERS, DbType.String, showBlckOrders);
                db.AddInParameter(dbCommand, DBProperties.PARAM_ShowActHrsExceedEstHrs, DbType.String, showActHrsExceedEstHrs);
                // Reads the same session key a second time. Within one request it gives the same
                // answer as the procedure choice, so PARAM_DLCODE, carrying the session's language
                // value itself, is added exactly when the _ML name was picked.
                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // Enterprise Library's ExecuteDataSet opens the connection, fills one DataTable
                // per result set the procedure returns, and closes it again, so nothing here needs
                // disposing afterwards.
                dsResult = db.ExecuteDataSet(dbCommand);

                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                // Exception logging has its own switch, separate from tracing. When it is off, the
                // catch block only rethrows, and the failure is left for the caller to report.
                if (LogUtility.EnableExceptionLog)
                {
                    // An empty trace means the start entry was not written, either because tracing
                    // was off or because the failure came first. The parameter text is built here
                    // so the exception entry still records every input.
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        " ServiceCenter:" + strServiceCenter + Environment.NewLine +
                        " ServiceCenterList:" + strServiceCenterList + Environment.NewLine +
                        " PageIndex:" + pageIndex + Environment.NewLine +
                        " PageSize" + pageSize + Environment.NewLine +
                        " SearchCriteria:" + searchCriteria + Environment.NewLine +
                        " Sorting:" + sorting + Environment.NewLine +
                        " AutoWorkProgress" + isAutoWorkProgress + Environment.NewLine +
                        " WarrantyExpDays:" + WarrantyExpDays + Environment.NewLine +
                        " AllowExpWarr:" + allowExpWarr + Environment.NewLine +
                        " showOpenOrders:" + showOpenOrders + Environment.NewLine +
                        " IsJapanAddrFormat:" + japanAddrFlag + Environment.NewLine +
                        " showBlckOrders:" + showBlckOrders;
                    }
                    // The exception is also serialized, so the entry holds a printable full form
                    // beside the message and stack trace passed as plain strings.
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                // A bare throw rethrows the same exception with its original stack trace. Callers
                // see the database, configuration or conversion error itself, not a wrapper.
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns a paged exception report of service execution from one start date, narrowed by
        /// filter type, an advanced filter, foreman, skill, service center list and technician. It
        /// uses the same session, trace, language and service-center rules as
        /// GetAllServiceOrdersWithPaging, but sets no command timeout, so the provider's default
        /// applies.
        /// </summary>
        public DataSet GetServiceExecutionDetailsExceptionReport(string strCompanyName, string strServiceCenter, string strFromDate,
            string typeOfFilter, string filterOn, string advanceFilter, string foremanName, string skillCode, string strServiceCenterList,
            string technicianName, int pageIndex, int pageSize)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsExceptionReport";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        " ServiceCenter:" + strServiceCenter + Environment.NewLine +
                        "FromDate:" + strFromDate + Environment.NewLine +
                        " TypeOfFilter:" + typeOfFilter + Environment.NewLine +
                        "FilterOn" + filterOn + Environment.NewLine +
                        "AdvanceFilter:" + advanceFilter + Environment.NewLine +
                        "ForemanName:" + foremanName + Environment.NewLine +
                        "SkillCode" + skillCode + Environment.NewLine +
                        "ServiceCenterList:" + strServiceCenterList + Environment.NewLine +
                        "TechnicianName:" + technicianName + Environment.NewLine +
                        "PageIndex:" + pageIndex + Environment.NewLine +
                        "PageSize:" + pageSize;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // Same language test as elsewhere. A non-default session language picks
                // SP_GET_SERVICE_EXECUTION_DETAILS_EXCEPTION_ML, and PARAM_DLCODE is added further
                // down under the identical condition.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                    ? DBProperties.SP_GET_SERVICE_EXECUTION_DETAILS_EXCEPTION_ML : DBProperties.SP_GET_SERVICE_EXECUTION_DETAILS_EXCEPTION);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }
                // Dates travel as strings. Nothing here parses them or converts them between
                // cultures, so the caller's date text must already be in a form the procedure
                // accepts.
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TYPE_OF_FILTER, DbType.String, typeOfFilter);
                // filterOn is bound to the PARAM_DATE parameter. typeOfFilter and advanceFilter go
                // to their own parameters unchanged, even when empty.
                db.AddInParameter(dbCommand, DBProperties.PARAM_DATE, DbType.String, filterOn);
                db.AddInParameter(dbCommand, DBProperties.PARAM_ADVANCE_FILTER, DbType.String, advanceFilter);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, foremanName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SKILL_CODE, DbType.String, skillCode);
                db.AddInParameter(dbCommand, DBProperties.PARAM_ServiceCenterlist, DbType.String, strServiceCenterList);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TECHNICIAN_NAME, DbType.String, technicianName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_INDEX, DbType.Int32, pageIndex);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_SIZE, DbType.Int32, pageSize);
                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        " ServiceCenter:" + strServiceCenter + Environment.NewLine +
                        "FromDate:" + strFromDate + Environment.NewLine +
                        " TypeOfFilter:" + typeOfFilter + Environment.NewLine +
                        "FilterOn" + filterOn + Environment.NewLine +
                        "AdvanceFilter:" + advanceFilter + Environment.NewLine +
                        "ForemanName:" + foremanName + Environment.NewLine +
                        "SkillCode" + skillCode + Environment.NewLine +
                        "ServiceCenterList:" + strServiceCenterList + Environment.NewLine +
                        "TechnicianName:" + technicianName + Environment.NewLine +
                        "PageIndex:" + pageIndex + Environment.NewLine +
                        "PageSize:" + pageSize;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns the segment assignments for one day and a pair of mechanics, one page at a time.
        /// It follows the usual session, trace, language and service-center rules, but binds its
        /// paging to the _Reallocation parameter names, not the ones the other paged methods use.
        /// </summary>
        public DataSet GetServiceExecutionDetailsForDay(string strCompanyName, string strServiceCenter, string strFromDate, string Mechanic1, string Mechanic2,
            int pageIndex, int pageSize)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForDay";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;

            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "CompanyName: " + strCompanyName + Environment.NewLine +
                        "ServiceCenter: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "Mechanic1: " + Mechanic1 + Environment.NewLine +
                        "Mechanic2: " + Mechanic2 + Environment.NewLine +
                        "PageIndex: " + pageIndex + Environment.NewLine +
                        "PageSize: " + pageSize + Environment.NewLine;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }
                // Opened only after the start trace, so a configuration error here is logged
                // through the catch block with the parameter text already built, if tracing was
                // on.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_DAILY_SEGMENT_ASSIGNMENTS_ML : DBProperties.SP_GET_DAILY_SEGMENT_ASSIGNMENTS);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                // Both mechanics are sent as separate strings. An empty mechanic goes through as
                // '' and not as DBNull, unlike an empty service center a few lines above.
                db.AddInParameter(dbCommand, DBProperties.PARAM_MECHANIC_1, DbType.String, Mechanic1);
                db.AddInParameter(dbCommand, DBProperties.PARAM_MECHANIC_2, DbType.String, Mechanic2);
                // Page values go to PARAM_PAGE_INDEX_Reallocation and
                // PARAM_PAGE_SIZE_Reallocation. GetServiceExecutionDetailsForDayForForeman sends
                // the same kind of values under the generic page parameter names.
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_INDEX_Reallocation, DbType.Int32, pageIndex);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_SIZE_Reallocation, DbType.Int32, pageSize);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "CompanyName: " + strCompanyName + Environment.NewLine +
                        "ServiceCenter: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "Mechanic1: " + Mechanic1 + Environment.NewLine +
                        "Mechanic2: " + Mechanic2 + Environment.NewLine +
                        "PageIndex: " + pageIndex + Environment.NewLine +
                        "PageSize: " + pageSize + Environment.NewLine;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }
        /// <summary>
        /// Returns service orders over a span of days from strFromDate for a company and service
        /// center. The day count arrives as a string and is sent as one. A value such as "7" is
        /// neither parsed nor range-checked here, so any text reaches the procedure.
        /// </summary>
        public DataSet GetServiceExecutionDetailsForDays(string strCompanyName, string strServiceCenter, string strFromDate, string strNoofDays)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForDays";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "CompanyName: " + strCompanyName + Environment.NewLine +
                              "ServiceCenter: " + strServiceCenter + Environment.NewLine +
                              "FromDate: " + strFromDate + Environment.NewLine +
                              "NofDays: " + strNoofDays;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // The language test chooses between the plain and _ML days procedures, as in the
                // other BAAN queries. The session read here already needs a current request.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_SERVICE_ORDERS_FOR_DAYS_ML : DBProperties.SP_GET_SERVICE_ORDERS_FOR_DAYS);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                // PARAM_DAYS carries the count as text. An empty strNoofDays is sent as '' without
                // substitution.
                db.AddInParameter(dbCommand, DBProperties.PARAM_DAYS, DbType.String, strNoofDays);

                if (HttpContext.Current != null)
                    if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                    {
                        db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                    }
                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "CompanyName: " + strCompanyName + Environment.NewLine +
                              "ServiceCenter: " + strServiceCenter + Environment.NewLine +
                              "FromDate: " + strFromDate + Environment.NewLine +
                              "NofDays: " + strNoofDays;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;

        }
        /// <summary>
        /// The same day-span query as GetServiceExecutionDetailsForDays, but keyed by employee
        /// number instead of service center. It has no service-center parameter and no DBNull
        /// substitution, and the employee code is bound to PARAM_EMPNO.
        /// </summary>
        public DataSet GetServiceExecutionDetailsForEmployeeDays(string strCompanyName, string strFromDate, string strNoofDays, string strEmpCode)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForEmployee";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;

            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "CompanyName: " + strCompanyName + Environment.NewLine +
                              "FromDate: " + strFromDate + Environment.NewLine +
                              "NofDays: " + strNoofDays + Environment.NewLine +
                              "EmpCode: " + strEmpCode;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // Picks SP_GET_EMP_SERVICE_ORDERS_FOR_DAYS_ML for a non-default session language
                // and the plain procedure otherwise. PARAM_DLCODE is added below under the same
                // test.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_EMP_SERVICE_ORDERS_FOR_DAYS_ML : DBProperties.SP_GET_EMP_SERVICE_ORDERS_FOR_DAYS);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_DAYS, DbType.String, strNoofDays);
                // An empty employee code is sent as an empty string, not DBNull, so how it is
                // treated is left to the procedure.
                db.AddInParameter(dbCommand, DBProperties.PARAM_EMPNO, DbType.String, strEmpCode);

                if (HttpContext.Current != null)
                    if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                    {
                        db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                    }
                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "CompanyName: " + strCompanyName + Environment.NewLine +
                              "FromDate: " + strFromDate + Environment.NewLine +
                              "NofDays: " + strNoofDays + Environment.NewLine +
                              "EmpCode: " + strEmpCode;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns one employee's service orders for the week from strFromDate. The optional user
        /// and erpDataLang arguments are used when non-empty; otherwise the session supplies them.
        /// With user supplied and either erpDataLang given or no current request, the method never
        /// reads the session, so it can run outside a web request.
        /// </summary>
        public DataSet GetServiceExecutionDetailsForEmployees(string strCompanyName, string strFromDate, string strEmpCode, string user = "", string erpDataLang = "")
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForEmployee";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;

            try
            {
                // A non-empty user argument takes priority, and then the session is not read for
                // the user name at all, neither here nor in the catch block, which logs strUser.
                strUser = user != "" ? user : Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "CompanyName: " + strCompanyName + Environment.NewLine +
                              "FromDate: " + strFromDate + Environment.NewLine +
                              "EmpCode: " + strEmpCode;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                // hasDLCode is 0 when a non-default language applies (the case that adds
                // PARAM_DLCODE) and 1 otherwise. erpDataLang is checked first. If it is empty or
                // equal to the default, the session decides, and with no current request the
                // result is 1. Example: erpDataLang "" with a non-default session language gives
                // 0, and erpDataLang "" with HttpContext.Current null gives 1.
                int hasDLCode = (erpDataLang != "" && erpDataLang != eServiceConstants.DEFAULT_DATA_LANGUAGE) ? 0 :
                    (HttpContext.Current != null && Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE) ?
                    0 : 1;

                // A non-zero hasDLCode selects the plain week procedure and 0 selects the _ML one,
                // which matches the PARAM_DLCODE step below.
                string SPName = (hasDLCode != 0 ? DBProperties.SP_GET_EMP_SERVICE_ORDERS_FOR_WEEK : DBProperties.SP_GET_EMP_SERVICE_ORDERS_FOR_WEEK_ML);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_EMPNO, DbType.String, strEmpCode);

                // The language code is sent only with the _ML procedure, following the same
                // hasDLCode value that picked the procedure name.
                if (hasDLCode == 0)
                {
                    // Sends erpDataLang when it is non-empty, otherwise the session value. The
                    // session is read here only when erpDataLang is empty. In that case hasDLCode
                    // can only be 0 through the session test, which required a current request, so
                    // this read has a request to use.
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, erpDataLang != "" ? erpDataLang :
                        Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "CompanyName: " + strCompanyName + Environment.NewLine +
                              "FromDate: " + strFromDate + Environment.NewLine +
                              "EmpCode: " + strEmpCode;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns the resources assigned to one segment of a service order. The order number is
        /// sent as a string and the segment as Int32. Neither is validated here, and there is no
        /// service-center or paging input.
        /// </summary>
        public DataSet GetResourcesAssignedToSegment(string strCompanyName, string strServiceOrder, int ServiceSegment)
        {
            string strMethodName = className + ".GetResourcesAssignedToSegment";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;

            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "Company:" + strCompanyName + Environment.NewLine +
                              " SO:" + strServiceOrder + Environment.NewLine +
                              " SOS:" + ServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }


                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_RESOURCES_ASSIGNED_ML : DBProperties.SP_GET_RESOURCES_ASSIGNED);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                // The segment number keeps its integer type, so the procedure receives a numeric
                // parameter, not text, unlike most of the values in this class.
                db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {

                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                              "Company:" + strCompanyName + Environment.NewLine +
                              " SO:" + strServiceOrder + Environment.NewLine +
                              " SOS:" + ServiceSegment;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns paged technician availability and assignment data for the foreman view. Inputs
        /// include foreman, skill, service center list, technician, an availability date window,
        /// employee locations, a distance and a sort key. It sets the configured command timeout
        /// and follows the usual language and service-center rules.
        /// </summary>
        public DataSet GetServiceExecutionForForemanFilter(string strCompanyName, string strServiceCenter, string strFromDate,
            string strForeman, string strSkillCode, string strServiceCenterList, string technicianName, string availabilityFromDate, string availabilityToDate,
            int pageIndex, int pageSize,double distance,string employeelocations,string sortBy)
        {
            string strMethodName = className + ".GetServiceExecutionForForemanFilter";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        "SC:" + strServiceCenter + Environment.NewLine +
                        "From Date:" + strFromDate + Environment.NewLine +
                        "Foreman:" + strForeman + "Skill Code:" + strSkillCode + Environment.NewLine +
                        "SC List:" + strServiceCenterList + "Technician:" + technicianName + Environment.NewLine +
                        "Availability from Date:" + availabilityFromDate + "Availability To Date:" + availabilityToDate + Environment.NewLine +
                        "Page Index:" + pageIndex + "Page Size:" + pageSize + Environment.NewLine +
                        "Distance:" + distance+ "Emp Locations:" + employeelocations + Environment.NewLine +
                        "sortBy:"+ sortBy;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }


                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                   ? DBProperties.SP_GETSERVICEEXECUTIFOREMANFILTER_ML :
                  DBProperties.SP_GETSERVICEEXECUTIFOREMANFILTER);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                // Same ConnectionTimeOut setting as the paged order query: a missing key gives 0
                // and non-numeric text throws FormatException, which the catch block logs before
                // rethrowing.
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, strForeman);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SKILL_CODE, DbType.String, strSkillCode);
                db.AddInParameter(dbCommand, DBProperties.PARAM_ServiceCenterlist, DbType.String, strServiceCenterList);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TECHNICIAN_NAME, DbType.String, technicianName);
                // The availability window is two strings, sent in from-then-to order without
                // checking that the from date comes first.
                db.AddInParameter(dbCommand, DBProperties.PARAM_AVAILABILITY_FROM_DATE, DbType.String, availabilityFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_AVAILABILITY_TO_DATE, DbType.String, availabilityToDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_INDEX, DbType.Int32, pageIndex);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_SIZE, DbType.Int32, pageSize);
                db.AddInParameter(dbCommand, DBProperties.PARAM_EmployeeLocations, DbType.String, employeelocations);
                db.AddInParameter(dbCommand, DBProperties.PARAM_Distance, DbType.Int64, distance);
                // sortBy is bound to the same PARAM_SORTING name that
                // GetAllServiceOrdersWithPaging uses for its sorting text. Employee locations
                // travel as a single string.
                db.AddInParameter(dbCommand, DBProperties.PARAM_SORTING, DbType.String, sortBy);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        "SC:" + strServiceCenter + Environment.NewLine +
                        "From Date:" + strFromDate + Environment.NewLine +
                        "Foreman:" + strForeman + "Skill Code:" + strSkillCode + Environment.NewLine +
                        "SC List:" + strServiceCenterList + "Technician:" + technicianName + Environment.NewLine +
                        "Availability from Date:" + availabilityFromDate + "Availability To Date:" + availabilityToDate + Environment.NewLine +
                        "Page Index:" + pageIndex + "Page Size:" + pageSize + Environment.NewLine +
                        "Distance:" + distance + "Emp Locations:" + employeelocations + Environment.NewLine +
                        "sortBy:" + sortBy;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns one day's segment assignments for the foreman view. It combines the foreman,
        /// skill and technician filters with the two-mechanic selection of
        /// GetServiceExecutionDetailsForDay and adds an availability window. It pages with the
        /// generic PARAM_PAGE_INDEX and PARAM_PAGE_SIZE names and sets no command timeout.
        /// </summary>
        public DataSet GetServiceExecutionDetailsForDayForForeman(string strCompanyName, string strServiceCenter, string strFromDate, 
            string strForeman,string strSkillCode,string technicianName,string mechanic1,string mechanic2,
            string availabilityFromDate, string availabilityToDate,
            int pageIndex, int pageSize)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForDayForForeman";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        "SC:" + strServiceCenter + Environment.NewLine +
                        "From Date:" + strFromDate + Environment.NewLine +
                        "Foreman:" + strForeman + "Skill Code:"+strSkillCode + Environment.NewLine +
                        "TechnicianName:" + technicianName + "Mechanic1:" + mechanic1 + Environment.NewLine +
                        "Mechanic2"+mechanic2 + "AvailabilityFromDate:" + availabilityFromDate + Environment.NewLine +
                        "AvailabilityFromDate:" + availabilityFromDate + Environment.NewLine +
                        "AvailabilityToDate:" + availabilityToDate + "PageIndex:"+pageIndex + Environment.NewLine +
                        "PageSize:" + pageSize;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                // Chooses between the foreman daily-assignment procedure and its _ML form by the
                // session language. PARAM_DLCODE is added at the end under the same test.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ?
                    DBProperties.SP_GET_DAILY_SEGMENT_ASSIGNMENTS_FOR_FOREMAN_ML : DBProperties.SP_GET_DAILY_SEGMENT_ASSIGNMENTS_FOR_FOREMAN);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, strForeman);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SKILL_CODE, DbType.String, strSkillCode);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TECHNICIAN_NAME, DbType.String, technicianName);
                // The mechanics are sent as given, including empty strings. Only the service
                // center gets DBNull substitution in this method.
                db.AddInParameter(dbCommand, DBProperties.PARAM_MECHANIC_1, DbType.String, mechanic1);
                db.AddInParameter(dbCommand, DBProperties.PARAM_MECHANIC_2, DbType.String, mechanic2);
                db.AddInParameter(dbCommand, DBProperties.PARAM_AVAILABILITY_FROM_DATE, DbType.String, availabilityFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_AVAILABILITY_TO_DATE, DbType.String, availabilityToDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_INDEX, DbType.Int32, pageIndex);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_SIZE, DbType.Int32, pageSize);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        "SC:" + strServiceCenter + Environment.NewLine +
                        "From Date:" + strFromDate + Environment.NewLine +
                        "Foreman:" + strForeman + "Skill Code:" + strSkillCode + Environment.NewLine +
                        "TechnicianName:" + technicianName + "Mechanic1:" + mechanic1 + Environment.NewLine +
                        "Mechanic2" + mechanic2 + "AvailabilityFromDate:" + availabilityFromDate + Environment.NewLine +
                        "AvailabilityFromDate:" + availabilityFromDate + Environment.NewLine +
                        "AvailabilityToDate:" + availabilityToDate + "PageIndex:" + pageIndex + Environment.NewLine +
                        "PageSize:" + pageSize;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns the mechanic assignment report for a date range and foreman. This method,
        /// GetPendingWorkOrders, GetBackOrderReport and GetOrdersWithPromiseDateExpired take the
        /// same five inputs, set the configured timeout and bind parameters the same way. They
        /// differ only in the pair of procedures they choose from.
        /// </summary>
        public DataSet GetMechanicAssignReport(string strCompanyName, string strServiceCenter, string strFromDate, string strToDate,
            string strForeman)
        {

            string strMethodName = className + ".GetMechanicAssignReport";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // The mechanic-assign procedure pair is chosen by the session language. Changing
                // the language test here without changing the one before PARAM_DLCODE would send
                // the language code to the wrong procedure.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                    ? DBProperties.SP_GET_MECHANIC_ASSIGN_REPORT_ML : DBProperties.SP_GET_MECHANIC_ASSIGN_REPORT);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }

                // From and to dates are strings, and their order is not checked, so a reversed
                // range reaches the procedure unchanged.
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TODATE, DbType.String, strToDate);
                // An empty foreman is sent as '' and not as DBNull, unlike an empty service
                // center.
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, strForeman);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns the pending work order report for a date range and foreman. Inputs, timeout and
        /// parameter binding match GetMechanicAssignReport; only the procedure pair differs.
        /// </summary>
        public DataSet GetPendingWorkOrders(string strCompanyName, string strServiceCenter, string strFromDate, string strToDate,
            string strForeman)
        {

            string strMethodName = className + ".GetPendingWorkOrders";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                // A non-default session language selects SP_GET_PENDING_WORKORDER_REPORT_ML and
                // adds PARAM_DLCODE below. Otherwise the plain report procedure runs without a
                // language code.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                    ? DBProperties.SP_GET_PENDING_WORKORDER_REPORT_ML : DBProperties.SP_GET_PENDING_WORKORDER_REPORT);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }


                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TODATE, DbType.String, strToDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, strForeman);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns the back order report for a date range and foreman, with the same inputs,
        /// timeout handling and parameter binding as GetMechanicAssignReport, using the back-order
        /// procedure pair.
        /// </summary>
        public DataSet GetBackOrderReport(string strCompanyName, string strServiceCenter, string strFromDate, string strToDate,
            string strForeman)
        {

            string strMethodName = className + ".GetBackOrderReport";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // The back-order procedure pair follows the usual language test. A missing session
                // language is read as an empty string and compared like any other value.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                    ? DBProperties.SP_GET_BACKORDER_REPORT_ML : DBProperties.SP_GET_BACKORDER_REPORT);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }


                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TODATE, DbType.String, strToDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, strForeman);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns orders whose promise date has expired, for a date range and foreman. Inputs,
        /// timeout and binding follow GetMechanicAssignReport; only the promise-date procedure pair
        /// differs.
        /// </summary>
        public DataSet GetOrdersWithPromiseDateExpired(string strCompanyName, string strServiceCenter, string strFromDate, string strToDate,
            string strForeman)
        {
            string strMethodName = className + ".GetOrdersWithPromiseDateExpired";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // The promise-date report procedure is chosen by session language, with
                // PARAM_DLCODE added later under the matching test.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                    ? DBProperties.SP_GET_PROMISEDATE_EXPIRE_REPORT_ML : DBProperties.SP_GET_PROMISEDATE_EXPIRE_REPORT);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                else
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, DBNull.Value);
                }


                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TODATE, DbType.String, strToDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FOREMAN_NAME, DbType.String, strForeman);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "Foreman: " + strForeman;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns one employee's task report for a date range. There is no service-center input:
        /// the employee is identified by strEmployeeID, bound to PARAM_EMPNO, the same parameter
        /// name the employee day-span and week queries use.
        /// </summary>
        public DataSet GetMechanicTaskReport(string strCompanyName,
          string strFromDate, string strToDate, string strEmployeeID)
        {

            string strMethodName = className + ".GetMechanicTaskReport";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {
                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "EmployeeID: " + strEmployeeID;

                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // Chooses the individual assignment report procedure or its _ML form by the
                // session language, and sets the configured timeout below like the other range
                // reports.
                string SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                    ? DBProperties.SP_GETINDIVIDUALASSIGNREPORT_ML : DBProperties.SP_GETINDIVIDUALASSIGNREPORT);
                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);

                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_TODATE, DbType.String, strToDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_EMPNO, DbType.String, strEmployeeID);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine +
                        "ToDate: " + strToDate + Environment.NewLine +
                        "EmployeeID: " + strEmployeeID;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Reads recorded task executions from the database behind ESERVICETECH_CONNECTION_STRING,
        /// a different connection key from the other methods. The procedure name comes from
        /// LocalDBProperties. There is no language variant and no trace logging; only failures are
        /// logged.
        /// </summary>
        public DataSet GetActualTaskExecution(string strCompanyName, string strServiceCenter, string strDate)
        {
            DataSet dsResult = null;
            try
            {
                Database db1 = DatabaseFactory.CreateDatabase(eServiceConstants.ESERVICETECH_CONNECTION_STRING);
                string SP_GET_ACTUAL_TASK_EXECUTION = LocalDBProperties.SP_GET_ACTUAL_TASK_EXECUTION;
                DbCommand dbCommand = db1.GetStoredProcCommand(SP_GET_ACTUAL_TASK_EXECUTION);
                db1.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                // An empty date or service center is left off the command entirely, not sent as
                // DBNull, so the procedure receives only the parameters that have values. The
                // company is always added, and the parameter names still come from DBProperties.
                if (!strDate.Equals(string.Empty))
                {
                    db1.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strDate);
                }
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db1.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                dsResult = db1.ExecuteDataSet(dbCommand);
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // The method name, user and parameter text are built only when a failure is
                    // being logged, because this method writes no start or end entries on success.
                    string strMethodName = className + ".GetActualTaskExecution";
                    string strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    string StrTrace = "Parameters - Username:" + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        "SC:" + strServiceCenter + Environment.NewLine +
                        "Date:" + strDate;
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }
            return dsResult;
        }

        /// <summary>
        /// Same shape as GetActualTaskExecution, but reads approved executions through the BAAN
        /// connection using a DBProperties procedure. An empty date or service center is again left
        /// off the command instead of sent as DBNull.
        /// </summary>
        public DataSet GetActualApprovedTaskExecution(string strCompanyName, string strServiceCenter, string strDate)
        {
            DataSet dsResult = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string SP_GET_ACTUAL_APPROVED_TASK_EXECUTION = DBProperties.SP_GET_ACTUAL_APPROVED_TASK_EXECUTION;
                DbCommand dbCommand = db.GetStoredProcCommand(SP_GET_ACTUAL_APPROVED_TASK_EXECUTION);
                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                // Leaving the date off is the only signal the procedure gets that no date was
                // chosen; an empty string is never sent for it.
                if (!strDate.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strDate);
                }
                if (!strServiceCenter.Equals(string.Empty))
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                }
                dsResult = db.ExecuteDataSet(dbCommand);
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    string strMethodName = className + ".GetActualApprovedTaskExecution";
                    string strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    string StrTrace = "Parameters - Username:" + strUser + Environment.NewLine +
                        "Company:" + strCompanyName + Environment.NewLine +
                        "SC:" + strServiceCenter + Environment.NewLine +
                        "Date:" + strDate;
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }
            return dsResult;
        }

        /// <summary>
        /// Returns weekly shifts for a list of employees from strFromDate. The service center is
        /// sent as given, even when empty, and there is no language variant or trace logging. The
        /// optional user argument only names the user in an exception entry; with it supplied, the
        /// method never reads the session.
        /// </summary>
        public DataSet GetWeeklyShiftsForEmployee(string strCompanyName, string strFromDate,
            string strServiceCenter, string strEmployeeList, string user = "")
        {
            DataSet dsResult = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string SP_SHIFTS_BY_WEEK = DBProperties.SP_SHIFTS_BY_WEEK;
                DbCommand dbCommand = db.GetStoredProcCommand(SP_SHIFTS_BY_WEEK);
                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_FROMDATE, DbType.String, strFromDate);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                // The employee list is one string parameter. GetEmployeeLocations binds its list
                // to the same PARAM_EMPLOYEE_LIST name.
                db.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_LIST, DbType.String, strEmployeeList);
                dsResult = db.ExecuteDataSet(dbCommand);
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    string strMethodName = className + ".GetWeeklyShiftsForEmployee";
                    string strUser = string.Empty;
                    // The session is used only when no user was passed in, which keeps the error
                    // path usable by callers that supply the user themselves.
                    if (user != "")
                    {
                        strUser = user;
                    }
                    else
                    {
                        strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    }
                    string StrTrace = "Parameters - Username:" + strUser + Environment.NewLine +
                         "Company:" + strCompanyName + Environment.NewLine +
                         "SC:" + strServiceCenter + Environment.NewLine +
                         "FromDate:" + strFromDate + Environment.NewLine +
                         "EmployeeList:" + strEmployeeList;
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }
            return dsResult;
        }


        /// <summary>
        /// Returns paged aging data from either the BI database or the BAAN database, depending on
        /// isReportFromBI. whereClause and orderBy are passed to the procedure as text parameter
        /// values, together with the aging basis, order status and segment type.
        /// </summary>
        public DataSet GetAgingData(string strCompanyName, string strServiceCenter, string whereClause, string orderBy, int pageindex,
            int pagesize, string AgingBasedon, string orderStatusNo, string segmentType, string isReportFromBI)
        {
            string strMethodName = className + ".GetAgingData";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            DataSet dsResult = null;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {

                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                       "Company: " + strCompanyName + Environment.NewLine +
                       "SC: " + strServiceCenter + Environment.NewLine +
                       "WhereClause: " + whereClause + Environment.NewLine +
                       "OrderBy: " + orderBy + Environment.NewLine +
                       "Pageindex: " + pageindex + Environment.NewLine +
                       "Pagesize: " + pagesize + Environment.NewLine +
                       "AgingBasedon: " + AgingBasedon + Environment.NewLine +
                       "OrderStatusNo: " + orderStatusNo + Environment.NewLine +
                       "SegmentType: " + segmentType + Environment.NewLine +
                       "IsReportFromBI: " + isReportFromBI;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");

                }
                Database db = null;
                string SPName = "";
                // The test ignores case: "True" and "TRUE" also select the BI source, and any
                // other text selects BAAN. A null isReportFromBI throws at ToLower, and that
                // exception is logged and rethrown.
                if (isReportFromBI.ToLower() == "true")
                {
                    db = DatabaseFactory.CreateDatabase(eServiceConstants.BI_CONNECTION_STRING);
                    // The BI source has a single procedure with no _ML form, so the language test
                    // only decides the procedure name on the BAAN branch.
                    SPName = DBProperties.SP_GET_AGING_REPORT_BI;
                }
                else
                {
                    db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                    SPName = (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                     ? DBProperties.SP_GET_AGING_REPORT_ML : DBProperties.SP_GET_AGING_REPORT);
                }

                DbCommand dbCommand = db.GetStoredProcCommand(SPName);
                // The timeout setting applies to whichever database was chosen above.
                dbCommand.CommandTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["ConnectionTimeOut"]);

                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                // The service center is bound as given. An empty value reaches the procedure as ''
                // because this method does no DBNull substitution.
                db.AddInParameter(dbCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                db.AddInParameter(dbCommand, DBProperties.PARAM_WHERE_CLAUSE, DbType.String, whereClause);
                db.AddInParameter(dbCommand, DBProperties.PARAM_ORDER_BY, DbType.String, orderBy);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_INDEX, DbType.Int32, pageindex);
                db.AddInParameter(dbCommand, DBProperties.PARAM_PAGE_SIZE, DbType.Int32, pagesize);
                db.AddInParameter(dbCommand, DBProperties.PARAM_AgingBasedOn, DbType.String, AgingBasedon);
                db.AddInParameter(dbCommand, DBProperties.PARAM_OrderStatus, DbType.String, orderStatusNo);
                db.AddInParameter(dbCommand, DBProperties.PARAM_SegmentType, DbType.String, segmentType);

                if (Convert.ToString(System.Web.HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                dsResult = db.ExecuteDataSet(dbCommand);
                if (ISLOGEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (StrTrace == string.Empty)
                    {

                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                        "Company: " + strCompanyName + Environment.NewLine +
                        "SC: " + strServiceCenter + Environment.NewLine +
                        "WhereClause: " + whereClause + Environment.NewLine +
                        "OrderBy: " + orderBy + Environment.NewLine +
                        "Pageindex: " + pageindex + Environment.NewLine +
                        "Pagesize: " + pagesize + Environment.NewLine +
                        "AgingBasedon: " + AgingBasedon + Environment.NewLine +
                        "OrderStatusNo: " + orderStatusNo + Environment.NewLine +
                        "SegmentType: " + segmentType + Environment.NewLine +
                        "IsReportFromBI: " + isReportFromBI;
                    }
                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }

            return dsResult;
        }

        /// <summary>
        /// Returns stored locations for a list of employees in a company. It writes a start trace
        /// when tracing is on but no end trace, and always uses the same procedure whatever the
        /// session language.
        /// </summary>
        public DataSet GetEmployeeLocations(string strCompanyName, string strEmployeeList)
        {
            DataSet dsResult = null;
            string strMethodName = className + ".GetEmployeeLocations";
            string StrTrace = string.Empty;
            string strUser = string.Empty;
            try
            {
                strUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool ISLOGEnabled = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, LoggingConstants.CALL_FROM_TR));
                if (ISLOGEnabled)
                {

                    StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                       "Company: " + strCompanyName + Environment.NewLine +
                       "EmpList: " + strEmployeeList;
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_START, source, StrTrace, "", "", "", "");

                }
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string SP_GET_EMPLOYEE_LOCATIONS = DBProperties.SP_GET_EMPLOYEE_LOCATIONS;
                DbCommand dbCommand = db.GetStoredProcCommand(SP_GET_EMPLOYEE_LOCATIONS);
                db.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(dbCommand, DBProperties.PARAM_EMPLOYEE_LIST, DbType.String, strEmployeeList);
                // The BAAN connection is used with a fixed procedure name. Only the company and
                // the employee list string are sent, so any filtering by service center happens
                // elsewhere.
                dsResult = db.ExecuteDataSet(dbCommand);
            }
            catch (Exception objException)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // Rebuilds the company and list text when tracing had not already built it, so
                    // the exception entry always shows which employees were requested.
                    if (StrTrace == string.Empty)
                    {
                        StrTrace = "Parameters - Username: " + strUser + Environment.NewLine +
                       "Company: " + strCompanyName + Environment.NewLine +
                       "EmpList: " + strEmployeeList;
                    }

                    String strPrintableException = LogUtility.GetSerializedData(objException);
                    LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, StrTrace, "", Convert.ToString(objException.Message), Convert.ToString(objException.StackTrace), strPrintableException);
                }
                throw;
            }
            return dsResult;
        }


    }
}
