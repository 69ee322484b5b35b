/*
 * Handles row binding for the segment-level details grid. For each data row it reads the matching
 * row of dsDetail.Tables[0] by DataItemIndex, so that table must line up with the grid's data
 * items. From that row it sets highlight colours and the promise-date label, and builds a list of
 * notification links that goes into the row's "menu" control with a count badge on the bell image.
 * Each notification is also passed to loadCustomizedNotifications. It then attaches client-side
 * onmousedown script according to hdnIsCanSchedule and the row status. Finally, for every row that
 * is not the empty-data row, it applies per-user column customization cached in
 * Session["TableOS"]. Exceptions are logged when LogUtility allows it and then rethrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using eInfra.Logging;
using System.Configuration;
using System.Web.SessionState;
using MELNELIN.eService.eScheduler;



public partial class _Default : BasePage, IRequiresSessionState
{
    protected void gvDetails1_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // Counts the notification links added to ulTag; a value above zero makes the menu and
        // count badge appear.
        var iCount = 0;
        // Stays 0 when Total_Parts_Short is DBNull, so no back-order notification is raised in
        // that case.
        double dblPartsShort = 0.00;
        Image imgSetAlert = null;
        Image imgZipSeg = null;
        // Becomes "1" only when the promise date has expired; it is carried to the client inside
        // the sos string.
        string resources = "0";
        // Stays empty when Session["NOT_AUTH_TO_SCHEDULE"] is "true", so hdnSegInfo and GetSegment
        // then receive an empty value.
        string sos = "";
        var strWarrantiesAboutToExpired = "";
        var strPlanningDate = "";
        HiddenField hdnSegInfo;
        // Read outside the try block, so a failure here is not written by the logging in the catch
        // below.
        string dateformat = htAppSetting["DateFormat"].ToString();
        try
        {
            // Header and footer rows skip all of this and go straight to the customization block.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HtmlControl _menu = (HtmlControl)e.Row.FindControl("menu");
                // A single li element collects every notification anchor built below; it is
                // attached to the menu only when iCount is above zero.
                var ulTag = new HtmlGenericControl("li");
                var aWarranty = new HtmlGenericControl("a");
                var aPB = new HtmlGenericControl("a");
                var apD = new HtmlGenericControl("a");
                var aPlanningMain = new HtmlGenericControl("a");
                var aselect = new HtmlGenericControl("a");
                var aselect1 = new HtmlGenericControl("a");

                // Values come from dsDetail by DataItemIndex rather than from e.Row.DataItem.
                string oNumber = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString();
                string sNumber = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString();
                string lNumber = dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["LineNumber"].ToString();

                double schHours;
                // When the current culture matches the culture name held in the _frCA_ global
                // resource, Scheduled_Hours is parsed with the invariant culture, so "1.5" reads
                // as 1.5. Other cultures parse with the current culture.
                if (GetCulture() == HttpContext.GetGlobalResourceObject("_Default", "_frCA_") as string)
                {
                    schHours = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                { schHours = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString()); }

                HiddenField strPDt = (HiddenField)e.Row.FindControl("hdnPDt");
                Label lblPromiseDt = (Label)e.Row.FindControl("lblPDt");
                Label lblWorkComplete = (Label)e.Row.FindControl("lblWorkComplete");
                // A segment with no scheduled hours gets "n/a" for work complete, a left-aligned
                // cell 3 and a light-yellow background. The later status and hours colours can
                // override that background on this row.
                if (schHours == 0)
                {

                    // e.Row.Parent is the grid's inner table and its Parent is the nested
                    // GridView; that grid's NamingContainer is the outer grid row, which is tinted
                    // as well.
                    GridViewRow row = (GridViewRow)e.Row.Parent.Parent.NamingContainer;
                    row.BackColor = e.Row.BackColor = System.Drawing.Color.FromArgb(255, 255, 153);
                    lblWorkComplete.Text = "n/a";
                    e.Row.Cells[3].HorizontalAlign = HorizontalAlign.Left;
                }

                if (dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Total_Parts_Short"] != null && dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Total_Parts_Short"] != DBNull.Value)
                {
                    dblPartsShort = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Total_Parts_Short"]);
                }
                /*zip notifications*/
                imgZipSeg = (e.Row.FindControl("imgBellBlueSeg") as Image);
                // Any positive shortage adds a back-order link that calls ShowBkOrderedPrts with
                // order, segment, start time and end time.
                if (dblPartsShort > 0)
                {
                    imgZipSeg.Visible = true;


                    aPB.InnerHtml = "<span class=img_icon><img src= ../Images/ThumbDown.svg style=\"width: 16px;\"></span><p>" + HttpContext.GetGlobalResourceObject("_Default", "_BackOrder_") + "</p>";
                    ulTag.Controls.Add(aPB);
                    aPB.Attributes["onclick"] = "javascript:ShowBkOrderedPrts('" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + "','"
                                                      + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"].ToString() + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["end_time"].ToString() + "')";
                    iCount++;
                    // The same onclick script is handed to loadCustomizedNotifications, so the
                    // customized notification opens the same view.
                    loadCustomizedNotifications(e, "Back Ordered Parts", aPB.Attributes["onclick"], "Segment", "", string.Format(HttpContext.GetGlobalResourceObject("_Default", "_BackOrder_") as string));
                }

                else
                {
                    // Hidden here, but each later notification sets Visible back to true.
                    imgZipSeg.Visible = false;
                }

                //Set PromiseDate
                DateTime promiseDate = DateTime.MinValue;
                // When parsing fails, TryParse leaves DateTime.MinValue.
                DateTime.TryParse(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"].ToString(), out promiseDate);
                // Moves the date to 23:59:59, so the promise counts as met for the whole of its
                // day.
                promiseDate = promiseDate.AddHours(23).AddMinutes(59).AddSeconds(59);
                // Any value before 2 January 1970 shows "n/a"; this includes a failed parse, which
                // leaves MinValue plus 23:59:59.
                if (promiseDate < new DateTime(1970, 01, 02))
                {
                    lblPromiseDt.Text = "n/a";
                }
                else
                {
                    imgSetAlert = (e.Row.FindControl("imgAlert") as Image);
                    // IsPromiseDateExpired receives the end-of-day value as a string in the
                    // current culture.
                    if (IsPromiseDateExpired(promiseDate.ToString()))
                    {

                        // Marks expiry for the sos string. The apD link has no onclick and gets a
                        // default cursor, so it only displays text.
                        resources = "1";
                        imgZipSeg.Visible = true;
                        iCount++;
                        apD.Attributes.Add("style", "cursor:default;");
                        apD.InnerHtml = "<span class=img_icon><img src= ../Images/Icons/alert.svg style=\"width: 16px;\"></span><p>" + HttpContext.GetGlobalResourceObject("_Default", "_PromiseDateExp_") + "</p>";
                        ulTag.Controls.Add(apD);
                        loadCustomizedNotifications(e, "Promise Date Expired", "", "Segment", "", string.Format(HttpContext.GetGlobalResourceObject("_Default", "_PromiseDateExp_") as string));
                    }
                    else
                    {
                        // The alert image is hidden only when the date has not expired; otherwise
                        // it keeps whatever visibility the markup gives it.
                        imgSetAlert.Visible = false;
                    }
                }

                //Set Warranty
                if (dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WarrantiesAboutToExpired"] != null)
                {
                    // Convert.ToString turns DBNull into an empty string, which matches neither
                    // warranty value tested below.
                    strWarrantiesAboutToExpired = Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WarrantiesAboutToExpired"]);
                }

                if (dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServicePlanning"] != null && dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServicePlanning"].ToString() != "")
                {
                    // Converted to the user's time zone and stored as a current-culture string;
                    // the string is parsed back below.
                    strPlanningDate = UserTimeZone.ToLocalTime(Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServicePlanning"])).ToString();
                }

                // Only "active" or "inactive", in any letter case, produce a warranty
                // notification.
                if (strWarrantiesAboutToExpired.ToString().ToLower() == "inactive"
                    || strWarrantiesAboutToExpired.ToString().ToLower() == "active")
                {
                    Image imgSetWarranty = (e.Row.FindControl("imgWarranty") as Image);
                    imgZipSeg.Visible = true;
                    aWarranty.InnerHtml = "<span class=img_icon><img src= ../Images/warranty.svg style=\"width: 16px;\"></span><p>" + HttpContext.GetGlobalResourceObject("_Default", "_WarrantyExpDays_") + "</p>";
                    // Each value is passed through JavaScriptStringEncode before it goes into the
                    // quoted script arguments; 'warranty' selects which tab
                    // ShowWarrantyOrServicePlanningTab opens.
                    aWarranty.Attributes.Add("onclick", "javascript: ShowWarrantyOrServicePlanningTab('" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString()) + "', '" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString()) + "', '"
                                             + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"].ToString()) + "', '" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["end_time"].ToString()) + "','warranty', '" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Unit_Number"].ToString()) + "')");
                    ulTag.Controls.Add(aWarranty);
                    iCount++;
                    loadCustomizedNotifications(e, "Warranty", aWarranty.Attributes["onclick"], "Segment", "", string.Format(HttpContext.GetGlobalResourceObject("_Default", "_WarrantyExpDays_") as string));
                }
                DateTime parsedPlanningDate;
                // Parses the string back; if parsing fails, value is false and no service-planning
                // notification is added.
                bool value = DateTime.TryParse(strPlanningDate, out parsedPlanningDate);
                if (strPlanningDate != "")
                {


                    if (value)
                    {
                        string message = string.Empty;

                        imgZipSeg.Visible = true;
                        var Status2 = "";
                        // A planning date already past gets the black icon, the ServicePlannedDate
                        // text and status "B". A future date gets the green icon, the
                        // NextServicePlannedMaintenanceDate text and status "G".
                        if (Convert.ToDateTime(strPlanningDate) < DateTime.Now)
                        {

                            // The result of objHelper.ToString(dateformat, false) is used as the
                            // format string for the displayed date.
                            message = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_ServicePlannedDate_") as string, Convert.ToDateTime(strPlanningDate).ToString(objHelper.ToString(dateformat, false)));
                            aPlanningMain.InnerHtml = "<span class=img_icon><img src= ../Images/ServicePlanningBlack.svg style=\"width: 16px;\"></span><p>" + message + " </p>";
                            Status2 = "B";

                        }
                        if (Convert.ToDateTime(strPlanningDate) > DateTime.Now)
                        {

                            message = string.Format(HttpContext.GetGlobalResourceObject("_Default", "_NextServicePlannedMaintenanceDate_") as string, Convert.ToDateTime(strPlanningDate).ToString(objHelper.ToString(dateformat, false)));
                            aPlanningMain.InnerHtml = "<span class=img_icon><img src= ../Images/ServicePlanningGreen.svg  style=\"width: 16px;\"></span><p>" + message + " </p>";
                            Status2 = "G";
                        }
                        // Same call as the warranty link, but with 'service' selecting the other
                        // tab.
                        aPlanningMain.Attributes["onclick"] = "javascript:ShowWarrantyOrServicePlanningTab('" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString()) + "','"
                           + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["end_time"].ToString()) + "','service', '" + HttpUtility.JavaScriptStringEncode(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Unit_Number"].ToString()) + "')";
                        // Status2 and the formatted message go along so the customized
                        // notification can show the same colour and text.
                        loadCustomizedNotifications(e, "Service Planning", aPlanningMain.Attributes["onclick"], "Segment", Status2, message);
                        ulTag.Controls.Add(aPlanningMain);
                        iCount++;
                    }
                }

                // Credit blocking is shown only when the header flag is "yes" and the
                // ShowBlockOrders setting is "true".
                if (Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["BlockedForCreditHdr"]).ToLower() == "yes" && htAppSetting["ShowBlockOrders"].ToString().ToLower() == "true")
                {
                    imgZipSeg.Visible = true;
                    iCount++;
                    aselect.Attributes.Add("style", "cursor:default;");
                    aselect.InnerHtml = "<span class=img_icon><img src= ../Images/BlockedForCredit.svg style=\"width: 13px;\"></span><p>" + HttpContext.GetGlobalResourceObject("_Default", "_BlockForCredit_") + "</p>";
                    ulTag.Controls.Add(aselect);
                    loadCustomizedNotifications(e, "Blocked for credit", "", "Segment", "", string.Format(HttpContext.GetGlobalResourceObject("_Default", "_BlockForCredit_") as string));

                }
                // The header estimate flag takes priority; the segment flag is checked only in the
                // else branch, so at most one estimate-block link is added.
                if (Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["BlockedForEstimateHdr"]).ToLower() == "yes" && htAppSetting["ShowBlockOrders"].ToString().ToLower() == "true")
                {
                    imgZipSeg.Visible = true;
                    iCount++;
                    aselect1.Attributes.Add("style", "cursor:default;");
                    aselect1.InnerHtml = "<span class=img_icon><img src= ../Images/BlockedForEstimate.svg style=\"width: 13px;\"></span><p>" + HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimate_") + "</p>";
                    ulTag.Controls.Add(aselect1);
                    loadCustomizedNotifications(e, "Blocked for estimate", "", "Segment", "", string.Format(HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimate_") as string));

                }
                else if (Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["BlockedForEstimateSeg"]).ToLower() == "yes" && htAppSetting["ShowBlockOrders"].ToString().ToLower() == "true")
                {
                    imgZipSeg.Visible = true;
                    iCount++;
                    aselect1.Attributes.Add("style", "cursor:default;");
                    aselect1.InnerHtml = "<span class=img_icon><img src= ../Images/BlockedForEstimate.svg style=\"width: 13px;\"></span><p>" + HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimate_") + "</p>";
                    ulTag.Controls.Add(aselect1);
                    loadCustomizedNotifications(e, "Blocked for estimate", "", "Segment", "", string.Format(HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimate_") as string));
                }

                // The badge shows the total number of links. For example, an expired promise plus
                // an active warranty gives 2.
                if (iCount > 0)
                {
                    // Fetches the same bell image again and makes it open the notification list on
                    // click.
                    imgZipSeg = (e.Row.FindControl("imgBellBlueSeg") as Image);
                    _menu.Controls.Add(ulTag);
                    imgZipSeg.Attributes.Add("onclick", "javascript:ShowNotification(this,event);");

                    HtmlGenericControl spanZipSegCount = (HtmlGenericControl)e.Row.FindControl("countSegLevel");
                    spanZipSegCount.InnerText = Convert.ToString(iCount);
                    ulTag.Attributes.Add("onmousedown", "javascript:ShowNotification(this,event);");
                    spanZipSegCount.Visible = true;
                }


                //Set selected SOSs if any
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
                {
                    var text = sNumber + ":" + lNumber + ";" + resources + "," + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString() + "," + dblPartsShort + "," + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"].ToString();
                    sos = text;
                }
                // Both times use the en-US short date and short time pattern, so the client script
                // gets month/day/year with 12-hour time whatever the user's culture.
                string startTim = Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"])
                        .ToString("g", new System.Globalization.CultureInfo("en-US"));
                string endTim = Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["End_Time"]).ToString("g", new System.Globalization.CultureInfo("en-US"));

                Label lblZoom = (Label)e.Row.FindControl("lblZoom1");
                HiddenField strSOSStatus = (HiddenField)e.Row.FindControl("hdnSOSStatus");

                // When hdnIsCanSchedule is "false", rows with status "15" or "5" become
                // selectable: sos goes into hdnSegInfo and GetSegment is added to the row script.
                // Other rows only get the options popup and WOMenu.
                if (hdnIsCanSchedule.Value == "false")
                {
                    if (Convert.ToString(strSOSStatus.Value) == "15" || strSOSStatus.Value == "5")
                    {
                        hdnSegInfo = (HiddenField)e.Row.FindControl("hdnSegInfo");
                        hdnSegInfo.Value = sos;

                        // This switch is read from the configuration AppSettings, not from
                        // htAppSetting. When it is "true", setSelectionMessage runs first, with
                        // apostrophes in the resource text escaped for the quoted argument.
                        if (Convert.ToString(ConfigurationManager.AppSettings["ShowSelectedSOSTooltip"]).ToLower() == "true")
                        {

                            // e.Row.Cells[1].Controls[3] relies on the control order in that
                            // template cell; changing the template's markup can shift this index.
                            e.Row.Attributes.Add("onmousedown", "javascript:setSelectionMessage('" + HttpContext.GetGlobalResourceObject("_Default", "_SelectedOrders_").ToString().Replace("'", "\\'") + "'); ShowSOSOptions1(event, " + lblZoom.ClientID + ",'" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + "','" + startTim + "','" + endTim + "');WOMenu('" + oNumber + "-" + sNumber + "');GetSegment(event,'" + e.Row.Cells[1].Controls[3].ClientID + "','" + oNumber + "','" + sos + "');return false;");
                        }
                        else
                        {
                            e.Row.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event, " + lblZoom.ClientID + ",'" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + "','" + startTim + "','" + endTim + "');WOMenu('" + oNumber + "-" + sNumber + "');GetSegment(event,'" + e.Row.Cells[1].Controls[3].ClientID + "','" + oNumber + "','" + sos + "');return false;");
                        }
                        // Apostrophes are escaped here too, although ToolTip is a plain attribute
                        // value.
                        e.Row.ToolTip = HttpContext.GetGlobalResourceObject("_Default", "_ClickToSelect_").ToString().Replace("'", "\\'");

                        // The weather icon appears only for selectable rows that carry none of the
                        // three block flags.
                        if (Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["BlockedForEstimateHdr"]).ToLower() != "yes"
                            && Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["BlockedForEstimateSeg"]).ToLower() != "yes"
                            && Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["BlockedForCreditHdr"]).ToLower() != "yes")
                        {
                            Image imgSetWeather = (e.Row.FindControl("imgWeather") as Image);
                            imgSetWeather.Visible = true;
                            // Company, service center and unit are trimmed and have their
                            // apostrophes escaped. The start time is converted to UTC and passed
                            // as MM/dd/yyyy and HH:mm.
                            imgSetWeather.Attributes["onclick"] = "javascript:GetWeather('" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "-" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + "', '" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Company"].ToString().Trim().Replace("'", "\\'")
                                                               + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceCenter"].ToString().Trim().Replace("'", "\\'") + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Unit_Number"].ToString().Trim().Replace("'", "\\'")
                                                               + "','" + System.Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"].ToString()).ToUniversalTime().ToString("MM/dd/yyyy") + "','" + System.Convert.ToDateTime(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"].ToString()).ToUniversalTime().ToString("HH:mm") + "')";
                        }
                    }
                    else
                    {
                        // Rows that are not selectable keep the options popup and work-order menu
                        // but get no GetSegment call.
                        e.Row.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event, " + lblZoom.ClientID + ",'" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + "','" + startTim + "','" + endTim + "');WOMenu('" + oNumber + "-" + sNumber + "');return false;");
                    }
                }
                else
                {
                    // When hdnIsCanSchedule is not "false", every row gets this script, whatever
                    // its status.
                    e.Row.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event, " + lblZoom.ClientID + ",'" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString() + "','" + dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString() + "','" + startTim + "','" + endTim + "');WOMenu('" + oNumber + "-" + sNumber + "');return false;");
                }

                //Set status colors for each row
                if (strSOSStatus.Value.Equals("20"))
                {
                    e.Row.BackColor = System.Drawing.Color.FromName("#9bff99");
                }

                //Set open status icon
                if (strSOSStatus.Value.Equals("5"))
                {
                    // Open-status rows show an icon whose hover tip is the _OpenOrder_ resource
                    // text; any existing onmouseover is removed first so only this handler
                    // remains.
                    Image imgSetOpenOrder = (e.Row.FindControl("imgOpenOrderSeg") as Image);
                    imgSetOpenOrder.Visible = true;
                    imgSetOpenOrder.Attributes.Remove("onmouseover");
                    imgSetOpenOrder.Attributes.Add("onmouseover", "javascript:BTT('" + HttpContext.GetGlobalResourceObject("_Default", "_OpenOrder_") + "');");
                    imgSetOpenOrder.Attributes.Add("onmouseout", "javascript:UnTip();");
                }

                //Check if actual hours greater than estimate hr coloring
                if (Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower() == "true" && Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["MonthlyOrder"]) == "false")
                {
                    double actualHours = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Actual_Hours"]);
                    double estimatedHours = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"]);
                    // Runs last, so red for actual hours above estimate overrides both the yellow
                    // and the green set earlier.
                    if (actualHours > estimatedHours)
                    {
                        e.Row.BackColor = System.Drawing.Color.FromName("#ef7272");

                    }
                }

            }
            /*Customization*/
            if (e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                DataTable dtProperties = new DataTable();
                // The first row bound in a session loads the user's customized columns and caches
                // them in Session["TableOS"]. Later rows and requests reuse that table until the
                // session entry is cleared.
                if (Session["TableOS"] == null)
                {
                    CustomizeGridDAL objCustomDAL = new CustomizeGridDAL();
                    string userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]).Trim();
                    DataSet ds = objCustomDAL.GetCustomizedColumns(userName, "Order", "Segment", "");
                    dtProperties = ds.Tables[0];
                    Session["TableOS"] = dtProperties;
                }
                else
                {
                    dtProperties = (Session["TableOS"] as DataTable);
                }
                // "Order" and "Segment" match the arguments used for the lookup above, so the
                // cached table and this call refer to the same grid level.
                loadCustomizedColumns(sender, e, "Order", "Segment", dtProperties);
            }
        }
        catch (Exception ex)
        {
            // The current user name is the only parameter logged. The bare throw afterwards
            // rethrows the original exception with its stack trace intact.
            if (LogUtility.EnableExceptionLog)
            {
                String methodName = className + ".gvDetails1_RowDataBound";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                String Parameters = "Parameters - Username:" + username + Environment.NewLine;
                string xmlString = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), xmlString);
            }
            throw;
        }
    }
}
