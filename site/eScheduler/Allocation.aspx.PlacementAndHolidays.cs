using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using System.Web.Configuration;
using MELNELIN.eService.eScheduler;
using System.Collections.Generic;
using System.Diagnostics;
using MELNELIN.eInfra.DiagnosticsSetup;
using System.Globalization;
using System.Runtime.Serialization.Json;

using eInfra.Logging;
using eInfra.MailDetailsAdapter;

public partial class eScheduler_Allocation1 : BasePage
{
    /// <summary>
    /// RecursivAllocateAllOrderbystartendtime
    /// </summary>
    /// <param name="forDate"></param>
    /// <param name="rem_estimated_hours"></param>
    /// <returns></returns>
    /// <exception cref="System.Exception">
    /// Method Failed
    /// </exception>
    private DateTime RecursivAllocateAllOrderbystartendtime(DateTime forDate, double rem_estimated_hours)
    {
        methodName = className + ".RecursivAllocateAllOrderbystartendtime";
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " forDate: " + Convert.ToString(forDate) + " rem_estimated_hours: " + Convert.ToString(rem_estimated_hours) + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
			
            SplitAllocationsDetails objSplitEachAllocation = new SplitAllocationsDetails();
            double firstgap_Hours;
            double firstgap_Mins;
            double lastgap_Hours;
            double lastgap_Mins;
            double alreadyAlloctedTime;

            firstgap_Hours = 0;
            firstgap_Mins = 0;
            lastgap_Hours = 0;
            lastgap_Mins = 0;

            alreadyAlloctedTime = 0;

            DateTime dtAllocationStartDate = DateTime.Now;

            // on startup getting all existing allocations for a technician for the current date - ordered by start_datetime within the edlist
            // and then rearranging this list based on end time
            if (objDS == null)
            {
                // The technician's existing assignments are read from session only once and then
                // reused on later calls, so every day examined is filtered out of the same cached
                // DataSet.
                objDS = (DataSet)Session["AssignmentsforMechanic"];
            }

            // convert the estimated hours to a timespan i.e. 1.5 hours = 1 hour and 30 minutes
            // this will be used to create a alocation for 1.5 hours and 1:30 mins respectively
            TimeSpan span = TimeSpan.FromHours(rem_estimated_hours);

            // while we still have a alloctable timespan left - i.e. either hours >0 or minutes > 0
            while (span.Hours > 0 || span.Minutes > 0)
            {

                string forFilterAlreadyAllocated;

                // Both bounds are strict, so a row ending exactly at midnight of forDate or of the
                // next day is not picked up for this date. The # delimiters mark date literals in
                // the DataTable.Select expression, which reads them in the invariant format.
                forFilterAlreadyAllocated = "end_datetime > #" + forDate.ToString(CultureInfo.InvariantCulture) + "# AND end_datetime < #" + forDate.AddDays(1).ToString(CultureInfo.InvariantCulture) + "#";
                // Rows come back in the order of the underlying table. The gap logic below reads
                // dr[0] as the earliest allocation and dr[dr.Length - 1] as the latest, so the
                // session table has to stay sorted by start time.
                DataRow[] dr = objDS.Tables[0].Select(forFilterAlreadyAllocated); // fetching already allocated orderlines for the technician in the rearranged list

                if (dr.Length != 0) // if there are existing allocations for the technician on the current date 
                {
                    // while there are existing allocations for the technician in the list

                    // the start date of the first allocation after shift_starttime
                    DateTime startdate1 = Convert.ToDateTime(dr[0]["start_datetime"].ToString());

                    // difference in hours between the start time of the first allocation and starttime of the shift for the technician on the current date
                    firstgap_Hours = Convert.ToDouble(startdate1.Hour - shiftStart.Hour);

                    // difference in minutes between the start time of the first allocation and starttime of the shift for the technician on the current date
                    firstgap_Mins = Convert.ToDouble(Convert.ToDateTime(dr[0]["start_datetime"].ToString()).Minute - shiftStart.Minute);

                    // calculation the number of hours existing allocations are allocated to for the technician  
                    for (int a = 0; a < dr.Length; a++)
                    {
                        // Only the hour components are subtracted, so 09:45 to 11:15 counts as 2
                        // hours. The running total is not reset per day and keeps growing across
                        // loop passes.
                        alreadyAlloctedTime = alreadyAlloctedTime + Convert.ToDouble(Convert.ToDateTime(dr[a]["end_datetime"].ToString()).Hour - Convert.ToDateTime(dr[a]["start_datetime"].ToString()).Hour);
                    }
                    // This total is published to session for other parts of the page, which read
                    // it after this method returns.
                    Session["AlreadyAllocated"] = alreadyAlloctedTime;

                    // if difference in hours between the start time of the first allocation and starttime of the shift for the technician on the current date is there is no gap in the schedule at the beginning of the shift
                    if (firstgap_Hours == 0 && firstgap_Mins == 0)
                    {
                        // schedule start dates to end date of curent allocation being evaluated - will be used to allocate hours/minutes for the rem_estimated_time
                        dtAllocationStartDate = Convert.ToDateTime(dr[0]["end_datetime"].ToString()); 

                        // evaluate each allocation row
                        for (int i = 0; i < dr.Length; i++)
                        {
                         
                            // With a single existing allocation there is no pair of rows to find a
                            // gap between, so only the gap after the last row is considered.
                            if (dr.Length > 1)
                            {
                                // evaluate each allocation row until its length is not reached or end time of current row matches the time at which the technician shift ends
                                if (Convert.ToDateTime(dr[i]["end_datetime"].ToString()) != shiftEnd && ((i + 1) <= (dr.Length - 1)))
                                {
                                    // set datetime start for allocation as end time of last allocation
                                    // this will be used to create a alocation for rem_estimated_hours
                                    dtAllocationStartDate = Convert.ToDateTime(dr[i]["end_datetime"].ToString());

                                   

                                    // calculating the difference in hours - i.e. the time difference between the end of the current allocation and start time of next allocation
                                    diffstartend = Convert.ToDouble(Convert.ToDateTime(dr[i + 1]["start_datetime"].ToString()).Hour - dtAllocationStartDate.Hour);
                                    // Start / End Mins Addition

                                    diffstartendmins = Convert.ToDouble(Convert.ToDateTime(dr[i + 1]["start_datetime"].ToString()).Minute - dtAllocationStartDate.Minute);

                                    // difference variable gives us 1 when the time between end time of last allocation and start time of next allocation is 0 i.e. no gap between the allocations
                                    // which means no time is sperate between the two existing allocations
                                    // that we can use to allocate the rem_estimated_hours
                                    if (diffstartend == 0)
                                    {
                                        // diffstartend set to -1, it indicates that there is no hours/time 
                                        // seperating the two allocations and thus hours/time cannot be accomodated in this slot
                                        diffstartend = -1;
                                    }

                                    if (diffstartendmins > 0)
                                    {
                                        diffstartendmins = diffstartendmins / 100;
                                    }
                                    else
                                    {
                                        diffstartendmins = 0;
                                    }

                                    // if atleast there are hours separate the two allocations - then we can try and accomodate the required hours
                                    if (diffstartend > 0 && span > TimeSpan.Zero)
                                    {
                                        // if calculated time between two allocations is greater than the estimated hours pending for allocation
                                        // then we can allocate the rem_estimated_hours without overlapping the existing allocations
                                        // bur if the calcuated time between the 2 allocations is less than the pending estimated_hours for the order
                                        // then we will allocate the remaining hours - roughly the calculated hours or whateever left in the calculated time slot
                                        if (span > Convert.ToDateTime(dr[i + 1]["start_datetime"]) - dtAllocationStartDate) //if the remaining span is greater
                                        {
                                            objSplitEachAllocation.StartTime = dtAllocationStartDate;
                                            // A slot that would start at 23:59:59 is pushed
                                            // forward one second to midnight. This works together
                                            // with the midnight-end rule below, so a day boundary
                                            // is always represented as the end of one day and the
                                            // start of the next.
                                            if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                                            {

                                                objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                                            }
                                            objSplitEachAllocation.EndTime = Convert.ToDateTime(dr[i + 1]["start_datetime"]);
                                            // An end time of exactly midnight is pulled back to
                                            // 23:59:59 of the previous day, so the slot stays
                                            // inside the day it was planned for.
                                            if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                                            {
                                                objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                                            }
                                            objSplitEachAllocation.AllocationDuration = diffstartend;
                                            objSplitEachAllocation.AllocationDurationMins = diffstartendmins;
                                            objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                                            // A fresh object is created after each Add, because
                                            // the list holds references and reusing the instance
                                            // would overwrite the slot that was just stored.
                                            objSplitEachAllocation = new MELNELIN.eService.eScheduler.SplitAllocationsDetails();

                                            span -= objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].EndTime - objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].StartTime;
                                        }
                                        else // hours that need to be allocated are less than the available slot hours 
                                        {
                                            objSplitEachAllocation.StartTime = dtAllocationStartDate;

                                            if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                                            {
                                                objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                                            }

                                            objSplitEachAllocation.EndTime = objSplitEachAllocation.StartTime.Add(span);
                                            if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                                            {
                                                objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                                            }
                                            objSplitEachAllocation.AllocationDuration = span.Hours;
                                            objSplitEachAllocation.AllocationDurationMins = span.Minutes;
                                            objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                                            objSplitEachAllocation = new SplitAllocationsDetails();
                                            span = TimeSpan.Zero;

                                        }
                                    }

                                    // update the end time of the shift based on which of the last slot allocation will be made
                                    endmyshift = Convert.ToDouble(Convert.ToDateTime(dr[i + 1]["end_datetime"].ToString()).Hour + Convert.ToDateTime(dr[i + 1]["end_datetime"].ToString()).Minute);
                                    if (shiftEnd.Hour == endmyshift)
                                    {
                                        endmyshift = 1;
                                    }
                                }
                            }

                        }

                        // This is the hour gap between the last existing allocation and the shift
                        // end. For example, a shift ending at 17:00 with the last allocation
                        // ending at 14:30 gives 3 hours and -30 minutes.
                        lastgap_Hours = (shiftEnd.Hour) - Convert.ToDouble(Convert.ToDateTime(dr[dr.Length - 1]["end_datetime"].ToString()).Hour);
                        lastgap_Mins = shiftEnd.Minute - Convert.ToDouble(Convert.ToDateTime(dr[dr.Length - 1]["end_datetime"].ToString()).Minute);

                        if (lastgap_Mins > 0)
                        {
                            lastgap_Mins = lastgap_Mins / 100;
                        }
                        else
                        {
                            lastgap_Mins = 0;
                        }


                        // if there are atleast some hours between the end time of the last allocation and shift end time
                        // but  if there are no hours between the end time of the last allocation and shift end time
                        if (lastgap_Hours != 0 && span > TimeSpan.Zero)
                        {

                            // allocstion start time - end time of last allocation
                            DateTime getDate = Convert.ToDateTime(dr[dr.Length - 1]["end_datetime"].ToString());
                            // The start is rebuilt from forDate plus the time of day of the last
                            // allocation's end, so the slot lands on forDate even when the stored
                            // end_datetime carries another date.
                            DateTime getForDate = forDate.AddHours(Convert.ToDouble(getDate.Hour));
                            dtAllocationStartDate = getForDate.AddMinutes(Convert.ToDouble(Convert.ToDateTime(dr[dr.Length - 1]["end_datetime"].ToString()).Minute));

                            // check if calcuated hours don't exceed the gap between last allocation end time and shift end time when reflecting the estimated time left in allocation
                            if (span > forDate.AddHours(shiftEnd.Hour).AddMinutes(shiftEnd.Minute) - dtAllocationStartDate)
                            {
                                objSplitEachAllocation.StartTime = dtAllocationStartDate;
                                if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                                {

                                    objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                                }
                                objSplitEachAllocation.EndTime = forDate.AddHours(shiftEnd.Hour).AddMinutes(shiftEnd.Minute);
                                if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                                {
                                    objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                                }
                                objSplitEachAllocation.AllocationDuration = lastgap_Hours;
                                objSplitEachAllocation.AllocationDurationMins = lastgap_Mins;
                                objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                                objSplitEachAllocation = new SplitAllocationsDetails();

                                span -= objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].EndTime - objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].StartTime;
                            }
                            else
                            {
                                objSplitEachAllocation.StartTime = dtAllocationStartDate;

                                if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                                {
                                    objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);
                                }

                                objSplitEachAllocation.EndTime = objSplitEachAllocation.StartTime.Add(span);
                                if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                                {
                                    objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                                }
                                objSplitEachAllocation.AllocationDuration = span.Hours;
                                objSplitEachAllocation.AllocationDurationMins = span.Minutes;
                                objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                                objSplitEachAllocation = new SplitAllocationsDetails();
                                span = TimeSpan.Zero;
                            }
                        }
                    }
                    else
                    {
                        if (firstgap_Mins > 0)
                        {
                            firstgap_Mins = firstgap_Mins / 100;
                        }
                        else
                        {
                            firstgap_Mins = 0;
                        }
                        if (span > Convert.ToDateTime(dr[0]["start_datetime"]) - forDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute))
                        {
                            // start time for allocation is now the shift starttime as there is a gap to fill between shift start and 1st allocatiom start
                            dtAllocationStartDate = forDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute);

                            objSplitEachAllocation.StartTime = dtAllocationStartDate;
                            if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                            {

                                objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                            }
                            objSplitEachAllocation.EndTime = Convert.ToDateTime(dr[0]["start_datetime"]);
                            if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                            {
                                objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                            }
                            objSplitEachAllocation.AllocationDuration = firstgap_Hours;
                            objSplitEachAllocation.AllocationDurationMins = firstgap_Mins;
                            objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                            objSplitEachAllocation = new SplitAllocationsDetails();
                            span -= objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].EndTime - objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].StartTime;
                        }
                        else
                        {
                            objSplitEachAllocation.StartTime = forDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute);
                            if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                            {

                                objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                            }
                            objSplitEachAllocation.EndTime = objSplitEachAllocation.StartTime.Add(span);
                            if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                            {
                                objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                            }
                            objSplitEachAllocation.AllocationDuration = span.Hours;
                            objSplitEachAllocation.AllocationDurationMins = span.Minutes;
                            objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                            objSplitEachAllocation = new SplitAllocationsDetails();
                            span = TimeSpan.Zero;
                        }
                    }
                }
                else // if the technician is not allocated to any order within the shift
                {
                    // This branch handles a day with no existing allocations, so the whole shift
                    // is available. If the remaining time is larger than the shift, the full shift
                    // becomes one slot. Otherwise a single slot of the remaining time is placed
                    // from the shift start.
                    if (span > shiftEnd.TimeOfDay - shiftStart.TimeOfDay)
                    {
                        objSplitEachAllocation.StartTime = forDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute);
                        if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                        {


                            objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                        }
                        objSplitEachAllocation.EndTime = forDate.AddHours(shiftEnd.Hour).AddMinutes(shiftEnd.Minute);
                        if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                        {
                            objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                        }
                        objSplitEachAllocation.AllocationDuration = (shiftEnd.Hour - shiftStart.Hour);
                        objSplitEachAllocation.AllocationDurationMins = (shiftEnd.Minute - shiftStart.Minute);
                        objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                        objSplitEachAllocation = new SplitAllocationsDetails();

                        span -= objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].EndTime - objlistSplitAllocationsDetails[objlistSplitAllocationsDetails.Count - 1].StartTime;

                    }
                    else  // allocation durartion is more than what is needed within the shift duration for the technician.
                    {

                        dtAllocationStartDate = forDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute);

                        objSplitEachAllocation.StartTime = forDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute);

                        if (objSplitEachAllocation.StartTime.ToString("HH:mm:ss") == "23:59:59")
                        {

                            objSplitEachAllocation.StartTime = objSplitEachAllocation.StartTime.AddSeconds(1);

                        }
                        objSplitEachAllocation.EndTime = dtAllocationStartDate.AddHours(span.Hours).AddMinutes(span.Minutes);
                        if (objSplitEachAllocation.EndTime.TimeOfDay.ToString() == "00:00:00")
                        {
                            objSplitEachAllocation.EndTime = objSplitEachAllocation.EndTime.AddSeconds(-1);
                        }
                        objSplitEachAllocation.AllocationDuration = span.Hours;
                        objSplitEachAllocation.AllocationDurationMins = span.Minutes;
                        objlistSplitAllocationsDetails.Add(objSplitEachAllocation);
                        // Subtracting the span from itself leaves zero, which ends the while loop
                        // after the last piece has been placed.
                        span = TimeSpan.FromHours(span.Hours - span.Hours);
                        span += TimeSpan.FromMinutes(span.Minutes - span.Minutes);
                        objSplitEachAllocation = new SplitAllocationsDetails();
                    }
                }

                // The next day: the loop places the remaining time there, and the holidays are looked up for it.
                forDate = forDate.AddDays(1);

                if (dsOrganisationHolidays != null && dsOrganisationHolidays.Tables[0].Rows.Count > 0)
                {
                    //Get the Organisation Holiday for the current HowMany range..
                    drOrganisationHolidays = dsOrganisationHolidays.Tables[0].Select("HolidayDate = #" + forDate.ToString(CultureInfo.InvariantCulture) + "# AND '" + strServiceCenter.Trim().Replace("'", "''") + "' = ServiceCenter");
                }

                //Employee Holidays
                if (dsEmployeeHoliday != null && dsEmployeeHoliday.Tables[0].Rows.Count > 0)
                {
                    //Get the Employee Holiday for the current HowMany range..
                    drEmployeeHoliday = dsEmployeeHoliday.Tables[0].Select("#" + forDate.ToString(CultureInfo.InvariantCulture) + "# >= Holiday_FromDate AND #" + forDate.ToString(CultureInfo.InvariantCulture) + "# <= Holiday_ToDate AND '" + strResourceID.Trim().Replace("'", "''") + "' = Employee_ID");
                }

                // drHolidayByServiceCenter is not set in this method, so it keeps whatever an
                // earlier step on the page left in it.
                if (((drHolidayByServiceCenter != null) && (drHolidayByServiceCenter.Length > 0)) ||
                    (((drOrganisationHolidays != null) && (drOrganisationHolidays.Length > 0))) ||
                    ((drEmployeeHoliday != null) && (drEmployeeHoliday.Length > 0)))
                {
                    // When checkholidays is "NA", the client-side Confirm() script is registered
                    // and the method returns at once, leaving the rest of the time unallocated
                    // until the user answers.
                    if (checkholidays == "NA")
                    {
                        ClientScript.RegisterStartupScript(GetType(), "hwa", "Confirm();", true);
                        return dtAllocationStartDate;
                    }
                    else
                    {
                        if (isAllocationAllowedonHolidays == "No")
                        {
                            // When allocation on holidays is not allowed, the next date is taken
                            // from CheckForHoliday and the start moves to the shift start on that
                            // date. The loop then continues with the remaining span.
                            forDate = CheckForHoliday(forDate);
                            dtAllocationStartDate = forDate;
                            dtAllocationStartDate = dtAllocationStartDate.AddHours(shiftStart.Hour);
                            dtAllocationStartDate = dtAllocationStartDate.AddMinutes(shiftStart.Minute);
                        }
                        else
                        {
                            // Only the whole hours of the remaining span are passed on, so any
                            // leftover minutes are not carried into the recursive call. The call
                            // adds its slots to the list and places those hours, so none are left.
                            dtAllocationStartDate = RecursivAllocateAllOrderbystartendtime(forDate, span.Hours);
                            span = TimeSpan.Zero;
                        }
                        
                    }
                    

                }

                    
            }

            if (blnCallFromTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            return forDate;
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // methodInput is a page field and may hold the text from another method, so it is
                // rebuilt only when it is empty.
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + " forDate: " + Convert.ToString(forDate) + " rem_estimated_hours: " + Convert.ToString(rem_estimated_hours) + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            // A bare throw rethrows after logging and keeps the original stack trace.
            throw;
        }
    }

    // creating the deallocation table which will contain allocations that are moved out of the schedule
    private DataTable SetDataTable()
    {
        methodName = className + ".SetDataTable";
        DataTable dtTbl;
        dtTbl = new DataTable();

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
           
            // These are the columns of the deallocation table. AddToDeallocateTable fills all of
            // them except Total_Parts_Short, which stays DBNull.
            dtTbl.Columns.Add("id", typeof(Guid));
            dtTbl.Columns.Add("order", typeof(String));
            dtTbl.Columns.Add("lineNo", typeof(int));
            dtTbl.Columns.Add("status", typeof(String));
            dtTbl.Columns.Add("resource", typeof(String));
            dtTbl.Columns.Add("start", typeof(String));
            dtTbl.Columns.Add("end", typeof(String));
            dtTbl.Columns.Add("Total_Parts_Short", typeof(double));
            // With id as the primary key, adding a second row with the same Guid throws
            // ConstraintException, so each allocation can be recorded as removed only once.
            dtTbl.PrimaryKey = new DataColumn[] { dtTbl.Columns["id"] };

            if (blnCallFromTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            throw;

        }

        return dtTbl;

    }

    
    // add to the deallocation table - the already allocated order lines moved on to the deallocation/removal table while modifying order allocations
    private void AddToDeallocateTable(DataRow dataRow)
    {
        methodName = className + ".AddToDeallocateTable";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            
            // Session["Deallocated"] has to hold the table built by SetDataTable. If it is
            // missing, NewRow throws a NullReferenceException, which is logged and rethrown.
            DataTable dtbl = (DataTable)Session["Deallocated"];
            DataRow drow = dtbl.NewRow();
            drow["id"] = dataRow["id"];
            drow["order"] = dataRow["order"];
            drow["lineNo"] = dataRow["lineNo"];
            drow["status"] = "Deleted";
            drow["resource"] = dataRow["resource"];
            // The recorded start and end come from oldStart and oldEnd, so the entry keeps the
            // slot's position from before it was moved.
            drow["start"] = dataRow["oldStart"];
            drow["end"] = dataRow["oldEnd"];
            dtbl.Rows.Add(drow);
            // AcceptChanges marks the added row as Unchanged, so a later GetChanges on this table
            // will not return it as Added.
            dtbl.AcceptChanges();

            if (blnCallFromTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }  
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            throw;

        }
    }
 


    /// <summary>
    /// This function will update RecentOrders and add current Ordernumber and current status.
    /// </summary>
    /// <param name="strSOSnumber"></param>
    /// <param name="strAction"></param>
    public void AddRecentSOS(string strSOSnumber, string strAction, double activityHours, string Resource)
    {
        methodName = className + ".AddRecentSOS";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " strSOSnumber: " + strSOSnumber + " strAction: " + strAction + " activityHours: " + Convert.ToString(activityHours) + " Resource: " + Resource + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            DataTable objDt;
            // On the first call there is no table in session, so an empty one with this schema is
            // created here.
            if (Session["RecentSOS"] != null)
                objDt = Session["RecentSOS"] as DataTable;
            else
            {
                objDt = new DataTable();
                objDt.Columns.Add(new DataColumn("sosno", typeof(string)));
                objDt.Columns.Add(new DataColumn("status", typeof(string)));
                objDt.Columns.Add(new DataColumn("dt", typeof(DateTime)));
                objDt.Columns.Add(new DataColumn("hours", typeof(double)));
                objDt.Columns.Add(new DataColumn("dBStatus", typeof(bool)));
                objDt.Columns.Add(new DataColumn("Resource", typeof(string)));
            }

            // The order number is compared case-insensitively, but a matching row only causes the
            // table to be stored again. A new row is still appended, so one order can appear
            // several times.
            foreach (DataRow rw in objDt.Rows)
            {
                if (rw["sosno"].ToString().ToUpper() == strSOSnumber.ToUpper())
                {

                    Session["RecentSOS"] = objDt;
                }
            }
            DataRow dr = objDt.NewRow();
            dr["sosno"] = strSOSnumber;
            dr["status"] = strAction;
            dr["dt"] = DateTime.Now;
            dr["hours"] = activityHours;
            // dBStatus starts as false on every new entry.
            dr["dBStatus"] = false;
            dr["Resource"] = Resource;
            objDt.Rows.Add(dr);
            Session["RecentSOS"] = objDt;

            if (blnCallFromTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }  
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + " strSOSnumber: " + strSOSnumber + " strAction: " + strAction + " activityHours: " + Convert.ToString(activityHours) + " Resource: " + Resource + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            throw;

        }
    }



    /// <summary>
    /// This method checks the Resource holiday present menas returns dataset holding important information
    /// </summary>
    /// <param name="dateFromDate"></param>
    /// <param name="EmployeeID"></param>
    /// <returns></returns>
    public DataSet CheckResourceHoliday(DateTime dateFromDate, String EmployeeID)
    {
        methodName = className + ".CheckResourceHoliday";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " dateFromDate: " + Convert.ToString(dateFromDate) + " EmployeeID: " + EmployeeID + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
           
            // Holidays are fetched for a window of seven days after dateFromDate.
            DateTime dateToDate = dateFromDate.AddDays(7);
            EmployeeHolidayBO objBL = new EmployeeHolidayBO();
            // The result is also kept in the dsHolidayView field, so callers that read the field
            // see the latest lookup.
            dsHolidayView = objBL.GetEmployeeWeekHoliday(strCompanyName, dateFromDate, dateToDate, EmployeeID);

            if (blnCallFromTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + " dateFromDate: " + Convert.ToString(dateFromDate) + " EmployeeID: " + EmployeeID + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            throw;
        }

        TraceUtils.TraceMethodExit("CheckResourceHoliday");
        return dsHolidayView;
    }



    /// <summary>
    /// This method send infomration to get the holiday for the mentioned date range, service center and Organisation
    /// </summary>
    /// <param name="dateFromDate"></param>
    /// <returns></returns>
    public DataSet CheckOrganisationHoliday(DateTime dateFromDate)
    {
        methodName = className + ".CheckOrganisationHoliday";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " dateFromDate: " + Convert.ToString(dateFromDate) + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            
            DateTime dateToDate = dateFromDate.AddDays(7);
            OrganisationHolidayBO objBL = new OrganisationHolidayBO();
            // Dates are sent as en-US short dates whatever the server culture is. Single quotes
            // are stripped from the session's service center list before it is passed on.
            dsOrganisationHoliday = objBL.GetOrganisationWeekHolidays(strCompanyName, dateFromDate.ToString("d", new CultureInfo("en-US")), dateToDate.ToString("d", new CultureInfo("en-US")), Convert.ToString(Session["techServiceCenters"]).Replace("'", ""), "");

            if (blnCallFromTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + " dateFromDate: " + Convert.ToString(dateFromDate) + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            throw;
        }

        TraceUtils.TraceMethodExit("CheckOrganisationHoliday");
        return dsOrganisationHoliday;
    }


    /// <summary>
    /// Check if the date is a part of the Holiday for Resource, Service center and organisation
    /// </summary>
    /// <param name="WeekDay"></param>
    /// <param name="drLeaveList"></param>
    /// <returns></returns>
    public bool CheckIfHoliday(DateTime WeekDay, DataRow[] drLeaveList)
    {
        TraceUtils.TraceMethodEntry("CheckIfHoliday");

        // An empty leave list leaves this as false, so the date counts as a working day.
        bool bHoliday = false;

        methodName = className + ".CheckIfHoliday";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            bool blnCallFromTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (blnCallFromTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " WeekDay: " + Convert.ToString(WeekDay) + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            

            // The loop does not stop at the first match, so every row is read, and the result is
            // true if any row covers the date.
            foreach (DataRow drleave in drLeaveList)
            {
                DateTime fromDate = Convert.ToDateTime(drleave["Holiday_FromDate"]);
                DateTime toDate = Convert.ToDateTime(drleave["Holiday_ToDate"]);

                // Both bounds are inclusive and the time of day is compared too. A WeekDay with a
                // time after midnight is outside a range whose Holiday_ToDate is stored as
                // midnight of the same day.
                if ((WeekDay >= fromDate) && (WeekDay <= toDate))
                {
                    bHoliday = true;
                }
            }            
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + " WeekDay: " + Convert.ToString(WeekDay) + Environment.NewLine;
                }

                string ex2;
                ex2 = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), ex2);
            }

            throw;
        }

        return bHoliday;
    }
}
