/*
 * Builds the data for a seven-day resource allocation view on a web page and keeps related state
 * in session. CheckOrganisationHoliday and CheckResourceHoliday each load one week of holidays
 * into a page field. FillWeeklyAllocationTable reads the dsOrganisationHoliday field and turns one
 * resource's allocation rows into a single table row that holds hours per day, holiday flags and
 * pipe-separated order lists. It calls CheckIfHoliday to test each day against employee,
 * organisation and passed-in leave rows. DisplayWeekData finds the week's first date through
 * GetStartDateOfWeek, lets a date saved in session override it, then draws the matrix and saves
 * the date and week number back to session. Each method logs exceptions through LogUtility before
 * rethrowing them, and all but CheckIfHoliday also log start and end when tracing is on.
 */
#region NameSpace

using System;




using System.Data;


using System.Globalization;

using System.Linq;

using System.Threading;

using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.HtmlControls;

using System.Web.UI.WebControls;


#region User-Defined NameSpace

using MELNELIN.eInfra.DiagnosticsSetup;

using MELNELIN.eService.eScheduler;

using eInfra.Logging;

using System.Diagnostics;


#endregion

#endregion

public partial class _Default : BasePage
{

    #region User-Defined Methods

    /// <summary>
    /// This method is used to consturct the weekly allocation data table
    /// </summary>
    /// <param name="drAllocations">array of rows containing all allocation details for the selected resource and week</param>
    /// <param name="dtWeeklyAllocations">DataTable which would have the weekly  allocation details</param>
    /// <param name="dateFromDate">week start date</param>
    /// <returns>datatable with weekly allocation details</returns>
    public DataTable FillWeeklyAllocationTable(DataRow[] drAllocations, DataTable dtWeeklyAllocations, DateTime dateFromDate, DataSet dsLeaves)
    {
        #region Variable Declaration
        // Builds one row for dtWeeklyAllocations from all the allocation rows of a single
        // resource, adds it to that table and returns the same table. drAllocations must hold at
        // least one row, because the resource id, name and service centre are read from row 0. An
        // empty array throws, and that exception is logged and rethrown like any other. For each
        // day on which an activity starts, the table must already have the day column named by
        // ChangeDateFormat, because the hours step reads it without checking.
        string MethodName = className + "." + "FillWeeklyAllocationTable";
        string Parameters = string.Empty;
        string UserName = string.Empty;

        #endregion

        try
        {
            UserName = Convert.ToString(Session["CURRENT_USER"]);
            // Tracing needs logging switched on globally and the current user chosen for trace
            // logs. Parameters is built only in that case, and the catch block builds it again if
            // it is still empty so that exception logs always carry it.
            bool blnTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);
            if (blnTrace)
            {
                Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "From Date: " + dateFromDate;
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_START, source, Parameters);
            }
            TraceUtils.TraceMethodEntry("FillWeeklyAllocationTable");
            // This flag is never reset within a call, so once an in-range day sets it, it stays
            // true for every later day and allocation.
            bool bActivityStartFound = false;

            #region Add active date columns


            // NewRow only creates a row with the table's schema. The row joins the table only
            // after every allocation and day has been processed, so an exception midway leaves
            // dtWeeklyAllocations unchanged.
            DataRow drWeeklyAllocation = dtWeeklyAllocations.NewRow();

            drWeeklyAllocation["ResourceId"] = drAllocations[0]["Resource_ID"].ToString();

            // These carry over from one day and allocation to the next. On any day inside an
            // activity's date range, one of the branches below overwrites both before they are
            // used.
            DateTime endTime = DateTime.Now;
            DateTime startTime = DateTime.Now;
            // When the Service_Center_Code column exists, the display name joins the trimmed name
            // and code with a dash, e.g. "Tech" and "SC1" give "Tech-SC1".
            if (drAllocations[0].Table.Columns.Contains("Service_Center_Code"))
            {
                drWeeklyAllocation["Resource"] = drAllocations[0]["Resource_Name"].ToString().Trim() + "-" + drAllocations[0]["Service_Center_Code"].ToString().Trim();
            }
            else
            {
                drWeeklyAllocation["Resource"] = drAllocations[0]["Resource_Name"].ToString();
            }
            drWeeklyAllocation["FromDate"] = dateFromDate;

            #region		Fill Weekly Allocations Hours Activities and Start End Date time

            // The outer loop runs over the allocations and the inner loop over the seven days from
            // dateFromDate. Every allocation writes into the same row, so hours add up per day and
            // each day's order list grows by one record for each allocation whose date range
            // covers that day.
            for (int intCounter = 0; intCounter < drAllocations.GetLength(0); intCounter++)
            {
                // These columns must exist in every allocation row. They are read once per
                // allocation and go only into the order record built further down.
                string strSO = drAllocations[intCounter]["SO_Number"].ToString();
                string strSOSegment = drAllocations[intCounter]["SO_Segment_Number"].ToString();
                string strLine = drAllocations[intCounter]["Line_Number"].ToString();
                string strSOSStatus = drAllocations[intCounter]["SOSStatus"].ToString();
                string strAcceptRejectStatus = drAllocations[intCounter]["AcceptRejectStatus"].ToString();
                string strPartsShort = drAllocations[intCounter]["Total_Parts_Short"].ToString();
                string strUnitNumber = drAllocations[intCounter]["UnitNumber"].ToString();
                string strModelNumber = drAllocations[intCounter]["ModelNumber"].ToString();
                string strFirstName = drAllocations[intCounter]["FirstName"].ToString();
                string strLastName = drAllocations[intCounter]["LastName"].ToString();
                string strTelephone = drAllocations[intCounter]["Telephone"].ToString();
                string JobCode = Convert.ToString(drAllocations[intCounter]["JobCode"]);
                string JobCodeDescription = Convert.ToString(drAllocations[intCounter]["JobCodeDescription"]);
                string CustMach = Convert.ToString(drAllocations[intCounter]["CustMach"]);
                string SerialNo = Convert.ToString(drAllocations[intCounter]["SerialNo"]);
                string ModelNoDesc = Convert.ToString(drAllocations[intCounter]["ModelNoDesc"]);
                for (int intDay = 0; intDay < 7; intDay++)
                {

                    string strOrder = string.Empty;
                    // Day index 0 to 6 gives dateFromDate plus 0 to 6 days. Any time part of
                    // dateFromDate is kept, and the holiday checks compare that full value against
                    // leave ranges that start and end at midnight.
                    DateTime dtOrderDate = dateFromDate.AddDays(intDay);
                    bool bIsHoliday = false;

                    // The flag is reset for each allocation and day, and the holiday sources below
                    // can only set it to true. None of these checks depends on the allocation, so
                    // every pass over a day gives the same final flag.
                    if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "IsHoliday"))
                        drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "IsHoliday"] = false;

                    #region Check Resource Holiday

                    // Employee leaves come from the dsEmpLeaves field, not from the dsLeaves
                    // parameter.
                    if (dsEmpLeaves != null && dsEmpLeaves.Tables.Count >= 1)
                    {
                        // The selected rows are cached in drEmpLeave and strLastSearchedResource
                        // across rows and calls. The Select runs again only when the resource id
                        // differs, ignoring case and surrounding spaces. strLastSearchedResource
                        // must not be null here, or ToLower throws.
                        if (strLastSearchedResource.ToLower().Trim() != drWeeklyAllocation["ResourceId"].ToString().ToLower().Trim())
                        {
                            drEmpLeave = dsEmpLeaves.Tables[0].Select("Employee_ID = '" + drWeeklyAllocation["ResourceId"].ToString().Trim() + "'");
                            strLastSearchedResource = drWeeklyAllocation["ResourceId"].ToString().Trim();
                        }
                        // CheckIfHoliday returns true if any selected leave range covers the day,
                        // and returns false for an empty selection.
                        bIsHoliday = CheckIfHoliday(dtOrderDate, drEmpLeave);
                        if (bIsHoliday)
                            if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "IsHoliday"))

                                drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "IsHoliday"] = true;
                    }
                    #endregion

                    #region Check Organisation Holiday
                    // dsOrganisationHoliday is the field that CheckOrganisationHoliday fills for
                    // the week.
                    if (dsOrganisationLeave != null && dsOrganisationLeave.Tables.Count >= 1 && dsOrganisationHoliday.Tables[0].Rows.Count > 0)
                    {


                        // The ServiceCenter value of a holiday row may list several codes
                        // separated by commas. Each code is split out and tested on its own; the
                        // parts are not trimmed.
                        for (int count = 0; count < dsOrganisationHoliday.Tables[0].Rows.Count; count++)
                        {
                            string serviceCenter = dsOrganisationHoliday.Tables[0].Rows[count]["ServiceCenter"].ToString();
                            string[] serviceCenterArray = serviceCenter.Split(',');

                            for (int serviceCenterCount = 0; serviceCenterCount < serviceCenterArray.Length; serviceCenterCount++)
                            {
                                // A fresh one-row table per code lets DataTable.Select match that
                                // single code against the resource's centre. For example, a row
                                // with "SC1,SC2" and a resource in "SC2" selects nothing on the
                                // first pass and selects the row on the second pass, which is then
                                // tested by its dates.
                                DataTable dtTemp = new DataTable();
                                dtTemp.Columns.Add("Holiday_ID", typeof(string));
                                dtTemp.Columns.Add("Holiday_FromDate", typeof(string));
                                dtTemp.Columns.Add("Holiday_ToDate", typeof(string));
                                dtTemp.Columns.Add("ServiceCenter", typeof(string));
                                DataRow drTemp = dtTemp.NewRow();
                                drTemp["Holiday_ID"] = Convert.ToString(dsOrganisationHoliday.Tables[0].Rows[count]["Holiday_ID"]);
                                drTemp["Holiday_FromDate"] = Convert.ToString(dsOrganisationHoliday.Tables[0].Rows[count]["Holiday_FromDate"]);
                                drTemp["Holiday_ToDate"] = Convert.ToString(dsOrganisationHoliday.Tables[0].Rows[count]["Holiday_ToDate"]);
                                drTemp["ServiceCenter"] = Convert.ToString(serviceCenterArray[serviceCenterCount]);
                                dtTemp.Rows.Add(drTemp);
                                // This reads Service_Center_Code from allocation row 0 with the
                                // column check used at the top of the method. If that column is
                                // absent, an empty code is matched instead.
                                DataRow[] rowHoliday = dtTemp.Select("ServiceCenter ='" + (drAllocations[0].Table.Columns.Contains("Service_Center_Code") ? drAllocations[0]["Service_Center_Code"].ToString().Trim() : string.Empty) + "'");
                                bIsHoliday = CheckIfHoliday(dtOrderDate, rowHoliday);
                                if (bIsHoliday)
                                {
                                    if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "IsHoliday"))
                                        drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "IsHoliday"] = true;
                                }
                            }
                        }
                    }
                    #endregion
                    #region Holiday Insert
                    // Table 0 rows go to CheckIfHoliday unfiltered, so they count for every
                    // resource. Both tables need the Holiday_FromDate and Holiday_ToDate columns
                    // that CheckIfHoliday parses.
                    if (dsLeaves != null && dsLeaves.Tables.Count >= 1 && dsLeaves.Tables[0].Rows.Count > 0)
                    {

                        // The leaves of table 0 are checked first, then those of the
                        // resource in table 1.
                        bIsHoliday = CheckIfHoliday(dtOrderDate, dsLeaves.Tables[0].Select());

                        if (bIsHoliday)
                        {
                            if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "IsHoliday"))
                                drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "IsHoliday"] = true;
                        }
                        else if (dsLeaves.Tables.Count >= 2 && dsLeaves.Tables[1].Rows.Count > 0)
                        {
                            // The filter compares Resource_Id with the untrimmed Resource_ID of
                            // allocation row 0.
                            bIsHoliday = CheckIfHoliday(dtOrderDate, dsLeaves.Tables[1].Select("Resource_Id= '" + drAllocations[0]["Resource_ID"].ToString() + "'"));

                            if (bIsHoliday)
                            {
                                if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "IsHoliday"))
                                    drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "IsHoliday"] = true;

                            }

                        }
                    }
                    #endregion
                    #region		Hours

                    // An allocation with no start time adds no hours and no order record on any
                    // day.
                    if (drAllocations[intCounter]["Start_DateTime"] != DBNull.Value)
                    {
                        DateTime dtActivityDate = Convert.ToDateTime(drAllocations[intCounter]["Start_DateTime"]);

                        // Both sides are formatted as en-US short dates (M/d/yyyy), so only the
                        // calendar date counts. An activity's hours all go to its start day, even
                        // when it runs into later days.
                        if (dtActivityDate.ToString("d", new CultureInfo("en-US")).Equals(dtOrderDate.ToString("d", new CultureInfo("en-US"))))
                        {
                            double dAlreadyAllocatedHours = 0;
                            // A day cell starts as DBNull. The first allocation on a day stores
                            // its hours and later ones add to that total, e.g. 2.5 and then 3
                            // gives 5.5.
                            if (drWeeklyAllocation[ChangeDateFormat(dtOrderDate)] != DBNull.Value)
                            {
                                dAlreadyAllocatedHours = Convert.ToDouble(drWeeklyAllocation[ChangeDateFormat(dtOrderDate)]);
                            }
                            drWeeklyAllocation[ChangeDateFormat(dtOrderDate)] = dAlreadyAllocatedHours + Convert.ToDouble(drAllocations[intCounter]["Activity_Hours"]);
                        }
                    }

                    #endregion

                    #region		Start and End Date & Time
                    if (drAllocations[intCounter]["Start_DateTime"] != DBNull.Value)
                    {
                        DateTime sTime = Convert.ToDateTime(drAllocations[intCounter]["Start_DateTime"]);
                        DateTime eTime = Convert.ToDateTime(drAllocations[intCounter]["End_DateTime"]);
                        int TotalDays = eTime.Day - sTime.Day;
                        // This is true when the day lies between the start date and the end date,
                        // both inclusive. The round-trip through a short-date string in the
                        // current culture drops the time of day.
                        bool ceckStartTime = dtOrderDate >= Convert.ToDateTime(sTime.ToShortDateString()) && dtOrderDate <= Convert.ToDateTime(eTime.ToShortDateString());
                        bool checkdate1 = dtOrderDate == Convert.ToDateTime(sTime.ToShortDateString());
                        bool check2 = ceckStartTime;
                        // This compares only the day-of-month numbers of the start and end, not
                        // the full dates.
                        bool checkdate = sTime.Day == eTime.Day;
                        bool checkdate2 = dtOrderDate == Convert.ToDateTime(eTime.ToShortDateString());
                        if (ceckStartTime)
                        {

                            // Before a record is added, a non-empty list gets a trailing "|" and
                            // the cell is rewritten with that value, while a DBNull cell becomes
                            // an empty string. Trace: for the first order the cell becomes "" and
                            // then the record "A" is stored; for the second, "A" becomes "A|" and
                            // "B" is appended, giving "A|B".
                            if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "_OrderList"))
                            {
                                if (drWeeklyAllocation.Table.Columns.Contains(ChangeDateFormat(dtOrderDate) + "_OrderList"))
                                {
                                    if (drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"] != DBNull.Value)
                                    {
                                        strOrder = drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"].ToString() + "|";
                                    }
                                    drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"] = strOrder;

                                }
                            }
                            // When the start and end share a day-of-month, the segment shown on
                            // each in-range day is the activity's own start and end.
                            if (checkdate)
                            {
                                startTime = Convert.ToDateTime(drAllocations[intCounter]["Start_DateTime"].ToString());
                                endTime = Convert.ToDateTime(drAllocations[intCounter]["End_DateTime"].ToString());
                                bActivityStartFound = true;
                            }
                            else
                            {
                                // On the start day of a multi-day activity, the segment runs from
                                // the real start to the end of that day.
                                if (checkdate1)
                                {
                                    startTime = Convert.ToDateTime(drAllocations[intCounter]["Start_DateTime"].ToString());
                                    // This is midnight of the start date plus one day minus one
                                    // second, so a 22:00 start gets an end of 23:59:59 the same
                                    // day.
                                    endTime = Convert.ToDateTime(Convert.ToDateTime(drAllocations[intCounter]["Start_DateTime"]).ToShortDateString()).AddDays(1).AddSeconds(-1);
                                    bActivityStartFound = true;
                                }
                                else if (checkdate2)
                                {
                                    // On the end day, the segment runs from midnight of that date
                                    // to the real end time.
                                    startTime = Convert.ToDateTime(Convert.ToDateTime(drAllocations[intCounter]["End_DateTime"]).ToShortDateString());
                                    endTime = Convert.ToDateTime(drAllocations[intCounter]["End_DateTime"].ToString());
                                    bActivityStartFound = true;
                                }
                                else if (check2)
                                {
                                    // check2 equals ceckStartTime, which is true inside this
                                    // block, so every in-range middle day reaches this branch.
                                    // checkdate is false on this path, so the assignments just
                                    // below always replace these two with the full day, 00:00:00
                                    // to 23:59:59.
                                    startTime = Convert.ToDateTime(drAllocations[intCounter]["Start_DateTime"].ToString());
                                    endTime = Convert.ToDateTime(drAllocations[intCounter]["End_DateTime"].ToString());
                                    bActivityStartFound = true;
                                    if (!checkdate)
                                    {
                                        startTime = Convert.ToDateTime(dtOrderDate.ToShortDateString());
                                        endTime = Convert.ToDateTime(dtOrderDate.ToShortDateString()).AddDays(1).AddSeconds(-1);
                                        bActivityStartFound = true;
                                    }
                                }
                            }
                            if (bActivityStartFound)
                            {
                                // The record has 17 comma-separated fields, starting with
                                // "SO-Segment-Line", then the start, the end and the customer
                                // name. Commas in the customer name become spaces. Start and end
                                // are written with the current culture's default DateTime format.
                                strOrder = strSO + "-" + strSOSegment + "-" + strLine + "," + startTime + "," + endTime + "," + drAllocations[intCounter]["CustomerName"].ToString().Replace(",", " ") + "," +
                                            strSOSStatus + "," + strAcceptRejectStatus + "," + strPartsShort + "," + strUnitNumber + "," + strModelNumber + "," + strFirstName + "," + strLastName + "," + strTelephone + "," + JobCode + "," + JobCodeDescription + "," + CustMach + "," + SerialNo + "," + ModelNoDesc;
                            }
                            // The DataRow indexer returns DBNull rather than null for an empty
                            // cell, so the trimmed-empty test is what decides between appending
                            // the record and replacing the cell with it.
                            if (dtWeeklyAllocations.Columns.Contains(ChangeDateFormat(dtOrderDate)) && drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"] != null)
                            {
                                if (drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"].ToString().Trim() != string.Empty)
                                    drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"] = drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"] + strOrder;
                                else
                                    drWeeklyAllocation[ChangeDateFormat(dtOrderDate) + "_OrderList"] = strOrder;
                            }
                        }
                    }
                    #endregion

                }

                // This is assigned once per allocation, so the row keeps the last allocation's
                // shift. For numeric values, the custom format "00:00" turns 830 into "08:30".
                drWeeklyAllocation["ShiftTime"] = string.Format("{0:00:00}", drAllocations[intCounter]["StartTime"]) + "-" + string.Format("{0:00:00}", drAllocations[intCounter]["EndTime"]);
                #endregion

            }
            #endregion

            // The finished row is added only here, and the caller gets back the same table it
            // passed in.
            dtWeeklyAllocations.Rows.Add(drWeeklyAllocation);
            if (blnTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_END, source);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                        "From Date: " + dateFromDate;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                    string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            // A bare throw rethrows the original exception with its stack trace after logging.
            throw;
        }

        TraceUtils.TraceMethodEntry("FillWeeklyAllocationTable");
        return dtWeeklyAllocations;
    }

    /// <summary>
    /// Fetches every employee's holidays for the company id held in session, from dateFromDate to
    /// seven days later. The result is stored in the dsHolidayView field and that same DataSet is
    /// returned. CURRENT_COMPANY_ID must be set in session, or calling ToString on it throws.
    /// </summary>
    public DataSet CheckResourceHoliday(DateTime dateFromDate)
    {
        string MethodName = className + "." + "CheckResourceHoliday";
        string Parameters = string.Empty;
        string UserName = string.Empty;
        TraceUtils.TraceMethodEntry("CheckResourceHoliday");

        try
        {
            UserName = Convert.ToString(Session["CURRENT_USER"]);
            bool blnTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);
            if (blnTrace)
            {
                Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "DateFromDate: " + dateFromDate;
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_START, source, Parameters);
            }
            // toDate is exactly seven days on, one day past dateFromDate plus 6, the last day
            // FillWeeklyAllocationTable shows.
            DateTime toDate = dateFromDate.AddDays(7);
            EmployeeHolidayBO objEmployeeHolidayBO = new EmployeeHolidayBO();
            dsHolidayView = objEmployeeHolidayBO.GetAllEmpWeekHolidaysForAllEmployee(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), dateFromDate, toDate);
            if (blnTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_END, source);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                        "DateFromDate: " + dateFromDate;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            throw;
        }

        TraceUtils.TraceMethodExit("CheckResourceHoliday");
        return dsHolidayView;
    }

    /// <summary>
    /// Loads the week's organisation holidays into dsOrganisationHoliday and returns it.
    /// FillWeeklyAllocationTable reads that field row by row and matches each row's service centres
    /// against the resource's centre.
    /// </summary>
    public DataSet CheckOrganisationHoliday(DateTime dateFromDate)
    {
        string MethodName = className + "." + "CheckOrganisationHoliday";
        string Parameters = string.Empty;
        string UserName = string.Empty;
        TraceUtils.TraceMethodEntry("CheckOrganisationHoliday");

        try
        {
            UserName = Convert.ToString(Session["CURRENT_USER"]);
            bool blnTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);
            if (blnTrace)
            {
                Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "DateFromDate: " + dateFromDate;
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_START, source, Parameters);
            }
            DateTime toDate = dateFromDate.AddDays(7);
            OrganisationHolidayBO objOrgHolidayBO = new OrganisationHolidayBO();
            // Dates are passed as en-US short-date strings. The session list of service centres
            // has its single quotes removed, e.g. "'SC1','SC2'" becomes "SC1,SC2", which fits the
            // comma split used when the rows are read. The last argument is an empty string.
            dsOrganisationHoliday = objOrgHolidayBO.GetOrganisationWeekHolidays(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), dateFromDate.ToString("d", new CultureInfo("en-US")), toDate.ToString("d", new CultureInfo("en-US")), Convert.ToString(Session["techServiceCenters"]).Replace("'", ""), "");
            if (blnTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_END, source);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username:" + UserName + Environment.NewLine +
                        "DateFromDate: " + dateFromDate;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            throw;
        }

        TraceUtils.TraceMethodExit("CheckOrganisationHoliday");
        return dsOrganisationHoliday;
    }

    /// <summary>
    /// Checks if a given date is present in holidays
    /// </summary>
    /// <param name="WeekDay">Given date</param>
    /// <param name="drLeaveList">The array of treated holidays</param>
    /// <returns></returns>
    public bool CheckIfHoliday(DateTime WeekDay, DataRow[] drLeaveList)
    {
        // Returns true when WeekDay falls inside any row's inclusive date range. There is no early
        // exit, so every row is parsed, and an empty array gives false. UserName is never read
        // from session here, so exception logs from this method carry an empty user name.
        string MethodName = className + "." + "CheckIfHoliday";
        string Parameters = string.Empty;
        string UserName = string.Empty;
        TraceUtils.TraceMethodEntry("CheckIfHoliday");

        bool bIsHoliday = false;

        try
        {
            foreach (DataRow drLeaveDetails in drLeaveList)
            {
                // Both columns must hold strings in exactly MM/dd/yyyy form. With a null provider,
                // the "/" stands for the current culture's date separator. Any other shape throws
                // FormatException, which is logged and rethrown to the caller.
                DateTime dtFromDate = System.DateTime.ParseExact(drLeaveDetails["Holiday_FromDate"].ToString(), "MM/dd/yyyy", null);
                DateTime dtToDate = System.DateTime.ParseExact(drLeaveDetails["Holiday_ToDate"].ToString(), "MM/dd/yyyy", null);

                // The parsed dates fall at midnight, so a WeekDay with a time after midnight on
                // the last leave day falls outside the range.
                if (WeekDay >= dtFromDate && WeekDay <= dtToDate)
                    bIsHoliday = true;
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                        "WeekDay: " + WeekDay;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            throw;
        }
        TraceUtils.TraceMethodExit("CheckIfHoliday");

        return bIsHoliday;
    }

    /// <summary>
    /// This method returns the start day of a given week.
    /// </summary>
    /// <param name="intWeekNumber">the week number of the current week</param>
    ///<param name="intYear">current year</param>
    /// <returns>proper start date of week</returns>
    public DateTime GetStartDateOfWeek(int intWeekNumber, int intYear, string strStartDay)
    {
        #region Variable Declaration
        // Moves whole weeks forward from January 1 of intYear and then steps back to the day named
        // by strStartDay. The step is worked out from the numeric values of the ddlDaysInWeek
        // items.
        string MethodName = className + "." + "GetStartDateOfWeek";
        string Parameters = string.Empty;
        string UserName = string.Empty;
        TraceUtils.TraceMethodEntry("GetStartDateOfWeek");

        DateTime dt;
        DateTime dtWeekOfFirstDate;
        DateTime dtFinalDate = default(DateTime);
        // The calendar is used only for AddWeeks.
        GregorianCalendar gc = new GregorianCalendar();
        #endregion

        try
        {
            UserName = Convert.ToString(Session["CURRENT_USER"]);
            bool blnTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);
            if (blnTrace)
            {
                Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "WeekNumber: " + intWeekNumber + Environment.NewLine +
                    "Year: " + intYear + Environment.NewLine +
                    "StartDay: " + strStartDay + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_START, source, Parameters);
            }
            // Get the first day of the year (e.g. 1/1/2004)
            dt = new DateTime(intYear, 1, 1);

            // Get the DataTime of the start day of the week
            if (intWeekNumber > intTotalWeeks)
            {
                // A week number above intTotalWeeks falls back to the week that begins on January
                // 1.
                dtWeekOfFirstDate = gc.AddWeeks(dt, 0);
            }
            else
            {
                // AddWeeks keeps the weekday, so the result always falls on January 1's weekday;
                // week 3 gives January 15.
                dtWeekOfFirstDate = gc.AddWeeks(dt, intWeekNumber - 1);
            }
            // DayOfWeek.ToString gives English names such as "Monday", so strStartDay must use the
            // same names to match.
            if (!dtWeekOfFirstDate.DayOfWeek.ToString().Equals(strStartDay))
            {
                // FindByText returns null when no item text equals the English day name, and
                // reading Value on that null throws. DisplayWeekData passes the selected item's
                // text as strStartDay, so there both refer to the same item.
                double dStartOFWeek = Convert.ToDouble(ddlDaysInWeek.SelectedValue);
                double dGetWeekOfYear = Convert.ToDouble(ddlDaysInWeek.Items.FindByText(dtWeekOfFirstDate.DayOfWeek.ToString()).Value);
                // The two dates share a weekday, so dGetWeekOfYear equals the January 1 value v,
                // and this works out to 7 - s + v, where s is the selected start value.
                double dFirstDateOfYear = 7 - dStartOFWeek + Convert.ToDouble(ddlDaysInWeek.Items.FindByText(dt.DayOfWeek.ToString()).Value);
                // If v is below s the shift is -(7 - s + v), otherwise it is -(v - s). With s = 1
                // and v = 4, 7 - 1 + 4 = 10 is not below 7, so the date moves back 3 days. With s
                // = 5 and v = 2, it moves back 4 days.
                if (dFirstDateOfYear < 7)
                    dFirstDateOfYear = 0 - dFirstDateOfYear;
                else
                    dFirstDateOfYear = 0 - (dGetWeekOfYear - dStartOFWeek);
                // When the item values run consecutively in week order, both cases land on the
                // start day on or before dtWeekOfFirstDate.
                dtFinalDate = dtWeekOfFirstDate.AddDays(dFirstDateOfYear);
            }
            else
                dtFinalDate = dtWeekOfFirstDate;
            if (blnTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_END, source);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "WeekNumber: " + intWeekNumber + Environment.NewLine +
                    "Year: " + intYear + Environment.NewLine +
                    "StartDay: " + strStartDay + Environment.NewLine;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            throw;
        }
        TraceUtils.TraceMethodExit("GetStartDateOfWeek");
        return dtFinalDate;
    }

    /// <summary>
    /// This method is used to diaplay the details of the specified week
    /// </summary>
    /// <param name="date">week start date</param>
    public void DisplayWeekData(DateTime date)
    {
        #region Variable Declaration
        // Sets the WeekNumber field, fixes the week's start date, draws the allocation matrix for
        // it, fills the date text box on first load, and keeps the date and week in session for
        // later requests.
        string MethodName = className + "." + "DisplayWeekData";
        string Parameters = string.Empty;
        string UserName = string.Empty;
        #endregion

        #region Code

        try
        {
            UserName = Convert.ToString(Session["CURRENT_USER"]);
            bool blnTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);
            if (blnTrace)
            {
                Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "Date:" + date;
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_START, source, Parameters);
            }
            TraceUtils.TraceMethodEntry("DisplayWeekData");

            System.Globalization.Calendar myCal = CultureInfo.CurrentCulture.Calendar;
            ListItem liSelectedWeek = new ListItem();

            // The week of the year uses the current culture's calendar, with week 1 holding
            // January 1 and weeks starting on Monday.
            WeekNumber = myCal.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            // The start date comes from GetStartDateOfWeek, using the dropdown's selected text as
            // the name of the start day.
            DateTime dtWeek = GetStartDateOfWeek(WeekNumber, date.Year, ddlDaysInWeek.SelectedItem.Text);
            int weeknumbernow = myCal.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            // A saved ALLOCATION_START_DATE replaces the computed date. It is saved again below,
            // so once set, it fixes the displayed week on every later call until the session value
            // is changed or cleared.
            if (Convert.ToString(Session["ALLOCATION_START_DATE"]) != "")
                dtWeek = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            // The matrix is drawn for the start date after the session override.
            DrawAllocationMatrixForWeek(dtWeek);
            DateTime dtWeekEnd = dtWeek.AddDays(6);

            #region Code to display Calendar lable


            // On first load only, the text box gets today's date in Format, using en-US when the
            // thread culture is en-US and es-MX otherwise. Splitting on spaces keeps only the part
            // before the first space.
            if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US" && (!IsPostBack))
            {
                string[] dtDisplayedDate = DateTime.Now.ToString(Format, new CultureInfo("en-US")).Split(' ');
                txtCalSelectedDate.Text = dtDisplayedDate[0];
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToString() != "en-US" && (!IsPostBack))
            {
                string[] dtDisplayedDate = DateTime.Now.ToString(Format, new CultureInfo("es-MX")).Split(' ');
                txtCalSelectedDate.Text = dtDisplayedDate[0];
            }
            #endregion


            Session["ALLOCATION_START_DATE"] = dtWeek;
            // CURRENT_WEEK is stored only once. Later calls replace the computed WeekNumber with
            // the stored value, after the matrix has already been drawn.
            if (Session["CURRENT_WEEK"] == null)
                Session["CURRENT_WEEK"] = WeekNumber;
            else
                WeekNumber = Convert.ToInt32(Session["CURRENT_WEEK"]);
            if (blnTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_END, source);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "Date:" + date;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            throw;
        }

        #endregion

        TraceUtils.TraceClassExit("DisplayWeekData");
    }

    /// <summary>
    /// this method handles the display of recent successful SO allocations
    /// </summary>
    /// <param name="strSOSnumber">SO number</param>
    /// <param name="strAction">SO status</param>
    /// <param name="activityHours">activity hours</param>
    /// <param name="ResourceID">resource</param>
    public void AddRecentSOS(string strSOSnumber, string strAction, double activityHours, string ResourceID)
    {
        #region Variable Declaration
        // Keeps a session table, RecentSOS, of order actions. Each call adds at most one row and
        // shows the table in gvSOS3 with the newest first.
        string MethodName = className + "." + "AddRecentSOS";
        string Parameters = string.Empty;
        string UserName = string.Empty;

        #endregion

        #region Code

        try
        {
            UserName = Convert.ToString(Session["CURRENT_USER"]);
            bool blnTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);
            if (blnTrace)
            {
                Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "SO: " + strSOSnumber + Environment.NewLine +
                    "Action: " + strAction + Environment.NewLine +
                    "ActivityHours: " + activityHours + Environment.NewLine +
                    "ResourceID: " + ResourceID + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_START, source, Parameters);
            }
            TraceUtils.TraceMethodEntry("AddRecentSOS");

            DataTable dtSos;
            // The table lives in session between requests and is created with its six columns on
            // first use.
            if (Session["RecentSOS"] != null)
                dtSos = Session["RecentSOS"] as DataTable;
            else
            {
                dtSos = new DataTable();
                dtSos.Columns.Add("sosno", typeof(string));
                dtSos.Columns.Add("status", typeof(string));
                dtSos.Columns.Add("dt", typeof(DateTime));
                dtSos.Columns.Add("hours", typeof(double));

                dtSos.Columns.Add("dBStatus", typeof(bool));
                dtSos.Columns.Add("Resource", typeof(string));
            }
            // Any earlier row with the same SO number, ignoring case, and status DEALLOCATED stops
            // the call: no row is added and the grid is not rebound. For example, a stored "so1"
            // marked "Deallocated" blocks a later "SO1" with any action. This return also skips
            // the end-of-method log and the trace exit.
            foreach (DataRow dr in dtSos.Rows)
            {
                if (dr["sosno"].ToString().ToUpper() == strSOSnumber.ToUpper() && dr["status"].ToString().ToUpper() == "DEALLOCATED")
                {
                    Session["RecentSOS"] = dtSos;
                    return;
                }
            }
            DataRow drSos = dtSos.NewRow();
            drSos["sosno"] = strSOSnumber;
            drSos["status"] = strAction;
            // The server's local time stamps each row and drives the newest-first order of the
            // grid.
            drSos["dt"] = DateTime.Now;
            drSos["hours"] = activityHours;
            // Every new row starts with dBStatus false.
            drSos["dBStatus"] = false;
            drSos["Resource"] = ResourceID;
            dtSos.Rows.Add(drSos);
            Session["RecentSOS"] = dtSos;
            // The tab and grid become visible only when a row has been added.
            btnTab3.Visible = true;
            gvSOS3.Visible = true;
            // The DataView sorts by dt descending for display without reordering the rows stored
            // in session.
            DataView dv = new DataView(dtSos);
            dv.Sort = "dt desc";
            gvSOS3.DataSource = dv;
            gvSOS3.DataBind();
            if (blnTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_END, source);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (Parameters == string.Empty)
                {
                    Parameters = "Parameters - Username: " + UserName + Environment.NewLine +
                    "SO: " + strSOSnumber + Environment.NewLine +
                    "Action: " + strAction + Environment.NewLine +
                    "ActivityHours: " + activityHours + Environment.NewLine +
                    "ResourceID: " + ResourceID + Environment.NewLine;
                }
                string serializableData = (string)LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(UserName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters,
                string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializableData);
            }
            throw;
        }
        #endregion
        TraceUtils.TraceMethodExit("AddRecentSOS");
    }

    #endregion

}
