/*
 * Backs the allocation window's shifts, labels and context menu for one resource. Labels and mail
 * texts come from the _Default global resources, the resource's shift strings for a week and for
 * the day before are fetched into instance fields, and the scheduler's menu is built from the
 * current user's access rights. A navigator date selection ties these together: it loads holidays
 * and shifts, converts execution times to the user's time zone and rebinds both DayPilot controls
 * from GetData. Every instance method logs and rethrows its exceptions, and all of them share the
 * methodName, methodInput and currentUser fields. A static web method records browser script
 * errors in the same log.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic; 
using System.Threading;
using MELNELIN.eInfra.Admin.DAL;
using DataTable = System.Data.DataTable;
using System.Web.Script.Serialization;
using System.Web.Services;


using eInfra.Logging;
using eService.eScheduler;
using MELNELIN.eService.eScheduler;
using MELNELIN.eInfra.DiagnosticsSetup;
using System.Diagnostics;

public partial class eScheduler_Allocation1 : BasePage
{
    #region Variables
    /// <summary>
    /// Company, service centre and resource ID are used as query keys by the shift and execution
    /// lookups below; strResourceID also filters the shift rows.
    /// </summary>
    private string strCompanyName = string.Empty;
    private string strServiceCenter = string.Empty;
    private string strServiceOrder = string.Empty;
    private string strResourceID = string.Empty;
    private string strResourceName = string.Empty;
    private string strFromDate = string.Empty;
    private string EmployeeID = string.Empty;
    private int noOfDays = 30;
    private bool internalDropTest = true;
    private bool keeplooping = true;
    private string strShiftStart = string.Empty;
    private string strShiftEnd = string.Empty;
    private string strShiftHours = "";
    private string strOldCulture = "";
    /// <summary>
    /// Shift strings hold one "~"-terminated "HH:mm-HH:mm" entry per day. GetWeeklyShifts fills
    /// this field and its three neighbours when it is not called with "1".
    /// </summary>
    private string weeklyShifts = string.Empty;
    private string shiftNames = string.Empty;
    /// <summary>
    /// These fields receive the same columns as the weekly ones when GetWeeklyShifts is called with
    /// chkFrmEmpAvail "1".
    /// </summary>
    private string shiftsBeyondSevenDays = string.Empty;
    private string shiftBeyondSevenDaysNames = string.Empty;
    private string shiftWeekOf = string.Empty;
    /// <summary>
    /// GetWeeklyShifts writes the WEEKDATE column here in both modes, so the last call wins.
    /// </summary>
    private string shiftWeekDts = string.Empty;
    private string shftWkOffOverSevenDays = string.Empty;
    private string empList = string.Empty;
    private string isAllocationAllowedonHolidays = "Yes";
    private string checkholidays = "NA";

    private List<SplitAllocationsDetails> objlistSplitAllocationsDetails = new List<SplitAllocationsDetails>();
    private SplitAllocationsDetails objSplitAllocationsDetails = new SplitAllocationsDetails();
    Helper objHelper = new Helper();
    /// <summary>
    /// Set by GetPreviousDayShift to a single "HH:mm-HH:mm" entry, or "00:00-00:00" when the
    /// resource has no row.
    /// </summary>
    private string prevDayShift = string.Empty;

    /// <summary>
    /// Static, so one table is shared by every page instance and request in the application domain.
    /// </summary>
    private static Hashtable htAppSetting = new Hashtable();

    #endregion
    #region Logger

    /// <summary>
    /// Logging context. methodName and methodInput are instance fields overwritten by each method,
    /// so an exception entry can carry text left by an earlier call on the same page.
    /// </summary>
    private string className = "Allocation";
    private string source = "Web";

    private string methodName = string.Empty;
    private string methodInput = string.Empty;
    private string currentUser = string.Empty;

    #endregion

    #region Public Methods
    /// <summary>
    /// Functional Requirement:This method changes the culture specific names based on the user selected culture.
    /// </summary>
    public void ApplyCultureSpecificNames()
    {
        // Set before the try so that an exception entry names this method.
        methodName = className + ".ApplyCultureSpecificNames";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);

            // Tracing needs both the global switch and a per-user check; exception logging below
            // uses its own switch and ignores this flag.
            bool logEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);

            if (logEnabled)
            {
                methodInput = "Parameters - Username: " + currentUser +Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }
            //Build 2.0.62    //TT # 829
            lblResourceName.Text = GetGlobalResourceObject("_Default", "_ResourceName_") as string;
            // The as cast gives null instead of throwing when the resource value is not a string,
            // so a label can end up empty.
            lblStartDate.Text = GetGlobalResourceObject("_Default", "_AllocDate_") as string;
            hlnkReallocation.Text = GetGlobalResourceObject("_Default", "_OtherResources_") as string;
            Menu1.MenuTitle = GetGlobalResourceObject("_Default", "_Order_") as string;
            lblShiftHours.Text = GetGlobalResourceObject("_Default", "_ShiftHoursAllocation_") as string;

            // These texts go into members rather than controls and are used when allocation,
            // deallocation or reallocation results are reported.
            DeallocMail = GetGlobalResourceObject("_Default", "_msgDealloc_") as string;
            AllocMail = GetGlobalResourceObject("_Default", "_msgAlloc_") as string;
            ReallocMail = GetGlobalResourceObject("_Default", "_msgRealloc_") as string;
            lblHeader.Text = GetGlobalResourceObject("_Default", "_AllocationHeader_") as string;

            FailureDeallocMail = GetGlobalResourceObject("_Default", "_FailuremsgDealloc_") as string;
            FailureAllocMail = GetGlobalResourceObject("_Default", "_FailuremsgAlloc_") as string;
            FailureReallocMail = GetGlobalResourceObject("_Default", "_FailuremsgRealloc_") as string;
            RecordModifiedorDeleted = GetGlobalResourceObject("_Default", "_RecordModifiedorDeleted_") as string;
            //End Build 2.0.62    //TT # 829
            //TT 266
            btnSave.Text = GetGlobalResourceObject("_Default", "_Save_") as string;
            btnCancle.Value =  GetGlobalResourceObject("_Default", "_Close_") as string;

            if (logEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // methodInput is rebuilt only when empty, so if tracing was off it may still hold
                // the text from an earlier method.
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser +Environment.NewLine;
                }
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// Functional Requirement : This method gets the employee shifts and sets the weekly shift values
    /// </summary>
    /// <param name="date">DataTime</param>
    public void GetWeeklyShifts(DateTime date, string chkFrmEmpAvail)
    {

        methodName = className + ".GetWeeklyShifts";

        DataSet ds = null;
        MELNELIN.eInfra.DiagnosticsSetup.TraceUtils.TraceMethodEntry("GetWeeklyShifts");
        ResourceAllocationBoardManager rabm = null;
        // This runs before the try, so an exception here is not logged by this method.
        DayPilotScheduler1.HeaderDateFormat = Format;//TT#144
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);

            bool logEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);

            if (logEnabled)
            {
                methodInput = "Parameters - Username: " + currentUser +" date: " + date + " chkFrmEmpAvail: " + chkFrmEmpAvail  +Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }

            rabm = new ResourceAllocationBoardManager();
            // The date is sent in en-US short form (month/day/year) whatever the user's culture,
            // and empList is passed as given.
            ds = rabm.GetEmployeeShifts(strCompanyName, date.ToString("d", new System.Globalization.CultureInfo("en-US")), strServiceCenter, empList,"");
            // The filter keeps only the current resource's rows in their original state; only the
            // first matching row is read.
            DataView dv = new DataView(ds.Tables[0], "EMPL='" + strResourceID + "'", string.Empty, DataViewRowState.OriginalRows);
            if (dv.Count > 0)
            {
                // Any value other than "1" (the navigator passes "0") fills the weekly fields; "1"
                // fills the beyond-seven-days fields.
                if (chkFrmEmpAvail != "1")
                {
                    // Each ToTable call builds a new table from the view; all of them read row 0
                    // of the same filtered data.
                    weeklyShifts = dv.ToTable().Rows[0]["SHIFTS"].ToString();
                    shiftNames = dv.ToTable().Rows[0]["ShiftName"].ToString();
                    shiftWeekOf = dv.ToTable().Rows[0]["WEEKOFF"].ToString();
                    shiftWeekDts = dv.ToTable().Rows[0]["WEEKDATE"].ToString();
                }
                else
                {
                    shiftsBeyondSevenDays = dv.ToTable().Rows[0]["SHIFTS"].ToString();
                    shiftBeyondSevenDaysNames = dv.ToTable().Rows[0]["ShiftName"].ToString();
                    shftWkOffOverSevenDays = dv.ToTable().Rows[0]["WEEKOFF"].ToString();
                    shiftWeekDts = dv.ToTable().Rows[0]["WEEKDATE"].ToString();
                }

            }
            else
            {
                if (chkFrmEmpAvail != "1")
                {
                    // With no row, seven empty entries are appended. For example, weeklyShifts
                    // gains "00:00-00:00~" seven times and shiftNames gains "No Shift~" seven
                    // times. Because += is used, text already in the fields stays in front, and
                    // WEEKOFF and WEEKDATE are left unchanged.
                    for (int i = 0; i < 7; i++)
                    {
                        weeklyShifts += "00:00-00:00~";
                        shiftNames += "No Shift~";
                    }
                }
                else
                {
                    for (int i = 0; i < 7; i++)
                    {
                        shiftsBeyondSevenDays += "00:00-00:00~";
                        shiftBeyondSevenDaysNames += "No Shift~";
                    }
                }
            }

            if (logEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + 
                                                     " date: " + date + 
                                          " chkFrmEmpAvail: " + chkFrmEmpAvail +Environment.NewLine;
                }
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            throw;
        }
    }

    /// <summary>
    /// Functional Requirement : This method gets the employee shifts and sets the previous day shift
    /// </summary>
    /// <param name="fromDt">DataTime</param>
    public void GetPreviousDayShift(DateTime fromDt)
    {
        DataSet ds = null;
        MELNELIN.eInfra.DiagnosticsSetup.TraceUtils.TraceMethodEntry("GetPreviousDayShift");
        ResourceAllocationBoardManager rabm = null;
        // Unlike the other methods, methodName is set after the trace call, still before the try.
        methodName = className + ".GetPreviousDayShift";
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);

            bool logEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);

            if (logEnabled)
            {
                methodInput = "Parameters - Username: " + currentUser +" fromDt: " + fromDt  +Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }

            rabm = new ResourceAllocationBoardManager();
            // The query and filter match GetWeeklyShifts, so the first "~" entry of SHIFTS is the
            // shift for fromDt itself.
            ds = rabm.GetEmployeeShifts(strCompanyName, fromDt.ToString("d", new System.Globalization.CultureInfo("en-US")), strServiceCenter, empList,"");
            DataView dv = new DataView(ds.Tables[0], "EMPL='" + strResourceID + "'", string.Empty, DataViewRowState.OriginalRows);
            if (dv.Count > 0)
            {
                string shifts = dv.ToTable().Rows[0]["SHIFTS"].ToString();
                // Only the first "~" entry is kept. The caller passes the day before the selected
                // date, so this is that day's shift. If no row matches, the day has no shift,
                // as in GetWeeklyShifts.
                prevDayShift = shifts.Split('~')[0];
            }
            else
            {
                prevDayShift = "00:00-00:00";
            }

            if (logEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser +" fromDt: " + fromDt +Environment.NewLine;
                }
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            throw;
        }
    }

    /// <summary>
    /// Handles a date chosen in the navigator: it reloads holidays, shifts and execution details
    /// for that date and rebinds both the scheduler and the navigator.
    /// </summary>
    protected void DayPilotNavigator1_TimeRangeSelected(object sender, DayPilot.Web.Ui.Events.TimeRangeSelectedEventArgs e)
    {
        ResourceAllocationBoardManager rabm;
        DataTable dt;
        string processedErrMsg;
        try
        {
            // A missing or non-"TRUE" session flag loads nothing; the script reloads the opener
            // window and closes this one.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "opener.location.reload(true);window.close();", true);
            }
            else
            {
                currentUser = Convert.ToString(Session["CURRENT_USER"]);

                lblErrorMessage.Text = String.Empty;
                // Holiday data for the organisation and for the resource are loaded for the new
                // date before the shifts are read.
                fromDate = e.Start;
                dsOrganisationLeave = CheckOrganisationHoliday(fromDate);
                dsEmpLeaves = CheckResourceHoliday(fromDate, strResourceID);
                lblStartDateValue.Text = e.Start.ToLongDateString();
                // HtmlEncode makes the ShftHrs query value display as text. A missing parameter
                // makes ToString throw, and the catch logs and rethrows that exception.
                lblShiftHoursValue.Text = HttpUtility.HtmlEncode(Request.QueryString["ShftHrs"].ToString());
                Session["CalenderClickedDate"] = e.Start.ToLongDateString();
                // "0" routes the result into weeklyShifts and shiftNames; the next call stores the
                // shift of the day before the selected date.
                GetWeeklyShifts(fromDate, "0");
                GetPreviousDayShift(fromDate.AddDays(-1)); //jira arb3929-12392 
                rabm = new ResourceAllocationBoardManager();
                // The lookup date is the navigator's SelectionStart in server short-date form, not
                // the en-US form used by the shift queries.
                objDS = rabm.GetServiceExecutionDetailsForEmployee(strCompanyName, DayPilotNavigator1.SelectionStart.ToShortDateString(), strResourceID, "", "");
                if (objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
                {
                    // Start and end times are replaced in place with the user's local time; DBNull
                    // cells are left alone.
                    foreach (DataRow dr in objDS.Tables[0].Rows)
                    {
                        if (dr["start_datetime"] != DBNull.Value)
                            dr["start_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["start_datetime"]));//TT#96 - Timezone
                        if (dr["end_datetime"] != DBNull.Value)
                            dr["end_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["end_datetime"]));//TT#96 - Timezone
                    }
                }

                DayPilotScheduler1.StartDate = e.Start;
                // Keeps shiftStart's hour and minute but moves it onto the chosen date. For
                // example, a 08:30 shift start becomes 08:30 on the selected day.
                shiftStart = fromDate.AddHours(shiftStart.Hour).AddMinutes(shiftStart.Minute); //jira arb3929-18415

                dt = objDS.Tables[0];

                // The table bound below is the one GetData returns. It is also kept in
                // Session["Allocation"] and in table so later postbacks can reuse it.
                dt = GetData();
                Session["Allocation"] = table = dt;
                DayPilotNavigator1.DataSource = dt;
                DayPilotScheduler1.DataSource = dt;
                DayPilotScheduler1.DataBind();
                DayPilotNavigator1.DataBind();
                DayPilotScheduler1.Update();
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // This handler never sets methodName, so the entry carries the name last stored,
                // such as GetPreviousDayShift's once that call has run.
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                processedErrMsg = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), processedErrMsg);
            }
            throw;
        }
    }

    /// <summary>
    /// Method to set the Menu Items of context menu as per einfra access rights.
    /// </summary>
    public void SetMenuItemsAsPerAccessRights()
    {
        methodName = className + ".SetMenuItemsAsPerAccessRights";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);

            bool logEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);

            if (logEnabled)
            {
                methodInput = "Parameters - Username: " + currentUser +Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }

            // Clearing first stops repeated calls from adding duplicate items.
            Menu1.MenuItems.Clear();
            // Commands and resource keys are parallel arrays: index i of one matches index i of
            // the other.
            String[] menuOptions = { "Cut", "Copy", "Deallocate" };
            //Build 2.0.62    //TT # 829
            String[] menuOptions_Language = { "_Cut_", "_Copy_", "_Deallocate_" };
            //End Build 2.0.62    //TT # 829
            bool ifMenuItemExists = false;
            // If AccessRightsForCurrentUser returns null, this empty entity stays in use and its
            // Edit and Delete values decide. If the array has no "scheduleallocations" entry,
            // FirstOrDefault gives null and the menu is left cleared with its visibility
            // unchanged.
            AccessRightsEntity accessRightsForAllocation = new AccessRightsEntity();
            AccessRightsEntity[] accessRightsForCurrentUser = AccessRightsForCurrentUser();
            if (accessRightsForCurrentUser != null)
                accessRightsForAllocation = accessRightsForCurrentUser.FirstOrDefault(x => x.Menu == "scheduleallocations");
            if (accessRightsForAllocation != null)
            {
                // Without Edit or Delete the menu is hidden and the scheduler gets no context menu
                // at all.
                if (accessRightsForAllocation.Edit || accessRightsForAllocation.Delete)
                {
                    Menu1.Visible = true;
                    DayPilotScheduler1.ContextMenuID = "Menu1";

                    // Indexes 0 and 1 (Cut, Copy) need Edit, and index 2 (Deallocate) needs
                    // Delete. For example, Edit alone yields Cut and Copy, and Delete alone yields
                    // only Deallocate.
                    for (int i = 0; i < menuOptions.Length; i++)
                    {
                        if (accessRightsForAllocation.Edit)
                        {
                            if (i == 0 || i == 1)
                            {
                                ifMenuItemExists = true;
                            }
                        }
                        if (accessRightsForAllocation.Delete)
                        {
                            if (i == 2)
                            {
                                ifMenuItemExists = true;
                            }
                        }
                        if (ifMenuItemExists)
                        {
                            DayPilot.Web.Ui.MenuItem menuItem = new DayPilot.Web.Ui.MenuItem();
                            menuItem.Text = GetGlobalResourceObject("_Default", menuOptions_Language[i].Replace("'", "")) as string;//TT#144//Build 2.0.62    //TT # 829
                            // Each item posts back with its English command name, so server-side
                            // handling matches on "Cut", "Copy" or "Deallocate" whatever language
                            // is displayed.
                            menuItem.Action = DayPilot.Web.Ui.MenuItemAction.PostBack;
                            menuItem.Command = menuOptions[i];
                            Menu1.MenuItems.Add(menuItem);
                            // This flag is set in view state, so it survives postbacks. It
                            // follows the edit right: Deallocate alone leaves it false.
                            this.ViewState["EditAllocation"] = accessRightsForAllocation.Edit;
                        }
                        // Reset on each pass so one item's right does not carry over to the next
                        // index.
                        ifMenuItemExists = false;
                    }
                }
                else
                {
                    Menu1.Visible = false;
                    DayPilotScheduler1.ContextMenuID = "";
                }
            }

            if (logEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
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
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            throw;
        }
    }

    /// <summary>
    /// Functional Requirement : Build 3.6 This method gets the Employee whose tasks need to be stopped based on the comparison with
    ///                        : the the shift timings and type of leave objects along with their defalt start/end time.
    /// </summary>
    /// <param name="chkTaskStartResult">DataSet containing apt values.</param>
    /// <param name="strCompanyName">String value strCompanyName.</param>
    /// <param name="defaultStartTime">Date value  defaultStartTime.</param>
    /// <param name="defaultEndTime">Date value defaultEndTime.</param>
    public void GetBDEForStopOrders(DataSet chkTaskStartResult, string strCompanyName, DateTime defaultStartTime, DateTime defaultEndTime)
    {
        // The strCompanyName parameter hides the field of the same name, so the caller's value is
        // logged and passed on.
        methodName = className + ".GetBDEForStopOrders";

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);

            bool logEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);

            if (logEnabled)
            {
                methodInput = "Parameters - Username: " + currentUser + " strCompanyName: " + strCompanyName + " defaultStartTime: " + defaultStartTime + 
                              " defaultEndTime: " + defaultEndTime + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }

            // The work is passed to the scheduler manager with the session user, trimmed, read
            // through HttpContext rather than the page's Session.
            ResourceAllocSchedularManager objresuallocSchdlrManager = new ResourceAllocSchedularManager();
            //jira arb3929-20454 passing current user to schedular
            objresuallocSchdlrManager.BDEForStopOrders(chkTaskStartResult, strCompanyName, Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]).Trim(), defaultStartTime, defaultEndTime);

            if (logEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser + " strCompanyName: " + strCompanyName +" defaultStartTime: " + defaultStartTime +                   
                                  " defaultEndTime: " + defaultEndTime + Environment.NewLine;
                }
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            throw;
        }
    }
    #endregion Public Methods

    #region WebMethods
    /// <summary>
    /// Method to capture any javascript error.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="source"></param>
    /// <param name="lineno"></param>
    /// <param name="colno"></param>
    [WebMethod]
    public static void GetJavascriptError(string message, string source, string lineno, string colno)
    {
        // Static page method, so it cannot use the instance logging fields; it does nothing unless
        // exception logging is on.
        if (LogUtility.EnableExceptionLog)
        {
            // The script's source value is stored as the method name of the log entry.
            string methodName = source;
            // Outside an HTTP context the user is logged as an empty string.
            string currentUser = (HttpContext.Current != null) ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;

            string methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
            string innerException = "";

            // Line and column go into the stack-trace slot of the entry; the inner-exception slot
            // stays empty.
            LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_JAVASCRPT, methodInput, "", message, "lineno: " + lineno + " colno: " + colno, innerException);
        }
    }
    #endregion
}
