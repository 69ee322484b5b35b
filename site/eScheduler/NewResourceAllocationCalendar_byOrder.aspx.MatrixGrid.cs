/*
 * Renders one row of the weekly resource allocation grid for each RowDataBound event. The header
 * row gets localized day captions and tooltip and click script, and it saves those captions to
 * ViewState for the data rows that follow. Each data row gets the resource's name and
 * service-center caption, plus a small table in each of its seven day cells. That table has two
 * bands of twelve hour cells, shaded for shift hours and booked orders, and a row of order labels
 * with tooltips and context-menu script. A hidden field per day cell collects query-string-like
 * values for client script, and the page-level lists lstFromShift and lstToShift carry shift
 * ranges from day to day.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using eInfra.Logging;
using MELNELIN.eService.eScheduler;

public partial class _Default : BasePage
{
    /// <summary>
    /// Binds Resource Allocation Schedule
    /// </summary>
    protected void gvAllocMtx_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // dtToTime is filled with an order's start and dtFromTime with its end, the reverse of
        // what the names suggest; both are set only in the hour-shading step.
        DateTime dtToTime, dtFromTime;
        // Inside a day's order list, '|' separates orders and ',' separates an order's fields. The
        // same two separators are reused by the scheduled-hours pass and the overlap pass.
        char[] cellSeperator = { '|' };
        char[] strSeperator = { ',' };
        // arrDisplay is reused in three ways: header captions indexed by grid cell, the same
        // captions read back on data rows, and each order's split fields inside the day loop. Once
        // an order is split into it the captions are gone, which the row tolerates because
        // captions are only read in the first data-row loop.
        string[] arrDisplay1 = null;
        string[] arrDisplay = new string[e.Row.Cells.Count];
        string[] arrWkDays = new string[3];
        // These order details are declared once per row. They are refreshed only when an order has
        // more than ten fields, so an order with fewer fields shows the details of the previous
        // order in the same row.
        string strPartAssetNumber = "";
        string strPartModel = "";
        string strCustomerContact = "";
        string strCustomerOrderID = "";
        string strTelephone1 = "";
        string strContractNumber = "";
        string strJobCode = "";
        string strCustomerMachine = "";
        string strSerialNumber = "";
        string strDescription = "";
        #region <Bind Allocation Matrix Grid on the Resource Allocation Board>
        // The try covers header and data rows alike. Any failure is logged by the catch at the end
        // and rethrown, so one bad row stops the whole grid from binding.
        try
        {
            //To set the onclick event on Mech Rep header cell to navigate to the Master Calendar page
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // The header template must contain lblMechHeader. Without it the next line throws,
                // and the outer catch logs and rethrows.
                Label lblMechHeader = e.Row.FindControl("lblMechHeader") as Label;

                lblMechHeader.Attributes.Add("onclick", "ShowSCMontlyView();");
                // The caption is the "_MechRep_" resource text, with single quotes preceded by a
                // backslash in the same way as the tooltip texts.
                lblMechHeader.Text = ((string)GetGlobalResourceObject("_Default", "_MechRep_")).Replace("'", "\\'");

                // Both tooltip texts are fetched once per header row: the daily one goes on every
                // day caption and the monthly one on the resource caption. Escaping the single
                // quotes keeps them from closing the single-quoted argument of BTT.
                string strDailyScheduleTooltip = ((string)GetGlobalResourceObject("_Default", "_DailyAllocation_")).Replace("'", "\\'");
                string strMonthlyScheduleTooltip = ((string)GetGlobalResourceObject("_Default", "_MonthlyAllocation_")).Replace("'", "\\'");
                lblMechHeader.Attributes.Add("onmouseover", "javascript:BTT('" + strMonthlyScheduleTooltip + "');");
                lblMechHeader.Attributes.Add("onmouseout", "javascript:UnTip()");

                //Get the 7 day headers for the allocation matrix grid
                for (int i = 2; i <= e.Row.Cells.Count; i++)
                {
                    // Cell 0 is the resource column, so i runs from 2 to the cell count and cell i
                    // - 1 is written, which covers every cell after the first.
                    e.Row.Cells[i - 1].CssClass = "AllocMtxHeaderBg";
                    // Table columns sit two places to the right of grid cells: cell 1 takes the
                    // name of column 3, cell 2 that of column 4, and so on. The column name is the
                    // day key later passed to ShowDailyView and stored as StartDate.
                    string strHeader = dtFinalAllocationsForWeek.Columns[i + 1].ColumnName;
                    arrDisplay[i - 1] = strHeader;
                    // GetHeader returns three parts. The Japanese culture shows them as part 1,
                    // part 2 then part 0, and every other culture shows part 0, part 2 then part
                    // 1.
                    arrWkDays = GetHeader(strHeader);
                    // The current culture is compared with the text of the "_jaJP_" resource, so
                    // the ordering follows whatever culture name that resource holds.
                    if (GetCulture() == ((string)GetGlobalResourceObject("_Default", "_jaJP_")))
                    {
                        e.Row.Cells[i - 1].Text = arrWkDays[1] + ", " + arrWkDays[2] + " " + arrWkDays[0];
                    }
                    else
                    {
                        e.Row.Cells[i - 1].Text = arrWkDays[0] + ", " + arrWkDays[2] + " " + arrWkDays[1];
                    }
                    // Removing first leaves the day caption with only the daily tooltip handler,
                    // before the click handler that clears the tip and opens the daily view is
                    // added.
                    e.Row.Cells[i - 1].Attributes.Remove("onmouseover");
                    e.Row.Cells[i - 1].Attributes.Add("onmouseover", "javascript:BTT('" + strDailyScheduleTooltip + "');");
                    e.Row.Cells[i - 1].Attributes.Add("onmouseout", "javascript:UnTip();");
                    //On Mechanic Days Header single click, the Daily View will be navigated
                    e.Row.Cells[i - 1].Attributes.Add("onclick", "javascript:UnTip();ShowDailyView('" + strHeader + "')");
                }
                // GridView binds the header before any data row, so the data rows of the same
                // binding find these captions. arrDisplay[0] stays null because cell 0 has no
                // caption.
                ViewState["DAYS_OF_WEEK"] = arrDisplay;
            }

            // Data rows take two passes. This first pass wires script on each day cell and seeds
            // its hidden field, and the next pass builds the resource captions and the hour
            // tables.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The captions read back here become each day cell's StartDate. The hidden field
                // at Controls[2] starts as StartDate=<caption>&RID=<ResourceId>&RName=<Resource
                // with '#' turned into spaces>, and the day loop below appends more key=value
                // pairs to it.
                arrDisplay = (string[])ViewState["DAYS_OF_WEEK"];
                for (int i = 1; i < e.Row.Cells.Count; i++)
                {
                    // Session["NOT_AUTH_TO_SCHEDULE"] must be set, because ToString on a missing
                    // entry throws. Each day cell's template must hold the div at Controls[1] and
                    // the hidden field at Controls[2], or the casts throw. Users marked "true"
                    // lose only double-click and keep drag-drop.
                    if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
                    {
                        //OnDblClick - To view the resources availability.
                        ((HtmlGenericControl)e.Row.Cells[i].Controls[1]).Attributes.Add("OnDblClick", "javascript:doubleclick(this,'" + GetGlobalResourceObject("_Default", "_HolidayAllocations_").ToString().Replace("'", "\\'") + "','" + GetGlobalResourceObject("_Default", "_NoPastAllocations_").ToString().Replace("'", "\\'") + "');");
                    }
                    //ID of the div cell
                    HtmlGenericControl ctrl = (HtmlGenericControl)e.Row.Cells[i].Controls[1];
                    // The div gets the same holiday and past-date messages for drag-drop as
                    // double-click receives. The day loop strips these handlers again on regular
                    // week-off days when weekend allocation is off.
                    ctrl.Style.Add("width", "85%");
                    ctrl.Style.Add("text-align", "center");
                    //OnMouseUp - Drag-Drop from tree, Single click.
                    ctrl.Attributes.Add("onmouseup", "javascript:DragDropFromTree(this,'" + GetGlobalResourceObject("_Default", "_HolidayAllocations_").ToString().Replace("'", "\\'") + "','" + GetGlobalResourceObject("_Default", "_NoPastAllocations_").ToString().Replace("'", "\\'") + "');");
                    ctrl.Attributes.Add("onmouseover", "javascript:Glow(this);");
                    ctrl.Attributes.Add("onmouseout", "javascript:UnGlow(this);");

                    ((System.Web.UI.WebControls.HiddenField)e.Row.Cells[i].Controls[2]).Value = "StartDate=" + arrDisplay[i] + "&RID=" + dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["ResourceId"].ToString() + "&RName=" + dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["Resource"].ToString().Replace('#', ' ');
                }
            }
            // Second pass for data rows: the employee image, the pending-order link, the resource
            // captions, and the seven day tables.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // When the image file does not exist on disk under the mapped path, the row falls
                // back to the generic person image.
                Image CurrentImage = (Image)e.Row.FindControl("imgEmpImage");
                if (!File.Exists(Server.MapPath(CurrentImage.ImageUrl)))
                {
                    CurrentImage.ImageUrl = "~/EmployeeImages/person.svg";
                }
                string sPendingSOTooltip = GetGlobalResourceObject("_Default", "strPendingWorkOrderToolTip") as string;
                Label lblResourceId = (Label)e.Row.FindControl("lblResourceName");
                Label lblMechId = (Label)e.Row.FindControl("lblResourceIdDesc");
                HyperLink hyperLink = e.Row.FindControl("hlinkPendSO") as HyperLink;
                hyperLink.Attributes.Add("onmouseover", "BTT('" + sPendingSOTooltip + "');");
                hyperLink.Attributes.Add("onmouseout", "UnTip();");
                hyperLink.Style.Add("cursor", "hand");
                // ShowPendingAssign receives the ResourceId, the bound text of the name label
                // encoded for JavaScript, and FromDate in its default string form. The label is
                // read before it is overwritten with the name part further down, so the script
                // gets the full bound text. This row lookup uses RowIndex, while most others use
                // DataItemIndex.
                hyperLink.Attributes.Add("onclick", "ShowPendingAssign('" + dtFinalAllocationsForWeek.Rows[e.Row.RowIndex]["resourceId"].ToString() + "','" + HttpUtility.JavaScriptStringEncode(lblResourceId.Text) + "','" + dtFinalAllocationsForWeek.Rows[e.Row.RowIndex]["FromDate"].ToString() + "');");
                // This label gets a tooltip only when hashobj has an entry for the service-center
                // part of the resource text.
                Label lblProvinceState = (Label)e.Row.FindControl("lblServiceCenter");

                string[] split = new string[1];
                string temp1 = (dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["ResourceId"]).ToString();
                split = temp1.Split('-');
                string temp2 = (dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["Resource"]).ToString();
                // The Resource value is split on '-': part 0 is the name shown and part 1 the
                // service-center code. For "Name - SC1", part 0 is "Name " and part 1 is " SC1".
                // This result replaces the ResourceId split just above.
                split = temp2.Split(new char[] { '-' });
                // With no dash there is only one part, so the service-center caption and tooltip
                // are skipped and the label gets the whole Resource text. Any parts after the
                // second are ignored.
                if (split.Length > 1)
                {
                    string sServiceCenter = string.Empty;
                    // Without the cached service-center set, each row runs its own
                    // GetAllServiceCentersbyCompany call. The trimmed code is wrapped in single
                    // quotes with its own quotes doubled, and an empty result leaves the
                    // description empty.
                    if (DsSCWithDesc == null)
                    {
                        DataSet tmpDs = objApplicationSettings.GetAllServiceCentersbyCompany(strCompanyName, "'" + split[1].Trim().Replace("'", "''") + "'");
                        if (tmpDs.Tables.Count > 0 && tmpDs.Tables[0].Rows.Count > 0)
                        {
                            // Service Center Text is displayed along with its description
                            sServiceCenter = Convert.ToString(tmpDs.Tables[0].Rows[0]["ServiceCenterDesc"]);
                        }
                    }
                    else
                    {
                        // With the cached set, a DataView filter picks the code and only the first
                        // match is used. Quotes are doubled because the value sits inside single
                        // quotes in the filter expression.
                        DataView dv = new DataView(DsSCWithDesc.Tables[0]);
                        dv.RowFilter = "ServiceCenter='" + split[1].Trim().Replace("'", "''") + "'";
                        if (dv.ToTable().Rows.Count > 0)
                        {
                            sServiceCenter = dv.ToTable().Rows[0]["ServiceCenterDesc"].ToString();
                        }
                    }
                    // The caption reads "<description> (<code>)". When no description is found it
                    // becomes " (SC1)", with a leading space.
                    lblMechId.Text = sServiceCenter + " (" + split[1].Trim() + ")";
                    // hashobj is looked up with the untrimmed part 1, such as " SC1" for "Name -
                    // SC1", while the caption and the queries use the trimmed code.
                    if (hashobj[split[1]] != null)
                    {
                        lblProvinceState.Attributes.Add("onmouseover", "BTT('" + hashobj[split[1]].ToString() + "');");
                        lblProvinceState.Attributes.Add("onmouseout", "UnTip();");
                        lblProvinceState.Attributes.Add("Style", "cursor:hand;");

                    }
                }

                // The name part is kept untrimmed, so "Name - SC1" shows "Name ". Note that the
                // variable lblResourceId holds the control named lblResourceName.
                lblResourceId.Text = split[0];
                Label lblID = e.Row.FindControl("lblResourceId") as Label;
                // lblID is the control named lblResourceId, and its bound text is wrapped in
                // parentheses.
                lblID.Text = "(" + lblID.Text + ")";
                StringBuilder titleTooltip = new StringBuilder();
                // Both labels open the same resource menu on mouse down. showResourceOptions gets
                // the ResourceId and the name part, and RscMnu gets the name label's text, with
                // single quotes escaped in both.
                lblID.Attributes.Add("onmousedown",
                                "javascript:showResourceOptions(event,this,'" + dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["ResourceId"].ToString() + "','" + split[0].Replace("'", "\\'") + "');" +
                                "RscMnu(event,'" + lblResourceId.Text.Replace("'", "\\'") + "');");
                lblID.Attributes.Remove("onmouseover");
                lblID.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_ViewMechDetails_").ToString().Replace("'", "\\'") + "');");
                lblID.Attributes.Add("onmouseout", "javascript:UnTip()");
                //On Resource right Click
                lblResourceId.Attributes.Add("onmousedown",
                                            "javascript:showResourceOptions(event,this,'" + dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["ResourceId"].ToString() + "','" + split[0].Replace("'", "\\'") + "');" +
                                            "RscMnu(event,'" + lblResourceId.Text.Replace("'", "\\'") + "');");
                lblResourceId.Attributes.Remove("onmouseover");
                lblResourceId.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_ViewMechDetails_").ToString().Replace("'", "\\'") + "');");
                lblResourceId.Attributes.Add("onmouseout", "javascript:UnTip()");

                // WeekOff holds day names joined by '~', such as "sunday~saturday". They are
                // matched case-insensitively against the English DayOfWeek names, and an empty
                // value gives one empty entry that matches no day.
                string[] WeekOff = Convert.ToString(dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["WeekOff"]).Split('~');
                // strShitHourPrev carries one day's shift string into the next iteration, so two
                // consecutive identical shifts reuse the earlier bounds and ranges. It starts
                // empty for every row, which forces the previous-day shift query at j = 0.
                string strShitHourPrev = "";
                // Seven days, j = 0 to 6. Day j is drawn into the template table tabCol<j> in grid
                // cell j + 1 and is dated weekStart plus j days.
                for (int j = 0; j < 7; j++)
                {
                    // The resource column's style is set once per row, on the first day.
                    if (j == 0)
                        e.Row.Cells[0].CssClass = "AllocMtxResourceBg";
                    Table tab = (Table)e.Row.FindControl("tabCol" + j);
                    tab.Width = Unit.Percentage(100);
                    tab.HorizontalAlign = HorizontalAlign.Center;

                    // tr1 holds hours 0-11 and tr2 holds hours 12-23, each 6 pixels tall. tr3 has
                    // a single cell spanning all 12 columns for the order labels. These rows are
                    // attached only inside the FromDate branch, so a row without FromDate renders
                    // empty day tables and its hidden fields keep only the first-pass seed.
                    TableRow tr1 = new TableRow();
                    tr1.Width = Unit.Percentage(100);
                    tr1.Height = Unit.Pixel(6);
                    TableRow tr2 = new TableRow();
                    tr2.Width = Unit.Percentage(100);
                    tr2.Height = Unit.Pixel(6);
                    TableRow tr3 = new TableRow();

                    TableCell tdDate = new TableCell();
                    TableCell td = null;
                    tdDate.ColumnSpan = 12;

                    // The null check reads the row by RowIndex, while the date is read by
                    // DataItemIndex. Both must address the same table row.
                    if (dtFinalAllocationsForWeek.Rows[e.Row.RowIndex]["FromDate"] != System.DBNull.Value)
                    {
                        // weekStart is the first displayed day, and every per-day value below is
                        // keyed on weekStart.AddDays(j).
                        DateTime weekStart = Convert.ToDateTime(dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["FromDate"]);
                        HiddenField HF32 = e.Row.Cells[Convert.ToInt32(j + 1)].Controls[2] as HiddenField;
                        // AllocDt is the month, day and year as unpadded numbers joined by colons,
                        // in that order.
                        HF32.Value += "&AllocDt=" + weekStart.AddDays(j).Month + ":" + weekStart.AddDays(j).Day + ":" + weekStart.AddDays(j).Year;
                        // PastDt=0 marks days strictly before today, and PastDt=1 marks today and
                        // later days.
                        if (DateTime.Today > weekStart.AddDays(j))
                        {
                            HF32.Value += "&PastDt=0";
                        }
                        else
                        {
                            HF32.Value += "&PastDt=1";
                        }

                        // A day's holiday flag sits in a column named ChangeDateFormat(day) +
                        // "IsHoliday". If that column is missing, the day is treated as not a
                        // holiday.
                        string sIsHolidayColName = ChangeDateFormat(weekStart.AddDays(j)) + "IsHoliday";
                        bool sIsHoliday1 = false;
                        bool bIsRegularWeekoff = false;
                        if (dtFinalAllocationsForWeek.Columns.Contains(sIsHolidayColName))
                        {
                            // In the piped form, only the first part counts and it must be exactly
                            // "True". A plain value goes through Convert.ToBoolean, so a DBNull or
                            // any text other than true or false throws and ends binding through
                            // the outer catch.
                            if (Convert.ToString(dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex][ChangeDateFormat(weekStart.AddDays(j)) + "IsHoliday"]).Contains("|"))
                            {
                                string strIsHoliday = Convert.ToString(dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex][ChangeDateFormat(weekStart.AddDays(j)) + "IsHoliday"]);
                                string[] strsIsHoliday = strIsHoliday.Split('|');
                                if (strsIsHoliday[0] == "True")
                                {
                                    sIsHoliday1 = true;
                                }
                            }
                            else
                            {
                                sIsHoliday1 = Convert.ToBoolean(dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex][ChangeDateFormat(weekStart.AddDays(j)) + "IsHoliday"]);
                            }
                        }


                        // The day is a regular week-off when any entry of WeekOff names its
                        // weekday.
                        if (!(WeekOff == null))
                        {
                            for (int k = 0; k < WeekOff.Length; k++)
                            {
                                if (WeekOff[k].ToLower() == weekStart.AddDays(j).DayOfWeek.ToString().ToLower())
                                {
                                    bIsRegularWeekoff = true;
                                }
                            }
                        }
                        // A regular week-off wins over a holiday and is shaded grey. In the hidden
                        // field, isHol=0 marks a non-working day and isHol=1 a working day.
                        if (bIsRegularWeekoff)
                        {
                            e.Row.Cells[Convert.ToInt32(j + 1)].CssClass = "Holiday";
                            e.Row.Cells[Convert.ToInt32(j + 1)].BackColor = System.Drawing.Color.FromName("#c7c7c7");
                            HF32.Value += "&isHol=0";

                            // Unless AllocationOnWeekend is "1", the div is disabled and loses its
                            // double-click, drag-drop and glow handlers, so nothing can be placed
                            // on the day. htAppSetting must contain the key, or ToString throws.
                            if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                            {
                                HtmlGenericControl ctrl = (HtmlGenericControl)e.Row.Cells[Convert.ToInt32(j + 1)].Controls[1];
                                ctrl.Disabled = true;
                                ctrl.Attributes.Remove("OnDblClick");
                                ctrl.Attributes.Remove("onmouseup");
                                ctrl.Attributes.Remove("onmouseover");
                                ctrl.Attributes.Remove("onmouseout");
                            }
                        }
                        else if (sIsHoliday1)
                        {
                            // Holidays are shaded pink but keep their handlers, so allocation on
                            // them stays possible.
                            e.Row.Cells[Convert.ToInt32(j + 1)].CssClass = "Holiday";
                            e.Row.Cells[Convert.ToInt32(j + 1)].BackColor = System.Drawing.Color.FromName("#ffd0d7");
                            HF32.Value += "&isHol=0";
                        }
                        else
                        {
                            e.Row.Cells[Convert.ToInt32(j + 1)].CssClass = "AllocMtxCellBg";
                            HF32.Value += "&isHol=1";
                        }
                        // The hour bands are added before the order row, so the labels appear
                        // beneath them.
                        tab.Rows.Add(tr1);
                        tab.Rows.Add(tr2);

                        /***For Displaying Shift hours******/
                        string sShifts = (dtFinalAllocationsForWeek.Rows[e.Row.RowIndex]["WeeklyShifts"]).ToString();
                        // A resource without weekly shifts gets seven 00:00-00:00 days, as the
                        // shift hours handed to the popup below do.
                        string[] arrShifts = (sShifts.Trim() == string.Empty ? string.Join("~", Enumerable.Repeat("00:00-00:00", 7)) : sShifts).Split('~');
                        string strShift = string.Empty;
                        strShift = arrShifts[Convert.ToInt32(j)];
                        // Each shift entry is "start-end" and both ends are parsed as TimeSpan. An
                        // entry without a '-' makes the end index throw.
                        TimeSpan ShiftStartTime = TimeSpan.Parse(strShift.Split('-')[0].ToString());
                        TimeSpan ShiftEndTime = TimeSpan.Parse(strShift.Split('-')[1].ToString());
                        TimeSpan dtSpanShiftTimeSpan = ShiftEndTime.Subtract(ShiftStartTime);
                        Double dtSpanShiftTime = 0;
                        // A shift that ends after midnight counts only the hours up to midnight.
                        // For example, 22:00-06:00 gives -16, so the span is 24 - 22 = 2, while
                        // 08:00-17:00 gives 9. The hours after midnight are added on the next day
                        // through the previous-day bounds.
                        if (dtSpanShiftTimeSpan.TotalHours < 0)
                        {
                            dtSpanShiftTime = 24 - ShiftStartTime.TotalHours;
                        }
                        else
                        {
                            dtSpanShiftTime = Convert.ToDouble(dtSpanShiftTimeSpan.TotalHours);
                        }

                        //Employee Availability
                        string[] wkShifts = arrShifts;
                        // bOvernight becomes true whenever the previous day's shift string differs
                        // from today's. On days after the first that have two ranges, it then
                        // turns off the shading of the morning band.
                        bool bOvernight = false;
                        string sPrevEmpShiftHours = "";
                        // dAvailMin and dAvailMax hold the whole start and end hours of the
                        // previous day's shift. When min is greater than max, the previous shift
                        // ran past midnight (for example 22 and 6), so the morning hours before
                        // max are shaded and max is added to today's span.
                        Double dAvailMin = 0;
                        Double dAvailMax = 0;
                        // On the first day, the shift before the week comes from GetEmployeeShifts
                        // for weekStart minus one day, formatted as an en-US short date. The
                        // employee list is the ResourceId wrapped in two single quotes on each
                        // side, and a returned dataset is expected to contain a table.
                        if (j == 0 && strShitHourPrev == "")
                        {
                            string employeeList = "''" + dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["ResourceId"].ToString() + "''";
                            ResourceAllocationBoardManager boardManager = new ResourceAllocationBoardManager();
                            DataSet dsPrevDayEnd = boardManager.GetEmployeeShifts(strCompanyName, weekStart.AddDays(-1).ToString("d", new System.Globalization.CultureInfo("en-US")), strServiceCenter, employeeList, "");
                            if (dsPrevDayEnd != null && dsPrevDayEnd.Tables[0].Rows.Count > 0)
                            {
                                string strPrev = dsPrevDayEnd.Tables[0].Rows[0]["SHIFTS"].ToString();
                                strPrev = strPrev.TrimEnd('~');
                                string[] arrPrevShift = strPrev.Split('~');
                                sPrevEmpShiftHours = arrPrevShift[0];
                                // Only the hour part of the first '~' entry is kept, so
                                // 22:30-06:15 gives 22 and 6.
                                dAvailMin = Convert.ToDouble(sPrevEmpShiftHours.Split('-')[0].Split(':')[0]);
                                dAvailMax = Convert.ToDouble(sPrevEmpShiftHours.Split('-')[1].Split(':')[0]);
                            }
                        }
                        else
                        {
                            // On later days, the previous day's entry in the weekly shifts
                            // supplies the bounds.
                            sPrevEmpShiftHours = wkShifts[Convert.ToInt32(j - 1)];
                            dAvailMin = Convert.ToDouble(sPrevEmpShiftHours.Split('-')[0].Split(':')[0]);
                            dAvailMax = Convert.ToDouble(sPrevEmpShiftHours.Split('-')[1].Split(':')[0]);
                        }
                        // When today's shift equals the one remembered from yesterday, the bounds
                        // come from it and the range lists are left as yesterday built them,
                        // because the block below is skipped. The same happens when the row has no
                        // weekly shifts.
                        if (strShitHourPrev == arrShifts[Convert.ToInt32(j)])
                        {
                            dAvailMin = Convert.ToDouble(strShitHourPrev.Split('-')[0].Split(':')[0]);
                            dAvailMax = Convert.ToDouble(strShitHourPrev.Split('-')[1].Split(':')[0]);
                        }
                        else
                            if ((dtFinalAllocationsForWeek.Rows[e.Row.RowIndex]["WeeklyShifts"]).ToString().Trim() != string.Empty)
                            {
                                // Both branches below end in break, so the body runs once and
                                // reads only today's entry.
                                foreach (string wkShift in wkShifts)
                                {
                                    strShift = arrShifts[Convert.ToInt32(j)];
                                    string[] arrShiftHours = strShift.Split('-');
                                    // The range lists live on the page and are shared across days
                                    // and rows. They are cleared only here, so whenever this block
                                    // is skipped, the shading reuses the ranges of the last day
                                    // that built them.
                                    lstFromShift.Clear();
                                    lstToShift.Clear();
                                    // Padding to five characters turns "8:00" into "08:00".
                                    arrShiftHours[0] = arrShiftHours[0].PadLeft(5, '0');
                                    arrShiftHours[1] = arrShiftHours[1].PadLeft(5, '0');
                                    if (arrShiftHours[0] == ":")
                                    {
                                        arrShiftHours[0] = "00:00";
                                    }

                                    if (arrShiftHours[1] == ":")
                                    {
                                        arrShiftHours[1] = "00:00";
                                    }
                                    Double strShiftFromTime = Convert.ToDouble(TimeSpan.Parse(arrShiftHours[0]).TotalHours);
                                    Double strShiftToTime = Convert.ToDouble(TimeSpan.Parse(arrShiftHours[1]).TotalHours);

                                    // A previous-day shift that differs from today's sets
                                    // bOvernight and supplies the bounds. Otherwise the string
                                    // remembered from yesterday supplies them, if there is one.
                                    if (sPrevEmpShiftHours != "" && sPrevEmpShiftHours != arrShifts[Convert.ToInt32(j)])
                                    {
                                        bOvernight = true;
                                        if (sPrevEmpShiftHours != "")
                                        {
                                            dAvailMin = Convert.ToDouble(sPrevEmpShiftHours.Split('-')[0].Split(':')[0]);
                                            dAvailMax = Convert.ToDouble(sPrevEmpShiftHours.Split('-')[1].Split(':')[0]);
                                        }
                                    }
                                    else if (strShitHourPrev != "")
                                    {
                                        dAvailMin = Convert.ToDouble(strShitHourPrev.Split('-')[0].Split(':')[0]);
                                        dAvailMax = Convert.ToDouble(strShitHourPrev.Split('-')[1].Split(':')[0]);
                                    }
                                    // Today's shift is remembered so that tomorrow can compare
                                    // against it.
                                    strShitHourPrev = arrShifts[Convert.ToInt32(j)];
                                    // A shift that ends earlier in the day than it starts gets two
                                    // ranges: from its start up to hour 23, and from hour 0 up to
                                    // its end.
                                    if (strShiftToTime < strShiftFromTime)
                                    {
                                        // Whether the raw hour or the adjusted one (start minus
                                        // 0.9, end minus 1) is added depends on the list's own
                                        // string form, not on the hour. With the adjusted form,
                                        // 08:00-17:00 gives 7.1 to 16 and shades cells 8 to 16,
                                        // and 22:00-06:00 shades cells 22, 23 and 0 to 5. The raw
                                        // form shades 8 to 17.
                                        if (lstFromShift.ToString().Contains("."))
                                        {
                                            lstFromShift.Add(strShiftFromTime);
                                        }
                                        else
                                        {
                                            lstFromShift.Add(strShiftFromTime - 0.9);
                                        }
                                        lstToShift.Add(23);

                                        lstFromShift.Add(0);
                                        if (lstToShift.ToString().Contains("."))
                                        {
                                            lstToShift.Add(strShiftToTime);
                                        }
                                        else
                                        {
                                            lstToShift.Add(strShiftToTime - 1);
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        if (lstFromShift.ToString().Contains("."))
                                        {
                                            lstFromShift.Add(strShiftFromTime);
                                        }
                                        else
                                        {
                                            lstFromShift.Add(strShiftFromTime - 0.9);
                                        }
                                        if (lstToShift.ToString().Contains("."))
                                        {
                                            lstToShift.Add(strShiftToTime);
                                        }
                                        else
                                        {
                                            lstToShift.Add(strShiftToTime - 1);
                                        }
                                        break;
                                    }
                                }
                            }
                        // hdnSetAlarm is a page-level field. Each day resets it to "0" and sets it
                        // to "1" only when ShiftHours is "1", so its final value reflects the last
                        // day rendered.
                        hdnSetAlarm.Value = "0";
                        // Morning band, hours 0 to 11. Every cell starts as UnAlloc and is shaded
                        // as Shift only when the ShiftHours setting is "1".
                        for (int cellIndex = 0; cellIndex < 12; cellIndex++)
                        {
                            td = new TableCell();
                            td.CssClass = "UnAlloc";

                            if (AppSettings["ShiftHours"] != null && AppSettings["ShiftHours"].ToString() == "1")
                            {
                                hdnSetAlarm.Value = "1";
                                for (int i = 0; i <= lstFromShift.Count - 1; i++)
                                {
                                    // On days after the first, a differing previous shift combined
                                    // with two ranges today leaves the whole morning band
                                    // unshaded.
                                    if (!(bOvernight && j != 0 && lstFromShift.Count > 1))
                                    {
                                        // A 00:00-00:00 shift means no working hours, so nothing
                                        // is shaded.
                                        if (strShift.Split('-')[0] == "00:00")
                                        {
                                            if (strShift.Split('-')[1] == "00:00")
                                            {
                                                continue;
                                            }
                                        }

                                        // Hours carried over from the previous night come first. A
                                        // previous shift of 22:00-06:00 gives min 22 and max 6, so
                                        // cells 0 to 5 are shaded whatever today's ranges are.
                                        if (dAvailMin > dAvailMax && (Convert.ToDouble(cellIndex) < dAvailMax))
                                        {
                                            td.CssClass = "Shift";
                                            break;
                                        }
                                        else
                                            if ((Convert.ToDouble(cellIndex) >= lstFromShift[i]) && (Convert.ToDouble(cellIndex) <= lstToShift[i]))
                                            {


                                                td.CssClass = "Shift";
                                                break;
                                            }

                                    }
                                }

                            }
                            tr1.Cells.Add(td);
                        }

                        // Afternoon band, hours 12 to 23. There is no carry-over check here, only
                        // today's ranges.
                        for (int cellIndex = 12; cellIndex < 24; cellIndex++)
                        {
                            td = new TableCell();
                            td.CssClass = "UnAlloc";
                            if (AppSettings["ShiftHours"] != null && AppSettings["ShiftHours"].ToString() == "1")
                            {
                                // As in the morning band, a 00:00-00:00 shift shades nothing.
                                bool bNoShiftHours = strShift.Split('-')[0] == "00:00" && strShift.Split('-')[1] == "00:00";

                                if (!bNoShiftHours)
                                {
                                    for (int i = 0; i <= lstFromShift.Count - 1; i++)
                                    {
                                        if ((Convert.ToDouble(cellIndex) >= lstFromShift[i]) && (Convert.ToDouble(cellIndex) <= lstToShift[i]))
                                        {


                                            td.CssClass = "Shift";
                                            break;
                                        }
                                    }
                                }
                            }
                            tr2.Cells.Add(td);
                        }

                        tr3.Cells.Add(tdDate);

                        // The order row goes last, under both hour bands.
                        tab.Rows.Add(tr3);

                        int iShiftCounter = 0;

                        string strSO;
                        // Orders come from the column ChangeDateFormat(day) + "_OrderList", and
                        // DBNull gives an empty list. Single quotes are dropped and double quotes
                        // are backslash-escaped so fields can sit in script arguments. Field 0 is
                        // an id: the text before its last '-' is the order number and the text
                        // after is a suffix. Fields 1 and 2 are the start and end, 3 is the
                        // customer, 4 and 5 are codes, and 6 is a menu argument.
                        strSO = dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex][ChangeDateFormat(weekStart.AddDays(j)) + "_OrderList"] != DBNull.Value ? System.Convert.ToString(dtFinalAllocationsForWeek.Rows[e.Row.RowIndex][ChangeDateFormat(weekStart.AddDays(j)) + "_OrderList"]) : string.Empty;
                        strSO = strSO.Replace("'", "");
                        strSO = strSO.Replace("\"", "\\\"");

                        // A day with no orders gets no labels, no SOS key, and no red borders.
                        if (!strSO.Equals(string.Empty))
                        {
                            arrDisplay1 = strSO.Split(cellSeperator);
                            /*For displaying customer cell for blocked days using ToolTip */
                            HF32.Value += "&SOS=";

                            for (int i = 0; i < arrDisplay1.GetLength(0); i++)
                            {
                                // Empty entries, such as one left by a trailing '|', are skipped
                                // here.
                                if (arrDisplay1[i] != string.Empty)
                                {
                                    arrDisplay = arrDisplay1[i].Split(strSeperator);
                                    // Each order adds "id$start$end," to the SOS value, with times
                                    // as HH:mm, so an order from 08:00 to 10:30 adds
                                    // "id$08:00$10:30,".
                                    HF32.Value = HF32.Value + arrDisplay[0] + "$" + DateTime.Parse(arrDisplay[1]).ToString("HH:mm") + "$" + DateTime.Parse(arrDisplay[2]).ToString("HH:mm") + ",";
                                    // Label IDs combine the day index and the order id, so the
                                    // same order listed twice on one day produces the same ID. The
                                    // duplicate check below then adds only the first.
                                    var placeholder = new Label();
                                    placeholder.ID = "lbl" + j + "_" + arrDisplay[0];
                                    var placeholder1 = new Label();
                                    placeholder1.ID = "lbl1" + j + "_" + arrDisplay[0];
                                    placeholder1.Text = "";
                                    string strStatus = string.Empty;
                                    string strColour = "";
                                    if (!(arrDisplay == null) && arrDisplay.Length > 4)
                                    {
                                        // The status key is chosen by Contains, in order, and the
                                        // first match wins: a code such as "110" maps to
                                        // "_Unactioned_". The switch below uses exact matches, so
                                        // only its eight codes get a letter and colour, and "23"
                                        // and "35" get a key but neither. Field 5 is read, so
                                        // these entries need six fields.
                                        strStatus = arrDisplay[5].ToString().Contains("10") ? "_Unactioned_" : arrDisplay[5].ToString().Contains("20") ? "_Accepted_" : arrDisplay[5].ToString().Contains("30") ? "_Rejected_" : arrDisplay[5].ToString().Contains("40") ? "_Started_" : arrDisplay[5].ToString().Contains("50") ? "_Stopped_" : arrDisplay[5].ToString().Contains("60") ? "_Completed_" : arrDisplay[5].ToString().Contains("70") ? "_TravelStarted_" : arrDisplay[5].ToString().Contains("80") ? "_TravelEnded_" : arrDisplay[5].ToString().Contains("23") ? "_Costed_" : arrDisplay[5].ToString().Contains("35") ? "_Cancelled_" : "";
                                        string temp = arrDisplay[5].ToString();
                                        switch (temp)
                                        {
                                            case "10": placeholder1.Text = " U"; strColour = "Blue";
                                                break;
                                            case "20": placeholder1.Text = " A"; strColour = "Green";
                                                break;
                                            case "30": placeholder1.Text = " R"; strColour = "Red";
                                                break;
                                            case "40": placeholder1.Text = " W"; strColour = "Green";
                                                break;
                                            case "50": placeholder1.Text = " S"; strColour = "Red";
                                                break;
                                            case "60": placeholder1.Text = " C"; strColour = "Green";
                                                break;
                                            case "70": placeholder1.Text = " T"; strColour = "Green";
                                                break;
                                            case "80": placeholder1.Text = " T"; strColour = "Red";
                                                break;

                                        }
                                    }
                                    // Detail fields are read up to index 16, so an entry with more
                                    // than ten fields needs seventeen.
                                    if (!(arrDisplay == null) && arrDisplay.Length > 10)
                                    {
                                        strPartAssetNumber = arrDisplay[7].ToString(); strPartModel = arrDisplay[8].ToString();
                                        strCustomerContact = arrDisplay[9].ToString(); strCustomerOrderID = arrDisplay[10].ToString();
                                        strTelephone1 = arrDisplay[11].ToString();
                                        strContractNumber = Convert.ToString(arrDisplay[12]);
                                        strJobCode = Convert.ToString(arrDisplay[13]);
                                        strCustomerMachine = Convert.ToString(arrDisplay[14]);
                                        strSerialNumber = Convert.ToString(arrDisplay[15]);
                                        strDescription = Convert.ToString(arrDisplay[16]);
                                    }
                                    //Tooltip on the SO
                                    if (!(AppSettings["SOTooltipField"] == null))
                                    {
                                        // When the SOTooltipField setting exists, an order whose
                                        // start and end both fall before today gets a short
                                        // tooltip: either the order number, or the "_Customer_"
                                        // text followed by the customer name. It gets no weather
                                        // icon.
                                        if (Convert.ToDateTime(arrDisplay[1].ToString()).Date < DateTime.Now.Date && Convert.ToDateTime(arrDisplay[2].ToString()).Date < DateTime.Now.Date)
                                        {
                                            if (AppSettings["SOTooltipField"].ToString().ToLower() == "workorder")
                                            {
                                                placeholder.Attributes.Add("onmouseover", "BTT('" + HttpUtility.HtmlEncode(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-"))) + "');");
                                            }
                                            else if (AppSettings["SOTooltipField"].ToString().ToLower() == "customer")
                                            {
                                                placeholder.Attributes.Add("onmouseover", "BTT('" + ((string)GetGlobalResourceObject("_Default", "_Customer_")).Replace("'", "\\'") + HttpUtility.HtmlEncode(arrDisplay[3].ToString()) + "');");
                                            }
                                        }
                                        else
                                        {
                                            // A weather icon is added when both start and end fall
                                            // no later than four days from now. GetWeatherInfo
                                            // receives the order number, company, service center
                                            // and asset number, each attribute-encoded with quotes
                                            // escaped. It also receives the start converted to
                                            // UTC, with the unspecified parsed time treated as
                                            // local, as MM/dd/yyyy and HH:mm.
                                            if (Convert.ToDateTime(arrDisplay[1].ToString()).Date <= DateTime.Now.AddDays(4).Date && Convert.ToDateTime(arrDisplay[2].ToString()).Date <= DateTime.Now.AddDays(4).Date)
                                            {
                                                placeholder.Text += "<span><img class=imgWeather src= ../Images/weather.svg onclick=\"javascript:GetWeatherInfo('"
                                                    + HttpUtility.HtmlAttributeEncode(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")).Trim().Replace("'", "\\'"))
                                                    + "','" + HttpUtility.HtmlAttributeEncode(Convert.ToString(strCompanyName).Trim().Replace("'", "\\'")) + "','" +
                                                    HttpUtility.HtmlAttributeEncode(Convert.ToString(strServiceCenter).Trim().Replace("'", "\\'"))
                                                    + "','" + HttpUtility.HtmlAttributeEncode(Convert.ToString(strPartAssetNumber).Trim().Replace("'", "\\'"))
                                                    + "','" + Convert.ToDateTime(arrDisplay[1].ToString()).ToUniversalTime().ToString("MM/dd/yyyy")
                                                    + "','" + Convert.ToDateTime(arrDisplay[1].ToString()).ToUniversalTime().ToString("HH:mm") + "')\"></span>";
                                            }
                                            // The workorder tooltip lists the order number, the
                                            // status text, model with description, serial, unit
                                            // number, customer machine, contract number, customer
                                            // contact with order id, and telephone. When a job
                                            // code exists, it follows the contract number in
                                            // parentheses. Values are HTML-encoded and resource
                                            // labels are quote-escaped.
                                            if (AppSettings["SOTooltipField"].ToString().ToLower() == "workorder")
                                            {
                                                if (strJobCode == "" || strJobCode == null)
                                                {
                                                    placeholder.Attributes.Add("onmouseover", "BTT('"
                                                        + HttpUtility.HtmlEncode(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-"))).Replace("'", "\\'") + "</br></br>" + ((string)GetGlobalResourceObject("_Default", "_Status_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + Convert.ToString(GetGlobalResourceObject("_Default", strStatus)).Replace("'", "\\'") + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Model_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartModel) + " (" + HttpUtility.HtmlEncode(strDescription) + ")</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_SerialNum_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strSerialNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_UnitNumber_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartAssetNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustMach_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerMachine) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_JobCode_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strContractNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustomerContact_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerContact) + " " + HttpUtility.HtmlEncode(strCustomerOrderID) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Telephone1_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strTelephone1) + "</span>');");
                                                }
                                                else
                                                {
                                                    placeholder.Attributes.Add("onmouseover", "BTT('"
                                                        + HttpUtility.HtmlEncode(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-"))).Replace("'", "\\'") + "</br></br>" + ((string)GetGlobalResourceObject("_Default", "_Status_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + Convert.ToString(GetGlobalResourceObject("_Default", strStatus)).Replace("'", "\\'") + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Model_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartModel) + " (" + HttpUtility.HtmlEncode(strDescription) + ")</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_SerialNum_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strSerialNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_UnitNumber_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartAssetNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustMach_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerMachine) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_JobCode_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strContractNumber) + " (" + HttpUtility.HtmlEncode(strJobCode) + ")</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustomerContact_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerContact) + " " + HttpUtility.HtmlEncode(strCustomerOrderID) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Telephone1_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strTelephone1) + "</span>');");
                                                }
                                            }
                                            else if (AppSettings["SOTooltipField"].ToString().ToLower() == "customer")
                                            {
                                                // The customer variant starts with the "_Customer_"
                                                // text and the customer name instead of the order
                                                // number. All other lines match the workorder
                                                // tooltip.
                                                if (strJobCode == "" || strJobCode == null)
                                                {
                                                    placeholder.Attributes.Add("onmouseover", "BTT('"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Customer_")).Replace("'", "\\'") + HttpUtility.HtmlEncode(arrDisplay[3].ToString()) + "</br></br>" + ((string)GetGlobalResourceObject("_Default", "_Status_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + Convert.ToString(GetGlobalResourceObject("_Default", strStatus)).Replace("'", "\\'") + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Model_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartModel) + " (" + HttpUtility.HtmlEncode(strDescription) + ")</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_SerialNum_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strSerialNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_UnitNumber_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartAssetNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustMach_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerMachine) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_JobCode_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strContractNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustomerContact_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerContact) + " " + HttpUtility.HtmlEncode(strCustomerOrderID) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Telephone1_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strTelephone1) + "</span>');");
                                                }
                                                else
                                                {
                                                    placeholder.Attributes.Add("onmouseover", "BTT('"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Customer_")).Replace("'", "\\'") + HttpUtility.HtmlEncode(arrDisplay[3].ToString()) + "</br></br>" + ((string)GetGlobalResourceObject("_Default", "_Status_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + Convert.ToString(GetGlobalResourceObject("_Default", strStatus)).Replace("'", "\\'") + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Model_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartModel) + " (" + HttpUtility.HtmlEncode(strDescription) + ")</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_SerialNum_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strSerialNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_UnitNumber_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strPartAssetNumber) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustMach_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerMachine) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_JobCode_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strContractNumber) + " (" + HttpUtility.HtmlEncode(strJobCode) + ")</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_CustomerContact_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strCustomerContact) + " " + HttpUtility.HtmlEncode(strCustomerOrderID) + "</span></br>"
                                                        + ((string)GetGlobalResourceObject("_Default", "_Telephone1_")).Replace("'", "\\'") + " :<span class=\"statusbold\">" + HttpUtility.HtmlEncode(strTelephone1) + "</span>');");
                                                }
                                            }
                                        }
                                    }
                                    //Tooltip on the SO
                                    placeholder.Text += "<span align=center vertical-align= middle style=color:" + strColour + ";><span class=statusbold style=font-size:15px;>" + placeholder1.Text + "</span></span>";
                                    // SOTextField chooses the visible text after the status
                                    // letter: the order number followed by a newline, or the
                                    // customer name appended without a separator. When the setting
                                    // is unset, only the letter (and any weather icon) shows.
                                    if (!(AppSettings["SOTextField"] == null))
                                    {
                                        if (AppSettings["SOTextField"].ToString().ToLower() == "workorder")
                                        {
                                            placeholder.Text = placeholder.Text + " " + HttpUtility.HtmlEncode(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-"))) + "\n";
                                        }
                                        else if (AppSettings["SOTextField"].ToString().ToLower() == "customer")
                                        {
                                            placeholder.Text += HttpUtility.HtmlEncode(arrDisplay[3].ToString());
                                        }
                                    }

                                    // GetDisplayColor returns a pair for the order id: element 0
                                    // is the foreground and element 1 the background. On a
                                    // LightYellow background, every foreground except Fuchsia is
                                    // replaced by Navy.
                                    System.Drawing.Color[] colorPair = GetDisplayColor(arrDisplay[0]);
                                    placeholder.ForeColor = colorPair[0];
                                    placeholder.BackColor = colorPair[1];
                                    if (placeholder.BackColor == System.Drawing.Color.LightYellow && placeholder.ForeColor != System.Drawing.Color.Fuchsia)
                                    {
                                        placeholder.ForeColor = System.Drawing.Color.Navy;
                                    }

                                    placeholder.CssClass = "allocServiceOrder";

                                    // Mouse down opens the order menu. It passes the number, the
                                    // suffix, the start and end text, field 6 and the status
                                    // field, then calls WOMenu1 and returns false to suppress the
                                    // browser's default action. Field 6 is read, so these entries
                                    // need seven fields.
                                    placeholder.Attributes.Add("onmousedown",
                                                                "javascript:showSOSOptionsStartEndTime(event,this,'" + arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")) +
                                                                                            "','" + arrDisplay[0].Substring(arrDisplay[0].LastIndexOf("-") + 1).ToString() +
                                                                                            "' , '" + arrDisplay[1] +
                                                                                            "' , '" + arrDisplay[2] + "' , '" +
                                                                                            arrDisplay[6] + "', '" + arrDisplay[5] + "');" +
                                                                "WOMenu1(event,'" + arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")) + "');return false;");
                                    //Disabling the right click options on the Holiday cells
                                    if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                                    {
                                        // On a regular week-off day with weekend allocation off,
                                        // the order label also loses its menu.
                                        if (bIsRegularWeekoff)
                                        {
                                            placeholder.Attributes.Remove("onmousedown");
                                        }
                                    }
                                    // A repeat of an order id on the same day is not added and
                                    // shades no hours. It still appears in the SOS value and
                                    // counts in the scheduled-hours and overlap passes below.
                                    if (tab.FindControl(placeholder.ID) == null)
                                    {
                                        try
                                        {
                                            // This inner handler logs and rethrows, and the outer
                                            // catch logs again, so a failure here is logged twice
                                            // when logging is enabled.
                                            tdDate.Controls.Add(placeholder);
                                            // SWTTo is the start and SWTFrom the end as fractional
                                            // hours of the day. An order from 08:00 to 10:00 gives
                                            // 8 and 10 and shades hour cells 8 and 9.
                                            dtToTime = Convert.ToDateTime(arrDisplay[1]);
                                            dtFromTime = Convert.ToDateTime(arrDisplay[2]);
                                            Double SWTTo = dtToTime.TimeOfDay.TotalHours;
                                            Double SWTFrom = dtFromTime.TimeOfDay.TotalHours;
                                            // An end after 23:00 becomes 24 so that hour 23 is
                                            // shaded. For example, 22:00-23:30 shades cells 22 and
                                            // 23.
                                            if (dtFromTime.TimeOfDay > new TimeSpan(23, 0, 0))
                                                SWTFrom = dtFromTime.Hour + 1;
                                            // The duration includes the dates, so 10:00 to 10:00
                                            // on the same day gives 0, SWTFrom becomes 11, and
                                            // hour 10 is shaded.
                                            Double apptTimeSpan = dtFromTime.Subtract(dtToTime).TotalHours;

                                            //if SWT starts and ends at the same time and duration is less than or equal to 1 hour, the next hour is also marked
                                            if (SWTTo == SWTFrom && apptTimeSpan <= 1)
                                                SWTFrom++;

                                            //if SWT ending at 00:00 then make till last hour
                                            if (SWTFrom == 0)
                                                SWTFrom = 24;

                                            // The day's shift start is compared with the order's
                                            // start time, as HH:mm.
                                            string[] sEmpShift = arrShifts[Convert.ToInt32(j)].Split('-');

                                            // When an order starts exactly at the shift start,
                                            // SWTTo is cut to its whole hour. The loop start
                                            // otherwise goes through Convert.ToInt32, which rounds
                                            // halves to even: 09:30 gives 9.5, which becomes 10,
                                            // or 9 when cut. A 09:30-11:00 order therefore shades
                                            // 10 only, or 9 and 10. The cut depends on ToString
                                            // producing a '.'.
                                            if (TimeSpan.Parse(sEmpShift[0].ToString()) == TimeSpan.Parse(dtToTime.ToString("HH:mm")))
                                            {
                                                string strSWTFrom = SWTTo.ToString();
                                                if (strSWTFrom.Contains("."))
                                                {
                                                    SWTTo = Convert.ToInt32(strSWTFrom.Split('.')[0]);
                                                }
                                            }

                                            // An order whose end time of day is earlier than its
                                            // start shades nothing, unless its end falls after
                                            // 23:00 or at 00:00. SWTFrom never exceeds 24, so k
                                            // stays between 0 and 23.
                                            for (int k = Convert.ToInt32(SWTTo); k < SWTFrom; k++)
                                            {

                                                // Times use the culture's short time pattern, or
                                                // HH:mm when the page is not in twelve-hour format.
                                                string strFrom = dtToTime.ToString("t");
                                                string strTo = dtFromTime.ToString("t");
                                                if (!base.IsTwelveHourFormat)
                                                {
                                                    strFrom = dtToTime.ToString("HH:mm");
                                                    strTo = dtFromTime.ToString("HH:mm");
                                                }
                                                // Hours below 12 map to morning cell k, and the rest
                                                // map to afternoon cell k - 12. Hour 23 lands in
                                                // afternoon cell 11.
                                                if (k < 12)
                                                {
                                                    tr1.Cells[k].CssClass = "Alloc";
                                                    iShiftCounter++;
                                                    // Tooltips accumulate one "number, start to end"
                                                    // entry per distinct order number, so several orders
                                                    // in the same hour are all listed.
                                                    if (tr1.Cells[k].ToolTip.Equals(string.Empty))
                                                    {
                                                        // build tooltip on the fly. multiple SWTs can be added for a given day.
                                                        tr1.Cells[k].ToolTip = arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")) + "\n " + strFrom + " to " + strTo + "\n";
                                                    }
                                                    else if (!tr1.Cells[k].ToolTip.Contains(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-"))))
                                                    {
                                                        // build tooltip on the fly. multiple SWTs can be added for a given day.
                                                        tr1.Cells[k].ToolTip = tr1.Cells[k].ToolTip + arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")) + "\n " + strFrom + " to " + strTo + "\n";
                                                    }
                                                }
                                                else
                                                {
                                                    tr2.Cells[k - 12].CssClass = "Alloc";
                                                    iShiftCounter++;
                                                    if (tr2.Cells[k - 12].ToolTip.Equals(string.Empty))
                                                    {
                                                        // build tooltip on the fly. multiple SWTs can be added for a given day.
                                                        tr2.Cells[k - 12].ToolTip = arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")) + "\n " + strFrom + " to " + strTo + "\n";
                                                    }
                                                    else if (!tr2.Cells[k - 12].ToolTip.Contains(arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-"))))
                                                    {
                                                        // build tooltip on the fly. multiple SWTs can be added for a given day.
                                                        tr2.Cells[k - 12].ToolTip = tr2.Cells[k - 12].ToolTip + arrDisplay[0].Substring(0, arrDisplay[0].LastIndexOf("-")) + "\n " + strFrom + " to " + strTo + "\n";
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            if (LogUtility.EnableExceptionLog)
                                            {
                                                string methodName = className + ".gvAllocMtx_RowDataBound";
                                                string userName = Convert.ToString(Session["CURRENT_USER"]);
                                                string parameters = "Parameters - Username:" + userName + Environment.NewLine;
                                                string serializedex = LogUtility.GetSerializedData(ex);
                                                LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedex);
                                            }
                                            throw;
                                        }
                                    }

                                    // When field 4 is "20", the label gets a border: red when the
                                    // status is "40", light green for any other status.
                                    if (!(arrDisplay == null) && arrDisplay.Length > 4 && arrDisplay[4].ToString() == "20")
                                    {
                                        if (arrDisplay[5].ToString() == "40")
                                        {
                                            placeholder.Style.Add("border", "red solid 2px");
                                        }
                                        else
                                        {
                                            placeholder.Style.Add("border", "Solid 2px #9bff99");
                                        }
                                    }
                                }

                            }

                        }
                        //Append the shift hours of the day, defaulting to 00:00-00:00
                        try
                        {
                            // ShftHrs carries today's shift entry, or 00:00-00:00 when the entry
                            // is empty or cannot be read.
                            HF32.Value = HF32.Value + "&ShftHrs=" + (arrShifts[Convert.ToInt32(j)] == string.Empty ? "00:00-00:00" : arrShifts[Convert.ToInt32(j)]);

                        }
                        catch (Exception)
                        {

                            HF32.Value = HF32.Value + "&ShftHrs=00:00-00:00";

                        }
                        // EmpList wraps the ResourceId in two single quotes on each side, the same
                        // form used by the previous-day shift query.
                        HF32.Value = HF32.Value + "&EmpList=" + "''" + dtFinalAllocationsForWeek.Rows[e.Row.DataItemIndex]["ResourceId"].ToString() + "''";

                        #region Draw border line above and below shift Hours in allocation Matrix
                        // iHrsScheduled is compared below with the shift span to decide the red
                        // over-allocation border.
                        Double iHrsScheduled = 0;

                        DateTime dtime1 = DateTime.Now;
                        DateTime dtime2 = DateTime.Now;

                        if (!strSO.Equals(string.Empty))
                        {
                            if (!strSO.Equals(string.Empty))
                            {
                                arrDisplay1 = strSO.Split(cellSeperator);
                                string strShiftStartTime = strShift.Split('-')[0];
                                string strShiftEndTime = strShift.Split('-')[1];
                                Double dblSHStartTime = Convert.ToDouble(strShiftStartTime.Split(':')[0]);
                                Double dblSHEndTime = Convert.ToDouble(strShiftEndTime.Split(':')[0]);
                                // When the previous shift spills past midnight, or today's start
                                // hour is later than its end hour, each order's duration is
                                // summed. Otherwise the span runs from the first order's start to
                                // the last order's end, gaps included. Orders at 08:00-10:00 and
                                // 13:00-15:00 give 4 hours summed, but 7 spanned.
                                if (dAvailMin > dAvailMax || dblSHStartTime > dblSHEndTime)
                                {
                                    for (int i = 0; i < arrDisplay1.Length; i++)
                                    {
                                        arrDisplay = arrDisplay1[i].Split(strSeperator);
                                        dtime1 = Convert.ToDateTime(arrDisplay[1].ToString());
                                        dtime2 = Convert.ToDateTime(arrDisplay[2].ToString());
                                        Double dblhour = dtime2.Subtract(dtime1).TotalHours;
                                        iHrsScheduled = iHrsScheduled + dblhour;
                                    }
                                }
                                else
                                {
                                    arrDisplay = arrDisplay1[0].Split(strSeperator);
                                    string[] arrDisplay11 = arrDisplay1[arrDisplay1.Length - 1].Split(strSeperator);
                                    dtime1 = Convert.ToDateTime(arrDisplay[1].ToString());
                                    dtime2 = Convert.ToDateTime(arrDisplay11[2].ToString());
                                    iHrsScheduled = dtime2.Subtract(dtime1).TotalHours;
                                }
                            }
                        }
                        // Hours carried over from the previous night extend today's span. A
                        // previous shift of 22:00-06:00 adds 6.
                        if (dAvailMin > dAvailMax)
                        {
                            dtSpanShiftTime = dtSpanShiftTime + dAvailMax;
                        }
                        // This reads the configuration file directly. A missing key becomes an
                        // empty string, so no over-allocation border is drawn.
                        string strOverAllocBeyondShift = Convert.ToString(ConfigurationManager.AppSettings["OverallocationBeyondShift"]).ToLower();
                        if (strOverAllocBeyondShift == "true")
                        {
                            // A 00:00-00:00 day is flagged only when more than 24 hours are
                            // scheduled.
                            if (strShift.Split('-')[0] == "00:00")
                            {
                                if (strShift.Split('-')[1] == "00:00")
                                {
                                    if (iHrsScheduled > 24)
                                    {
                                        e.Row.Cells[Convert.ToInt32(j + 1)].Style.Add("border", "Solid 2px Red");
                                    }
                                }
                            }
                        }
                        // Other shifts are flagged when scheduled hours exceed the span and
                        // neither end is "00:00". An 08:00-17:00 shift with 10 hours booked gets
                        // the red border, while a shift ending at 00:00, such as 16:00-00:00,
                        // never does.
                        if (strOverAllocBeyondShift == "true" && (iHrsScheduled > dtSpanShiftTime))
                        {
                            if (strShift.Split('-')[0] != "00:00")
                            {
                                if (strShift.Split('-')[1] != "00:00")
                                {
                                    e.Row.Cells[Convert.ToInt32(j + 1)].Style.Add("border", "Solid 2px Red");
                                }
                            }
                        }
                        #endregion
                        #region Draw Alert border lin in Allocation matrix
                        // Each order is compared only with the next one in the list. When part 2
                        // of their dash-split ids differs and the first ends after the next
                        // starts, the cell gets a red border and the scan stops. This requires ids
                        // with at least three dash parts, and orders with the same part 2 may
                        // overlap without a border.
                        if (!strSO.Equals(string.Empty))
                        {
                            string[] arrPrevRows = new string[3];
                            arrDisplay1 = strSO.Split(cellSeperator);
                            for (int i = 0; i < arrDisplay1.GetLength(0); i++)
                            {
                                if (arrDisplay1[i] != string.Empty)
                                {
                                    string[] split1 = arrDisplay1[i].Split(strSeperator);
                                    if ((split1.Length) > 0)
                                    {
                                        arrPrevRows = split1[0].Split('-');
                                    }
                                    dtime2 = Convert.ToDateTime(split1[2].ToString());
                                    string[] nextSplit;
                                    if ((i + 1) < arrDisplay1.Length)
                                    {
                                        nextSplit = arrDisplay1[i + 1].Split(strSeperator);
                                        if ((nextSplit != null) && (nextSplit.Length) > 0)
                                        {
                                            string[] arrCurRows = nextSplit[0].Split('-');
                                            if (arrPrevRows[2] != arrCurRows[2])
                                            {
                                                dtime1 = Convert.ToDateTime(nextSplit[1].ToString());
                                                if (dtime2 > dtime1)
                                                {
                                                    e.Row.Cells[Convert.ToInt32(j + 1)].Style.Add("border", "Solid 2px Red");
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion
        catch (Exception ex)
        {
            // The exception is logged with the method name, the current user and its serialized
            // form when logging is enabled, then rethrown so that binding stops on the failing
            // row.
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".gvAllocMtx_RowDataBound";
                string userName = Convert.ToString(Session["CURRENT_USER"]);
                string parameters = "Parameters - Username:" + userName + Environment.NewLine;
                string serializedex = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedex);
            }
            throw;
        }
    }
}
