/*
 * Loads one technician's assignments into a scheduler grid and auto-allocates a list of selected
 * service orders onto the timeline. GetAssignmentsForMechanic fetches the service-execution rows
 * for the resource and start date, converts their times to the user's zone, and caches the DataSet
 * in session. GetAllocationWithinShift then copies those rows into the grid table built by
 * NewAllocationTable, one AddAllocationRow call per row, loads holiday data once, and passes the
 * selected orders to AllocationsUsingRecursion. State moves between these steps and across
 * postbacks through page fields (objDS, strNewServiceOrder, strBackOrder, rem_est_hours), session
 * keys and ViewState entries. Every method except NewAllocationTable and AddAllocationRow logs its
 * start and end for traced users, and logs any exception before rethrowing it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using MELNELIN.eService.eScheduler;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Data;
using eInfra.Logging;

public partial class eScheduler_Allocation1 : BasePage, IRequiresSessionState
{
    #region Public Methods

    /// <summary>
    /// Shows the service orders that were not allocated because of back order parts.
    /// </summary>
    public void ShowBackOrderListMessage()
    {
        // methodName, currentUser and methodInput are page fields shared by every method here, so
        // each method overwrites them on entry and a nested call changes what the caller logs
        // afterwards.
        methodName = className + ".ShowBackOrderListMessage";
        Boolean isUserEnabledForTrace;
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            // Start and end tracing happens only when logging is on globally and this user is
            // selected for trace logging, and the check is made once so the start and end entries
            // come as a pair.
            isUserEnabledForTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR));
            if (isUserEnabledForTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            // The message is built only when strBackOrder has been filled and the
            // AllowBackorderPartAllocation setting is "0". These are the same conditions under
            // which AllocationsUsingRecursion skips the orders with a non-zero back-order value.
            if (strBackOrder != null)
            {
                if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null)
                {
                    if (htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                    {
                        string orders = string.Empty;
                        for (int j = 0; j < strBackOrder.Length; j++)
                        {
                            // strBackOrder, strNewServiceOrder and strNewServiceOrderSeg are
                            // parallel arrays read at the same index j. A positive back-order
                            // count marks order j as held back, e.g. order "123" segment "1" adds
                            // "123-1, ".
                            if (Convert.ToInt32(strBackOrder[j]) > 0)
                            {
                                orders = orders + strNewServiceOrder[j].ToString() + "-" + strNewServiceOrderSeg[j] + ", ";
                            }
                        }
                        if (orders != string.Empty)
                        {
                            // The text is appended to any message already in the label. Trim drops
                            // the final space and TrimEnd the final comma, so "123-1, 456-2, "
                            // becomes "123-1, 456-2" between the two resource strings.
                            lblErrorMessage.Text = lblErrorMessage.Text + (HttpContext.GetGlobalResourceObject("_Default", "_DisAllowBckOrderPartsMsg_") as string) + orders.Trim().TrimEnd(new char[] { ',' }) + (HttpContext.GetGlobalResourceObject("_Default", "_DisAllowBckOrderPartsMsg1_") as string);
                            lblErrorMessage.Visible = true;
                        }
                    }
                }
            }

            if (isUserEnabledForTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // methodInput is rebuilt here only when empty, so when tracing was off it may
                // still hold the input text of an earlier method in the same request.
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                string serializedClassObject;
                serializedClassObject = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedClassObject);
            }
            // A bare throw rethrows the original exception with its stack intact, so the caller
            // sees the same failure after it has been logged.
            throw;
        }
    }
    #endregion

    #region Methods for manipulating dataset
    /// <summary>
    /// manipulates data to be shown in scheduler
    /// </summary>
    /// <param name="month"></param>
    protected void GetAssignmentsForMechanic(int month)
    {
        methodName = className + ".GetAssignmentsForMechanic";
        Boolean isUserEnabledForTrace;
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            isUserEnabledForTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR));
            if (isUserEnabledForTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " month: " + month + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            //Retrieve the assignments
            ResourceAllocationBoardManager objJobAssignMgr;
            // GetDaysForMonth sets the shared methodName to its own name, so the end and exception
            // log entries written after this point carry that name rather than this method's.
            objJobAssignMgr = new ResourceAllocationBoardManager();
            // getdaysformonth
            noOfDays = GetDaysForMonth(month);
            // The query uses only the date part of fromDate in short-date text and the current
            // strResourceID. Its result replaces objDS, which GetAllocationWithinShift reads
            // later.
            objDS = objJobAssignMgr.GetServiceExecutionDetailsForEmployee(strCompanyName, this.fromDate.ToShortDateString(), strResourceID, "", "");
            if (objDS.Tables.Count > 0)
            {
                if (objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drows in objDS.Tables[0].Rows)
                    {
                        // Start and end are converted to the user's time zone in place, inside
                        // objDS itself. The DataSet cached in session below therefore already
                        // holds local times, and AddAllocationRow uses them as they are.
                        if (drows["start_datetime"] != System.DBNull.Value)
                        {
                            drows["start_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(drows["start_datetime"]));
                        }
                        if (drows["end_datetime"] != System.DBNull.Value)
                        {
                            drows["end_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(drows["end_datetime"]));
                        }
                        // Each row overwrites the value, so strServiceCenter and ViewState["SC"]
                        // end up holding the service centre code of the last row.
                        strServiceCenter = Convert.ToString(drows["Service_Center_Code"]).Trim();
                        this.ViewState["SC"] = strServiceCenter;
                    }
                }
            }
            // The session copy is stored only when none exists. On later calls the field objDS
            // holds the fresh result, while the session still holds the first one.
            if (Session["AssignmentsforMechanic"] == null)
            {
                Session["AssignmentsforMechanic"] = objDS;
            }
            if (isUserEnabledForTrace)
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
                    methodInput = "Parameters - Username: " + currentUser + " month: " + month + Environment.NewLine;
                }
                string serializedClassObject;
                serializedClassObject = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedClassObject);
            }
            throw;
        }
    }
    /// <summary>
    /// gets # of days for the month
    /// </summary>
    /// <param name="month"></param>
    /// <returns></returns>
    private int GetDaysForMonth(int month)
    {
        methodName = className + ".GetDaysForMonth";
        Boolean isUserEnabledForTrace;
        // 30 is kept for any value outside 1 to 12, since the switch has no default branch.
        int noOfDays = 30;
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            isUserEnabledForTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR));
            if (isUserEnabledForTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " month: " + month + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            int month1 = month;
            switch (month1)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    noOfDays = 31;
                    break;

                case 4:
                case 6:
                case 9:
                case 11:
                    noOfDays = 30;
                    break;

                // Only the month number is passed, with no year, so February always gives 29 days.
                case 2:
                    noOfDays = 29;
                    break;
            }
            if (isUserEnabledForTrace)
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
                    methodInput = "Parameters - Username: " + currentUser + " month: " + month + Environment.NewLine;
                }
                string serializedClassObject;
                serializedClassObject = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedClassObject);
            }
            throw;
        }
        // Example: month 4 goes to the 30 branch and returns 30, and month 13 matches no case and
        // also returns the initial 30.
        return noOfDays;
    }
    #endregion

    #region Autoallocation methods

    ///<summary>
    /// This method pulls assignments from the database and stores it in a datatable
    ///</summary>
    ///<returns>assignments in datatable</returns>
    private DataTable GetAllocationWithinShift()
    {
        DataTable dt = null;
        methodName = className + ".GetAllocationWithinShift";
        Boolean isUserEnabledForTrace;
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            isUserEnabledForTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR));
            if (isUserEnabledForTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            //quering all assignments from database
            OrganisationHolidayBO objOrganisationHoliday = new OrganisationHolidayBO();
            EmployeeHolidayBO objEmployeeHoliday = new EmployeeHolidayBO();

            //If the datatable is in session then reuse it, else create the table.
            if (Session["dtAssignmentsforMechanic"] != null)
            {
                // The grid table cached in session is reused as the same object, so rows added
                // below go into the cached table rather than a new one.
                dt = ((DataTable)Session["dtAssignmentsforMechanic"]);
            }
            else
            {
                dt = NewAllocationTable();
            }
            //If objDS is null save it into ObjDS from session.
            if (objDS == null && Session["AssignmentsforMechanic"] != null)
            {
                // objDS is reloaded from session only when the field is null, which lets
                // GetAllocationWithinShift run after GetAssignmentsForMechanic has filled it on an
                // earlier request.
                objDS = ((DataSet)Session["AssignmentsforMechanic"]);
            }
            // Database rows are copied into the grid only on the first load. On postbacks the grid
            // comes from Session["AllAssignment"] after allocation.
            if (!IsPostBack)
            {
                if (objDS != null)
                {
                    //for loop which adds each row of the database to the new datatable.
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        // A row that lacks either a start or an end is left out of the grid,
                        // because AddAllocationRow converts both to DateTime.
                        if (dr["start_datetime"] != System.DBNull.Value && dr["end_datetime"] != System.DBNull.Value)
                        {
                            AddAllocationRow(dt, dr);
                        }
                    }
                    // Session["AllAssignment"] is written only here, on first load. The dt
                    // returned on postbacks is read back from this key.
                    Session["AllAssignment"] = (DataTable)dt;
                }
            }

            // Holidays are fetched only when both DataSets are still null. Their session copies
            // are stored at the same time for later requests.
            if (dsOrganisationHolidays == null && dsEmployeeHoliday == null)
            {
                // Organisation holidays are requested for the calendar year of fromDate only.
                dsOrganisationHolidays = objOrganisationHoliday.GetOrganisationHolidays(strCompanyName, this.fromDate.Date.Year, "");
                dsEmployeeHoliday = objEmployeeHoliday.GetEmployeeHolidays(strCompanyName, "");
                Session["dsOrganisationHolidays"] = dsOrganisationHolidays;
                Session["dsEmployeeHoliday"] = dsEmployeeHoliday;
            }

            if (strNewServiceOrder != null)
            {
                // Allocation runs only when service orders have been selected. The same field
                // arrays are passed as the order and segment arguments.
                AllocationsUsingRecursion(strNewServiceOrder, strNewServiceOrderSeg, this.fromDate);
                // After allocation the returned table is whatever Session["AllAssignment"] holds,
                // not the local dt built above.
                dt = (DataTable)Session["AllAssignment"];
            }
            if (isUserEnabledForTrace)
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
                string serializedClassObject;
                serializedClassObject = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedClassObject);
            }
            throw;
        }
        // dt is null only when the session had no grid table and NewAllocationTable was not
        // reached. Any exception is rethrown before this line.
        return dt;
    }

    /// <summary>
    /// The grid table of the scheduler: columns in this order, since some are read by position.
    /// </summary>
    private static DataTable NewAllocationTable()
    {
        // Only the first slot of the three-element key array is filled, with the id column.
        DataColumn[] PrimaryKeyColumns = new DataColumn[3];
        DataTable dt = new DataTable();
        //guid for id and sets as primary key.
        DataColumn pkCol1 = new DataColumn();
        // AddAllocationRow assigns a new Guid's string form to this Guid column, so every row gets
        // a unique key.
        pkCol1.DataType = typeof(System.Guid);
        pkCol1.ColumnName = "id";
        dt.Columns.Add(pkCol1);
        //adding each column of the datatable
        dt.Columns.Add("start", typeof(DateTime));
        dt.Columns.Add("end", typeof(DateTime));
        dt.Columns.Add("order", typeof(string));
        // lineNo and the Total_Parts_Short columns are typed, so AddAllocationRow converts the
        // source values with Convert before storing them.
        dt.Columns.Add("lineNo", typeof(int));
        dt.Columns.Add("status", typeof(string));
        // oldStart and oldEnd start equal to start and end, keeping the loaded times beside any
        // later change to them.
        dt.Columns.Add("oldStart", typeof(DateTime));
        dt.Columns.Add("oldEnd", typeof(DateTime));
        dt.Columns.Add("resource", typeof(string));
        dt.Columns.Add("Total_Parts_Short", typeof(Double));
        dt.Columns.Add("Total_Parts_Short_Message", typeof(string));
        dt.Columns.Add("tooltip", typeof(string));
        dt.Columns.Add("SOStatus", typeof(string));
        PrimaryKeyColumns[0] = pkCol1;
        dt.PrimaryKey = PrimaryKeyColumns;
        return dt;
    }

    /// <summary>
    /// Adds to the grid table the row of one of the technician's assignments (a row of SP_GET_EMP_SERVICE_ORDERS_FOR_WEEK).
    /// </summary>
    private void AddAllocationRow(DataTable dt, DataRow dr)
    {
        string timeOfJob = "";
        DataRow newRow = dt.NewRow();
        newRow["id"] = Guid.NewGuid().ToString();
        newRow["start"] = Convert.ToDateTime(dr["start_datetime"].ToString());
        newRow["oldStart"] = Convert.ToDateTime(dr["start_datetime"].ToString());
        // The test compares the end time's short-time text, whose format follows the thread's
        // current culture, with "12:00 AM".
        timeOfJob = Convert.ToDateTime(dr["end_datetime"].ToString()).ToShortTimeString();


        //code to change the end time if it is midnight
        if (timeOfJob == "12:00 AM")
        {
            // An end at exactly midnight is moved back one minute, e.g. 00:00 of the next day
            // becomes 23:59 of the job's own day, for both the current and the old end.
            newRow["end"] = Convert.ToDateTime(dr["end_datetime"].ToString()).AddMinutes(-1);
            newRow["oldEnd"] = Convert.ToDateTime(dr["end_datetime"].ToString()).AddMinutes(-1);
        }
        else
        {
            newRow["end"] = Convert.ToDateTime(dr["end_datetime"].ToString());
            newRow["oldEnd"] = Convert.ToDateTime(dr["end_datetime"].ToString());
        }
        // The order key is "number-segment", e.g. So_Number 123 and segment 1 give "123-1". This
        // matches the form ShowBackOrderListMessage lists.
        newRow["order"] = dr["So_Number"] + "-" + dr["So_Segment_Number"];
        newRow["lineNo"] = Convert.ToInt32(dr["line_number"].ToString());
        newRow["resource"] = dr["Resource_ID"];
        newRow["Total_Parts_Short"] = Convert.ToDouble(dr["Total_Parts_Short"].ToString());
        string backOrder;
        // Any positive parts shortage adds the back-order suffix to the message. Zero or a
        // negative value leaves only the order key and a trailing space.
        if (Convert.ToDouble(dr["Total_Parts_Short"].ToString()) > 0)
        {
            backOrder = " is back order part";
        }
        else
        {
            backOrder = "";
        }
        newRow["Total_Parts_Short_Message"] = dr["So_Number"] + "-" + dr["So_Segment_Number"] + " " + backOrder;
        // SOStatus keeps the raw status text, while the local copy below is mapped to a resource
        // key for the tooltip.
        newRow["SOStatus"] = dr["AcceptRejectStatus"].ToString();
        string acceptRejectStatusGlobalisation;
        acceptRejectStatusGlobalisation = dr["AcceptRejectStatus"].ToString();
        // The tests are substring matches taken in order, so a value holding more than one code
        // gets the first listed, e.g. "3050" matches "30" before "50".
        if (acceptRejectStatusGlobalisation.Contains("10"))
        {
            acceptRejectStatusGlobalisation = "_Unactioned_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("20"))
        {
            acceptRejectStatusGlobalisation = "_Accepted_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("30"))
        {
            acceptRejectStatusGlobalisation = "_Rejected_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("40"))
        {
            acceptRejectStatusGlobalisation = "_Started_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("50"))
        {
            acceptRejectStatusGlobalisation = "_Stopped_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("60"))
        {
            acceptRejectStatusGlobalisation = "_Completed_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("70"))
        {
            acceptRejectStatusGlobalisation = "_TravelStarted_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("80"))
        {
            acceptRejectStatusGlobalisation = "_TravelEnded_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("23"))
        {
            acceptRejectStatusGlobalisation = "_Costed_";
        }
        else if (acceptRejectStatusGlobalisation.Contains("35"))
        {
            acceptRejectStatusGlobalisation = "_Cancelled_" ;
        }
        else
        {
            // An unmatched status leaves an empty key; its lookup in the tooltip
            // below finds nothing, and the status shows empty.
            acceptRejectStatusGlobalisation = "";
        }



        // The SOTooltipField setting, compared without regard to case, picks the first tooltip
        // line: the order key for "workorder", otherwise the customer name. The status, model,
        // serial, unit, machine, job, contact and phone lines are the same in both forms. Single
        // quotes in resource labels become \' except in the unit-number label, where they are
        // removed.
        if (((string)(AppSettings["SOTooltipField"])).ToLower() == "workorder")
            newRow["tooltip"] =
                dr["So_Number"] + "-" + dr["So_Segment_Number"] + "\n\n" +
                HttpContext.GetGlobalResourceObject("_Default", "_Status_").ToString().Replace("'", "\\'") + " :" + Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", (acceptRejectStatusGlobalisation))).Replace("'", "\\'") +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_ModelNumber_").ToString().Replace("'", "\\'") + " :" + dr["ModelNumber"] + " (" + dr["ModelNoDesc"] + ")" +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_SerialNum_").ToString().Replace("'", "\\'") + " :" + dr["SerialNo"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_UnitNumber_").ToString().Replace("'", "") + " :" + dr["UnitNumber"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_CustMach_").ToString().Replace("'", "\\'") + " :" + dr["CustMach"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_JobCode_").ToString().Replace("'", "\\'") + " :" + dr["JobCode"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_CustomerContact_").ToString().Replace("'", "\\'") + " :" + dr["FirstName"] + dr["LastName"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_Telephone1_").ToString().Replace("'", "\\'") + " :" + dr["Telephone"];
        else
            newRow["tooltip"] =
                HttpContext.GetGlobalResourceObject("_Default", "_Customer_").ToString().Replace("'", "\\'") + ":" + dr["CustomerName"] +
                "\n\n" + HttpContext.GetGlobalResourceObject("_Default", "_Status_").ToString().Replace("'", "\\'") + " :" + Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", (acceptRejectStatusGlobalisation))).Replace("'", "\\'") +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_ModelNumber_").ToString().Replace("'", "\\'") + " :" + dr["ModelNumber"] + " (" + dr["ModelNoDesc"] + ")" +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_SerialNum_").ToString().Replace("'", "\\'") + " :" + dr["SerialNo"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_UnitNumber_").ToString().Replace("'", "") + " :" + dr["UnitNumber"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_CustMach_").ToString().Replace("'", "\\'") + " :" + dr["CustMach"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_JobCode_").ToString().Replace("'", "\\'") + " :" + dr["JobCode"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_CustomerContact_").ToString().Replace("'", "\\'") + " :" + dr["FirstName"] + dr["LastName"] +
                "\n" + HttpContext.GetGlobalResourceObject("_Default", "_Telephone1_").ToString().Replace("'", "\\'") + " :" + dr["Telephone"];
        // The row is added only after every column is set. A failed conversion above throws before
        // anything reaches the table.
        dt.Rows.Add(newRow);
    }

    ///<summary>
    /// This method loops to find the best availability and assignment to book the time slot into the schedular. Uses the recursion to find the all the best possibility. 
    /// </summary>
    /// <param name="serviceOrder"></param>
    /// <param name="serviceorderseg"></param>
    /// <param name="StartDateofAllocation"></param>
    private void AllocationsUsingRecursion(string[] serviceOrder, string[] serviceorderseg, DateTime StartDateofAllocation)
    {
        methodName = className + ".AllocationsUsingRecursion";
        Boolean isUserEnabledForTrace;
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            isUserEnabledForTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR));
            if (isUserEnabledForTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + " serviceOrder: " + string.Join(",", serviceOrder) + " serviceorderseg: " + string.Join(",", serviceorderseg) + " StartDateofAllocation: " + Convert.ToString(StartDateofAllocation) + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            // Start Date of allocation
            if (this.ViewState["FromDateCell"] != null)
            {
                // A start date saved in ViewState under FromDateCell replaces the argument.
                StartDateofAllocation = ((DateTime)this.ViewState["FromDateCell"]);
            }
            if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
            {
                // When weekend allocation is off and the start day's name appears in shiftWeekOf,
                // the start moves forward one day. The moved date is not checked again.
                if (shiftWeekOf.IndexOf(Convert.ToString(StartDateofAllocation.DayOfWeek)) > -1)
                {
                    StartDateofAllocation = StartDateofAllocation.AddDays(1);
                }
            }

            //If i value is stored in viewstate then get the value for i.
            int j = 0;
            // The loop resumes from the index saved by the previous call, and the key is cleared
            // so that only passes run in this call can set it again.
            if (ViewState["Valueofi"] != null)
            {
                j = (int)this.ViewState["Valueofi"];
            }
            ViewState["Valueofi"] = null;
            // The saved index is the last one processed, so a resumed run starts by processing
            // that order again. Passes made while keeplooping is false do nothing.
            for (int i = j; i < serviceOrder.Length; i++)
            {
                //Loop through every service order and service order segment.
                //quering for service order details
                if (keeplooping)
                {
                    ServiceOrderSegmentManager objServSegMgr = new ServiceOrderSegmentManager();
                    // This branch uses the overload that also takes strNewLineNos[i] and the user.
                    // Both overloads read the field arrays at index i rather than the serviceOrder
                    // parameters.
                    if (internalDrop == true && Session["internalDrop"] == null)
                    {
                        objServiceOrdSegDetails = objServSegMgr.GetServiceOrderSegmentDetails(strCompanyName, strNewServiceOrder[i], Convert.ToInt32(strNewServiceOrderSeg[i]), strNewLineNos[i], currentUser, "");
                    }
                    else
                    {
                        objServiceOrdSegDetails = objServSegMgr.GetServiceOrderSegmentDetails(strCompanyName, strNewServiceOrder[i], Convert.ToInt32(strNewServiceOrderSeg[i]), "");
                    }
                    //if there is old estimated hours then get the old estimate hours else get the new one.
                    if (ViewState["rem_est_hrs"] != null)
                    {
                        // Hours left over in ViewState under rem_est_hrs are used once and then
                        // cleared, and the MaxEstimatedHrsAllowed cap is not applied to them.
                        rem_est_hours = ((double)ViewState["rem_est_hrs"]);
                        ViewState["rem_est_hrs"] = null;
                    }
                    else
                    {
                        rem_est_hours = objServiceOrdSegDetails.Est_Hours;

                        //If estimated hours are more than MaxEstimatedHrsAllowed then set MaxEstimatedHrsAllowed as estimated hours
                        if (rem_est_hours > MaxEstimatedHrsAllowed)
                        {
                            // A fresh estimate above the cap is cut to it, e.g. 12 hours with a
                            // cap of 8 becomes 8.
                            rem_est_hours = MaxEstimatedHrsAllowed;
                        }
                    }
                    //If estimated hours are 0 then DefaultAllocationDuration from the app settings is used
                    if (rem_est_hours == 0)
                    {
                        // A zero estimate, whether fresh or carried over, falls back to
                        // DefaultAllocationDuration from the settings.
                        rem_est_hours = Convert.ToDouble(htAppSetting["DefaultAllocationDuration"]);
                    }
                    // With the setting at "0", an order is allocated only when its back-order
                    // value is exactly 0. Otherwise every order is allocated.
                    if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                    {
                        // A skipped order still updates ViewState["Valueofi"] below, so it is not
                        // retried on resume unless it was the last one processed.
                        if (Convert.ToInt32(strBackOrder[i]) == 0)
                        {

                            //After the service order and service order segment is obtained and checked for the validity
                            //the work is sent to recursion to get find the time slot within the timeline.
                            RecursiveAllocationsByOrder(serviceOrder[i], serviceorderseg[i], StartDateofAllocation, strBackOrder[i]);

                        }
                    }
                    else
                    {

                        //After the service order and service order segment is obtained and checked for the validity
                        //the work is sent to recursion to get find the time slot within the timeline.
                        RecursiveAllocationsByOrder(serviceOrder[i], serviceorderseg[i], StartDateofAllocation, strBackOrder[i]);

                    }
                    //Saving the value of i as the start point for the next automatic allocation.
                    ViewState["Valueofi"] = i;
                }
            }
            if (isUserEnabledForTrace)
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
                    // This rebuilds the same input text the trace start entry uses, with both
                    // order arrays joined by commas.
                    methodInput = "Parameters - Username: " + currentUser + " serviceOrder: " + string.Join(",", serviceOrder) + " serviceorderseg: " + string.Join(",", serviceorderseg) + " StartDateofAllocation: " + Convert.ToString(StartDateofAllocation) + Environment.NewLine;
                }
                string serializedClassObject;
                serializedClassObject = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedClassObject);
            }
            throw;
        }
    }
    #endregion
}
