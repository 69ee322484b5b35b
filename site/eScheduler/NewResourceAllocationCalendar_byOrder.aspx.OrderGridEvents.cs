/*
 * Builds the per-row display and the client-side script hooks for a two-level service-order grid,
 * and handles its paging and header sort markers. When an outer order row is data-bound,
 * gvSOSegs1_RowDataBound calls FillDataSet to rebuild the shared dsDetail field with that order's
 * segments. It then attaches gvDetails2_RowDataBound to the inner grid and binds it, so the inner
 * handler reads dsDetail by the inner row's DataItemIndex and depends on that order of calls. Both
 * row handlers color rows by segment status and hours, emit mouse-handler strings that pass order,
 * segment and hours data to page scripts, and apply per-user column layouts cached in session. The
 * paging handlers copy the new page state onto the grids and rebind them, and every handler logs
 * failures when logging is enabled and then rethrows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Globalization;
using eService.eScheduler;
using eInfra.Logging;
using eInfra.PushNotification;
using MELNELIN.eService.eScheduler;
using System.Data.SqlClient;
using Image = System.Web.UI.WebControls.Image;

public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Runs for each row of the inner segment grid while gvSOSegs1_RowDataBound binds it. Data rows
    /// read their values from dsDetail at the row's DataItemIndex, which lines up only because
    /// FillDataSet rebuilt dsDetail for the same order just before the bind.
    /// </summary>
    protected void gvDetails2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Image img = null;
        // Set to "1" once the promise date is found expired, and used as the first field after the
        // semicolon in the segment string built below.
        string IsPromDtExpired = "0";
        string strScheduleStartDt = string.Empty;
        string strScheduleEndDt = string.Empty;
        string strOrderNumber = string.Empty;
        string strSegmentNumber = string.Empty;
        string strLineNumber = string.Empty;
        string strQueryStringSOSeg = string.Empty;
        double dblSchedHours = 0.0;
        double dblQtyShort = 0.0;

        // Filled only for rows that take the GetSegment branch further down.
        HiddenField hdnsegInfo = null;
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                strOrderNumber = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString();
                strSegmentNumber = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString();
                strLineNumber = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["LineNumber"].ToString();

                // When the current culture matches the one named by the _frCA_ resource, the hours
                // text is parsed with the invariant culture. Otherwise the thread culture parses
                // it.
                if (base.GetCulture() == GetGlobalResourceObject("_Default", "_frCA_") as string)
                {
                    dblSchedHours = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString(), CultureInfo.InvariantCulture);
                }
                else
                {
                    dblSchedHours = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString());
                }

                // Parsed with the thread culture and used only as a field of the segment string.
                dblQtyShort = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Total_Parts_Short"].ToString());

                // Highlight rows with 0 scheduled hours in yellow
                if (dblSchedHours == 0.0)
                {
                    // Row.Parent is the inner grid's table, and its parent is the inner GridView,
                    // whose naming container is the enclosing outer order row. A zero-hour segment
                    // therefore paints both its own row and that order row pale yellow.
                    GridViewRow parentRow = (GridViewRow)e.Row.Parent.Parent.NamingContainer;
                    parentRow.BackColor = e.Row.BackColor = Color.FromArgb(255, 255, 153);
                }

                // Check PromiseDate
                if (dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"] != null)
                {
                    // A DBNull or unparseable value leaves date at DateTime.MinValue. Adding
                    // 23:59:59 to that still falls below the cutoff tested next, so no alert icon
                    // is touched.
                    DateTime date;
                    DateTime.TryParse(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"].ToString(), out date);
                    // Moves the promise date to the last second of its day, so the value checked
                    // for expiry is the end of the promised day rather than its midnight start.
                    date = date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    if (date >= new DateTime(1970, 1, 2))
                    {
                        img = e.Row.FindControl("imgAlert") as Image;
                        // The end-of-day value is passed as text in the current culture's default
                        // format. A true result shows the alert icon with a hover tip and sets the
                        // flag, while false hides the icon.
                        if (IsPromiseDateExpired(date.ToString()))
                        {
                            IsPromDtExpired = "1";
                            img.Visible = true;
                            img.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_PromiseDateExp_") + "');");
                            img.Attributes.Add("onmouseout", "UnTip()");
                        }
                        else
                        {
                            img.Visible = false;
                        }
                    }
                }

                // Schedule Start DateTime
                Label lblSchStDt = (Label)e.Row.FindControl("lblSDt");
                // Start and end times are shown in the pattern that objHelper derives from Format.
                lblSchStDt.Text = Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"]).ToString(objHelper.ToString(Format, false));

                // Schedule End DateTime
                Label lblSchEndDt = (Label)e.Row.FindControl("lblEDt");
                lblSchEndDt.Text = Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["End_Time"]).ToString(objHelper.ToString(Format, false));

                // Sched Hrs
                Label lblSchHrs = (Label)e.Row.FindControl("lblSchHrs");
                // Hours that are DBNull display as "0" rather than blank.
                lblSchHrs.Text = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString() : "0";

                // Act Hrs
                Label lblActHrs = (Label)e.Row.FindControl("lblActHrs");
                lblActHrs.Text = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Actual_Hours"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Actual_Hours"].ToString() : "0";

                // Est Hrs
                Label lblEstHrs = (Label)e.Row.FindControl("lblEstHrs");
                lblEstHrs.Text = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"].ToString() : "0";
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
                {
                    strQueryStringSOSeg = strSegmentNumber + ":" + strLineNumber + ";" + IsPromDtExpired + "," + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString() + "," + dblQtyShort + "," + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"].ToString();
                }

                // OnMouseDown
                // added to fix select multiple rows
                strScheduleStartDt = Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"]).ToString("g", new CultureInfo("en-US"));
                // Both times use the en-US general short pattern (short date plus short time)
                // whatever the user's culture, so the script always receives one fixed format.
                strScheduleEndDt = Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["End_Time"]).ToString("g", new CultureInfo("en-US"));
                Label lblZoom2 = (Label)e.Row.FindControl("lblZoom2");
                HiddenField hdnSegStatus = (HiddenField)e.Row.FindControl("hdnSOSStatus");
                // When hdnIsCanSchedule is "false" and the segment status is 15 or 5, the
                // mousedown also calls GetSegment with the control at index 3 of the row's first
                // cell and the segment string. The row then stores that string in hdnSegInfo and
                // gets a "click to select" tooltip. Other rows only open the options and
                // work-order menus. Both handler strings end with return false, which cancels the
                // browser's default mousedown action.
                if (hdnIsCanSchedule.Value == "false" && (hdnSegStatus.Value == "15" || hdnSegStatus.Value == "5"))
                {
                    e.Row.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event," + lblZoom2.ClientID + ",'" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString()
                                    + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString()
                                    + "','" + strScheduleStartDt
                                    + "','" + strScheduleEndDt
                                    + "');WOMenu('" + strOrderNumber + "-" + strSegmentNumber + "');"
                                    + "GetSegment(event,'" + e.Row.Cells[0].Controls[3].ClientID + "','" + strOrderNumber + "','" + strQueryStringSOSeg + "');"
                                    + "return false;");
                    // added to fix select multiple rows
                    hdnsegInfo = (HiddenField)e.Row.FindControl("hdnSegInfo");
                    hdnsegInfo.Value = strQueryStringSOSeg;
                    e.Row.ToolTip = GetGlobalResourceObject("_Default", "_ClickToSelect_").ToString().Replace("'", "\\'");
                }
                else
                {
                    e.Row.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event, " + lblZoom2.ClientID + ",'" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString()
                                          + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString()
                                          + "','" + strScheduleStartDt
                                          + "','" + strScheduleEndDt
                                          + "');WOMenu('" + strOrderNumber + "-" + strSegmentNumber + "');"
                                          + "return false;");
                }

                HiddenField hdnSegStatus2 = (HiddenField)e.Row.FindControl("hdnSOSStatus");
                // Status 20 rows turn green. The overrun check below runs afterwards, so a row
                // that is both at status 20 and over its estimate ends up red.
                if (hdnSegStatus2.Value == "20")
                {
                    e.Row.BackColor = Color.FromName("#9bff99");
                }
                // Only non-monthly segments are checked, and only when the ShowActHrsExceedEstHrs
                // setting reads "true" in any letter case.
                if (Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower() == "true" && Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["MonthlyOrder"]) == "false")
                {
                    double dblActHrs = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Actual_Hours"]);
                    double dblEstHrs = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"]);
                    if (dblActHrs > dblEstHrs)
                    {
                        e.Row.BackColor = Color.FromName("#ef7272");
                    }
                }
            }
            // Every row type except the empty-data row, including header and footer, goes through
            // loadCustomizedColumns. The first such row in a session fetches the user's
            // "More"/"Segment" column configuration and caches it under TableMS, and later rows
            // and requests reuse that cached table.
            if (e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                DataTable dtConfig = new DataTable();
                if (Session["TableMS"] == null)
                {
                    CustomizeGridDAL cgdal = new CustomizeGridDAL();
                    string strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]).Trim();
                    DataSet dsConfig = cgdal.GetCustomizedColumns(strUserName, "More", "Segment", "");
                    dtConfig = dsConfig.Tables[0];
                    Session["TableMS"] = dtConfig;
                }
                else
                {
                    dtConfig = Session["TableMS"] as DataTable;
                }
                loadCustomizedColumns(sender, e, "More", "Segment", dtConfig);
            }
        }
        catch (Exception ex)
        {
            // Failures are logged with the user name only when exception logging is enabled. The
            // exception is rethrown either way, so binding stops and the error reaches the page.
            if (LogUtility.EnableExceptionLog)
            {

                string methodName = className + ".gvDetails2_RowDataBound";
                string user = Convert.ToString(Session["CURRENT_USER"]);
                string parameter = "Parameters - Username:" + user + System.Environment.NewLine;
                string details = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    parameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), details);
            }
            throw;
        }
    }

    /// <summary>
    /// Replaces dsDetail with a single table that holds only strOrder's segments, sorted for
    /// display. The inner grid binding in gvSOSegs1_RowDataBound depends on this method running
    /// first for the same order.
    /// </summary>
    private void FillDataSet(string strOrder)
    {
        try
        {
            dsDetail = new DataSet();
            // Clone copies the schema without rows, which is what allows the segment number
            // column's type to be changed to Int32 before any data arrives. Importing then
            // converts the values, so segments sort numerically (2 before 10) instead of as text
            // ("10" before "2").
            DataTable dtSO = dsServicesWithSeg.Tables[0].Clone();
            dtSO.Columns["ServiceOrder_Segment_Number"].DataType = System.Type.GetType("System.Int32");

            // The order number is placed inside quotes in the filter expression. An order with no
            // matching rows leaves dtSO empty, and dsDetail then gets an empty table.
            DataRow[] dtRows = dsServicesWithSeg.Tables[0].Select("ServiceOrder_Number = '" + strOrder + "'", "ServiceOrder_Segment_Number");// Sorting based on Segment Number avoids sorting based on dates for data with same scheduled times
            foreach (DataRow dr in dtRows)
            {
                dtSO.ImportRow(dr);
            }

            // Sort by ActHrsMonthlyOrderSort when siteSetting showActHrsExceedEstHrs is true, sort by sos number otherwise
            DataView dv = dtSO.DefaultView;
            if (Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower() == "true")
            {
                dv.Sort = "ActHrsMonthlyOrderSort asc";
            }
            else
            {
                dv.Sort = "ServiceOrder_Segment_Number ASC";
            }

            // ToTable copies the rows in the view's sort order, so the row positions in
            // dsDetail.Tables[0] match the inner grid's DataItemIndex values.
            dsDetail.Tables.Add(dv.ToTable());
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                string methodName = className + ".FillDataSet";
                string user = Convert.ToString(Session["CURRENT_USER"]);
                string parameter = "Parameters - Username:" + user + System.Environment.NewLine + "SO: " + strOrder;
                string details = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    parameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), details);
            }
            throw;
        }
    }

    /// <summary>
    /// Handles each row of the outer service-order grid. Header rows get localized labels, data
    /// rows bind their inner segment grid and set colors and script hooks, and pager rows get a
    /// pre-paging script. All rows except the empty-data row get the user's column layout.
    /// </summary>
    protected void gvSOSegs1_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        Label lblSOS2 = new Label();

        try
        {
            // Set header text
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // ToolTips
                string strPriorityToolTip = GetGlobalResourceObject("_Default", "strPriorityToolTip") as string;
                string strSchHrsToolTip = GetGlobalResourceObject("_Default", "strSchHrsToolTip") as string;
                string strActHrsToolTip = GetGlobalResourceObject("_Default", "strActHrsToolTip") as string;
                string strEstHrsToolTip = GetGlobalResourceObject("_Default", "strEstHrsToolTip") as string;

                // Extra Header Labels created as LinkButtons.
                // Setting Homepage Customized Column Availability In Header
                // Order
                (e.Row.FindControl("lnkbtnOrderHdr") as LinkButton).Text = GetGlobalResourceObject("_Default", "_Order_") as string;
                // Equip
                (e.Row.FindControl("lnkbtnEquipmentHdr") as LinkButton).Text = GetGlobalResourceObject("_Default", "_Equipment_") as string;
                // Foreman
                (e.Row.FindControl("lnkbtnForemanHdr") as LinkButton).Text = GetGlobalResourceObject("_Default", "_Foreman_") as string;
                // Unit
                (e.Row.FindControl("lnkbtnUnitHdr") as LinkButton).Text = GetGlobalResourceObject("_Default", "_Unit_") as string;
                // Customer Unit
                (e.Row.FindControl("lnkbtnCustUnitHdr") as LinkButton).Text = GetGlobalResourceObject("_Default", "_CustomerUnit_") as string;
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                GridView gvDetails;
                gvDetails = e.Row.FindControl("gvDetail2") as GridView;
                // The handler is attached before DataBind so that it fires for the inner rows.
                // FillDataSet must run before the bind because the inner handler reads dsDetail,
                // which is overwritten again for the next order row.
                gvDetails.RowDataBound += new GridViewRowEventHandler(gvDetails2_RowDataBound);
                FillDataSet(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString());
                gvDetails.DataSource = dsDetail;
                gvDetails.DataBind();
                bool hasSegOver_Edt = false;
                int i_comp = 0;
                // Counts segments whose t_asta is "20" and notes whether any non-monthly segment's
                // actual hours exceed its estimate, using the same ShowActHrsExceedEstHrs switch
                // as the inner rows.
                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    if (dsDetail.Tables[0].Rows[i]["t_asta"].ToString() == "20")
                    {
                        i_comp = i_comp + 1;
                    }
                    if (Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower() == "true" && Convert.ToString(dsDetail.Tables[0].Rows[i]["MonthlyOrder"]) == "false")
                    {
                        if (Convert.ToDouble(dsDetail.Tables[0].Rows[i]["Actual_Hours"]) > Convert.ToDouble(dsDetail.Tables[0].Rows[i]["Estimated_Hours"]))
                        {
                            hasSegOver_Edt = true;
                        }
                    }
                }

                // Comparing the counts as strings gives the same result as integer equality. If
                // every segment is at 20, the order row turns green, and an order with no segments
                // also qualifies because both counts are 0. Any overrun then turns the row red,
                // overriding green.
                if (i_comp.ToString() == dsDetail.Tables[0].Rows.Count.ToString())
                {
                    e.Row.BackColor = Color.FromName("#9bff99");
                }
                if (hasSegOver_Edt)
                {
                    e.Row.BackColor = Color.FromName("#ef7272");
                }

                ((ImageButton)e.Row.Cells[0].Controls[1]).Attributes.Add("OnClick", "javascript:switchViews(this,'div1" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "'); return false;");

                // Applies only to users whose NOT_AUTH_TO_SCHEDULE value is not "true". Orders
                // that still have a segment not at status 20 get a mousedown on the label at index
                // 3 of the first cell, which calls GetSegment with an empty segment string, plus a
                // hover tip on lblSOS2.
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
                {
                    string strSONum = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString();
                    // Adding onclick events to Label
                    // Added check to avoid adding click event on label for rows that have 0 scheduled hrs
                    if (i_comp.ToString() != dsDetail.Tables[0].Rows.Count.ToString())
                    {
                        ((Label)e.Row.Cells[0].Controls[3]).Attributes.Add("onmousedown", "javascript:GetSegment(event,'" + e.Row.Cells[0].Controls[3].ClientID + "','" + strSONum + "','');");
                        lblSOS2 = (Label)e.Row.FindControl("lblSOS2");
                        // added tooltip functionality
                        lblSOS2.Attributes.Add("onmouseover", "BTT('"
                         + GetGlobalResourceObject("_Default", "_SelectWorkOrder_").ToString().Replace("'", "\\'") + "');");
                        lblSOS2.Attributes.Add("onmouseout", "UnTip();");
                    }
                    string strTTToolTip = GetGlobalResourceObject("_Default", "_ClickToSelect_") as string;

                    // Show Tool Tip if Current Service Center and Service order branch are different.
                    string strUserServCenter = (e.Row.FindControl("hdnServiceCenter") as HiddenField).Value;
                    if ((Session["ACTIVE_BRANCH_NAME"].ToString().Trim().ToLower()) != (strUserServCenter.Trim().ToLower()))
                    {
                        strTTToolTip += "<div style=\"color: #F00;\">" + GetGlobalResourceObject("_Default", "_DifferentServiceCenter_") + "</div>";
                    }

                    // Added 17Dec2012 - To make Segment Number visible for SO
                    // This was used because RowDataBound event could not be hooked up 
                    // to the Second GridView - gvDetails
                    HiddenField hdnSegInfoBound = new HiddenField();
                    hdnSegInfoBound.Value = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + ":" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + ":" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["LineNumber"].ToString() + ";";
                    string strPromiseDate = "0";
                    // The flag is "1" when the raw promise date is at or before the current server
                    // time, without the end-of-day extension used for the alert icons. A DBNull
                    // date leaves it "0".
                    if ((dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"] != null) && (dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"].GetType() != typeof(System.DBNull)))
                    { 
                        if ((Convert.ToDateTime(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"]) <= System.DateTime.Now))
                        {
                            strPromiseDate = "1";
                        }
                    }
                   hdnSegInfoBound.Value += strPromiseDate + "," + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString();
                    // The hidden field's ID is "hdn" followed by the label's ID, and the field
                    // sits in the same first cell, so scripts can find it from the label.
                    hdnSegInfoBound.ID = "hdn" + e.Row.Cells[0].Controls[3].ID.ToString();
                    e.Row.Cells[0].Controls.Add(hdnSegInfoBound); // Added 17Dec2012 
                }

                Label lblForemanName = ((Label)e.Row.FindControl("lblFMan"));
                Label lblForemanCode = ((Label)e.Row.FindControl("lblFMCode"));

                // DBNull foreman fields become empty strings, and present values are trimmed
                // before they reach the labels.
                string strForemanName = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ForemanName"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ForemanName"].ToString().Trim() : "";
                string strForemanCode = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ForemanCode"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ForemanCode"].ToString().Trim() : "";

                // The tooltip takes the name before the "n/a" substitution, so a missing foreman
                // shows "n/a" with an empty tooltip.
                lblForemanName.ToolTip = lblForemanName.Text = strForemanName;
                if (lblForemanName.Text == "")
                {
                    lblForemanName.Text = "n/a";
                }
                // An empty code leaves the code label untouched. "n/a" clears it, and any other
                // code is wrapped in parentheses, so "F12" becomes "(F12)".
                if (strForemanCode != "")
                {
                    lblForemanCode.Text = strForemanCode == "n/a" ? string.Empty : "(" + strForemanCode + ")";
                }

                // Uses the same end-of-day rule as the inner rows, but the cutoff test here is
                // strictly greater and the icon is only ever made visible, never hidden.
                DateTime _PromiseDate;
                DateTime.TryParse(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"].ToString(), out _PromiseDate);
                _PromiseDate = _PromiseDate.AddHours(23).AddMinutes(59).AddSeconds(59);
                if (_PromiseDate > new DateTime(1970, 1, 2))
                {
                    if (IsPromiseDateExpired(_PromiseDate.ToString()))
                    {
                        Image img;
                        img = (Image)e.Row.FindControl("imgProDtAlert");
                        img.Visible = true;
                        img.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_PromiseDateExp_") + "');");
                        img.Attributes.Add("onmouseout", "UnTip()");
                    }
                }
                if (System.Configuration.ConfigurationManager.AppSettings["ExpandAllServiceOrder"].ToString().ToLower() == "true")
                {
                    // Added script, so that when the page load even if Expand All Service Order is true,
                    // at first time clicking toggle will not be working. Toggle is working only for the 
                    // unexpanded service orders. So intentionally toggle it using Js.
                    string ImageButtonClientId = ((ImageButton)e.Row.Cells[0].Controls[1]).ClientID;
                    // The startup script key is the div id, so each order registers its expand
                    // script once per page even if the row binds again.
                    string trId = "div1" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString();
                    Page pageRef = HttpContext.Current.Handler as Page;
                    ScriptManager.RegisterStartupScript(pageRef, pageRef.GetType(), trId, "javascript:switchViews_ExpandAll('" + ImageButtonClientId + "','" + trId + "');", true);

                }
            }

            if (e.Row.RowType == DataControlRowType.Pager)
            {
                // The pager's first nested control must have children before its first two link
                // buttons are reached. Each button gets an onclick that returns
                // clearDataBeforePageChange's result, so a false result cancels the page change in
                // the browser.
                if (e.Row.Cells[0].Controls[0].Controls[0].Controls.Count > 0)
                {
                    ((LinkButton)e.Row.Cells[0].Controls[0].Controls[0].Controls[0].Controls[0]).Attributes.Add("onclick", "javascript:return clearDataBeforePageChange();");
                    ((LinkButton)e.Row.Cells[0].Controls[0].Controls[0].Controls[1].Controls[0]).Attributes.Add("onclick", "javascript:return clearDataBeforePageChange();");
                }
            }

            // Uses the same session caching as the inner grid, but for the "More"/"Header" layout
            // stored under TableMH.
            if (e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                DataTable dtConfig = new DataTable();
                if (Session["TableMH"] == null)
                {
                    CustomizeGridDAL cgdal = new CustomizeGridDAL();
                    string strUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]).Trim();
                    DataSet dsConfig = cgdal.GetCustomizedColumns(strUserName, "More", "Header", "");
                    dtConfig = dsConfig.Tables[0];
                    Session["TableMH"] = dtConfig;
                }
                else
                {
                    dtConfig = Session["TableMH"] as DataTable;
                }
                loadCustomizedColumns(sender, e, "More", "Header", dtConfig);
            }

        }
        catch (Exception ex)
        {
            // Logs under this method's name when logging is enabled, then rethrows so the failure
            // is not swallowed.
            if (LogUtility.EnableExceptionLog)
            {

                string methodName = className + ".gvSOSegs1_RowDataBound";
                string user = Convert.ToString(Session["CURRENT_USER"]);
                string parameter = "Parameters - Username:" + user + System.Environment.NewLine;
                string details = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    parameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), details);
            }
            throw;
        }
    }

    /// <summary>
    /// Paging Event
    /// </summary>
    protected void gvSOSegs_PageIndexChanging(object sender, PageChangedEventArgs e)
    {
        try
        {
            // probably clearing extra junk data (like maps containing old info)
            Session["SOSDetailsMap"] = null;
            Session["UnitNumberMap"] = null;
            int pageSze, sectionSze, pageIndx;
            // Copies the current page, section and page size from the paging control that raised
            // the event onto ucPagingSO. The size and index are then applied to both gvSOS1 and
            // gvSOS2, so the two grids stay on the same page before FillSOSSegments rebinds.
            pageIndx = (sender as UserControls_GridPagingControl).CurrentPage;
            ucPagingSO.CurrentPage = pageIndx;

            sectionSze = (sender as UserControls_GridPagingControl).CurrentSection;
            ucPagingSO.CurrentSection = sectionSze;

            pageSze = (sender as UserControls_GridPagingControl).PageSize;
            ucPagingSO.PageSize = pageSze;

            gvSOS1.PageSize = gvSOS2.PageSize = pageSze;
            // Subtracting 1 maps the event's page number to the zero-based GridView index, so page
            // 3 becomes index 2.
            gvSOS1.PageIndex = gvSOS2.PageIndex = e.NewPageIndex - 1;
            FillSOSSegments();
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                string methodName = className + ".gvSOSegs_PageIndexChanging";
                string user = Convert.ToString(Session["CURRENT_USER"]);
                string parameter = "Parameters - Username:" + user + System.Environment.NewLine;
                string details = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    parameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), details);
            }
            throw;
        }
    }
    
    /// <summary>
    /// Page index change event of the Recent SOS container
    /// </summary>
    protected void gvRecentSOS_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // The grid and its tab are visible only when Session["RecentSOS"] holds a table. That
            // table is wrapped in a view sorted descending by dt, and the grid then moves to the
            // requested page and rebinds from the view.
            gvSOS3.Visible = btnTab3.Visible = !(Session["RecentSOS"] == null);
            DataView dvDataView = new DataView((DataTable)Session["RecentSOS"]);
            dvDataView.Sort = "dt desc";
            gvSOS3.PageIndex = e.NewPageIndex;
            gvSOS3.PageIndex = e.NewPageIndex;
            gvSOS3.DataSource = dvDataView;
            gvSOS3.DataBind();

        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                string methodName = className + ".gvRecentSOS_PageIndexChanging";
                string user = Convert.ToString(Session["CURRENT_USER"]);
                string parameter = "Parameters - Username:" + user + System.Environment.NewLine;
                string details = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    parameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), details);
            }
            throw;
        }
    }

    #region Numeric Paging

    /// <summary>
    /// Row Created Event
    /// </summary>
    protected void gvSOSegs_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // A result of -1 leads to the default marker below. Any other index goes to
                // AddSortImage, which marks that column.
                int columnIndex = this.GetSortColumnIndex(sender as GridView);
                if (columnIndex != -1)
                {
                    AddSortImage(columnIndex, e.Row);
                }
                else
                {
                    GridView gv = sender as GridView;
                    // Only gvSOS1, and only while ViewState holds no SortExpression, gets a
                    // descending arrow inserted as the second control of its second header cell.
                    // This shows the default order before any sort has been chosen.
                    if (gv.ID == "gvSOS1")
                    {
                        if ((string)this.ViewState["SortExpression"] == null)
                        {
                            Image img = new Image();
                            img.ImageUrl = "~/images/desc11.gif";
                            img.AlternateText = "Desc Order";
                            img.Attributes.Add("style", "cursor:hand;margin-left:5px; margin-top:-5px;");
                            img.Attributes.Remove("onclick");
                            e.Row.Cells[1].Controls.AddAt(1, img);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                string methodName = className + ".gvSOSegs_RowCreated";
                string user = Convert.ToString(Session["CURRENT_USER"]);
                string parameter = "Parameters - Username:" + user + System.Environment.NewLine;
                string details = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                    parameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), details);
            }
            throw;
        }

    }

    #endregion
}
