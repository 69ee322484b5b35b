/*
 * Code-behind for a scheduling page that shows one resource's allocations for one day on a
 * DayPilot scheduler and navigator. Page_Load drives the work: it checks the session, reads the
 * allocation date, service orders, segments, line numbers, resource and the previous allocation's
 * values from the query string, and builds a one-row shift table from the ShftHrs range. From that
 * row it derives the shift and lunch windows, then loads holidays and allocations. The allocation
 * table is fetched only on the first request and cached in Session["Allocation"]; postbacks and
 * navigator range changes bind from that cached table. A static web method lets client script have
 * the mail adapter notify a technician of a deallocation.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

using DayPilot.Web.Ui.Events;

using MELNELIN.eInfra.Admin.DAL;
using MELNELIN.eService.eScheduler;

using eInfra.Logging;

public partial class eScheduler_Allocation1 : BasePage
{
    #region Variables

    /// <summary>
    /// Set from Session["Allocation"] on every load, so it always refers to the cached allocation
    /// table rather than a fresh query.
    /// </summary>
    DataTable table;
    DataSet objDS = new DataSet();

    /// <summary>
    /// Filled by splitting the comma-separated ServiceOrders, ServiceSegNos and LineNos query
    /// values; each stays null when its key is absent, so check before indexing.
    /// </summary>
    string[] strNewServiceOrder = null;
    string[] strNewServiceOrderSeg = null;
    string[] strNewLineNos = null;
    /// <summary>
    /// Split from the BackOrder query value; Page_Load replaces a missing or empty array with a
    /// single "0" element.
    /// </summary>
    string[] strBackOrder;
    /// <summary>
    /// Read from the InternalDrop query value with Convert.ToBoolean, which throws on anything
    /// other than a true/false string.
    /// </summary>
    bool internalDrop = false;
    /// <summary>
    /// Rebuilt on every Page_Load with exactly one row taken from the ShftHrs query value.
    /// </summary>
    DataTable shifts = new DataTable();
    DateTime shiftStart;
    DateTime shiftEnd;
    double TotalShiftHours;
    DateTime lunchStart;
    DateTime lunchEnd;
    double dblShiftHours;
    double dblLunchHours;
    /// <summary>
    /// Set when the shift's end falls on a later calendar date than its start, such as a
    /// 22:00-06:00 shift.
    /// </summary>
    bool blnNextDay = false;
    /// <summary>
    /// Stay null unless the query string supplies OldStartDate and OldEndDate.
    /// </summary>
    DateTime? dtOldStartDate;
    DateTime? dtrOldEndDate;
    string strOldResource = null;
    int cellTracker = 0;
    double diffstartend = 0;
    double diffstartendmins = 0;
    double endmyshift = 0;
    int daystoadd = 0;
    bool isEmpOrgHoliday = false;
    double rem_est_hours;
    TimeSpan rem_est_mins;

    DataRow[] drOrganisationHolidays;
    DataRow[] drEmployeeHoliday;
    DataRow[] drHolidayByServiceCenter;

    MELNELIN.eService.eScheduler.ServiceOrderSegment objServiceOrdSegDetails = new MELNELIN.eService.eScheduler.ServiceOrderSegment();
    DataSet dsEmpLeaves;
    DataSet dsOrganisationLeave;
    DataSet dsEmployeeHolidayByServiceCenterLeave;
    DataSet dsOrganisationHolidays;
    DataSet dsEmployeeHoliday;
    DataSet dsEmployeeHolidayByServiceCenter;
    string Format = string.Empty;

    #region Mail body constant variables

    private string DeallocMail;
    private string AllocMail;
    private string ReallocMail;
    private string FailureDeallocMail;
    private string FailureAllocMail;
    private string FailureReallocMail;
    private string RecordModifiedorDeleted;

    #endregion

    DateTime prevDayShiftEnd;
    /// <summary>
    /// Re-read from the MaxEstimatedHrsAllowed application setting on every load.
    /// </summary>
    double MaxEstimatedHrsAllowed = 0;
    bool noShift = false;
    public DataSet dsHolidayView;
    public DataSet dsOrganisationHoliday;
    #endregion

    protected ProfileCommon Profile
    {
        // Uses an "as" cast, so this yields null if the context profile is not a ProfileCommon.
        get { return Context.Profile as ProfileCommon; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // Uses an "as" cast, so this yields null if the application instance is not the site's
            // global_asax type.
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }

    /// <summary>
    /// Kept in ViewState so postbacks reuse the date parsed on the first request; until it is
    /// stored, the getter returns default(DateTime), which is DateTime.MinValue.
    /// </summary>
    private DateTime fromDate
    {
        get
        {
            if (ViewState["FromDate"] != null)
            {
                return (DateTime)ViewState["FromDate"];
            }
            return new DateTime();
        }
        set
        {
            ViewState["FromDate"] = value;
        }
    }

    #region WebMethod

    /// <summary>
    /// To notify the technician of a deallocation
    /// </summary>
    /// <param name="ServiceOrder">Service Order</param>
    /// <param name="resourceID">Employee ID</param>
    /// <param name="StartDate">Start Date</param>
    /// <param name="EndDate">End Date</param>
    [WebMethod()]
    public static void SendDeallocationMailToTech(string ServiceOrder, string resourceID, string StartDate, string EndDate)
    {
        // The method is static, so it cannot use the page's instance logging fields and declares
        // its own locals.
        string className = "Allocation";
        string methodName = className + ".SendDeallocationMailToTech";
        string source = "Web";
        string methodInput;
        try
        {
            // Convert.ToString turns a missing session entry into an empty string instead of
            // throwing.
            string currentUser = System.Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            // Evaluated once so the start and end log entries are written, or skipped, as a pair.
            bool methodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (methodLog)
            {
                methodInput = "Parameters - Username: " + currentUser + " ServiceOrder: " + ServiceOrder
                              + " resourceID: " + resourceID + " StartDate: " + StartDate + " EndDate: " + EndDate + Environment.NewLine;
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source
                                           , methodInput, "", "", "", "");
            }

                    string userEmployeeID = string.Empty;
                    // The employee ID stays empty when the session has no entry or only
                    // whitespace; Convert.ToString keeps the Trim call from failing on null.
                    if (System.Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]).Trim() != string.Empty)
                    {
                        userEmployeeID = System.Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]);
                    }

                    eInfra.MailDetailsAdapter.MailDetails objmaildetails = new eInfra.MailDetailsAdapter.MailDetails();
                    // ToString throws when the company ID is missing from the session; the catch
                    // below logs that and rethrows it to the caller.
                    string strCompId = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();
                    // The adapter chooses the notification from the "deallocation" type and
                    // receives both the affected resource and the acting user's employee ID.
                    objmaildetails.NotifyUser("deallocation", strCompId, resourceID, userEmployeeID, ServiceOrder, StartDate, EndDate);
                    
                    if (methodLog)
                    {
                        LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source
                                                   , "", "", "", "", "");
                    }
            }
            catch (Exception ex)
            {
                // The try block assigns methodInput only when trace logging is on, so it is not
                // definitely assigned here; the parameter text is rebuilt in methodInput2.
                if (LogUtility.EnableExceptionLog)
            {
                string currentUser = System.Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                string methodInput2 = "Parameters - Username: " + currentUser + " ServiceOrder: " + ServiceOrder
                    + " resourceID: " + resourceID + " StartDate: " + StartDate + " EndDate: " + EndDate + Environment.NewLine;
                string exceptionData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source
                                           , methodInput2, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exceptionData);
            }
            // A bare throw rethrows the exception with its original stack trace, so the
            // client-side call sees the failure.
            throw;
        }
    }

    #endregion WebMethod

    protected void Page_Load(object sender, EventArgs e)
    {
        methodName = className + ".Page_Load";
        try
        {
            // When the session is missing or not flagged alive, the page returns without binding
            // anything, so the controls render empty.
            if (Session["SESSION_IS_ALIVE"] == null ||
                !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                return;
            }

            currentUser = System.Convert.ToString(Session["CURRENT_USER"]);
            bool methodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (methodLog)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;

                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source
                                           , methodInput, "", "", "", "");
            }

            #region setting Javascript Messages

            // Runs on every request, including postbacks, so the HolidayAlloc script variable is
            // always present on the page.
            SetJavascriptMessages();
            #endregion

            //load the settings value to hashtable
            if (!IsPostBack)
            {
                // Application settings are loaded into application state once and then shared by
                // all users and requests.
                if (HttpContext.Current.Application["AppSettings"] == null)
                {
                    ApplicationSettings objAppSettings = new ApplicationSettings();
                    HttpContext.Current.Application["AppSettings"] = objAppSettings.GetApplicationSettings();

                }

                // AllocDt uses ':' as its date separator; it becomes '/' before DateTime.Parse
                // reads it with the current culture.
                fromDate = DateTime.Parse(Request.QueryString["AllocDt"].Replace(':', '/'));
                // A copy of the original date is kept under its own ViewState key, separate from
                // fromDate.
                ViewState["FromDateCell"] = fromDate;
                htAppSetting = (Hashtable)HttpContext.Current.Application["AppSettings"];
                Format = htAppSetting["DateFormat"].ToString();

                lblErrorMessage.Text = "";
            }

            // The sizing script is registered on every load, so the layout is reapplied after each
            // postback.
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", "SetHeightWidth();SetPopupDimension();", true);

            Format = htAppSetting["DateFormat"].ToString();
            MaxEstimatedHrsAllowed = Convert.ToDouble(htAppSetting["MaxEstimatedHrsAllowed"].ToString());

            #region Kill others session to have same user in diff sessions

            // This check is skipped for the "msa" login; for other users it compares the
            // application-wide IsKilled flag with the logged-in user.
            if (Session["LOGGEDIN_USER"] != null && Application["IsKilled"] != null && Session["LOGGEDIN_USER"].ToString() != "msa")
            {
                // While the flag reads "true" and another user is recorded as the application's
                // current user, this session is sent to the login page.
                if (Application["IsKilled"].ToString().ToLower() == "true" && !(Application["AppCurrentUser"].ToString() == Session["LOGGEDIN_USER"].ToString()))
                {
                    Response.Redirect("~/User/LoginForm.aspx");
                }

                if (Application["IsKilled"].ToString().ToLower().Contains("true"))
                {
                    // IsKilled can hold a comma-separated list whose first element names the user
                    // whose session must end.
                    var currentUserCache = Application["IsKilled"].ToString().Split(',');
                    if (currentUserCache[0] == Session["LOGGEDIN_USER"].ToString())
                    {
                        // The flag is cleared before the redirect so it removes only one session;
                        // Response.Redirect(url) ends the request, so later code does not run.
                        Application["IsKilled"] = null;
                        Response.Redirect("~/User/LoginForm.aspx");
                    }
                }
            }
            #endregion

            if (Session["CURRENT_COMPANY_ID"] != null)
            {
                strCompanyName = Session["CURRENT_COMPANY_ID"].ToString();
            }
            // strServiceCenter is taken from ViewState["SC"] whenever that entry exists; a null
            // entry makes both tests false.
            if (ViewState["SC"] != null || Convert.ToString(ViewState["SC"]) != string.Empty)
            {
                strServiceCenter = Convert.ToString(ViewState["SC"]);
            }
            if (Request.QueryString["ServiceOrders"] != null)
            {
                strNewServiceOrder = Request.QueryString["ServiceOrders"].ToString().Split(',');
            }
            if (Request.QueryString["ServiceSegNos"] != null)
            {
                strNewServiceOrderSeg = Request.QueryString["ServiceSegNos"].ToString().Split(',');
            }
            if (Request.QueryString["LineNos"] != null)
            {
                strNewLineNos = Request.QueryString["LineNos"].ToString().Split(',');
            }

            if (Request.QueryString["RID"] != null)
            {
                // strResourceID drives the employee-name lookup on the next line and the holiday
                // and leave lookups further down.
                strResourceID = Request.QueryString["RID"].ToString();

            }

            //Name
            lblResourceNameValue.Text = PopulateEmpName(strCompanyName, strResourceID);
            if (Request.QueryString["InternalDrop"] != null)
            {
                internalDrop = Convert.ToBoolean(Request.QueryString["InternalDrop"].ToString());
            }
            if (Request.QueryString["OldStartDate"] != null)
            {
                // For the French-Canadian culture, a yyyy/MM/dd format is parsed with the current
                // culture; otherwise a day-first "dd/MM/yyyy HH:mm:ss" pattern is tried exactly.
                if (GetCulture() == GetGlobalResourceObject("_Default", "_frCA_") as string)
                {
                    try
                    {
                        if (Format == "yyyy/MM/dd")
                        {
                            dtOldStartDate = Convert.ToDateTime(Request.QueryString["OldStartDate"].ToString());
                        }
                        else
                        {
                            // ParseExact with a null provider uses the current culture and throws
                            // unless the text matches the pattern exactly, which sends control to
                            // the catch fallback.
                            dtOldStartDate = DateTime.ParseExact(Request.QueryString["OldStartDate"].ToString(), "dd/MM/yyyy HH:mm:ss", null);

                        }
                    }
                    catch (System.Exception)
                    {
                        // The fallback parses with the current culture; if that fails too, the
                        // exception reaches the outer catch.
                        dtOldStartDate = Convert.ToDateTime(Request.QueryString["OldStartDate"].ToString());
                    }
                }
                else
                    dtOldStartDate = Convert.ToDateTime(Request.QueryString["OldStartDate"].ToString());

            }
            if (Request.QueryString["OldEndDate"] != null)
            {

                // The end date follows the same culture rules and fallback as the start date
                // above.
                if (GetCulture() == GetGlobalResourceObject("_Default", "_frCA_") as string)
                {
                    try
                    {
                        if (Format == "yyyy/MM/dd")
                        {
                            dtrOldEndDate = Convert.ToDateTime(Request.QueryString["OldEndDate"].ToString());
                        }
                        else
                        {
                            dtrOldEndDate = DateTime.ParseExact(Request.QueryString["OldEndDate"].ToString(), "dd/MM/yyyy HH:mm:ss", null);

                        }
                    }
                    catch (System.Exception)
                    {
                        dtrOldEndDate = Convert.ToDateTime(Request.QueryString["OldEndDate"].ToString());
                    }
                }
                else
                    dtrOldEndDate = Convert.ToDateTime(Request.QueryString["OldEndDate"].ToString());

            }
            if (Request.QueryString["OldRID"] != null)
            {
                strOldResource = (Request.QueryString["OldRID"].ToString());

            }
            if (Request.QueryString["EmpList"] != null)
            {
                empList = (Request.QueryString["EmpList"].ToString());

            }
            if (Request.QueryString["BackOrder"] != null)
            {
                strBackOrder = Request.QueryString["BackOrder"].ToString().Split(',');
            }

            // Downstream code can index strBackOrder[0] without a null check because of this "0"
            // default.
            if (strBackOrder == null || strBackOrder.Length == 0)
            {
                strBackOrder = "0".ToString().Split(',');
            }

            //Culture
            strOldCulture = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();

            if (Request.QueryString["AllocDt"] != null)
            {
                //Date
                hdnDate.Value = Request.QueryString["AllocDt"].ToString();
                // The reallocation link carries the same AllocDt value plus the service centers
                // stored in the session.
                hlnkReallocation.NavigateUrl = Page.ResolveUrl("Reallocation.aspx?AllocDt=" + Request.QueryString["AllocDt"].ToString() + "&serviceCenterList=" + Convert.ToString(Session["techServiceCenters"]).Replace("'", @"'"));

                // For the Japanese culture, the date is written year first with that culture's
                // month and day names; other cultures use the thread's long date format.
                if (GetCulture() == GetGlobalResourceObject("_Default", "_jaJP_") as string)
                {
                    lblStartDateValue.Text = fromDate.ToString("yyyy MMMM dd dddd", new System.Globalization.CultureInfo(GetGlobalResourceObject("_Default", "_jaJP_") as string));
                }
                else
                {
                    lblStartDateValue.Text = fromDate.ToLongDateString();
                }
                Session["CalenderClickedDate"] = fromDate.ToLongDateString();
            }

            Format = htAppSetting["DateFormat"].ToString();

            // The scheduler is anchored to fromDate before the shift helpers run for this day and
            // the previous day.
            DayPilotScheduler1.StartDate = fromDate;
            GetWeeklyShifts(fromDate, "0");

            GetPreviousDayShift(fromDate.AddDays(-1));

            //Shift Hours
            lblShiftHours.Visible = false;
            lblShiftHoursValue.Visible = false;

            // The shift label is shown only when the ShiftHours setting is "1" and ShftHrs has
            // more than three characters; HtmlEncode keeps the raw query text from being rendered
            // as markup.
            if ((Request.QueryString["ShftHrs"] != null) &&
                (AppSettings["ShiftHours"] != null && AppSettings["ShiftHours"].ToString() == "1") &&
                (Request.QueryString["ShftHrs"].ToString().Length > 3))
            {
                lblShiftHoursValue.Text = HttpUtility.HtmlEncode(Request.QueryString["ShftHrs"].ToString());
                lblShiftHours.Visible = true;
                lblShiftHoursValue.Visible = true;
                strShiftHours = Request.QueryString["ShftHrs"].ToString();
            }

            SetMenuItemsAsPerAccessRights();
            ApplyCultureSpecificNames();

            // ShiftID is the table's unique, non-null key; every other column is later read back
            // from Rows[0].
            shifts = new DataTable("Shifts");
            DataColumn Dc = shifts.Columns.Add("ShiftID", typeof(string));
            Dc.AllowDBNull = false;
            Dc.Unique = true;

            shifts.Columns.Add("ShiftHours", typeof(double));
            shifts.Columns.Add("ShiftStart", typeof(TimeSpan));
            shifts.Columns.Add("LunchHours", typeof(int));
            shifts.Columns.Add("LunchStart", typeof(TimeSpan));

            if (AppSettings["ShiftHours"] != null)
            {
                // ShftHrs is split on '-' into a start and an end time, as in "08:00-17:00".
                string[] strShift = Request.QueryString["ShftHrs"].ToString().Split('-');
                // The defaults are a 9-hour shift and a 1-hour lunch at 12:00; ShiftStart and
                // ShiftHours are replaced just below, so only the lunch values keep these
                // defaults.
                DataRow dr1 = shifts.NewRow();
                dr1[0] = Guid.NewGuid();
                dr1[1] = 9;
                dr1[2] = strShift[0];
                dr1[3] = 1;
                dr1[4] = new TimeSpan(12, 00, 0);
                shifts.Rows.Add(dr1);
                // A midnight start becomes 00:15 and a midnight end becomes 23:45, which keeps
                // both times on the allocation day; e.g. "08:00-00:00" yields 23.75 - 8 = 15.75
                // hours.
                if (strShift[0] == "00:00")
                    strShift[0] = "00:15";
                if (strShift[1] == "00:00")
                    strShift[1] = "23:45";
                shifts.Rows[0]["ShiftStart"] = strShift[0];
                double shidtsttime, shiftEndTime;
                shidtsttime = Convert.ToDouble(TimeSpan.Parse(strShift[0]).TotalHours);
                shiftEndTime = Convert.ToDouble(TimeSpan.Parse(strShift[1]).TotalHours);
                // The shift length is end minus start in hours, plus 24 when the end is earlier;
                // e.g. "22:00-06:00" gives 6 - 22 = -16, so 24 + (-16) = 8 hours.
                shifts.Rows[0]["ShiftHours"] = (shiftEndTime - shidtsttime);
                if (shiftEndTime < shidtsttime)
                {
                    shifts.Rows[0]["ShiftHours"] = 24 + (shiftEndTime - shidtsttime);
                }
                if (strShift[0] == "00:00" && strShift[1] == "00:00" && Request.QueryString["ServiceOrders"] != null &&
                    Request.QueryString["ServiceSegNos"] != null)
                {
                    lblErrorMessage.Visible = true;
                    lblErrorMessage.Text = GetGlobalResourceObject("_Default", "_NoShiftAlloc_").ToString();
                }
                else if (strShift[0] == "00:00" && strShift[1] == "00:00")
                {
                    noShift = true;
                }
            }

                // The shift start is the allocation date joined with the shift time; the end adds
                // ShiftHours, so a 22:00 start with 8 hours ends at 06:00 the next day.
                shiftStart = Convert.ToDateTime(fromDate.ToShortDateString() + " " + shifts.Rows[0]["ShiftStart"].ToString());
                shiftEnd = shiftStart.AddHours(Convert.ToDouble(shifts.Rows[0]["ShiftHours"].ToString()));
                // Lunch is placed on the allocation date at the row's lunch start and lasts
                // LunchHours.
                lunchStart = Convert.ToDateTime(fromDate.ToShortDateString() + " " + shifts.Rows[0]["LunchStart"].ToString());
                lunchEnd = lunchStart.AddHours(Convert.ToDouble(shifts.Rows[0]["LunchHours"].ToString()));
                dblShiftHours = Convert.ToDouble(shifts.Rows[0]["ShiftHours"].ToString());
                dblLunchHours = Convert.ToDouble(shifts.Rows[0]["LunchHours"].ToString());
                // Taken from the computed start and end, so it equals ShiftHours whenever the
                // shift length is whole minutes.
                TotalShiftHours = Convert.ToDouble((shiftEnd - shiftStart).TotalHours);

                // Comparing the short date strings detects a shift that crosses midnight.
                if (shiftStart.ToShortDateString() != shiftEnd.ToShortDateString())
                {
                    blnNextDay = true;
                }

                #region Setting default hours of DayPilotScheduler behind the previous day's schedule/allocations

                // Subtracting a zero span leaves tmSpanReverse equal to the shift's time of day,
                // so the scheduler opens scrolled to the shift start.
                TimeSpan tmSpanForward = TimeSpan.Parse(shiftStart.TimeOfDay.ToString());
                TimeSpan tmSpanReverse = tmSpanForward.Subtract(new TimeSpan(0, 0, 0));

                DayPilotScheduler1.SetScrollX(DayPilotScheduler1.StartDate.Date.AddHours(tmSpanReverse.TotalHours));
                // Business hours cover the whole day, so no part of an overnight shift is shown
                // outside business hours.
                DayPilotScheduler1.BusinessBeginsHour = 0;
                DayPilotScheduler1.BusinessEndsHour = 24;
                #endregion

                //// -Leave for Employee/ORG
                dsEmpLeaves = CheckResourceHoliday(fromDate, strResourceID);

                if (strResourceID != string.Empty)
                {
                    // The resource and raw ShftHrs value are kept in the session under these keys
                    // only when a resource ID is present.
                    Session["resourceidforleaves"] = strResourceID.ToString();
                    Session["ShiftHoursforleave"] = Request.QueryString["ShftHrs"].ToString();
                }
                dsOrganisationLeave = CheckOrganisationHoliday(fromDate);
                //// -End Leave for Employee/ORG

                if (!Page.IsPostBack)
                {
                    // Initialise Assignments
                    Session["AssignmentsforMechanic"] = null;
                    Session["dtAssignmentsforMechanic"] = null;
                    Session["ValueofJ"] = null;

                    GetAssignmentsForMechanic(fromDate.Month);

                    // End initialisation

                    // Navigator
                    DayPilotNavigator1.SelectionStart = fromDate;
                    DayPilotScheduler1.StartDate = fromDate;

                    Session["ValueofJ"] = null;
                    Session["internalDrop"] = null;

                    // The AllocationByShift setting "1" chooses GetAllocationWithinShift; any
                    // other value uses GetData, and the result becomes the page's cached
                    // allocation table.
                    if (htAppSetting["AllocationByShift"].ToString() != null && htAppSetting["AllocationByShift"].ToString() == "1")
                    {
                        Session["Allocation"] = GetAllocationWithinShift();
                    }
                    else
                    {
                        Session["Allocation"] = GetData();
                    }
                    // The deallocation table and the current query string are also kept in the
                    // session for later requests.
                    Session["Deallocated"] = SetDataTable();
                    Session["URL"] = Request.Url.Query;

                    ShowBackOrderListMessage();

                }
                // DataSource is assigned on every load, but DataBind runs only on the first
                // request; later binds come from the navigator handler or from the controls' own
                // state.
                table = (DataTable)Session["Allocation"];
                DayPilotNavigator1.DataSource = Session["Allocation"];
                DayPilotScheduler1.DataSource = Session["Allocation"];
                DayPilotNavigator1.DataSource = Session["Allocation"];
                if (!Page.IsPostBack)
                {
                    try
                    {
                        DayPilotNavigator1.DataBind();
                        DayPilotScheduler1.DataBind();

                    }
                    catch (Exception ex)
                    { throw ex; }
                }

            if (methodLog)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source
                                           , "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // methodInput may still be empty if the failure happened before trace logging
                // built it, so a minimal parameter string is supplied.
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                string exceptionData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source
                                           , methodInput, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exceptionData);
            }
            // The exception is rethrown after logging so the normal ASP.NET error handling still
            // runs.
            throw;
        }
    }
    
    #region SetJavascriptMessages

    public void SetJavascriptMessages()
    {
        // Sets the class-level methodName used in log entries; callers that log afterwards set
        // their own name again.
        methodName = className + ".SetJavascriptMessages";
        try
        {
            currentUser = System.Convert.ToString(Session["CURRENT_USER"]);
            bool methodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (methodLog)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;

                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source
                                           , methodInput, "", "", "", "");
            }
            //SHOW ERROR MESSAGE FOR HOLIDAY CONFLICT 
            #region | Script |

            StringBuilder sbScript = new StringBuilder();

            // Declares a global client-side variable HolidayAlloc holding the localized
            // holiday-conflict message for the page's scripts.
            sbScript.Append("HolidayAlloc" + "=\"" + Convert.ToString(GetGlobalResourceObject("_Default", "_HolidayAllocations_")) + "\";");

            // RegisterClientScriptBlock emits the block once per page type under the "InitVar"
            // key, even if called more than once in a request.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "InitVar", "<script>" + sbScript.ToString() + ";</script>");
            #endregion | Script |

            if (methodLog)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source
                                           , "", "", "", "", "");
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
                string exceptionData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source
                                           , methodInput, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exceptionData);
            }
            throw;
        }
    }
    #endregion // SetJavascriptMessages

    #region Allocation Methods
    /// <summary>
    /// Fetches the employee's display name, returning an empty string when the lookup finds no
    /// employee.
    /// </summary>
    private string PopulateEmpName(string CompanyName, string EmpNo)
    {
        methodName = className + ".PopulateEmpName";
        ServiceEmployee serviceEmployee = new ServiceEmployee();
        MELNELIN.eService.eScheduler.ServiceEmployeeManager objServiceEmployeeManager = new MELNELIN.eService.eScheduler.ServiceEmployeeManager();
        try
        {
            currentUser = System.Convert.ToString(Session["CURRENT_USER"]);
            bool methodLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (methodLog)
            {
                methodInput = "Parameters - Username: " + currentUser
                              + " CompanyName: " + CompanyName + " EmpNo: " + EmpNo + Environment.NewLine;
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source
                                           , methodInput, "", "", "", "");
            }
            // The lookup uses the strCompanyName and strResourceID fields, not the parameters;
            // Page_Load passes those same fields, so the values match there.
            serviceEmployee = objServiceEmployeeManager.FetchServiceEmployeeDetails(strCompanyName, strResourceID);
            
            if (methodLog)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source
                                           , "", "", "", "", "");
            }
            if (serviceEmployee != null)
            {
                return serviceEmployee.ServiceEmployeeName1;
            }
            return "";

        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username: " + currentUser
                                  + " CompanyName: " + CompanyName + " EmpNo: " + EmpNo + Environment.NewLine;
                }
                string exceptionData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source
                                           , methodInput, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exceptionData);
                // The exception is rethrown only when exception logging is enabled; otherwise it
                // is swallowed and control reaches the final return.
                throw;
            }
        }
        // Reached only after a swallowed exception; it returns the name held by the
        // ServiceEmployee that was constructed before the lookup.
        return serviceEmployee.ServiceEmployeeName1;
    }
    /// <summary>
    /// Rebinds the navigator to the session-cached allocations when its visible range changes, so
    /// navigating does not refetch data.
    /// </summary>
    protected void DayPilotNavigator1_VisibleRangeChanged(object sender, DayPilot.Web.Ui.Events.Navigator.VisibleRangeChangedEventArgs e)
    {
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                // When the session has expired, the client script reloads the parent window and
                // closes this one instead of binding.
                ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "window.parent.location.reload(true);window.close();", true);
            }
            else
            {
                currentUser = System.Convert.ToString(Session["CURRENT_USER"]);
                DayPilotNavigator1.DataSource = Session["Allocation"];
                DayPilotNavigator1.DataBind();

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
                string exceptionData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source
                                           , methodInput, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exceptionData);
            }
            throw;
        }
    }
    
    #endregion Allocation Methods
}
