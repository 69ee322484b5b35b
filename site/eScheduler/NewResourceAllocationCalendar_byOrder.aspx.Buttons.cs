/*
 * Event handlers for the resource planning board page (part of the partial class _Default) that
 * respond to paging, search, map, filter, apply and sort actions. Most handlers change state held
 * in Session, ViewState, hidden fields or the paging controls, and then redraw through
 * DrawAllocationMatrixForWeek or DisplayWeekData, using the week start date kept in
 * Session["ALLOCATION_START_DATE"]. Several handlers check that Session["SESSION_IS_ALIVE"] is
 * exactly "TRUE"; if it is not, they register a client script instead of doing the work. The map,
 * fetch and clear handlers delegate to btnShowMap_Click or lnkbtnFetchAll_Click. Exceptions inside
 * their try blocks are logged when exception logging is on, and every handler except the sort
 * handler rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Data.SqlClient;
using AjaxControlToolkit;
using System.Linq;
using System.Threading;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using eInfra.Logging;
using Newtonsoft.Json;
using eInfra.PushNotification;
using eInfra.MailDetailsAdapter;

/// <summary>
/// Resource Planning Board
/// </summary>
public partial class _Default : BasePage
{
    #region Events
    /// <summary>
    /// This function is executed during pageindex change of Allocation matrix
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvAllocMtx_PageIndexChanging(object sender, PageChangedEventArgs e)
    {
        // No trace logging here; only exceptions are logged, and only when exception logging is
        // enabled.
        try
        {
            // The sender is cast with "as", so a sender that is not a
            // UserControls_GridPagingControl gives null, and reading CurrentPage then throws; the
            // catch logs and rethrows that.
            int currentPage = (sender as UserControls_GridPagingControl).CurrentPage;
            // Page, section and page size are copied from the control that raised the event onto
            // ucPaging, so both controls show the same position.
            ucPaging.CurrentPage = currentPage;
            int currentSection = (sender as UserControls_GridPagingControl).CurrentSection;
            ucPaging.CurrentSection = currentSection;
            int PageSize = (sender as UserControls_GridPagingControl).PageSize;
            ucPaging.PageSize = PageSize;
            // Marks that the technician grid has been paged; lnkbtnFetchAll_Click clears this flag
            // back to null.
            Session["PagingTech"] = "true";
            gvAllocMtx.PageSize = PageSize;
            // The paging control reports 1-based page numbers, while GridView.PageIndex is
            // 0-based, so a request for page 3 becomes PageIndex 2.
            gvAllocMtx.PageIndex = e.NewPageIndex - 1;
            // If the session start date is missing, Convert.ToDateTime(null) gives
            // DateTime.MinValue, and the matrix is drawn for that date.
            DateTime dtStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            DrawAllocationMatrixForWeek(dtStartDate);
        }
        catch (Exception ex)
        {
            // The exception entry records only the user name as its parameters, because this
            // handler does no trace logging that could have built a parameter string.
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".gvAllocMtx_PageIndexChanging";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            // A bare throw rethrows the same exception with its stack trace unchanged, so the
            // caller still sees the failure after it is logged.
            throw;

        }

    }

    /// <summary>
    /// for show/hide Google Map
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnShowMap_Click(object sender, EventArgs e)
    {

        // These locals are declared outside the try so the catch block can read the method name,
        // user and any parameter text already built.
        string callingMethodName = className + ".btnShowMap_Click";
        string methodParameters = string.Empty;
        string userName = string.Empty;
        try
        {
            userName = Convert.ToString(Session["CURRENT_USER"]);
            // Trace logging needs both the global switch and a per-user check, so start and end
            // entries are written only for the selected users.
            bool isLoggingEnableForUSer = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));
            if (isLoggingEnableForUSer)
            {
                methodParameters = "Parameters - Username: " + userName + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_START, source, methodParameters, "", "", "", "");
            }
            // The map initialisation script is registered on every click, whichever icon ends up
            // visible.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "map", "javascript:initializeShowMap();", true);
            // The comparison ignores case, so "True" or "TRUE" in the hidden field also counts as
            // shown; any other value, including empty, shows the hide icon instead.
            if (hdnShowMap.Value.ToLower() == "true")
            {
                imgShowMap.Visible = true;
                imgHideMap.Visible = false;

            }
            else
            {
                imgShowMap.Visible = false;
                imgHideMap.Visible = true;
            }
            // The end entry uses the flag computed at the start, so a user gets either both start
            // and end entries or neither.
            if (isLoggingEnableForUSer)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // An empty methodParameters means tracing was off at the start, so the parameter
                // text is built here to give the exception entry the same content.
                if (methodParameters == string.Empty)
                {
                    methodParameters = "Parameters - Username:" + userName + System.Environment.NewLine;
                }
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       methodParameters, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            // Rethrown after logging, so the page's normal error handling still runs.
            throw;
        }
    }

    /// <summary>
    /// This function is executed during search of Service Order
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchServiceOrder_Click(object sender, EventArgs e)
    {
        // Builds a search filter from the search box and stores it in session, then redraws both
        // the service-order segments and the matrix.
        string callingMethodName = className + ".btnSearchServiceOrder_Click";
        string methodParameters = string.Empty;
        string userName = string.Empty;
        try
        {
            userName = Convert.ToString(Session["CURRENT_USER"]);
            bool isLoggingEnableForUSer = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));
            if (isLoggingEnableForUSer)
            {
                methodParameters = "Parameters - Username: " + userName + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_START, source, methodParameters, "", "", "", "");
            }
            // Clears the client-side global-search hidden field before the search runs.
            ScriptManager.RegisterClientScriptBlock(Page, typeof(Page), "Clear", "setHiddenFieldValue('" + hndIsGlobalSrch.ClientID + "','');", true);
            // The session is treated as expired unless the flag is exactly the string "TRUE"
            // (case-sensitive), so a missing value or any other text sends the client to
            // CloseAllPopupAfterSessionTimeout.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "Reload", "CloseAllPopupAfterSessionTimeout();", true);
            }
            else
            {
                // Any saved sort expression is dropped, so a new search does not keep an old sort.
                Session["SORT_EXP"] = null; //Added for sorting issue              
                // A term that is only whitespace trims to empty and is handled like an empty box,
                // clearing the filter.
                if (txtSearchServiceOrder.Text.Trim() != string.Empty)
                {
                    // Each entry is one condition that matches the term anywhere inside a column,
                    // or inside either of two paired columns, after lower-casing both sides.
                    List<string> mASearch = new List<string>();
                    // The term is trimmed and lower-cased, and single quotes are doubled so it
                    // stays inside the N'...' literal; for example O'Neil becomes o''neil and
                    // gives LOWER(ServiceOrder_Number) like N'%o''neil%'.
                    mASearch.Add(" LOWER(ServiceOrder_Number) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" ( LOWER(ForemanCode) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' or  LOWER(ForemanName) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ) ");
                    mASearch.Add(" ( LOWER(CustomerCode) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' or  LOWER(CustomerName) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ) ");
                    mASearch.Add(" ( LOWER(WorkZip) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' or  LOWER(WorkSiteAddresshdr) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ) ");
                    mASearch.Add(" LOWER(InvCustomerName) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" ( LOWER(Model) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' or  LOWER(ModelDesc) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ) ");
                    mASearch.Add(" LOWER(SerialNumber) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" LOWER(EmployeeName) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" LOWER(EmployeeCode) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" LOWER(Status) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" LOWER(Unit_Number) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" LOWER(CustomerUnit) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" LOWER(Manufacturer) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    mASearch.Add(" (LOWER(JobCode) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' or LOWER(JobCodeDescription) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%') ");
                    mASearch.Add(" (LOWER(ComponentClass) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' or LOWER(ComponentClassDesc) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%') ");
                    mASearch.Add(" LOWER(SegmentDesc) like N'%" + txtSearchServiceOrder.Text.Trim().ToLower().Replace("'", "''") + "%' ");
                    // The 16 conditions are joined with " or ", so a row matches if any single
                    // column or column pair contains the term.
                    StringBuilder sbFilter = new StringBuilder();
                    for (int i = 0; i < mASearch.Count; i++)
                    {
                        sbFilter.Append(mASearch[i]);
                        // The separator goes only between entries, never after the last one,
                        // giving 15 separators for the 16 conditions.
                        if (i != mASearch.Count - 1)
                        {
                            sbFilter.Append(" or ");
                        }
                    }
                    // Only the filter text is stored here; it is read by whatever code builds the
                    // lists from Session["ROW_FILTER"].
                    Session["ROW_FILTER"] = sbFilter.ToString();
                }
                else
                {
                    Session["ROW_FILTER"] = null; //search box is empty
                }
                // Paging of the service-order list goes back to its start, because the filtered
                // result can have fewer pages than the current page.
                ucPagingSO.ResetPaging();
                // Cached map detail and unit-number data are cleared, so they are rebuilt from the
                // newly filtered orders.
                Session["SOSDetailsMap"] = null;
                Session["UnitNumberMap"] = null;
                // FillSOSSegments runs before the matrix is redrawn for the stored week start.
                FillSOSSegments();
                DateTime dtStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                DrawAllocationMatrixForWeek(dtStartDate);
            }
            // On the expired-session path this end entry is still written, because that branch
            // does not return early.
            if (isLoggingEnableForUSer)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodParameters == string.Empty)
                {
                    methodParameters = "Parameters - Username:" + userName + System.Environment.NewLine;
                }
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                  callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                  methodParameters, "", Convert.ToString(ex.Message),
                  Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// This function is executed during click of Fetch All link button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lnkbtnFetchAll_Click(object sender, EventArgs e)
    {

        // This session check sits outside the try, so an expired session returns without any trace
        // or exception logging.
        if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
        {
            // Uses RegisterStartupScript here, while the search handler uses
            // RegisterClientScriptBlock for the same timeout function.
            ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "javascript:CloseAllPopupAfterSessionTimeout();", true);
            return;
        }
        // Resets every filter, search, sort and paging state to its default, reloads the service
        // centers and segments, and redraws the matrix from today's week.
        string callingMethodName = className + ".lnkbtnFetchAll_Click";
        string methodParameters = string.Empty;
        string userName = string.Empty;
        try
        {
            userName = Convert.ToString(Session["CURRENT_USER"]);
            bool isLoggingEnableForUSer = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));
            if (isLoggingEnableForUSer)
            {
                methodParameters = "Parameters - Username: " + userName + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_START, source, methodParameters, "", "", "", "");
            }

            // If the setting key is missing from htAppSetting, the indexer returns null and
            // ToString throws, which is logged and rethrown below.
            if (htAppSetting["CircleRadiusMapView"].ToString().Trim() != string.Empty)
            {
                Convert.ToDouble(htAppSetting["CircleRadiusMapView"]);
            }
            // Clears the hidden fields that hold client-side selection and filter state, so the
            // client script registered at the end starts without them.
            hdnfld.Value = "";
            hdnClrFilterVal.Value = "";
            hdnFirstSelectedSOSLongLat.Value = string.Empty;
            lblHidden.Text = "";
            // The order service center is cleared before BindServiceCenters runs, so the binding
            // does not keep the earlier choice.
            Session["ORDER_SERVICE_CENTER"] = null;
            BindServiceCenters();
            // Clearing the sort expression in ViewState makes the service-order grid drop its
            // column sort.
            ViewState["SortExpression"] = null;
            Session["ROW_FILTER"] = null;
            Session["ADVFILTER"] = null;
            Session["SOSDetailsMap"] = null;
            Session["UnitNumberMap"] = null;
            Session["SORT_EXP"] = null; //Added for sorting issue                         
            
            // Added for Paging issues in Technician region
            ucPagingSO.ResetPaging();
            // Both paging controls are reset: ucPagingSO for service orders and ucPaging for
            // technicians. PagingTech is cleared to match.
            ucPaging.ResetPaging();
            Session["PagingTech"] = null;
            // Clearing the selected service-center lists lets FillMultiCompanyServiceCenter and
            // FillSOSSegments work without the checkbox choices from the Apply handlers.
            Session["serviceCenter"] = null;
            FillMultiCompanyServiceCenter();           
            FillSOSSegments();
            lblSearchResult.Text = "";
            // Resource filter, distance and suitable-skill settings are dropped, and the
            // exception-report flag set by imgException_Click is turned off.
            Session["RESOURCE_FILTER_PARAMS"] = null;
            Session["LocationInMiles"] = null;
            Session["FromExceptionReport"] = false;
            txtSearchServiceOrder.Text = "";
            Session["SuitTechSkills"] = null;
            // Today's date is passed to ChangeDate as text in the page's Format, and a date-only
            // copy is kept for the calendar text box.
            DateTime Date = DateTime.Now;
            DateTime dtStartDate = Convert.ToDateTime(Date.Date);
            ChangeDate(Date.ToString(Format));
             
            // Only the first space-separated token of the formatted date is shown, so a format
            // that adds a time after a space keeps just the date part; en-US culture formats with
            // en-US rules and every other culture uses es-MX rules.
            if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US"){
                string[] datestring = dtStartDate.ToString(Format, new CultureInfo("en-US")).Split(' ');
                txtCalSelectedDate.Text = datestring[0];
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToString() != "en-US")
            {
                string[] datestring = dtStartDate.ToString(Format, new CultureInfo("es-MX")).Split(' ');
                txtCalSelectedDate.Text = datestring[0];
            }
            
            // The matrix is drawn from the start date held in session, read after ChangeDate has
            // run, not from the local date computed above.
            DateTime dtAllocationStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            DrawAllocationMatrixForWeek(dtAllocationStartDate);
            // Registered after the redraw, so the client-side SetClrFilterValue runs once the
            // refreshed page has loaded.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "OpenCustGrid", "javascript:SetClrFilterValue();", true);

            if (isLoggingEnableForUSer)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                     LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodParameters == string.Empty)
                {
                    methodParameters = "Parameters - Username:" + userName + System.Environment.NewLine;
                }
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                    callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    methodParameters, "", Convert.ToString(ex.Message),
                    Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Trggers when Exception image is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgException_Click(object sender, EventArgs e)
    {
        // Opens the technician work status page and passes the map state along in session.
        try
        {
            // This flag tells the next page the user came from the exception report;
            // lnkbtnFetchAll_Click sets it back to false.
            Session["FromExceptionReport"] = true;
            Session["ShowMap"] = hdnShowMap.Value;
            // Passing false stops Response.Redirect from ending the response with a
            // ThreadAbortException, so the rest of this request's page lifecycle still runs before
            // the browser follows the redirect.
            Response.Redirect("TechnicianWorkStatus.aspx", false);

        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".imgException_Click";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// This function is executed on customize grid button click.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCustomizeGrid_Click(object sender, EventArgs e)
    {
        // With an expired session nothing is registered and the click does nothing, unlike the
        // handlers that call CloseAllPopupAfterSessionTimeout.
        try
        {
            if (Session["SESSION_IS_ALIVE"] != null && Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                // Opens CustomizeGrid.aspx in a client-side popup 650 by 570 in size; the server
                // does not redraw anything here.
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "OpenCustGrid", "javascript:OpenPopUp('CustomizeGrid.aspx', 650, 570);", true);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".btnCustomizeGrid_Click";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }

    }
    #endregion

    /// <summary>
    /// Triggered on clicking Fetch button on Map
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void dummybutton1_click(object sender, EventArgs e)
    {
        // lnkbtnFetchAll_Click logs its own exceptions, so a failure inside it is logged twice
        // when exception logging is on: once there and once here.
        try
        {
            // The same sender and event arguments are passed on unchanged, so the map Fetch button
            // and Fetch All behave the same.
            lnkbtnFetchAll_Click(sender, e);
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".dummybutton1_click";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Triggered on clicking Show Map button on Map
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void dummyButtonMap_click(object sender, EventArgs e)
    {
        // Delegates to btnShowMap_Click, which toggles the icons from hdnShowMap and re-registers
        // the map script.
        try
        {
            // Failures inside btnShowMap_Click are logged there and again in the catch below
            // before being rethrown.
            btnShowMap_Click(sender, e);
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".dummyButtonMap_click";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Refreshes the Allocation Matrix for the selected service center and week
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void RefreshAllocationView(object sender, EventArgs e)
    {
        // Redraws the matrix for the stored week, or only highlights suitable resources when the
        // tooltip asked for that, and then recomputes the week number.
        string callingMethodName = className + ".RefreshAllocationView";
        string methodParameters = string.Empty;
        string userName = string.Empty;
        try
        {
            // Trace logging follows the same per-user rule as the other handlers.
            userName = Convert.ToString(Session["CURRENT_USER"]);
            bool isLoggingEnableForUSer = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));
            if (isLoggingEnableForUSer)
            {
                methodParameters = "Parameters - Username: " + userName + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_START, source, methodParameters, "", "", "", "");
            }
            // Added for Issue: 18195
          
            if (hdnServiceCenterValue.Value != string.Empty)
                Session["ACTIVE_SERVICE_CENTER"] = hdnServiceCenterValue.Value;
                       
            // With no stored start date, nothing is redrawn and only the trace entries are
            // written.
            if (Session["ALLOCATION_START_DATE"] != null)
            {
                // The "SuitMech" value in hdnfld marks a request that came from the tooltip;
                // lnkbtnFetchAll_Click clears that field.
                DateTime dtStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                //if clicked on Suitable Resource on tooltip, do not redraw the entire panel so that filters are maintained
                if (hdnfld.Value == "SuitMech")
                {
                    HighlightSuitableResource();
                }
                else
                {
                    // A full redraw resets both paging controls and clears the search result
                    // label, so the matrix opens on its first pages.
                    ucPagingSO.ResetPaging();
                    ucPaging.ResetPaging();
                    lblSearchResult.Text = "";
                    DrawAllocationMatrixForWeek(dtStartDate);
                }
                // MaintainSelection is registered on both branches, so the client restores its
                // selection whether the panel was redrawn or only highlighted.
                ScriptManager.RegisterStartupScript(this, GetType(), "MaintainSelection", "MaintainSelection();", true);
                // The segments are filled after either branch, so the service-order list is
                // refreshed even when only highlighting took place.
                FillSOSSegments();
                // Hides any status icon and message left from an earlier action.
                imgStatusIcon.Visible = false;
                lblStatusMessage.Visible = false;
                // The week number uses the current culture's calendar, with weeks starting on
                // Monday and week one being whichever week holds the first day of the year; if the
                // year starts on a Sunday, that Sunday alone is week one and the next Monday
                // starts week two.
                System.Globalization.Calendar cal = CultureInfo.CurrentCulture.Calendar;
                WeekNumber = cal.GetWeekOfYear(dtStartDate, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            }

            if (isLoggingEnableForUSer)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                     LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodParameters == string.Empty)
                {
                    methodParameters = "Parameters - Username:" + userName + System.Environment.NewLine;
                }
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       methodParameters, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Called on clicking the Apply button on Work panel, used to
    /// redraw the Allocation Matrix based on selected service centers
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnWorkOrderApply_Click(object sender, EventArgs e)
    {
        // Reads the checked service centers from both panels, stores the work-panel choice for the
        // service-order list, redraws, and tells the client to re-tick both sets of checkboxes.
        string callingMethodName = className + ".btnWorkOrderApply_Click";
        string methodParameters = string.Empty;
        string userName = string.Empty;
        try
        {
            userName = Convert.ToString(Session["CURRENT_USER"]);
            bool isLoggingEnableForUSer = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));
            if (isLoggingEnableForUSer)
            {
                methodParameters = "Parameters - Username: " + userName + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_START, source, methodParameters, "", "", "", "");
            }
            // The session check comes after the start entry, so an expired session returns with a
            // start entry but no end entry.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                // The timeout script goes through Page.ClientScript with explicit script tags
                // rather than through ScriptManager.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "Reload", "<script>CloseAllPopupAfterSessionTimeout();</script>");
                return;
            }
            // Forces the update panel to refresh, so the redraw below reaches the browser in a
            // partial postback.
            UPanelResourcePlanningBoard.Update();
            string sTemp1 = string.Empty;
            string sTemp = string.Empty;
            string sVal = string.Empty;
            // If the form field is absent, Request.Form returns null and Split throws; that is
            // logged and rethrown by the catch.
            string[] sChkID = Request.Form["workOrderPanelSC"].Split(',');

            for (int i = 0; i < sChkID.Length; i++)
            {
                // Two lists are built from the same values: sTemp1 quotes each value and doubles
                // any single quote, so values A and B give 'A','B',; sTemp keeps them raw as A,B,
                // for the client.
                sTemp1 = sTemp1 + "'" + sChkID[i].ToString().Replace("'", "''") + "'" + ",";
                sTemp = sTemp + sChkID[i].ToString() + ",";
            }
            // The technician-panel values are collected only to restore that panel's checkboxes on
            // the client; nothing here stores them in session.
            string[] sChkID1 = Request.Form["techViewSC"].Split(',');

            for (int i = 0; i < sChkID1.Length; i++)
            {
                sVal = sVal + sChkID1[i].ToString() + ",";
            }
            // TrimEnd drops the trailing comma left by the loop; the quoted list becomes
            // Session["serviceCenter"], which lnkbtnFetchAll_Click clears.
            System.Web.HttpContext.Current.Session["serviceCenter"] = sTemp1.TrimEnd(',');
            // The service-order paging is reset and set to page 1, so the new service-center set
            // is shown from its first page.
            ucPagingSO.ResetPaging();
            ucPagingSO.CurrentPage = 1;
            FillSOSSegments();
            DateTime dtStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            DrawAllocationMatrixForWeek(dtStartDate);
            // JavaScriptStringEncode escapes the raw list, so quotes or backslashes in a value
            // cannot end the JavaScript string literal.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "MaintainCheckboxStateWorkPanel",
                 "MaintainCheckboxStateWorkPanel('" + HttpUtility.JavaScriptStringEncode(sTemp.TrimEnd(',')) + "');", true);
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "MaintainCheckboxState",
                "MaintainCheckboxStateTechView('" + HttpUtility.JavaScriptStringEncode(sVal.TrimEnd(',')) + "');", true);

            if (isLoggingEnableForUSer)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                     LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodParameters == string.Empty)
                {
                    methodParameters = "Parameters - Username:" + userName + System.Environment.NewLine;
                }
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       methodParameters, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Called on clicking the Apply button on Tech panel, used to
    /// redraw the Allocation Matrix based on selected service centers
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnTechViewApply_Click(object sender, EventArgs e)
    {
        // The counterpart of btnWorkOrderApply_Click for the technician panel: the techViewSC
        // values are stored and the workOrderPanelSC values are only echoed back for the
        // checkboxes.
        string callingMethodName = className + ".btnTechViewApply_Click";
        string methodParameters = string.Empty;
        string userName = string.Empty;
        try
        {
            userName = Convert.ToString(Session["CURRENT_USER"]);
            bool isLoggingEnableForUSer = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));
            if (isLoggingEnableForUSer)
            {
                methodParameters = "Parameters - Username: " + userName + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                    LoggingConstants.MSG_METHOD_START, source, methodParameters, "", "", "", "");
            }
            // As in the work-order handler, an expired session returns after the start entry
            // without writing an end entry.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "Reload", "<script>CloseAllPopupAfterSessionTimeout();</script>");
                return;
            }
            UPanelResourcePlanningBoard.Update();

            string sTemp1 = string.Empty;
            string sTemp = string.Empty;
            string sVal = string.Empty;

            // The work-panel values are kept raw in sVal, only to restore the work-panel
            // checkboxes on the client.
            string[] sChkID1 = Request.Form["workOrderPanelSC"].Split(',');
            for (int i = 0; i < sChkID1.Length; i++)
            {
                sVal = sVal + sChkID1[i].ToString() + ",";
            }
            string[] sChkID = Request.Form["techViewSC"].Split(',');
            for (int i = 0; i < sChkID.Length; i++)
            {
                // Each technician-panel value is single-quoted with quotes doubled and
                // comma-joined, so values X and Y become 'X','Y' once the trailing comma is
                // trimmed.
                sTemp1 = sTemp1 + "'" + sChkID[i].ToString().Replace("'", "''") + "'" + ",";
                sTemp = sTemp + sChkID[i].ToString() + ",";
            }
            // The quoted technician list is stored under its own session key, separate from the
            // work-panel list in Session["serviceCenter"].
            Session["techServiceCenters"] = sTemp1.TrimEnd(',');
            // Here FillSOSSegments runs before the technician paging is reset, while the
            // work-order handler resets its paging first.
            FillSOSSegments();
            ucPaging.ResetPaging();
            ucPaging.CurrentPage = 1;
            // Falls back to the current date and time when no start date is stored, so
            // DisplayWeekData always receives a value.
            DateTime dtStartDate = DateTime.Now;
            if (Session["ALLOCATION_START_DATE"] != null)
            {
                dtStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            }

            // Redraws through DisplayWeekData rather than DrawAllocationMatrixForWeek, which the
            // other handlers use.
            DisplayWeekData(dtStartDate);
            // The raw lists are JavaScript-encoded before being placed in the script, and each
            // panel gets back the values it posted.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "MaintainCheckboxStateWorkPanel",
                 "MaintainCheckboxStateWorkPanel('" + HttpUtility.JavaScriptStringEncode(sVal.TrimEnd(',')) + "');", true);
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "MaintainCheckboxState",
                "MaintainCheckboxStateTechView('" + HttpUtility.JavaScriptStringEncode(sTemp.TrimEnd(',')) + "');", true);

            if (isLoggingEnableForUSer)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), callingMethodName,
                     LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodParameters == string.Empty)
                {
                    methodParameters = "Parameters - Username:" + userName + System.Environment.NewLine;
                }
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                      callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                      methodParameters, "", Convert.ToString(ex.Message),
                      Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Clears the search and redraws the Allocation Matrix
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClearSearch_Click(object sender, EventArgs e)
    {
        // Clearing the search runs the full Fetch All reset, so it also drops filters, paging,
        // sort and service-center choices, not only the search text.
        try
        {
            lnkbtnFetchAll_Click(sender, e);
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".btnClearSearch_Click";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
            throw;
        }
    }

    /// <summary>
    /// Sort the grid on its header column click.(used in Service Order panel)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSOSegs1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Each header click flips the stored sort direction and sorts in the new direction, so
        // when the stored direction is Ascending the click sorts descending.
        try
        {
            string sortExpression = e.SortExpression;
            // The sort expression is kept in ViewState for later postbacks; lnkbtnFetchAll_Click
            // clears it.
            ViewState["SortExpression"] = sortExpression;

            // GridViewSortDirection is updated before SortGridView is called, so the stored
            // direction always matches the sort just applied.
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
        catch (Exception ex)
        {
            // Unlike the other handlers, this catch does not rethrow: a sorting failure is logged
            // when exception logging is on, and otherwise the postback continues as if the sort
            // had completed.
            if (LogUtility.EnableExceptionLog)
            {
                string callingMethodName = className + ".gvSOSegs1_Sorting";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string strException = "Parameters - Username:" + userName + System.Environment.NewLine;
                string strStackTraceValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName),
                       callingMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                       strException, "", Convert.ToString(ex.Message),
                       Convert.ToString(ex.StackTrace), strStackTraceValue);
            }
        }
    }
}
