/*
 * Handles sorting and paging of two service order grids, builds the service center checkbox lists,
 * and serves notification data to page scripts through static web methods. Sorting stores the sort
 * expression and one grid-wide direction in ViewState, then SortGridView reloads the current page
 * of orders from the database and rebinds both grids. FillMultiCompanyServiceCenter and
 * SetSCDescDS look up the centers the current user may access and cache their descriptions in
 * DsSCWithDesc, which the fill method reuses when it is already set. The fill method writes the
 * selected and full center lists to session state, where SortGridView and the notification methods
 * read them back. Every method logs an exception when exception logging is enabled and then
 * rethrows it.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MELNELIN.eService.eScheduler;
using eInfra.Logging;
using MELNELIN.eInfra.Admin.DAL;
using MELNELIN.eInfra.User.DAL;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

public partial class _Default : BasePage
{
    /// <summary>
    /// Each header click flips one direction that is shared by all columns, so clicking a second
    /// column continues the toggle instead of restarting it. On the first click ViewState holds no
    /// direction, so the getter returns Ascending, this switches it to Descending, and the grid is
    /// sorted with DESCENDING.
    /// </summary>
    protected void gvSOSegs_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {
            string sortExpression = e.SortExpression;
            // Kept in ViewState so that GetSortColumnIndex can find the sorted column on later
            // postbacks of this page.
            ViewState["SortExpression"] = sortExpression;

            if (GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                SortGridView(sortExpression, DESCENDING);
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                SortGridView(sortExpression, ASCENDING);
            }
        }
        catch (Exception error)
        {
            // The same pattern appears in every method here: the exception is written to the log
            // only when exception logging is on, and the bare throw rethrows it with its stack
            // trace so the caller still sees the failure.
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".gvSOSegs_Sorting";
                string userId = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + userId + Environment.NewLine;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }
    }


    /// <summary>
    /// Stored in ViewState so the direction survives postbacks. On the first read the getter writes
    /// Ascending, so the property never returns an unset value.
    /// </summary>
    SortDirection GridViewSortDirection
    {
        //Get the property
        get
        {
            //If the Viewstate object doesn't exist, 
            //create it and set it to Ascending.
            if (ViewState["sortDirection"] == null)
            {
                ViewState["sortDirection"] = SortDirection.Ascending;
            }
            //Callers will reference the Viewstate object.
            return (SortDirection)ViewState["sortDirection"];
        }
        //Set the property
        set { ViewState["sortDirection"] = value; }
    }

    

    /// <summary>
    /// Returns the index of the first column whose SortExpression equals the one saved by
    /// gvSOS_Sorting, or -1 when no column matches, as happens before any sort has been stored.
    /// </summary>
    private int GetSortColumnIndex(GridView gv)
    {
        //Iterate through the Columns collection to determine the index
        //of the column being sorted.
        try
        {
            foreach (DataControlField field in gv.Columns)
            {
                if (field.SortExpression == (string)ViewState["SortExpression"])
                {
                    return gv.Columns.IndexOf(field);
                }
            }
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".GetSortColumnIndex";
                string userId = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + userId + Environment.NewLine;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }
        return -1;
    }

    /// <summary>
    /// Reloads the current page of orders from the database with the given sort and then rebinds
    /// both grids. The sort is applied by the query, so the grids show rows in the order the query
    /// returns them.
    /// </summary>
    private void SortGridView(string sortExpression, string direction)
    {

        try
        {
            // Both grids take the pager's current page so they show the same page that is fetched
            // below.
            gvSOS1.PageIndex = gvSOS2.PageIndex = ucPagingSO.CurrentPage;

            string ExId = string.Empty;
            if (Session["EXTEND_LOGIN_ID"] != null)
                ExId = Session["EXTEND_LOGIN_ID"].ToString();
            // The sort expression and the direction constant are joined with one space. The value
            // is read back in the query call below and stays in session for later requests.
            Session["SORT_EXP"] = sortExpression + " " + direction;
            ResourceAllocationBoardManager objRAB = new ResourceAllocationBoardManager();

            // The list applied in the work panel (Session["serviceCenter"]) takes priority, as in
            // FetchServicesFromDB. Otherwise Session["SelectedServiceCenterList"] must already be set, normally by
            // FillMultiCompanyServiceCenter. Calling ToString on a missing entry throws, and the
            // catch below logs the exception and rethrows it. The filter and sort are passed as
            // empty strings when absent. The boolean-like settings are lowercased so the query
            // receives "true" or "false" in one casing.
            dsServicesWithSeg = objRAB.GetAllServiceOrdersWithPaging(strCompanyName, "ALL", Convert.ToString(Session["serviceCenter"]) != "" ? (string)Session["serviceCenter"] : Session["SelectedServiceCenterList"].ToString(),
               ucPagingSO.CurrentPage, ucPagingSO.PageSize, (Session["ROW_FILTER"] == null ? string.Empty : Session["ROW_FILTER"].ToString()), (Session["SORT_EXP"] == null ? string.Empty : Session["SORT_EXP"].ToString()),
               htAppSetting["IsAutoWorkProgress"].ToString(), Convert.ToString(htAppSetting["WarrantyExpiringDays"]), Convert.ToString(htAppSetting["AllowExpWarr"]).ToLower(),
               Convert.ToString(htAppSetting["ShowOpenOrders"]).ToLower(), Convert.ToString(htAppSetting["IsJapanAddressFormat"]).ToLower(),
               Convert.ToString(htAppSetting["ShowBlockOrders"]).ToLower(), Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower());

            // The full result, with segments, is kept in session. The rest of this method works on
            // dsServices, which is read after GetOnlyOrders runs.
            Session["dsFillSOSSeg"] = dsServicesWithSeg;
            GetOnlyOrders();

            if (dsServices != null && dsServices.Tables.Count > 0 && dsServices.Tables[0].Rows.Count > 0)
            {
                // The total row count comes from the TotalCount column of the first row, so every
                // returned row is expected to carry it. An empty result sets the pager total to 0.
                ucPagingSO.TotalCount = Convert.ToInt32(dsServices.Tables[0].Rows[0]["TotalCount"]);
            }
            else
            {
                ucPagingSO.TotalCount = 0;
            }

            SetPageContextSO();

            // dsServices is dereferenced here without a null check, so a null dataset throws and
            // the catch logs and rethrows the exception.
            if (dsServices.Tables.Count > 0)
            {
                if (dsServices.Tables[0].Rows.Count == 0)
                {
                    // When no orders match, one blank row is added so the grids still render their
                    // header and layout. For example, with zero orders this adds one empty row,
                    // its ServiceOrder_Number is empty, and row 0 is hidden in both grids below.
                    dsServices.Tables[0].Rows.Add(dsServices.Tables[0].NewRow());
                }

                gvSOS1.DataSource = gvSOS2.DataSource = dsServices;
                gvSOS1.DataBind();
                gvSOS2.DataBind();
                // An empty order number marks the placeholder row added above, which is then
                // hidden in both grids.
                if (dsServices.Tables[0].Rows[0]["ServiceOrder_Number"].ToString() == "" || dsServices.Tables[0].Rows[0]["ServiceOrder_Number"].ToString() == string.Empty)
                {
                    gvSOS1.Rows[0].Visible = false;
                    gvSOS2.Rows[0].Visible = false;
                }
            }
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".SortGridView";
                string userId = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + userId + Environment.NewLine;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }
    }
    /// <summary>
    /// The arrow follows GridViewSortDirection, which after gvSOSegs_Sorting holds the direction
    /// that was just applied.
    /// </summary>
    private void AddSortImage(int columnIndex, GridViewRow headerRow)
    {
        try
        {
            System.Web.UI.WebControls.Image sortImage = new System.Web.UI.WebControls.Image();
            if (GridViewSortDirection == SortDirection.Ascending)
            {
                sortImage.ImageUrl = "~/images/asc11.gif";
                sortImage.AlternateText = "Ascending Order";
            }
            else
            {
                sortImage.ImageUrl = "~/images/desc11.gif";
                sortImage.AlternateText = "Descending Order";
            }

            sortImage.Attributes.Add("style", "cursor:hand; margin-left:5px; margin-top:-5px;");
            sortImage.Attributes.Remove("onclick");
            // AddAt inserts at position 2, so the header cell must already hold at least two
            // controls; otherwise the call throws and the catch rethrows the exception.
            headerRow.Cells[columnIndex].Controls.AddAt(2, sortImage);
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".AddSortImage";
                string userId = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + userId + Environment.NewLine;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }
    }
    /// <summary>
    /// Rebinds only gvSOS1, using whatever DataSource it holds in this request. gvSOS2 is left as
    /// it is.
    /// </summary>
    protected void btnRefreshWO_Click(object sender, EventArgs e)
    {
        try
        {
            gvSOS1.DataBind();
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".btnRefreshWO_Click";
                string userId = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + userId + Environment.NewLine;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }
    }

    private void ChangeDate(string dateToBeSet)
    {
        // The local className shadows the field so that log entries carry the method name as well.
        string className = this.className + ".ChangeDate";
        string parameters = string.Empty;
        string userId = string.Empty;
        try
        {
            userId = Convert.ToString(Session["CURRENT_USER"]);
            // Trace entries for start and end are written only when logging is on and the current
            // user is selected for trace logging.
            bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
            if (isTraceLogEnabled)
            {
                parameters = "Parameters - Username: " + userId + Environment.NewLine
                             + "DateToBeSet: " + dateToBeSet;
                LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }
            System.Globalization.Calendar cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            // The input must match Format exactly, or ParseExact throws and the exception is
            // logged and rethrown.
            DateTime dt = DateTime.ParseExact(dateToBeSet, Format, null);
            DateTime date = Convert.ToDateTime(dt.Date);
            // With CalendarWeekRule.FirstDay and Monday as the first day, week 1 is the week that
            // holds the first day of the year, even if that week is partial. A date in the first
            // days of the year therefore gets week 1, and the last days of the year can get week
            // 53. The year paired with the week is always the year of the date itself.
            int weekNo = cal.GetWeekOfYear(date, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            int year = dt.Year;



            // The start of the week is worked out from the week number, the year and the text of
            // the days-per-week choice. The result is stored in session as the allocation start
            // date.
            DateTime firstDateOfWeek = GetStartDateOfWeek(weekNo, year, ddlDaysInWeek.SelectedItem.Text);
            Session["ALLOCATION_START_DATE"] = firstDateOfWeek;
            if (isTraceLogEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_END, source, "", "", "", "",
                                         "");
            }
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username: " + userId + Environment.NewLine
                            + "DateToBeSet: " + dateToBeSet;
                }
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace),
                                         serializedException);
            }
            throw;
        }
    }
    /// <summary>
    /// Builds a quoted center list from the user's access rows and stores the center descriptions
    /// in DsSCWithDesc, which FillMultiCompanyServiceCenter reuses instead of querying again.
    /// </summary>
    public void SetSCDescDS()
    {
        string className = this.className + ".SetSCDescDS";
        string parameters = string.Empty;
        string userId = string.Empty;
        try
        {
            userId = Convert.ToString(Session["CURRENT_USER"]);
            bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
            if (isTraceLogEnabled)
            {
                parameters = "Parameters - Username: " + userId + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }
            // Session["ACTIVE_APP_NAME"] must be set, or ToString throws on a missing entry.
            UserManager objUserManager = new UserManager(System.Web.HttpContext.Current.Session["ACTIVE_APP_NAME"].ToString(), MELNELIN.eInfra.Admin.DAL.eInfraConstants.CONNECTION_STRING.ToString());

            DataSet dsSCDetails = new DataSet();

            string strscLst = string.Empty;

            // The current user name is lowercased before the comparison, so any casing of this
            // special name is looked up under a fixed account name instead of the user's own name.
            if (Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).ToLower() == "msa") //R16.12 Partner Portal
            {
                dsSCDetails = objUserManager.GetServiceCenterByUserandCompany("eScheduler", strCompanyName);
            }
            else
            {
                dsSCDetails = objUserManager.GetServiceCenterByUserandCompany(Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]), strCompanyName);
            }

            // Assumes that the lookup returned at least one table. Otherwise the indexer throws
            // and the catch logs and rethrows the exception.
            DataTable dtAccessLst = dsSCDetails.Tables[0];
            String[] SCArr = new String[0];
            //Build the serviceCenterList for SQL query
            foreach (DataRow row in dtAccessLst.Rows)
            {

                // A row's Service Center column may hold several codes separated by commas. Each
                // code is trimmed, wrapped in single quotes and followed by a comma. For example,
                // "A, B" adds "'A','B',".
                SCArr = Convert.ToString(row["Service Center"]).Split(',');
                for (int i = 0; i < SCArr.Length; i++)
                {
                    strscLst += "'" + SCArr[i].ToString().Trim() + "',";
                }
                // The query runs once per access row with the list built so far, so the last pass
                // covers the centers of every row. When there are no rows, DsSCWithDesc keeps its
                // previous value.
                DsSCWithDesc = objApplicationSettings.GetAllServiceCentersbyCompany(strCompanyName, strscLst.TrimEnd(','));
            }
          
            if (isTraceLogEnabled)
            {
                LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_END, source, "", "", "",
                                         "", "");
            }
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + userId + Environment.NewLine;
                }
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace),
                                         serializedException);
            }
            throw;
        }
    }

    //Method to populate sc in all three panel
    public void FillMultiCompanyServiceCenter()
        {
            // Results are written to both checkbox lists, to hdnDefaultSC and, unless the page was
            // opened from the exception report, to several session entries that SortGridView and
            // the notification methods read later.
            string className = this.className + ".FillMultiCompanyServiceCenter";
            string parameters = string.Empty;
            string userId = string.Empty;
            try
            {
                userId = Convert.ToString(Session["CURRENT_USER"]);
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
                if (isTraceLogEnabled)
                {
                    parameters = "Parameters - Username: " + userId + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
                }
                MELNELIN.eInfra.Admin.DAL.ApplicationSettings objAppSetting = new MELNELIN.eInfra.Admin.DAL.ApplicationSettings();
                StringBuilder sbServiceCenterValue = new StringBuilder();
                StringBuilder sbCompServiceCenters = new StringBuilder();
              
                StringBuilder sbSOTab = new StringBuilder();
                StringBuilder sbTechTab = new StringBuilder();
                DataSet dsSC = new DataSet();
                string strscLst = string.Empty;
                string userAllSCList = string.Empty;

                // Both checks together require a nonempty application name. Without one, nothing
                // is built and no session entries are changed.
                if (System.Convert.ToString(Session["ACTIVE_APP_NAME"]) != null && System.Convert.ToString(Session["ACTIVE_APP_NAME"]) != string.Empty)
                {
                    UserManager objUserManager = new UserManager(System.Web.HttpContext.Current.Session["ACTIVE_APP_NAME"].ToString(), MELNELIN.eInfra.Admin.DAL.eInfraConstants.CONNECTION_STRING.ToString());
                    // The setting is read with ToString, so a missing SelectOnlyDefaultSC key
                    // throws and the catch logs and rethrows the exception. Only a value of "true"
                    // in any casing selects default mode.
                    String defaultSelect = System.Configuration.ConfigurationManager.AppSettings["SelectOnlyDefaultSC"].ToString().ToLower();

                    if (System.Convert.ToString(Session["CURRENT_USER"]) != null && System.Convert.ToString(Session["CURRENT_USER"]) != string.Empty)
                    {
                        if (Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).ToLower() == "msa") //R16.12 Partner Portal
                        {
                            dsSC = objUserManager.GetServiceCenterByUserandCompany("eScheduler", strCompanyName);
                        }
                        else
                        {
                            dsSC = objUserManager.GetServiceCenterByUserandCompany(Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]), strCompanyName);
                        }

                        // When the user has no access rows, the lists and session entries are left
                        // untouched.
                        if (dsSC != null && dsSC.Tables.Count > 0 && dsSC.Tables[0].Rows.Count > 0)
                        {
                            DataTable dtAccessLst = dsSC.Tables[0];
                            String[] SCArr = new String[0];

                            List<string> available_SC_desc = new List<string>();

                            //Code to select only default service center according to web.config variable if default center exists in user access
                            string UserCompany = dtAccessLst.Rows[0]["Company"].ToString().Trim();
                            // The company and default values are taken from the first access row
                            // only.
                            string defaultCompany = dtAccessLst.Rows[0]["Default Company"].ToString().Trim();
                            string defaultSC = dtAccessLst.Rows[0]["Default Service Center"].ToString().Trim();
                            bool flag = false;

                            if (defaultSelect == "true") //defult to be selected
                            {

                                //check if company have any access
                                if (UserCompany != defaultCompany)
                                {
                                    // A flag set to true means the user's company is not the
                                    // default company, so the loop below checks the first returned
                                    // center instead of the configured default.
                                    flag = true;
                                }
                                else
                                {
                                    // The default center starts the selected list without a
                                    // trailing comma. When flag is false, the loop never appends
                                    // to this list, so it stays as this one quoted code.
                                    strscLst = "'" + defaultSC + "'";
                                    hdnDefaultSC.Value = defaultSC;
                                }
                                //Select All based on the user access options
                                sbCompServiceCenters.Append("<li id=checkAllSC><label><input type=checkbox unchecked onchange=ChkAll(this)  name=chkcenter value=All> All<span></span></label></li>");
                                // In default mode the All boxes start unchecked, because only the
                                // default center is checked. In select-all mode both All boxes
                                // start checked. The two builders feed the work order panel list
                                // and the technician view list.
                                sbServiceCenterValue.Append("<li id=checkAllSCMulti><label><input type=checkbox unchecked onchange=ChkAllMulti(this) name=chkcenterMultiAll value=All> All<span></span></label></li>");
                            }
                            else //No default center is Selected
                            {
                                hdnDefaultSC.Value = "";
                                sbCompServiceCenters.Append("<li id=checkAllSC><label><input type=checkbox checked onchange=ChkAll(this)  name=chkcenter value=All> All<span></span></label></li>");
                                sbServiceCenterValue.Append("<li id=checkAllSCMulti><label><input type=checkbox checked onchange=ChkAllMulti(this) name=chkcenterMultiAll value=All> All<span></span></label></li>");
                            }

                            //Build the serviceCenterList for SQL query
                            foreach (DataRow row in dtAccessLst.Rows)
                            {
                                SCArr = Convert.ToString(row["Service Center"]).Split(',');
                                for (int i = 0; i < SCArr.Length; i++)
                                {
                                    // Collects every center from every access row. For example,
                                    // rows "A,B" and "C" give "'A','B','C',".
                                    userAllSCList = userAllSCList + "'" + SCArr[i].ToString().Trim() + "',";
                                }
                                // The centers are listed once, after the last access row, when
                                // userAllSCList holds the centers of every row.
                                if (dtAccessLst.Rows.IndexOf(row) < dtAccessLst.Rows.Count - 1)
                                    continue;

                                DataSet DsSC = null;
                                // A dataset already filled, for example by SetSCDescDS, is reused
                                // and no query is made. Otherwise the query result is cached in
                                // DsSCWithDesc for later calls.
                                if (DsSCWithDesc == null)
                                {
                                    // The query result is cached in DsSCWithDesc. Later calls, and
                                    // any call after SetSCDescDS, reuse it even if the user's
                                    // access has changed in the meantime.
                                    DsSC = objAppSetting.GetAllServiceCentersbyCompany(strCompanyName, userAllSCList.TrimEnd(','));
                                    DsSCWithDesc = DsSC;
                                }
                                else
                                {
                                    DsSC = DsSCWithDesc;
                                }

                                String sc_desc = "";
                                for (int i = 0; i < DsSC.Tables[0].Rows.Count; i++)
                                {
                                    sc_desc = Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenterDesc"]);
                                    //code to check only default service center code if codes exists
                                    if (defaultSelect == "true")
                                    {
                                        // Only the first center returned is checked. It is
                                        // appended to the selected list and becomes the hidden
                                        // default. For example, with returned centers X and Y, X
                                        // is checked, the list is "'X',", and hdnDefaultSC holds
                                        // X.
                                        if (flag == true && i == 0) //default flag
                                        {
                                            sbCompServiceCenters.Append("<li><label><input type=checkbox checked onchange=FillServiceCenter(this) name=workOrderPanelSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                            sbServiceCenterValue.Append("<li><label><input type=checkbox checked onchange=FillServiceCenter(this) name=techViewSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                           
                                            strscLst = strscLst + "'" + DsSC.Tables[0].Rows[i]["ServiceCenter"].ToString().Trim() + "',";
                                            hdnDefaultSC.Value = DsSC.Tables[0].Rows[i]["ServiceCenter"].ToString().Trim();
                                        }
                                        else if (flag == false && defaultSC.Trim() == DsSC.Tables[0].Rows[i]["ServiceCenter"].ToString().Trim())
                                        {
                                            // The center whose code equals the configured default
                                            // is checked. It is not appended to strscLst because
                                            // it was placed there before the loop.
                                            sbCompServiceCenters.Append("<li><label><input type=checkbox checked onchange=FillServiceCenter(this) name=workOrderPanelSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                            sbServiceCenterValue.Append("<li><label><input type=checkbox checked onchange=FillServiceCenter(this) name=techViewSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                        }
                                        else
                                        {
                                            // Every other center in default mode is listed but
                                            // left unchecked and is not part of the selected list.
                                            sbCompServiceCenters.Append("<li><label><input type=checkbox unchecked onchange=FillServiceCenter(this) name=workOrderPanelSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                            sbServiceCenterValue.Append("<li><label><input type=checkbox unchecked onchange=FillServiceCenter(this) name=techViewSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                        }
                                    }
                                    else //Whole SC to be seleccted
                                    {
                                        // With SelectOnlyDefaultSC not set to true, every returned
                                        // center is checked and appended to the selected list.
                                        strscLst = strscLst + "'" + DsSC.Tables[0].Rows[i]["ServiceCenter"].ToString().Trim() + "',";
                                           
                                        sbCompServiceCenters.Append("<li><label><input type=checkbox checked onchange=FillServiceCenter(this) name=workOrderPanelSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                        sbServiceCenterValue.Append("<li><label><input type=checkbox checked onchange=FillServiceCenter(this) name=techViewSC id=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + " value=" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "> " + sc_desc + "  [" + Convert.ToString(DsSC.Tables[0].Rows[i]["ServiceCenter"]) + "]<span></span></label></li><span></span></label></li>");
                                        
                                    }
                                    available_SC_desc.Add(DsSC.Tables[0].Rows[i]["ServiceCenter"].ToString());
                                }
                            }

                            // When FromExceptionReport is true, the session values from earlier
                            // calls are kept, but the checkbox lists are still rebuilt.
                            if (!Convert.ToBoolean(Session["FromExceptionReport"]))
                            {
                                // techServiceCenters and SelectedServiceCenterList hold only the
                                // checked centers, while userAllSCList holds every accessible
                                // center. For example, with default B and access to A, B and C,
                                // the selected list is "'B'" and userAllSCList is "'A','B','C'".
                                Session["techServiceCenters"] = strscLst.TrimEnd(',');
                                Session["SelectedServiceCenterList"] = strscLst.TrimEnd(',');
                                Session["userAllSCList"] = userAllSCList.TrimEnd(',');
                                Session["defaultServiceCenter"] = hdnDefaultSC.Value;
                            }
                            filterbyservicecenterid.InnerHtml = sbCompServiceCenters.ToString();
                            ByServiceCenter.InnerHtml = sbServiceCenterValue.ToString();

                            // A stored value of true shows the hide-map image, false shows the
                            // show-map image, and any other value hides both. When ShowMap is
                            // unset, the images keep their current visibility.
                            if ((System.Convert.ToString(Session["ShowMap"]) != string.Empty) && (System.Convert.ToString(Session["ShowMap"]) != null))
                            {
                                hdnShowMap.Value = Session["ShowMap"].ToString().ToLower();
                                if (hdnShowMap.Value.ToLower() == "true")
                                {
                                    imgShowMap.Visible = false;
                                    imgHideMap.Visible = true;
                                }
                                else if (hdnShowMap.Value.ToLower() == "false")
                                {
                                    imgShowMap.Visible = true;
                                    imgHideMap.Visible = false;
                                }
                                else
                                {
                                    imgShowMap.Visible = false;
                                    imgHideMap.Visible = false;
                                }
                            }
                        }
                    }
                }
                if (isTraceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception error)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parameters == string.Empty)
                    {
                        parameters = "Parameters - Username:" + userId + Environment.NewLine;
                    }
                    string serializedException = LogUtility.GetSerializedData(error);
                    LogUtility.AddLogDetails(Convert.ToString(userId), className, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters,
                                             "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace),
                                             serializedException);
                }
                throw;
            }
        }

    //Method to Update Notification from Service Alert
    [System.Web.Services.WebMethod]
    public static void UpdateNotify(string NotificationID)
    {
        try
        {
            // A static web method has no page instance, so a new _Default is created to reach the
            // instance method. That object has none of the request's control state.
            _Default Update = new _Default();
            // The user, company id and full center list are lowercased. The center list is the one
            // FillMultiCompanyServiceCenter stored in session.
            Update.UpdateNotificationForUser(NotificationID, Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).ToLower(),
                Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"]).ToLower(), Convert.ToString(System.Web.HttpContext.Current.Session["userAllSCList"]).ToLower());
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = "_ByOrder.UpdateNotify";
                string userId = System.Web.HttpContext.Current != null ? Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + userId + Environment.NewLine + "NotificationID: " + NotificationID;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, "Web", parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }
    }

    //Method to get Notification from Service Alert
    [System.Web.Services.WebMethod]
    public static Notification[] GetNotificationData()
    {
        List<Notification> notificationList = new List<Notification>();

        try
        {
            eService.eScheduler.Helper objHelper = new eService.eScheduler.Helper();
            string timeFormat = string.Empty;
            // htAppSetting is a static field, so this assignment replaces the settings for every
            // request in the application with the copy held in Application state.
            htAppSetting = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["AppSettings"];
            timeFormat = htAppSetting["DateFormat"].ToString();

            ServiceOrderSegmentManager objOrderSegment = new ServiceOrderSegmentManager();
            DataSet dsNotifications = new DataSet();

            // Returns null instead of an empty array when the user, company id or center list is
            // missing from the session.
            if (System.Web.HttpContext.Current.Session["CURRENT_USER"] != null && System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"] != null && System.Web.HttpContext.Current.Session["userAllSCList"] != null)
            {
                // Single quotes in the user name are doubled before the value is passed on. The
                // fixed arguments are passed as they stand.
                dsNotifications = objOrderSegment.GetNotificationForUser(Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).ToLower().Replace("'", "''"),
                          Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"]), Convert.ToString(System.Web.HttpContext.Current.Session["userAllSCList"]), 5, "0", "");

                if (dsNotifications != null && dsNotifications.Tables.Count >= 0)
                {
                    // Notifications are read from the second table of the result, so the query
                    // must return at least two tables, or the indexer throws and the exception is
                    // logged and rethrown.
                    for (int i = 0; i < dsNotifications.Tables[1].Rows.Count; i++)
                    {
                        Notification selectedNotification = new Notification();
                        
                        selectedNotification.NotificationID = Convert.ToString(dsNotifications.Tables[1].Rows[i]["NotificationID"]);
                        selectedNotification.Company = Convert.ToString(dsNotifications.Tables[1].Rows[i]["Company"]);
                        selectedNotification.ServiceCenter = Convert.ToString(dsNotifications.Tables[1].Rows[i]["ServiceCenter"]);
                        selectedNotification.SONo = Convert.ToString(dsNotifications.Tables[1].Rows[i]["SONo"]);
                        selectedNotification.SOSNo = Convert.ToString(dsNotifications.Tables[1].Rows[i]["SOSNo"]);
                        selectedNotification.TechnicianCode = Convert.ToString(dsNotifications.Tables[1].Rows[i]["TechnicianCode"]);
                        selectedNotification.ForemanUser = Convert.ToString(dsNotifications.Tables[1].Rows[i]["ForemanUser"]);
                        // The stored creation time is parsed from its string form, converted to
                        // the user's local time, and formatted with a pattern the helper derives
                        // from the DateFormat setting.
                        DateTime date = MELNELIN.eService.eScheduler.UserTimeZone.ToLocalTime(Convert.ToDateTime(Convert.ToString(dsNotifications.Tables[1].Rows[i]["CreationDate"])));
                        selectedNotification.CreationDate = date.ToString(objHelper.ToStringInSeconds(timeFormat, true));
                        selectedNotification.NotificationMessage = Convert.ToString(dsNotifications.Tables[1].Rows[i]["NotificationMessage"]);
                        notificationList.Add(selectedNotification);
                    }
                }
            }
            else
            {
                return null;
            }
        }
        catch (Exception error)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = "_ByOrder.GetNotificationData";
                string userId = System.Web.HttpContext.Current != null ? Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;
                string parameters = "Parameters - Username:" + userId + Environment.NewLine;
                string serializedException = LogUtility.GetSerializedData(error);
                LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, "Web", parameters,
                                         "", Convert.ToString(error.Message), Convert.ToString(error.StackTrace), serializedException);
            }
            throw;
        }

        // Returns an empty array when the query yields no notification rows.
        return notificationList.ToArray();
    }
}
