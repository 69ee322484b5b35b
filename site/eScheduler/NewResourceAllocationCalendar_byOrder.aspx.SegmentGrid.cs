/*
 * Renders the service-order grid row by row. Header rows get localized captions. Each data row
 * loads its detail rows, binds the nested detail grid, and turns the detail flags into
 * notification icons, a row color, client scripts and a hidden scheduling field. Pager rows get a
 * client check before paging. After a row is filled, loadCustomizedColumns reorders or drops its
 * cells by the user's saved column layout, and loadCustomizedNotifications lights the matching
 * icon by the user's saved notification list; both lists are fetched once and cached in session
 * state. Exceptions are logged when logging is on and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using MELNELIN.eService.eScheduler;
using eInfra.Logging;

public partial class _Default : BasePage
{
    /// <summary>
    /// Runs for every row the order grid raises while binding. Header, data and pager rows each
    /// have their own block. Afterwards every row except the empty-data row goes to
    /// loadCustomizedColumns, so cells are reordered only after their content and scripts are set,
    /// and the fixed indexes used earlier (Cells[0], Cells[1], Cells[2]) refer to the grid's
    /// declared layout.
    /// </summary>
    protected void gvSOSegs_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        System.Web.UI.WebControls.Label l1 = new System.Web.UI.WebControls.Label();
        // Reset on every row event, header and pager included, and set to "1" only while a data
        // row has back-ordered parts, so the value left after binding reflects the last row
        // raised.
        ViewState["TotalPartsHdr"] = "0";
        // Declared outside the detail loop, so within one order a detail row whose
        // Total_Parts_Short is DBNull keeps the total read from the previous detail row.
        double total_Parts_Short = 0;
        try
        {
            // Header captions come from the _Default global resources; the customer caption has
            // its colons removed.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Header)
            {
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnNotificationHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_Notification_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnOrderHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_Order_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnCustomerHdr"))).Text = (HttpContext.GetGlobalResourceObject("_Default", "_Customer_") as string).Replace(":", "");
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnInvCustomerHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_InvCustomer_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnModelHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_Model_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnSerialHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_SerialNo_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnSCHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_ServiceCenter_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnWorkSiteAddressHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_WorkSiteAddr_") as string;
                ((System.Web.UI.WebControls.LinkButton)(e.Row.FindControl("lnkbtnOrderStatusHdr"))).Text = HttpContext.GetGlobalResourceObject("_Default", "_OrderStatus_") as string;
            }
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // notificationCount adds one per matching flag per detail row, so two detail rows
                // with back-ordered parts count 2 while lighting a single icon. warranty and
                // servicePlanningTemp also live across the loop and carry a value into detail rows
                // where their column is empty.
                int notificationCount = 0;
                string warranty = string.Empty;
                string servicePlanningTemp = string.Empty;
                System.Web.UI.WebControls.GridView gvEquipment = e.Row.FindControl("gvDetail1") as System.Web.UI.WebControls.GridView;
                // The handler is attached before DataBind so the nested grid's rows pass through
                // gvDetails1_RowDataBound while binding; attaching it afterwards would miss them.
                gvEquipment.RowDataBound += new System.Web.UI.WebControls.GridViewRowEventHandler(gvDetails1_RowDataBound);
                // Loads this order's detail rows into dsDetail, which the binding and the loop
                // below read. dsServices is indexed by DataItemIndex, so its rows have to line up
                // with the grid's data source.
                FillDataSet(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString());
                gvEquipment.DataSource = dsDetail;
                gvEquipment.DataBind();
                int closeOrder = 0;
                bool blockedForEstimate = false;
                // Walks every detail row of the order and turns its status codes and flags into
                // the order's notifications, icons and row color.
                for (int drow = 0; drow < dsDetail.Tables[0].Rows.Count; drow++)
                {
                    // Rows with t_asta "20" are counted. When the count equals the number of
                    // detail rows, the order is painted as closed below.
                    if (dsDetail.Tables[0].Rows[drow]["t_asta"].ToString() == "20")
                    {
                        closeOrder++;
                    }
                    // Open order indicator
                    if (dsDetail.Tables[0].Rows[drow]["t_asta"].ToString() == "5")
                    {
                        System.Web.UI.WebControls.Image imgOrder = e.Row.FindControl("imgOpenOrderHdr") as System.Web.UI.WebControls.Image;
                        imgOrder.Visible = true;
                        // The handler is removed before it is added again, so an order with
                        // several status "5" rows ends with one onmouseover script.
                        imgOrder.Attributes.Remove("onmouseover");
                        imgOrder.Attributes.Add("onmouseover", "javascript:BTT('" + HttpContext.GetGlobalResourceObject("_Default", "_OpenOrder_") + "');");
                        imgOrder.Attributes.Add("onmouseout", "javascript:UnTip();");
                    }
                    if (dsDetail.Tables[0].Rows[drow]["Total_Parts_Short"] != DBNull.Value)  //BackOrder Parts
                    {
                        total_Parts_Short = System.Convert.ToDouble(dsDetail.Tables[0].Rows[drow]["Total_Parts_Short"]);
                    }
                    // Tested on every detail row, so a positive total raises the back-order
                    // notification once for each detail row that still holds it.
                    if (total_Parts_Short > 0)
                    {
                        ViewState["TotalPartsHdr"] = "1";
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Back Ordered Parts", "", "Order", "", "");
                    }
                    // The indexer gives DBNull rather than null for an empty cell.
                    // Convert.ToString turns DBNull into an empty string, which matches neither
                    // warranty state.
                    if (dsDetail.Tables[0].Rows[drow]["WarrantiesAboutToExpired"] != null)  // Warranty Notifications
                    {
                        warranty = System.Convert.ToString(dsDetail.Tables[0].Rows[drow]["WarrantiesAboutToExpired"]);
                    }
                    // Both "inactive" and "active" raise the same Warranty notification, and the
                    // comparison ignores case.
                    if (warranty.ToString().ToLower() == "inactive")
                    {
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Warranty", "", "Order", "", "");
                    }
                    if (warranty.ToString().ToLower() == "active")
                    {
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Warranty", "", "Order", "", "");
                    }
                    // Blocked notifications appear only while the ShowBlockOrders app setting is
                    // "true", in any letter case.
                    if (System.Convert.ToString(dsDetail.Tables[0].Rows[drow]["BlockedForCreditHdr"]).ToLower() == "yes" && htAppSetting["ShowBlockOrders"].ToString().ToLower() == "true")  // blocked for credit
                    {
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Blocked for credit", "", "Order", "", "");
                    }
                    // The segment-level estimate flag is checked only when the header flag is not
                    // "yes", so one detail row adds at most one estimate-block notification.
                    if (System.Convert.ToString(dsDetail.Tables[0].Rows[drow]["BlockedForEstimateHdr"]).ToLower() == "yes" && htAppSetting["ShowBlockOrders"].ToString().ToLower() == "true") // blocked for estimate
                    {
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Blocked for estimate", "", "Order", "", "");
                    }
                    else if (System.Convert.ToString(dsDetail.Tables[0].Rows[drow]["BlockedForEstimateSeg"]).ToLower() == "yes" && htAppSetting["ShowBlockOrders"].ToString().ToLower() == "true")
                    {
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Blocked for estimate", "", "Order", "", "");
                    }

                    //Get the service planning of all child orders and highlight the parent order
                    if (dsDetail.Tables[0].Rows[drow]["ServicePlanning"] != null && dsDetail.Tables[0].Rows[drow]["ServicePlanning"].ToString() != "")
                    {
                        // The planning time is shifted to the user's time zone and formatted with
                        // the page's Format string. The text is parsed back below, so a format
                        // that DateTime.TryParse cannot read in the current culture suppresses the
                        // notification.
                        servicePlanningTemp = UserTimeZone.ToLocalTime(System.Convert.ToDateTime(dsDetail.Tables[0].Rows[drow]["ServicePlanning"])).ToString(objHelper.ToString(Format, true));
                    }
                    System.DateTime tDate;
                    bool validDate = DateTime.TryParse(servicePlanningTemp, out tDate);
                    if (servicePlanningTemp != "")
                    {
                        if (validDate)
                        {
                            notificationCount = notificationCount + 1;
                            string servicePlanFlag = "";
                            // A past planning time gets flag "B" and a future one gets "G". A time
                            // exactly equal to now leaves the flag empty.
                            if (System.Convert.ToDateTime(servicePlanningTemp) < DateTime.Now)
                            {
                                servicePlanFlag = "B";
                            }
                            if (System.Convert.ToDateTime(servicePlanningTemp) > DateTime.Now)
                            {
                                servicePlanFlag = "G";
                            }
                            loadCustomizedNotifications(e, "Service Planning", "", "Order", servicePlanFlag, "");
                        }
                    }
                    // A missing or unreadable PromiseDate leaves DateTime.MinValue, which stays
                    // below the cutoff in the check even after the shift, so it is skipped.
                    DateTime promiseDate = new DateTime();
                    DateTime.TryParse(System.Convert.ToString(dsDetail.Tables[0].Rows[drow]["PromiseDate"]), out promiseDate);
                    // A readable date is moved to 23:59:59 of its own day, so the promise expires
                    // only after that whole day has passed; a midnight value becomes 23:59:59 the
                    // same day.
                    var tempDate = promiseDate.AddHours(23);
                    var tempDate1 = tempDate.AddMinutes(59);
                    promiseDate = tempDate1.AddSeconds(59);
                    if (promiseDate > new DateTime(1970, 1, 2) && BasePage.IsPromiseDateExpired(promiseDate.ToString()))
                    {
                        notificationCount = notificationCount + 1;
                        loadCustomizedNotifications(e, "Promise Date Expired", "", "Order", "", "");
                    }
                    //  Highlight the row if actual hours exceed estimated hours
                    if (System.Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower() == "true" &&
                        System.Convert.ToString(dsDetail.Tables[0].Rows[drow]["MonthlyOrder"]) == "false" &&
                        System.Convert.ToDouble(dsDetail.Tables[0].Rows[drow]["Actual_Hours"]) > System.Convert.ToDouble(dsDetail.Tables[0].Rows[drow]["Estimated_Hours"]))
                    {
                        // Set when any detail row passes the check. The check is reached only when
                        // ShowActHrsExceedEstHrs is "true" and MonthlyOrder is exactly the
                        // lower-case string "false", because && stops before the hours are
                        // converted otherwise.
                        blockedForEstimate = true;
                    }

                }
                string closed = closeOrder.ToString();
                // The counts are compared as strings, which gives the same result as comparing the
                // integers. An order with no detail rows has 0 of 0 closed and is painted green.
                if (closed == dsDetail.Tables[0].Rows.Count.ToString())
                {
                    e.Row.BackColor = System.Drawing.Color.FromName("#9bff99");  // Closed orders
                }
                if (blockedForEstimate) //  Highlight the row if actual hours exceed estimated hours
                {
                    // Applied after the closed color, so an order over its estimated hours is red
                    // even when all its rows are closed.
                    e.Row.BackColor = System.Drawing.Color.FromName("#ef7272");
                }
                ((System.Web.UI.WebControls.ImageButton)e.Row.Cells[0].Controls[1]).Attributes.Add("OnClick", "javascript:switchViews(this,'div" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "'); return false;");
                // The session value is read with ToString, so it has to be present. Only the exact
                // string "true" skips the scheduling setup below.
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")  // is user authorized to schedule & does  that SO has any other SO schedule option would be set to false
                {
                    string ServiceOrder_Number = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString();
                    string ServiceOrder_Segment_Number = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString();
                   
                    // Selection scripts are attached only when hdnIsCanSchedule holds "false" and
                    // the order still has at least one detail row that is not closed.
                    if (hdnIsCanSchedule.Value == "false")  //  if not disable cells which dont have a schedule event
                    {
                        if (closed != dsDetail.Tables[0].Rows.Count.ToString()) // disable SO if all child segments are closed
                        {
                            // Show a message box when several orders are selected
                            if (System.Convert.ToString(ConfigurationManager.AppSettings["ShowSelectedSOSTooltip"]).ToLower() == "true")
                            {
                                ((System.Web.UI.WebControls.Label)e.Row.Cells[1].Controls[1]).Attributes.Add("onmousedown", "javascript:setSelectionMessage('" + HttpContext.GetGlobalResourceObject("_Default", "_SelectedOrders_").ToString().Replace("'", "\\'") + "'); GetSegment(event,'" + e.Row.Cells[1].Controls[1].ClientID + "','" + ServiceOrder_Number + "','');");
                            }
                            else
                            {
                                ((System.Web.UI.WebControls.Label)e.Row.Cells[1].Controls[1]).Attributes.Add("onmousedown", "javascript:GetSegment(event,'" + e.Row.Cells[1].Controls[1].ClientID + "','" + ServiceOrder_Number + "','');");
                            }
                            // Single quotes in resource text are escaped as \' so the text can sit
                            // inside the JavaScript string literal passed to BTT.
                            l1 = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblSOS1");
                            l1.Attributes.Add("onmouseover", "BTT('" + HttpContext.GetGlobalResourceObject("_Default", "_SelectWorkOrder_").ToString().Replace("'", "\\'") + "');");
                            l1.Attributes.Add("onmouseout", "UnTip();");
                        }
                    }

                    string tip = HttpContext.GetGlobalResourceObject("_Default", "_ClickToSelect_") as string;
                    // Tooltip when the service center differs from the active branch
                    string serviceBranch = ((System.Web.UI.WebControls.Label)(e.Row.FindControl("lblServiceCenter"))).Text;
                    if (Session["ACTIVE_BRANCH_NAME"].ToString().Trim().ToLower() != serviceBranch.Trim().ToLower())
                    {
                        tip = tip + "<div style=\"color: #F00;\">" + HttpContext.GetGlobalResourceObject("_Default", "_DifferentServiceCenter_") + "</div>";
                    }
                    System.Web.UI.WebControls.HiddenField hiddenfield = new System.Web.UI.WebControls.HiddenField();
                    hiddenfield.Value = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + ":" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + ":" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["LineNumber"].ToString() + ";";
                    string Past = "0";
                    // Past becomes "1" only for a non-empty promise date at or before the current
                    // time; an empty or DBNull date leaves "0".
                    if (dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"] != DBNull.Value && dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"].ToString() != "" && System.Convert.ToDateTime(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"]) <= DateTime.Now)  //Get the past date
                    {
                        Past = "1";
                    }
                    hiddenfield.Value = hiddenfield.Value + Past + "," + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString(); // added the Past value in If true SO is Disabled otherwise enabled
                    // The ID is built from the selection label's ID in cell 1, which pairs each
                    // hidden field with its label; the field itself is placed in cell 2.
                    hiddenfield.ID = "hdn" + e.Row.Cells[1].Controls[1].ID.ToString();
                    e.Row.Cells[2].Controls.Add(hiddenfield);
                }

                // Notfication Images
                System.Web.UI.WebControls.Image imgNotifi = (System.Web.UI.WebControls.Image)e.Row.FindControl("imgBellBlue");
                // The bell and its counter are shown only for a positive count. The counter shows
                // the total across all detail rows, not the number of distinct icons lit.
                if (notificationCount > 0)
                {
                    imgNotifi.Visible = true;
                    System.Web.UI.HtmlControls.HtmlGenericControl count = (System.Web.UI.HtmlControls.HtmlGenericControl)e.Row.FindControl("counthdr");
                    count.Visible = true;
                    count.InnerText = System.Convert.ToString(notificationCount);

                }
                // Session["SOSDetailsMap"] and Session["UnitNumberMap"] accumulate
                // comma-terminated lists over every row bound in the session, such as
                // "'1001:2','1001:3',". Concatenating a null session value with a string yields
                // just the string, so the else branches start each list.
                foreach (System.Data.DataRow dr in dsDetail.Tables[0].Rows)
                {
                    string scheduleDetailstr = "'" + dr["ServiceOrder_Number"].ToString() + ":" + dr["ServiceOrder_Segment_Number"].ToString() + "'";
                    string unitNumberstr = dr["Unit_Number"].ToString();
                    if (Session["SOSDetailsMap"] != null)
                        {
                        // Contains is a substring test; wrapping the order:segment key in quotes
                        // keeps one key from matching inside another.
                        if (!Session["SOSDetailsMap"].ToString().Contains(scheduleDetailstr))
                        {
                            Session["SOSDetailsMap"] = Session["SOSDetailsMap"] + scheduleDetailstr + ",";
                        }
                    }
                    else
                    {
                        Session["SOSDetailsMap"] = Session["SOSDetailsMap"] + scheduleDetailstr + ",";
                    }
                    if (Session["UnitNumberMap"] != null)
                    {
                        // Unit numbers are not quoted, so a number already present inside a longer
                        // one, such as 12 inside 123, is not appended again.
                        if (!Session["UnitNumberMap"].ToString().Contains(unitNumberstr))
                        {
                            Session["UnitNumberMap"] = Session["UnitNumberMap"] + unitNumberstr + ",";
                        }
                    }
                    else
                    {
                        Session["UnitNumberMap"] = Session["UnitNumberMap"] + unitNumberstr + ",";
                    }
                }
                #region Set the datatext of the columns

                System.Web.UI.WebControls.Label bp = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblBP");
                // DBNull becomes an empty name. Only < and > are encoded, so the name renders as
                // text in the label.
                string CustomerName = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["CustomerName"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["CustomerName"].ToString() : "";
                bp.Text = CustomerName.Trim().Replace("<", "&lt;").Replace(">", "&gt;");
                System.Web.UI.WebControls.Label invbp = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblInvBP");
                string InvCustomerName = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["InvCustomerName"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["InvCustomerName"].ToString() : "";
                invbp.Text = InvCustomerName.Trim().Replace("<", "&lt;").Replace(">", "&gt;");
                System.Web.UI.WebControls.Label mod = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblMod");
                // A missing model or serial number shows "0". A model longer than 12 characters is
                // cut to its first 12; for example, a 15-character model keeps 12 characters.
                string Model = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Model"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Model"].ToString() : "0";
                string Manuf = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Manufacturer"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Manufacturer"].ToString() : "";
                if (Model.Length > 12)
                {
                    Model = Model.Substring(0, 12).Trim();
                }
                mod.Text = Model.Trim();
                mod.Font.Size = new System.Web.UI.WebControls.FontUnit(4, System.Web.UI.WebControls.UnitType.Pixel);
                System.Web.UI.WebControls.Label Srno = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblSrno");
                Srno.Text = dsServices.Tables[0].Rows[e.Row.DataItemIndex]["SerialNumber"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["SerialNumber"].ToString() : "0";
                System.Web.UI.WebControls.Label lblworksiteaddress = (System.Web.UI.WebControls.Label)e.Row.FindControl("lblWorkSiteAddressHdr");
                System.Text.StringBuilder worksiteaddress = new System.Text.StringBuilder();
                // The trimmed address is used as both the label text and the tooltip.
                worksiteaddress.Append(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["WorkSiteAddresshdr"] != DBNull.Value ? dsServices.Tables[0].Rows[e.Row.DataItemIndex]["WorkSiteAddresshdr"].ToString().Trim() : "");
                lblworksiteaddress.Text = Convert.ToString(worksiteaddress);
                lblworksiteaddress.ToolTip = Convert.ToString(worksiteaddress);
                #endregion
                // Expand the order when the setting asks for all orders to be expanded
                if (System.Configuration.ConfigurationManager.AppSettings["ExpandAllServiceOrder"].ToString().ToLower() == "true")
                {
                    string Imgbtn = ((System.Web.UI.WebControls.ImageButton)e.Row.Cells[0].Controls[1]).ClientID;
                    string div = "div" + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString();
                    System.Web.UI.Page page = HttpContext.Current.Handler as System.Web.UI.Page;
                    // The startup script is keyed by the div name, and RegisterStartupScript skips
                    // a key already registered for the same type, so each order registers its
                    // expand script once per page.
                    System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), div, "javascript:switchViews_ExpandAll('" + Imgbtn + "','" + div + "');", true);

                }               
            }
            // On the pager row, the first two links in the pager's nested table get
            // clearDataBeforePageChange, whose return value can cancel the page change. The count
            // check skips a pager that has no links.
            if ((e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Pager) && e.Row.Cells[0].Controls[0].Controls[0].Controls.Count > 0)
            {
                ((System.Web.UI.WebControls.LinkButton)e.Row.Cells[0].Controls[0].Controls[0].Controls[0].Controls[0])
                    .Attributes.Add("onclick", "javascript:return clearDataBeforePageChange();");
                ((System.Web.UI.WebControls.LinkButton)e.Row.Cells[0].Controls[0].Controls[0].Controls[1].Controls[0])
                   .Attributes.Add("onclick", "javascript:return clearDataBeforePageChange();");
            }
            // Arrange the columns as per the user settings
            if (e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                DataTable dtTableOH = new DataTable();
                // The user's header column layout is fetched once and cached in
                // Session["TableOH"]. Later rows and postbacks in the session reuse it without a
                // database call and do not see later layout changes until that key is cleared.
                if (Session["TableOH"] == null)
                {
                    CustomizeGridDAL customizeGridObj = new CustomizeGridDAL();
                    string user = System.Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).Trim();
                    DataSet dsGetCustomizedColumns = customizeGridObj.GetCustomizedColumns(user, "Order", "Header", "");
                    dtTableOH = dsGetCustomizedColumns.Tables[0];
                    Session["TableOH"] = dtTableOH;
                }
                else
                {
                    dtTableOH = Session["TableOH"] as DataTable;
                }
                // "Header" is passed for every row type, so every row that reaches this call also
                // gets the hidden trailing cell that loadCustomizedColumns appends.
                loadCustomizedColumns(sender, e, "Order", "Header", dtTableOH);
            }
        }
        catch (Exception ex)
        {
            //User Defined Exception Logging in Framework and Database Table
            if (LogUtility.EnableExceptionLog)
            {
                // Only the user name is logged as a parameter. The exception is rethrown whether
                // or not logging is on, so a failing row stops the grid's binding.
                string methodName = className + ".gvSOSegs_RowDataBound";
                string username = System.Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + username + Environment.NewLine;
                string exc = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exc);
            }
            //User Defined Exception Logging in Framework and Database Table
            throw;
        }
    }

    /// <summary>
    /// Rebuilds a row's cells in the user's column order. Leading cells before removeColNumber (one
    /// for type "More", two otherwise) stay in place. Each later cell is lifted out in column
    /// order, kept only if its header is listed in dtVisible, and re-added sorted by ColOrder, so
    /// columns absent from dtVisible vanish from that row.
    /// </summary>
    public void loadCustomizedColumns(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e, string type, string subType, DataTable dtVisible)
    {
        string methodName = className + ".loadCustomizedColumns";
        string parameters = string.Empty;
        string username = string.Empty;

        try
        {
            GridViewRow row = e.Row;
            GridView gridView = sender as GridView;
            Dictionary<int, TableCell> dictCells = new Dictionary<int, TableCell>();
            TableCell moreTC = new TableCell();
            
        int removeColNumber = 1; //Column number to be removed
            if (type == "More")
            {
                removeColNumber = 1;
            }
            else
            {
                removeColNumber = 2;
            }
            // Columns are walked in declared order while cells are always taken from the same
            // index, because each removal shifts the remaining cells left. With removeColNumber 2,
            // the cells of the third, fourth and fifth columns are each taken from index 2 in
            // turn.
            foreach (DataControlField dcc in gridView.Columns)
            {
                string columnHeader = dcc.HeaderText.Trim();
                bool toBeVisible = dtVisible.AsEnumerable().Any(r => columnHeader == r.Field<string>("ColumnName").Trim());
        // On header and data rows, the Order, Segment and Notification columns are skipped because
        // their cells sit before removeColNumber. On any other row type, every column is
        // processed.
        if ((columnHeader != "Order" && columnHeader != "Segment" && columnHeader != "Notification") || (e.Row.RowType != DataControlRowType.DataRow && e.Row.RowType != DataControlRowType.Header))
                {
                    // Once too few cells remain, the loop stops. A pager row with a single
                    // spanning cell stops at the first column and loses no cells.
                    if (row.Cells.Count > removeColNumber)
                    {
                        TableCell cellToBeRemoved = row.Cells[removeColNumber];
                        // The column with a blank header is remembered as moreTC, so it can be
                        // appended hidden at the end for the Header subtype.
                        if (columnHeader.Trim() == "")
                        {
                            moreTC = row.Cells[removeColNumber];
                        }
                        row.Cells.Remove(cellToBeRemoved);
                        if (toBeVisible)
                        {
                            System.Data.DataView dv = new System.Data.DataView();
                            dv.Table = dtVisible;
                            // Quotes in the header are doubled so the RowFilter string literal
                            // stays valid.
                            dv.RowFilter = "ColumnName = '" + columnHeader.Replace("'", "''") + "'";
                            int order = Convert.ToInt32(dv.ToTable().Rows[0]["ColOrder"].ToString());
                            // Two visible columns with the same ColOrder make Dictionary.Add
                            // throw, and that exception is logged and rethrown below.
                            dictCells.Add(order, cellToBeRemoved);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

            }
            // Kept cells are appended after the fixed leading cells in ascending ColOrder, so
            // ColOrder values need to be distinct but not contiguous.
            foreach (KeyValuePair<int, TableCell> item in dictCells.OrderBy(o => o.Key))
            {
                if(gridView.ID=="gvSOS2")
                {
                 int visibleCount=dtVisible.Rows.Count;
                 if(visibleCount!=0)
                 {
                  // For gvSOS2, each re-added cell gets an equal integer percentage, e.g. 7
                  // configured columns give 14% each, 98% in total. An empty dtVisible skips the
                  // division by zero.
                  int width=100/visibleCount;
                item.Value.Attributes.CssStyle.Add("width",(width).ToString()+"%");
                }
                }
                row.Cells.Add(item.Value);
            }
            if (subType == "Header")
            {
                // The cell is hidden with display:none rather than dropped. When no blank-header
                // column exists, moreTC is the empty cell created at the start.
                moreTC.Attributes.CssStyle.Add("display", "none");
                row.Cells.Add(moreTC);
            }
          
        }
        catch (Exception ex)
        {
            //User Defined Exception Logging in Framework and Database Table
            if (LogUtility.EnableExceptionLog)
            {

                if(parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }
                string exc = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exc);
            }
            //User Defined Exception Logging in Framework and Database Table
            throw;
        }

    }
    /// <summary>
    /// Shows the icon for the notification named imgName in the given row. The image is found by a
    /// prefix chosen by type ("imgOrderNotifi" or "imgSegNotifi") plus the zero-based position of
    /// the matching entry in the user's notification table, so the row template is expected to hold
    /// one image per configured notification in that table's order. Repeated calls for the same
    /// name reuse the same image.
    /// </summary>
    public void loadCustomizedNotifications(System.Web.UI.WebControls.GridViewRowEventArgs e, string imgName, string attr, string type, string servicePlanFlag,string toolTip)
    {
        string methodName = className + ".loadCustomizedNotifications"; // Method name with class name for framewok log.
        string parameters = string.Empty;
        string username = string.Empty;
        try
        {
            GridViewRow row = e.Row;

        //Get the user preferences settings based on service orders. if there is any change in source please change in else part too.  
        DataTable dt = new DataTable();
        // The notification list is fetched once per session and cached in
        // Session["TableNotification"]; every row and both types share it.
        if (Session["TableNotification"] == null)
        {
            CustomizeGridDAL customizeGridObj = new CustomizeGridDAL();
            string user = System.Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).Trim();
            DataSet dsGetCustomizedColumns = customizeGridObj.GetCustomizedNotifications(user, "");
            dt = dsGetCustomizedColumns.Tables[0];
            Session["TableNotification"] = dt;
        }
        else
        {
            dt = Session["TableNotification"] as DataTable;
        }

        string src = "";
        if (type == "Order")
        {
            src = "imgOrderNotifi";
        }
        else if (type == "Segment")
        {
            src = "imgSegNotifi";
        }
        // The first entry whose trimmed NotifnName equals imgName exactly, case included, is used.
        // Its position picks the image; for example, the third entry selects imgOrderNotifi2. If
        // no entry matches, nothing is changed.
        var db = dt.AsEnumerable().Where(n => n.Field<string>("NotifnName").Trim() == imgName).FirstOrDefault();
        var index = dt.Rows.IndexOf(db);
        if (db != null)
        {
            string originalSrc = "";
            Image imgNotifi = e.Row.FindControl(src+index.ToString()) as Image;
            // For Service Planning, notifnImgPath holds two paths split by '|': the first is used
            // for flag "B" (planned time passed) and the second for "G" (still ahead). Any other
            // flag leaves the URL empty.
            if(dt.Rows[index]["NotifnName"].ToString().Trim()=="Service Planning")
            {
                if(servicePlanFlag=="B")
                {
                    originalSrc=dt.Rows[index]["notifnImgPath"].ToString().Trim().Split('|')[0].ToString();
                }
                else if(servicePlanFlag=="G")
                {
                    originalSrc=dt.Rows[index]["notifnImgPath"].ToString().Trim().Split('|')[1].ToString();
                }
            }
            else
            {
                 originalSrc=dt.Rows[index]["notifnImgPath"].ToString().Trim();
            }
            imgNotifi.ImageUrl = originalSrc;
            imgNotifi.Visible = true;
            if (type=="Order")
            {
                // Order tooltips are looked up in the _Default global resources by NotifnValue;
                // segment tooltips use the text passed in.
                imgNotifi.ToolTip = System.Web.HttpContext.GetGlobalResourceObject("_Default", dt.Rows[index]["NotifnValue"].ToString().Trim()).ToString();
            }
            else if (type=="Segment")
            {
                imgNotifi.ToolTip=toolTip;
            }
            // attr becomes the click script; every call in this file passes an empty string.
            imgNotifi.Attributes.Add("onclick", attr);

            /* To remove the extra space between Blocked and Credit. */
            if (imgName == "Blocked for credit" || imgName== "Blocked for estimate")
            {
                imgNotifi.Attributes.Add("style", "width:13px;");
            }
        }
        }
        catch (Exception ex)
        {
            //User Defined Exception Logging in Framework and Database Table
            if (LogUtility.EnableExceptionLog)
            {
                if (parameters == string.Empty)
                {
                    parameters = "Parameters - Username:" + username + Environment.NewLine;
                }

                string exc = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), exc);
            }
            //User Defined Exception Logging in Framework and Database Table
            throw;
        }
    }
}
