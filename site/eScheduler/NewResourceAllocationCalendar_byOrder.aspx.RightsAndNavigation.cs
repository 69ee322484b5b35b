/*
 * Sets up part of the resource-allocation page: which controls and session flags each user's
 * access rights turn on, the loading label, the day and week navigation buttons, and the click
 * handlers on the recent service-order grid. The navigation handlers read and move
 * Session["ALLOCATION_START_DATE"]. They rebuild the segment list, then redraw either the
 * allocation matrix or the suitable-mechanic view, depending on the hdnfld hidden field. Rights
 * results are spread across control visibility, ViewState and Session for other handlers to read.
 * Each method writes start and end trace entries when tracing is on for the user, and logs any
 * exception before rethrowing it.
 */
using System;
using System.Web;
using System.Data;
using System.Linq;
using ASP;
using System.Web.UI;
using System.Threading;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MELNELIN.eInfra.Admin.DAL;
using eInfra.Logging;
using System.Globalization;
using System.Text;
using System.Web.Services;
using eInfra.PushNotification;
using System.Xml.Serialization;
using System.Web.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

/// <summary>
/// This page is to display the allocation of resources and services
/// </summary>
public partial class _Default : BasePage
{
    /// <summary>
    /// Method to check access right
    /// </summary>
    private void CheckAccessRights()
    {
        // The method name is used to tag every log entry. logParameters stays empty unless tracing
        // fills it, so the catch block can tell whether it still needs to build it.
        string methodName = className + ".CheckAccessRights";
        string logParameters = string.Empty;
        string username = string.Empty;

        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            // Tracing happens only when logging is on globally and this user is selected for trace
            // logging. The result is read again at the end, so the start and end entries always
            // come in pairs.
            Boolean traceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
            if (traceLog)
            {
                logParameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_START, source, logParameters, "", "", "", "");
            }

            // Read Access Rights
            AccessRightsEntity[] accessRights = AccessRightsForCurrentUser();

            // When no rights array comes back, nothing here is changed, so each control keeps the
            // visibility it already had from markup or an earlier request.
            if (accessRights != null)
            {
                // Each entry is tested against every menu name with separate if statements using
                // exact, case-sensitive matches. If the same menu name appears twice, the later
                // entry's values win. Menu names that match nothing are ignored.
                foreach (AccessRightsEntity accRt in accessRights)
                {
                    // Only the View flag decides visibility here. Any value other than true hides
                    // the link.
                    if (accRt.Menu == "viewreport")
                    {
                        if (accRt.View == true)
                        {
                            this.lnkMechAssignRpt.Visible = true;
                        }
                        else
                        {
                            this.lnkMechAssignRpt.Visible = false;
                        }
                    }
                    if (accRt.Menu == "viewexceptionreport")
                    {
                        if (accRt.View == true)
                        {
                            this.imgException.Visible = true;
                        }
                        else
                        {
                            this.imgException.Visible = false;
                        }
                    }
                    if (accRt.Menu == "viewserviceorderagingreport")
                    {
                        if (accRt.View == true)
                        {
                            this.imgAgingDetail.Visible = true;
                        }
                        else
                        {
                            this.imgAgingDetail.Visible = false;
                        }
                    }
                    if (accRt.Menu == "changecompany")
                    {
                        if (accRt.View == true)
                        {
                            this.lnkChangeCompany.Visible = true;
                        }
                        else
                        {
                            this.lnkChangeCompany.Visible = false;
                        }
                    }
                    // These two rights are not tied to a control on this page, so they are kept in
                    // ViewState, where later postbacks of the same page can read them.
                    if (accRt.Menu == "changeservicecenter")
                    {
                        if (accRt.View == true)
                        {
                            ViewState["changeservicecenterView"] = true;
                        }
                        else
                        {
                            ViewState["changeservicecenterView"] = false;
                        }
                    }
                    if (accRt.Menu == "suitablemechanic")
                    {
                        if (accRt.View == true)
                        {
                            ViewState["suitablemechanic"] = true;
                        }
                        else
                        {
                            ViewState["suitablemechanic"] = false;
                        }
                    }
                    // NOT_AUTH_TO_SCHEDULE is only ever set to "false" here, when any of Edit, New
                    // or Delete is true. If all three are false, it keeps whatever value the
                    // session already held. Example: Edit=false, New=true, Delete=false gives
                    // NOT_AUTH_TO_SCHEDULE "false", scheduleallocationsEdit false and
                    // scheduleallocationsDelete false.
                    if (accRt.Menu == "scheduleallocations")
                    {
                        if (accRt.Edit == true)
                        {
                            this.Session["NOT_AUTH_TO_SCHEDULE"] = "false";
                            Session["scheduleallocationsEdit"] = true;
                        }
                        else
                        {
                            Session["scheduleallocationsEdit"] = false;
                        }
                        // New has no session flag of its own. It only clears the not-authorised
                        // marker.
                        if (accRt.New == true)
                        {
                            this.Session["NOT_AUTH_TO_SCHEDULE"] = "false";
                        }
                        if (accRt.Delete == true)
                        {
                            this.Session["NOT_AUTH_TO_SCHEDULE"] = "false";
                            Session["scheduleallocationsDelete"] = true;
                        }
                        else
                        {
                            Session["scheduleallocationsDelete"] = false;
                        }
                    }
                    // The right is written both to the hidden field, so client script can read it
                    // as the text "true" or "false", and to the server-side visibility of the
                    // notification area.
                    if (accRt.Menu == "notifications")
                    {
                        if (accRt.View == true)
                        {
                            hdnBellNotif.Value = "true";
                            divNotificationArea.Visible = true;
                        }
                        else
                        {
                            hdnBellNotif.Value = "false";
                            divNotificationArea.Visible = false;
                        }
                    }
                }
            }

            if (traceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            // Exception logging is controlled separately from trace logging, so failures can be
            // recorded even for users who are not traced.
            if (LogUtility.EnableExceptionLog)
            {
                // Parameters are built here when the failure came before tracing built them, or
                // when tracing was off.
                if (logParameters == string.Empty)
                {
                    logParameters = "Parameters - Username:" + username + Environment.NewLine;
                }

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            // A bare throw rethrows the original exception with its stack trace intact, after
            // logging.
            throw;
        }
    }

    /// <summary>
    /// This method is for generic Loading that appears on page load for AJAX Enable pages
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lblLoading_Load(object sender, EventArgs e)
    {
        // The sender is cast to Label, so attaching this handler to any other control type throws
        // and is logged below. The "as String" conversion gives null instead of throwing when the
        // resource is not a string.
        try
        {
            ((Label)sender).Text = GetGlobalResourceObject("_Default", "_Loading_") as String;
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".lblLoading_Load";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                string logParameters = "Parameters - Username:" + username + Environment.NewLine;

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }

    /// <summary>
    /// Moves the board's start date back seven days, shows the new date in the date box, and
    /// redraws the current view.
    /// </summary>
    protected void btnPreviousWeek_Click(object sender, EventArgs e)
    {
        // The session check is case-sensitive against "TRUE". On failure, a client script closes
        // the open popups and the handler returns before any logging or date change.
        if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "javascript:CloseAllPopupAfterSessionTimeout();", true);
            return;
        }
        string methodName = className + ".btnPreviousWeek_Click";
        string logParameters = string.Empty;
        string username = string.Empty;

        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            Boolean traceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
            if (traceLog)
            {
                logParameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_START, source, logParameters, "", "", "", "");
            }

            // Convert.ToDateTime turns a missing (null) session value into DateTime.MinValue.
            // Subtracting seven days from that throws ArgumentOutOfRangeException, which is logged
            // and rethrown below.
            DateTime _Date = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            _Date.AddDays(-1);
            // en-US formats with en-US. Every other culture formats with es-MX. Splitting on a
            // space keeps only the text before the first space, so anything the format adds after
            // the date is dropped from the text box.
            if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US")
            {
                string[] value = _Date.AddDays(-7).ToString(Format, new CultureInfo("en-US")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToString() != "en-US")
            {
                string[] value = _Date.AddDays(-7).ToString(Format, new CultureInfo("es-MX")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }

            // The segment list is rebuilt before either view is drawn.
            FillSOSSegments();
            if (hdnfld.Value == "SuitMech")//if hdnfield is equal to SuitMech, then it is suitableMechanic screen mode, not the ResourceAllocation matrix mode
            {
                // In suitable-mechanic mode the new start date is already in the session when
                // HighlightSuitableResource runs, because that call takes no date argument.
                Session["ALLOCATION_START_DATE"] = _Date.AddDays(-7);
                HighlightSuitableResource();
            }
            else
            {
                DrawAllocationMatrixForWeek(_Date.AddDays(-7));
            }
            // The matrix's session date is stored only after drawing succeeds. If drawing throws, the
            // board keeps its previous start date. (The suitable view reads it while drawing.)
            Session["ALLOCATION_START_DATE"] = _Date.AddDays(-7);
            // The board is redrawn inside an update panel, so it is refreshed explicitly to send
            // the new content back on a partial postback.
            UPanelResourcePlanningBoard.Update();
            if (traceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (logParameters == string.Empty)
                {
                    logParameters = "Parameters - Username:" + username + Environment.NewLine;
                }

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }

    /// <summary>
    /// Same flow as the previous-week handler, but the start date moves forward seven days.
    /// </summary>
    protected void btnNextWeek_Click(object sender, EventArgs e)
    {
        if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "javascript:CloseAllPopupAfterSessionTimeout();", true);
            return;
        }
        string methodName = className + ".btnNextWeek_Click";
        string logParameters = string.Empty;
        string username = string.Empty;

        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            Boolean traceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
            if (traceLog)
            {
                logParameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_START, source, logParameters, "", "", "", "");
            }

            // A missing session value becomes DateTime.MinValue. Adding seven days to it succeeds,
            // so the board opens at the first week of year 1 instead of failing.
            DateTime _Date = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            _Date.AddDays(13);
            // The new date is written to the text box before drawing, so it shows the target date
            // even if drawing fails.
            if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US")
            {
                string[] value = _Date.AddDays(7).ToString(Format, new CultureInfo("en-US")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToString() != "en-US")
            {
                string[] value = _Date.AddDays(7).ToString(Format, new CultureInfo("es-MX")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }

            FillSOSSegments();
            if (hdnfld.Value == "SuitMech")//if hdnfield is equal to SuitMech, then it is suitableMechanic screen mode, not the ResourceAllocation matrix mode
            {
                Session["ALLOCATION_START_DATE"] = _Date.AddDays(7);
                HighlightSuitableResource();
            }
            else
            {
                DrawAllocationMatrixForWeek(_Date.AddDays(7));
            }
            Session["ALLOCATION_START_DATE"] = _Date.AddDays(7);
            UPanelResourcePlanningBoard.Update();
            if (traceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (logParameters == string.Empty)
                {
                    logParameters = "Parameters - Username:" + username + Environment.NewLine;
                }

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }

    /// <summary>
    /// Moves the start date back by a single day, then redraws the current view the same way the
    /// week handlers do.
    /// </summary>
    protected void btnPrevious_Click(object sender, EventArgs e)
    {
        if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "javascript:CloseAllPopupAfterSessionTimeout();", true);
            return;
        }
        string methodName = className + ".btnPrevious_Click";
        string logParameters = string.Empty;
        string username = string.Empty;

        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            Boolean traceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
            if (traceLog)
            {
                logParameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_START, source, logParameters, "", "", "", "");
            }

            // A missing session value becomes DateTime.MinValue, and stepping one day back from it
            // throws. The exception is logged and rethrown.
            DateTime _Date = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            _Date.AddDays(5);
            if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US")
            {
                string[] value = _Date.AddDays(-1).ToString(Format, new CultureInfo("en-US")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToString() != "en-US")
            {
                string[] value = _Date.AddDays(-1).ToString(Format, new CultureInfo("es-MX")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }

            FillSOSSegments();
            // As in the week handlers, suitable-mechanic mode stores the new date before
            // highlighting, and matrix mode passes the date straight to the drawing method.
            if (hdnfld.Value == "SuitMech")//if hdnfield is equal to SuitMech, then it is suitableMechanic screen mode, not the ResourceAllocation matrix mode
            {
                Session["ALLOCATION_START_DATE"] = _Date.AddDays(-1);
                HighlightSuitableResource();
            }
            else
            {
                DrawAllocationMatrixForWeek(_Date.AddDays(-1));
            }
            Session["ALLOCATION_START_DATE"] = _Date.AddDays(-1);
            if (traceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (logParameters == string.Empty)
                {
                    logParameters = "Parameters - Username:" + username + Environment.NewLine;
                }

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }

    /// <summary>
    /// Moves the start date forward by a single day, then redraws the current view.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "javascript:CloseAllPopupAfterSessionTimeout();", true);
            return;
        }
        string methodName = className + ".btnNext_Click";
        string logParameters = string.Empty;
        string username = string.Empty;

        try
        {
            username = Convert.ToString(Session["CURRENT_USER"]);
            Boolean traceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);
            if (traceLog)
            {
                logParameters = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_START, source, logParameters, "", "", "", "");
            }

            DateTime _Date = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
            _Date.AddDays(7);
            // The culture branch and the split on a space work as in the other navigation
            // handlers, so only the date part reaches the text box.
            if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US")
            {
                string[] value = _Date.AddDays(1).ToString(Format, new CultureInfo("en-US")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToString() != "en-US")
            {
                string[] value = _Date.AddDays(1).ToString(Format, new CultureInfo("es-MX")).Split(' ');
                txtCalSelectedDate.Text = value[0];
            }

            FillSOSSegments();
            if (hdnfld.Value == "SuitMech")//if hdnfield is equal to SuitMech, then it is suitableMechanic screen mode, not the ResourceAllocation matrix mode
            {
                Session["ALLOCATION_START_DATE"] = _Date.AddDays(1);
                HighlightSuitableResource();
            }
            else
            {
                DrawAllocationMatrixForWeek(_Date.AddDays(1));
            }
            Session["ALLOCATION_START_DATE"] = _Date.AddDays(1);
            if (traceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (logParameters == string.Empty)
                {
                    logParameters = "Parameters - Username:" + username + Environment.NewLine;
                }

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }

    /// <summary>
    /// to bind data to the grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRecentSOS_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header rows get translated column titles. Data rows get an elapsed-time text, a tooltip,
        // and mouse handlers built from the matching service-order row.
        try
        {
            string SOSNumber = "";
            string seg = "";
            string lineNo = "";
            string nonAvail = "";
            string startTime = string.Empty;
            string endTime = string.Empty;

            // Single quotes are escaped with a backslash so the titles stay valid if they end up
            // inside single-quoted script strings.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Cells[0].Text = GetGlobalResourceObject("_Default", "_SOSeg_").ToString().Replace("'", "\\'");
                e.Row.Cells[1].Text = GetGlobalResourceObject("_Default", "_Action_").ToString().Replace("'", "\\'");
                e.Row.Cells[2].Text = GetGlobalResourceObject("_Default", "_Performed_").ToString().Replace("'", "\\'");
            }
            // Data rows whose lblSOS3 text is empty are left as bound, with no time text or
            // handlers.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblSOS3 = (Label)e.Row.FindControl("lblSOS3");
                Label lblSOS = (Label)e.Row.FindControl("lblSOS");

                string jobOp = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();

                Label lblDt = (Label)e.Row.FindControl("lblDt");
                Label lblForeman = (Label)e.Row.FindControl("lblForeman");

                if (lblSOS3.Text != "")
                {
                    //----- This code is to calculate the time elapsed since request was generated
                    TimeSpan _Date = DateTime.Now - DateTime.Parse(lblDt.Text);
                    // DateTime.Parse uses the current culture, and the elapsed time is truncated
                    // to whole minutes. Example: 90 seconds ago gives "1 min. ago", and 40 seconds
                    // gives "Now". A timestamp up to a minute in the future also truncates to 0
                    // and shows "Now".
                    if ((int)_Date.TotalMinutes == 0)
                    {
                        lblDt.Text = "Now";
                    }
                    else
                    {
                        lblDt.Text = (int)_Date.TotalMinutes + " min. ago";
                    }
                    lblSOS3.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_SelectWorkOrder_").ToString().Replace("'", "\\'") + "');");
                    lblSOS3.Attributes.Add("onmouseout", "UnTip();");

                    // The label text is cut back to its first two dash-separated parts. Example:
                    // "1234-02-7" becomes "1234-02", with order "1234" and segment "02". Text with
                    // no dash throws IndexOutOfRangeException, which is logged and rethrown.
                    string[] parts = lblSOS3.Text.Split('-');
                    lblSOS3.Text = parts[0] + "-" + parts[1];
                    SOSNumber = parts[0];
                    seg = parts[1];

                    // The filter runs over the first table of dsServiceAllWithSeg, matching the
                    // order and segment as quoted string values.
                    DataView jobOpView = new DataView(dsServiceAllWithSeg.Tables[0]);

                    jobOpView.RowFilter = "serviceorder_number = '" + SOSNumber + "' and serviceorder_segment_number = '" + seg + "'";

                    DataTable filteredJobOfferings = jobOpView.ToTable();

                    // Only the first matching row is used. With no match, the row keeps its
                    // tooltip and time text but gets no hidden field or click handlers.
                    if (filteredJobOfferings != null && filteredJobOfferings.Rows.Count > 0)
                    {
                        HiddenField hdn = new HiddenField();
                        hdn.Value = parts[0] + ":" + parts[1] + ":" + filteredJobOfferings.Rows[0]["LineNumber"].ToString() + ";";
                        string isPromised = "0";
                        // Promised is "1" only when a promise date exists and is now or earlier. A
                        // null promise date leaves it "0".
                        if (filteredJobOfferings.Rows[0]["PromiseDate"] != DBNull.Value && Convert.ToDateTime(filteredJobOfferings.Rows[0]["PromiseDate"]) <= DateTime.Now)//if promise date is passed, set isPromised=1
                        {
                            isPromised = "1";
                        }
                        hdn.Value = hdn.Value + isPromised + "," + filteredJobOfferings.Rows[0]["Scheduled_Hours"].ToString();
                        // The ID comes from the second control in the first cell with "hdn" in
                        // front, so each row's hidden field gets an ID based on that row's
                        // control.
                        hdn.ID = "hdn" + e.Row.Cells[0].Controls[1].ID.ToString();
                        e.Row.Cells[0].Controls.Add(hdn);
                        // Every value is passed through JavaScriptStringEncode so quotes or
                        // backslashes in the data cannot break the inline handler. Returning false
                        // stops the browser's default mouse-down action.
                        lblSOS.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event,this,'" + HttpUtility.JavaScriptStringEncode(parts[0]) + "','" + HttpUtility.JavaScriptStringEncode(parts[1]) + "','" + HttpUtility.JavaScriptStringEncode(filteredJobOfferings.Rows[0]["Start_Time"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(filteredJobOfferings.Rows[0]["End_Time"].ToString()) + "');WOMenu('" + HttpUtility.JavaScriptStringEncode(lblSOS3.Text) + "');return false;");

                        startTime = filteredJobOfferings.Rows[0]["Start_Time"].ToString();
                        endTime = filteredJobOfferings.Rows[0]["End_Time"].ToString();
                        lineNo = filteredJobOfferings.Rows[0]["LineNumber"].ToString();
                        nonAvail = seg + ":" + lineNo + ";" + isPromised + "," + filteredJobOfferings.Rows[0]["Scheduled_Hours"].ToString() + "," + filteredJobOfferings.Rows[0]["Estimated_Hours"].ToString();
                        // Always empty here, and passed as-is to both
                        // setAllocationDeallocationOption and removeResendOption.
                        string SOS_ContextMenu_HourSplitOption_RemoveResend = string.Empty;
                        // The row handler runs its client calls in order: set the allocation
                        // option, open the recent-order options, open the work-order menu, load
                        // the segment data with the summary above, then adjust the remove/resend
                        // option.
                        e.Row.Attributes.Add("onmousedown", "javascript:setAllocationDeallocationOption('" + HttpUtility.JavaScriptStringEncode(SOS_ContextMenu_HourSplitOption_RemoveResend) + "');ShowSOSOptions1Recent(event," + lblSOS.ClientID + ",'" + HttpUtility.JavaScriptStringEncode(SOSNumber) + "','" + HttpUtility.JavaScriptStringEncode(seg) + "','" + HttpUtility.JavaScriptStringEncode(lineNo) + "','" + HttpUtility.JavaScriptStringEncode(lblForeman.Text) + "','" + HttpUtility.JavaScriptStringEncode(startTime) + "','" + HttpUtility.JavaScriptStringEncode(endTime) + "');WOMenuRecent('" + HttpUtility.JavaScriptStringEncode(lblSOS3.Text) + "'); GetSegment(event,'" + HttpUtility.JavaScriptStringEncode(e.Row.Cells[0].Controls[1].ClientID) + "','" + HttpUtility.JavaScriptStringEncode(SOSNumber) + "','" + HttpUtility.JavaScriptStringEncode(nonAvail) + "'); removeResendOption('" + HttpUtility.JavaScriptStringEncode(SOS_ContextMenu_HourSplitOption_RemoveResend) + "');return false;");

                        // This runs once for each matched row. Registrations that reuse the same
                        // type and key are ignored by the page, so the menu script is emitted only
                        // once.
                        SetRecentMenu();
                    }
                }
            }

        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".gvRecentSOS_RowDataBound";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                string logParameters = "Parameters - Username:" + username + Environment.NewLine;

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }

    /// <summary>
    /// This method is to display context menu options for recent SOS
    /// </summary>
    public void SetRecentMenu()
    {
        // Builds the context-menu markup for recent service orders and publishes it to the browser
        // as the global sosMenuRecent.
        try
        {
            StringBuilder _sbTE = new StringBuilder();

            // The anchor's attributes are unquoted, so the built markup adds no double quotes of
            // its own to the double-quoted script string it is placed in. The link text is a
            // global resource looked up by the key held in lblMenuDtls.
            _sbTE.Append("<a class=txtsmall href=javascript:ShowDetailsFromTabUsingHdnField()>" + GetGlobalResourceObject("_Default", lblMenuDtls) + "</a><br/>");

            // Registered under the fixed key "RecentMenu", so only the first registration in a
            // request takes effect.
            ClientScript.RegisterClientScriptBlock(GetType(), "RecentMenu", "<script>sosMenuRecent=\"" + _sbTE.ToString() + "\";</script>");
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".SetRecentMenu";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                string logParameters = "Parameters - Username:" + username + Environment.NewLine;

                string exDetails = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
            }
            throw;
        }
    }
}
