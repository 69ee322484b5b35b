/*
 * Serves the scheduling calendar page's map view, its week navigation and its notification badge.
 * Static page methods are called from client script; they read comma-separated lists and the
 * company ID from session, fetch service order segments, employee locations or equipment through
 * the eScheduler manager classes, and return the arrays. The list keys must already be in session:
 * when one is missing, the matching getter returns null rather than failing. Other page methods
 * store map display flags in session. The event handlers work out the start of the shown week and
 * redraw the allocation matrix. Most methods log failures when exception logging is on and then
 * rethrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.IO;
using System.Data;
using System.Text;
using System.Globalization;
using MELNELIN.eService.eScheduler;
using MELNELIN.eInfra.Admin;
using MELNELIN.eInfra.User;
using MELNELIN.eInfra.Admin.DAL;
using MELNELIN.eInfra.DiagnosticsSetup;
using eInfra.Logging;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{

    #region Local Variables

    ApplicationSettings objApplicationSettings = new ApplicationSettings();
    string language = String.Empty;
    string serviceCenterList = string.Empty;
    string suitMechMiles = string.Empty;
    /// <summary>
    /// Prefix for the method names written to the log by the instance handlers, as in
    /// "_ByOrder.lnkToday_Click"; the static methods spell the prefix out in their own strings.
    /// </summary>
    string className = "_ByOrder";
    /// <summary>
    /// Log source passed by the instance handlers; each static page method declares its own local
    /// "Web" string, because a static method cannot read this instance field.
    /// </summary>
    string source = "Web";
    string strServiceCenter = string.Empty;
    string strSOS1FilterCriteria = string.Empty;
    /// <summary>
    /// Static, so one table is shared by every instance of this page and every request in the
    /// application, not held per user.
    /// </summary>
    private static Hashtable htAppSetting = new Hashtable();
    Hashtable hashobj = new Hashtable();
    eService.eScheduler.Helper objHelper = new eService.eScheduler.Helper();
    List<double> lstFromShift = new List<double>();
    List<double> lstToShift = new List<double>();
    string strLastSearchedResource = string.Empty;
    private string lblMenuDtls = "_Details_";
    private string lblMenuParts = "_Parts_";
    private string lblMenuAssign = "_Assignments_";
    private string lblMenuSkill = "_Skill_";
    private string lblMenuTask = "_Tasks_";
    private string lblMenuAllDetails = "_Tasks_";
    private string lblMenuSuitMech = "_SuitableMech_";
    private string lblMenuDealloc = "_Deallocate_";
    private string lblMenuRealloc = "_Reallocate_";
    private string lblMenuCustDtls = "_CustomerDetails_";
    private string lblResendAllocMail = "_ResendAllocMail_";
    private string lblResendDeAllocMail = "_ResendDeAllocMail_";
    private string lblMenuMonthlyAssign = "_MonthlyAssignments_";
    private string lblRecentOrders = "Recent Order(s)";
    private string lblCurrentSC = "_CurrentSC_";
    private string lblShowMap = "_ShowMap_";
    private string lblViewDetails = "Click to view Details";
    DataSet dsShiftWeeks = new DataSet();

    #endregion

    public partial class Notification
    {
        public string NotificationID { get; set; }
        public string Company { get; set; }
    }

    #region SOS Map Logic

    /// <summary>
    /// Builds a directions link from the department address (saddr) to the segment's worksite
    /// (daddr). Each part is trimmed and kept only when non-empty, and a comma follows each kept
    /// part except the country. For example, worksite "12 Main St", city "Springfield" and country
    /// "US" give "12 Main St,Springfield,US". After the replace this becomes "12 Main
    /// St,+Springfield,+US". If the country is empty the last kept part keeps its comma, so the
    /// link ends in ",+". A null field throws at Trim; the error is logged and rethrown.
    /// </summary>
    public static string GetMapURL(MELNELIN.eService.eScheduler.ServiceOrderSegment objSegDetails, MELNELIN.eService.eScheduler.Address objAddress)
    {
        string mapURI = string.Empty;
        StringBuilder sbsource = new StringBuilder();
        StringBuilder sbdest = new StringBuilder();
        try
        {
            if (!objSegDetails.WorksiteAddress.Trim().Equals(""))
            {
                sbdest.Append(objSegDetails.WorksiteAddress.Trim() + ",");
            }

            if (!objSegDetails.WorksiteApartment.Trim().Equals(""))
            {
                sbdest.Append(objSegDetails.WorksiteApartment.Trim() + ",");
            }

            if (!objSegDetails.WorksiteCity.Trim().Equals(""))
            {
                sbdest.Append(objSegDetails.WorksiteCity.Trim() + ",");
            }

            if (!objSegDetails.WorksiteState.Trim().Equals(""))
            {
                sbdest.Append(objSegDetails.WorksiteState.Trim() + ",");
            }

            if (!objSegDetails.WorksiteZipcode.Trim().Equals(""))
            {
                sbdest.Append(objSegDetails.WorksiteZipcode.Trim() + ",");
            }

            if (!objSegDetails.WorksiteCountry.Trim().Equals(""))
            {
                sbdest.Append(objSegDetails.WorksiteCountry);
            }


            if (!objAddress.DepartmentAddress1.Trim().Equals(""))
            {
                sbsource.Append(objAddress.DepartmentAddress1.Trim() + ",");
            }

            if (!objAddress.DepartmentAptNo.Trim().Equals(""))
            {
                sbsource.Append(objAddress.DepartmentAptNo.Trim() + ",");
            }

            if (!objAddress.DepartmentCity.Trim().Equals(""))
            {
                sbsource.Append(objAddress.DepartmentCity.Trim() + ",");
            }

            if (!objAddress.DepartmentState.Trim().Equals(""))
            {
                sbsource.Append(objAddress.DepartmentState.Trim() + ",");
            }

            if (!objAddress.DepartmentZip.Trim().Equals(""))
            {
                sbsource.Append(objAddress.DepartmentZip.Trim() + ",");
            }

            if (!objAddress.DepartmentCountry.Trim().Equals(""))
            {
                sbsource.Append(objAddress.DepartmentCountry.Trim());
            }

            // The host comes from AppSettings under "MapSite". Each comma in both builders becomes
            // ",+", so the parts are joined by "+" after the comma. No other URL encoding is
            // applied, so spaces inside a part go into the link as they are.
            mapURI = "http://" + AppSettings["MapSite"].ToString() + "/maps?saddr=" + sbsource.Replace(",", ",+") + "&daddr=" + sbdest.Replace(",", ",+");
            return mapURI;
        }
        catch (Exception ex)
        {

            // Writes a log entry only when exception logging is on. Either way the exception is
            // rethrown with throw;, which keeps the original stack trace for the client call.
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.GetMapURL";
                // HttpContext.Current is checked here so that building the log entry cannot itself
                // fail when no request context exists.
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }

    /// <summary>
    /// Page method for the segment markers. It reads the segment list saved in session under
    /// "SOSDetailsMap", with the current company ID, and returns the segment details for the map.
    /// It returns null when no list has been stored.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static MELNELIN.eService.eScheduler.ServiceOrderSegment[] GetSOSDetailsMapView()
    {
        string mthdname = "_ByOrder.GetSOSDetailsMapView";
        string parameters = string.Empty;
        string username = string.Empty;
        string source = "Web";
        MELNELIN.eService.eScheduler.ServiceOrderSegment[] serviceDetails = null;

        try
        {
            username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            // Trace entries are written only when logging is on and this user is selected for
            // trace logging. The same flag guards both the start entry and the end entry.
            bool isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (isTraceLog)
            {
                // parameters is filled only on the trace path. The catch block fills it only when
                // it is still empty, so the username is never written twice.
                parameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }

            if (HttpContext.Current.Session["SOSDetailsMap"] != null)
            {
                string soslist = HttpContext.Current.Session["SOSDetailsMap"].ToString();
                // The stored list can end in a comma. "101,102," becomes "101,102" before it is
                // passed to the manager.
                soslist = soslist.TrimEnd(',');
                MELNELIN.eService.eScheduler.ServiceOrderSegmentManager objSegmentMgr = new MELNELIN.eService.eScheduler.ServiceOrderSegmentManager();
                // Session["CURRENT_COMPANY_ID"] is read with ToString, so a missing company ID
                // throws. The exception is logged and rethrown to the client.
                serviceDetails = objSegmentMgr.GetServiceOrderSegmentDetailsMapView(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), soslist);
            }

            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
        return serviceDetails;
    }

    #endregion

    #region Employee Map Logic

    /// <summary>
    /// Page method for the technician markers. It loads the employees listed in session under
    /// "EMPLOYEE_LIST" for the current company, then sets an image path on each record. It returns
    /// null when the list is absent.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static eService.eScheduler.ServiceEmployeeMap[] GetEmployeeLocationsDetails()
    {
        string mthdname = "_ByOrder.GetEmployeeLocationsDetails";
        string parameters = string.Empty;
        string username = string.Empty;
        string source = "Web";

        eService.eScheduler.ServiceEmployeeMap[] empLocations = null;
        try
        {
            username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            bool isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (isTraceLog)
            {
                parameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }

            string emplist = "";
            if (HttpContext.Current.Session["EMPLOYEE_LIST"] != null)
            {
                // Unlike the segment and equipment lists, this list is passed on as stored, with
                // no trailing comma trimmed.
                emplist = HttpContext.Current.Session["EMPLOYEE_LIST"].ToString();
                MELNELIN.eService.eScheduler.ServiceEmployeeManager objSegmentMgr = new MELNELIN.eService.eScheduler.ServiceEmployeeManager();
                empLocations = objSegmentMgr.FetchServiceEmployeeDetailsMapView(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), emplist);
                // Each record's ImageFilePath is replaced with a path that GetEmployeeImagePath
                // has checked on disk. The employee code is trimmed first, so padded codes still
                // match the file name.
                if (empLocations != null && empLocations.Length > 0)
                {
                    foreach (eService.eScheduler.ServiceEmployeeMap serviceEmployeeMap in empLocations)
                    {
                        serviceEmployeeMap.ImageFilePath = GetEmployeeImagePath(serviceEmployeeMap.EmployeeCode.Trim());
                    }
                }
            }

            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
        return empLocations;
    }

    /// <summary>
    /// Saves map coordinates for the technicians named in the "SyncTechnicians" setting.
    /// Technicians[i] is a JSON object with "Lat" and "Lng" members, and it is paired with the i-th
    /// code in the comma-separated setting. For example, with setting "A1,B2,C3", Technicians[0] =
    /// {"Lat":"12.5","Lng":"77.6"} stores A1 at 12.5, 77.6.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static void InsertSyncTechLocationsDetails(string[] Technicians)
    {
        try
        {
            // When the key is missing from the config, ConfigurationManager returns null and
            // ToString throws, so control goes to the catch block. An empty value skips the whole
            // save.
            if (System.Configuration.ConfigurationManager.AppSettings["SyncTechnicians"].ToString() != "")
            {
                string syncMechCodes = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["SyncTechnicians"]);
                string[] spltMechCodes = syncMechCodes.Split(',');
                MELNELIN.eService.eScheduler.ServiceEmployeeManager objSegmentMgr = new MELNELIN.eService.eScheduler.ServiceEmployeeManager();
                // The loop runs exactly three times. Technicians and the split setting each need
                // at least three entries, or indexing throws and the exception is logged and
                // rethrown.
                for (int i = 0; i < 3; i++)
                {
                    string Lat = JObject.Parse(Technicians[i])["Lat"].ToString();
                    string Long = JObject.Parse(Technicians[i])["Lng"].ToString();
                    objSegmentMgr.InsertServiceEmployeeDetailsMapView(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), spltMechCodes[i], Convert.ToDouble(Lat), Convert.ToDouble(Long));
                }
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.InsertSyncTechLocationsDetails";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }

    #endregion

    #region Equipment Marker

    /// <summary>
    /// Page method for the equipment markers. It follows the same pattern as GetSOSDetailsMapView,
    /// but reads the unit list from "UnitNumberMap" and trims its trailing comma, returning null
    /// when the list is absent.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static MELNELIN.eService.eScheduler.ServiceOrderSegment[] GetEquipmentlocation()
    {
        string mthdname = "_ByOrder.GetEquipmentlocation";
        string parameters = string.Empty;
        string username = string.Empty;
        string source = "Web";
        MELNELIN.eService.eScheduler.ServiceOrderSegment[] UnitNumberDetails = null;

        try
        {
            username = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
            bool isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (isTraceLog)
            {
                parameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }

            if (HttpContext.Current.Session["UnitNumberMap"] != null)
            {
                string unitlist = HttpContext.Current.Session["UnitNumberMap"].ToString();
                unitlist = unitlist.TrimEnd(',');
                MELNELIN.eService.eScheduler.ServiceOrderSegmentManager objSegmentMgr = new MELNELIN.eService.eScheduler.ServiceOrderSegmentManager();
                UnitNumberDetails = objSegmentMgr.GetEquipmentDetails(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), unitlist);
            }

            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdname, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
        return UnitNumberDetails;
    }

    #endregion

    #region Common Marker Function

    /// <param name="marker">tech or equip or SOS</param>
    /// <param name="value">true or false</param>
    [System.Web.Services.WebMethod]
    public static void setMarkerSession(string marker, string value)
    {
        try
        {
            switch (marker)
            {
                case "tech":
                    HttpContext.Current.Session["ShowOnMapTech"] = value;
                    break;
                case "equip":
                    HttpContext.Current.Session["ShowOnMapEquip"] = value;
                    break;
                case "SOS":
                    HttpContext.Current.Session["ShowOnMapSOS"] = value;
                    break;
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.setMarkerSession";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }

    #endregion


    /// <summary>
    /// To get the Employee Image path by employee code, or the default image when none exists
    /// </summary>
    public static string GetEmployeeImagePath(string employeeCode)
    {
        string strEmpImgFilePath = string.Empty;
        try
        {
            strEmpImgFilePath = "../EmployeeImages/" + employeeCode + ".jpg";
            if (!File.Exists(HttpContext.Current.Request.MapPath(strEmpImgFilePath)))
            {
                strEmpImgFilePath = "../EmployeeImages/person.svg";
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.GetEmployeeImagePath";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine + "EmployeeCode: " + employeeCode + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
        return strEmpImgFilePath;
    }

    /// <summary>
    /// Storing Map State in session when the user hover out.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string SetSessionValue(string mapState)
    {
        try
        {
            HttpContext.Current.Session["MapViewState"] = mapState;
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.SetSessionValue";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine + "MapState: " + mapState + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
        return mapState;
    }

    /// <summary>
    /// Saves the client's show-map flag in session under "ShowMap", as it was sent; nothing is
    /// returned.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static void SetShowMapSession(string mapState)
    {
        try
        {
            HttpContext.Current.Session["ShowMap"] = mapState;
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.SetShowMapSession";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine + "MapState: " + mapState + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }
    /// <summary>
    /// Runs when the user picks a date. If the session is no longer flagged alive, it registers a
    /// script that closes the open popups and stops before anything is recalculated.
    /// </summary>
    protected void txtCalSelectedDate_TextChanged(object sender, EventArgs e)
    {
        string methodname = className + ".txtCalSelectedDate_TextChanged";
        string parameters = string.Empty;
        string username = string.Empty;
        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            bool isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (isTraceLog)
            {
                parameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }

            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                ClientScript.RegisterClientScriptBlock(GetType(), "Reload", "<script>CloseAllPopupAfterSessionTimeout();</script>");
                return;
            }

            Calendar cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            // The text must match the page's Format exactly; otherwise ParseExact throws
            // FormatException, which is logged and rethrown.
            DateTime currentDateTime = DateTime.ParseExact(this.txtCalSelectedDate.Text, this.Format, null);
            DateTime firstDayOfMonth = Convert.ToDateTime(currentDateTime.Date);

            // With CalendarWeekRule.FirstDay and Monday as the first day, week 1 is the week that
            // contains January 1, however short it is. A late-December day keeps its own year and
            // gets week 53 or higher, and that is the year passed on below.
            int currentWeekNumber = cal.GetWeekOfYear(firstDayOfMonth, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            int currentWeekYear = currentDateTime.Year;

            // The start date depends on the week number, the year and the week length chosen in
            // ddlDaysInWeek. It is stored as ALLOCATION_START_DATE, where other handlers can find
            // the week being shown.
            DateTime StartOfWeek = GetStartDateOfWeek(currentWeekNumber, currentWeekYear, ddlDaysInWeek.SelectedItem.Text);
            StartOfWeek.AddDays(6);
            Session["ALLOCATION_START_DATE"] = StartOfWeek;

            btnNext.Enabled = true;
            btnPrevious.Enabled = true;
            btnNextWeek.Enabled = true;
            btnPreviousWeek.Enabled = true;

            // The segment list is refilled before the grid is drawn. When the hidden field holds
            // "SuitMech", suitable resources are highlighted instead of the plain weekly matrix
            // being redrawn.
            FillSOSSegments();
            if (hdnfld.Value == "SuitMech")
                HighlightSuitableResource();
            else
                DrawAllocationMatrixForWeek(StartOfWeek);

            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }

    /// <summary>
    /// Jumps to the week that holds the server's current local time. It uses the same week-number
    /// rule as the date picker, but it has no session-alive check.
    /// </summary>
    protected void lnkToday_Click(object sender, EventArgs e)
    {
        string methodname = className + ".lnkToday_Click";
        string parameters = string.Empty;
        string username = string.Empty;
        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            bool isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (isTraceLog)
            {
                parameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }

            Calendar cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            DateTime currentDateTime = DateTime.Now;

            DateTime firstDayOfMonth = Convert.ToDateTime(currentDateTime.Date);

            int currentWeekNumber = cal.GetWeekOfYear(firstDayOfMonth, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            int currentWeekYear = currentDateTime.Year;

            DateTime StartOfWeek = GetStartDateOfWeek(currentWeekNumber, currentWeekYear, ddlDaysInWeek.SelectedItem.Text);
            StartOfWeek.AddDays(6);

            Session["ALLOCATION_START_DATE"] = StartOfWeek;

            // Here the matrix is drawn before the segment list is refilled, and it is always the
            // plain weekly matrix, whatever the hidden field holds.
            DrawAllocationMatrixForWeek(StartOfWeek);

            btnNext.Enabled = true;
            btnPrevious.Enabled = true;
            btnNextWeek.Enabled = true;
            btnPreviousWeek.Enabled = true;

            FillSOSSegments();
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }
    #region GetAuthorisedServiceCenters
    /// <summary>
    /// Loads the branches allowed for the company in strCompanyName and the service center list
    /// selected in session. It stores the result in session under "SERVICE_CENTER_LIST" and also
    /// returns it.
    /// </summary>
    private DataSet GetAuthorisedServiceCenter()
    {
        string methodname = className + ".GetAuthorisedServiceCenter";
        string parameters = string.Empty;
        string username = string.Empty;
        DataSet dsBranches = null;
        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            bool isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (isTraceLog)
            {
                parameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }

            MELNELIN.eService.eScheduler.ServiceOrderSegmentManager objSvcOrderSegMgr = new MELNELIN.eService.eScheduler.ServiceOrderSegmentManager();

            dsBranches = new DataSet();
            // Session["SelectedServiceCenterList"] is cast with (string): a null passes through as
            // null, but a non-string value throws InvalidCastException.
            dsBranches = objSvcOrderSegMgr.GetAllBranchNamesForUser(strCompanyName, (string)Session["SelectedServiceCenterList"]);
            Session["SERVICE_CENTER_LIST"] = dsBranches;
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception Exp)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string strArgument = LogUtility.GetSerializedData(Exp);
                LogUtility.AddLogDetails(Convert.ToString(username), methodname, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(Exp.Message), Convert.ToString(Exp.StackTrace), strArgument);
            }
            throw;
        }

        return dsBranches;
    }

    #endregion

    #region BindServiceCenters

    /// <summary>
    /// Calls GetAuthorisedServiceCenter and ignores the returned DataSet, so its only effect is the
    /// session entry. When exception logging is on, a failure is logged by both methods before it
    /// reaches the caller.
    /// </summary>
    private void BindServiceCenters()
    {

        try
        {
            GetAuthorisedServiceCenter();
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = className + ".BindServiceCenters";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Page method that returns the user's notification count as a string. It returns "0" when any
    /// of CURRENT_USER, CURRENT_COMPANY_ID or userAllSCList is missing from session, or when no row
    /// comes back.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string UpdateNotificationCount()
    {
        MELNELIN.eService.eScheduler.ServiceOrderSegmentManager objSvcOrderSegMgr = new MELNELIN.eService.eScheduler.ServiceOrderSegmentManager();
        DataSet dt = new DataSet();
        string Count = "0";
        try
        {
            if (System.Web.HttpContext.Current.Session["CURRENT_USER"] != null && System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"] != null && System.Web.HttpContext.Current.Session["userAllSCList"] != null)
            {
                // The user name is lowercased and each single quote is doubled before it is sent,
                // so "ab'C" becomes "ab''c".
                dt = objSvcOrderSegMgr.GetNotificationCountForUser(Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).ToLower().Replace("'", "''"), Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"]), Convert.ToString(System.Web.HttpContext.Current.Session["userAllSCList"]));
                if (dt != null && dt.Tables[0].Rows.Count > 0)
                {
                    // Only the first row of the first table is read, and its TotalCount column is
                    // converted to a string; a DBNull value gives an empty string.
                    Count = Convert.ToString(dt.Tables[0].Rows[0]["TotalCount"]);
                }
                else
                {
                    Count = "0";
                }
            }
            else
            {
                return "0";
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.UpdateNotificationCount";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
        return Count;
    }

    /// <summary>
    /// Instance method, not a page method. It passes its four arguments straight to the segment
    /// manager, and on failure it logs all four before rethrowing.
    /// </summary>
    public void UpdateNotificationForUser(string NotificationID, string strUserName, string company, string serviceCenter)
    {
        try
        {
            MELNELIN.eService.eScheduler.ServiceOrderSegmentManager objSvcOrderSegMgr = new MELNELIN.eService.eScheduler.ServiceOrderSegmentManager();
            objSvcOrderSegMgr.UpdateNotificationForUser(NotificationID, strUserName, company, serviceCenter);
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.UpdateNotificationForUser";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine + "NotificationID: " + NotificationID + Environment.NewLine + "strUserName:" + strUserName + Environment.NewLine + "company:" + company + Environment.NewLine + "SC:" + serviceCenter + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
            throw;
        }
    }

    /// <summary>
    /// Records a client-side script error. The script source is logged as the method name, and line
    /// and column go in the slot that server errors use for the stack trace. It has no try block,
    /// so a failure while logging reaches the caller.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static void GetJavascriptError(string message, string source, string lineno, string colno)
    {
        if (LogUtility.EnableExceptionLog)
        {
            string mthdName = source;
            string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
            string parameters = "Parameters - Username:" + username + Environment.NewLine;
            string strArgument = "";
            LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_JAVASCRPT, parameters, "", message, "lineno: " + lineno + " colno: " + colno, strArgument);
        }
    }

    #region Digi Learning Part
    /// <summary>
    /// Returns the legend text from SetLegend. Unlike the other methods here, it does not rethrow:
    /// after logging a failure it returns an empty string.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string GetLegends()
    {
        string mystring = string.Empty;
        try
        {
            mystring = SetLegend();
        }
        catch (Exception ex)
        {

            if (LogUtility.EnableExceptionLog)
            {
                string mthdName = "_ByOrder.GetLegends";
                string username = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string strArgument = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), mthdName, LoggingConstants.MSG_METHOD_EXCEPTION, LoggingConstants.SOURCE_WEB, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strArgument);
            }
        }
        return mystring;
    }
    #endregion
}
