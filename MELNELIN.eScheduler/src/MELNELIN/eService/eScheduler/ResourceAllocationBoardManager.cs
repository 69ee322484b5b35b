/*
 * Business-layer pass-through for the resource allocation board: each public method forwards its
 * arguments unchanged to a new ResourceAllocCalendarDAL and returns the DataSet it produces. Most
 * methods take the acting user from the ASP.NET session, check once whether trace logging applies
 * to that user, and bracket the DAL call with matching start and end entries through LogUtility.
 * On any exception, the catch block writes a parameter dump, the message, the stack trace and a
 * serialized copy of the exception when exception logging is on, and then rethrows. Two methods
 * skip trace logging and read the session only while handling an exception. No data is shared
 * between calls except the constant className and source strings.
 */
using MELNELIN.eService.eScheduler;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELNELIN.IDMManager;
using System.Web;
using System.Web.Configuration;
using System.Web.Caching;
using eInfra.MailDetailsAdapter;
using eInfra.Logging;
using eInfra.PushNotification;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Every method builds its own DAL object and keeps its results in locals, so one call leaves
    /// nothing behind that another call reads. Callers get either the DAL's DataSet, which may be
    /// null if the DAL returns null, or the original exception.
    /// </summary>
    public class ResourceAllocationBoardManager
    {
        /// <summary>
        /// Prefixed to each method name in log entries, so they read like
        /// "ResourceAllocationBoardManager.GetEmployeeLocations".
        /// </summary>
        private readonly string className = "ResourceAllocationBoardManager";
        /// <summary>
        /// Layer tag passed as the source argument of every log entry written in this class.
        /// </summary>
        private readonly string source = "BAL";
        private int count = 1;
        private string mDetails = string.Empty;

        /// <summary>
        /// Method used to Get Service Orders With Paging
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="pageIndex">Page Index</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="sorting">Sorting</param>
        /// <returns>DataSet</returns>
        public DataSet GetAllServiceOrdersWithPaging(string strCompanyName, string strServiceCenter, string strServiceCenterList,
            int pageIndex, int pageSize, string searchCriteria, string sorting, string isAutoWorkProgress,
            string WarrantyExpDays, string allowExpWarr, string showOpenOrders, string japanAddrFlag, string showBlckOrders, string showActHrsExceedEstHrs)
        {
            // Built once so the start, end and exception entries of one call all carry the same
            // qualified name.
            string strMethodName = className + ".GetAllServiceOrdersWithPaging";
            // Stays empty unless a start entry was written. The catch block tests for empty to
            // decide whether it must build the parameter dump itself, so the dump is built at most
            // once per call.
            string strExceptionDetails = string.Empty;
            // Declared outside the try so the catch block can still name the user. If the session
            // read itself throws, the name is logged as empty.
            string userName = string.Empty;
            // Stays null until the DAL returns. Whatever the DAL hands back, including null, is
            // returned unchanged.
            DataSet resultDataSet = null;
            try
            {
                // Convert.ToString turns a missing "CURRENT_USER" entry into an empty string
                // instead of throwing. A null HttpContext.Current or Session throws here and goes
                // through the catch block below.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Both the global switch and the per-user trace filter must pass, and && skips the
                // user check when logging is off. The result is kept in a local so the start and
                // end entries are written as a pair.
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // Null strings concatenate as empty text, so the dump never throws on null
                    // arguments. The int page values are converted with their default formatting.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine + " ServiceCenter:" +
                    strServiceCenter + Environment.NewLine + " ServiceCenterList:" + strServiceCenterList + Environment.NewLine + " PageIndex:" +
                    pageIndex + Environment.NewLine + " PageSize" + pageSize + Environment.NewLine + " SearchCriteria:" + searchCriteria +
                    Environment.NewLine + " Sorting:" + sorting + Environment.NewLine + " AutoWorkProgress" + isAutoWorkProgress + Environment.NewLine +
                    " WarrantyExpDays:" + WarrantyExpDays + Environment.NewLine + " AllowExpWarr:" + allowExpWarr + Environment.NewLine +
                    " showOpenOrders:" + showOpenOrders + Environment.NewLine + " IsJapanAddrFormat:" + japanAddrFlag + Environment.NewLine +
                    " showBlckOrders:" + showBlckOrders;

                    // The four trailing empty strings fill the message, stack trace and
                    // serialized-exception slots, which the catch block fills in for failures.
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                // A new DAL instance per call keeps concurrent requests from sharing any DAL state
                // held in this class.
                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // All fourteen arguments go to the DAL in declaration order. Paging, search text,
                // sorting and the flag strings are not parsed or checked here, so empty or null
                // values reach the DAL as given.
                resultDataSet = objDal.GetAllServiceOrdersWithPaging(strCompanyName, strServiceCenter, strServiceCenterList, pageIndex,
                    pageSize, searchCriteria, sorting, isAutoWorkProgress, WarrantyExpDays, allowExpWarr, showOpenOrders, japanAddrFlag, showBlckOrders, showActHrsExceedEstHrs);

                // The end entry is written only after a successful DAL call. A failure produces an
                // exception entry instead, so a start without an end marks a call that threw.
                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                // Exception logging has its own switch, separate from trace logging. Failures are
                // therefore recorded even for users the trace filter leaves out.
                if (LogUtility.EnableExceptionLog)
                {
                    // When the start entry was written, its dump is reused. Otherwise the same
                    // text is built here so the exception entry always lists the inputs.
                    if (strExceptionDetails == string.Empty)
                    {
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine + " ServiceCenter:" +
                         strServiceCenter + Environment.NewLine + " ServiceCenterList:" + strServiceCenterList + Environment.NewLine + " PageIndex:" +
                         pageIndex + Environment.NewLine + " PageSize" + pageSize + Environment.NewLine + " SearchCriteria:" + searchCriteria +
                         Environment.NewLine + " Sorting:" + sorting + Environment.NewLine + " AutoWorkProgress" + isAutoWorkProgress + Environment.NewLine +
                         " WarrantyExpDays:" + WarrantyExpDays + Environment.NewLine + " AllowExpWarr:" + allowExpWarr + Environment.NewLine +
                         " showOpenOrders:" + showOpenOrders + Environment.NewLine + " IsJapanAddrFormat:" + japanAddrFlag + Environment.NewLine +
                         " showBlckOrders:" + showBlckOrders;
                    }
                    // Serializes the whole exception, which keeps inner exceptions and other
                    // details that Message and StackTrace alone would lose.
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    // Unlike the start and end entries, this one fills the message, stack trace
                    // and serialized slots.
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the DAL's failure and not a new one.
                throw;
            }
            // Reached only when no exception was thrown.
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Service Execution Details of Exception report V3.6 EXCEPTION REPORT 
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strFromDate">From Date</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionDetailsExceptionReport(string strCompanyName, string strServiceCenter, string strFromDate, string typeOfFilter, string filterOn,
            string advanceFilter, string foremanName,
            string skillCode, string strServiceCenterList, string technicianName, int pageIndex, int pageSize)
        {
            // Same start/end/exception logging pattern as the paging method, under this method's
            // own name.
            string strMethodName = className + ".GetServiceExecutionDetailsExceptionReport";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                // Like every session-based method here, this needs a live HttpContext with session
                // state. Without one, the call fails before reaching the DAL.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // Some labels, such as FilterOn and SkillCode, have no colon, so their values
                    // follow the label directly in the log text.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine + " ServiceCenter:" +
                    strServiceCenter + Environment.NewLine + "FromDate:" + strFromDate + Environment.NewLine + " TypeOfFilter:" + typeOfFilter +
                    Environment.NewLine + "FilterOn" + filterOn + Environment.NewLine + "AdvanceFilter:" + advanceFilter +
                    Environment.NewLine + "ForemanName:" + foremanName + Environment.NewLine + "SkillCode" + skillCode + Environment.NewLine + "ServiceCenterList:" + strServiceCenterList +
                    Environment.NewLine + "TechnicianName:" + technicianName + Environment.NewLine + "PageIndex:" + pageIndex + Environment.NewLine +
                    "PageSize:" + pageSize;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // Twelve arguments are forwarded in the same order as the method's parameters.
                // typeOfFilter, filterOn and advanceFilter are plain strings with no validation
                // here, so their meaning is settled entirely by the DAL.
                resultDataSet = objDal.GetServiceExecutionDetailsExceptionReport(strCompanyName, strServiceCenter, strFromDate, typeOfFilter,
                    filterOn, advanceFilter, foremanName, skillCode, strServiceCenterList, technicianName, pageIndex, pageSize);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                // Entered for exceptions thrown by the session read, the logging calls in the try
                // block, or the DAL call.
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine + " ServiceCenter:" +
                        strServiceCenter + Environment.NewLine + "FromDate:" + strFromDate + Environment.NewLine + " TypeOfFilter:" + typeOfFilter +
                        Environment.NewLine + "FilterOn" + filterOn + Environment.NewLine + "AdvanceFilter:" + advanceFilter +
                        Environment.NewLine + "ForemanName:" + foremanName + Environment.NewLine + "SkillCode" + skillCode + Environment.NewLine + "ServiceCenterList:" + strServiceCenterList +
                        Environment.NewLine + "TechnicianName:" + technicianName + Environment.NewLine + "PageIndex:" + pageIndex + Environment.NewLine +
                        "PageSize:" + pageSize;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                // Rethrown after logging, so the report caller handles the failure itself.
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Service Execution Details By Week EVEN 1.2 Day View
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strFromDate">From Date</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionDetailsForDay(string strCompanyName, string strServiceCenter,
            string strFromDate, string mechanic1, string mechanic2, int pageIndex, int pageSize)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForDay";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // This dump ends with a newline after PageSize, which the other methods' dumps
                    // do not.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                    "ServiceCenter: " + strServiceCenter + Environment.NewLine + "FromDate: " + strFromDate + Environment.NewLine + "Mechanic1: " + mechanic1 +
                    Environment.NewLine + "Mechanic2: " + mechanic2 + Environment.NewLine + "PageIndex: " + pageIndex + Environment.NewLine + "PageSize: " +
                    pageSize + Environment.NewLine;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // The two mechanic names and the paging values are passed through without checks.
                // An empty mechanic string reaches the DAL as empty, not as null.
                resultDataSet = objDal.GetServiceExecutionDetailsForDay(strCompanyName, strServiceCenter, strFromDate, mechanic1, mechanic2,
                    pageIndex, pageSize);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // Rebuilt only when the start entry did not run, using the same layout so
                        // exception entries match trace entries for this method.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                    "ServiceCenter: " + strServiceCenter + Environment.NewLine + "FromDate: " + strFromDate + Environment.NewLine + "Mechanic1: " + mechanic1 +
                    Environment.NewLine + "Mechanic2: " + mechanic2 + Environment.NewLine + "PageIndex: " + pageIndex + Environment.NewLine + "PageSize: " +
                    pageSize + Environment.NewLine;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                // Rethrown without wrapping, so the exception type seen by callers is the one
                // thrown inside the try block.
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Service Execution Details By Week
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strFromDate">From Date</param>
        /// <param name="strNoofDays">No Of Days</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionDetailsForDays(string strCompanyName, string strServiceCenter,
            string strFromDate, string strNoofDays)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForDays";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // strNoofDays is logged as the raw string the caller passed, before any
                    // parsing.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                    "ServiceCenter: " + strServiceCenter + Environment.NewLine + "FromDate: " + strFromDate + Environment.NewLine + "NofDays: " + strNoofDays;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // The day count stays a string here, and any parsing is left to the DAL. Whatever
                // the DAL throws is logged by the catch block below and rethrown.
                resultDataSet = objDal.GetServiceExecutionDetailsForDays(strCompanyName, strServiceCenter, strFromDate, strNoofDays);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // Same text as the trace dump, so a failing call's inputs can be matched
                        // to its start entry.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                        "ServiceCenter: " + strServiceCenter + Environment.NewLine + "FromDate: " + strFromDate + Environment.NewLine + "NofDays: " + strNoofDays;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Service Execution Details By Employee for a number of days
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strFromDate">From Date</param>
        /// <param name="strNoofDays">No Of Days</param>
        ///  <param name="strEmpCode">Employee</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionDetailsForEmployee(string strCompanyName, string strFromDate, string strNoofDays,
            string strEmpCode)
        {
            // With four string arguments, C# overload resolution picks this overload over the
            // five-parameter one, because it needs no default values. A three-argument call can
            // only bind to the other overload. Both overloads log under the same method name, and
            // only the NofDays line in the dump tells them apart.
            string strMethodName = className + ".GetServiceExecutionDetailsForEmployee";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                // Unlike the overload below, this one always reads the session and has no way to
                // take the user from the caller.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                    "FromDate: " + strFromDate + Environment.NewLine + "NofDays: " + strNoofDays + Environment.NewLine + "EmpCode: " + strEmpCode;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // Calls the DAL's multi-day employee query, which is a different DAL method from
                // the one the single-day overload uses.
                resultDataSet = objDal.GetServiceExecutionDetailsForEmployeeDays(strCompanyName, strFromDate, strNoofDays, strEmpCode);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // Same dump as the start entry, including EmpCode, so the failing employee
                        // is identifiable from the exception entry alone.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine + "NofDays: " + strNoofDays + Environment.NewLine + "EmpCode: " + strEmpCode;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                throw;
            }
            return resultDataSet;
        }


        /// <summary>
        /// Method used to Get Service Execution Details By Employee one day
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strFromDate">From Date</param>
        ///  <param name="strEmpCode">Employee</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionDetailsForEmployee(string strCompanyName, string strFromDate, string strEmpCode, string user = "", string erpDataLang = "")
        {
            // Serves single-day lookups. The optional user and erpDataLang parameters let callers
            // pass context that the other methods only read from the session.
            string strMethodName = className + ".GetServiceExecutionDetailsForEmployee";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                // A non-empty user skips the session read entirely, so this path works without an
                // HTTP session. A null user is not equal to "" either, so it is taken as the name.
                // Convert.ToString leaves a null string as null, and that null is passed on.
                if (user != "")
                {
                    userName = user;
                }
                else
                {
                    userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // The trace filter is applied to the resolved name, so an explicit user gets its
                // own trace setting and not that of the session user.
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                    "FromDate: " + strFromDate + Environment.NewLine + "EmpCode: " + strEmpCode;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // Unlike the other queries, this one passes the resolved user name and the
                // data-language string to the DAL. The default "" for erpDataLang is forwarded as
                // is.
                resultDataSet = objDal.GetServiceExecutionDetailsForEmployees(strCompanyName, strFromDate, strEmpCode, userName, erpDataLang);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // userName here is whichever name was resolved before the failure: the
                        // caller's user, the session user, or empty if resolution itself threw.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + strCompanyName + Environment.NewLine +
                        "FromDate: " + strFromDate + Environment.NewLine + "EmpCode: " + strEmpCode;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                throw;
            }
            return resultDataSet;
        }


        /// <summary>
        /// Method used to Get Resource Who Are Assigned to Segment
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceOrder">Service Order</param>
        /// <param name="ServiceSegment">Service Segment Number</param>
        /// <returns>DataSet</returns>
        public DataSet GetResourcesAssignedToSegment(string strCompanyName, string strServiceOrder, int ServiceSegment)
        {
            // Identifies one segment of a service order by the company, order string and int
            // segment number together.
            string strMethodName = className + ".GetResourcesAssignedToSegment";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // The int segment is appended with its default formatting, for example 3
                    // becomes "SOS:3".
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                    " SO:" + strServiceOrder + Environment.NewLine + " SOS:" + ServiceSegment;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // The three key values are forwarded unchanged, and the DataSet of assigned
                // resources is returned as the DAL builds it.
                resultDataSet = objDal.GetResourcesAssignedToSegment(strCompanyName, strServiceOrder, ServiceSegment);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // Same layout as the trace dump, so the failing order and segment appear
                        // in the exception entry.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                        " SO:" + strServiceOrder + Environment.NewLine + " SOS:" + ServiceSegment;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Service Execution Schedule By week By Foreman
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strFromDate">From Date</param>
        /// <param name="strForeman">strForeman</param>
        /// <param name="strSkillCode">strSkillCode</param>
        /// <param name="strServiceCenterList">strServiceCenterList</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionForemanFilter(string strCompanyName, string strServiceCenter, string strFromDate,
            string strForeman, string strSkillCode, string strServiceCenterList, string technician, string availabilityFromDate,
            string availabilityToDate, int pageIndex, int pageSize, double distance, string employeelocations, string sortBy)
        {
            // This method logs under GetServiceExecutionForemanFilter but calls the DAL's
            // GetServiceExecutionForForemanFilter.
            string strMethodName = className + ".GetServiceExecutionForemanFilter";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // Several pairs share a line, such as Foreman with Skill Code. distance is a
                    // double formatted with the current culture, so its decimal separator follows
                    // the server's locale.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                    "SC:" + strServiceCenter + Environment.NewLine + "From Date:" + strFromDate + Environment.NewLine + "Foreman:" + strForeman +
                    "Skill Code:" + strSkillCode + Environment.NewLine + "SC List:" + strServiceCenterList + "Technician:" + technician + Environment.NewLine +
                    "Availability from Date:" + availabilityFromDate + "Availability To Date:" + availabilityToDate + Environment.NewLine + "Page Index:" + pageIndex +
                    "Page Size:" + pageSize + Environment.NewLine + "Distance:" + distance + "Emp Locations:" + employeelocations + Environment.NewLine + "SortBy:" + sortBy;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // All fourteen arguments, including the availability window, paging, distance and
                // sort key, go to the DAL in order. Nothing is filtered or sorted in this layer.
                resultDataSet = objDal.GetServiceExecutionForForemanFilter(strCompanyName, strServiceCenter, strFromDate, strForeman, strSkillCode, strServiceCenterList, technician,
                    availabilityFromDate, availabilityToDate, pageIndex, pageSize, distance, employeelocations, sortBy);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // The same text as the start entry is built here when tracing was off, so
                        // exception entries always carry the full filter set.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                            "SC:" + strServiceCenter + Environment.NewLine + "From Date:" + strFromDate + Environment.NewLine + "Foreman:" + strForeman +
                            "Skill Code:" + strSkillCode + Environment.NewLine + "SC List:" + strServiceCenterList + "Technician:" + technician + Environment.NewLine +
                            "Availability from Date:" + availabilityFromDate + "Availability To Date:" + availabilityToDate + Environment.NewLine + "Page Index:" + pageIndex +
                            "Page Size:" + pageSize + Environment.NewLine + "Distance:" + distance + "Emp Locations:" + employeelocations + Environment.NewLine + "SortBy:" + sortBy;

                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Service Execution Details for foreman By Day
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strFromDate">From Date</param>
        /// <param name="strForeman">strForeman</param>
        /// <param name="strSkillCode">strSkillCode</param>
        /// <returns>DataSet</returns>
        public DataSet GetServiceExecutionDetailsForDayForForeman(string strCompanyName, string strServiceCenter,
            string strFromDate, string strForeman, string strSkillCode, string technicianName, string mechanic1, string mechanic2,
            string availabilityFromDate, string availabilityToDate, int pageIndex, int pageSize)
        {
            string strMethodName = className + ".GetServiceExecutionDetailsForDayForForeman";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            DataSet resultDataSet = null;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // The dump lists the foreman, skill, technician, both mechanics, the
                    // availability dates and the paging values. The availability-from value is
                    // written twice under the same label.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                    "SC:" + strServiceCenter + Environment.NewLine + "From Date:" + strFromDate + Environment.NewLine + "Foreman:" + strForeman + "Skill Code:"
                    + strSkillCode + Environment.NewLine + "TechnicianName:" + technicianName + "Mechanic1:" + mechanic1 + Environment.NewLine +
                    "Mechanic2" + mechanic2 + "AvailabilityFromDate:" + availabilityFromDate + Environment.NewLine + "AvailabilityFromDate:" + availabilityFromDate
                    + Environment.NewLine + "AvailabilityToDate:" + availabilityToDate + "PageIndex:" + pageIndex + Environment.NewLine + "PageSize:" + pageSize;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // Twelve arguments are passed in declaration order, and the DAL alone decides how
                // the foreman, skill and mechanic filters combine.
                resultDataSet = objDal.GetServiceExecutionDetailsForDayForForeman(strCompanyName, strServiceCenter, strFromDate, strForeman,
                    strSkillCode, technicianName, mechanic1, mechanic2, availabilityFromDate, availabilityToDate, pageIndex, pageSize);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {
                        // Built only when tracing did not run, using the start entry's layout.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                            "SC:" + strServiceCenter + Environment.NewLine + "From Date:" + strFromDate + Environment.NewLine + "Foreman:" + strForeman + "Skill Code:"
                            + strSkillCode + Environment.NewLine + "TechnicianName:" + technicianName + "Mechanic1:" + mechanic1 + Environment.NewLine +
                            "Mechanic2" + mechanic2 + "AvailabilityFromDate:" + availabilityFromDate + Environment.NewLine + "AvailabilityFromDate:" + availabilityFromDate
                            + Environment.NewLine + "AvailabilityToDate:" + availabilityToDate + "PageIndex:" + pageIndex + Environment.NewLine + "PageSize:" + pageSize;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Actual Task Executiondetails
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strDate">Date</param>
        /// <returns>DataSet</returns>
        public DataSet GetActualTaskExecution(string strCompanyName, string strServiceCenter, string strDate)
        {
            // Holds the first query's result, which is also the DataSet returned after the merge.
            DataSet resultDataSet = null;
            // Holds the approved-task rows that are merged into the first result.
            DataSet resultDataSetNew = null;

            // This method writes no start or end trace entries, only an exception entry on
            // failure.
            try
            {
                // One DAL instance serves both queries, which run one after the other with the
                // same company, service center and date.
                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                resultDataSet = objDal.GetActualTaskExecution(strCompanyName, strServiceCenter, strDate);
                // Runs only after the first query succeeds. A failure in either query goes to the
                // catch block and nothing is returned.
                resultDataSetNew = objDal.GetActualApprovedTaskExecution(strCompanyName, strServiceCenter, strDate);
                // DataSet.Merge adds the second result into the first. Tables are matched by name,
                // rows with matching primary keys are updated instead of duplicated, and unmatched
                // tables are added. A null first result would make this call throw, and the catch
                // block logs and rethrows that exception.
                resultDataSet.Merge(resultDataSetNew);

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // The name and user are built only here, so the session is read only when a
                    // failure is being logged.
                    string strMethodName = className + ".GetActualTaskExecution";
                    string userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    // No empty-check is needed, because no trace dump exists in this method to
                    // reuse.
                    string strExceptionDetails = "Parameters - Username:" + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                     "SC:" + strServiceCenter + Environment.NewLine + "Date:" + strDate;
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                // Rethrown, so callers never receive a partially merged DataSet.
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Shifts For Employee Details
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strServiceCenter">service center</param>
        /// <param name="strFromDate">From Date</param>
        /// <returns>DataSet</returns>
        public DataSet GetEmployeeShifts(string strCompanyName, string strFromDate, string strServiceCenter, string strEmployeeList, string user = "")
        {
            // Returned unchanged. It is null only if the DAL returns null.
            DataSet resultDataSet = null;

            try
            {
                // Like GetActualTaskExecution, this method writes no trace entries and only logs
                // failures.
                ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();

                // Company, date, service center and employee list are passed in that order, with
                // an empty string as the final argument.
                resultDataSet = objDal.GetWeeklyShiftsForEmployee(strCompanyName, strFromDate, strServiceCenter, strEmployeeList, "");
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    string strMethodName = className + ".GetEmployeeShifts";
                    string userName = string.Empty;
                    // The user argument is read only here, to name the user in the exception
                    // entry. An empty user falls back to the session value.
                    if (user != "")
                    {
                        userName = user;
                    }
                    else
                    {
                        userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    }
                    // The dump shows the employee list as passed, so the employees involved in a
                    // failed lookup can be seen.
                    string strExceptionDetails = "Parameters - Username:" + userName + Environment.NewLine + "Company:" + strCompanyName + Environment.NewLine +
                     "SC:" + strServiceCenter + Environment.NewLine + "FromDate:" + strFromDate + Environment.NewLine + "EmployeeList:" + strEmployeeList;
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                // Rethrown after logging, so the original failure reaches the caller.
                throw;
            }
            return resultDataSet;
        }

        /// <summary>
        /// Method used to Get Employee Locations Details
        /// </summary>
        /// <param name="strCompanyName"> company name</param>
        /// <param name="strEmployeeList">strEmployeeList</param>
        /// <returns>DataSet</returns>
        public DataSet GetEmployeeLocations(string strCompanyName, string strEmployeeList)
        {
            string strMethodName = className + ".GetEmployeeLocations";
            string strExceptionDetails = string.Empty;
            string userName = string.Empty;
            // The DAL is constructed before the try block, so an exception from its constructor
            // leaves this method without being logged here.
            ResourceAllocCalendarDAL objDal = new ResourceAllocCalendarDAL();
            DataSet resultDataSet = null;
            try
            {
                // The session read is the first step inside the try block, so a missing
                // HttpContext or session here is logged with an empty user name.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                if (canLog)
                {
                    // The employee list appears as one string, in whatever delimited form the
                    // caller passed.
                    strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company: " + strCompanyName + Environment.NewLine + "EmpList: " + strEmployeeList;

                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strExceptionDetails, "", "", "", "");
                }


                // The employee list and company are forwarded unchanged, and the location rows
                // come back as the DAL builds them.
                resultDataSet = objDal.GetEmployeeLocations(strCompanyName, strEmployeeList);

                if (canLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strExceptionDetails == string.Empty)
                    {

                        // Rebuilt only when the start entry did not run, so a failed location
                        // lookup still records its inputs.
                        strExceptionDetails = "Parameters - Username: " + userName + Environment.NewLine + "Company: " + strCompanyName + Environment.NewLine + "EmpList: " + strEmployeeList;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strExceptionDetails, "",
                        Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
                // Rethrown after logging, so the caller sees the original exception.
                throw;
            }
            return resultDataSet;
        }
    }
}
