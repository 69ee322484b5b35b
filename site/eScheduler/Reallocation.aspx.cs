using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MELNELIN.eService.eScheduler;
using DayPilot.Web.Ui;
using DayPilot.Web.Ui.Enums;
using DayPilot.Web.Ui.Events;
using MELNELIN.eInfra.DiagnosticsSetup;
using MELNELIN.eInfra.Admin;
using MELNELIN.eInfra.Admin.DAL;
using System.Diagnostics;
using eInfra.Logging;
using eInfra.PushNotification;
using System.Linq;
using System.Web.Services;

public partial class eScheduler_Reallocation1 : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Fields
    /// <summary>
    /// Declare and initialize variable
    /// </summary>
    private DataTable table;
    /// <summary>
    /// Result of the day's technician and assignment query. Its first table has one row per
    /// assignment, or per technician with none, carrying Resource_ID, Weekly_Off, StartTime and
    /// EndTime. GetData, checkIsWeekend and BeforeCellRender read it again later in the same
    /// request, so it must be loaded first.
    /// </summary>
    private DataSet objDS;
    /// <summary>
    /// Distinct Resource_Name and Resource_ID pairs taken from objDS; each pair becomes one row of
    /// the board.
    /// </summary>
    private DataTable resources;
    /// <summary>
    /// Set only when the page is opened with a ServiceOrders query value, which also hides the link
    /// back to Allocation.aspx; the end of btnSave_Click branches on whether it is null.
    /// </summary>
    private string[] strNewServiceOrder;
    private string[] strNewServiceOrderSeg;
    private string[] strNewLineNos;
    /// <summary>
    /// Prefix for the method names written to the log by Page_Load and the DayPilot handlers; most
    /// other methods build their own full name locally.
    /// </summary>
    private string className = "eScheduler_Reallocation1";
    /// <summary>
    /// Source value passed to every instance log call made by this page.
    /// </summary>
    private string source = "Web";
    /// <summary>
    /// Board date. It stays at the DateTime default when no AllocDt query value is given, and
    /// Page_Load replaces the parsed value with Session["CalenderClickedDate"] when that is set, so
    /// a stored calendar date wins over the query string.
    /// </summary>
    private DateTime fromDate;
    private DataTable shifts;
    private string strShiftStart = string.Empty;
    private string strShiftEnd = string.Empty;
    /// <summary>
    /// Shift window of the resource whose cell is being drawn. BeforeCellRender sets both for each
    /// cell that has a shift row and reads them back in its later checks, so at any moment they
    /// hold the values of the last such cell drawn.
    /// </summary>
    private DateTime shiftStart;
    private DateTime shiftEnd;
    private DateTime lunchStart;
    private DateTime lunchEnd;
    /// <summary>
    /// Company key taken from Session["CURRENT_COMPANY_ID"] in Page_Load and passed to every
    /// back-office call on the page.
    /// </summary>
    private string strCompanyName = string.Empty;
    /// <summary>
    /// Service office of the segment being saved. Only btnSave_Click sets it, once per row, so on
    /// other requests it is still empty when GetWeeklyShifts and GetPreviousDayShift pass it.
    /// </summary>
    private string strServiceCenter = string.Empty;  
    /// <summary>
    /// Service centre list from the serviceCenterList query value, trimmed and passed unchanged to
    /// the day query.
    /// </summary>
    private string strServiceCenterList = string.Empty;
    /// <summary>
    /// Holds the AllocationOnWeekend, AllowBackorderPartAllocation, AllowResizeOrder and
    /// UpdateTechnicianInERP keys read by the handlers and the save. A key missing from it makes
    /// their ToString calls throw a NullReferenceException, which the handlers log and rethrow.
    /// </summary>
    static Hashtable htAppSetting = new Hashtable();

    private double dblShiftHours = 0.0;
    private double dblLunchHours = 0.0;

    private int noOfDays = 30;
    /// <summary>
    /// Thread culture name captured in Page_Load and put back by Page_Unload, so a culture set
    /// during the request does not carry over to the next request on that thread.
    /// </summary>
    private string strOldCulture = "";
    # endregion Fields

    /// <summary>
    /// Leave rows for the single employee ID fetched in Page_Load; BeforeCellRender paints a
    /// resource as on leave when one of these rows covers the board date.
    /// </summary>
    DataSet dsEmpLeaves = null;
    /// <summary>
    /// Organisation holiday rows for the seven days from the board date; isOrgnHoliday reduces them
    /// to one flag for the board date.
    /// </summary>
    DataSet dsOrganisationLeave = null;

    /// <summary>
    /// Filled as a side effect by CheckResourceHoliday, which also returns the same set.
    /// </summary>
    public DataSet dsHolidayView;
    /// <summary>
    /// Filled as a side effect by CheckOrganisationHoliday, which also returns the same set.
    /// </summary>
    public DataSet dsOrganisationHoliday;
    /// <summary>
    /// First "start-end" shift text of the resource on the previous day, set per cell in
    /// BeforeCellRender and compared as text with the current day's shift.
    /// </summary>
    private string prevDayShift = string.Empty;

    /// <summary>
    /// Quoted, comma-joined list of the technician IDs on the current page, built by
    /// GetAssignmentsForMechanic and sent to both shift queries, so those queries must run after
    /// it.
    /// </summary>
    private string empList = string.Empty;

    /// <summary>
    /// Localised notice texts set by ApplyCultureSpecificNames on each request; the reallocation
    /// and deallocation pairs are appended to each hdnRealloc and hdnDealloc entry sent to the
    /// parent window.
    /// </summary>
    private string DeallocMail;
    private string AllocMail;
    private string ReallocMail;
    private string FailureDeallocMail;
    private string FailureAllocMail;
    private string FailureReallocMail;

    /// <summary>
    /// Localised suffix appended to the status refusals in the handlers and to the save's summary
    /// message.
    /// </summary>
    private string RecordModifiedorDeleted;

    /// <summary>
    /// Set once per request in Page_Load; when true, BeforeCellRender paints every cell of every
    /// resource with the holiday colour.
    /// </summary>
    private bool isOrganizationHoliday;
    /// <summary>
    /// End of the previous day's shift placed on the day before the cell; the day-shift colouring
    /// compares cell times with its time of day.
    /// </summary>
    private DateTime prevDayShiftEnd;
    /// <summary>
    /// Shift rows with EMPL and SHIFTS columns for the board date and for the day before; both are
    /// refetched on each request and whenever the board data is reloaded.
    /// </summary>
    private DataTable dtWeeklyShifts;
    private DataTable dtPreviousDayShifts;

    private string strServiceOrder = string.Empty;

    /// <summary>
    /// Resource ID from the RID query value, else from Session["resourceidforleaves"]; it picks
    /// whose leave is loaded, and btnSave_Click reuses it for the technician of the row being
    /// saved.
    /// </summary>
    private string strResourceID = string.Empty;
    private string strOldResource = string.Empty;
    private string strResourceName = string.Empty;
    /// <summary>
    /// UTC text of the board date built by GetAssignmentsForMechanic and passed to the day query.
    /// </summary>
    private string strFromDate = string.Empty;
    private string EmployeeID = string.Empty;

    /// <summary>
    /// Runs on every request: checks the session, reads the query values, loads leave, holiday,
    /// assignment and shift data, and only on the first load builds the session tables; postbacks
    /// keep those tables so the DayPilot handlers keep changing the same rows.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region Local Variables
        string strMethodName = className + ".Page_Load";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        #endregion
        #region try section
        // Any failure below is logged with the user name and rethrown, so the request fails
        // instead of showing a partly built board.
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            // Trace logging needs both the global switch and this user being selected for trace
            // logging; exception logging is governed separately by EnableExceptionLog.
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            #region checking the session value
            //checking whether the session is alive or not,if not show time out message.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                // The client script closes the popups, and the return stops the load before any
                // data is read or bound.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "CloseAllPopupAfterSessionTimeout();", true);
                return;
            }
            #endregion checking the session value
            //Assigning the Event to Paging Control.
            #region Handling the Paging Event
            ucPaging.PageIndexChanged = new EventHandler<PageChangedEventArgs>(gvAllocMtx_PageIndexChanging);
            // Page size comes from Session["TotalTechnician"] and falls back to 10 when it is
            // missing or blank: "25" gives 25 and "" gives 10, while a non-numeric value makes
            // Convert.ToInt32 throw.
            ucPaging.PageSize = Session["TotalTechnician"] != null && Session["TotalTechnician"].ToString().Trim() != string.Empty ? Convert.ToInt32(Session["TotalTechnician"]) : 10;

            #endregion Handling the Paging Event

            #region to get the current company details from session
            if (Session["CURRENT_COMPANY_ID"] != null)
            {
                strCompanyName = Session["CURRENT_COMPANY_ID"].ToString();
            }
            #endregion to get the current company details from session

            #region If Querystring has called from ViewService Orders page
            if (Request.QueryString["ServiceOrders"] != null)
            {
                // A comma list such as "A,B" becomes two order numbers; the back link is hidden
                // because the page was reached from the service order view.
                strNewServiceOrder = Request.QueryString["ServiceOrders"].ToString().Split(new Char[] { ',' });
                hlnkAllocation.Visible = false;
            }
            else
            {
                // Otherwise the back link returns to Allocation.aspx with the query text stored in
                // Session["URL"] appended.
                hlnkAllocation.NavigateUrl = Page.ResolveUrl("Allocation.aspx" + Convert.ToString(Session["URL"]));
            }
            #endregion If Querystring has called from ViewService Orders page

            #region to get the Querystring.
            if (Request.QueryString["ServiceSegNos"] != null)
            {
                strNewServiceOrderSeg = Request.QueryString["ServiceSegNos"].ToString().Split(new Char[] { ',' });
            }
            if (Request.QueryString["LineNos"] != null)
            {
                strNewLineNos = Request.QueryString["LineNos"].ToString().Split(new Char[] { ',' });
            }

            #endregion to get the Querystring.

            if (Request.QueryString["RID"] != null)
            {
                strResourceID = Request.QueryString["RID"].ToString();
            }
            if (Request.QueryString["RName"] != null)
            {
                strResourceName = Request.QueryString["RName"].ToString();
            }
            if (Request.QueryString["serviceCenterList"] != null)
            {
                strServiceCenterList = Request.QueryString["serviceCenterList"].Trim().ToString();
            }

            //Get current culture
            strOldCulture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();

            //Convert alloc date to correct user culture
            #region If querystring is called by otherpage
            //retreive the From date from querystring
            if (Request.QueryString["AllocDt"] != null)
            {
                //Replace ':' with '/'
                Request.QueryString["AllocDt"].Replace(':', '/');

                //Parse into date
                fromDate = DateTime.Parse(Request.QueryString["AllocDt"].Replace(':', '/'));

                //Convert to string
                if (GetCulture() == HttpContext.GetGlobalResourceObject("_Default", "_jaJP_") as string)
                {
                    // For the Japanese user culture the date label uses an explicit year, month
                    // name, day and weekday pattern with the culture named in the resources; other
                    // cultures get the long date of the current culture.
                    lblStartDateValue.Text = fromDate.ToString("yyyy MMMM dd dddd", new CultureInfo(HttpContext.GetGlobalResourceObject("_Default", "_ja_") as string));
                }
                else
                {
                    //Display in user Culture
                    lblStartDateValue.Text = fromDate.ToLongDateString();
                }
                // The label above keeps the query-string date, while the board from here on uses
                // Session["CalenderClickedDate"] whenever it holds a value.
                fromDate = Convert.ToDateTime(Session["CalenderClickedDate"] ?? fromDate);
            }
            #endregion If querystring is called by otherpage

            //Apply Culture Specific texts
            SetMenuItemsAsPerAccessRights();
            // Must run before any handler builds a message, because it fills
            // RecordModifiedorDeleted and the mail texts, which are plain instance fields reset on
            // every request; the call before it decides the menu and the EditAllocation flag.
            ApplyCultureSpecificNames();

            // Without RID, the resource whose leave is shown is the one stored in
            // Session["resourceidforleaves"].
            if (strResourceID == string.Empty)
            {
                strResourceID = Convert.ToString(Session["resourceidforleaves"]);
            }
            // Leave and holiday data are read on every request because BeforeCellRender needs them
            // whenever the board is drawn, callbacks included.
            dsEmpLeaves = CheckResourceHoliday(fromDate, strResourceID);
            dsOrganisationLeave = CheckOrganisationHoliday(fromDate);

            #region Set the start and end date of Allocation Board
            // Gets the time only part of shift start time
            TimeSpan timeOnlyStartTime = shiftStart.TimeOfDay.Subtract(new TimeSpan(0, 0, 0));

            // Sets the Scheduler start date with sum of from date and shift start
            DayPilotScheduler1.SetScrollX(DayPilotScheduler1.StartDate.Date.AddHours(timeOnlyStartTime.TotalHours));
            // The control counts the whole day as business time; on-shift and off-shift colours
            // are set per cell in BeforeCellRender instead.
            DayPilotScheduler1.BusinessBeginsHour = 0;
            DayPilotScheduler1.BusinessEndsHour = 24;
            #endregion Set the start and end date of Allocation Board

            //Get the allocation board schedule
            GetAssignmentsForMechanic(fromDate);

            // The shift queries read empList, which the assignment load just rebuilt for the
            // current page of technicians.
            dtWeeklyShifts = GetWeeklyShifts(fromDate);

            dtPreviousDayShifts = GetPreviousDayShift(fromDate.AddDays(-1));

            // Uses dsOrganisationLeave loaded above, so it has to come after
            // CheckOrganisationHoliday.
            isOrganizationHoliday = isOrgnHoliday();

            // Bind to the dayPilot Scheduler
            if (!IsPostBack)
            {

                // The application settings are read only on the first load; htAppSetting is static
                // and shared by all requests afterwards.
                htAppSetting = (Hashtable)HttpContext.Current.Application["AppSettings"];
                // The scheduler starts at the board date; this is set only on the first load.
                DayPilotScheduler1.StartDate = fromDate;
                // The working table lives in Session so that drag, resize and menu postbacks all
                // change the same rows until the save.
                Session["ReAllocation"] = GetData();
                // Both tables start empty with the schema from SetDataTable; Deallocate menu
                // clicks add rows to Session["Deallocated"] until a save clears it or a reload
                // replaces it.
                Session["Deallocated"] = SetDataTable();
                Session["Allocation"] = SetDataTable();
            }
            table = (DataTable)Session["ReAllocation"];
            // The data source is set on every request so that handler DataBind calls redraw from
            // the current session table; only the first load binds here.
            DayPilotScheduler1.DataSource = Session["ReAllocation"];
            if (!IsPostBack)
            {
                try
                {
                    DayPilotScheduler1.DataBind();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            // set grid height and width at the loading
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", "SetHeightWidth();", true);

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }

        #endregion try section

        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            // A bare throw keeps the original stack trace after the log entry is written.
            throw;
        }

        #endregion catch section

    }
    /// <summary>
    /// method to check the weekly holiday.
    /// </summary>
    /// <param name="dayOfWeek"></param>
    /// <param name="resourceID"></param>
    /// <returns></returns>
    public Boolean checkIsWeekend(string dayOfWeek, string resourceID)
    {
        #region Local Variables

        // Returns true when dayOfWeek appears in the resource's Weekly_Off list; the move, resize,
        // paste and event-render paths use it to refuse or lock work on a day off when
        // AllocationOnWeekend is not "1".
        string className = "eScheduler_Reallocation1.checkIsWeekend";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        Boolean status = false;
        #endregion Local Variables

        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "DayOfWeek: " + dayOfWeek + Environment.NewLine + "ResourceID: " + resourceID;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            //get all the resources
            DataTable dataTable = objDS.Tables[0];
            char[] charArray = new char[] { '*' };


            // The trimmed resource ID is quoted into a DataTable filter on objDS.Tables[0], and
            // only the first matching row's Weekly_Off is read.
            string expression = "Resource_Id ='" + resourceID.Trim() + "'";
            DataRow[] row1 = dataTable.Select(expression);

            if (row1.Length > 0)
            {
                // Weekly_Off is a '*'-separated list; element 0 is skipped, so a value like
                // "*Saturday*Sunday" gives the days off.
                string[] strnew1 = row1[0]["Weekly_Off"].ToString().Split(charArray);
                for (int i = 1; i < strnew1.Length; i++)
                {
                    // Matching ignores case and surrounding spaces: "Sunday" from DayOfWeek
                    // matches " sunday" in the list; the loop keeps running after a match but the
                    // result stays true.
                    if (strnew1[i].ToLower().Trim() == dayOfWeek.ToLower().Trim())
                    {
                        status = true;
                    }
                }
            }

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "DayOfWeek: " + dayOfWeek + Environment.NewLine + "ResourceID: " + resourceID;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        };

        #endregion try section
        // False when the resource has no row or none of the listed days matches.
        return status;
    }
    /// <summary>
    /// Method to revert the culture at the end of page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Unload(object sender, EventArgs e)
    {
        // Restores the culture captured in Page_Load; a failure here is logged and rethrown.
        try
        {
            //Revert culture to older one
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strOldCulture);
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string className = "eScheduler_Reallocation1.Page_UnLoad";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

    }

    #region EVENTS

    /// <summary>
    /// Drag and drop redirect
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_EventMove(object sender, EventMoveEventArgs e)
    {
        // Handles a drag: checks the session, the weekly day off, back-ordered parts and the order
        // status in that order, and only then writes the new start, end and resource into the
        // session table and redraws the board.
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "CloseAllPopupAfterSessionTimeout();", true);
            }
            else
            {
                #region to avoid the drag when shifted to other resource
                // Any AllocationOnWeekend value other than "1" enforces the technicians' weekly
                // days off.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    // The weekday of the new end is checked, so a move that ends on the
                    // technician's weekly day off is ignored silently.
                    String day = Convert.ToString(Convert.ToDateTime(e.NewEnd).DayOfWeek);

                    if (checkIsWeekend(day, e.NewResource))
                        return;
                }
                #endregion to avoid the drag when shifted to other resource
                #region AllowBackorderPartAllocation
                // With AllowBackorderPartAllocation "0", a row whose Total_Parts_Short is above
                // zero cannot be moved; a DBNull count lets the move through.
                if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["Total_Parts_Short"] != DBNull.Value && Convert.ToInt32(dr["Total_Parts_Short"]) > 0)
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = "Select and drop should not be allowed as" + Convert.ToString(dr["order"]) + "orders having the back ordered parts line";
                        // The full update sends the message to the client together with the board
                        // before returning.
                        DayPilotScheduler1.Update(lblErrorMessage.Text, CallBackUpdateType.Full);//added extra to restrict the Drag
                        return;
                    }
                }
                #endregion AllowBackorderPartAllocation
                #region AllowResizeOrder
                // With AllowResizeOrder "true", SOStatus is tested by substring: text containing
                // "40" or "50" (Started or Stopped in GetData's mapping) gets its own message, and
                // anything else without "10" (Unactioned) is refused as well, so only a status
                // containing "10" and neither "40" nor "50" can move.
                if (htAppSetting["AllowResizeOrder"].ToString().ToLower() == "true")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["SOStatus"] != null)
                    {
                        if (dr["SOStatus"].ToString().Contains("40"))
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            DayPilotScheduler1.Update(lblErrorMessage.Text, CallBackUpdateType.Full);//added extra to restrict the Drag
                            return;
                        }
                        else if (dr["SOStatus"].ToString().Contains("50"))
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            DayPilotScheduler1.Update(lblErrorMessage.Text, CallBackUpdateType.Full);//added extra to restrict the Drag
                            return;
                        }
                        else if (!dr["SOStatus"].ToString().Contains("10"))
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            DayPilotScheduler1.Update(lblErrorMessage.Text, CallBackUpdateType.Full);//added extra to restrict the Drag
                            return;
                        }
                    }
                }
                else
                {
                    // Without the resize setting only a status containing "10" may move; here the
                    // message is set but no update is sent before the return.
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["SOStatus"] != null)
                    {
                        if (!dr["SOStatus"].ToString().Contains("10"))
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            return;
                        }
                    }

                }
                #endregion AllowResizeOrder

                // EditAllocation is put in ViewState by SetMenuItemsAsPerAccessRights; without it
                // the row is left as it was and the rebind below redraws the unchanged table.
                if (ViewState["EditAllocation"] != null && (bool)ViewState["EditAllocation"])
                {

                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null)
                    {
                        // Both the new start and the new end must be today or later by date: a
                        // drop starting yesterday is refused, while one starting late today and
                        // ending tomorrow passes.
                        if (Convert.ToDateTime(e.NewStart).Date >= DateTime.Now.Date)
                        {
                            if (Convert.ToDateTime(e.NewEnd).Date >= DateTime.Now.Date)
                            {
                                // The new resource is written along with the times, so a drop onto
                                // another technician reassigns the order; the row's Original
                                // version keeps the old resource for the save.
                                dr["start"] = e.NewStart;
                                dr["end"] = e.NewEnd;
                                dr["resource"] = e.NewResource;
                                // A moved row is saved as a change, a new ("today") row stays new.
                                if (!dr["status"].ToString().Equals("today"))
                                    dr["status"] = "changed";
                            }
                            else
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;
                            }
                        }
                        else
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;
                        }
                    }
                }
                // The board is rebound and updated even after a refused date, so the event is
                // redrawn from its unchanged row.
                DayPilotScheduler1.DataBind();
                DayPilotScheduler1.Update();
            }


        }
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".DayPilotScheduler1_EventMove";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section

    }
    /// <summary>
    /// Drag and drop resize
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_EventResize(object sender, EventResizeEventArgs e)
    {
        // Handles a drag on an event's edge: the same session, weekend and back-order checks as a
        // move but no order status check, and only start and end change because the resource stays
        // the same.
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "CloseAllPopupAfterSessionTimeout();", true);
            }
            else
            {
                #region to avoid the drag when shifted to other resource
                // Only the weekday of the new end is tested, on the event's own resource, so
                // stretching from a day off into a working day passes.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    String day = Convert.ToString(Convert.ToDateTime(e.NewEnd).DayOfWeek);

                    if (checkIsWeekend(day, e.Resource))
                        return;
                }
                #endregion to avoid the drag when shifted to other resource

                #region AllowBackorderPartAllocation
                if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["Total_Parts_Short"] != DBNull.Value && Convert.ToInt32(dr["Total_Parts_Short"]) > 0)
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = "Changes in scheduled start/End time won’t be allowed as " + Convert.ToString(dr["order"]) + " orders having the back ordered parts line";
                        DayPilotScheduler1.Update(lblErrorMessage.Text, CallBackUpdateType.Full);//added extra to restrict the Drag
                        return;
                    }
                }

                #endregion AllowBackorderPartAllocation
                if (ViewState["EditAllocation"] != null && (bool)ViewState["EditAllocation"])
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null)
                    {
                        // Start and end are written without the today-or-later date test that a
                        // move applies.
                        dr["start"] = e.NewStart;
                        dr["end"] = e.NewEnd;
                        if (!dr["status"].ToString().Equals("changed") && !dr["status"].ToString().Equals("today"))//added "dr[status]==today" to allow make today allocation changes to reflect immediately after resize or drag of records
                            dr["status"] = "changed";
                    }

                }
                DayPilotScheduler1.DataBind();
                DayPilotScheduler1.Update();
            }


        }


        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".DayPilotScheduler1_EventResize";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section

    }
    /// <summary>
    /// method to disable the task in weekend and then to apply the color for today date records 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_BeforeEventRender(object sender, BeforeEventRenderEventArgs e)
    {
        try
        {
            // Runs for each event while the board is drawn; with an expired session only the
            // tooltip step below still runs.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "CloseAllPopupAfterSessionTimeout();", true);
            }
            else
            {
                // An event whose start falls on its column resource's weekly day off loses click,
                // right-click, move and resize.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    String day = Convert.ToString(e.Start.DayOfWeek);

                    if (checkIsWeekend(day, e.ColumnId))
                    {
                        e.EventRightClickEnabled = false;
                        e.EventResizeEnabled = false;
                        e.EventMoveEnabled = false;
                        e.EventClickEnabled = false;
                    }
                }
                // isTodayAllocation finds the row by the event value, which is the row id; pasted
                // copies still marked "today" get the gradient background until the save clears
                // their status.
                if (isTodayAllocation(e.Value))
                {

                    e.BackgroundImage = "../Images/gradient.jpg";
                    e.BackgroundRepeat = "repeat-x";
                }


            }
            // When the event carries tag values, its toolTip tag becomes the hover text; GetData
            // builds that text per row.
            if (e.Tag.Count != 0)
            {
                e.ToolTip = e.Tag["toolTip"];
            }

        }
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".DayPilotScheduler1_BeforeEventRender";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section

    }

    /// <summary>
    /// Change colors for shift hours
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_BeforeCellRender(object sender, BeforeCellRenderEventArgs e)
    {

        #region try section
        // Colours one cell of one resource: first on-shift versus off-shift from the day's and the
        // previous day's shift text, then leave, organisation holiday and weekly day off, each
        // later step overriding the colour set before it.
        try
        {
            // Only original, unmodified rows of the shift tables are looked at, filtered by the
            // cell's resource in the EMPL column.
            DataView resourceDataView = new DataView(dtWeeklyShifts, "EMPL='" + e.ResourceId.Trim() + "'", string.Empty, DataViewRowState.OriginalRows);
            DataView resourcePrevDataView = new DataView(dtPreviousDayShifts, "EMPL='" + e.ResourceId.Trim() + "'", string.Empty, DataViewRowState.OriginalRows);

            string strShiftStart = "";
            string strShiftEnd = "";
            string strShift = "";
            string strdoesApply = "";
            Boolean endsOnNextDay = false;

            if (resourceDataView.ToTable().Rows.Count > 0)
            {
                // SHIFTS holds '~'-separated entries and only the first "start-end" pair is used:
                // "08:00-17:00~..." gives a start of 08:00 and an end of 17:00, placed on the
                // cell's date.
                string strShiftName = resourceDataView.ToTable().Rows[0]["SHIFTS"].ToString();
                strShift = strShiftName.Split('~')[0];

                strShiftStart = (strShift.Split('-')[0]);
                strShiftEnd = (strShift.Split('-')[1]);

                String time = Convert.ToDateTime(strShiftStart).AddMinutes(-1).ToShortTimeString();
                String time2 = Convert.ToDateTime(strShiftEnd).AddMinutes(-1).ToShortTimeString();

                shiftStart = Convert.ToDateTime(e.Start.ToShortDateString() + " " + strShift.Split('-')[0]);
                shiftEnd = Convert.ToDateTime(e.Start.ToShortDateString() + " " + strShift.Split('-')[1]);

                // A shift whose end time is earlier than its start runs into the next day, so 24
                // hours are added to its length: 22:00-06:00 gives 8 hours and ends at 06:00 of
                // the next day.
                String difference = shiftEnd.Subtract(shiftStart).TotalHours.ToString();

                Double val = Convert.ToDouble(difference);
                if (val < 0)
                    val += 24;

                // The start is rebuilt from the cell date and the end from the start plus the
                // corrected length; for 08:00-17:00 that is 9 hours ending on the same day.
                DateTime dtFirst = Convert.ToDateTime(e.Start.ToShortDateString() + " " + strShift.Split('-')[0]);
                DateTime dtEnd = dtFirst.AddHours(val);

                shiftStart = dtFirst;
                shiftEnd = dtEnd;
                endsOnNextDay = false;
            }

            // The previous day's first shift pair is kept as text for comparison with today's
            // pair.
            if (resourcePrevDataView.ToTable().Rows.Count > 0)
            {
                prevDayShift = resourcePrevDataView.ToTable().Rows[0]["SHIFTS"].ToString().Split('~')[0];

            }

            if (strShiftStart == "" || strShiftEnd == "")
            {
                #region when no shift found then after the logic fetching the shift according to work week entered while updating or saving the new employee.

                DataView dt = objDS.Tables[0].DefaultView;
                dt.RowFilter = "Resource_ID='" + e.ResourceId + "'";


                DataTable dataTable = dt.ToTable();
                string startHours = dataTable.Rows[0]["StartTime"].ToString().Trim();
                string endHours = dataTable.Rows[0]["EndTime"].ToString().Trim();

                int startLength = startHours.Length;
                int endLength = endHours.Length;

                if (startHours != "" && endHours != "" && (startHours != "0" || endHours != "0"))
                {

                    // Start and end times are in HHmm form with no leading zero handling; one or
                    // two digits mean whole hours, e.g. "8" becomes "800" and then "8:00".
                    if (startLength == 1)
                        startHours = startHours + "000";
                    else if (startLength == 2)
                        startHours = startHours + "00";

                    if (endLength == 1)
                        endHours = endHours + "000";
                    else if (endLength == 2)
                        endHours = endHours + "00";

                    string x, y, z;

                    x = startHours.Remove(startHours.Length - 2);
                    y = startHours.ToString().Substring(startHours.Length - 2);
                    z = x + ":" + y;

                    string strDefaultShiftStart = Convert.ToDateTime(z).AddMinutes(-1).ToShortTimeString();

                    x = endHours.Remove(endHours.Length - 2);
                    y = endHours.Substring(endHours.Length - 2);
                    z = x + ":" + y;

                    string strDefaultShiftEnd = Convert.ToDateTime(z).AddMinutes(-1).ToShortTimeString();
                }

                #endregion

            }
            else
            {
                endsOnNextDay = false;
                // Comparing the date parts of the corrected window tells a night shift, whose end
                // moved to the next day, from a day shift.
                if (Convert.ToDateTime(shiftStart).ToShortDateString() != Convert.ToDateTime(shiftEnd).ToShortDateString())
                {
                    endsOnNextDay = true;
                }

                // For a night shift equal to yesterday's, strdoesApply becomes "true" so the whole
                // window shows as shift time, and prevDayShiftEnd is yesterday's date with the
                // shared end time.
                if (endsOnNextDay)
                {
                    if (fromDate.ToShortDateString() != e.Start.ToShortDateString())
                    {
                        if (strShift == prevDayShift)
                        {
                            strdoesApply = "true";
                            prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + prevDayShift.Split('-')[1]);
                        }


                    }
                    else
                    {
                        if (strShift == prevDayShift)
                        {
                            strdoesApply = "true";
                            prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + prevDayShift.Split('~')[0].Split('-')[1]);
                        }
                    }


                }
                else
                {
                    // For a day shift that differs from yesterday's, strdoesApply becomes "false"
                    // and prevDayShiftEnd holds yesterday's end time, so the check below can
                    // colour today's cells before that time.
                    if (fromDate.ToShortDateString() != e.Start.ToShortDateString())
                    {
                        if (strShift != prevDayShift)
                        {
                            strdoesApply = "false";
                            prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + prevDayShift.Split('-')[1]);
                        }

                    }
                    else
                    {
                        if (strShift != prevDayShift)
                        {
                            strdoesApply = "false";
                            prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + prevDayShift.Split('~')[0].Split('-')[1]);
                        }
                    }
                }
            }

            // Every cell starts with the off-shift grey; any shift colouring below needs the
            // ShiftHours setting to be exactly "1".
            e.BackgroundColor = "#E0E0E0";

            if (!endsOnNextDay)
            {
                e.BackgroundColor = "#E0E0E0";
                if (strdoesApply == "false")
                {
                    // Carry-over from a different previous shift: with yesterday 22:00-06:00 and
                    // today 08:00-17:00, a 05:00 cell lies before 06:00 and shows as shift time.
                    if (e.Start < Convert.ToDateTime(e.Start.ToShortDateString() + " " + prevDayShiftEnd.ToShortTimeString()) && BasePage.AppSettings["ShiftHours"] != null && BasePage.AppSettings["ShiftHours"].ToString() == "1")
                    {

                        e.BackgroundColor = "#669933";
                    }
                }
                // Day shift window: a cell counts when its start is after one minute before the
                // shift start and before the shift end, tested both by time of day and by full
                // date; for 08:00-17:00 the 08:00 cell passes and the 17:00 cell does not.
                if (e.Start > Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString()) &&
                     e.Start < Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.ToShortTimeString()) &&
                     e.Start >= shiftStart.AddMinutes(-1) && e.Start <= shiftEnd
                     && BasePage.AppSettings["ShiftHours"] != null && BasePage.AppSettings["ShiftHours"].ToString() == "1")
                {
                    e.BackgroundColor = "#669933";
                }
            }
            else
            {
                // Night shift: only cells that are both at or before one minute before the start
                // and at or after the end are excluded; for 22:00-06:00 a 12:00 cell is excluded,
                // while 23:00 and 03:00 cells pass.
                if (!(e.Start <= Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString())
                     && e.Start >= Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.ToShortTimeString())))
                {
                    // When yesterday had the same night shift, every passing cell is shift time.
                    if (strdoesApply == "true")
                    {
                        if (BasePage.AppSettings["ShiftHours"] != null && BasePage.AppSettings["ShiftHours"].ToString() == "1")
                        {

                            e.BackgroundColor = "#669933";
                        }
                    }
                    else
                    {
                        e.BackgroundColor = "#E0E0E0";
                        // Otherwise the full date-time window decides, so early-morning cells
                        // before tonight's start stay grey; for 22:00-06:00 a 03:00 cell is before
                        // 21:59 on the same date and stays grey.
                        if (e.Start >= shiftStart.AddMinutes(-1) && e.Start <= shiftEnd
                         && BasePage.AppSettings["ShiftHours"] != null && BasePage.AppSettings["ShiftHours"].ToString() == "1")
                        {
                            e.BackgroundColor = "#669933";
                        }
                    }
                }
            }

            // Second pass for day shifts: unless strdoesApply is "false", any cell outside the
            // span from one minute before the start to one minute before the end goes back to
            // grey; for 08:00-17:00 a 17:00 cell is reset.
            if (!endsOnNextDay)
            {
                if (!(strdoesApply == "false" || (e.Start >= Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString())
                && e.Start <= Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.AddMinutes(-1).ToShortTimeString()))))
                {
                    e.BackgroundColor = "#E0E0E0";
                }
            }
            else
            {
                // Night shift gap: cells strictly between one minute before the end and one minute
                // before the start are grey; for 22:00-06:00 a 12:00 cell is reset and a 05:00
                // cell is not.
                if (e.Start < Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString()) &&
                        e.Start > Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.AddMinutes(-1).ToShortTimeString()))
                {
                    e.BackgroundColor = "#E0E0E0";
                }
            }

            //Color Leaves


            CultureInfo culture = CultureInfo.InvariantCulture;

            // Leave is tested against the board date rather than the cell time, so one covering
            // leave row paints every cell of that resource; the stored dates are parsed with the
            // invariant culture.
            if (dsEmpLeaves != null)
            {
                if (dsEmpLeaves.Tables[0].Rows.Count > 0)
                {
                    EnumerableRowCollection<DataRow> query =
                    from r in dsEmpLeaves.Tables[0].AsEnumerable()
                    where (
                                  r.Field<String>("Employee_Id").Trim() == e.ResourceId.Trim() &&
                                  DateTime.Parse(r.Field<String>("Holiday_FromDate"), culture) <= fromDate &&
                                  DateTime.Parse(r.Field<String>("Holiday_ToDate"), culture) >= fromDate

                     )
                    select r;



                    if (query.Any())
                    {
                        e.BackgroundColor = "#ffd0d7";
                    }
                }
            }

            //Organisation Leaves
            if (isOrganizationHoliday == true)
            {
                // The organisation holiday colour overrides any leave or shift colour, for all
                // resources.
                e.BackgroundColor = "#ffd0d7";
            }

            // The weekly day off is checked last, so its darker grey wins over leave and holiday
            // colours; like the leave test it uses the board date's weekday, not the cell's.
            if (objDS != null)
            {
                DataTable dataTableWeek = objDS.Tables[0];
                char[] charArray = new char[] { '*' };
                string expressionWeek = "Resource_Id ='" + e.ResourceId.Trim() + "'";
                DataRow[] rowOff = dataTableWeek.Select(expressionWeek);

                if (rowOff.Length > 0)
                {
                    string[] strnew1 = rowOff[0]["Weekly_Off"].ToString().Split(charArray);
                    for (int i = 1; i < strnew1.Length; i++)
                    {
                        if (strnew1[i].ToLower().Trim() == fromDate.DayOfWeek.ToString().ToLower().Trim())
                        {
                            e.BackgroundColor = "#c7c7c7";
                        }
                    }
                }
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".DayPilotScheduler1_BeforeCellRender";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }
        #endregion catch section
    }
    /// <summary>
    /// To cut/copy/deallocate the tasks in multiple resource
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_EventMenuClick(object sender, EventMenuClickEventArgs e)
    {
        // Handles Cut, Copy and Deallocate from the event context menu; Cut and Copy only fill the
        // hdnCopy clipboard, and the paste happens later in TimeRangeSelected.
        try
        {
            lblErrorMessage.Text = string.Empty;

            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "CloseAllPopupAfterSessionTimeout();", true);
            }
            else
            {
                #region AllowBackorderPartAllocation
                // The back-order rule blocks Cut and Copy but never Deallocate.
                if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0" && e.Command != "Deallocate")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["Total_Parts_Short"] != DBNull.Value && Convert.ToInt32(dr["Total_Parts_Short"]) > 0)
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = "Cut/Copy action won’t be allowed as " + Convert.ToString(dr["order"]) + "orders having the back ordered parts line";
                        DayPilotScheduler1.Update(lblErrorMessage.Text, CallBackUpdateType.Full);//added extra to restrict the Drag
                        return;
                    }
                }
                #endregion AllowBackorderPartAllocation
                if (e.Command == "Deallocate")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null)
                    {
                        // A "today" row is a copy not yet saved, so it is only removed from the
                        // board and never sent to the back office for deallocation.
                        if (!dr["status"].ToString().Equals("today"))//to make deallocate phycically appear for only today's record
                            AddToDeallocateTable(dr);
                        // Rows.Remove takes the row out of the table rather than marking it
                        // deleted, so it leaves the board and never reaches the save's status
                        // query; the deallocation itself is carried only by
                        // Session["Deallocated"].
                        table.Rows.Remove(dr);
                    }
                    DayPilotScheduler1.DataBind();
                    DayPilotScheduler1.Update();
                }

                // Cut is refused for the same order statuses as a move: text containing "40" or
                // "50", or text without "10"; the message shows the event's date.
                if (e.Command == "Cut")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    // The third clipboard field comes from column position 3, which in GetData's
                    // order is oldEnd, and position 9 is Total_Parts_Short; a cut paste reads only
                    // fields 0, 1, 3 and 4.
                    if (dr != null)
                    {
                        DataRow dr1 = table.Rows.Find(e.Value);
                        if (dr1 != null && dr1["SOStatus"] != null)
                        {
                            if (dr1["SOStatus"].ToString().Contains("40"))
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + Convert.ToString(dr1["order"]) + " (" + e.Start.ToShortDateString() + "). " + RecordModifiedorDeleted;
                                return;
                            }
                            else if (dr1["SOStatus"].ToString().Contains("50"))
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string) + " " + Convert.ToString(dr1["order"]) + " (" + e.Start.ToShortDateString() + "). " + RecordModifiedorDeleted;
                                return;
                            }
                            else if (!dr1["SOStatus"].ToString().Contains("10"))
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + Convert.ToString(dr1["order"]) + " (" + e.Start.ToShortDateString() + "). " + RecordModifiedorDeleted;
                                return;
                            }
                        }
                        // The clipboard holds command|id|order|start|end|resource|parts short;
                        // TimeRangeSelected splits it on '|' at these same positions.
                        hdnCopy.Value = e.Command + "|" + e.Value + "|" + dr[3].ToString() + "|" + e.Start + "|" + e.End + "|" + e.ResourceId + "|" + Convert.ToInt32(dr[9]);
                    }
                }
                // Copy stores the order text from column position 4 and the parts count from
                // position 9 of GetData's column order; the paste builds a new row from them.
                if (e.Command == "Copy")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null)
                    {
                        hdnCopy.Value = e.Command + "|" + e.Value + "|" + dr[4].ToString() + "|" + e.Start + "|" + e.End + "|" + e.ResourceId + "|" + dr[9].ToString();
                    }
                    else
                    {
                        hdnCopy.Value = e.Command + "|" + e.Value + "|" + e.Text + "|" + e.Start + "|" + e.End + "|" + e.ResourceId + "|" + dr[9].ToString();
                    }
                }

            }

        }
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".DayPilotScheduler1_EventMenuClick";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }

    /// <summary>
    /// To copy the tasks in multiple resource
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_TimeRangeSelected(object sender, TimeRangeSelectedEventArgs e)
    {
        // Pastes the clipboard into the selected cell range: Copy adds a new unsaved row, Cut
        // moves the original row, and the clipboard is emptied after one paste.
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "CloseAllPopupAfterSessionTimeout();", true);
            }
            else
            {
                #region to avoid the drag when shifted to other resource
                // The weekend rule checks the start weekday of the selected range on the target
                // resource.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    String day = Convert.ToString(e.Start.DayOfWeek);

                    if (checkIsWeekend(day, e.ColumnId))
                        return;
                }
                #endregion to avoid the drag when shifted to other resource
                // An empty clipboard makes a range selection do nothing, not even a redraw.
                if (hdnCopy.Value != string.Empty)
                {
                    // Start and end were written into the clipboard as current-culture date text
                    // and are parsed back here with the same culture.
                    string[] Copy = hdnCopy.Value.Split('|');
                    // The pasted event keeps the copied length; for example, a 9:00-11:30 copy
                    // dropped at 14:00 ends at 16:30.
                    TimeSpan diff = Convert.ToDateTime(Copy[4]).Subtract(Convert.ToDateTime(Copy[3]));
                    // Both the selected start and end must be today or later by date, as for a
                    // move.
                    if (Convert.ToDateTime(e.Start).Date >= DateTime.Now.Date)
                    {
                        if (Convert.ToDateTime(e.End).Date >= DateTime.Now.Date)
                        {
                            lblErrorMessage.Text = string.Empty;
                            if (Copy[0].ToString().Equals("Copy"))
                            {
                                // A copy gets a fresh Guid key and status "today", so the save
                                // allocates it as new; its lineNo, oldStart, oldEnd and tooltip
                                // stay empty.
                                DataRow dr = table.NewRow();
                                dr["id"] = Guid.NewGuid();
                                dr["order"] = Copy[2].ToString();
                                dr["Total_Parts_Short_Message"] = Copy[2].ToString();
                                dr["start"] = e.Start;
                                dr["end"] = e.Start.AddHours(diff.TotalHours);
                                dr["resource"] = e.ColumnId;
                                // Status "today" also makes BeforeEventRender draw the gradient
                                // and keeps Deallocate from sending the copy to the back office.
                                dr["status"] = "today";
                                // SOStatus "10" lets the new copy pass the move and cut status
                                // checks as Unactioned.
                                dr["SOStatus"] = "10";
                                dr["Total_Parts_Short"] = Convert.ToInt32(Copy[6]);
                                table.Rows.Add(dr);
                            }
                            if (Copy[0].ToString().Equals("Cut"))
                            {
                                // The cut row is moved, not duplicated; for a loaded row its
                                // Original version still holds the stored resource and times that
                                // the reallocation needs.
                                DataRow dr = table.Rows.Find(Copy[1]);
                                if (dr != null)
                                {
                                    dr["start"] = e.Start;
                                    dr["end"] = e.Start.AddHours(diff.TotalHours);
                                    dr["resource"] = e.ColumnId;
                                    if (!dr["status"].ToString().Equals("today"))
                                        dr["status"] = "changed";
                                }
                                else
                                {
                                    // When paging, Search or Fetch all has reloaded the table, a cut
                                    // row is looked up in the previous table kept in
                                    // ReAllocationPrev.
                                    DataTable Deallocated = (DataTable)Session["ReAllocationPrev"];
                                    DataRow ddr = Deallocated.Rows.Find(Copy[1]);
                                    if (ddr != null)
                                    {
                                        // ImportRow keeps the row's state and both its original
                                        // and current values, so the save still sees the resource
                                        // the assignment was stored under.
                                        table.ImportRow(ddr);
                                        DataRow dr1 = table.Rows.Find(Copy[1]);
                                        dr1["start"] = e.Start;
                                        dr1["end"] = e.Start.AddHours(diff.TotalHours);
                                        dr1["resource"] = e.ColumnId;
                                        if (!dr1["status"].ToString().Equals("today"))
                                            dr1["status"] = "changed";

                                    }
                                }
                            }
                        }
                        else
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;
                        }
                    }
                    else
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;
                    }
                    // The board is redrawn for refused dates too, so the error label appears with
                    // the unchanged board.
                    DayPilotScheduler1.DataBind();
                    DayPilotScheduler1.Update();
                    // Emptying the clipboard means one Cut or Copy gives exactly one paste.
                    hdnCopy.Value = string.Empty;
                }
            }

        }
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".DayPilotScheduler1_TimeRangeSelected";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section

    }

    /// <summary>
    /// Method to check if the allocation date is an organisation holiday
    /// </summary>
    /// <returns></returns>
    public Boolean isOrgnHoliday()
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.isOrgnHoliday";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        Boolean status = false;

        #endregion
        #region try section

        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            // Holiday_FromDate and Holiday_ToDate are text parsed with the invariant culture, so
            // they must be stored in a form it reads, such as month/day/year.
            CultureInfo culture = CultureInfo.InvariantCulture;

            // The range is inclusive at both ends and is compared with fromDate including its time
            // of day.
            EnumerableRowCollection<DataRow> query =
     from r in dsOrganisationLeave.Tables[0].AsEnumerable()
     where (
                   DateTime.Parse(r.Field<String>("Holiday_FromDate"), culture) <= fromDate &&
                   DateTime.Parse(r.Field<String>("Holiday_ToDate"), culture) >= fromDate

      )
     select r;



            if (query.Any())
            {
                status = true;
            }
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section

        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
        return status;
    }
    /// <summary>
    /// Paging Action
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvAllocMtx_PageIndexChanging(object sender, PageChangedEventArgs e)
    {
        // Binds the Records of One page at a time
        #region try section
        try
        {
            // The pager control is the sender; its page, section and size are copied onto ucPaging
            // before the reload so the query fetches the chosen page.
            int section = (sender as UserControls_GridPagingControl).CurrentPage;

            // Stores the Current Page according to which submit is done.
            ucPaging.CurrentPage = section;

            // Retreives the Current Section Number.
            int currentSection = (sender as UserControls_GridPagingControl).CurrentSection;

            // Stores the Current Section according to which submit is done.
            ucPaging.CurrentSection = currentSection;

            //Get PageSize
            int pagesize = (sender as UserControls_GridPagingControl).PageSize;

            //Set the Paging control pagesize
            ucPaging.PageSize = pagesize;

            // The current page's table is kept so that a row cut before paging can still be pasted
            // on the new page.
            Session["ReAllocationPrev"] = null;
            Session["ReAllocationPrev"] = Session["ReAllocation"];
            // The reload rebuilds objDS, the board rows and empList for the new page before the
            // shift tables are fetched.
            GetAssignmentsForMechanic(fromDate);

            dtWeeklyShifts = GetWeeklyShifts(fromDate);

            dtPreviousDayShifts = GetPreviousDayShift(fromDate.AddDays(-1));

            // Bind to the dayPilot Scheduler
            {
                Session["ReAllocation"] = GetData();
                // A new Deallocated table drops deallocations not yet saved, and the new
                // ReAllocation table drops unsaved moves; Session["Allocation"] is left as it was.
                Session["Deallocated"] = SetDataTable();

            }
            table = (DataTable)Session["ReAllocation"];
            DayPilotScheduler1.DataSource = Session["ReAllocation"];
            DayPilotScheduler1.DataBind();
        }
        #endregion try section

        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                //Logic to handle the Exception
                string strMethodName = className + ".gvAllocMtx_PageIndexChanging";
                string strUserName = Convert.ToString(Session["CURRENT_USER"]);
                string strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }
    /// <summary>
    /// Allocate/Deallocate the task
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        #region Local Variables
        string className = "eScheduler_Reallocation1.btnSave_Click";
        string strSource = string.Empty;
        string strUserName = string.Empty;

        #endregion
        #region try section

        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }



            // Highest assignment line fetched just before a new allocation; the new line number is
            // reported as this plus 10.
            int maxAssignLine = 0;
            double activityHours = 0;
            DateTime startDate, endDate;
            // Becomes non-zero when a start/stop check or task check blocks the row, which skips
            // its reallocation or deallocation.
            int isShiftHoursVar = 0;
            DataSet dtCheckedResult = null;
            ResourceAllocSchedularDAL resDAL = new ResourceAllocSchedularDAL();

            // Collects refusal texts across all rows; any text at all replaces the parent-window
            // callback with the error label.
            string StringCrosscheck = "";
            // Maps the order key "SO-Seg" to a comma-ended list of reported line numbers and is
            // stored in Session["lsthdnAlloc"].
            Dictionary<string, string> lstProperty = new Dictionary<string, string>();
            // The hidden fields are rebuilt for each save, so they list only this save's actions.
            hdnAlloc.Value = hdnDealloc.Value = hdnRealloc.Value = "";

            // Only rows whose status is "today" (copied in), "changed" (moved, resized or pasted)
            // or otherwise non-empty are saved; rows left with an empty status are skipped, so
            // clearing the status is what marks a row as saved.
            DataRow[] rows = table.Select("status <>''");

            ResourceAllocSchedularManager resObj = new ResourceAllocSchedularManager();

            MELNELIN.eService.eScheduler.ServiceOrderSegment so = new MELNELIN.eService.eScheduler.ServiceOrderSegment();
            string strResizeStatus = string.Empty;
            Boolean blnErrorExceedShifts = false;
            // The UpdateTechnicianInERP setting, lower-cased, is passed to each allocate,
            // reallocate and deallocate call.
            string notifyBy = Convert.ToString(htAppSetting["UpdateTechnicianInERP"]).ToLower();
            // Each row is sent to the back office on its own, so a return part-way through leaves
            // earlier rows saved and later ones still marked.
            for (int i = 0; i < rows.Length; i++)
            {
                // The order text is "SO-Segment" as built in GetData, so order[1] is the segment
                // number; an order text without a hyphen would make order[1] throw here.
                string[] order = rows[i]["order"].ToString().Split('-');
                isShiftHoursVar = 0;
                strResizeStatus = string.Empty;
                MELNELIN.eService.eScheduler.ServiceOrderSegmentManager so1 = new MELNELIN.eService.eScheduler.ServiceOrderSegmentManager();
                // The segment details supply the service office used for the line lookup, the
                // calls and the notifications; Int32.Parse turns segment text such as "02" into 2.
                so = so1.GetServiceOrderSegmentDetails(strCompanyName, order[0], Int32.Parse(order[1]), "");

                strServiceCenter = so.ServiceOfficeID.Trim();
                startDate = Convert.ToDateTime(rows[i]["start"].ToString());
                endDate = Convert.ToDateTime(rows[i]["end"].ToString());
                // Activity hours are the fractional length, e.g. 09:00 to 11:30 gives 2.5.
                activityHours = endDate.Subtract(startDate).TotalHours;
                // This line number is used only in the notification records of a reallocation.
                int maxAssignLineNo = resDAL.GetMaxAssignmentLine(strCompanyName, strServiceCenter, order[0], "");

                #region logic for allocation for today
                // A "today" row is a copy pasted in TimeRangeSelected; it has no assignment line
                // yet, so it is allocated as new rather than reallocated.
                if (rows[i]["status"].ToString().Equals("today"))
                {
                    DataSet dtSegStatus = null;
                    dtSegStatus = resObj.CheckSegmentStatus(strCompanyName, order[0], order[1], "");
                    // Credit and estimate blocks stop the whole save with a return, so rows after
                    // this one are not processed and their statuses stay as they were.
                    if (dtSegStatus.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() == "Yes")
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForCreditMsg_") as string + " " + order[0] + "-" + order[1] + ".";
                        return;
                    }
                    else if (dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() == "Yes" || dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() == "Yes")
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimateMsg_") as string + " " + order[0] + "-" + order[1] + ".";
                        return;
                    }

                    else if (dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15" || dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                    {
                        if (dtSegStatus.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() != "Yes" && dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() != "Yes" && dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() != "Yes")
                        {

                            maxAssignLine = resObj.FetchMaxAssignmentLine(strCompanyName, strServiceCenter, order[0].ToString());
                            // The allocation is sent with the row's current resource and times;
                            // the two empty strings are passed as they stand.
                            resObj.AllocateServiceSegment(strCompanyName, strServiceCenter, order[0], Int32.Parse(order[1]), rows[i]["resource"].ToString(), startDate, endDate, activityHours, string.Empty, string.Empty, notifyBy);
                            // Clearing the status keeps the reallocation block below from handling
                            // the same row and keeps later saves from allocating it again.
                            rows[i]["status"] = string.Empty;
                            // strResourceID now names the technician of this allocation and is
                            // read for the hidden-field entry and the push.
                            strResourceID = rows[i]["resource"].ToString().Trim();
                            if (!lstProperty.ContainsKey(order[0] + "-" + Int32.Parse(order[1])))
                            {
                                // The new line number is taken as the fetched maximum plus 10; for
                                // example, a maximum of 30 gives line 40 for this allocation.
                                hdnAlloc.Value += order[0] + "-" + Int32.Parse(order[1]) + "~" + strResourceID.Trim() + "~" + (maxAssignLine + 10) + "#";
                                lstProperty.Add(order[0] + "-" + Int32.Parse(order[1]), (maxAssignLine + 10) + ",");
                            }
                            else
                            {
                                // A second allocation of the same order in one save appends
                                // another line number to the same entry, e.g. "40,40," when the
                                // maximum was fetched again unchanged.
                                lstProperty[order[0] + "-" + Int32.Parse(order[1])] = lstProperty[order[0] + "-" + Int32.Parse(order[1])] + (maxAssignLine + 10).ToString() + ",";
                            }
                            if (lstProperty != null)
                            {
                                Session["lsthdnAlloc"] = lstProperty;
                            }

                            // The recent-orders list gets the full activity hours for a new
                            // allocation.
                            AddRecentSOS(rows[i]["order"].ToString(), "Allocated", activityHours, rows[i]["resource"].ToString().Trim());

                            Session["RedeallocLineNoValue"] = null; //resetting the redealloc line value                            

                            // Only a device entry with both DeviceToken and DeviceType leads to a
                            // stored notification and a push; "ios" and "android" are the two
                            // types pushed, any other type is stored only.
                            Hashtable hashDeviceTable = resObj.GetDeviceId(strResourceID, strCompanyName);

                            if (hashDeviceTable != null && hashDeviceTable.Contains("DeviceToken") && hashDeviceTable.Contains("DeviceType"))
                            {
                                resObj.SavePushNotificationDetails(strResourceID, strCompanyName, strServiceCenter, order[0].ToString(), order[1].ToString(), Convert.ToString(maxAssignLine), "");

                                //Send Push Notification to mechanic  about allocation
                                if (hashDeviceTable["DeviceType"].ToString() == "ios")
                                {
                                    // The push carries the command "Alloc", the new times in the
                                    // yyyy-MM-ddTHH:mm:ss form and the acting user in lower case.
                                    PushNotification.pushMessage(hashDeviceTable["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter, order[0],
                                            order[1], "Alloc", startDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), endDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");

                                }
                                else if (hashDeviceTable["DeviceType"].ToString() == "android")
                                {
                                    PushNotification.pushMessageAndroid(hashDeviceTable["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter, order[0],
                                             order[1], "Alloc", startDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), endDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");

                                }
                            }

                        }
                        else
                        {
                            // A segment status other than "15" or "5" refuses the allocation with
                            // a message and leaves the row as "today" for a later save.
                            StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                        }
                    }
                    else
                    {
                        StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                    }
                }
                #endregion logic for allocation for today

                // Holds the old resource of a changed row, passed as the previous resource to the
                // checks, to the reallocation and to the old technician's notice.
                string operation = "";
                #region logic for reallocation and allocation
                // A row whose allocation just succeeded has an empty status, so only moved,
                // resized or cut-and-pasted rows reach this block.
                if (rows[i]["status"].ToString().Equals("changed"))
                {

                    // Any ShiftHours value enables these checks, unlike the cell colouring, which
                    // needs "1".
                    if (BasePage.AppSettings["ShiftHours"] != null)
                    {
                        DataSet dtSegStatus = null;
                        dtSegStatus = resObj.CheckSegmentStatus(strCompanyName, order[0], order[1], "");

                        // The Original version holds the resource and times as they were after the
                        // last AcceptChanges, which is the assignment still stored in the back
                        // office; the current values are the new position.
                        if (rows[i].HasVersion(DataRowVersion.Original))
                        {
                            operation = rows[i]["resource", DataRowVersion.Original].ToString();
                        }
                        else
                        {
                            operation = rows[i]["resource"].ToString();
                        }

                        // With AllowResizeOrder "true" the start/stop check decides what may
                        // change; otherwise the result of CheckTaskStarted becomes
                        // isShiftHoursVar.
                        if (htAppSetting["AllowResizeOrder"].ToString().ToLower() == "true")
                        {
                            // The old times, from the Original version when there is one, are
                            // converted to UTC; the old resource is passed as both the old and the
                            // new resource.
                            dtCheckedResult = resObj.CheckTaskStartStopOrders(strCompanyName, order[0], Int32.Parse(order[1]), Int32.Parse(rows[i]["lineNo"].ToString()), operation, operation,
                                UserTimeZone.ToUniversalTime(Convert.ToDateTime(rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original].ToString() : rows[i]["start"].ToString())),
                                UserTimeZone.ToUniversalTime(Convert.ToDateTime(rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original].ToString() : rows[i]["end"].ToString()))
                            , 000);

                            // The result must hold a table named StartStop; its first row's Result
                            // and Action pick one of the branches below.
                            if (dtCheckedResult != null && dtCheckedResult.Tables.Count > 0 && dtCheckedResult.Tables["StartStop"].Rows.Count > 0)
                            {
                                // Result "1" with Action "stop": the time columns of every
                                // returned row are converted with the offset of that row's own
                                // zone, GetBDEForStopOrders is called with the new times in UTC,
                                // and the resize goes ahead marked as a stopped order.
                                if (Convert.ToString(dtCheckedResult.Tables["StartStop"].Rows[0]["Result"]) == "1" && Convert.ToString(dtCheckedResult.Tables["StartStop"].Rows[0]["Action"]) == "stop")
                                {
                                    if (dtCheckedResult.Tables[0].Rows.Count > 0)
                                    {
                                        TimeSpan tDiff = new TimeSpan();
                                        TimeZoneInfo tZoneInfo = null;

                                        foreach (DataRow dr1 in dtCheckedResult.Tables[0].Rows)
                                        {
                                            // Each row names its zone by system time zone ID in
                                            // t_tzon; FindSystemTimeZoneById throws for an ID it
                                            // does not know.
                                            tZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(Convert.ToString(dr1["t_tzon"]));

                                            if ((dr1["t_etim"] + "") != "")
                                            {
                                                tDiff = tZoneInfo.GetUtcOffset(Convert.ToDateTime(dr1["t_etim"]));
                                                dr1["t_etim"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(dr1["t_etim"]), tDiff.TotalHours.ToString());
                                            }

                                            if ((dr1["t_retm"] + "") != "")
                                            {
                                                tDiff = tZoneInfo.GetUtcOffset(Convert.ToDateTime(dr1["t_retm"]));
                                                dr1["t_retm"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(dr1["t_retm"]), tDiff.TotalHours.ToString());
                                            }

                                            if ((dr1["t_rstm"] + "") != "")
                                            {
                                                tDiff = tZoneInfo.GetUtcOffset(Convert.ToDateTime(dr1["t_rstm"]));
                                                dr1["t_rstm"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(dr1["t_rstm"]), tDiff.TotalHours.ToString());
                                            }

                                            if ((dr1["t_stim"] + "") != "")
                                            {
                                                tDiff = tZoneInfo.GetUtcOffset(Convert.ToDateTime(dr1["t_stim"]));
                                                dr1["t_stim"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(dr1["t_stim"]), tDiff.TotalHours.ToString());
                                            }
                                        }

                                        tDiff = tZoneInfo.GetUtcOffset(Convert.ToDateTime(startDate));
                                        var orgStartTime = UserTimeZone.ToUniversalTime(startDate);
                                        var orgStartTimeLocalStr = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(orgStartTime), tDiff.TotalHours.ToString());

                                        tDiff = tZoneInfo.GetUtcOffset(Convert.ToDateTime(endDate));
                                        var orgEndTime = UserTimeZone.ToUniversalTime(endDate);
                                        var orgEndTimeLocalStr = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(orgEndTime), tDiff.TotalHours.ToString());

                                        // The new start and end go to the BDE step in UTC; a
                                        // failure there is shown in the label and does not stop
                                        // the save.
                                        GetBDEForStopOrders(dtCheckedResult, strCompanyName, UserTimeZone.ToUniversalTime(startDate), UserTimeZone.ToUniversalTime(endDate));
                                        isShiftHoursVar = 0;
                                        strResizeStatus = "Stopped order resized";
                                    }
                                }
                                else if (Convert.ToString(dtCheckedResult.Tables["StartStop"].Rows[0]["Result"]) == "1" && Convert.ToString(dtCheckedResult.Tables["StartStop"].Rows[0]["Action"]) == "start")
                                {
                                    // A started order is resized with no extra step; only its
                                    // status text is set.
                                    isShiftHoursVar = 0;
                                    strResizeStatus = "Started order resized";
                                }
                                else if (Convert.ToString(dtCheckedResult.Tables["StartStop"].Rows[0]["Result"]) == "0" && Convert.ToString(dtCheckedResult.Tables["StartStop"].Rows[0]["Action"]) == "stop")
                                {
                                    // Result "0" with Action "stop": the second table's first row
                                    // decides, and approv "1" or status "3", "4" or "5" each block
                                    // the row with its own reason word (Approve, Administered,
                                    // Review, Process).
                                    if (dtCheckedResult.Tables[1].Rows.Count > 0)
                                    {
                                        if (Convert.ToString(dtCheckedResult.Tables[1].Rows[0]["approv"]) == "1")
                                        {
                                            isShiftHoursVar = 1;
                                            // For a stopped order that is under approval or in
                                            // administration, review or process, the row goes back
                                            // to the start and end it had when the page loaded,
                                            // and the save reports the order instead of
                                            // reallocating it.
                                            rows[i]["start"] = rows[i]["oldStart"];
                                            rows[i]["end"] = rows[i]["oldEnd"];
                                            // This flag switches the closing text of the error
                                            // label to the cannot-reallocate message.
                                            blnErrorExceedShifts = true;
                                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Approve_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                                        }
                                        else if (Convert.ToString(dtCheckedResult.Tables[1].Rows[0]["status"]) == "3")
                                        {
                                            isShiftHoursVar = 1;
                                            rows[i]["start"] = rows[i]["oldStart"];
                                            rows[i]["end"] = rows[i]["oldEnd"];
                                            blnErrorExceedShifts = true;
                                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Administered_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                                        }
                                        else if (Convert.ToString(dtCheckedResult.Tables[1].Rows[0]["status"]) == "4")
                                        {
                                            isShiftHoursVar = 1;
                                            rows[i]["start"] = rows[i]["oldStart"];
                                            rows[i]["end"] = rows[i]["oldEnd"];
                                            blnErrorExceedShifts = true;
                                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Review_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                                        }
                                        else if (Convert.ToString(dtCheckedResult.Tables[1].Rows[0]["status"]) == "5")
                                        {
                                            isShiftHoursVar = 1;
                                            rows[i]["start"] = rows[i]["oldStart"];
                                            rows[i]["end"] = rows[i]["oldEnd"];
                                            blnErrorExceedShifts = true;
                                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Process_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                                        }
                                    }

                                }
                                else if (dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "20" && isShiftHoursVar == 0)
                                {
                                    StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                                }
                            }
                        }
                        else
                        {
                            // Without resizing, CheckTaskStarted's result alone decides: any
                            // non-zero value blocks the reallocation.
                            isShiftHoursVar = resObj.CheckTaskStarted(strCompanyName, order[0], Int32.Parse(order[1]), Int32.Parse(rows[i]["lineNo"].ToString()), operation, operation,
                                UserTimeZone.ToUniversalTime(Convert.ToDateTime(rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original].ToString() : rows[i]["start"].ToString())),
                                UserTimeZone.ToUniversalTime(Convert.ToDateTime(rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original].ToString() : rows[i]["end"].ToString()))
                                , 000);
                        }

                        // Segment status "20" combined with a blocking check adds the restriction
                        // message.
                        if (dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "20" && isShiftHoursVar != 0)
                        {
                            StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                        }

                        // When resizing is off and a check blocked the row, start and end go back
                        // to their Original values and a message is added: stopped for segment
                        // status "50", started for "40" or any other status except "20".
                        if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "40" && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                        {
                            rows[i]["start"] = rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original] : rows[i]["start"];
                            rows[i]["end"] = rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original] : rows[i]["end"];
                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                        }
                        else if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "50" && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                        {
                            rows[i]["start"] = rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original] : rows[i]["start"];
                            rows[i]["end"] = rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original] : rows[i]["end"];
                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                        }
                        else if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() != "20" && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                        {
                            rows[i]["start"] = rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original] : rows[i]["start"];
                            rows[i]["end"] = rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original] : rows[i]["end"];
                            StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + rows[i]["order"].ToString() + " (" + startDate.ToShortDateString() + "). ";
                        }

                        // Credit or estimate blocks end the whole save with a return: later rows
                        // are not saved, AcceptChanges is skipped and no deallocation runs.
                        if (dtSegStatus.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() == "Yes")
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForCreditMsg_") as string + " " + order[0] + "-" + order[1] + ".";
                            return;
                        }
                        else if (dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() == "Yes" || dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() == "Yes")
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimateMsg_") as string + " " + order[0] + "-" + order[1] + ".";
                            return;
                        }

                        // The line number and the loaded start and end are left in session for the
                        // notification step; each changed row that reaches this point overwrites
                        // them.
                        Session["RedeallocLineNoValue"] = Int32.Parse(rows[i]["lineNo"].ToString()); //setting redealloc line No for push notification method                 
                        Session["oldStart"] = Convert.ToDateTime(rows[i]["oldStart"]).ToString("dd-MMM-yyyy h:mm:ss tt").Trim();
                        Session["oldEnd"] = Convert.ToDateTime(rows[i]["oldEnd"]).ToString("dd-MMM-yyyy h:mm:ss tt").Trim();

                    }

                    // A second status read decides the actual reallocation; rows refused above
                    // keep their "changed" status and are tried again by a later save.
                    if (isShiftHoursVar == 0)
                    {
                        DataSet dtSegStatus = null;
                        dtSegStatus = resObj.CheckSegmentStatus(strCompanyName, order[0], order[1], "");
                        if (dtSegStatus.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() == "Yes")
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForCreditMsg_") as string + " " + order[0] + "-" + order[1] + ".";
                            return;
                        }
                        else if (dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() == "Yes" || dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() == "Yes")
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimateMsg_") as string + " " + order[0] + "-" + order[1] + ".";
                            return;
                        }

                        else if (dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15" || dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                        {
                            if (dtSegStatus.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() != "Yes" && dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() != "Yes" && dtSegStatus.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() != "Yes")
                            {
                                // Both reallocation variants pass the old resource and the row's
                                // current resource, so a drag onto another technician moves the
                                // assignment.
                                if (htAppSetting["AllowResizeOrder"].ToString().ToLower() == "true")
                                {

                                    // The resize variant takes the hours rounded to two places
                                    // (2.456 becomes 2.46), the old and new times in UTC and the
                                    // resize status text from above.
                                    resObj.ReallocateResizeServiceSegment(strCompanyName, order[0], Int32.Parse(order[1]), Int32.Parse(rows[i]["lineNo"].ToString()), operation, rows[i]["resource"].ToString(), startDate, endDate, Math.Round(activityHours, 2)
                                                              , UserTimeZone.ToUniversalTime(Convert.ToDateTime(rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original].ToString() : rows[i]["start"].ToString()))
                                                              , UserTimeZone.ToUniversalTime(Convert.ToDateTime(rows[i].HasVersion(System.Data.DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original].ToString() : rows[i]["end"].ToString()))
                                                              , UserTimeZone.ToUniversalTime(startDate), UserTimeZone.ToUniversalTime(endDate), notifyBy, strResizeStatus);
                                }
                                else
                                {
                                    // The plain variant takes the unrounded hours and the local
                                    // start and end.
                                    resObj.ReallocateServiceSegment(strCompanyName, order[0], Int32.Parse(order[1].Trim()), Int32.Parse(rows[i]["lineNo"].ToString().Trim()), operation, rows[i]["resource"].ToString(), startDate, endDate, activityHours, notifyBy);
                                }
                                // The cleared status keeps a later save from sending the same
                                // reallocation again.
                                rows[i]["status"] = string.Empty;
                                strResourceID = rows[i]["resource"].ToString().Trim();
                                hdnRealloc.Value += order[0] + "-" + Int32.Parse(order[1]) + "~" + strResourceID.Trim() + "~" + rows[i]["lineNo"].ToString() + "~" + ReallocMail + "~" + FailureReallocMail + "~" + operation + "#";
                                // The hours recorded are the new length minus the old length; for
                                // example, 3 h moved to 5 h records 2.
                                AddRecentSOS(rows[i]["order"].ToString(), "Reallocated", activityHours - DateTime.Parse(rows[i].HasVersion(DataRowVersion.Original) ? rows[i]["end", DataRowVersion.Original].ToString() : rows[i]["end"].ToString()).Subtract(DateTime.Parse(rows[i].HasVersion(DataRowVersion.Original) ? rows[i]["start", DataRowVersion.Original].ToString() : rows[i]["start"].ToString())).TotalHours, rows[i]["resource"].ToString().Trim());


                                //Send Push Notification to mechanic about reallocation
                                Hashtable htDeviceTable = resObj.GetDeviceId(operation, strCompanyName);
                                if (htDeviceTable != null && htDeviceTable.Contains("DeviceToken") && htDeviceTable.Contains("DeviceType"))
                                {
                                    resObj.SavePushNotificationDetails(operation, strCompanyName, strServiceCenter, order[0].ToString(), order[1].ToString(), Convert.ToString(maxAssignLineNo), "");


                                    if (htDeviceTable["DeviceType"].ToString() == "ios")
                                    {
                                        PushNotification.pushMessage(htDeviceTable["DeviceToken"].ToString(), operation, strCompanyName, strServiceCenter, order[0],
                                                        order[1], "Dealloc", startDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), endDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                    }
                                    else if (htDeviceTable["DeviceType"].ToString() == "android")
                                    {
                                        PushNotification.pushMessageAndroid(htDeviceTable["DeviceToken"].ToString(), operation, strCompanyName, strServiceCenter, order[0],
                                                        order[1], "Dealloc", startDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), endDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                    }
                                }
                                //Send Push Notification to new mechanic  about allocation
                                htDeviceTable = resObj.GetDeviceId(strResourceID, strCompanyName);
                                if (htDeviceTable != null && htDeviceTable.Contains("DeviceToken") && htDeviceTable.Contains("DeviceType"))
                                {
                                    resObj.SavePushNotificationDetails(strResourceID, strCompanyName, strServiceCenter, order[0].ToString(), order[1].ToString(), Convert.ToString(maxAssignLineNo), "");

                                    if (htDeviceTable["DeviceType"].ToString() == "ios")
                                    {
                                        PushNotification.pushMessage(htDeviceTable["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter, order[0],
                                                      order[1], "alloc", startDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), endDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                    }
                                    else if (htDeviceTable["DeviceType"].ToString() == "android")
                                    {
                                        PushNotification.pushMessageAndroid(htDeviceTable["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter, order[0],
                                                        order[1], "alloc", startDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), endDate.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                    }
                                }
                            }
                            else
                            {
                                StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                            }
                        }
                        else
                        {
                            StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                        }
                    }
                }
                #endregion logic for reallocation and allocation
            }
            // AcceptChanges makes the saved positions the new Original values, so a later save
            // compares against them and not against the values loaded at first.
            table.AcceptChanges();


            // Deallocation rows keep start and end as text, taken from the Original values by
            // AddToDeallocateTable.
            DataTable dt = (DataTable)Session["Deallocated"];

            // Deallocations run after all reallocations and allocations, using the Deallocated
            // table that AddToDeallocateTable fills from the context menu.
            foreach (DataRow dr in dt.Rows)
            {
                string[] order = dr["order"].ToString().Split('-');

                #region if shift hours enabled
                if (BasePage.AppSettings["ShiftHours"] != null)
                {
                    // With ShiftHours present, each deallocation first asks CheckTaskStarted with
                    // the stored times in UTC; a non-zero result adds a message and skips the row.
                    isShiftHoursVar = resObj.CheckTaskStarted(strCompanyName, order[0], Int32.Parse(order[1]), Int32.Parse(dr["lineNo"].ToString()), dr["resource"].ToString(), dr["resource"].ToString(),
                        UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr["start"])),
                        UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr["end"]))
                        , 000);

                    DataSet dtSegStatus = null;
                    dtSegStatus = resObj.CheckSegmentStatus(strCompanyName, order[0], order[1], "");
                    // Segment status "20" with a blocking check adds the restriction message; when
                    // resizing is off, "40" and "50" add started and stopped messages and any
                    // other status except "20" a started message.
                    if (dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "20" && isShiftHoursVar != 0)
                    {
                        StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                    }

                    if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "40" && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                    {
                        dr["start"] = dr["start"];
                        dr["end"] = dr["end"];
                        StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + dr["order"].ToString() + " (" + Convert.ToDateTime(dr["start"].ToString()).ToShortDateString() + "). ";
                    }
                    else if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "50" && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                    {
                        dr["start"] = dr["start"];
                        dr["end"] = dr["end"];
                        StringCrosscheck += string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string) + " " + dr["order"].ToString() + " (" + Convert.ToDateTime(dr["start"].ToString()).ToShortDateString() + "). ";
                    }
                    else if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() != "20" && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                    {
                        dr["start"] = dr["start"];
                        dr["end"] = dr["end"];
                        StringCrosscheck += HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStarted_") as string + " " + dr["order"].ToString() + " (" + Convert.ToDateTime(dr["start"].ToString()).ToShortDateString() + "). ";
                    }
                    else if (isShiftHoursVar != 0 && dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() != "20")
                    {
                        StringCrosscheck += HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStarted_") as string + " " + dr["order"].ToString() + HttpContext.GetGlobalResourceObject("_Default", "_ForDate_") + " " + Convert.ToDateTime(dr["start"]).ToShortDateString() + ". ";
                    }
                }
                #endregion if shift hours enabled

                if (isShiftHoursVar == 0)
                {
                    // This entry is added before the segment status check, so hdnDealloc also
                    // lists orders that are then refused as completed.
                    hdnDealloc.Value += order[0] + "-" + Int32.Parse(order[1]) + "~" + dr["resource"].ToString().Trim() + "~" +
                       Convert.ToDateTime(dr["start"]).ToString() + "~" + Convert.ToDateTime(dr["end"]).ToString() + "~" +
                       strCompanyName + "~" + DeallocMail + "~" + FailureDeallocMail + "#";
                    strResourceID = dr["resource"].ToString().Trim();

                    DataSet dtSegStatus = null;
                    dtSegStatus = resObj.CheckSegmentStatus(strCompanyName, order[0], order[1], "");
                    // Only segment status "15" or "5" is deallocated; any other status adds a
                    // restriction message.
                    if (dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15" || dtSegStatus.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                    {
                        // A user name in session is required; without it the row is neither logged
                        // nor deallocated and no message is added.
                        if ((string)Session["CURRENT_USER"] != null)
                        {
                            {
                                // The log entry is written before the deallocation, with UTC times
                                // and the hours between the stored start and end.
                                resObj.InsertAssignmentLog(strCompanyName, order[0], Int32.Parse(order[1]), Int32.Parse(dr["lineNo"].ToString()), strResourceID,
                                    UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr["start"])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr["end"])), Convert.ToDateTime(dr["end"])
                                    .Subtract(Convert.ToDateTime(dr["start"])).TotalHours, "Dealloc", Session["CURRENT_USER"].ToString(), System.DateTime.Now);

                                // The deallocation call needs only the order, segment and line;
                                // the resource and times went with the log entry above.
                                resObj.DeAllocateServiceSegment(strCompanyName, order[0], Int32.Parse(order[1]), Int32.Parse(dr["lineNo"].ToString()), notifyBy);
                                // A second, shorter entry (order~resource~company#) follows the
                                // long one for each deallocated order.
                                hdnDealloc.Value += order[0] + "-" + Int32.Parse(order[1]) + "~" + strResourceID.Trim() + "~" + strCompanyName + "#";
                                // Start minus end gives a negative number of hours for a
                                // deallocation; for example, 9:00 to 11:00 gives -2.
                                AddRecentSOS(dr["order"].ToString(), "Deallocated", Convert.ToDateTime(dr["start"]).Subtract(Convert.ToDateTime(dr["end"])).TotalHours, dr["resource"].ToString().Trim());

                                //Send Push Notification to mechanic about deallocation
                                Hashtable htDeviceTable = resObj.GetDeviceId(strResourceID, strCompanyName);
                                // Deallocation pushes store no notification record, unlike the
                                // allocation and reallocation pushes.
                                if (htDeviceTable != null && htDeviceTable.Contains("DeviceToken") && htDeviceTable.Contains("DeviceType"))
                                {
                                    if (htDeviceTable["DeviceType"].ToString() == "ios")
                                    {
                                        PushNotification.pushMessage(htDeviceTable["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter, order[0],
                                                     order[1], "Dealloc", Convert.ToDateTime(dr["start"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(dr["end"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                    }
                                    else if (htDeviceTable["DeviceType"].ToString() == "android")
                                    {
                                        PushNotification.pushMessageAndroid(htDeviceTable["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter, order[0],
                                                  order[1], "Dealloc", Convert.ToDateTime(dr["start"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(dr["end"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        StringCrosscheck += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + order[0] + "-" + order[1] + ".";
                    }
                }
            }
            // The deallocations are done: a later Save must not send them again.
            dt.Clear();

            if (strNewServiceOrder != null)
            {
                // When no refusal text was collected, the parent window's AllocateResource
                // receives the reallocation, allocation and deallocation lists and the NotifyBy
                // setting in lower case.
                if (StringCrosscheck.Length == 0)
                {
                    // When both reallocations and allocations are present, the allocation list is
                    // cleared before it is passed to the parent window.
                    if (hdnRealloc.Value.ToString() != "" && hdnAlloc.Value.ToString() != "")
                    {
                        hdnAlloc.Value = "";
                        // Each argument is JavaScript-string encoded before it goes inside the
                        // quoted call, so quotes in order numbers or mail texts cannot end the
                        // string early.
                        Response.Write("<script language=javascript>window.parent.AllocateResource('" + HttpUtility.JavaScriptStringEncode(hdnRealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnAlloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnDealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(AppSettings["NotifyBy"].ToString().ToLower()) + "');</script>");
                    }
                    else
                    {
                        Response.Write("<script language=javascript>window.parent.AllocateResource('" + HttpUtility.JavaScriptStringEncode(hdnRealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnAlloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnDealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(AppSettings["NotifyBy"].ToString().ToLower()) + "');</script>");
                    }
                }
                else
                {
                    lblErrorMessage.Visible = true;
                    // The closing text depends on whether a stopped order was refused under
                    // approval, administration, review or process.
                    if (blnErrorExceedShifts)
                    {
                        lblErrorMessage.Text = StringCrosscheck + HttpContext.GetGlobalResourceObject("_Default", "_CannotReallocadealloc_");
                    }
                    else
                    {
                        lblErrorMessage.Text = StringCrosscheck + " " + RecordModifiedorDeleted;
                    }
                }
            }
            else
            {
                if (StringCrosscheck.Length == 0)
                {
                    if (hdnRealloc.Value.ToString() != "" && hdnAlloc.Value.ToString() != "")
                    {
                        hdnAlloc.Value = "";
                        Response.Write("<script language=javascript>window.parent.AllocateResource('" + HttpUtility.JavaScriptStringEncode(hdnRealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnAlloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnDealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(AppSettings["NotifyBy"].ToString().ToLower()) + "');</script>");
                    }
                    else
                    {
                        Response.Write("<script language=javascript>window.parent.AllocateResource('" + HttpUtility.JavaScriptStringEncode(hdnRealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnAlloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(hdnDealloc.Value.ToString()) + "','" + HttpUtility.JavaScriptStringEncode(AppSettings["NotifyBy"].ToString().ToLower()) + "');</script>");
                    }
                }
                else
                {
                    lblErrorMessage.Visible = true;
                    if (blnErrorExceedShifts)
                    {
                        lblErrorMessage.Text = StringCrosscheck + HttpContext.GetGlobalResourceObject("_Default", "_CannotReallocadealloc_");
                    }
                    else
                    {
                        lblErrorMessage.Text = StringCrosscheck + " " + RecordModifiedorDeleted;
                    }
                }
            }

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {

            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }

    /// <summary>
    /// Method to search the task
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.btnSearch_Click";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            // Search starts again at the first page and reloads objDS, the shifts and the board
            // with the mechanic names typed in the two boxes.
            ucPaging.ResetPaging();
            Session["ReAllocationPrev"] = Session["ReAllocation"];
            GetAssignmentsForMechanic(fromDate);

            dtWeeklyShifts = GetWeeklyShifts(fromDate);

            dtPreviousDayShifts = GetPreviousDayShift(fromDate.AddDays(-1));

            Session["ReAllocation"] = GetData();
            // New empty Deallocated and Allocation tables drop deallocations that were not saved.
            Session["Deallocated"] = SetDataTable();
            Session["Allocation"] = SetDataTable();
            table = (DataTable)Session["ReAllocation"];
            DayPilotScheduler1.DataSource = Session["ReAllocation"];
            DayPilotScheduler1.DataBind();
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }
    /// <summary>
    /// Method to clear the selection filter
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClearFilter_Click(object sender, EventArgs e)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.btnClearFilter_Click";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            // Fetch all empties both name boxes and disables and greys the Search button, then
            // reloads the first page with no name filter.
            ucPaging.ResetPaging();
            txtMechanic1.Text = string.Empty;
            txtMechanic2.Text = string.Empty;
            btnSearch.Enabled = false;
            btnSearch.Style.Add(HtmlTextWriterStyle.Color, "grey");
            Session["ReAllocationPrev"] = Session["ReAllocation"];

            GetAssignmentsForMechanic(fromDate);

            dtWeeklyShifts = GetWeeklyShifts(fromDate);

            dtPreviousDayShifts = GetPreviousDayShift(fromDate.AddDays(-1));

            Session["ReAllocation"] = GetData();
            table = (DataTable)Session["ReAllocation"];
            Session["Deallocated"] = SetDataTable();
            Session["Allocation"] = SetDataTable();
            DayPilotScheduler1.DataSource = Session["ReAllocation"];
            DayPilotScheduler1.DataBind();

            lblSearchResult.Visible = false;
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }

    #endregion

    #region methods
    /// <summary>
    /// Method to get the resources and details
    /// </summary>
    /// <param name="frmDate"></param>
    protected void GetAssignmentsForMechanic(DateTime frmDate)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.GetAssignmentsForMechanic";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        string[] charArray = null;
        // Column names used to take the distinct technician list from the result.
        string strFilterParams = "Resource_Name,Resource_ID";
        #endregion

        charArray = strFilterParams.Split(new char[] { ',' });
        // The board date is converted to UTC and passed as text in the current culture's format.
        this.strFromDate = MELNELIN.eService.eScheduler.UserTimeZone.ToUniversalTime(frmDate).ToString();
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "FromDate: " + frmDate;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            MELNELIN.eService.eScheduler.ResourceAllocationBoardManager detection = new ResourceAllocationBoardManager();

            // A saved foreman filter chooses the foreman query with its extra filter fields,
            // otherwise the plain day query is used; both take the current page and page size.
            if (Session["RESOURCE_FILTER_PARAMS"] != null)
            {
                // Parts 0 to 2 are passed as they stand and part 3 is split on commas into two
                // more values, so "a|b|c|x,y" gives x and y.
                string[] strFilterParamsArray = Session["RESOURCE_FILTER_PARAMS"].ToString().Split(new char[] { '|' });
                string[] strUsedField = new string[2];

                // RESOURCE_FILTER_PARAMS must hold at least four '|'-separated parts; fewer parts
                // make the index [3] throw.
                if (strFilterParamsArray[3] == string.Empty || strFilterParamsArray[3] == null)
                {
                    strUsedField[0] = string.Empty;
                    strUsedField[1] = string.Empty;
                }
                else
                {
                    strUsedField = strFilterParamsArray[3].Split(new char[] { ',' });
                }

                // Single quotes in the typed names are doubled before they are passed, e.g. O'Neil
                // becomes O''Neil.
                objDS = detection.GetServiceExecutionDetailsForDayForForeman(strCompanyName, strServiceCenterList, strFromDate, strFilterParamsArray[0],
                    strFilterParamsArray[1], strFilterParamsArray[2], txtMechanic1.Text.Trim().Replace("'", "''"), txtMechanic2.Text.Trim().Replace("'", "''"), strUsedField[0]
                    , strUsedField[1], ucPaging.CurrentPage, ucPaging.PageSize);
            }
            else
            {
                objDS = detection.GetServiceExecutionDetailsForDay(strCompanyName, strServiceCenterList, strFromDate, txtMechanic1.Text.Trim().Replace("'", "''"),
                    txtMechanic2.Text.Trim().Replace("'", "''"), ucPaging.CurrentPage, ucPaging.PageSize);
            }
            // Start and end are converted from UTC to the user's time zone in place, and GetData
            // copies the converted values.
            if (objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow datarow in objDS.Tables[0].Rows)
                {
                    if (datarow["start_datetime"] != DBNull.Value)
                    {
                        datarow["start_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(datarow["start_datetime"]));
                    }
                    if (datarow["end_datetime"] != DBNull.Value)
                    {
                        datarow["end_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(datarow["end_datetime"]));
                    }
                }
                lblSearchResult.Visible = false;
            }
            else
            {
                // The no-mechanic message has its quotes escaped with a backslash for script use.
                lblSearchResult.Text = HttpContext.GetGlobalResourceObject("_Default", "_NoMecFound_").ToString().Replace("'", "\\'");
                lblSearchResult.Visible = true;
            }

            // Board rows are cleared and rebuilt on every load, so only technicians on the current
            // page appear.
            DayPilotScheduler1.Resources.Clear();
            empList = "";
            // Distinct name and ID pairs are taken because an order row repeats the technician for
            // each assignment.
            resources = objDS.Tables[0].DefaultView.ToTable(true, charArray);
            foreach (DataRow dataRow in resources.Rows)
            {
                if (empList == "")
                {
                    // Each ID is wrapped in doubled single quotes for the shift query, e.g.
                    // ''E1'',''E2''.
                    empList = "''" + dataRow["Resource_ID"].ToString().Trim() + "''";
                }
                else
                {
                    empList = empList + "," + "''" + dataRow["Resource_ID"].ToString().Trim() + "''";
                }
                // Each technician row shows the name and is keyed by the ID, which events match
                // through their resource column.
                DayPilotScheduler1.Resources.Add(dataRow["Resource_Name"].ToString(), dataRow["Resource_ID"].ToString());
            }
            if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
            {
                // The total count is read from the first row, so the query has to put it there;
                // with no rows the pager total is set to zero.
                ucPaging.TotalCount = Convert.ToInt32(objDS.Tables[0].Rows[0]["TotalCount"]);
            }
            else
            {
                ucPaging.TotalCount = 0;
            }
            if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
            {
                SetPageContext();
            }
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "FromDate: " + frmDate;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }
        #endregion catch section
    }

    /// <summary>
    /// Below Method is to set the context for paging control
    /// </summary>
    private void SetPageContext()
    {
        #region Local Variables

        string className = "eScheduler_Reallocation1.SetPageContext";
        string strSource = string.Empty;
        string strUserName = string.Empty;

        #endregion


        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            // Records are present in DB
            if (ucPaging.TotalCount > 0)
            {
                // Visibility of Paging control is true.
                ucPaging.Visible = true;

                // Records are enough to occupy more than one page then
                if (ucPaging.TotalCount > ucPaging.PageSize)
                {
                    // First, Last, Next and Previos link buttons are made visible in this case.
                    ((LinkButton)ucPaging.FindControl("lnkFirst")).Visible = true;
                    ((LinkButton)ucPaging.FindControl("lnkPrevious")).Visible = true;
                    ((LinkButton)ucPaging.FindControl("lnkNext")).Visible = true;
                    ((LinkButton)ucPaging.FindControl("lnkLast")).Visible = true;
                }
                else
                {
                    // Else keep the record on 1st page
                    ucPaging.CurrentPage = 1;
                    // First, Last, Next and Previos link buttons are made invisible in this case.
                    ((LinkButton)ucPaging.FindControl("lnkFirst")).Visible = false;
                    ((LinkButton)ucPaging.FindControl("lnkPrevious")).Visible = false;
                    ((LinkButton)ucPaging.FindControl("lnkNext")).Visible = false;
                    ((LinkButton)ucPaging.FindControl("lnkLast")).Visible = false;
                }

                Label recordsCount = (Label)ucPaging.FindControl("lblRecordsCount");
                string toText = HttpContext.GetGlobalResourceObject("_Default", "lblTo") as string;
                string ofText = HttpContext.GetGlobalResourceObject("_Default", "lblOf") as string;

                //6- 10 of 22
                if (ucPaging.CurrentPage * ucPaging.PageSize > ucPaging.TotalCount)
                {
                    // On the last page the upper bound is the total: page 3 of size 10 with 22
                    // records gives 21 to 22 of 22.
                    recordsCount.Text = ((ucPaging.CurrentPage - 1) * ucPaging.PageSize + 1).ToString() + " " + toText + " " + ucPaging.TotalCount + " " + ofText + " " + ucPaging.TotalCount;
                }
                else
                {
                    // Otherwise the range is the full page: page 2 of size 10 gives 11 to 20 of
                    // 22.
                    recordsCount.Text = ((ucPaging.CurrentPage - 1) * ucPaging.PageSize + 1).ToString() + " " + toText + " " + (ucPaging.CurrentPage * ucPaging.PageSize).ToString() + " " + ofText + " " + ucPaging.TotalCount;
                }
            }
            else
            {
                // Else the paging control is made invisible when Recordcount of Page is 0.
                ucPaging.Visible = false;
            }
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;

        }

        #endregion catch section
    }

    /// <summary>
    /// Method to Set the data from Dataset to Datatable
    /// </summary>
    /// <returns></returns>
    private DataTable GetData()
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.GetData";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        DataTable dt = null;
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            // The id column is a Guid primary key, so each handler can find an event's row with
            // Rows.Find by the event value.
            DataColumn[] column = new DataColumn[3];
            DataColumn key = new DataColumn();
            dt = new DataTable();
            key.DataType = System.Type.GetType("System.Guid");
            key.ColumnName = "id";
            dt.Columns.Add("start", typeof(System.DateTime));
            dt.Columns.Add("end", typeof(System.DateTime));
            // oldStart and oldEnd keep the loaded times in plain columns; the save writes them
            // back when a stopped order may not be changed.
            dt.Columns.Add("oldStart", typeof(System.DateTime));
            dt.Columns.Add("oldEnd", typeof(System.DateTime));
            dt.Columns.Add("order", typeof(System.String));
            // lineNo is the assignment line the reallocation, checks and deallocation address.
            dt.Columns.Add("lineNo", typeof(Int32));
            dt.Columns.Add("status", typeof(System.String));
            dt.Columns.Add(key);
            dt.Columns.Add("resource", typeof(System.String));
            dt.Columns.Add("Total_Parts_Short", typeof(Int32));
            dt.Columns.Add("Total_Parts_Short_Message", typeof(System.String));
            dt.Columns.Add("tooltip", typeof(System.String));
            dt.Columns.Add("SOStatus", typeof(System.String));
            column[0] = key;
            dt.PrimaryKey = column;
            int i = 0;
            string strAcceptRejectStatus = string.Empty;
            if (objDS != null)
            {
                string strPartShortChk = string.Empty;
                foreach (DataRow dr in objDS.Tables[0].Rows)
                {
                    // Rows without a start time are technicians with no assignment; they still
                    // show as a board row but have no event.
                    if (dr["start_datetime"] + "".ToString() != "")
                    {
                        DataRow row = dt.NewRow();
                        // Each load gives its rows new Guids, so an id from an earlier table is
                        // found only through the ReAllocationPrev lookup in the paste.
                        row["id"] = Guid.NewGuid().ToString();
                        row["start"] = Convert.ToDateTime(dr["start_datetime"].ToString());
                        row["end"] = Convert.ToDateTime(dr["end_datetime"].ToString());
                        row["oldStart"] = Convert.ToDateTime(dr["start_datetime"].ToString());
                        row["oldEnd"] = Convert.ToDateTime(dr["end_datetime"].ToString());
                        // The order text joins number and segment with a hyphen, e.g. S100 and 2
                        // give "S100-2"; the save splits it back on '-'.
                        row["order"] = dr["So_Number"] + "-" + dr["So_Segment_Number"];
                        row["lineNo"] = Convert.ToInt32(dr["line_number"].ToString());
                        row["resource"] = dr["Resource_ID"];
                        // The count is read as a double and stored in an Int32 column, so 3.0
                        // becomes 3; any positive count adds the "(Back Order)" label.
                        row["Total_Parts_Short"] = Convert.ToDouble(dr["Total_Parts_Short"].ToString());
                        if (Convert.ToDouble(dr["Total_Parts_Short"].ToString()) > 0)
                        {
                            strPartShortChk = "(Back Order)";
                        }
                        else
                        {
                            strPartShortChk = "";
                        }
                        row["Total_Parts_Short_Message"] = dr["So_Number"] + "-" + dr["So_Segment_Number"] + strPartShortChk;
                        // The raw status text is kept for the substring checks in the move and cut
                        // handlers.
                        row["SOStatus"] = dr["AcceptRejectStatus"].ToString();
                        strAcceptRejectStatus = dr["AcceptRejectStatus"].ToString();
                        // Order matters: the first code that Contains matches wins, so a status
                        // text holding both "10" and "23" reads as Unactioned.
                        strAcceptRejectStatus = strAcceptRejectStatus.Contains("10") ? "_Unactioned_" : strAcceptRejectStatus.Contains("20") ? "_Accepted_" : strAcceptRejectStatus.Contains("30") ? "_Rejected_" : strAcceptRejectStatus.Contains("40") ? "_Started_" : strAcceptRejectStatus.Contains("50") ? "_Stopped_" : strAcceptRejectStatus.Contains("60") ? "_Completed_" : strAcceptRejectStatus.Contains("70") ? "_TravelStarted_" : strAcceptRejectStatus.Contains("80") ? "_TravelEnded_" : strAcceptRejectStatus.Contains("23") ? "_Costed_" : strAcceptRejectStatus.Contains("35") ? "_Cancelled_" : "";
                        // SOTooltipField "workorder" starts the tooltip with the order text and
                        // any other value with the customer name; "toolTip" reaches the "tooltip"
                        // column because DataTable column lookup falls back to a case-insensitive
                        // match.
                        if (BasePage.AppSettings["SOTooltipField"].ToString().ToLower() == "workorder")
                        {
                            // Quotes in the resource labels are escaped with a backslash because
                            // the text ends up in script; the unit number label drops its quotes
                            // instead.
                            row["toolTip"] = dr["So_Number"] + "-" + dr["So_Segment_Number"] + "\n\n"
                                + HttpContext.GetGlobalResourceObject("_Default", "_Status_").ToString().Replace("'", "\\'") + " :" + Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", strAcceptRejectStatus)).Replace("'", "\\'") + "\n"
                                + HttpContext.GetGlobalResourceObject("_Default", "_ModelNumber_").ToString().Replace("'", "\\'") + " :" + dr["ModelNumber"] + " (" + dr["ModelNoDesc"] + ")" + "\n\n" + HttpContext.GetGlobalResourceObject("_Default", "_SerialNum_").ToString().Replace("'", "\\'") + " :" + dr["SerialNo"] + "\n"
                                 + HttpContext.GetGlobalResourceObject("_Default", "_UnitNumber_").ToString().Replace("'", "") + " :" + dr["UnitNumber"] + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_CustMach_").ToString().Replace("'", "\\'") + " :" + dr["CustMach"] + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_JobCode_").ToString().Replace("'", "\\'") + " :" + dr["JobCode"] + "\n"
                            + HttpContext.GetGlobalResourceObject("_Default", "_CustomerContact_").ToString().Replace("'", "\\'") + " :" + dr["FirstName"] + dr["LastName"] + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_Telephone1_").ToString().Replace("'", "\\'") + " :" + dr["Telephone"]; ;
                        }
                        else
                        {
                            row["toolTip"] = HttpContext.GetGlobalResourceObject("_Default", "_Customer_").ToString().Replace("'", "\\'") + ":" + dr["CustomerName"] + "\n\n"
                                + HttpContext.GetGlobalResourceObject("_Default", "_Status_").ToString().Replace("'", "\\'") + " :" + Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", strAcceptRejectStatus)).Replace("'", "\\'") + "\n"
                                + HttpContext.GetGlobalResourceObject("_Default", "_ModelNumber_").ToString().Replace("'", "\\'") + " :" + dr["ModelNumber"] + " (" + dr["ModelNoDesc"] + ")" + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_SerialNum_").ToString().Replace("'", "\\'") + " :" + dr["SerialNo"] + "\n"
                                + HttpContext.GetGlobalResourceObject("_Default", "_UnitNumber_").ToString().Replace("'", "") + " :" + dr["UnitNumber"] + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_CustMach_").ToString().Replace("'", "\\'") + " :" + dr["CustMach"] + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_JobCode_").ToString().Replace("'", "\\'") + " :" + dr["JobCode"] + "\n"
                            + HttpContext.GetGlobalResourceObject("_Default", "_CustomerContact_").ToString().Replace("'", "\\'") + " :" + dr["FirstName"] + dr["LastName"] + "\n" + HttpContext.GetGlobalResourceObject("_Default", "_Telephone1_").ToString().Replace("'", "\\'") + " :" + dr["Telephone"];
                        }
                        dt.Rows.Add(row);
                        i++;
                    }
                }
            }
            // AcceptChanges makes every loaded row Unchanged with an Original version, which move,
            // deallocate and save read as the stored assignment; status stays unset until a
            // handler sets it.
            dt.AcceptChanges();
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
       
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
        return dt;
    }
    /// <summary>
    /// method to check whether the allocation is marked for today
    /// </summary>
    /// <param name="strID"></param>
    /// <returns></returns>
    private Boolean isTodayAllocation(String strID)
    {
        #region Local Variables

        string className = "eScheduler_Reallocation1.isTodayAllocation";
        string strSource = string.Empty;
        string strUserName = string.Empty;

        #endregion
        #region try section

        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "EmpId: " + strID;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            // The id is matched as text in a Select filter against the Guid column.
            DataRow[] dr1 = table.Select("id ='" + strID + "'");
            // When no row has this id, dr1[0] throws, and the exception is logged and rethrown.
            if (dr1[0]["status"].ToString().Equals("today"))
            {
                // A "today" row returns true here, before the end-of-method log entry.
                return true;
            }
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "EmpId: " + strID;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
        return false;

    }
    /// <summary>
    /// method to create the datatable
    /// </summary>
    /// <returns></returns>
    private DataTable SetDataTable()
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.SetDataTable";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        DataTable table = new DataTable();
        #endregion
        #region try section

        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            // Builds the empty schema shared by the Deallocated and Allocation tables: a Guid id
            // key, order, lineNo, status, resource, and start and end.
            table.Columns.Add("id", typeof(System.Guid));
            table.Columns.Add("order", typeof(System.String));
            table.Columns.Add("lineNo", typeof(Int32));
            table.Columns.Add("status", typeof(String));
            table.Columns.Add("resource", typeof(String));
            // Start and end are text here, so the save converts them back with Convert.ToDateTime.
            table.Columns.Add("start", typeof(String));
            table.Columns.Add("end", typeof(String));
            table.PrimaryKey = new DataColumn[] { table.Columns["id"] };

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
        return table;
    }

    /// <summary>
    /// method to add data to member table
    /// </summary>
    /// <param name="dataRow"></param>
    private void AddToDeallocateTable(DataRow dataRow)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.AddToDeallocateTable";
        string strSource = string.Empty;
        string strUserName = string.Empty;

        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            // Adds the row to the session's deallocation table, which the save works through after
            // all reallocations.
            DataTable dt = (DataTable)Session["Deallocated"];
            DataRow dr = dt.NewRow();

            // The same Guid is used as key; the board row is removed right after, so the same id
            // is not added twice from the board.
            dr["id"] = dataRow["id"];
            dr["order"] = dataRow["order"];
            dr["lineNo"] = dataRow["lineNo"];
            dr["status"] = "Deleted";
            dr["resource"] = dataRow["resource"];
            // The Original start and end are kept so that the deallocation targets the stored
            // assignment and not the place it was dragged to.
            dr["start"] = dataRow.HasVersion(DataRowVersion.Original) ? dataRow["start", DataRowVersion.Original] : dataRow["start"];
            dr["end"] = dataRow.HasVersion(DataRowVersion.Original) ? dataRow["end", DataRowVersion.Original] : dataRow["end"];

            dt.Rows.Add(dr);

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }
    /// <summary>
    /// method to add SO 
    /// </summary>
    /// <param name="strSOSnumber"></param>
    /// <param name="strAction"></param>
    /// <param name="activityHours"></param>
    /// <param name="Resource"></param>
    public void AddRecentSOS(string strSOSnumber, string strAction, double activityHours, string Resource)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.AddRecentSOS";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "SO: " + strSOSnumber + Environment.NewLine + "Action: " + strAction + Environment.NewLine + "ActivityHours: " + activityHours + Environment.NewLine + "Resource: " + Resource;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            DataTable RecentSOS = null;
            // The list lives in Session["RecentSOS"] and is created with its schema on first use.
            if (Session["RecentSOS"] != null)
            {
                RecentSOS = Session["RecentSOS"] as DataTable;
            }
            else
            {
                RecentSOS = new DataTable();
                RecentSOS.Columns.Add("sosno", typeof(System.String));
                RecentSOS.Columns.Add("status", typeof(System.String));
                RecentSOS.Columns.Add("dt", typeof(System.DateTime));
                RecentSOS.Columns.Add("hours", typeof(System.Double));
                RecentSOS.Columns.Add("dBStatus", typeof(System.Boolean));
                RecentSOS.Columns.Add("Resource", typeof(System.String));
            }

            foreach (DataRow dr in RecentSOS.Rows)
            {
                if (dr["sosno"].ToString().ToUpper() == strSOSnumber.ToUpper())
                {
                    Session["RecentSOS"] = RecentSOS;
                }

            }
            // Each call appends one row stamped with the current time and dBStatus false, so the
            // same order can appear several times.
            DataRow row1 = RecentSOS.NewRow();
            row1["sosno"] = strSOSnumber;
            row1["status"] = strAction;
            row1["dt"] = DateTime.Now;
            row1["hours"] = activityHours;
            row1["dBStatus"] = false;
            row1["Resource"] = Resource;

            RecentSOS.Rows.Add(row1);
            Session["RecentSOS"] = RecentSOS;
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }

        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "SO: " + strSOSnumber + Environment.NewLine + "Action: " + strAction + Environment.NewLine + "ActivityHours: " + activityHours + Environment.NewLine + "Resource: " + Resource;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }
    /// <summary>
    /// method to get the weekly holidya of the resources
    /// </summary>
    /// <param name="dateFromDate"></param>
    /// <param name="EmployeeID"></param>
    /// <returns></returns>
    public DataSet CheckResourceHoliday(DateTime dateFromDate, string EmployeeID)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.CheckResourceHoliday";
        string strSource = string.Empty;
        string strUserName = string.Empty;

        TraceUtils.TraceMethodEntry("CheckResourceHoliday");
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "DateFromDate: " + dateFromDate + Environment.NewLine + "EmployeeID: " + EmployeeID;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            // The leave data covers seven days from the board date, but the colouring only checks
            // the board date itself.
            DateTime dtToDate = dateFromDate.AddDays(7);
            EmployeeHolidayBO empHoliday = new EmployeeHolidayBO();
            // The set covers seven days from the board date for the one EmployeeID passed, and is
            // kept in dsHolidayView as well as returned.
            dsHolidayView = empHoliday.GetEmployeeWeekHoliday(strCompanyName, dateFromDate, dtToDate, EmployeeID);
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }
        #endregion catch section
        TraceUtils.TraceMethodExit("CheckResourceHoliday");


        return dsHolidayView;
    }
    /// <summary>
    /// method to get the weekly organisation holiday data
    /// </summary>
    /// <param name="dateFromDate"></param>
    /// <returns></returns>
    public DataSet CheckOrganisationHoliday(DateTime dateFromDate)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.CheckOrganisationHoliday";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        TraceUtils.TraceMethodEntry("CheckOrganisationHoliday");
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "FromDate: " + dateFromDate;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }



            DateTime dtToDate = dateFromDate.AddDays(7);
            OrganisationHolidayBO organisationHoliday = new OrganisationHolidayBO();
            // Dates are sent in en-US short form (M/d/yyyy) and the service centres from
            // Session["techServiceCenters"] with single quotes removed, e.g. 'SC1','SC2' becomes
            // SC1,SC2.
            dsOrganisationHoliday = organisationHoliday.GetOrganisationWeekHolidays(strCompanyName,
                dateFromDate.ToString("d", new System.Globalization.CultureInfo("en-US")), dtToDate.ToString("d", new System.Globalization.CultureInfo("en-US")),
                Convert.ToString(Session["techServiceCenters"]).Replace("'", ""), "");
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "FromDate: " + dateFromDate;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }
        #endregion catch section
        TraceUtils.TraceMethodExit("CheckOrganisationHoliday");
        return dsOrganisationHoliday;
    }
    /// <summary>
    /// Method to apply culture
    /// </summary>
    public void ApplyCultureSpecificNames()
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.ApplyCultureSpecificNames";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            lblStartDate.Text = HttpContext.GetGlobalResourceObject("_Default", "_AllocDate_") as string;
            hlnkAllocation.Text = HttpContext.GetGlobalResourceObject("_Default", "hlnkPreviousPage") as string;
            Menu1.MenuTitle = HttpContext.GetGlobalResourceObject("_Default", "_Order_") as string;
            DailyView.Text = HttpContext.GetGlobalResourceObject("_Default", "_DailyView_") as string;
            // Button texts escape single quotes with a backslash.
            btnSave.Text = HttpContext.GetGlobalResourceObject("_Default", "_Save_").ToString().Replace("'", "\\'");
            btnCancle.Text = HttpContext.GetGlobalResourceObject("_Default", "_Close_").ToString().Replace("'", "\\'");
            DeallocMail = HttpContext.GetGlobalResourceObject("_Default", "_msgDealloc_") as string;
            AllocMail = HttpContext.GetGlobalResourceObject("_Default", "_msgAlloc_") as string;
            ReallocMail = HttpContext.GetGlobalResourceObject("_Default", "_msgRealloc_") as string;
            FailureDeallocMail = HttpContext.GetGlobalResourceObject("_Default", "_FailuremsgDealloc_") as string;
            FailureAllocMail = HttpContext.GetGlobalResourceObject("_Default", "_FailuremsgAlloc_") as string;
            FailureReallocMail = HttpContext.GetGlobalResourceObject("_Default", "_FailuremsgRealloc_") as string;

            RecordModifiedorDeleted = HttpContext.GetGlobalResourceObject("_Default", "_RecordModifiedorDeleted_") as string;

            btnSearch.Text = HttpContext.GetGlobalResourceObject("_Default", "_Search_").ToString().Replace("'", "\\'");
            btnClearFilter.Text = HttpContext.GetGlobalResourceObject("_Default", "_FetchAll_").ToString().Replace("'", "\\'");
            // The watermark's "{}" placeholder is replaced by the box number: "Enter mechanic {}"
            // becomes "Enter mechanic 1" in the first box and "Enter mechanic 2" in the second.
            txtWatermarkExt1.WatermarkText = HttpContext.GetGlobalResourceObject("_Default", "_EnterMechanic_").ToString().Replace("'", "\\'").Replace("{" + "}", "1");
            txtWatermarkExt2.WatermarkText = HttpContext.GetGlobalResourceObject("_Default", "_EnterMechanic_").ToString().Replace("'", "\\'").Replace("{" + "}", "2");
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }

        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }
    /// <summary>
    /// Method to set menu items
    /// </summary>
    public void SetMenuItemsAsPerAccessRights()
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.SetMenuItemsAsPerAccessRights";
        string strSource = string.Empty;
        string strUserName = string.Empty;

        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }

            // The context menu is rebuilt on every request from the user's rights for the
            // "scheduleallocations" menu.
            Menu1.MenuItems.Clear();
            string[] menuActions = new string[] { "Cut", "Copy", "Deallocate" };
            string[] menuContent = new string[] { "_Cut_", "_Copy_", "_Deallocate_" };
            bool isMenuExist = false;
            AccessRightsEntity accessRight = new AccessRightsEntity();
            AccessRightsEntity[] getAccessRights = base.AccessRightsForCurrentUser();
            if (getAccessRights != null)
            {
                // With no rights list the entity stays a new AccessRightsEntity; with a list but
                // no matching entry it becomes null, the menu items stay cleared and
                // EditAllocation is not set.
                accessRight = getAccessRights.FirstOrDefault(m => m.Menu == "scheduleallocations");
            }

            if (accessRight != null)
            {
                if (accessRight.Edit || accessRight.Delete)
                {

                    Menu1.Visible = true;
                    DayPilotScheduler1.ContextMenuID = "Menu1";
                    // Edit adds Cut and Copy and Delete adds Deallocate, so a user with Delete
                    // only gets just Deallocate.
                    for (int i = 0; i < menuActions.Length; i++)
                    {
                        if (accessRight.Edit)
                        {
                            if (i == 0 || i == 1)
                            {
                                isMenuExist = true;
                            }
                        }

                        if (accessRight.Delete)
                        {
                            if (i == 2)
                            {
                                isMenuExist = true;
                            }
                        }

                        if (isMenuExist)
                        {
                            DayPilot.Web.Ui.MenuItem item = new DayPilot.Web.Ui.MenuItem();
                            item.Text = HttpContext.GetGlobalResourceObject("_Default", menuContent[i]) as string;
                            item.Action = DayPilot.Web.Ui.MenuItemAction.Default;
                            item.Command = menuActions[i];
                            Menu1.MenuItems.Add(item);
                            // The move and resize handlers check this flag before changing rows,
                            // so it follows the edit right: Deallocate alone leaves it false.
                            ViewState["EditAllocation"] = accessRight.Edit;
                        }

                        isMenuExist = false;
                    }
                }
                else
                {
                    // Without Edit or Delete the scheduler has no context menu at all.
                    Menu1.Visible = false;
                    DayPilotScheduler1.ContextMenuID = "";
                }
            }

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section
    }
    /// <summary>
    /// method to get the shift timings of the assigned resources
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public DataTable GetWeeklyShifts(DateTime date)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.GetWeeklyShifts";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        TraceUtils.TraceMethodEntry("GetWeeklyShifts");
        DataSet shifts = null;
        ResourceAllocationBoardManager detection = null;
        DataTable dtWeeklyShifts = new DataTable();
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "Date: " + date;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            //get the shift timings of the assigned resources
            detection = new ResourceAllocationBoardManager();
            // Shifts are fetched for the IDs in empList and the current strServiceCenter, with the
            // date formatted by the pattern MM/dd/yyyy.
            shifts = detection.GetEmployeeShifts(strCompanyName, date.ToString("MM/dd/yyyy"), strServiceCenter, empList, "");
            dtWeeklyShifts = shifts.Tables[0];
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }

        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "Date: " + date;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }
        #endregion catch section
        TraceUtils.TraceMethodExit("GetWeeklyShifts");

        return dtWeeklyShifts;
    }
    /// <summary>
    /// method to get the shift timings of the assigned resources
    /// </summary>
    /// <param name="fromDt"></param>
    /// <returns></returns>
    public DataTable GetPreviousDayShift(DateTime fromDt)
    {
        #region Local Variables
        string className = "eScheduler_Reallocation1.GetPreviousDayShift";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        DataSet shifts = null;
        TraceUtils.TraceMethodEntry("GetPreviousDayShift");

        ResourceAllocationBoardManager detection = null;
        DataTable dtPreviousDayShifts = null;
        #endregion
        #region try section
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "FromDate: " + fromDt;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            //get the shift timings of the assigned resources
            detection = new ResourceAllocationBoardManager();
            // The previous day is sent as an en-US short date (M/d/yyyy).
            shifts = detection.GetEmployeeShifts(strCompanyName, fromDt.ToString("d", new System.Globalization.CultureInfo("en-US")), strServiceCenter, empList, "");
            dtPreviousDayShifts = shifts.Tables[0];
            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        #endregion try section
        #region catch section
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "FromDate: " + fromDt;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }
            throw;
        }

        #endregion catch section

        TraceUtils.TraceMethodExit("GetPreviousDayShift");

        return dtPreviousDayShifts;
    }
    /// <summary>
    /// method to check the stop SO for BDE
    /// </summary>
    /// <param name="chkTaskStartResult"></param>
    /// <param name="strCompanyName"></param>
    /// <param name="defaultStartTime"></param>
    /// <param name="defaultEndTime"></param>
    public void GetBDEForStopOrders(DataSet chkTaskStartResult, string strCompanyName, DateTime defaultStartTime, DateTime defaultEndTime)
    {
        #region Local Variables

        string className = "eScheduler_Reallocation1.GetBDEForStopOrders";
        string strSource = string.Empty;
        string strUserName = string.Empty;
        #endregion
        try
        {
            strUserName = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnEnableLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);

            if (blnEnableLog)
            {
                strSource = "Parameters - Username: " + strUserName + Environment.NewLine + "Company:" + strCompanyName
                            + Environment.NewLine + " defStartime:" + defaultStartTime
                            + Environment.NewLine + " defEndime:" + defaultEndTime;
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_START, source, strSource, "", "", "", "");
            }
            ResourceAllocSchedularManager resObj = new ResourceAllocSchedularManager();
            // The current session user, trimmed, is passed as the acting user.
            resObj.BDEForStopOrders(chkTaskStartResult, strCompanyName, Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).Trim(), defaultStartTime, defaultEndTime);

            if (blnEnableLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                            LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (strSource == string.Empty)
                {
                    strSource = "Parameters - Username:" + strUserName + Environment.NewLine + "Company:" + strCompanyName
                            + Environment.NewLine + " defStartime:" + defaultStartTime
                            + Environment.NewLine + " defEndime:" + defaultEndTime;
                }
                string errorTool = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUserName), className,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strSource, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), errorTool);
            }

            // This catch does not rethrow: the save loop carries on and the label reports that the
            // operation could not be performed.
            lblErrorMessage.Visible = true;
            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_OperationCannotbePerformed_") as string;
        }
    }


    #endregion

    /// <summary>
    /// Page method called from client script to log a browser error; source is logged as the method
    /// name, and the line and column go in the stack-trace field.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static void GetJavascriptError(string message, string source, string lineno, string colno)
    {
        //To Log the Javascript exception in Web-Service
        if (LogUtility.EnableExceptionLog)
        {
            string sourceCode = source;
            string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
            string strSource = "Parameters - Username:" + username + Environment.NewLine;
            string errorTool = "";
            LogUtility.AddLogDetails(Convert.ToString(username), sourceCode,
                    LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_JAVASCRPT, strSource, "", message, "lineno: " + lineno + " colno: " + colno, errorTool);
        }
    }
}
