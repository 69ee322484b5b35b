/*
 * Fetches service order segment, equipment, branch, planning, skill, task, BDE text and
 * notification data through ServiceOrderSegmentDAL, turning DataSet rows into ServiceOrderSegment,
 * ServicePlanning and Address objects or returning the DataSet as it came. Most methods share one
 * shape: resolve the acting user (an argument, the session key CURRENT_USER, or "others" for job
 * calls), decide once whether to trace, log a start entry, call a new DAL object, log an end
 * entry, and on failure log the serialized exception and rethrow. AddNotification drives
 * CalculateDelay and CalculateExceeded, which both end in saveNotification, while WriteLogFile
 * adds a plain text-file trail. The session value LaborRateTimeUnit switches estimated hours to
 * minute handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using MELNELIN.eInfra.Admin.DAL;
using eInfra.Logging;
using eService.eScheduler;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Instances keep no per-call state: every method builds its own locals and its own
    /// ServiceOrderSegmentDAL object, so one instance can serve several calls in a row. The
    /// readonly className and source fields only feed log entries. The static htAppSetting field is
    /// the one piece of state shared by all instances and all requests.
    /// </summary>
    public class ServiceOrderSegmentManager
    {
        #region Member Variables
        /// <summary>
        /// Prefixed to each method's name so log entries read as
        /// "ServiceOrderSegmentManager.MethodName". GetServiceSegmentTaskDetails overwrites its own
        /// methodName afterwards and so logs without this prefix.
        /// </summary>
        private readonly string className = "ServiceOrderSegmentManager";
        /// <summary>
        /// Passed as the source argument of LogUtility.AddLogDetails in the data methods. The
        /// notification path passes "JOB" instead, or passes a callFromVal that falls back to this
        /// value when the caller is not a job.
        /// </summary>
        readonly private string source = "BAL";
        /// <summary>
        /// Static, so one table is shared across all instances and concurrent requests. Only
        /// GetServiceOrderSegmentDetailsMapView writes it, replacing it with a freshly loaded
        /// settings table for every row it maps. SaveMiscellaneousDetailstoBDE declares a local of
        /// the same name, which hides this field and reads the application-level settings instead.
        /// </summary>
        static Hashtable htAppSetting = new Hashtable();
        #endregion

        #region ServiceOrderSegment Related Methods

        /// <summary>
        ///	This method is used to get all the ServiceOrderSegment(SOS) for the particular  ServiceOrder(SO).
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="strServiceHeader">strServiceHeader</param>
        /// <param name="intServiceSegment">intServiceSegment</param>
        /// <param name="user">user name</param>
        /// <returns></returns>
        public ServiceOrderSegment GetServiceOrderSegmentDetails(string strCompanyName, string strServiceHeader, int intServiceSegment, string user = "")
        {
            // Reads one segment through the DAL and copies the first row of the first table into a
            // new ServiceOrderSegment. When the DAL returns null or a table with no rows, the
            // method still returns that new object with its default property values, not null.
            // Callers must therefore check a key property such as ServiceOrderNumber, which stays
            // at its default when nothing was found.
            string methodName = className + ".GetServiceOrderSegmentDetails";
            string parametersString = string.Empty;
            string username = string.Empty;

            ServiceOrderSegment objServiceOrderSegment = new ServiceOrderSegment();
            System.Data.DataSet objDataSet = null;
            try
            {
                // A non-empty user argument wins. Only the exact empty string falls through to the
                // session, so a null user counts as supplied and is used as is. Convert.ToString
                // turns a missing session key into an empty string, but HttpContext.Current must
                // exist or the session lookup throws.
                if (user != "")
                {
                    username = user;
                }
                else
                {
                    username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // Computed once so the start and end entries always come as a pair for this call.
                // Exception logging does not depend on it: the catch block checks
                // LogUtility.EnableExceptionLog on its own, so failures can be logged even when
                // tracing is off.
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    // The parameter text is built only when tracing is on. The catch block
                    // rebuilds the same text when it is still empty, so an exception entry carries
                    // the parameters whichever of the two log switches is enabled.
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader + System.Environment.NewLine + "SOS:" + intServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                // Only Tables[0] and its first row are read below; any further rows or tables are
                // ignored. The guard needs the DataSet to hold at least one table, because
                // Tables[0] is read before the row count is checked.
                objDataSet = objServiceOrderSegmentDAL.GetServiceOrderSegmentDetails(strCompanyName, strServiceHeader, intServiceSegment, username);
                if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
                {
                    // Every text column follows one rule: DBNull becomes string.Empty, otherwise
                    // the value's ToString. The string properties filled this way are therefore
                    // never null, so callers can Trim or compare them without a null check.
                    objServiceOrderSegment.ServiceOrderNumber = objDataSet.Tables[0].Rows[0]["ServiceOrderNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceOrderNumber"].ToString() : string.Empty;
                    // Unlike the text columns, the segment number has no DBNull guard. A null
                    // value makes Convert.ToInt32 throw InvalidCastException, which the catch
                    // block logs and rethrows to the caller.
                    objServiceOrderSegment.ServiceOrderSegmentNumber = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["ServiceOrderSegmentNumber"]);
                    objServiceOrderSegment.ServiceOrderDescription = objDataSet.Tables[0].Rows[0]["ServiceOrderDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceOrderDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.SegmentStatusDesc = objDataSet.Tables[0].Rows[0]["SegmentStatus"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SegmentStatus"].ToString() : string.Empty;
                    objServiceOrderSegment.SegmentBlockStatusDesc = objDataSet.Tables[0].Rows[0]["BlockedStatus"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["BlockedStatus"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceOfficeID = objDataSet.Tables[0].Rows[0]["ServiceOfficeID"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceOfficeID"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerCode = objDataSet.Tables[0].Rows[0]["CustomerCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerCode"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerName = objDataSet.Tables[0].Rows[0]["CustomerName"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerName"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerContactCode = objDataSet.Tables[0].Rows[0]["CustomerContact"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerContact"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerContactName = objDataSet.Tables[0].Rows[0]["ContactName"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ContactName"].ToString() : string.Empty;
                    objServiceOrderSegment.Foreman = objDataSet.Tables[0].Rows[0]["ForeMan"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ForeMan"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerUnit = objDataSet.Tables[0].Rows[0]["CustomerUnit"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerUnit"].ToString() : string.Empty;
                    objServiceOrderSegment.UnitNumber = objDataSet.Tables[0].Rows[0]["UnitNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["UnitNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.UnitNumberDescription = objDataSet.Tables[0].Rows[0]["UnitNumberDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["UnitNumberDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.ModelNumber = objDataSet.Tables[0].Rows[0]["ModelNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ModelNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.ModelNumberDescription = objDataSet.Tables[0].Rows[0]["ModelNumberDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ModelNumberDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.SerialNumber = objDataSet.Tables[0].Rows[0]["SerialNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerialNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.ComponentClass = objDataSet.Tables[0].Rows[0]["ComponentClass"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ComponentClass"].ToString() : string.Empty;
                    objServiceOrderSegment.ComponentClassDescription = objDataSet.Tables[0].Rows[0]["ComponentClassDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ComponentClassDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.Manufacturer = objDataSet.Tables[0].Rows[0]["Manufacturer"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Manufacturer"].ToString() : string.Empty;
                    objServiceOrderSegment.ManufacturerDescription = objDataSet.Tables[0].Rows[0]["ManufacturerDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ManufacturerDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.JobCode = objDataSet.Tables[0].Rows[0]["JobCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["JobCode"].ToString() : string.Empty;
                    objServiceOrderSegment.JobCodeDescription = objDataSet.Tables[0].Rows[0]["JobCodeDescription"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["JobCodeDescription"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceType = objDataSet.Tables[0].Rows[0]["ServiceType"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceType"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceTypeDescription = objDataSet.Tables[0].Rows[0]["ServiceTypeDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceTypeDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteAddressCode = objDataSet.Tables[0].Rows[0]["WorkSiteAddressCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkSiteAddressCode"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteAddress = objDataSet.Tables[0].Rows[0]["WorkSiteAddress"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkSiteAddress"].ToString() : string.Empty;
                    objServiceOrderSegment.Location = objDataSet.Tables[0].Rows[0]["Location"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Location"].ToString() : string.Empty;
                    objServiceOrderSegment.SegmentDesc = objDataSet.Tables[0].Rows[0]["SegmentDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SegmentDesc"].ToString() : string.Empty;

                    // Start and end times go through UserTimeZone.ToLocalTime and are then
                    // formatted with "g", the current culture's short date plus short time without
                    // seconds. The resulting text therefore depends on the thread culture of the
                    // request. A null column gives an empty string instead of a time.
                    objServiceOrderSegment.StartTime = objDataSet.Tables[0].Rows[0]["StartTime"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["StartTime"]))).ToString("g") : string.Empty;
                    objServiceOrderSegment.EndTime = objDataSet.Tables[0].Rows[0]["EndTime"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["EndTime"]))).ToString("g") : string.Empty;

                    objServiceOrderSegment.SerialCode = objDataSet.Tables[0].Rows[0]["SerializeCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerializeCode"].ToString() : string.Empty;
                    objServiceOrderSegment.SerialName = objDataSet.Tables[0].Rows[0]["SerializeName"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerializeName"].ToString() : string.Empty;
                    objServiceOrderSegment.SerialNo = objDataSet.Tables[0].Rows[0]["SerialNo"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerialNo"].ToString() : string.Empty;

                    // The promise date uses the same time-zone conversion and "g" format as the
                    // start and end times, so all three read consistently on screen.
                    objServiceOrderSegment.PromiseDate = objDataSet.Tables[0].Rows[0]["PromiseDate"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["PromiseDate"]))).ToString("g") : string.Empty;

                    objServiceOrderSegment.Complaint = objDataSet.Tables[0].Rows[0]["Complaint"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Complaint"].ToString() : string.Empty;
                    objServiceOrderSegment.Cause = objDataSet.Tables[0].Rows[0]["Cause"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Cause"].ToString() : string.Empty;
                    objServiceOrderSegment.Correction = objDataSet.Tables[0].Rows[0]["Correction"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Correction"].ToString() : string.Empty;
                    objServiceOrderSegment.Coverage = objDataSet.Tables[0].Rows[0]["Coverage"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Coverage"].ToString() : string.Empty;
                    // Priority is written only when the column has a value. On DBNull the property
                    // keeps whatever default ServiceOrderSegment gives it, rather than being
                    // forced to zero here.
                    if (objDataSet.Tables[0].Rows[0]["ProblemPriority"] != DBNull.Value)
                    {
                        objServiceOrderSegment.Priority = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["ProblemPriority"]);
                    }
                    // WorksiteAddress was already filled from the WorkSiteAddress column above.
                    // This assignment replaces it with WorkAddr1, so the WorkAddr1 value is the
                    // one the caller receives.
                    objServiceOrderSegment.WorksiteAddress = objDataSet.Tables[0].Rows[0]["WorkAddr1"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkAddr1"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteAddress2 = objDataSet.Tables[0].Rows[0]["WorkAddr2"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkAddr2"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteApartment = objDataSet.Tables[0].Rows[0]["WorkAptNum"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkAptNum"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteCity = objDataSet.Tables[0].Rows[0]["WorkCity"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkCity"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksitePost = objDataSet.Tables[0].Rows[0]["WorkPost"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkPost"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteState = objDataSet.Tables[0].Rows[0]["WorkState"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkState"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteZipcode = objDataSet.Tables[0].Rows[0]["WorkZip"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkZip"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteCountry = objDataSet.Tables[0].Rows[0]["WorkCntry"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkCntry"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteCounty = objDataSet.Tables[0].Rows[0]["WorkCounty"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkCounty"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteArea = objDataSet.Tables[0].Rows[0]["WorkArea"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkArea"].ToString() : string.Empty;

                    // The unit comes from the session and is lower-cased before the compare, so
                    // "MIN", "Min" and "min" all take the minute branch. A missing key or any
                    // other value takes the plain-hours branch. A new Helper is created for each
                    // call.
                    Helper h = new Helper();
                    if (HttpContext.Current.Session["LaborRateTimeUnit"] != null &&
                  HttpContext.Current.Session["LaborRateTimeUnit"].ToString().ToLower() == "min")
                    {
                        // In minute mode Estimated_Hrs is treated as a count of minutes.
                        // Convert.ToInt32 rounds a fractional value to the nearest whole number,
                        // with halves going to the even neighbour, and Helper.RoundMinutes turns
                        // that count into Est_Hours. A DBNull value throws here and reaches the
                        // catch block.
                        objServiceOrderSegment.Est_Hours = h.RoundMinutes(Convert.ToInt32(objDataSet.Tables[0].Rows[0]["Estimated_Hrs"]));
                    }
                    else
                    {
                        // In hour mode the stored value is copied straight across as a double,
                        // with no rounding. A DBNull value throws InvalidCastException and reaches
                        // the catch block.
                        objServiceOrderSegment.Est_Hours = Convert.ToDouble(objDataSet.Tables[0].Rows[0]["Estimated_Hrs"]);
                    }
                }
                // Reached only when nothing above threw. A failure jumps straight to the catch
                // block, so a trace shows a start entry with no matching end entry for failed
                // calls.
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                // Exception handling is the same across the class: when exception logging is on,
                // the message, stack trace and an XML form from LogUtility.GetSerializedData are
                // stored under this method's name and user. The exception is then rethrown so the
                // caller still sees the failure.
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader + System.Environment.NewLine + "SOS:" + intServiceSegment;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                // A bare throw keeps the original exception object and its stack trace, so callers
                // and outer logs see where the DAL or the mapping failed, not this catch block.
                throw;
            }
            return objServiceOrderSegment;
        }

        /// <summary>
        ///	This method is used to get all the ServiceOrderSegment(SOS) for the particular  ServiceOrder(SO).
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="strServiceHeader">strServiceHeader</param>
        /// <param name="intServiceSegment">intServiceSegment</param>
        /// <param name="user">user name</param>
        /// <returns></returns>
        public ServiceOrderSegment GetServiceOrderSegmentDetails(string strCompanyName, string strServiceHeader, int intServiceSegment, string lineNo, string user = "", string erpDataLang = "")
        {
            // This overload also sends lineNo and erpDataLang to the DAL and logs lineNo. It
            // derives Est_Hours from the row's EndDate minus StartDate instead of the
            // Estimated_Hrs column. Because the first overload also ends in an optional string, a
            // call with exactly four arguments binds to the first overload, where the fourth
            // argument becomes user. Reaching this overload with defaults therefore takes at least
            // five arguments.
            string methodName = className + ".GetServiceOrderSegmentDetails";
            string parametersString = string.Empty;
            string username = string.Empty;

            ServiceOrderSegment objServiceOrderSegment = new ServiceOrderSegment();
            System.Data.DataSet objDataSet = null;
            try
            {
                if (user != "")
                {
                    username = user;
                }
                else
                {
                    username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader + System.Environment.NewLine + "SOS:" + intServiceSegment + System.Environment.NewLine + "LineNo:" + lineNo;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                // The same mapping as the first overload follows, so the row must carry all of
                // those columns. In addition, EndDate and StartDate must be present for the
                // duration step further down.
                objDataSet = objServiceOrderSegmentDAL.GetServiceOrderSegmentDetails(strCompanyName, strServiceHeader, intServiceSegment, lineNo, username, erpDataLang);
                if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
                {
                    objServiceOrderSegment.ServiceOrderNumber = objDataSet.Tables[0].Rows[0]["ServiceOrderNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceOrderNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceOrderSegmentNumber = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["ServiceOrderSegmentNumber"]);
                    objServiceOrderSegment.ServiceOrderDescription = objDataSet.Tables[0].Rows[0]["ServiceOrderDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceOrderDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.SegmentStatusDesc = objDataSet.Tables[0].Rows[0]["SegmentStatus"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SegmentStatus"].ToString() : string.Empty;
                    objServiceOrderSegment.SegmentBlockStatusDesc = objDataSet.Tables[0].Rows[0]["BlockedStatus"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["BlockedStatus"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceOfficeID = objDataSet.Tables[0].Rows[0]["ServiceOfficeID"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceOfficeID"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerCode = objDataSet.Tables[0].Rows[0]["CustomerCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerCode"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerName = objDataSet.Tables[0].Rows[0]["CustomerName"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerName"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerContactCode = objDataSet.Tables[0].Rows[0]["CustomerContact"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerContact"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerContactName = objDataSet.Tables[0].Rows[0]["ContactName"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ContactName"].ToString() : string.Empty;
                    objServiceOrderSegment.Foreman = objDataSet.Tables[0].Rows[0]["ForeMan"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ForeMan"].ToString() : string.Empty;
                    objServiceOrderSegment.CustomerUnit = objDataSet.Tables[0].Rows[0]["CustomerUnit"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["CustomerUnit"].ToString() : string.Empty;
                    objServiceOrderSegment.UnitNumber = objDataSet.Tables[0].Rows[0]["UnitNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["UnitNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.UnitNumberDescription = objDataSet.Tables[0].Rows[0]["UnitNumberDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["UnitNumberDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.ModelNumber = objDataSet.Tables[0].Rows[0]["ModelNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ModelNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.ModelNumberDescription = objDataSet.Tables[0].Rows[0]["ModelNumberDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ModelNumberDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.SerialNumber = objDataSet.Tables[0].Rows[0]["SerialNumber"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerialNumber"].ToString() : string.Empty;
                    objServiceOrderSegment.ComponentClass = objDataSet.Tables[0].Rows[0]["ComponentClass"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ComponentClass"].ToString() : string.Empty;
                    objServiceOrderSegment.ComponentClassDescription = objDataSet.Tables[0].Rows[0]["ComponentClassDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ComponentClassDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.Manufacturer = objDataSet.Tables[0].Rows[0]["Manufacturer"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Manufacturer"].ToString() : string.Empty;
                    objServiceOrderSegment.ManufacturerDescription = objDataSet.Tables[0].Rows[0]["ManufacturerDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ManufacturerDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.JobCode = objDataSet.Tables[0].Rows[0]["JobCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["JobCode"].ToString() : string.Empty;
                    objServiceOrderSegment.JobCodeDescription = objDataSet.Tables[0].Rows[0]["JobCodeDescription"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["JobCodeDescription"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceType = objDataSet.Tables[0].Rows[0]["ServiceType"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceType"].ToString() : string.Empty;
                    objServiceOrderSegment.ServiceTypeDescription = objDataSet.Tables[0].Rows[0]["ServiceTypeDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["ServiceTypeDesc"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteAddressCode = objDataSet.Tables[0].Rows[0]["WorkSiteAddressCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkSiteAddressCode"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteAddress = objDataSet.Tables[0].Rows[0]["WorkSiteAddress"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkSiteAddress"].ToString() : string.Empty;
                    objServiceOrderSegment.Location = objDataSet.Tables[0].Rows[0]["Location"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Location"].ToString() : string.Empty;
                    objServiceOrderSegment.SegmentDesc = objDataSet.Tables[0].Rows[0]["SegmentDesc"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SegmentDesc"].ToString() : string.Empty;

                    objServiceOrderSegment.StartTime = objDataSet.Tables[0].Rows[0]["StartTime"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["StartTime"]))).ToString("g") : string.Empty;
                    objServiceOrderSegment.EndTime = objDataSet.Tables[0].Rows[0]["EndTime"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["EndTime"]))).ToString("g") : string.Empty;

                    objServiceOrderSegment.SerialCode = objDataSet.Tables[0].Rows[0]["SerializeCode"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerializeCode"].ToString() : string.Empty;
                    objServiceOrderSegment.SerialName = objDataSet.Tables[0].Rows[0]["SerializeName"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerializeName"].ToString() : string.Empty;
                    objServiceOrderSegment.SerialNo = objDataSet.Tables[0].Rows[0]["SerialNo"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["SerialNo"].ToString() : string.Empty;

                    objServiceOrderSegment.PromiseDate = objDataSet.Tables[0].Rows[0]["PromiseDate"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["PromiseDate"]))).ToString("g") : string.Empty;

                    objServiceOrderSegment.Complaint = objDataSet.Tables[0].Rows[0]["Complaint"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Complaint"].ToString() : string.Empty;
                    objServiceOrderSegment.Cause = objDataSet.Tables[0].Rows[0]["Cause"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Cause"].ToString() : string.Empty;
                    objServiceOrderSegment.Correction = objDataSet.Tables[0].Rows[0]["Correction"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Correction"].ToString() : string.Empty;
                    objServiceOrderSegment.Coverage = objDataSet.Tables[0].Rows[0]["Coverage"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["Coverage"].ToString() : string.Empty;
                    if (objDataSet.Tables[0].Rows[0]["ProblemPriority"] != DBNull.Value)
                    {
                        objServiceOrderSegment.Priority = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["ProblemPriority"]);
                    }
                    objServiceOrderSegment.WorksiteAddress = objDataSet.Tables[0].Rows[0]["WorkAddr1"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkAddr1"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteAddress2 = objDataSet.Tables[0].Rows[0]["WorkAddr2"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkAddr2"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteApartment = objDataSet.Tables[0].Rows[0]["WorkAptNum"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkAptNum"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteCity = objDataSet.Tables[0].Rows[0]["WorkCity"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkCity"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksitePost = objDataSet.Tables[0].Rows[0]["WorkPost"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkPost"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteState = objDataSet.Tables[0].Rows[0]["WorkState"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkState"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteZipcode = objDataSet.Tables[0].Rows[0]["WorkZip"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkZip"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteCountry = objDataSet.Tables[0].Rows[0]["WorkCntry"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkCntry"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteCounty = objDataSet.Tables[0].Rows[0]["WorkCounty"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkCounty"].ToString() : string.Empty;
                    objServiceOrderSegment.WorksiteArea = objDataSet.Tables[0].Rows[0]["WorkArea"] != DBNull.Value ? objDataSet.Tables[0].Rows[0]["WorkArea"].ToString() : string.Empty;

                    // HH.MM - based on end day and start day calculating Hours and Minutes. 
                    // As we got End Date and Start Date we can able to decide and calculate the Hours correctly.
                    TimeSpan t1 = Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["EndDate"]) - Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["StartDate"]);
                    // The span is rebuilt from its total minutes before it is split. hrs truncates
                    // TotalHours and minutes is the 0 to 59 minute part. Example: a span of 26
                    // hours 5 minutes gives TotalHours 26.08, so hrs is 26 and minutes is 5. A
                    // DBNull date makes Convert.ToDateTime throw before this point.
                    TimeSpan t2 = TimeSpan.FromMinutes(t1.TotalMinutes);
                    var hrs = (int)t2.TotalHours;
                    var minutes = t2.Minutes;
                    // The minutes are padded to two digits so that 5 minutes reads as ".05" rather
                    // than ".5". The result is hours and minutes, not decimal hours: 1 hour 30
                    // minutes becomes "1.30", and Est_Hours becomes 1.30, not 1.5.
                    string est = Convert.ToString(hrs) + "." + minutes.ToString("00");

                    Helper h = new Helper();
                    if (HttpContext.Current.Session["LaborRateTimeUnit"] != null &&
                  HttpContext.Current.Session["LaborRateTimeUnit"].ToString().ToLower() == "min")
                    {
                        // In minute mode the whole span is taken as minutes: 1 hour 30 minutes
                        // gives TotalMinutes 90. Convert.ToInt32 rounds any fractional minute, and
                        // Helper.RoundMinutes produces Est_Hours from that count.
                        objServiceOrderSegment.Est_Hours = h.RoundMinutes(Convert.ToInt32(t2.TotalMinutes));
                    }
                    else
                    {
                        // Parsed with the invariant culture, so the "." separator is always read
                        // as a decimal point.
                        objServiceOrderSegment.Est_Hours = Convert.ToDouble(est, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader + System.Environment.NewLine + "SOS:" + intServiceSegment + System.Environment.NewLine + "LineNo:" + lineNo;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objServiceOrderSegment;
        }

        /// <summary>
        /// Builds one summary entry per row the DAL returns for a service order, for map display.
        /// It returns null, not an empty array, when there are no rows, so callers must test for
        /// null. It always reads the user from the session, and its trace check passes CALL_FROM_AD
        /// where most methods here pass CALL_FROM_TR.
        /// </summary>
        public ServiceOrderSegment[] GetServiceOrderSegmentDetailsMapView(string strCompanyName, string strServiceHeader)
        {
            string methodName = className + ".GetServiceOrderSegmentDetailsMapView";
            string parametersString = string.Empty;
            string username = string.Empty;

            System.Data.DataSet objDataSet = null;
            ServiceOrderSegment[] objServiceOrderSegment = null;
            try
            {

                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_AD);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "SO: " + strServiceHeader;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetServiceOrderSegmentDetailsMapView(strCompanyName, strServiceHeader);
                if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
                {
                    // The array is sized to the row count. i starts at zero and goes up once per
                    // foreach pass, so entry i matches row i in the table's order.
                    objServiceOrderSegment = new ServiceOrderSegment[objDataSet.Tables[0].Rows.Count];
                    int i = 0;
                    foreach (System.Data.DataRow dataRow in objDataSet.Tables[0].Rows)
                    {
                        objServiceOrderSegment[i] = new ServiceOrderSegment();
                        objServiceOrderSegment[i].ServiceOrderNumber = dataRow["ServiceOrderNumber"] != DBNull.Value ? dataRow["ServiceOrderNumber"].ToString() : string.Empty;
                        objServiceOrderSegment[i].ServiceOrderSegmentNumber = Convert.ToInt32(dataRow["ServiceOrderSegmentNumber"]);
                        objServiceOrderSegment[i].SegmentStatusDesc = dataRow["SegmentStatus"] != DBNull.Value ? dataRow["SegmentStatus"].ToString() : string.Empty;
                        objServiceOrderSegment[i].CustomerCode = dataRow["CustomerCode"] != DBNull.Value ? dataRow["CustomerCode"].ToString() : string.Empty;
                        objServiceOrderSegment[i].CustomerName = dataRow["CustomerName"] != DBNull.Value ? dataRow["CustomerName"].ToString() : string.Empty;
                        objServiceOrderSegment[i].Foreman = dataRow["ForeMan"] != DBNull.Value ? dataRow["ForeMan"].ToString() : string.Empty;
                        objServiceOrderSegment[i].ForemanName = dataRow["ForemanName"] != DBNull.Value ? dataRow["ForemanName"].ToString() : string.Empty;

                        // Uses a fixed pattern of two-digit day, abbreviated month name,
                        // four-digit year and a 12-hour clock with an AM/PM designator. The month
                        // name and the designator still come from the current culture.
                        objServiceOrderSegment[i].StartTime = dataRow["StartTime"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(dataRow["StartTime"]))).ToString("dd-MMM-yyyy hh:mm tt") : string.Empty;
                        objServiceOrderSegment[i].EndTime = dataRow["EndTime"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(dataRow["EndTime"]))).ToString("dd-MMM-yyyy hh:mm tt") : string.Empty;

                        objServiceOrderSegment[i].WorksiteAddress = dataRow["WorkAddr1"] != DBNull.Value ? dataRow["WorkAddr1"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteAddress2 = dataRow["WorkAddr2"] != DBNull.Value ? dataRow["WorkAddr2"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteApartment = dataRow["WorkAptNum"] != DBNull.Value ? dataRow["WorkAptNum"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteCity = dataRow["WorkCity"] != DBNull.Value ? dataRow["WorkCity"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksitePost = dataRow["WorkPost"] != DBNull.Value ? dataRow["WorkPost"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteState = dataRow["WorkState"] != DBNull.Value ? dataRow["WorkState"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteZipcode = dataRow["WorkZip"] != DBNull.Value ? dataRow["WorkZip"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteCountry = dataRow["WorkCntry"] != DBNull.Value ? dataRow["WorkCntry"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteCounty = dataRow["WorkCounty"] != DBNull.Value ? dataRow["WorkCounty"].ToString() : string.Empty;
                        objServiceOrderSegment[i].WorksiteArea = dataRow["WorkArea"] != DBNull.Value ? dataRow["WorkArea"].ToString() : string.Empty;


                        objServiceOrderSegment[i].Scheduled_Hrs = Convert.ToDouble(dataRow["Scheduled_Hours"]);
                        objServiceOrderSegment[i].Actual_Hrs = Convert.ToDouble(dataRow["Actual_Hours"]);

                        // Assembles one display address for this row from the separate worksite
                        // fields. Those fields were all filled above with string.Empty in place of
                        // DBNull, so the Trim calls below never meet a null.
                        System.Text.StringBuilder sbWorkSiteAddress = new System.Text.StringBuilder();
                        // The settings are reloaded for every row and stored into the static
                        // field. The IsJapanAddressFormat value is lower-cased before the compare,
                        // so "True" also selects the Japanese order. A missing key becomes an
                        // empty string through Convert.ToString and selects the other order.
                        htAppSetting = new ApplicationSettings().GetApplicationSettings();
                        if (Convert.ToString(htAppSetting["IsJapanAddressFormat"]).ToLower() == "true")
                        {
                            // Japanese order is zip, state, city, then street address, each
                            // skipped when blank. Example: zip "Z", state "S", city "C", address
                            // "A" gives "Z,S,C,A". When the address is blank the text ends in a
                            // comma, as in "Z,S,C,". Apartment, county, country, area and the
                            // second address line are left out.
                            if (!objServiceOrderSegment[i].WorksiteZipcode.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteZipcode.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteState.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteState.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteCity.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteCity.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteAddress.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteAddress.Trim());
                            }
                        }
                        else
                        {
                            // Default order is address, apartment, county, city, state, zip,
                            // country, then area. Each part except area carries a trailing comma.
                            // Example: address "A", city "C", zip "Z", the rest blank, gives
                            // "A,C,Z,". Area is appended without trimming, and WorksiteAddress2 is
                            // not used in either order.
                            if (!objServiceOrderSegment[i].WorksiteAddress.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteAddress.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteApartment.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteApartment.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteCounty.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteCounty.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteCity.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteCity.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteState.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteState.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteZipcode.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteZipcode.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteCountry.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteCountry.Trim() + ",");
                            }
                            if (!objServiceOrderSegment[i].WorksiteArea.Trim().Equals(""))
                            {
                                sbWorkSiteAddress.Append(objServiceOrderSegment[i].WorksiteArea);
                            }
                        }
                        // WorksiteAddress now holds the combined text instead of the WorkAddr1
                        // value read earlier. The individual parts stay available in their own
                        // properties for callers that need them.
                        objServiceOrderSegment[i].WorksiteAddress = sbWorkSiteAddress.ToString();
                        i++;
                    }
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username:" + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + strServiceHeader;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objServiceOrderSegment;
        }

        //Method to get all equipment details based on SO number
        public ServiceOrderSegment[] GetEquipmentDetails(string strCompanyName, string strServiceHeader)
        {
            // Returns one entry per equipment row for the service order, filling only the unit,
            // position, address, last-update, machine, serial and model properties. Like the map
            // view, it returns null rather than an empty array when the DAL gives no rows.
            string methodName = className + ".GetEquipmentDetails";
            string parametersString = string.Empty;
            string username = string.Empty;

            System.Data.DataSet objDataSet = null;
            ServiceOrderSegment[] objServiceOrderSegment = null;
            try
            {

                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeader;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetEquipmentDetails(strCompanyName, strServiceHeader);
                if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
                {
                    objServiceOrderSegment = new ServiceOrderSegment[objDataSet.Tables[0].Rows.Count];
                    int i = 0;
                    foreach (System.Data.DataRow dataRow in objDataSet.Tables[0].Rows)
                    {
                        objServiceOrderSegment[i] = new ServiceOrderSegment();
                        objServiceOrderSegment[i].UnitNumber = dataRow["UnitNumber"] != DBNull.Value ? dataRow["UnitNumber"].ToString() : string.Empty;
                        // Latitude and longitude are kept as the column text, not parsed as
                        // numbers. Longitude is read from the column named "Logitude"; the key
                        // must match the DAL's column name exactly, or the DataRow indexer throws
                        // ArgumentException.
                        objServiceOrderSegment[i].Latitude = dataRow["Latitude"] != DBNull.Value ? dataRow["Latitude"].ToString() : string.Empty;
                        objServiceOrderSegment[i].Longitude = dataRow["Logitude"] != DBNull.Value ? dataRow["Logitude"].ToString() : string.Empty;
                        objServiceOrderSegment[i].EquipmentAddress = dataRow["EquipmentAddress"] != DBNull.Value ? dataRow["EquipmentAddress"].ToString() : string.Empty;
                        // The last location update uses the same time-zone conversion and fixed
                        // day, month, year and 12-hour pattern as the map view's start and end
                        // times.
                        objServiceOrderSegment[i].EquipLastLocUpdatedOn = dataRow["LastUpdatedDate"] != DBNull.Value ? (UserTimeZone.ToLocalTime(Convert.ToDateTime(dataRow["LastUpdatedDate"]))).ToString("dd-MMM-yyyy hh:mm tt") : string.Empty;
                        objServiceOrderSegment[i].CustMachine = dataRow["CustMachine"] != DBNull.Value ? dataRow["CustMachine"].ToString() : string.Empty;
                        objServiceOrderSegment[i].SerialNo = dataRow["SerialNo"] != DBNull.Value ? dataRow["SerialNo"].ToString() : string.Empty;
                        // The model comes from columns named Model and ModelDesc. These differ
                        // from the ModelNumber and ModelNumberDesc columns used by the segment
                        // detail methods, even though both fill the same properties.
                        objServiceOrderSegment[i].ModelNumber = dataRow["Model"] != DBNull.Value ? dataRow["Model"].ToString() : string.Empty;
                        objServiceOrderSegment[i].ModelNumberDescription = dataRow["ModelDesc"] != DBNull.Value ? dataRow["ModelDesc"].ToString() : string.Empty;
                        i++;
                    }
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strServiceHeader;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objServiceOrderSegment;
        }

        #endregion

        #region "Create new Service order"

        /// <summary>
        ///  This method is used to get the ALL Branch names.
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <returns>returns the data set of baranch names</returns>
        public System.Data.DataSet GetAllBranchNamesForUser(string strCompanyName, string strServiceCenterList)
        {
            // Passes the company and the service center list to the DAL without changing them and
            // returns the DataSet exactly as the DAL gives it, which may be null. This method adds
            // only the trace and exception logging around the call.
            string methodName = className + ".GetAllBranchNamesForUser";
            string parametersString = string.Empty;
            string username = string.Empty;

            System.Data.DataSet objDataSet = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC List:" + strServiceCenterList;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetAllBranchNamesForUser(strCompanyName, strServiceCenterList);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC List:" + strServiceCenterList;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;
        }

        /// <summary>
        ///  This method is used to get the description given a type a code.
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <returns>returns the data set of miscellaneous details</returns>
        public System.Data.DataSet GetMiscellaneousDetails(string strCompanyName, string strCode, string CultureCode)
        {
            // Forwards the code and culture code to the DAL with a fixed empty string as the
            // fourth argument, and returns the DataSet unchanged.
            string methodName = className + ".GetMiscellaneousDetails";
            string parametersString = string.Empty;
            string username = string.Empty;

            System.Data.DataSet objDataSet = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "Code:" + strCode + System.Environment.NewLine + "CultureCode:" + CultureCode;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetMiscellaneousDetails(strCompanyName, strCode, CultureCode, "");
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "Code:" + strCode + System.Environment.NewLine + "CultureCode:" + CultureCode;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;
        }

        /// <summary>
        /// 	This method is used to get the default service center  description.
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="strDefaultServiceCenter">Service Center</param>
        /// <returns>returns the default service center description</returns>
        public string GetDefaultServiceCenter(string strCompanyName, string strDefaultServiceCenter)
        {
            // The strDefaultServiceCenter parameter doubles as the result. If the DAL call throws
            // before the assignment, the exception log still shows the caller's input value,
            // because the parameter has not been replaced yet.
            string methodName = className + ".GetDefaultServiceCenter";
            string parametersString = string.Empty;
            string username = string.Empty;

            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "DefaultServiceCenter:" + strDefaultServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                // After this assignment the parameter holds the DAL's answer, and that is what the
                // method returns to the caller.
                strDefaultServiceCenter = objServiceOrderSegmentDAL.GetDefaultServiceCenter(strCompanyName, strDefaultServiceCenter);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "DefaultServiceCenter:" + strDefaultServiceCenter;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return strDefaultServiceCenter;
        }

        /// <summary>
        /// Gets the Planning Details based on SO and SOS Number
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="ServiceOrder">SO Number</param>
        /// <param name="sos">SOS Number</param>
        /// <returns></returns>
        public ServicePlanning GetServicePlanningDetails(string strCompanyName, string ServiceOrder, string sos)
        {
            // Copies the first planning row into a new ServicePlanning, or returns it with default
            // values when there are no rows. There is no null check on the DataSet here, unlike
            // the segment methods. DBNull.ToString gives an empty string, so null columns arrive
            // as empty text.
            string methodName = className + ".GetServicePlanningDetails";
            string parametersString = string.Empty;
            string username = string.Empty;

            ServicePlanning servicePlanning = new ServicePlanning();
            DataSet servicePlanningds = null;

            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + ServiceOrder + System.Environment.NewLine + "SOS:" + sos;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }


                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                servicePlanningds = objServiceOrderSegmentDAL.GetServicePlanningDetails(strCompanyName, ServiceOrder, sos);

                if (servicePlanningds.Tables[0].Rows.Count > 0)
                {
                    // Status is read from the column Status1. PlannedDate is the raw value's
                    // ToString in the current culture, with no UserTimeZone conversion, unlike the
                    // segment detail dates.
                    servicePlanning.ActivityNo = servicePlanningds.Tables[0].Rows[0]["ActivityNo"].ToString();
                    servicePlanning.ServiceEventNo = servicePlanningds.Tables[0].Rows[0]["ServiceEventNo"].ToString();
                    servicePlanning.RampContractNo = servicePlanningds.Tables[0].Rows[0]["RAMPContractNo"].ToString();
                    servicePlanning.SegmentNo = servicePlanningds.Tables[0].Rows[0]["SegmentNo"].ToString();
                    servicePlanning.Status = servicePlanningds.Tables[0].Rows[0]["Status1"].ToString();
                    servicePlanning.PlannedDate = servicePlanningds.Tables[0].Rows[0]["PlannedDate"].ToString();
                }

                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SO:" + ServiceOrder + System.Environment.NewLine + "SOS:" + sos;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return servicePlanning;
        }

        /// <summary>
        /// This method is used to set the 	Service Center Addresses.
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="strServiceCenter">strServiceCenter</param>
        /// <returns>objAddress - Address class</returns>
        public Address GetServiceCenterAddress(string strCompanyName, string strServiceCenter)
        {
            // The DAL object is created before the try block, so a failure while constructing it
            // is not logged by this method's catch. With no rows, the Address comes back with its
            // default values.
            string methodName = className + ".GetServiceCenterAddress";
            string parametersString = string.Empty;
            string username = string.Empty;

            ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
            Address objAddress = new Address();

            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);
                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC:" + strServiceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                DataSet objDataSet = objServiceOrderSegmentDAL.GetServiceCenterAddress(strCompanyName, strServiceCenter);
                if (objDataSet.Tables[0].Rows.Count > 0)
                {
                    objAddress.DepartmentAddress1 = objDataSet.Tables[0].Rows[0]["DeptAddr1"].ToString();
                    objAddress.DepartmentAddress2 = objDataSet.Tables[0].Rows[0]["DeptAddr2"].ToString();
                    objAddress.DepartmentAptNo = objDataSet.Tables[0].Rows[0]["DeptAptNum"].ToString();
                    objAddress.DepartmentPost = objDataSet.Tables[0].Rows[0]["DeptPost"].ToString();
                    objAddress.DepartmentCity = objDataSet.Tables[0].Rows[0]["DeptCity"].ToString();
                    objAddress.DepartmentState = objDataSet.Tables[0].Rows[0]["DeptState"].ToString();
                    objAddress.DepartmentZip = objDataSet.Tables[0].Rows[0]["DeptZip"].ToString();
                    objAddress.DepartmentCountry = objDataSet.Tables[0].Rows[0]["DeptCntry"].ToString();
                    // County and area are read from the WorkCounty and WorkArea columns rather
                    // than Dept-prefixed ones, so the DAL query must return those two names
                    // alongside the department fields.
                    objAddress.DepartmentCounty = objDataSet.Tables[0].Rows[0]["WorkCounty"].ToString();
                    objAddress.DepartmentArea = objDataSet.Tables[0].Rows[0]["WorkArea"].ToString();
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username:" + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + "SC:" + strServiceCenter;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objAddress;
        }
        #endregion

        #region Skill and Task related methods

        /// <summary>
        /// Method to get the required skill details
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="strSONumber">SO number</param>
        /// <param name="strSOSNumber">SOS Number</param>
        /// <returns>Data set of Skill required for the Service order Segment</returns>
        public DataSet GetServiceSegmentSkillDetails(string strCompanyName, string strSONumber, int strSOSNumber)
        {
            // Thin wrapper around the DAL's GetServiceOrderSkillDetails. The segment argument is
            // an int despite its str prefix, and the DataSet is returned unchanged.
            string methodName = className + ".GetServiceSegmentSkillDetails";
            string parametersString = string.Empty;
            string username = string.Empty;

            DataSet objDataSet = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strSONumber + System.Environment.NewLine + " SOS:" + strSOSNumber;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetServiceOrderSkillDetails(strCompanyName, strSONumber, strSOSNumber);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {

                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strSONumber + System.Environment.NewLine + " SOS:" + strSOSNumber;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;
        }

        /// <summary>
        /// Method to get the required Task details
        /// </summary>
        /// <param name="strCompanyName">Company name</param>
        /// <param name="strSONumber">SO number</param>
        /// <param name="strSOSNumber">SOS Number</param>
        /// <returns>Data set of Task required for the Service order Segment</returns>
        public DataSet GetServiceSegmentTaskDetails(string strCompanyName, string strSONumber, int strSOSNumber)
        {
            // Returns the segment's task rows, converting each Estimated_Hours value in place when
            // the session says minutes.
            string methodName = className + ".GetServiceSegmentTaskDetails";
            string parametersString = string.Empty;
            string username = string.Empty;
            // methodName is replaced by the bare method name, so this method's log entries lack
            // the "ServiceOrderSegmentManager." prefix used everywhere else. Searches on the full
            // name will not find them.
            methodName = "GetServiceSegmentTaskDetails";
            DataSet objDataSet = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);
                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strSONumber + System.Environment.NewLine + " SOS:" + strSOSNumber;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();

                objDataSet = objServiceOrderSegmentDAL.GetServiceOrderTaskDetails(strCompanyName, strSONumber, strSOSNumber);
                // Conversion runs only in minute mode and only when a first table with rows
                // exists. Each row's Estimated_Hours is replaced by Helper.MintsToHours of its
                // rounded integer value, so the caller receives an already converted DataSet and
                // must not convert it a second time. A DBNull value in that column makes
                // Convert.ToInt32 throw.
                if (HttpContext.Current.Session["LaborRateTimeUnit"] != null &&
                    HttpContext.Current.Session["LaborRateTimeUnit"].ToString().ToLower() == "min" && objDataSet != null
                    && objDataSet.Tables != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0] != null
                    && objDataSet.Tables[0].Rows.Count > 0)
                {
                    Helper h = new Helper();
                    for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                    {
                        objDataSet.Tables[0].Rows[i]["Estimated_Hours"] =
                        h.MintsToHours(Convert.ToInt32(objDataSet.Tables[0].Rows[i]["Estimated_Hours"]));
                    }
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + strCompanyName + System.Environment.NewLine + " SO:" + strSONumber + System.Environment.NewLine + " SOS:" + strSOSNumber;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;
        }

        #endregion

        #region Text from BDE
        /// <summary>
        /// Get the Segment Details Text from BDE
        /// </summary>
        /// <param name="Company"></param>
        /// <param name="ServiceorderNo"></param>
        /// <param name="segmentNo"></param>
        /// <param name="result"></param>
        /// <param name="SegmentDetails"></param>
        /// <returns></returns>
        public string GetMiscellaneousDetailsFromBDE(string Company, string ServiceorderNo, string segmentNo, string result, string SegmentDetails)
        {
            // Forwards all five values to the DAL and returns its string. The result and
            // SegmentDetails arguments pass through unchanged; this method only adds logging,
            // including both values in the parameter text.
            string methodName = className + ".GetMiscellaneousDetailsFromBDE";
            string parametersString = string.Empty;
            string username = string.Empty;
            string res = string.Empty;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " SegmentDetails:" + SegmentDetails;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                res = objServiceOrderSegmentDAL.GetMiscellaneousDetailsFromBDE(Company, ServiceorderNo, segmentNo, result, SegmentDetails);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " SegmentDetails:" + SegmentDetails;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return res;
        }

        /// <summary>
        /// Save the text values to BDE
        /// </summary>
        /// <param name="Company"></param>
        /// <param name="ServiceorderNo"></param>
        /// <param name="segmentNo"></param>
        /// <param name="result"></param>
        /// <param name="segmentdata"></param>
        /// <param name="txtdata"></param>
        /// <param name="bdeSrc"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public string SaveMiscellaneousDetailstoBDE(string Company, string ServiceorderNo, string segmentNo, string result, string segmentdata, string txtdata, string bdeSrc, string userName)
        {
            // The userName argument is what the DAL receives. The session user read just below is
            // used only for log entries, so the two can differ.
            string methodName = className + ".SaveMiscellaneousDetailstoBDE";
            string parametersString = string.Empty;
            string username = string.Empty;
            string res = string.Empty;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " Segment data:" + segmentdata + System.Environment.NewLine + " Txt data:" + txtdata + System.Environment.NewLine + " BDE Src:" + bdeSrc + System.Environment.NewLine + "User Name:" + userName;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // This local table hides the static htAppSetting field and comes from the
                // application state key AppSettings. TextInSingleBDEArrayElement must equal "true"
                // exactly, in lower case, to choose single-element mode; the map view's compare
                // lower-cases first, but this one does not.
                Hashtable htAppSetting = (Hashtable)HttpContext.Current.Application["AppSettings"];
                List<string> l = null;
                if (Convert.ToString(htAppSetting["TextInSingleBDEArrayElement"]) == "true")
                {
                    // Single-element mode sends the trimmed text as one list entry. Null or empty
                    // text sends an empty list. Whitespace-only text such as "   " is not empty
                    // before trimming, so it becomes a list holding one empty string.
                    if (txtdata != null && txtdata != "")
                    {
                        l = new List<string>() { txtdata.Trim() };
                    }
                    else
                    {
                        l = new List<string>();
                    }
                }
                else
                {
                    // The list created first is replaced by the chunked result. Chunk mode trims
                    // before splitting, so whitespace-only text becomes an empty list. A null
                    // txtdata makes Trim throw here, and the failure is logged and rethrown.
                    l = new List<string>();
                    l = ConvertStringToStringArray(txtdata.Trim());
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                res = objServiceOrderSegmentDAL.SaveMiscellaneousDetailsToBDE(Company, ServiceorderNo, segmentNo, result, segmentdata, l, bdeSrc, userName);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Result:" + result + System.Environment.NewLine + " Segment data:" + segmentdata + System.Environment.NewLine + " Txt data:" + txtdata + System.Environment.NewLine + " BDE Src:" + bdeSrc + System.Environment.NewLine + "User Name:" + userName;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return res;
        }

        /// <summary>
        /// Convert a string in to array in the length of 999
        /// </summary>
        /// <param name="StringDatatobeConverted"></param>
        /// <returns></returns>
        private List<string> ConvertStringToStringArray(string StringDatatobeConverted)
        {
            // Splits text into pieces of at most 999 characters, in order, for the BDE save. The
            // only caller passes already trimmed, non-null text.
            string methodName = className + ".ConvertStringToStringArray";
            string parametersString = string.Empty;
            string username = string.Empty;
            // The session user is read outside the try block and used only for the exception
            // entry. This method writes no start or end trace.
            username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            List<string> lstTxt = new List<string>();
            try
            {
                // Empty text yields an empty list, so nothing is sent for an empty entry.
                // Non-empty text goes through the loop below.
                if (StringDatatobeConverted != "")
                {
                    int strLength = 999;
                    // Length / strLength is integer division, so Math.Ceiling receives a whole
                    // number and the loop bound is the floor of length over 999. The break in the
                    // first branch ends the loop on the last piece. Examples: 999 characters give
                    // bound 1, and the first pass takes all 999 and breaks. 2000 characters give
                    // bound 2 and pieces of 999, 999 and 2.
                    for (int i = 0; i <= Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(StringDatatobeConverted.Length / strLength))); i++)
                    {
                        // The first branch is taken when the rest of the text fits in the current
                        // 999-character window. Example with 1998 characters: at i = 1 the window
                        // ends at 1998, so Substring(999, 999) takes the rest and the loop stops
                        // with exactly two pieces.
                        if (StringDatatobeConverted.Length <= ((strLength * i) + strLength))
                        {
                            lstTxt.Add(StringDatatobeConverted.Substring((i * strLength), StringDatatobeConverted.Length - (i * strLength)));
                            break;
                        }
                        else
                        {
                            lstTxt.Add(StringDatatobeConverted.Substring((i * strLength), strLength));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username:" + username + System.Environment.NewLine + "StringDatatobeConverted: " + StringDatatobeConverted;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return lstTxt;
        }

        /// <summary>
        /// Method used to retrieve 5 texts from BDE.
        /// </summary>
        /// <param name="Company">Company</param>
        /// <param name="ServiceorderNo">ServiceorderNo</param>
        /// <param name="segmentNo">segmentNo</param>
        /// <param name="Language">Language</param>
        /// <returns></returns>
        public ServiceTextEntity GetAllMiscellaneousDetailsFromBDE(string Company, string ServiceorderNo, string segmentNo, string Language)
        {
            // Calls the DAL's text reader with the selectors 1 to 5 and returns the result of the
            // last call. Unlike most methods in the class, its catch block does not rethrow.
            string methodName = className + ".GetAllMiscellaneousDetailsFromBDE";
            string parametersString = string.Empty;
            string username = string.Empty;
            ServiceTextEntity empResult = null;
            ServiceOrderSegmentDAL objServiceOrderSegmentDAL = null;
            objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();

            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Language:" + Language;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // Each pass replaces empResult, so only the entity from the call with 5 is
                // returned; the results for 1 to 4 are not kept in this method. If one call
                // throws, the loop stops at that call.
                for (int i = 1; i <= 5; i++)
                {
                    empResult = objServiceOrderSegmentDAL.GetAllMiscellaneousDetailsFromBDE(Company, ServiceorderNo, segmentNo, Language, i);
                }

                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                // With no rethrow, a failure returns whatever empResult held: null when the first
                // call failed, otherwise the entity from the last call that succeeded. The
                // exception is visible only in the log, and only when exception logging is on.
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Language:" + Language;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
            }

            return empResult;
        }

        /// <summary>
        /// Get the Segment Details Text from BDE based on segment No 5
        /// </summary>
        /// <param name="Company"></param>
        /// <param name="ServiceorderNo"></param>
        /// <param name="segmentNo"></param>
        /// <param name="Language"></param>
        /// <returns></returns>
        public ServiceTextEntity GetGeneralTextFromBDE(string Company, string ServiceorderNo, string segmentNo, string Language)
        {
            // Fetches only the text selected by the value 5, the same call the previous method
            // makes on its final pass.
            string methodName = className + ".GetGeneralTextFromBDE";
            string parametersString = string.Empty;
            string username = string.Empty;
            ServiceTextEntity empResult = null;
            ServiceOrderSegmentDAL objServiceOrderSegmentDAL = null;
            objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();

            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Language:" + Language;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                empResult = objServiceOrderSegmentDAL.GetAllMiscellaneousDetailsFromBDE(Company, ServiceorderNo, segmentNo, Language, 5);

                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                // As in the previous method, the exception is logged but not rethrown. A failed
                // call returns null to the caller.
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company:" + Company + System.Environment.NewLine + " SO:" + ServiceorderNo + System.Environment.NewLine + " SOS:" + segmentNo + System.Environment.NewLine + " Language:" + Language;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }

            }
            return empResult;
        }

        #endregion


        #region Notification

        /// <summary>
        /// This method gets the notification details for a user
        /// </summary>
        /// <param name="strUsername"></param>
        /// <param name="company"></param>
        /// <param name="serviceCenter"></param>
        /// <returns></returns>
        public DataSet GetNotificationForUser(string strUsername, string company, string serviceCenter, int Count, string isRead, string SearchText)
        {
            // Has no trace entries, only exception logging. The session user is read before the
            // try block, so a missing HTTP context throws without being logged here. strUsername
            // is what the DAL filters on; the session user appears only as LoggedInUser in the log
            // text.
            string methodName = className + ".GetNotificationForUser";
            string parametersString = string.Empty;
            string username = string.Empty;
            username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

            DataSet objDataSet = null;
            try
            {
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetNotificationDetailsForUser(strUsername, company, serviceCenter, Count, isRead, SearchText);
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - LoggedInUser:" + username + System.Environment.NewLine + "Username:" + strUsername + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter + System.Environment.NewLine + "Count:" + Count + System.Environment.NewLine + "IsRead:" + isRead + System.Environment.NewLine + "SearchText:" + SearchText;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;

        }
        /// <summary>
        /// This method gets the notification count for a user
        /// </summary>
        /// <param name="strUsername"></param>
        /// <param name="company"></param>
        /// <param name="serviceCenter"></param>
        /// <returns></returns>
        public DataSet GetNotificationCountForUser(string strUsername, string company, string serviceCenter)
        {
            // Same shape as GetNotificationForUser: the session read happens outside the try
            // block, there is no trace logging, and the DataSet goes back unchanged.
            string methodName = className + ".GetNotificationCountForUser";
            string parametersString = string.Empty;
            string username = string.Empty;
          
            username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

            DataSet objDataSet = null;
            try
            {
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetNotificationCountForUser(strUsername, company, serviceCenter);
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - LoggedInUser:" + username + System.Environment.NewLine + "Username:" + strUsername + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;

        }
        /// <summary>
        /// This method updates the notification  details for a user
        /// </summary>
        /// <param name="notificationID"></param>
        /// <param name="strUserName"></param>
        /// <param name="company"></param>
        /// <param name="serviceCenter"></param>
        public void UpdateNotificationForUser(string notificationID, string strUserName, string company, string serviceCenter)
        {
            // username is never assigned, so an exception entry carries an empty user and an empty
            // LoggedInUser value. The acting user is only the strUserName argument passed to the
            // DAL.
            string methodName = className + ".UpdateNotificationForUser";
            string parametersString = string.Empty;
            string username = string.Empty;
            try
            {
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objServiceOrderSegmentDAL.UpdateNotificationDetailsForUser(notificationID,strUserName,company, serviceCenter);
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - LoggedInUser:" + username + System.Environment.NewLine +"NotificationID:" + notificationID + System.Environment.NewLine + "Username:" + strUserName + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
        }

        /// <summary>
        /// This method is to search notificaion for a user
        /// </summary>
        /// <param name="searchtext"></param>
        /// <param name="Employeename"></param>
        /// <param name="isRead"></param>
        /// <param name="company"></param>
        /// <param name="serviceCenter"></param>
        /// <returns></returns>
        public DataSet SearchNotification(string searchtext, string Employeename, string isRead, string company, string serviceCenter)
        {
            // Unlike the other notification readers, this one traces start and end. The arguments
            // reach the DAL in the order search text, employee name, read flag, company, service
            // center.
            string methodName = className + ".SearchNotification";
            string parametersString = string.Empty;
            string username = string.Empty;

            DataSet objDataSet = null;
            try
            {
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Searchtext:" + searchtext + System.Environment.NewLine + "Employeename:" + Employeename + System.Environment.NewLine + "IsRead:" + isRead + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.SearchNotificationForUser(searchtext, Employeename, isRead, company, serviceCenter);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Searchtext:" + searchtext + System.Environment.NewLine + "Employeename:" + Employeename + System.Environment.NewLine + "IsRead:" + isRead + System.Environment.NewLine + "Company:" + company + System.Environment.NewLine + "SC:" + serviceCenter;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;

        }

        /// <summary>
        /// This method is to add a notification entry
        /// </summary>
        /// <param name="company"></param>
        /// <param name="SO"></param>
        /// <param name="SOS"></param>
        /// <param name="Emp"></param>
        /// <param name="EstStart"></param>
        /// <param name="EstEnd"></param>
        /// <param name="AssignHrs"></param>
        /// <param name="callFrom"></param>

        public void AddNotification(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd,decimal assignhrs,string callFrom="")
        {
            // Decides which late or overrun notifications to create for one employee's assignment
            // on a segment. It first checks which ones already exist, so a notification of either
            // kind is not created twice for the same window when called through here.
            string methodName = className + ".AddNotification";
            string parametersString = string.Empty;
            string username = "";
            string callingFrom = "";
            string callFromVal = "";
            // This file-log write runs before the try block. An exception from it other than
            // IOException reaches the caller without a LogUtility entry.
            WriteLogFile("Method AddNotification - Start:Parameters- " + SO + " ,Seg " + SOS + " ,Emp " + Emp + " ,EstStart " + EstStart + " ,EstEnd " + EstEnd + ",Company " + company+",AssignHrs "+assignhrs);

            ServiceOrderSegmentDAL objServiceOrderSegmentDAL;
            DataSet objDataSet = null;
            try
            {
                // "JOB" callers run without a web session, so they log as "others" with the job
                // call type and the source "JOB". Any other value reads the session user and logs
                // with the class source value.
                if (callFrom == "JOB")
                {
                    username = "others";
                    callingFrom = LoggingConstants.CALL_FROM_JOB;
                    callFromVal = "JOB";
                }
                else
                {
                    username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    callingFrom = LoggingConstants.CALL_FROM_TR;
                    callFromVal = source;
                }
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, callingFrom);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "AssignHrs: " + assignhrs;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, callFromVal, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                WriteLogFile("objServiceOrderSegmentDAL.isNotificationExist - Start:Parameters- " + SO + " ,Seg " + SOS + " ,Emp " + Emp + " ,EstStart " + EstStart + " ,EstEnd " + EstEnd + ",Company " + company);
                // The DAL returns the notifications already stored for this company, order,
                // segment, employee and estimated window. Their NotificationMessage values decide
                // which checks run below.
                objDataSet = objServiceOrderSegmentDAL.isNotificationExist(company, SO, SOS, Emp, EstStart, EstEnd);
                WriteLogFile("objServiceOrderSegmentDAL.isNotificationExist - End:Parameters- " + SO + " ,Seg " + SOS + " ,Emp " + Emp + " ,EstStart " + EstStart + " ,EstEnd " + EstEnd + ",Company " + company);
                // When nothing exists yet, both checks run. Each one saves a notification only if
                // its own condition holds, so none, one or both may be created.
                if (objDataSet == null || objDataSet.Tables.Count < 0 || objDataSet.Tables[0].Rows.Count <= 0)
                {
                    CalculateDelay(company, SO, SOS, Emp, EstStart, EstEnd);
                    CalculateExceeded(company, SO, SOS, Emp, EstStart, EstEnd, assignhrs);
                }
                else
                {
                    // DataTable.Select filters the existing rows by message code; the extra spaces
                    // inside the first filter do not change the match.
                    DataRow[] row = objDataSet.Tables[0].Select("NotificationMessage =   'NtfDelayed' ");
                    DataRow[] row1 = objDataSet.Tables[0].Select("NotificationMessage = 'NtfExceeded' ");
                    // Cases: only NtfDelayed exists, so only the overrun check runs. Only
                    // NtfExceeded exists, so only the delay check runs. Both exist, so nothing
                    // runs. Rows exist but carry neither code, so nothing runs either.
                    if (row.Length != 0 && row1.Length == 0)
                    {
                        CalculateExceeded(company, SO, SOS, Emp, EstStart, EstEnd, assignhrs);
                    }
                    if (row1.Length != 0 && row.Length == 0)
                    {
                        CalculateDelay(company, SO, SOS, Emp, EstStart, EstEnd);
                    }

                }
                // Marks the end of AddNotification's work in the text log, although its label
                // names isNotificationExist. Search the file for that label when tracing this
                // method.
                WriteLogFile("Method isNotificationExist - End");
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, callFromVal, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "AssignHrs: " + assignhrs;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, callFromVal, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
        }

        /// <summary>
        ///  This method is to get all alloction details for a user based on company and call from value
        /// </summary>
        /// <param name="company"></param>
        /// <param name="callFrom"></param>
        /// <returns></returns>
        public DataSet GetAllocationDetails(string company, string callFrom)
        {
            // callFrom decides only the log identity and call type. The DAL always receives "JOB",
            // whatever the caller passed.
            string methodName = className + ".GetAllocationDetails";
            string parametersString = string.Empty;
            string username = "";
            string callingFrom = "";
            string callFromVal = "";

            DataSet objDataSet = null;
            try
            {
                if (callFrom == "JOB")
                {
                    username = "others";
                    callingFrom = LoggingConstants.CALL_FROM_JOB;
                    callFromVal = "JOB";
                }
                else
                {
                    username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    callingFrom = LoggingConstants.CALL_FROM_TR;
                    callFromVal = source;
                }
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, callingFrom);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, callFromVal, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetAllocationDetails(company,"JOB");

                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, callFromVal, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + company;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, callFromVal, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objDataSet;

        }

        /// <summary>
        /// This method is to calculate delay 
        /// </summary>
        /// <param name="company"></param>
        /// <param name="SO"></param>
        /// <param name="SOS"></param>
        /// <param name="Emp"></param>
        /// <param name="EstStart"></param>
        /// <param name="EstEnd"></param>
        public void CalculateDelay(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd)
        {
            // Saves an NtfDelayed notification when work did not start on time. It always logs as
            // "others" with the job call type, even when reached from a web request through
            // AddNotification.
            string methodName = className + ".CalculateDelay";
            string parametersString = string.Empty;
            string username = "";

            try
            {
                WriteLogFile("Method CalculateDelay - Start:Parameters- " + SO + " ,Seg " + SOS + " ,Emp " + Emp + " ,EstStart " + EstStart + " ,EstEnd " + EstEnd + ",Company " + company);
                username = "others";
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_JOB);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, "JOB", parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                // An empty result means no start has been recorded. In that case the notification
                // is saved only once the estimated start has passed. When a row exists, its
                // StartTime is compared with EstStart instead.
                DataSet objDataSet = objServiceOrderSegmentDAL.CalculateDelay(company, SO, SOS, Emp, EstStart, EstEnd);
                if (objDataSet == null || objDataSet.Tables.Count < 0 || objDataSet.Tables[0].Rows.Count <= 0)
                {
                    // EstStart is parsed with the current culture and compared with
                    // DateTime.UtcNow, so it must be UTC text for the compare to mean anything.
                    // Example: estimated start 09:00, no start recorded, UTC now 09:30 gives a
                    // delay notification.
                    if (Convert.ToDateTime(EstStart) < DateTime.UtcNow)
                    {
                        saveNotification(company, SO, SOS, Emp, EstStart, EstEnd, "NtfDelayed");
                    }
                }
                else if (Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["StartTime"]) > Convert.ToDateTime(EstStart))
                {
                    // A recorded start later than planned is late: StartTime 09:20 against
                    // EstStart 09:00 saves NtfDelayed, while 08:55 saves nothing.
                    saveNotification(company, SO, SOS, Emp, EstStart, EstEnd, "NtfDelayed");
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, "JOB", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            // Written only when the method completes. A throw leaves the catch block first, so the
            // file log shows a start line with no end line for failed runs.
            WriteLogFile("Method CalculateDelay - End");

        }

        /// <summary>
        /// This method is to calculate exceeded 
        /// </summary>
        /// <param name="company"></param>
        /// <param name="SO"></param>
        /// <param name="SOS"></param>
        /// <param name="Emp"></param>
        /// <param name="EstStart"></param>
        /// <param name="EstEnd"></param>
        /// <param name="assignhrs"></param>
        public void CalculateExceeded(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd,decimal assignhrs)
        {
            // Saves an NtfExceeded notification when recorded work ran past the estimated end, or
            // when work is still in progress after it. Like CalculateDelay, it always logs as
            // "others" with the job call type.
            string methodName = className + ".CalculateExceeded";
            string parametersString = string.Empty;
            string username = "";

            try
            {
                WriteLogFile("Method CalculateExceeded - Start:Parameters- " + SO + " ,Seg " + SOS + " ,Emp " + Emp + " ,EstStart " + EstStart + " ,EstEnd " + EstEnd + ",Company " + company + ",AssignHrs " + assignhrs);
                username = "others";
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_JOB);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "Assignhrs: " + assignhrs;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, "JOB", parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                // The DAL can return two tables: the first holds maxHours, the latest recorded
                // work time despite its name, and the second holds a wip count.
                DataSet objDataSet = objServiceOrderSegmentDAL.Get_Max_Work_Hours(company, SO, SOS, Emp, EstStart, EstEnd);
                //To check the max hours of actual time update if it is greater than planned time
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0 && objDataSet.Tables[0].Rows[0]["maxHours"] != null && Convert.ToString(objDataSet.Tables[0].Rows[0]["maxHours"]) != "")
                {
                    // A DBNull maxHours is not equal to null, but Convert.ToString turns it into
                    // an empty string, so the last guard screens it out. Example: maxHours 17:30
                    // against EstEnd 17:00 saves NtfExceeded. When maxHours has a value that is
                    // not later, the in-progress check below is not tried.
                    if (Convert.ToDateTime(objDataSet.Tables[0].Rows[0]["maxHours"]) > Convert.ToDateTime(EstEnd))
                    {
                        saveNotification(company, SO, SOS, Emp, EstStart, EstEnd, "NtfExceeded");
                    }
                }
                //To check the table has rows to if WIP value is not 0 and current time is greater than planned end time
                else if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[1].Rows.Count > 0 && Convert.ToInt16(objDataSet.Tables[1].Rows[0]["wip"]) > 0 && DateTime.UtcNow > Convert.ToDateTime(EstEnd))
                {
                    // Reached when the first table has no rows or an empty maxHours. It reads
                    // Tables[1], so the DAL must return a second table in that case. Example: wip
                    // 1, EstEnd 17:00 and UTC now 17:10 saves NtfExceeded.
                    saveNotification(company, SO, SOS, Emp, EstStart, EstEnd, "NtfExceeded");
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, "JOB", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                // The failure goes to the text file first, then to LogUtility when exception
                // logging is on, and is then rethrown.
                WriteLogFile("Error: Method CalculateExceeded - " + exception.Message);

                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "Assignhrs: " + assignhrs;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            WriteLogFile("Method CalculateExceeded - End");
        }

        /// <summary>
        /// This method is to save notification
        /// </summary>
        /// <param name="company"></param>
        /// <param name="SO"></param>
        /// <param name="SOS"></param>
        /// <param name="Emp"></param>
        /// <param name="EstStart"></param>
        /// <param name="EstEnd"></param>
        /// <param name="MessageCode"></param>
        public void saveNotification(string company, string SO, string SOS, string Emp, string EstStart, string EstEnd, string MessageCode)
        {
            // Stores one notification through the DAL without checking for duplicates itself. That
            // check lives only in AddNotification, so calling this method or the two Calculate
            // methods directly bypasses it.
            WriteLogFile("Method saveNotification - Start:Parameters- " + SO + " ,Seg " + SOS + " ,Emp " + Emp + " ,EstStart " + EstStart + " ,EstEnd " + EstEnd + ",Company " + company + ",MessageCode " + MessageCode);
            string methodName = className + ".saveNotification";
            string parametersString = string.Empty;
            string username = "";

            try
            {
                username = "others";
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_JOB);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "MessageCode: " + MessageCode;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, "JOB", parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objServiceOrderSegmentDAL.SaveNotifications(company, SO, SOS, Emp, EstStart, EstEnd, MessageCode);
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, "JOB", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "SO: " + SO + System.Environment.NewLine + "Seg :" + SOS + System.Environment.NewLine + "Emp: " + Emp + System.Environment.NewLine + "EstStart: " + EstStart + System.Environment.NewLine + "EstEnd: " + EstEnd + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine + "MessageCode: " + MessageCode;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, "JOB", parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            WriteLogFile("Method saveNotification - End");

        }

        /// <summary>
        /// This method is to get SO estimated hours
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceHeader"></param>
        /// <param name="intServiceSegment"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public ServiceOrderSegment GetSOEstHrs(string strCompanyName, string strServiceHeader, int intServiceSegment, string user = "")
        {
            // Returns a ServiceOrderSegment with only Est_Hours filled from the segment row. The
            // unit comes from the DAL rather than the session, so when user is supplied the code
            // shown here does not touch the session.
            string methodName = className + ".GetSOEstHrs";
            string parametersString = string.Empty;
            string username = string.Empty;
        
            ServiceOrderSegment objServiceOrderSegment = new ServiceOrderSegment();
            System.Data.DataSet objDataSet = null;
            try
            {
                if (user != "")
                {
                    username = user;
                }
                else
                {
                    username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "SO :" + strServiceHeader + System.Environment.NewLine + "SOS: " + intServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                objDataSet = objServiceOrderSegmentDAL.GetServiceOrderSegmentDetails(strCompanyName, strServiceHeader, intServiceSegment, username);
                // The unit lookup receives the resolved username, whereas GetLaborRateTimeUnit
                // below passes an empty user to the same DAL method.
                string limit = objServiceOrderSegmentDAL.GetLaborRateTimeUnit(strCompanyName, username);
                if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
                {
                    
                    Helper h = new Helper();
                    // A null unit leaves Est_Hours at its default. "min" in any letter case
                    // selects the minute rounding; any other value copies Estimated_Hrs as plain
                    // hours.
                    if (limit!=null)
                    {
                        if (limit.ToLower() ==
                      "min")
                        {
                            objServiceOrderSegment.Est_Hours =
                                h.RoundMinutes(Convert.ToInt32(objDataSet.Tables[0].Rows[0]["Estimated_Hrs"]));
                        }
                        else
                        {
                            objServiceOrderSegment.Est_Hours = Convert.ToDouble(objDataSet.Tables[0].Rows[0]["Estimated_Hrs"]);
                        }
                    }
                    
                }
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + strCompanyName + System.Environment.NewLine + "SO :" + strServiceHeader + System.Environment.NewLine + "SOS: " + intServiceSegment;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return objServiceOrderSegment;
        }

        /// <summary>
        /// Get limit ie. Hour or Min
        /// </summary>
        /// <param name="company"></param>
        /// <returns></returns>
        public string GetLaborRateTimeUnit(string company)
        {
            // Returns the DAL's unit text, passing an empty string as the user. The caller
            // receives whatever the DAL returns, which may be null.
            string methodName = className + ".GetLaborRateTimeUnit";
            string parametersString = string.Empty;
            string username = string.Empty;
            string res = string.Empty;
            try
            {
            
                username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool logTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, global::eInfra.Logging.LoggingConstants.CALL_FROM_TR);

                if (logTrace)
                {
                    parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + company;
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, parametersString, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                ServiceOrderSegmentDAL objServiceOrderSegmentDAL = new ServiceOrderSegmentDAL();
                res = objServiceOrderSegmentDAL.GetLaborRateTimeUnit(company, "");
                if (logTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception exception)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parametersString == string.Empty)
                    {
                        parametersString = "Parameters - Username: " + username + System.Environment.NewLine + "Company: " + company;
                    }
                    string exXml;
                    exXml = LogUtility.GetSerializedData(exception);
                    LogUtility.AddLogDetails(Convert.ToString(username), methodName, global::eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, parametersString, string.Empty, Convert.ToString(exception.Message), Convert.ToString(exception.StackTrace), exXml);
                }
                throw;
            }
            return res;
        }


        /// <summary>
        /// This method is to update log file
        /// </summary>
        /// <param name="sDescription"></param>
        public void WriteLogFile(string sDescription)
        {
            // Appends one timestamped entry to the file named by the LogPath setting when
            // EnableLog is true. It is used by the notification path next to the LogUtility
            // entries.
            try
            {
                // The EnableLog key must exist: a missing key makes ToString throw
                // NullReferenceException, which the final catch rethrows to the caller.
                // Convert.ToBoolean accepts "true" or "false" in any letter case, and any other
                // text throws FormatException.
                if (Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["EnableLog"].ToString()))
                {

                    // LogPath is a full file path; its folder part is what gets created when
                    // missing.
                    string logPath = System.Configuration.ConfigurationManager.AppSettings["LogPath"];
                    System.IO.StreamWriter sw = null;

                    // The folder of LogPath is created if missing.
                    if (!(System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(logPath))))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(logPath));
                    }
                    // A new file is opened with FileShare.None, so other writers are shut out
                    // while this entry is written. An existing file is opened through StreamWriter
                    // in append mode.
                    if (!(System.IO.File.Exists(logPath)))
                    {
                        sw = new System.IO.StreamWriter(new System.IO.FileStream(logPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None));

                    }
                    else
                    {
                        sw = new System.IO.StreamWriter(logPath, true);
                    }

                    // The "/" in the date pattern is the culture's date separator. The time parts
                    // are not padded: 9:05:03.007 is written as "9:5:3:7".
                    sw.WriteLine(sDescription + " " + DateTime.Today.ToString("dd/MM/yyyy") + " " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + ":" + DateTime.Now.Millisecond.ToString());
                    // Writing "\n" through WriteLine adds that character plus the line terminator,
                    // leaving a blank gap between entries.
                    sw.WriteLine("\n");
                    sw.Close();
                }
            }
            catch (System.IO.IOException)
            {
                // The log file is in use by another writer; this entry is skipped.
            }
            catch (Exception)
            {
                // Only IOException is swallowed. Other failures, such as
                // UnauthorizedAccessException on the log folder, propagate to whichever method
                // called WriteLogFile.
                throw;
            }
        }

        #endregion
    }
}
