/*
 * Books one work order's segments onto a single technician's calendar and saves the resulting
 * assignments. InsertAssignments checks each segment and rounds the current time in the request's
 * time zone to a start point. It then picks a planner from the application settings.
 * OverAllocateOrder chains the segments back to back, GetDataAllocByShift fills free gaps in the
 * technician's shifts day by day through recursion, and GetDataWithoutAllocByShft places segments
 * after the day's last existing job. Each planner writes rows into a DataTable, and
 * SaveAssignments saves the rows marked "today" and then sends push, email or SMS notices. The
 * methods share state through instance fields such as the start date, the shift window, the
 * remaining hours and the holiday rows, so they depend on the order InsertAssignments calls them
 * in, and InsertAssignments does not clear those fields first.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Globalization;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

using MELNELIN.eService.eScheduler;
using eInfra.Logging;
using MELNELIN.eInfra.Admin.DAL;
using eInfra.MailDetailsAdapter;
using eInfra.PushNotification;

namespace eService.eScheduler
{
    public class AllAssignments
    {
        /// <summary>
        /// className prefixes every method name written to the log, for example
        /// "AllAssignments.InsertAssignments". source is the module tag passed to LogUtility,
        /// except inside SaveAssignments, where a parameter of the same name hides this field.
        /// </summary>
        private readonly string className = "AllAssignments";
        private readonly string source = "service";
        /// <summary>
        /// Taken from request.CreatedBy at the start of InsertAssignments (empty when the request
        /// is null). It is used both as the user for trace logging and as the user argument of
        /// every data call made while planning and saving.
        /// </summary>
        private string currentUser = string.Empty;
        /// <summary>
        /// True only for the first day RecursiveAllocationsByOrder handles for a segment. On that
        /// day the search starts at the allocation time itself, and the hours left in the shift
        /// become TotalShiftHours. The while loop then sets it to false, so every later day starts
        /// at shiftStart.
        /// </summary>
        private bool callFirstTym = true;
        /// <summary>
        /// Working table shared by the shift-based planner and OverAllocateOrder. It first receives
        /// the technician's existing jobs and then every new piece, so a piece booked for one
        /// segment already counts as busy time when the next segment is placed.
        /// </summary>
        DataTable getAssignData = new DataTable();
        /// <summary>
        /// The table SaveAssignments reads. InsertAssignments points it at getAssignData, or at the
        /// table returned by GetDataWithoutAllocByShft or OverAllocateOrder.
        /// </summary>
        DataTable finalAlloctable = new DataTable();
        /// <summary>
        /// Static, so it is shared by every instance and replaced by each InsertAssignments call.
        /// Settings are compared as exact strings such as "1", "0", "true" or "false", so any other
        /// spelling falls to the else path of each test.
        /// </summary>
        static Hashtable htAppSetting = new Hashtable();
        private string strCompanyName = string.Empty;
        private string strServiceCenter = string.Empty;
        private string strResourceID = string.Empty;
        /// <summary>
        /// Parallel lists: entry i of strNewServiceOrder is the work order and entry i of
        /// strNewServiceOrderSeg is the trimmed segment number. Every planner reads both lists with
        /// the same index, so they must stay the same length.
        /// </summary>
        List<String> strNewServiceOrder = new List<string>();
        List<String> strNewServiceOrderSeg = new List<string>();
        List<String> strBackOrder = new List<string>();
        private string strFromDate = string.Empty;
        /// <summary>
        /// Upper bound on one segment's hours. It is read from the MaxEstimatedHrsAllowed setting,
        /// and only by OverAllocateOrder.
        /// </summary>
        private double maxEstimatedHrsAllowed;
        /// <summary>
        /// Guards the segment loop in AllocationsUsingRecursion and the day loop and recursion in
        /// RecursiveAllocationsByOrder. Once it is false, those methods stop adding pieces and
        /// return.
        /// </summary>
        private bool keeplooping = true;
        /// <summary>
        /// Text that is searched with IndexOf for weekday names such as "Sunday". A match marks
        /// that day as a weekly off day.
        /// </summary>
        string shiftWeekOf = string.Empty;
        /// <summary>
        /// Filled by GetWeeklyShifts as a "~"-separated list of day entries, each in the form
        /// "HH:mm-HH:mm". shiftNames below holds the matching shift names in the same order.
        /// </summary>
        string weeklyShifts = string.Empty;
        string shiftNames = string.Empty;
        string empList = string.Empty;
        private DataSet dsEmpLeaves, dsOrganisationLeave;
        /// <summary>
        /// fromDate is the rounded start point of the request in the technician's time zone.
        /// CheckEmpAvailShift measures day offsets from it, and OverAllocateOrder and
        /// GetDataWithoutAllocByShft move it forward as they place segments.
        /// </summary>
        private DateTime fromDate, strtDt;
        /// <summary>
        /// Set by CheckForHoliday when an organisation or employee holiday moved the date it was
        /// given.
        /// </summary>
        private bool isEmpOrgHoliday = false;

        /// <summary>
        /// The technician's existing executions as loaded by GetAssignmentsForMechanic, with start
        /// and end already changed to the request's time zone. Table 0 is read by both planners and
        /// by GetStartTimeForNewOrderNotByShift.
        /// </summary>
        DataSet objDS;
        string[] strNewLineNos;
        /// <summary>
        /// When internalDrop is true, new rows are marked "changed" and take their lineNo from
        /// strNewLineNos by index. Otherwise rows are marked "today", which is the only status
        /// SaveAssignments saves.
        /// </summary>
        bool internalDrop = false;

        /// <summary>
        /// Buffer of pieces (order, segment, start and end) built by RecursiveAllocationsByOrder.
        /// Because it is a field, pieces found on one day are kept across recursive calls until
        /// some call writes them all into getAssignData and replaces the list.
        /// </summary>
        List<SplitAllocationsDetails> objlistSplitAllocationsDetails = new List<MELNELIN.eService.eScheduler.SplitAllocationsDetails>();

        /// <summary>
        /// CheckEmpAvailShift builds shiftStart and shiftEnd on fromDate's date. The code uses
        /// their time of day and their difference.
        /// </summary>
        DateTime shiftStart = DateTime.Now;	// to store shift start date/time
        DateTime shiftEnd = DateTime.Now;   // to store shift end time
        /// <summary>
        /// In RecursiveAllocationsByOrder this is the hours left in the shift from the start time
        /// on the first day. On later days it is the full shift length that CheckEmpAvailShift
        /// sets.
        /// </summary>
        double TotalShiftHours = 0;          // to store shift's total time
        /// <summary>
        /// When not null, these values are copied into the oldStart and oldEnd columns of every new
        /// row.
        /// </summary>
        DateTime? dtOldStartDate = null, dtrOldEndDate = null;   // to store previous segment's start and end Date and Time
        string strOldResource;           // to store previous resource
        double diffstartendhours = 0;
        /// <summary>
        /// Hours still to place for the current segment. It is shared by AllocationsUsingRecursion
        /// and by every level of RecursiveAllocationsByOrder, so when a deeper call books the rest,
        /// the caller sees 0 and its while loop ends.
        /// </summary>
        double rem_est_hours;
        /// <summary>
        /// The piece being filled. After each Add, a new instance replaces it so the list never
        /// holds the same object twice.
        /// </summary>
        SplitAllocationsDetails objSplitAllocationsDetails = new SplitAllocationsDetails();
        ResourceAllocSchedularManager objResAllocManager = new ResourceAllocSchedularManager();
        /// <summary>
        /// Holiday rows matched for the date checked last. The holiday checks set this to null when
        /// the row's service center list is empty or does not match strServiceCenter.
        /// </summary>
        DataRow[] drOrganisationHolidays;
        DataRow[] drEmployeeHoliday;
        ServiceOrderSegment objServiceOrdSegDetails;
        DataSet dsOrganisationHolidays;
        DataSet dsEmployeeHoliday;

        /// <summary>
        /// Collects one entry for each rejected segment and one for each saved row. Validation,
        /// GetDataWithoutAllocByShft, SaveAssignments and the exception handler all add to it, and
        /// InsertAssignments returns it.
        /// </summary>
        List<AssignmentResponse> response = new List<AssignmentResponse>();

        public DataSet dsHolidayView;
        public DataSet dsOrganisationHoliday;
        private string timeZone = string.Empty;
        /// <summary>
        /// tzi is the request's time zone. offSet is its UTC offset at a given moment, passed on as
        /// a string of hours such as "-4" or "5.5".
        /// </summary>
        TimeZoneInfo tzi;
        TimeSpan offSet;
        /// <summary>
        /// Set when the start was moved off a holiday or a weekly off day. The planners then begin
        /// that day at shiftStart instead of at the rounded current time.
        /// </summary>
        bool isHoliday = false;

        private string deviceType = string.Empty;
        private string deviceToken = string.Empty;
        private string erpDataLang = string.Empty;

        /// <summary>
        /// Entry point. It checks the segments, chooses a planner from the settings and saves the
        /// result. An exception in any step is logged, and every requested segment that still has
        /// no response entry gets a Failure entry carrying the exception message, so problems come
        /// back in the list rather than as a thrown exception.
        /// </summary>
        public List<AssignmentResponse> InsertAssignments(AssignmentRequest request)
        {
            string methodName = className + ".InsertAssignments"; string paramVal = string.Empty; currentUser = request != null ? request.CreatedBy : string.Empty;
            try
            {
                // Trace logging runs only when logging is enabled in general and this user is
                // selected for trace logs. paramVal stays empty otherwise, which the catch block
                // tests before building it.
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "CompanyNo: " + request.CompanyNo
                        + Environment.NewLine + "WorkOrderNo: " + request.WorkOrderNo
                        + Environment.NewLine + "ServiceCenterCode: " + request.ServiceCenterCode
                        + Environment.NewLine + "TimeZone: " + request.TimeZone
                        + Environment.NewLine + "TechnicianCode: " + request.TechnicianCode
                        + Environment.NewLine + "DeviceType: " + request.DeviceType
                        + Environment.NewLine + "DeviceToken: " + request.DeviceToken;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                // With en-US on the thread, dates and doubles are written and read in one fixed
                // way in this class. ToShortDateString gives M/d/yyyy, the Select filters get
                // dates in that form, Convert.ToDateTime parses the "date + time" strings built
                // later, and offsets print with a '.' decimal point.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                // Loads the settings every other method reads. This replaces the static table for
                // all instances.
                htAppSetting = new ApplicationSettings().GetApplicationSettings();

                //SO keys are added to strNewServiceOrder
                for (int soCount = 0; soCount < request.Segments.Length; soCount++)
                {
                    // Each segment adds the same work order number, so strNewServiceOrder holds
                    // that number once for each segment. The segment is trimmed here, and the
                    // removals below trim as well so that they match.
                    strNewServiceOrder.Add(request.WorkOrderNo);
                    strNewServiceOrderSeg.Add(request.Segments[soCount].Trim());
                }

                // Validate id Segment is in Open status or not
                DataSet dsssByOrderstatus = null;
                // A segment fails on the first rule it breaks, in this order: blocked for credit
                // or estimate, a SegmentStatus other than "15" or "5", or parts short while
                // AllowBackorderPartAllocation is "0". A segment for which CheckSegmentStatus
                // returns no row is not rejected.
                for (int checkStatus = 0; checkStatus < request.Segments.Length; checkStatus++)
                {
                    dsssByOrderstatus = objResAllocManager.CheckSegmentStatus(request.CompanyNo, request.WorkOrderNo, request.Segments[checkStatus], currentUser);
                    if (dsssByOrderstatus != null && dsssByOrderstatus.Tables.Count > 0 && dsssByOrderstatus.Tables[0].Rows.Count > 0)
                    {
                        // Check order is blocked or not
                        if (dsssByOrderstatus.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString().ToLower() == "yes" || dsssByOrderstatus.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString().ToLower() == "yes" || dsssByOrderstatus.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString().ToLower() == "yes")
                        {
                            AssignmentResponse toReturn = new AssignmentResponse();
                            toReturn.WorkOrder = request.WorkOrderNo;
                            toReturn.Segment = request.Segments[checkStatus];
                            toReturn.AssignmentDate = null;
                            toReturn.AssignmentStatus = "Failure";
                            toReturn.ValidationMessage = "BLOCKED_ORDER_NOT_ALLOWED";
                            toReturn.ExceptionOcurred = string.Empty;
                            response.Add(toReturn);
                            // List.Remove drops only the first equal entry. Every entry of
                            // strNewServiceOrder is the same work order, so removing one entry
                            // from each list keeps the two lists the same length. Example:
                            // segments 1, 2 and 3 with 2 blocked leave [WO, WO] and [1, 3].
                            strNewServiceOrder.Remove(request.WorkOrderNo);
                            strNewServiceOrderSeg.Remove(request.Segments[checkStatus].Trim());
                        }
                        else if (dsssByOrderstatus.Tables[0].Rows[0]["SegmentStatus"].ToString() != "15" && dsssByOrderstatus.Tables[0].Rows[0]["SegmentStatus"].ToString() != "5")
                        {
                            AssignmentResponse toReturn = new AssignmentResponse();
                            toReturn.WorkOrder = request.WorkOrderNo;
                            toReturn.Segment = request.Segments[checkStatus];
                            toReturn.AssignmentDate = null;
                            toReturn.AssignmentStatus = "Failure";
                            toReturn.ValidationMessage = "OPEN_RELEASED_ALLOWED";
                            toReturn.ExceptionOcurred = string.Empty;
                            response.Add(toReturn);
                            strNewServiceOrder.Remove(request.WorkOrderNo);
                            strNewServiceOrderSeg.Remove(request.Segments[checkStatus].Trim());
                        }
                        // Check if allowbackorderpart is false and valiadte order wether it contains any backorder part 
                        else if (Convert.ToString(htAppSetting["AllowBackorderPartAllocation"]) == "0" && Convert.ToInt32(dsssByOrderstatus.Tables[0].Rows[0]["Total_Parts_Short"]) > 0)
                        {
                            AssignmentResponse toReturn = new AssignmentResponse();
                            toReturn.WorkOrder = request.WorkOrderNo;
                            toReturn.Segment = request.Segments[checkStatus];
                            toReturn.AssignmentDate = null;
                            toReturn.AssignmentStatus = "Failure";
                            toReturn.ValidationMessage = "BACKORDER_NOT_ALLOWED";
                            toReturn.ExceptionOcurred = string.Empty;
                            response.Add(toReturn);
                            strNewServiceOrder.Remove(request.WorkOrderNo);
                            strNewServiceOrderSeg.Remove(request.Segments[checkStatus].Trim());
                        }
                    }
                }

                //Segments after validating are used further
                if (strNewServiceOrder.Count > 0 && strNewServiceOrderSeg.Count > 0)
                {
                    //All variables use fro processing
                    strCompanyName = request.CompanyNo;
                    // Request values are copied into fields here because the planners and
                    // SaveAssignments read them from the fields rather than from parameters.
                    strServiceCenter = request.ServiceCenterCode;
                    deviceType = request.DeviceType;
                    deviceToken = request.DeviceToken;
                    timeZone = request.TimeZone;
                    erpDataLang = request.ErpDataLang;
                    strResourceID = request.TechnicianCode;
                    ResourceAllocationBoardManager objResAlloc = new ResourceAllocationBoardManager();
                    // fromDate starts as the current time in the request's time zone.
                    // FindSystemTimeZoneById throws for an unknown id, and the catch below then
                    // reports a failure for every segment.
                    fromDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(request.TimeZone));
                    // A minute from 46 to 59 first moves the time one hour forward, so that the
                    // rounding below, which wraps 60 to 0, still lands on the next full hour.
                    if (Convert.ToInt32(fromDate.Minute) > 45 && Convert.ToInt32(fromDate.Minute) <= 59)
                    {
                        fromDate = fromDate.AddHours(1);
                    }
                    // min is the minute rounded up to a quarter hour, with 60 wrapping to 0. For
                    // example, 10:20 gives 30, 10:45 stays 45 and 10:00 stays 0. A time of 10:47,
                    // already moved to 11:47 above, gives 0, so the start becomes 11:00. The next
                    // line drops the seconds.
                    double min = (Math.Ceiling(Convert.ToDouble(fromDate.Minute) / 15) * 15) % 60;
                    DateTime cr_date = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, fromDate.Hour, Convert.ToInt32(min), 0);
                    fromDate = cr_date;

                    // Shifts are loaded only when ShiftHours is set. Without it, weeklyShifts
                    // stays empty, and the methods that parse it fail into their catch blocks.
                    if (htAppSetting["ShiftHours"] != null)
                    {
                        GetWeeklyShifts(fromDate);
                    }

                    // OverAllocation "true" ignores shifts, holidays and existing jobs. Any other
                    // value loads the technician's existing jobs and the week's organisation
                    // holidays and plans around them.
                    if (htAppSetting["OverAllocation"].ToString() != "true")
                    {
                        GetAssignmentsForMechanic();
                        CheckOrganisationHoliday(fromDate);
                        // AllocationByShift "1" selects gap filling within shifts.
                        // GetDataAllocByShift fills the getAssignData field, so that field, not
                        // the method's return value, becomes finalAlloctable.
                        if (htAppSetting["AllocationByShift"].ToString() != null && htAppSetting["AllocationByShift"].ToString() == "1")
                        {
                            GetDataAllocByShift();
                            finalAlloctable = getAssignData;
                        }
                        else
                        {
                            // Without shift allocation, the new segments are placed after the
                            // day's last existing job, in a separate table.
                            finalAlloctable = GetDataWithoutAllocByShft();
                        }
                        // Request.Source is passed on to the save, the push notices and the email
                        // call, and it also becomes the module tag of SaveAssignments' own log
                        // entries.
                        SaveAssignments(request.CompanyNo, request.ServiceCenterCode, request.CreatedBy, request.Source, request.TechnicianCode);
                    }
                    else
                    {
                        // OverAllocateOrder advances fromDate segment by segment and returns
                        // getAssignData.
                        finalAlloctable = OverAllocateOrder(strNewServiceOrder, strNewServiceOrderSeg);
                        SaveAssignments(request.CompanyNo, request.ServiceCenterCode, request.CreatedBy, request.Source, request.TechnicianCode);
                    }

                }

                // The request and response are stored as JSON. This step is reached only when
                // nothing above threw.
                objResAllocManager.InsertApiLog(className, JsonConvert.SerializeObject(request), JsonConvert.SerializeObject(response), currentUser);

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "CompanyNo: " + request.CompanyNo
                        + Environment.NewLine + "WorkOrderNo: " + request.WorkOrderNo
                        + Environment.NewLine + "ServiceCenterCode: " + request.ServiceCenterCode
                        + Environment.NewLine + "TimeZone: " + request.TimeZone
                        + Environment.NewLine + "TechnicianCode: " + request.TechnicianCode
                        + Environment.NewLine + "DeviceType: " + request.DeviceType
                        + Environment.NewLine + "DeviceToken: " + request.DeviceToken;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
                // Segments that already have an entry (a validation failure or a saved row) are
                // skipped by comparing trimmed text. Each segment still unreported gets one
                // Failure entry with the exception message.
                if (request != null && request.Segments != null)
                {
                    foreach (string seg in request.Segments)
                    {
                        if (!response.Any(r => Convert.ToString(r.Segment).Trim() == Convert.ToString(seg).Trim()))
                        {
                            response.Add(new AssignmentResponse()
                            {
                                WorkOrder = request.WorkOrderNo,
                                Segment = seg,
                                AssignmentDate = null,
                                AssignmentStatus = "Failure",
                                ValidationMessage = string.Empty,
                                ExceptionOcurred = Convert.ToString(ex.Message)
                            });
                        }
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Method to make the weekly shift string as required for further allocations.
        /// </summary>
        /// <param name="date">Date for which weekly shifts is required</param>
        public void GetWeeklyShifts(DateTime date)
        {
            string methodName = className + ".GetWeeklyShifts";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "Date: " + date;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }
                ResourceAllocationBoardManager objWeeklyShift = new ResourceAllocationBoardManager();
                // The resource id is sent to the query wrapped in doubled single quotes, and the
                // returned table is then filtered to rows whose EMPL equals that id. The values
                // below come from the first row this filter keeps.
                DataView dvSelectResource = new DataView(objWeeklyShift.GetEmployeeShifts(strCompanyName, date.ToShortDateString(), strServiceCenter, "''" + strResourceID + "''", currentUser).Tables[0], "EMPL='" + strResourceID + "'", string.Empty, DataViewRowState.OriginalRows);

                //if resource is found then make WeeklyShifts and shiftNames from SHIFTS db-column
                if (dvSelectResource.Table.Rows.Count > 0)
                {
                    // CheckForOutsideShift reads entry 0 of SHIFTS and CheckEmpAvailShift reads
                    // entry ts.Days, so entry k is taken as the day k days after fromDate. WEEKOFF
                    // goes into shiftWeekOf, where weekday names are searched for.
                    weeklyShifts = dvSelectResource.ToTable().Rows[0]["SHIFTS"].ToString();
                    shiftNames = dvSelectResource.ToTable().Rows[0]["ShiftName"].ToString();
                    shiftWeekOf = dvSelectResource.ToTable().Rows[0]["WEEKOFF"].ToString();
                }
                //if not just make default weekly shifts
                else
                {
                    // With no shift row, seven "00:00-00:00" days are built, each followed by "~".
                    // CheckEmpAvailShift reads such an entry 0 as a day running from 00:00 to
                    // 23:59. shiftWeekOf keeps whatever value it already had.
                    for (int loop = 0; loop < 7; loop++)
                    {
                        weeklyShifts = weeklyShifts + "00:00-00:00" + "~";
                        shiftNames = shiftNames + "No Shift" + "~";
                    }
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "Date: " + date;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
                // Rethrown, unlike most methods here, so a failed shift lookup ends its caller.
                // InsertAssignments reports it for every segment. When the call comes through
                // CheckEmpAvailShift, the error ends in the catch block of
                // RecursiveAllocationsByOrder or GetDataWithoutAllocByShft.
                throw;
            }
        }

        /// <summary>
        /// Loads the service execution details of the technician, converted to the client's time zone.
        /// </summary>
        protected void GetAssignmentsForMechanic()
        {
            string methodName = className + ".GetAssignmentsForMechanic";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }
                // The executions are loaded for the rounded fromDate's date. Each start and end is
                // then replaced in the row with the value ToLocalTimeByOffset returns.
                tzi = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                ResourceAllocationBoardManager objAssignment = new ResourceAllocationBoardManager();
                objDS = objAssignment.GetServiceExecutionDetailsForEmployee(strCompanyName, fromDate.ToShortDateString(), strResourceID, currentUser, erpDataLang);

                //Make datetime offsetted for client
                if(objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in objDS.Tables[0].Rows)
                    {
                        if (row["start_datetime"] != DBNull.Value)
                        {
                            // The offset is taken for the moment being converted, so times on
                            // either side of a daylight-saving change each get their own offset.
                            // It is passed as hours in text, for example "-5" or "5.5".
                            offSet = tzi.GetUtcOffset(Convert.ToDateTime(row["start_datetime"]));
                            row["start_datetime"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(row["start_datetime"]), Convert.ToString(offSet.TotalHours));
                        }

                        if (row["end_datetime"] != DBNull.Value)
                        {
                            offSet = tzi.GetUtcOffset(Convert.ToDateTime(row["end_datetime"]));
                            row["end_datetime"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(row["end_datetime"]), Convert.ToString(offSet.TotalHours));
                        }
                    }
                }
                
                // Errors are only logged here, and objDS may then be null. The planners check for
                // null before they copy rows from it.
                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username:" + currentUser
                        + Environment.NewLine;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
        }

        /// <summary>
        /// Get the datatable up-to one week to which employee is available based on shift.
        /// </summary>
        /// <returns>datatable with available day's start time for given employee.</returns>
        private DataTable GetDataAllocByShift()
        {
            string methodName = className + ".GetDataAllocByShift";
            string paramVal = string.Empty;
            string bckOrderMsg = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                //Get End Time of All the order assigned to resource
                DataColumn[] allAssignPK = new DataColumn[3];
                DataColumn dcol = new DataColumn();

                dcol.DataType = Type.GetType("System.Guid");
                dcol.ColumnName = "id";
                getAssignData.Columns.Add(dcol);
                getAssignData.Columns.Add("start", typeof(DateTime));
                getAssignData.Columns.Add("end", typeof(DateTime));
                getAssignData.Columns.Add("order", typeof(String));
                getAssignData.Columns.Add("lineNo", typeof(int));
                getAssignData.Columns.Add("status", typeof(String));
                getAssignData.Columns.Add("oldStart", typeof(DateTime));
                getAssignData.Columns.Add("oldEnd", typeof(DateTime));
                getAssignData.Columns.Add("resource", typeof(String));
                getAssignData.Columns.Add("Total_Parts_Short", typeof(double));
                getAssignData.Columns.Add("Total_Parts_Short_Message", typeof(String));
                getAssignData.Columns.Add("tooltip", typeof(string));
                allAssignPK[0] = dcol;
                getAssignData.PrimaryKey = allAssignPK;

                int i = 0;
                if (objDS != null)
                {
                    foreach (DataRow row in objDS.Tables[0].Rows)
                    {
                        // Only jobs with both times are copied. Their status is not set, so
                        // SaveAssignments, which saves only "today" rows, leaves them alone, while
                        // the gap search still treats them as busy.
                        if (row["start_datetime"] != DBNull.Value && row["end_datetime"] != DBNull.Value)
                        {
                            DataRow toAdd = getAssignData.NewRow();
                            toAdd["id"] = Guid.NewGuid().ToString();
                            toAdd["start"] = Convert.ToDateTime(row["start_datetime"].ToString());
                            toAdd["end"] = Convert.ToDateTime(row["end_datetime"].ToString());
                            toAdd["oldStart"] = Convert.ToDateTime(row["start_datetime"].ToString());
                            toAdd["oldEnd"] = Convert.ToDateTime(row["end_datetime"].ToString());
                            toAdd["order"] = row["So_Number"] + "-" + row["So_Segment_Number"];
                            toAdd["lineNo"] = Convert.ToInt32(row["line_number"].ToString());
                            toAdd["resource"] = row["Resource_ID"];
                            toAdd["Total_Parts_Short"] = Convert.ToDouble(row["Total_Parts_Short"].ToString());
                            // When parts are short, " is back order part" is appended after the
                            // "SO-segment" text and a space. Otherwise only a trailing space
                            // follows.
                            if (Convert.ToDouble(row["Total_Parts_Short"].ToString()) > 0)
                            {
                                bckOrderMsg = " is back order part";
                            }
                            else
                            {
                                bckOrderMsg = "";
                            }
                            toAdd["Total_Parts_Short_Message"] = row["So_Number"] + "-" + row["So_Segment_Number"] + " " + bckOrderMsg;
                            getAssignData.Rows.Add(toAdd);
                            i = i + 1;
                        }
                    }
                }

                // Holidays are loaded once per instance, when both datasets are still null. The
                // organisation list covers fromDate's year.
                OrganisationHolidayBO objOrg_Holiday = new OrganisationHolidayBO();
                EmployeeHolidayBO objEmployeeHolidays = new EmployeeHolidayBO();
                //check holiday for the technician for current week data
                if (dsOrganisationHolidays == null && dsEmployeeHoliday == null)
                {
                    //load the organisation and employee holiday lists if not loaded yet
                    dsOrganisationHolidays = objOrg_Holiday.GetOrganisationHolidays(strCompanyName, fromDate.Year, currentUser);
                    dsEmployeeHoliday = objEmployeeHolidays.GetEmployeeHolidays(strCompanyName, currentUser);
                }

                if (strNewServiceOrder != null)
                {
                    // Allocation starts from the rounded fromDate. AllocationsUsingRecursion first
                    // moves that start into the shift.
                    AllocationsUsingRecursion(strNewServiceOrder, strNewServiceOrderSeg, fromDate);
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username:" + currentUser
                        + Environment.NewLine;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
            return getAssignData;
        }

        /// <summary>
        /// Get the datatable up-to one week to which employee is available open orders are assigned one after another and user is not dependent on shift
        /// </summary>
        /// <param name="SO">service order numbers</param>
        /// <param name="SOS">service order segment numbers</param>
        /// <returns>datatable with the allocations</returns>
        public DataTable OverAllocateOrder(List<String> SO, List<String> SOS)
        {
            string methodName = className + ".OverAllocateOrder";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                //Get End Time of All the order assigned to resource
                DataColumn[] allAssignPK = new DataColumn[3];
                DataColumn dcol = new DataColumn();

                dcol.DataType = Type.GetType("System.Guid");
                dcol.ColumnName = "id";
                getAssignData.Columns.Add(dcol);
                getAssignData.Columns.Add("start", typeof(DateTime));
                getAssignData.Columns.Add("end", typeof(DateTime));
                getAssignData.Columns.Add("order", typeof(String));
                getAssignData.Columns.Add("lineNo", typeof(int));
                getAssignData.Columns.Add("status", typeof(String));
                getAssignData.Columns.Add("oldStart", typeof(DateTime));
                getAssignData.Columns.Add("oldEnd", typeof(DateTime));
                getAssignData.Columns.Add("resource", typeof(String));
                getAssignData.Columns.Add("Total_Parts_Short", typeof(double));
                getAssignData.Columns.Add("Total_Parts_Short_Message", typeof(String));
                getAssignData.Columns.Add("tooltip", typeof(string));
                allAssignPK[0] = dcol;
                getAssignData.PrimaryKey = allAssignPK;

                DataRow toAdd;
                ServiceOrderSegmentManager servOrd = new ServiceOrderSegmentManager();

                // Segments are placed in list order, each one starting where the previous one
                // ended.
                for (int i = 0; i < SOS.Count; i++)
                {
                    //get estimated hrs for each segment
                    objServiceOrdSegDetails = servOrd.GetSOEstHrs(strCompanyName, SO[i], Convert.ToInt32(SOS[i]), currentUser);
                    rem_est_hours = objServiceOrdSegDetails.Est_Hours;
                    // Example with MaxEstimatedHrsAllowed 8 and DefaultAllocationDuration 1: an
                    // estimate of 12 becomes 8, an estimate of 0 becomes 1, and 3.5 stays 3.5.
                    maxEstimatedHrsAllowed = Convert.ToDouble(htAppSetting["MaxEstimatedHrsAllowed"].ToString());

                    if (rem_est_hours > maxEstimatedHrsAllowed)
                    {
                        rem_est_hours = maxEstimatedHrsAllowed;
                    }
                    else if (rem_est_hours == 0)
                    {
                        rem_est_hours = Convert.ToDouble(htAppSetting["DefaultAllocationDuration"]);
                    }

                    // No existing job, shift, weekly off day or holiday is checked, and every row
                    // is marked "today" for saving.
                    toAdd = getAssignData.NewRow();
                    toAdd["id"] = Guid.NewGuid().ToString();
                    toAdd["order"] = SO[i] + "-" + SOS[i];
                    toAdd["start"] = Convert.ToDateTime(fromDate.ToString());
                    toAdd["end"] = Convert.ToDateTime(fromDate.ToString()).AddHours(rem_est_hours);
                    toAdd["status"] = "today";
                    getAssignData.Rows.Add(toAdd);

                    // fromDate moves to this row's end, with the seconds cut. A 09:00 start with
                    // estimates 2.5 and 1 gives rows 09:00-11:30 and 11:30-12:30.
                    fromDate = Convert.ToDateTime((toAdd["end"]));
                    DateTime cr_date = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, fromDate.Hour, fromDate.Minute, 0);
                    fromDate = cr_date;
                }
                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username:" + currentUser
                        + Environment.NewLine;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
            return getAssignData;
        }

        /// <summary>
        /// Method to get alll the start time as datatable for available days for the technician.
        /// </summary>
        /// <returns>Datatable with all start time</returns>
        private DataTable GetDataWithoutAllocByShft()
        {
            string methodName = className + ".GetDataWithoutAllocByShft";
            string paramVal = string.Empty;
            DataTable tableToReturn = null;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }
                //Get End Time of All the order assigned to resource
                DataColumn[] allAssignPK = new DataColumn[3];

                DateTime StartTime;
                string bckOrderMsg = "";

                DataTable tblWithoutShift = new DataTable();
                // Rows go into a new local table, not into getAssignData. tableToReturn points at
                // it from the start, so a failure part-way through still returns the rows added so
                // far.
                tableToReturn = tblWithoutShift;
                DataColumn dcol = new DataColumn();

                dcol.DataType = Type.GetType("System.Guid");
                dcol.ColumnName = "id";
                tblWithoutShift.Columns.Add(dcol);
                tblWithoutShift.Columns.Add("start", typeof(DateTime));
                tblWithoutShift.Columns.Add("end", typeof(DateTime));
                tblWithoutShift.Columns.Add("order", typeof(string));
                tblWithoutShift.Columns.Add("lineNo", typeof(int));
                tblWithoutShift.Columns.Add("status", typeof(string));
                tblWithoutShift.Columns.Add("oldStart", typeof(DateTime));
                tblWithoutShift.Columns.Add("oldEnd", typeof(DateTime));
                tblWithoutShift.Columns.Add("resource", typeof(string));
                tblWithoutShift.Columns.Add("Total_Parts_Short", typeof(double));
                tblWithoutShift.Columns.Add("Total_Parts_Short_Message", typeof(string));
                tblWithoutShift.Columns.Add("tooltip", typeof(string));
                allAssignPK[0] = dcol;
                tblWithoutShift.PrimaryKey = allAssignPK;

                int rowCount = 0;
                DataRow toAdd;
                if (objDS != null)
                {
                    foreach (DataRow row in objDS.Tables[0].Rows)
                    {
                        if (row["start_datetime"] != DBNull.Value && row["end_datetime"] != DBNull.Value)
                        {
                            toAdd = tblWithoutShift.NewRow();

                            toAdd["id"] = Guid.NewGuid().ToString();
                            toAdd["start"] = Convert.ToDateTime(row["start_datetime"].ToString());
                            toAdd["end"] = Convert.ToDateTime(row["end_datetime"].ToString());
                            toAdd["oldStart"] = Convert.ToDateTime(row["start_datetime"].ToString());
                            toAdd["oldEnd"] = Convert.ToDateTime(row["end_datetime"].ToString());
                            toAdd["order"] = row["So_Number"] + "-" + row["So_Segment_Number"];
                            toAdd["lineNo"] = Convert.ToInt32(row["line_number"].ToString());
                            toAdd["resource"] = row["Resource_ID"];
                            toAdd["Total_Parts_Short"] = Convert.ToDouble(row["Total_Parts_Short"].ToString());
                            if (Convert.ToDouble(row["Total_Parts_Short"].ToString()) > 0)
                            {
                                // In this planner the back-order marker is "(Back Order)",
                                // appended directly after "SO-segment" with no space.
                                bckOrderMsg = "(Back Order)";
                            }
                            else
                            {
                                bckOrderMsg = "";
                            }
                            toAdd["Total_Parts_Short_Message"] = row["So_Number"] + "-" + row["So_Segment_Number"] + bckOrderMsg;
                            tblWithoutShift.Rows.Add(toAdd);
                            rowCount = rowCount + 1;
                        }
                    }
                }

                if (strNewServiceOrder != null)
                {
                    // isHoliday is reset here and set only if the loop below moves the date.
                    isHoliday = false;
                    // Holidays and weekly off days are skipped only while AllowAssignmentOnHoliday
                    // is exactly "false". With any other value, the loop is skipped and fromDate
                    // stays as it is.
                    while (Convert.ToString(htAppSetting["AllowAssignmentOnHoliday"]) == "false")
                    {
                        OrganisationHolidayBO objOrg_Holiday = new OrganisationHolidayBO();
                        EmployeeHolidayBO objEmployeeHolidays = new EmployeeHolidayBO();
                        //check holiday for the technician for current week data
                        dsOrganisationHolidays = objOrg_Holiday.GetOrganisationHolidays(strCompanyName, fromDate.Year, currentUser);
                        dsEmployeeHoliday = objEmployeeHolidays.GetEmployeeHolidays(strCompanyName, currentUser);

                        if (dsOrganisationHolidays != null && dsOrganisationHolidays.Tables[0].Rows.Count > 0)
                        {
                            // An organisation holiday matches on the exact date, with fromDate
                            // written as MM/dd/yyyy.
                            drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + fromDate.ToString("MM/dd/yyyy") + "'");
                            if (drOrganisationHolidays != null && drOrganisationHolidays.Length != 0)
                            {
                                // Column 3 holds a comma-separated list of service centers. The
                                // holiday applies when any trimmed entry is contained in
                                // strServiceCenter, which is a substring test, so an entry "A1"
                                // also matches a center "A12". An empty list means the holiday
                                // does not apply here.
                                var serviceCenter = drOrganisationHolidays[0][3].ToString();
                                if (serviceCenter != null)
                                {
                                    if (serviceCenter != string.Empty)
                                    {
                                        var serviceCenters = serviceCenter.Split(',');
                                        for (int k = 0; k < serviceCenters.Count(); k++)
                                            serviceCenters[k] = serviceCenters[k].Trim();
                                        if (serviceCenters.Any(x => strServiceCenter.Contains(x)))
                                        {
                                            drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + fromDate.ToString("MM/dd/yyyy") + "'");
                                        }
                                        else
                                            drOrganisationHolidays = null;
                                    }
                                    else
                                        drOrganisationHolidays = null;
                                }
                            }
                            else
                                drOrganisationHolidays = null;
                        }
                        if (dsEmployeeHoliday != null && dsEmployeeHoliday.Tables[0].Rows.Count > 0)
                        {
                            // An employee holiday matches when the date lies within
                            // Holiday_FromDate to Holiday_ToDate inclusive and Employee_ID equals
                            // the trimmed technician code.
                            drEmployeeHoliday = dsEmployeeHoliday.Tables[0].Select("#" + fromDate.ToString("MM/dd/yyyy") + "# >= Holiday_FromDate AND #" + fromDate.ToString("MM/dd/yyyy") + "# <= Holiday_ToDate AND '" + strResourceID.Trim() + "' = Employee_ID");
                        }
                        // When neither holiday applies, a weekday named in shiftWeekOf still moves
                        // the date; otherwise the loop ends on this date. Every move goes to the
                        // next day at 00:00 and sets isHoliday. Example: a Friday 14:00
                        // organisation holiday with Saturday and Sunday off ends on Monday 00:00.
                        if (!(drOrganisationHolidays != null && drOrganisationHolidays.Length != 0) && (!(drEmployeeHoliday != null && drEmployeeHoliday.Length != 0)))
                        {
                            if (shiftWeekOf.IndexOf(fromDate.DayOfWeek.ToString()) > -1)
                            {
                                //go to nextday  and make it day's start time 00:00 
                                isHoliday = true;
                                fromDate = fromDate.AddDays(1);
                                fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
                            }
                            else
                                break;
                        }
                        else
                        {
                            isHoliday = true;
                            fromDate = fromDate.AddDays(1);
                            fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
                        }
                    }
                    // Only the side effects are used: shiftStart, shiftEnd and TotalShiftHours are
                    // set for fromDate's day. The date it returns is not stored.
                    CheckEmpAvailShift(fromDate);
                    // The first segment starts at the latest end among that day's existing jobs,
                    // or at the rounded time or the shift start when the day is free, and never
                    // before fromDate.
                    StartTime = GetStartTimeForNewOrderNotByShift(fromDate, isHoliday);
                    // shiftCoverByOrder is the length given to a segment with no estimate. It is
                    // declared outside the loop, so a value lowered for one segment stays lowered
                    // for the segments after it.
                    double shiftCoverByOrder = Convert.ToDouble(htAppSetting["DefaultAllocationDuration"]);
                    string notFitOrders = string.Empty;
                    double effshiftend = 0, nxtDayWorkHrs = 0, estHrs = 0;
                    bool EstHrsFit = false, allFit = true, reachingNxtDay = false;
                    DateTime getEffShiftEndDate = DateTime.Now;
                    // StartTime is carried from one segment to the next, so each new row starts
                    // where the previous one ended.
                    for (int i = 0; i < strNewServiceOrder.Count; i++)
                    {
                        ServiceOrderSegmentManager servOrd = new ServiceOrderSegmentManager();
                        objServiceOrdSegDetails = servOrd.GetSOEstHrs(strCompanyName, strNewServiceOrder[i], Convert.ToInt32(strNewServiceOrderSeg[i]), currentUser);

                        // Unlike the other planners, a zero estimate is not replaced by
                        // DefaultAllocationDuration here. Such a segment gets shiftCoverByOrder
                        // hours instead.
                        estHrs = objServiceOrdSegDetails.Est_Hours;

                        rowCount = rowCount + 1;
                        toAdd = tblWithoutShift.NewRow();
                        toAdd["id"] = Guid.NewGuid().ToString();
                        TimeSpan fromDateTime = StartTime.TimeOfDay;

                        // calculate shift hours and start time difference...
                        effshiftend = Convert.ToDouble(shiftEnd.TimeOfDay.TotalHours) - Convert.ToDouble(fromDateTime.TotalHours);
                        // EstHrsFit is true when shiftStart and shiftEnd fall on different days,
                        // as an overnight shift would. A negative effshiftend then gets 24 added:
                        // an end of 06:00 and a start of 23:00 give -17 + 24 = 7.
                        EstHrsFit = (shiftStart.Day == shiftEnd.Day) ? false : true;
                        if (effshiftend < 0 && shiftStart.Day != shiftEnd.Day)
                        {
                            effshiftend = effshiftend + 24;
                            EstHrsFit = true;
                        }

                        // calculate order is fit into that resource's shift or not
                        nxtDayWorkHrs = 24 - Convert.ToDouble(fromDateTime.TotalHours);
                        toAdd["order"] = strNewServiceOrder[i] + "-" + strNewServiceOrderSeg[i];
                        toAdd["resource"] = strResourceID;
                        if (internalDrop == true)
                        {
                            toAdd["lineNo"] = strNewLineNos[i];
                            toAdd["status"] = "changed";
                        }
                        else
                        {
                            toAdd["status"] = "today";
                        }
                        String latesoftato = "";
                        if (dtOldStartDate != null)
                        {
                            toAdd["oldStart"] = dtOldStartDate;
                            toAdd["oldEnd"] = dtrOldEndDate;
                        }
                        toAdd["Total_Parts_Short"] = 0;

                        // A segment that fails this check is not added and is reported as a
                        // failure. Later segments are checked on their own.
                        if (effshiftend < nxtDayWorkHrs && nxtDayWorkHrs < 1)
                        {
                            allFit = false;
                        }
                        else
                        {
                            // With an hour or less left, a segment with no estimate is given 1
                            // hour. For an overnight shift on the first segment, the length
                            // becomes the whole shift and reachingNxtDay moves the start to
                            // shiftStart: 22:00 to 06:00 gives 6 - 22 + 24 = 8.
                            if (effshiftend <= 1)
                            {
                                shiftCoverByOrder = 1;

                                if (EstHrsFit && i == 0)
                                {
                                    TimeSpan toCheck = shiftStart.TimeOfDay;
                                    shiftCoverByOrder = ((shiftEnd.Hour - toCheck.TotalHours) < 0) ? (24 + (shiftEnd.Hour - toCheck.TotalHours)) : (shiftEnd.Hour - toCheck.TotalHours);
                                    reachingNxtDay = true;
                                }
                            }

                            // A positive estimate is cut to the hours left in the shift, so 5
                            // hours with 3.5 left becomes 3.5. A segment with no estimate instead
                            // lowers shiftCoverByOrder to the hours left when that is smaller and
                            // above zero.
                            if (estHrs > 0)
                            {
                                if (effshiftend < estHrs)
                                {
                                    estHrs = effshiftend;
                                }
                            }
                            else if (effshiftend > 0 && effshiftend < shiftCoverByOrder)
                            {
                                shiftCoverByOrder = effshiftend;
                            }
                        }
                        latesoftato = "";

                        // reachingNxtDay is declared outside the loop, so once set it also moves
                        // the start of every later segment to shiftStart's time on StartTime's
                        // date.
                        if (reachingNxtDay == true)
                        {
                            StartTime = Convert.ToDateTime(StartTime.ToShortDateString() + ' ' + shiftStart.ToShortTimeString());
                            toAdd["start"] = StartTime;
                        }
                        else
                        {
                            // Passing through ToShortDateString and ToShortTimeString drops the
                            // seconds, so 10:30:59 becomes 10:30.
                            toAdd["start"] = Convert.ToDateTime(StartTime.ToShortDateString() + ' ' + StartTime.ToShortTimeString());
                        }

                        if (estHrs > 0)
                        {
                            // An end that lands exactly on midnight is pulled back one second, so
                            // a 22:00 start with 2 hours ends at 23:59:59 on the start's date.
                            // latesoftato keeps only the end's time of day, to the minute.
                            if (StartTime.AddHours(estHrs).TimeOfDay.Hours == 0 && StartTime.AddHours(estHrs).TimeOfDay.Minutes == 0 && StartTime.AddHours(estHrs).TimeOfDay.Seconds == 0)
                            {
                                latesoftato = StartTime.AddHours(estHrs).AddSeconds(-1).ToShortTimeString();
                                StartTime = StartTime.AddHours(estHrs).AddSeconds(-1);
                            }

                            else
                            {
                                // getEffShiftEndDate keeps the piece's start, so the end-date
                                // choice below can test whether adding the hours crosses midnight.
                                getEffShiftEndDate = StartTime;
                                latesoftato = StartTime.AddHours(estHrs).ToShortTimeString();
                                StartTime = StartTime.AddHours(estHrs);
                            }
                        }
                        else
                        {
                            if (StartTime.AddHours(shiftCoverByOrder).TimeOfDay.Hours == 0 && StartTime.AddHours(shiftCoverByOrder).TimeOfDay.Minutes == 0 &&
                                StartTime.AddHours(shiftCoverByOrder).TimeOfDay.Seconds == 0)
                            {
                                latesoftato = StartTime.AddHours(shiftCoverByOrder).AddSeconds(-1).ToShortTimeString();
                                StartTime = StartTime.AddHours(shiftCoverByOrder).AddSeconds(-1);
                            }

                            else
                            {
                                getEffShiftEndDate = StartTime;
                                latesoftato = StartTime.AddHours(shiftCoverByOrder).ToShortTimeString();
                                StartTime = StartTime.AddHours(shiftCoverByOrder);
                            }
                        }

                        // The end is latesoftato on a chosen date. For an overnight shift, the
                        // date is StartTime's own date when the piece stays within its start day
                        // and the day after fromDate otherwise. For a day shift, it is the day
                        // after fromDate when reachingNxtDay is set and fromDate's date otherwise.
                        // Example: fromDate on day D with a 09:00 start and 2.5 hours gives day D
                        // at 11:30.
                        if (estHrs > 0)
                        {
                            if (EstHrsFit)
                            {
                                if (getEffShiftEndDate.AddHours(estHrs).Date == getEffShiftEndDate.Date)
                                {
                                    toAdd["end"] = Convert.ToDateTime(StartTime.ToShortDateString() + ' ' + latesoftato);
                                }

                                else
                                {
                                    toAdd["end"] = Convert.ToDateTime(fromDate.AddDays(1).ToShortDateString() + ' ' + latesoftato);
                                }
                            }
                            else
                            {
                                if (reachingNxtDay == true)
                                {
                                    toAdd["end"] = Convert.ToDateTime(fromDate.AddDays(1).ToShortDateString() + ' ' + latesoftato);
                                }
                                else
                                {
                                    toAdd["end"] = Convert.ToDateTime(fromDate.ToShortDateString() + ' ' + latesoftato);
                                }
                            }
                        }

                        else
                        {
                            // Same choice of date as above, with shiftCoverByOrder as the length.
                            if (EstHrsFit)
                            {
                                if (getEffShiftEndDate.AddHours(shiftCoverByOrder).Date == getEffShiftEndDate.Date)
                                {
                                    toAdd["end"] = Convert.ToDateTime(StartTime.ToShortDateString() + ' ' + latesoftato);
                                }

                                else
                                {
                                    toAdd["end"] = Convert.ToDateTime(fromDate.AddDays(1).ToShortDateString() + ' ' + latesoftato);
                                }
                            }
                            else
                            {
                                if (reachingNxtDay == true)
                                {
                                    toAdd["end"] = Convert.ToDateTime(fromDate.AddDays(1).ToShortDateString() + ' ' + latesoftato);
                                }
                                else
                                {
                                    toAdd["end"] = Convert.ToDateTime(fromDate.ToShortDateString() + ' ' + latesoftato);
                                }
                            }
                        }

                        // The failure entry has empty ValidationMessage and ExceptionOcurred.
                        // notFitOrders gathers the rejected "SO-segment" names, each followed by
                        // ", ".
                        if (!allFit)
                        {
                            notFitOrders = notFitOrders + toAdd["order"] + ", ";
                            response.Add(new AssignmentResponse()
                            {
                                WorkOrder = strNewServiceOrder[i],
                                Segment = strNewServiceOrderSeg[i],
                                AssignmentDate = null,
                                AssignmentStatus = "Failure",
                                ValidationMessage = string.Empty,
                                ExceptionOcurred = string.Empty
                            });
                            allFit = true;
                        }
                        else
                        {
                            tblWithoutShift.Rows.Add(toAdd);
                        }
                    }
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username:" + currentUser
                        + Environment.NewLine;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }

            return tableToReturn;
        }

        /// <summary>
        /// Allocates each new order segment into the free slots of the technician's shifts.
        /// </summary>
        private void AllocationsUsingRecursion(List<String> serviceOrder, List<String> serviceorderseg, DateTime startDateofAllocation)
        {
            string methodName = className + ".AllocationsUsingRecursion";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                // The start is first moved into the shift using entry 0 of weeklyShifts. With a
                // 08:00-17:00 shift, 18:15 becomes 08:00 on the next day.
                startDateofAllocation = CheckForOutsideShift(startDateofAllocation);

                // Only one day is skipped here, even if the next day is also off.
                // RecursiveAllocationsByOrder and CheckEmpAvailShift check each segment's date
                // again.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    if (shiftWeekOf.IndexOf(startDateofAllocation.DayOfWeek.ToString()) > -1)
                    {
                        startDateofAllocation = startDateofAllocation.AddDays(1);
                    }
                }
                for (int i = 0; i < serviceOrder.Count; i++)
                {
                    if (keeplooping == true)
                    {
                        ServiceOrderSegmentManager servOrd = new ServiceOrderSegmentManager();
                        // The estimate is looked up in the strNewServiceOrder and
                        // strNewServiceOrderSeg fields at index i. GetDataAllocByShift passes
                        // those same lists in, so it matches serviceOrder[i]. There is no
                        // MaxEstimatedHrsAllowed cap here; a long estimate spreads over the
                        // following days instead.
                        objServiceOrdSegDetails = servOrd.GetSOEstHrs(strCompanyName, strNewServiceOrder[i], Convert.ToInt32(strNewServiceOrderSeg[i]), currentUser);
                        rem_est_hours = objServiceOrdSegDetails.Est_Hours;
                        if (rem_est_hours == 0)
                        {
                            rem_est_hours = Convert.ToDouble(htAppSetting["DefaultAllocationDuration"]);
                        }

                        // Every segment begins its search from the same startDateofAllocation, its
                        // first day from that time. Later segments avoid earlier ones only because
                        // pieces already written to getAssignData count as busy time.
                        callFirstTym = true;
                        RecursiveAllocationsByOrder(serviceOrder[i], serviceorderseg[i], startDateofAllocation);
                    }
                }
                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username:" + currentUser
                        + Environment.NewLine;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
        }

        /// <summary>
        /// Gets if the start date of allocation is behind or outside Shift timing. if true then make start date as shift's start
        /// </summary>
        /// <param name="startDateofAllocation">datetime giving the start date for allocation.</param>
        /// <returns>datetime that is valid for allocation.</returns>
        private DateTime CheckForOutsideShift(DateTime startDateofAllocation)
        {
            string methodName = className + ".CheckForOutsideShift";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "StartDateofAllocation: " + startDateofAllocation;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                // Only hours and minutes of the start are compared; seconds are ignored.
                TimeSpan startDateTime = new TimeSpan(startDateofAllocation.Hour, startDateofAllocation.Minute, 0);

                //get shift's start and end date time
                TimeSpan ShiftStartTime = new TimeSpan(Convert.ToInt32(weeklyShifts.Split('~')[0].Split('-')[0].Split(':')[0]), Convert.ToInt32(weeklyShifts.Split('~')[0].Split('-')[0].Split(':')[1]), 0);
                TimeSpan ShiftEndTime = new TimeSpan(Convert.ToInt32(weeklyShifts.Split('~')[0].Split('-')[1].Split(':')[0]), Convert.ToInt32(weeklyShifts.Split('~')[0].Split('-')[1].Split(':')[1]), 0);

                //if the date is same then only the start time of allocation but if the shift's end time is less than...
                //..notnecesaryly a new day for day monday 22:00 to 7:00 so for tuesday if time > 7:00am then also same day
                if (fromDate.Date == startDateofAllocation.Date)
                {
                    // A start later than the shift end moves to the next day at the shift start.
                    if (startDateTime > ShiftEndTime)
                    {
                        startDateofAllocation = startDateofAllocation.AddDays(1);
                        startDateofAllocation = new DateTime(startDateofAllocation.Year, startDateofAllocation.Month, startDateofAllocation.Day, ShiftStartTime.Hours, ShiftStartTime.Minutes, 0);
                    }
                    // This test uses the original time, so with a day shift it fires only when the
                    // test above did not. With 08:00-17:00, a start of 06:30 becomes 08:00 on the
                    // same day.
                    if (startDateTime.Hours < ShiftStartTime.Hours)
                    {
                        startDateofAllocation = new DateTime(startDateofAllocation.Year, startDateofAllocation .Month, startDateofAllocation.Day, ShiftStartTime.Hours, ShiftStartTime.Minutes, 0);
                   }  
                }// for not bloacking if shift timin is between 22:00 to 06:00
                else
                {
                    // Any day other than fromDate's date starts at the shift start time.
                    startDateofAllocation = new DateTime(startDateofAllocation.Year, startDateofAllocation.Month, startDateofAllocation.Day, ShiftStartTime.Hours, ShiftStartTime.Minutes, 0);
                }
                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "StartDateofAllocation: " + startDateofAllocation;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
            return startDateofAllocation;
        }

        /// <summary>
        /// Books the remaining hours of one segment from StartDateofAllocation, filling the free
        /// parts of that day's shift, and calls itself for the next day while hours remain.
        /// Example, 08:00-17:00 shift, first call at 13:00, 12 hours, empty calendar: the first day
        /// takes 13:00-17:00, since TotalShiftHours is 4, leaving 8. The next call starts at 08:00
        /// with a 9-hour shift and books 08:00-16:00.
        /// </summary>
        private void RecursiveAllocationsByOrder(string SO, string SOS, DateTime StartDateofAllocation)
        {
            string methodName = className + ".RecursiveAllocationsByOrder";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine + "SO: " + SO + Environment.NewLine + "SOS: " + SOS;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                // isHoliday is reset for each call. With holidays disallowed, CheckForHoliday
                // first walks the date past organisation and employee holidays and may set
                // isHoliday itself.
                isHoliday = false;
                if (Convert.ToString(htAppSetting["AllowAssignmentOnHoliday"]) == "false")
                {
                    StartDateofAllocation = CheckForHoliday(StartDateofAllocation);
                }
                // The resulting date is tested again in the same way as in
                // GetDataWithoutAllocByShft, with the same service center and date-range rules.
                if (dsOrganisationHolidays != null && dsOrganisationHolidays.Tables[0].Rows.Count > 0)
                {
                    drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + StartDateofAllocation.ToString("MM/dd/yyyy") + "'");
                    if (drOrganisationHolidays != null && drOrganisationHolidays.Length != 0)
                    {
                        var serviceCenter = drOrganisationHolidays[0][3].ToString();
                        if (serviceCenter != null)
                        {
                            if (serviceCenter != string.Empty)
                            {
                                var serviceCenters = serviceCenter.Split(',');
                                for (int k = 0; k < serviceCenters.Count(); k++)
                                    serviceCenters[k] = serviceCenters[k].Trim();
                                if (serviceCenters.Any(x => strServiceCenter.Contains(x)))
                                {
                                    drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + StartDateofAllocation.ToString("MM/dd/yyyy") + "'");
                                }
                                else
                                    drOrganisationHolidays = null;
                            }
                            else
                                drOrganisationHolidays = null;
                        }
                    }
                    else
                        drOrganisationHolidays = null;
                }
                if (dsEmployeeHoliday != null && dsEmployeeHoliday.Tables[0].Rows.Count > 0)
                {
                    drEmployeeHoliday = dsEmployeeHoliday.Tables[0].Select("#" + StartDateofAllocation.ToString("MM/dd/yyyy") + "# >= Holiday_FromDate AND #" + StartDateofAllocation.ToString("MM/dd/yyyy") + "# <= Holiday_ToDate AND '" + strResourceID.Trim() + "' = Employee_ID");

                }
                // A holiday hit moves the date one day only when holidays are disallowed. A weekly
                // off day moves it one day when AllocationOnWeekend is not "1". Either move sets
                // isHoliday, so that day starts at shiftStart.
                if ((drOrganisationHolidays != null && drOrganisationHolidays.Length != 0) || (drEmployeeHoliday != null && drEmployeeHoliday.Length != 0))
                {
                    if (Convert.ToString(htAppSetting["AllowAssignmentOnHoliday"]) == "false")
                    {
                        isHoliday = true;
                        StartDateofAllocation = StartDateofAllocation.AddDays(1);
                    }
                }
                //checking if the day is a weekly off day.
                else if (htAppSetting["AllocationOnWeekend"].ToString() != "1" && shiftWeekOf.IndexOf(StartDateofAllocation.DayOfWeek.ToString()) > -1)
                {
                    isHoliday = true;
                    StartDateofAllocation = StartDateofAllocation.AddDays(1);
                }

                //validating for emp available shift and start time for allocation
                StartDateofAllocation = CheckEmpAvailShift(StartDateofAllocation);

                //continues till done
                while (rem_est_hours > 0 && keeplooping == true)
                {
                    DataTable dttemp = new DataTable();
                    DataSet dsTemp = new DataSet();
                    DateTime tempDate = DateTime.UtcNow;
                    string shiftWorkingHrs = string.Empty;

                    // The first day starts at the allocation time itself, and its hours run to
                    // shiftEnd. Every other day, including a first day moved off a holiday, starts
                    // at shiftStart and gets the full shift length.
                    if (callFirstTym == true && !isHoliday)
                    {
                        tempDate = new DateTime(StartDateofAllocation.Year, StartDateofAllocation.Month, StartDateofAllocation.Day, StartDateofAllocation.Hour, StartDateofAllocation.Minute, 0);
                        // Removing the minus sign from the text makes the hour count absolute: a
                        // shiftEnd of 17:00 and a tempDate of 13:00 give 4.
                        shiftWorkingHrs = shiftEnd.Subtract(tempDate).TotalHours.ToString().Replace("-", "");
                    }
                    else
                    {
                        tempDate = new DateTime(StartDateofAllocation.Year, StartDateofAllocation.Month, StartDateofAllocation.Day, shiftStart.Hour, shiftStart.Minute, 0);
                        shiftWorkingHrs = shiftEnd.Subtract(shiftStart).TotalHours.ToString().Replace("-", "");
                    }

                    double SOT_shiftWorkingHrs = Convert.ToDouble(shiftWorkingHrs);
                    // Only on the first day are the hours left in the shift stored in
                    // TotalShiftHours. On later days it keeps the full length that
                    // CheckEmpAvailShift set.
                    if (callFirstTym == true)
                    {
                        TotalShiftHours = SOT_shiftWorkingHrs;
                    }
                    callFirstTym = false;
                    DateTime tmpSTime = tempDate;
                    DateTime tmpETime = tmpSTime.AddHours(SOT_shiftWorkingHrs);
                    // tmpEIETime is the booking limit for the day: the date reached after adding
                    // the shift hours, at shiftEnd's time. For example, 13:00 + 4 gives 17:00 that
                    // day.
                    DateTime tmpEIETime = new DateTime(tmpETime.Year, tmpETime.Month, tmpETime.Day, shiftEnd.Hour, shiftEnd.Minute, 0);
                    // Rows count as busy on this day when their end falls after tempDate and
                    // before the same time on the next day. tempDate is written in the current
                    // culture, which InsertAssignments set to en-US.
                    string strTmp = "end> #" + tempDate + "# AND end < #" + tempDate.AddDays(1) + "#";
                    DataView dv = new DataView();
                    // dttemp is the getAssignData table itself, not a copy, so rows added at the
                    // end of this pass are seen on later days and by later segments.
                    dttemp = getAssignData;
                    dttemp.TableName = "AllAssignment";
                    dv.Table = dttemp;
                    dv.RowFilter = strTmp;
                    dv.Sort = "start asc";
                    dsTemp.Tables.Add(dv.ToTable());

                    //condition for blocking who's rows not found
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        //free slot before the first assignment of the day
                        double diffstartendhours = Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["start"]).Subtract(tempDate).TotalHours;

                        // Rounding to two decimals turns any gap shorter than 0.005 hours into
                        // zero.
                        diffstartendhours = Math.Round(diffstartendhours, 2);

                        // Example: tempDate 08:00, one existing job 10:00-12:00, 5 hours left, day
                        // limit 17:00. This gap books 08:00-10:00 and leaves 3, and the gap after
                        // the job below books 12:00-15:00 and leaves 0.
                        if (diffstartendhours > 0)
                        {

                            double SOT_rem_est_hours = (diffstartendhours > rem_est_hours) ? rem_est_hours : diffstartendhours;
                            objSplitAllocationsDetails.ServiceOrder = SO;
                            objSplitAllocationsDetails.ServiceOrderSegment = Convert.ToInt16(SOS);
                            objSplitAllocationsDetails.StartTime = tempDate;

                            // A start of 23:59:59 comes from an end that was pulled back from
                            // midnight; adding one second puts it on the next day's 00:00.
                            if (objSplitAllocationsDetails.StartTime.ToString("HH:mm:ss") == "23:59:59")
                                objSplitAllocationsDetails.StartTime = objSplitAllocationsDetails.StartTime.AddSeconds(1);

                            // A piece that would pass the day limit is cut at tmpEIETime.
                            if (tempDate.AddHours(SOT_rem_est_hours) <= tmpEIETime)
                            {
                                objSplitAllocationsDetails.EndTime = tempDate.AddHours(SOT_rem_est_hours);
                                rem_est_hours = rem_est_hours - SOT_rem_est_hours;
                            }
                            else
                            {
                                objSplitAllocationsDetails.EndTime = tmpEIETime;
                                // When the piece is clipped at the shift end, the time actually
                                // booked up to the shift end is subtracted.
                                rem_est_hours = rem_est_hours - tmpEIETime.Subtract(tempDate).TotalHours;
                            }

                            // An end exactly at midnight is pulled back one second so that it
                            // stays on the piece's own day.
                            if (objSplitAllocationsDetails.EndTime.TimeOfDay.ToString() == "00:00:00")
                                objSplitAllocationsDetails.EndTime = objSplitAllocationsDetails.EndTime.AddSeconds(-1);

                            objlistSplitAllocationsDetails.Add(objSplitAllocationsDetails);
                            objSplitAllocationsDetails = new SplitAllocationsDetails();

                        }

                        //free slot after the assignments of the day
                        if (rem_est_hours > 0)
                        {

                            // With one busy row, the only other gap runs from its end to the day
                            // limit.
                            if (dsTemp.Tables[0].Rows.Count == 1)
                            {
                                diffstartendhours = tmpEIETime.Subtract(Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["end"])).TotalHours;

                                diffstartendhours = Math.Round(diffstartendhours, 2);

                                if (diffstartendhours > 0)
                                {

                                    double SOT_rem_est_hours = (diffstartendhours > rem_est_hours) ? rem_est_hours : diffstartendhours;

                                    objSplitAllocationsDetails.ServiceOrder = SO;
                                    objSplitAllocationsDetails.ServiceOrderSegment = Convert.ToInt16(SOS);
                                    objSplitAllocationsDetails.StartTime = Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["end"]);

                                    if (objSplitAllocationsDetails.StartTime.ToString("HH:mm:ss") == "23:59:59")
                                        objSplitAllocationsDetails.StartTime = objSplitAllocationsDetails.StartTime.AddSeconds(1);

                                    if (Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["end"]).AddHours(SOT_rem_est_hours) <= tmpEIETime)
                                    {
                                        objSplitAllocationsDetails.EndTime = Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["end"]).AddHours(SOT_rem_est_hours);
                                        rem_est_hours = rem_est_hours - SOT_rem_est_hours;

                                    }
                                    else
                                    {
                                        objSplitAllocationsDetails.EndTime = tmpEIETime;
                                        rem_est_hours = rem_est_hours - tmpEIETime.Subtract(Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["end"])).TotalHours;
                                    }

                                    if (objSplitAllocationsDetails.EndTime.TimeOfDay.ToString() == "00:00:00")
                                        objSplitAllocationsDetails.EndTime = objSplitAllocationsDetails.EndTime.AddSeconds(-1);

                                    objlistSplitAllocationsDetails.Add(objSplitAllocationsDetails);
                                    objSplitAllocationsDetails = new SplitAllocationsDetails();
                                }
                            }

                            //free slots between the assignments and after the last one
                            else if (rem_est_hours > 0)
                            {

                                // Gaps between consecutive busy rows, taken in start order. A gap
                                // is used only when it is positive and opens strictly after the
                                // day's start and before the day limit. For example, jobs
                                // 09:00-10:00 and 11:30-12:00 with an 08:00 start give the
                                // 10:00-11:30 gap.
                                for (int i = 1; i < dsTemp.Tables[0].Rows.Count; i++)
                                {
                                    DateTime nextDate = Convert.ToDateTime(dsTemp.Tables[0].Rows[i - 1]["end"]);
                                    if (nextDate.ToString("HH:mm:ss") == "23:59:59")
                                        nextDate = nextDate.AddSeconds(1);

                                    diffstartendhours = Convert.ToDateTime(dsTemp.Tables[0].Rows[i]["start"]).Subtract(nextDate).TotalHours;

                                    diffstartendhours = Math.Round(diffstartendhours, 2);

                                    if (diffstartendhours > 0 && rem_est_hours > 0 && nextDate > tmpSTime && nextDate < tmpEIETime)
                                    {
                                        double SOT_rem_est_hours = (diffstartendhours > rem_est_hours) ? rem_est_hours : diffstartendhours;
                                        objSplitAllocationsDetails.ServiceOrder = SO;
                                        objSplitAllocationsDetails.ServiceOrderSegment = Convert.ToInt16(SOS);
                                        objSplitAllocationsDetails.StartTime = nextDate;

                                        if (nextDate.AddHours(SOT_rem_est_hours) <= tmpEIETime)
                                        {
                                            objSplitAllocationsDetails.EndTime = nextDate.AddHours(SOT_rem_est_hours);
                                            rem_est_hours = rem_est_hours - SOT_rem_est_hours;
                                        }
                                        else
                                        {
                                            objSplitAllocationsDetails.EndTime = tmpEIETime;
                                            rem_est_hours = rem_est_hours - tmpEIETime.Subtract(nextDate).TotalHours;
                                        }

                                        if (objSplitAllocationsDetails.EndTime.TimeOfDay.ToString() == "00:00:00")
                                            objSplitAllocationsDetails.EndTime = objSplitAllocationsDetails.EndTime.AddSeconds(-1);

                                        objlistSplitAllocationsDetails.Add(objSplitAllocationsDetails);
                                        objSplitAllocationsDetails = new SplitAllocationsDetails();
                                    }
                                }

                                // The gap after the last busy row is used when that row ends
                                // before the day limit. The piece is kept only when its start is
                                // before its end.
                                if (rem_est_hours > 0 && Convert.ToDateTime(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["end"]) < tmpEIETime)
                                {
                                    DateTime nextDate = Convert.ToDateTime(dsTemp.Tables[0].Rows[dsTemp.Tables[0].Rows.Count - 1]["end"]);
                                    if (nextDate.ToString("HH:mm:ss") == "23:59:59")
                                        nextDate = nextDate.AddSeconds(1);

                                    diffstartendhours = tmpEIETime.Subtract(nextDate).TotalHours;

                                    diffstartendhours = Math.Round(diffstartendhours, 2);
                                    double SOT_rem_est_hours = (diffstartendhours > rem_est_hours) ? rem_est_hours : diffstartendhours;
                                    objSplitAllocationsDetails.SO = SO;
                                    objSplitAllocationsDetails.ServiceOrderSegment = Convert.ToInt16(SOS);
                                    objSplitAllocationsDetails.StartTime = nextDate;

                                    if (nextDate.AddHours(SOT_rem_est_hours) <= tmpEIETime)
                                    {
                                        objSplitAllocationsDetails.EndTime = nextDate.AddHours(SOT_rem_est_hours);
                                        rem_est_hours = rem_est_hours - SOT_rem_est_hours;
                                    }
                                    else
                                    {
                                        objSplitAllocationsDetails.EndTime = tmpEIETime;
                                        rem_est_hours = rem_est_hours - tmpEIETime.Subtract(nextDate).TotalHours;
                                    }

                                    if (objSplitAllocationsDetails.EndTime.TimeOfDay.ToString() == "00:00:00")
                                        objSplitAllocationsDetails.EndTime = objSplitAllocationsDetails.EndTime.AddSeconds(-1);

                                    if (objSplitAllocationsDetails.StartTime < objSplitAllocationsDetails.EndTime)
                                    {
                                        objlistSplitAllocationsDetails.Add(objSplitAllocationsDetails);
                                        objSplitAllocationsDetails = new SplitAllocationsDetails();
                                    }
                                }
                            }
                        }

                        // Hours left after the day's gaps go to the next day. That call sees
                        // callFirstTym as false and starts at shiftStart.
                        if (rem_est_hours > 0)
                        {
                            if (keeplooping == true)
                            {
                                RecursiveAllocationsByOrder(SO, SOS, tempDate.AddDays(1));
                            }
                            else
                                return;
                        }
                    }

                    //resource is free through the day and the order fits into the shift
                    else if (rem_est_hours <= TotalShiftHours && keeplooping == true)
                    {
                        // With no busy rows that day, the whole remainder is booked from tempDate
                        // when it fits in TotalShiftHours.
                        objSplitAllocationsDetails.SO = SO;
                        objSplitAllocationsDetails.ServiceOrderSegment = Convert.ToInt16(SOS);
                        objSplitAllocationsDetails.StartTime = tempDate;
                        if (objSplitAllocationsDetails.StartTime.ToString("HH:mm:ss") == "23:59:59")
                            objSplitAllocationsDetails.StartTime = objSplitAllocationsDetails.StartTime.AddSeconds(1);
                        objSplitAllocationsDetails.EndTime = tempDate.AddHours(Convert.ToDouble(rem_est_hours));
                        if (objSplitAllocationsDetails.EndTime.TimeOfDay.ToString() == "00:00:00")
                            objSplitAllocationsDetails.EndTime = objSplitAllocationsDetails.EndTime.AddSeconds(-1);
                        objlistSplitAllocationsDetails.Add(objSplitAllocationsDetails);
                        objSplitAllocationsDetails = new SplitAllocationsDetails();
                        rem_est_hours = 0;
                    }

                    //resource is free through the day but the order needs more than the shift
                    else
                    {
                        // Otherwise a full TotalShiftHours is booked from tempDate, and the rest
                        // is carried to the next day.
                        objSplitAllocationsDetails.SO = SO;
                        objSplitAllocationsDetails.ServiceOrderSegment = Convert.ToInt16(SOS);
                        objSplitAllocationsDetails.StartTime = tempDate;

                        if (objSplitAllocationsDetails.StartTime.ToString("HH:mm:ss") == "23:59:59")
                            objSplitAllocationsDetails.StartTime = objSplitAllocationsDetails.StartTime.AddSeconds(1);

                        objSplitAllocationsDetails.EndTime = tempDate.AddHours(Convert.ToDouble(TotalShiftHours));
                        if (objSplitAllocationsDetails.EndTime.TimeOfDay.ToString() == "00:00:00")
                            objSplitAllocationsDetails.EndTime = objSplitAllocationsDetails.EndTime.AddSeconds(-1);
                        objlistSplitAllocationsDetails.Add(objSplitAllocationsDetails);
                        objSplitAllocationsDetails = new SplitAllocationsDetails();
                        rem_est_hours = rem_est_hours - TotalShiftHours;
                        if (keeplooping == true)
                        {
                            RecursiveAllocationsByOrder(SO, SOS, tempDate.AddDays(1));
                        }
                        else
                            return;
                    }
                    DateTime tmpestartDate = DateTime.Now;
                    DateTime tmpeendDate = DateTime.Now;
                    // Pieces reach getAssignData only here. The list is a field and deeper calls
                    // reach this point first, so the deepest call writes the pieces of all days
                    // and its callers find the list empty.
                    if (objlistSplitAllocationsDetails.Count > 0)
                    {
                        for (int i = 0; i < objlistSplitAllocationsDetails.Count; i++)
                        {
                            tmpestartDate = objlistSplitAllocationsDetails[i].StartTime;
                            tmpeendDate = objlistSplitAllocationsDetails[i].EndTime;

                            string bckOrder = objlistSplitAllocationsDetails[i].BackOrder;

                            DataRow toAdd = dttemp.NewRow();
                            diffstartendhours = 0;
                            toAdd["id"] = Guid.NewGuid().ToString();
                            // The back-order text is added only when AllowBackorderPartAllocation
                            // is "0" and the piece's BackOrder parses to a number above zero.
                            if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                            {
                                if (bckOrder != null && bckOrder != "")
                                {
                                    Convert.ToInt32(bckOrder);
                                    if (Convert.ToInt32(bckOrder) > 0)
                                    {
                                        toAdd["Total_Parts_Short_Message"] = objlistSplitAllocationsDetails[i].ServiceOrder + "-" + objlistSplitAllocationsDetails[i].ServiceOrderSegment + "  is back order part";
                                    }
                                    else
                                    {
                                        toAdd["Total_Parts_Short_Message"] = objlistSplitAllocationsDetails[i].ServiceOrder + "-" + objlistSplitAllocationsDetails[i].ServiceOrderSegment;
                                    }
                                }
                                else
                                {
                                    toAdd["Total_Parts_Short_Message"] = objlistSplitAllocationsDetails[i].ServiceOrder + "-" + objlistSplitAllocationsDetails[i].ServiceOrderSegment;
                                }
                            }
                            else
                            {

                                toAdd["Total_Parts_Short_Message"] = objlistSplitAllocationsDetails[i].ServiceOrder + "-" + objlistSplitAllocationsDetails[i].ServiceOrderSegment;
                            }
                            toAdd["start"] = tmpestartDate;
                            toAdd["end"] = tmpeendDate;
                            toAdd["order"] = objlistSplitAllocationsDetails[i].ServiceOrder + "-" + objlistSplitAllocationsDetails[i].ServiceOrderSegment;
                            toAdd["resource"] = strResourceID;
                            // Rows are marked "today" so SaveAssignments saves them, or "changed"
                            // with a lineNo when internalDrop is set.
                            if (internalDrop == true)
                            {
                                toAdd["lineNo"] = strNewLineNos[i];
                                toAdd["status"] = "changed";
                            }
                            else
                            {
                                toAdd["status"] = "today";
                            }
                            if (dtOldStartDate != null)
                            {
                                toAdd["oldStart"] = dtOldStartDate;
                                toAdd["oldEnd"] = dtrOldEndDate;
                            }
                            toAdd["Total_Parts_Short"] = 0;
                            dttemp.Rows.Add(toAdd);
                        }
                        // A new empty list replaces the written one, so no piece is written twice.
                        objlistSplitAllocationsDetails = new List<SplitAllocationsDetails>();//clearing
                    }
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "SO: " + SO + Environment.NewLine + "SOS: " + SOS;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
        }

        ///  <summary>
        ///  Method to check the if available start date is outside the shift's time for current week alone.
        ///  Availabilty is based on the working hours of the employee in the weekly shifts. 
        ///  it is mainly for the current week's available slots as the service order may be allotted here...
        ///  ...similarly for the next week as well.
        /// </summary>
        /// <param name="startAllocDate">datetime for the start date for allocation.</param>
        /// <returns>datetime available start date of allocation.</returns>
        private DateTime CheckEmpAvailShift(DateTime startAllocDate)
        {
            string methodName = className + ".CheckEmpAvailShift";
            string paramVal = string.Empty;
            string technician = string.Empty;
            DateTime dtL = startAllocDate;
            string shiftStTime = string.Empty;
            string shiftEndTime = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(technician, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + technician
                        + Environment.NewLine + "startAllocDate: " + startAllocDate;
                    LogUtility.AddLogDetails(Convert.ToString(technician), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                TimeSpan ts;
                // The loop steps dtL forward over weekly off days until it finds a working day,
                // then loads that day's shift times and stops.
                while (true)
                {
                    ts = new TimeSpan();
                    // ts.Days counts whole days from fromDate and drops the rest. From Monday
                    // 10:00, Wednesday 12:00 gives 2.
                    ts = dtL - fromDate;
                    // A date before fromDate is returned unchanged, and the shift fields are not
                    // touched.
                    if (ts.Days < 0)
                    {
                        //allocate directly
                        break;
                    }
                    else
                        if (ts.Days >= 7)
                        {
                            // A week or more past fromDate, the shifts are reloaded for dtL, and
                            // entry 0 of the new list is read.
                            GetWeeklyShifts(dtL);
                            // On a weekly off day the date moves one day and, with holidays
                            // disallowed, on past holidays; the loop then checks the new date
                            // again.
                            if (htAppSetting["AllocationOnWeekend"].ToString() != "1" && shiftWeekOf.IndexOf(dtL.DayOfWeek.ToString()) > -1)
                            {
                                dtL = dtL.AddDays(1);
                                if (Convert.ToString(htAppSetting["AllowAssignmentOnHoliday"]) == "false")
                                    dtL = CheckForHoliday(dtL);
                            }
                            else
                            {
                                // A "00:00-00:00" entry 0 is read as a full day from 00:00 to
                                // 23:59.
                                if (weeklyShifts.Split('~')[0].Split('-')[0] == "00:00" && weeklyShifts.Split('~')[0].Split('-')[1] == "00:00") //24 hour shift
                                {
                                    shiftStTime = "00:00";
                                    shiftEndTime = "23:59";
                                }
                                else
                                {
                                    shiftStTime = weeklyShifts.Split('~')[0].Split('-')[0];
                                    shiftEndTime = weeklyShifts.Split('~')[0].Split('-')[1];
                                }

                                // Both times are put on fromDate's date, and TotalShiftHours is
                                // their absolute difference: 08:00-17:00 gives 9.
                                shiftStart = Convert.ToDateTime(fromDate.ToShortDateString() + ' ' + shiftStTime);// to store shift start date and time
                                shiftEnd = Convert.ToDateTime(fromDate.ToShortDateString() + ' ' + shiftEndTime);   // to store shift end time
                                string shiftWorkingHrs;            // to store shift's working hour as string 
                                shiftWorkingHrs = shiftEnd.Subtract(shiftStart).TotalHours.ToString().Replace("-", "");
                                TotalShiftHours = Convert.ToDouble(shiftWorkingHrs);

                                break;
                            }
                        }
                        else
                        {
                            if (htAppSetting["AllocationOnWeekend"].ToString() != "1" && shiftWeekOf.IndexOf(dtL.DayOfWeek.ToString()) > -1)
                            {
                                dtL = dtL.AddDays(1);
                                if (Convert.ToString(htAppSetting["AllowAssignmentOnHoliday"]) == "false")
                                    dtL = CheckForHoliday(dtL);
                            }
                            else
                            {
                                if (weeklyShifts.Split('~')[0].Split('-')[0] == "00:00" && weeklyShifts.Split('~')[0].Split('-')[1] == "00:00") //24 hour shift
                                {
                                    shiftStTime = "00:00";
                                    shiftEndTime = "23:59";
                                }
                                else
                                {
                                    // Within the first week, the entry for the day ts.Days after
                                    // fromDate is read.
                                    shiftStTime = weeklyShifts.Split('~')[ts.Days].Split('-')[0];
                                    shiftEndTime = weeklyShifts.Split('~')[ts.Days].Split('-')[1];
                                }

                                // These two lines use the times chosen just above, so a
                                // 00:00-00:00 day is read as a 24-hour shift.
                                shiftStart = Convert.ToDateTime(fromDate.ToShortDateString() + ' ' + shiftStTime);// to store shift start date and time
                                shiftEnd = Convert.ToDateTime(fromDate.ToShortDateString() + ' ' + shiftEndTime);   // to store shift end time

                                string shiftWorkingHrs = string.Empty;     // to store shift's working hour as string   
                                shiftWorkingHrs = shiftEnd.Subtract(shiftStart).TotalHours.ToString().Replace("-", "");
                                TotalShiftHours = Convert.ToDouble(shiftWorkingHrs);

                                break;
                            }
                        }
                }
                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(technician), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + technician
                        + Environment.NewLine + "startAllocDate: " + startAllocDate;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(technician), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
                // Rethrown, so a failure here ends the calling planner, whose catch block logs it.
                throw;
            }
            return dtL;
        }

        /// <summary>
        /// Moves FromDateData past organisation holidays that apply to strServiceCenter and past
        /// the technician's own holiday ranges, repeating until a pass moves nothing. Example: an
        /// organisation holiday on Monday and employee leave from Tuesday to Wednesday turn Monday
        /// into Tuesday and then into Thursday. The next pass finds nothing, and Thursday is
        /// returned.
        /// </summary>
        public DateTime CheckForHoliday(DateTime FromDateData)
        {
            string methodName = className + ".CheckForHoliday";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "FromDateData: " + FromDateData;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }
                // Reset on each call, so it shows whether this call moved the date.
                isEmpOrgHoliday = false;
                while (true)
                {
                    bool workOnWeekend = false;
                    if (dsOrganisationHolidays != null && dsOrganisationHolidays.Tables[0].Rows.Count > 0)
                    {
                        drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + FromDateData.ToString("MM/dd/yyyy") + "'");
                        if (drOrganisationHolidays != null && drOrganisationHolidays.Length != 0)
                        {
                            var serviceCenter = Convert.ToString(drOrganisationHolidays[0][3]);
                            if (serviceCenter != null)
                            {
                                if (serviceCenter != string.Empty)
                                {
                                    var serviceCenters = serviceCenter.Split(',');
                                    for (int k = 0; k < serviceCenters.Count(); k++)
                                        serviceCenters[k] = serviceCenters[k].Trim();
                                    if (serviceCenters.Any(x => strServiceCenter.Contains(x)))
                                    {
                                        drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + FromDateData.ToString("MM/dd/yyyy") + "'");
                                    }
                                    else
                                        drOrganisationHolidays = null;
                                }
                                else
                                    drOrganisationHolidays = null;
                            }
                            else
                                drOrganisationHolidays = null;
                        }
                        // Each organisation row that applies to this service center moves the date
                        // one day forward and marks the pass as having moved it.
                        if (drOrganisationHolidays != null && drOrganisationHolidays.Length != 0)
                        {
                            for (int j = 0; j < drOrganisationHolidays.Length; j++)
                            {
                                DateTime odt = Convert.ToDateTime(drOrganisationHolidays[j]["HolidayDate"]);
                                drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + odt.ToString("MM/dd/yyyy") + "'");
                                if (drOrganisationHolidays != null && drOrganisationHolidays.Length != 0)
                                {
                                    var holServiceCenter = drOrganisationHolidays[0][3].ToString();
                                    if (holServiceCenter != null && holServiceCenter != string.Empty)
                                    {
                                        var serviceCenters = holServiceCenter.Split(',');
                                        for (int k = 0; k < serviceCenters.Count(); k++)
                                            serviceCenters[k] = serviceCenters[k].Trim();
                                        if (serviceCenters.Any(x => strServiceCenter.Contains(x)))
                                        {
                                            drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate ='" + odt.ToString("MM/dd/yyyy") + "'");
                                            FromDateData = FromDateData.AddDays(1);
                                            isEmpOrgHoliday = true;
                                            workOnWeekend = true;
                                        }
                                        else
                                            drOrganisationHolidays = null;
                                    }
                                }
                            }
                        }
                    }

                    //check employee holiday
                    if (dsEmployeeHoliday != null && dsEmployeeHoliday.Tables[0].Rows.Count > 0)
                    {
                        drEmployeeHoliday = dsEmployeeHoliday.Tables[0].Select("#" + FromDateData.ToString("MM/dd/yyyy") + "# >= Holiday_FromDate AND #" + FromDateData.ToString("MM/dd/yyyy") + "# <= Holiday_ToDate AND '" + strResourceID.Trim() + "' = Employee_ID");
                        if (drEmployeeHoliday != null && drEmployeeHoliday.Length != 0)
                        {
                            for (int j = 0; j < drEmployeeHoliday.Length; j++)
                            {
                                // The date jumps to the day after the leave range's
                                // Holiday_ToDate, keeping that value's time of day. The new date
                                // is checked against the ranges again inside the same loop, so
                                // back-to-back leave ranges are skipped together.
                                FromDateData = Convert.ToDateTime(drEmployeeHoliday[j]["Holiday_ToDate"]);
                                FromDateData = FromDateData.AddDays(1);
                                isEmpOrgHoliday = true;
                                workOnWeekend = true;
                                drEmployeeHoliday = dsEmployeeHoliday.Tables[0].Select("#" + FromDateData.ToString("MM/dd/yyyy") + "# >= Holiday_FromDate AND #" + FromDateData.ToString("MM/dd/yyyy") + "# <= Holiday_ToDate AND '" + strResourceID.Trim() + "' = Employee_ID");
                            }
                        }
                    }
                    // A pass that moved nothing ends the search. A pass that moved the date also
                    // sets the shared isHoliday, so the caller starts that day at shiftStart.
                    if (!workOnWeekend)
                        break;
                    else
                        isHoliday = true;
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "FromDateData: " + FromDateData;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
            return FromDateData;
        }

        /// <summary>
        /// Check if there is any organisation holiday
        /// </summary>
        /// <param name="dateFromDate">Selected From date</param>
        ///<returns>return Organisation Holiday
        /// </returns>
        public DataSet CheckOrganisationHoliday(DateTime dateFromDate)
        {
            string methodName = className + ".CheckOrganisationHoliday"; string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "DateFromDate: " + dateFromDate;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }
                // Loads the holidays in the seven days after dateFromDate, with both dates written
                // in en-US short form M/d/yyyy, into the public dsOrganisationHoliday field.
                // InsertAssignments does not use the returned set.
                DateTime toDate = dateFromDate.AddDays(7);
                OrganisationHolidayBO objOrg_Holiday = new OrganisationHolidayBO();
                dsOrganisationHoliday = objOrg_Holiday.GetOrganisationWeekHolidays(strCompanyName, dateFromDate.ToString("d", new CultureInfo("en-US")), toDate.ToString("d", new CultureInfo("en-US")), strResourceID, currentUser);

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "DateFromDate: " + dateFromDate;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }

            return dsOrganisationHoliday;
        }

        /// <summary>
        /// Returns where the first new segment should start on forDate's day: the latest end among
        /// that day's existing jobs, or a rounded time when the day is free. It never returns a
        /// time earlier than forDate. Example: jobs ending at 09:30 and 11:15 give 11:15, but a
        /// forDate of 12:00 gives 12:00.
        /// </summary>
        DateTime GetStartTimeForNewOrderNotByShift(DateTime forDate, bool isHoliday)
        {
            string methodName = className + ".GetStartTimeForNewOrderNotByShift";
            string paramVal = string.Empty;
            DateTime StartTime = DateTime.Now;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "ForDate: " + forDate;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }
                DateTime tempFromDate = new DateTime(forDate.Year, forDate.Month, forDate.Day, 0, 0, 0);
                // A job belongs to the day when its end falls after that day's midnight and before
                // the next midnight.
                string strTmp = "end_datetime > #" + tempFromDate + "# AND end_datetime < #" + tempFromDate.AddDays(1) + "#";
                DataRow[] rowcolor = objDS.Tables[0].Select(strTmp);
                if (rowcolor.Length != 0)
                {
                    // The loop keeps the latest end among the matching rows.
                    StartTime = Convert.ToDateTime(rowcolor[0]["end_datetime"].ToString());
                    for (int j = 1; j < rowcolor.Length; j++)
                    {
                        if (StartTime.CompareTo(Convert.ToDateTime(rowcolor[j]["end_datetime"].ToString())) < 0)
                        {
                            StartTime = Convert.ToDateTime(rowcolor[j]["end_datetime"].ToString());
                        }
                    }
                }
                else
                {
                    DateTime calcined = DateTime.UtcNow;

                    if (!isHoliday)
                    {
                        if (Convert.ToInt32(forDate.Minute) > 45 && Convert.ToInt32(forDate.Minute) <= 59)
                        {
                            forDate.AddHours(1);
                        }
                        // A free working day starts at forDate rounded up to a quarter hour: 10:20
                        // gives 10:30.
                        double min = (Math.Ceiling(Convert.ToDouble(forDate.Minute) / 15) * 15) % 60;
                        calcined = new DateTime(forDate.Year, forDate.Month, forDate.Day, forDate.Hour, Convert.ToInt32(min), 0);
                    }
                    else
                    {
                        // A day reached by skipping a holiday or off day starts at the shift start
                        // time.
                        calcined = new DateTime(forDate.Year, forDate.Month, forDate.Day, shiftStart.Hour, shiftStart.Minute, 0);
                    }
                    StartTime = calcined;
                }
                if (forDate.CompareTo(StartTime) > 0)
                {
                    StartTime = forDate;
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "ForDate: " + forDate;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
            return StartTime;
        }

        // to save the data in db
        private void SaveAssignments(string company,string serviceCentre, string createdBy, string source, string technician)
        {
            string methodName = className + ".SaveAssignments";
            string paramVal = string.Empty;
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, paramVal);
                }

                int TotalEstimatedDuration = 0;
                double EstimatedHours = 0;
                string orders = string.Empty;
                // Only rows with a non-empty status are taken, sorted by "order", so the pieces of
                // one segment are saved together. Existing jobs copied from objDS have no status
                // and are skipped.
                DataRow[] allDtRows = finalAlloctable.Select("status <>''").OrderBy(x => x["order"]).ToArray();
                ResourceAllocSchedularDAL objData = new ResourceAllocSchedularDAL();
                Dictionary<string, string> emails = new Dictionary<string, string>();
                bool firstSave = true;
                DateTime StartDate = DateTime.Now;
                DateTime EndDate = DateTime.Now;
                DateTime firstAssignedStart = DateTime.Now;
                DateTime firstAssignedEnd = DateTime.Now;
                // Read once and passed to every AssignServiceSegment call, in lower case.
                string updateTechnicianInErp = Convert.ToString(htAppSetting["UpdateTechnicianInERP"]).ToLower();

                for (int i = 0; i < allDtRows.Length; i++)
                {

                    // strOrder[0] is the work order and strOrder[1] the segment, split from
                    // "SO-segment".
                    string[] strOrder = allDtRows[i]["order"].ToString().Split('-');
                    ServiceOrderSegmentManager objWorkOrder = new ServiceOrderSegmentManager();

                    strServiceCenter = serviceCentre;
                    StartDate = Convert.ToDateTime(allDtRows[i]["start"].ToString());
                    EndDate = Convert.ToDateTime(allDtRows[i]["end"].ToString());
                    TimeSpan TotalTime = EndDate.Subtract(StartDate);
                    // The hours saved for each row are its own length, so a segment split over
                    // several days is saved as several shorter assignments.
                    EstimatedHours = TotalTime.TotalHours;
                    int maxLineNoInAssigns = 0;
                    maxLineNoInAssigns = objData.GetMaxAssignmentLine(company, strServiceCenter, strOrder[0], currentUser);

                    // Only "today" rows are saved. Each saved row calls AssignServiceSegment once
                    // and adds its own Success entry to the response.
                    if (allDtRows[i]["status"].ToString().Equals("today"))
                    {
                        // Holds the highest assignment line number found before this save. The
                        // push-notice line number below is this value plus 10.
                        TotalEstimatedDuration = maxLineNoInAssigns;
                        tzi = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                        // The offset is taken at the row's start, so a row after a daylight-saving
                        // change gets its own offset.
                        offSet = tzi.GetUtcOffset(Convert.ToDateTime(StartDate.ToString()));

                        ServiceOrderEntity[] assignedLines;
                        objResAllocManager.AssignServiceSegment(strCompanyName, strServiceCenter, strOrder[0], int.Parse(strOrder[1]), strResourceID, StartDate, EndDate, EstimatedHours, createdBy, source, out assignedLines, currentUser, Convert.ToString(offSet.TotalHours), updateTechnicianInErp);

                        // The start and end of the lowest-numbered line from the first save are
                        // put on every Success entry. They stay at the current time when that save
                        // returns no lines.
                        if (firstSave == true)
                        {
                            if (assignedLines != null && assignedLines.Length != 0)
                            {
                                ServiceOrderEntity[] sortedLines = assignedLines.OrderBy(x => x.LineNumber).ToArray();
                                firstAssignedStart = sortedLines.Select(x => x.PlannedStartDateTime).FirstOrDefault();
                                firstAssignedEnd = sortedLines.Select(x => x.PlannedEndDateTime).FirstOrDefault();
                            }
                            firstSave = false;
                        }
                        // The status is emptied to mark the row as saved.
                        allDtRows[i]["status"] = string.Empty;
                        orders = orders + allDtRows[i]["order"].ToString() + ",";

                        // Push details are stored only when both device type and token are given.
                        // Any exception while storing or sending is swallowed, so the save goes
                        // on.
                        if (deviceType != null && deviceType != string.Empty && deviceToken != null
                               && deviceToken != string.Empty)
                        {
                            try
                            {
                                //save push notification details to database
                                objResAllocManager.SavePushNotificationDetails(strResourceID, strCompanyName, strServiceCenter
                                    , strOrder[0].ToString(), strOrder[1].ToString(), Convert.ToString(TotalEstimatedDuration + 10), currentUser);

                                // The notice is sent only when PushNotifications is "true" and the
                                // device type is "ios" or "android". Times are sent as local
                                // "yyyy-MM-dd'T'HH:mm:ss" text together with the offset.
                                if (Convert.ToString(htAppSetting["PushNotifications"]) == "true")
                                {
                                    if (deviceType == "ios")
                                    {
                                        eInfra.PushNotification.PushNotification.pushMessage(deviceToken, strResourceID, strCompanyName, strServiceCenter
                                                        , strOrder[0], strOrder[1], "Alloc", StartDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), EndDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), currentUser, Convert.ToString(offSet.TotalHours));
                                    }
                                    else if (deviceType == "android")
                                    {
                                        eInfra.PushNotification.PushNotification.pushMessageAndroid(deviceToken, strResourceID, strCompanyName, strServiceCenter
                                                        , strOrder[0], strOrder[1], "Alloc", StartDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), EndDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), currentUser, Convert.ToString(offSet.TotalHours));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // The email or SMS is sent through BeginInvoke on a delegate, so the loop
                        // does not wait for it. SendEMailSMS logs its own errors.
                        new SendEmailSMSAsync(SendEMailSMS).BeginInvoke(strOrder[0] + "-" +
                              strOrder[1], technician,
                              Convert.ToString(maxLineNoInAssigns + 10), source, StartDate, EndDate, null, null);

                        // Each saved row waits half a second, so four rows add two seconds.
                        System.Threading.Thread.Sleep(500);

                        // The response carries UTC times, converted with the offset taken above.
                        // They are written as "MM/dd/yyyy HH:mm:ss" and parsed back under the
                        // en-US culture.
                        StartDate = objResAllocManager.ToUniversalTime(StartDate, Convert.ToString(offSet.TotalHours), currentUser);
                        EndDate = objResAllocManager.ToUniversalTime(EndDate, Convert.ToString(offSet.TotalHours), currentUser);
                        response.Add(new AssignmentResponse()
                        {
                            WorkOrder = strOrder[0],
                            Segment = strOrder[1],
                            AssignmentDate = Convert.ToDateTime(StartDate.ToString("MM/dd/yyyy HH:mm:ss")),
                            AssignmentEndDate = Convert.ToDateTime(EndDate.ToString("MM/dd/yyyy HH:mm:ss")),
                            FirstAssignedStartDate = Convert.ToDateTime(firstAssignedStart.ToString("MM/dd/yyyy HH:mm:ss")),
                            FirstAssignedEndDate = Convert.ToDateTime(firstAssignedEnd.ToString("MM/dd/yyyy HH:mm:ss")),
                            AssignmentStatus = "Success",
                            ValidationMessage = string.Empty,
                            ExceptionOcurred = string.Empty
                        });
                    }
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username:" + currentUser
                        + Environment.NewLine;
                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
        }

        /// <summary>
        /// Matches SendEMailSMS so that SaveAssignments can start it with BeginInvoke.
        /// </summary>
        public delegate void SendEmailSMSAsync(string ServiceOrder, string resourceID, string LineNumber, string source, DateTime startTime, DateTime endTime);

        public void SendEMailSMS(string ServiceOrder, string resourceID, string LineNumber, string source, DateTime startTime, DateTime endTime)
        {
            string methodName = className + ".SendEMailSMS";
            string paramVal = string.Empty;
            string moduleName = "service";
            try
            {
                bool enableMethodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
                if (enableMethodLog)
                {
                    paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "ServiceOrder: " + ServiceOrder
                        + Environment.NewLine + "ResourceID: " + resourceID
                        + Environment.NewLine + "LineNumber: " + LineNumber
                        + Environment.NewLine + "Source: " + source
                        + Environment.NewLine + "StartTime: " + startTime
                        + Environment.NewLine + "EndTime: " + endTime;
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, moduleName, paramVal);
                }
                // NotifyBy is compared in lower case. "email", "sms" and "both" send through
                // MailDetails, and any other value sends nothing.
                String sMailType = htAppSetting["NotifyBy"].ToString().ToLower();
                if (sMailType.Equals("email") || sMailType.Equals("both") || sMailType.Equals("sms"))
                {
                    // The request's time zone is handed to the mail code along with the local
                    // start and end of the assignment.
                    tzi = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                    MailDetails mailDetails = new MailDetails(sMailType);
                    mailDetails.SendAssignmentMail(strCompanyName, resourceID, ServiceOrder, LineNumber, tzi, startTime, endTime, currentUser, erpDataLang);
                }

                if (enableMethodLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, moduleName);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (paramVal == string.Empty)
                        paramVal = "Parameters - Username: " + currentUser
                        + Environment.NewLine + "ServiceOrder: " + ServiceOrder
                        + Environment.NewLine + "ResourceID: " + resourceID
                        + Environment.NewLine + "LineNumber: " + LineNumber
                        + Environment.NewLine + "Source: " + source
                        + Environment.NewLine + "StartTime: " + startTime
                        + Environment.NewLine + "EndTime: " + endTime;

                    var serializedParameters = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, moduleName, paramVal, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedParameters);
                }
            }
        }
    }
}
