/*
 * Builds the tooltip wiring and the weekly resource allocation grid for a scheduling calendar
 * page. ApplyTooltip reads localized texts from the global resource file "_Default", escapes them
 * for single-quoted JavaScript and binds them to mouse events that call the client functions BTT,
 * UnTip and CloseTT. DrawAllocationMatrixForWeek fetches one page of technician allocations, using
 * the filter saved in session when there is one. It turns the UTC times into user-local times,
 * builds an empty week table with ConvertToWeeklyAllocationTable, and fills it through
 * GetIndividualAllocationsForWeek. It then adds shift data, binds the grid gvAllocMtx and keeps
 * the result in session. Every method uses the same logging frame, and any exception is logged and
 * rethrown.
 */
using MELNELIN.eService.eScheduler;
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Drawing;
using System.Globalization;

using System.Data.SqlClient;
using MELNELIN.eInfra.DiagnosticsSetup;
using eInfra.Logging;

public partial class _Default : BasePage
{
    /// <summary>
    /// Binds localized tooltip texts to the client events of the page's toolbar controls. Texts
    /// read with "as string" become null when the resource key is missing, and the later Replace
    /// calls then throw, except in the two menu lines that use ??. Single quotes become \' so that
    /// each text stays inside the JavaScript string literal BTT('...').
    /// </summary>
    public void ApplyTooltip()
    {
        #region Log Exception and Trace
        // Logging frame: start and end entries are written only when logging is enabled and this
        // user is chosen for trace logging. Exception entries depend only on EnableExceptionLog.
        string MethodName = className + ".ApplyTooltip";
        string MsgString = string.Empty;
        string username = string.Empty;
        try
        {
            username = System.Convert.ToString(Session["CURRENT_USER"]);
            // Computed once, so the end entry follows the same decision as the start entry.
            bool blnLogging = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (blnLogging == true)
            {
                MsgString = "Parameters - Username: " + username + Environment.NewLine;
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_START, source, MsgString, "", "", "", "");
            }
            #endregion
            TraceUtils.TraceMethodEntry("ApplyTooltip()");

            string g_MapViewEnable, g_ApplyFilter, g_SearchSO, g_WeeklyView, g_ChangeCompany, g_ChangeBranch, g_FetchAll, g_AdvanceSearch,
                g_Goto, g_GotoCalendar, g_ViewReport, g_ViewMech, g_ViewSO, g_ViewExceptions, g_ViewAgingReport, g_NextWeek, g_PrevWeek, g_PrevDay, g_NextDay, g_GotoWeek,
                g_ServiceOrderStatus, g_SearchServiceOrder, g_AssignmentReport, g_MapViewDisable, g_MapView, g_MechMapView, g_DemoRelocateTech, g_Overallocation;

            g_MapViewEnable = HttpContext.GetGlobalResourceObject("_Default", "_MapViewEnable_") as string;
            g_MapViewDisable = HttpContext.GetGlobalResourceObject("_Default", "_MapViewDisable_") as string;
            // Spaces become "&nbsp" so the tooltip text is not broken into several lines.
            g_DemoRelocateTech = ((string)HttpContext.GetGlobalResourceObject("_Default", "_DemoRelocateTech_")).Replace("'", "\\'").Replace(" ", "&nbsp");
            g_ApplyFilter = ((string)HttpContext.GetGlobalResourceObject("_Default", "_ApplyFilter_")).Replace(" ", "&nbsp");
            g_GotoWeek = HttpContext.GetGlobalResourceObject("_Default", "_GotoWeek_") as string;
            g_SearchSO = HttpContext.GetGlobalResourceObject("_Default", "_SearchSO_") as string;
            g_WeeklyView = HttpContext.GetGlobalResourceObject("_Default", "_WeeklyView_") as string;
            // These four texts are quote-escaped but keep their plain spaces.
            g_NextWeek = (HttpContext.GetGlobalResourceObject("_Default", "_NextWeek_")).ToString().Replace("'", "\\'");
            g_NextDay = (HttpContext.GetGlobalResourceObject("_Default", "_NextDay_")).ToString().Replace("'", "\\'");
            g_PrevWeek = (HttpContext.GetGlobalResourceObject("_Default", "_PrevWeek_")).ToString().Replace("'", "\\'");
            g_PrevDay = (HttpContext.GetGlobalResourceObject("_Default", "_PrevDay_")).ToString().Replace("'", "\\'");
            g_ChangeCompany = HttpContext.GetGlobalResourceObject("_Default", "_ChangeCompany_") as string;
            g_ChangeBranch = ((string)HttpContext.GetGlobalResourceObject("_Default", "_ChangeBranch_")).Replace(" ", "&nbsp");
            g_FetchAll = HttpContext.GetGlobalResourceObject("_Default", "_FetchAll_") as string;
            g_AdvanceSearch = HttpContext.GetGlobalResourceObject("_Default", "_AdvanceSearch_") as string;
            g_Goto = HttpContext.GetGlobalResourceObject("_Default", "_Goto_") as string;
            g_GotoCalendar = HttpContext.GetGlobalResourceObject("_Default", "_GotoCalendar_") as string;
            g_ViewReport = ((string)HttpContext.GetGlobalResourceObject("_Default", "_ViewReport_")).Replace("'", "\\'").Replace(" ", "&nbsp");
            // These two keys have no underscore wrapping, unlike the rest, and are read exactly as
            // written.
            g_ViewMech = ((string)HttpContext.GetGlobalResourceObject("_Default", "lblTechnicianMapView")).Replace(" ", "&nbsp");
            g_ViewSO = ((string)HttpContext.GetGlobalResourceObject("_Default", "lblWorksiteMapView")).Replace(" ", "&nbsp");
            g_ViewExceptions = ((string)HttpContext.GetGlobalResourceObject("_Default", "_ViewExceptions_")).Replace("'", "\\'").Replace(" ", "&nbsp");
            g_ViewAgingReport = ((string)HttpContext.GetGlobalResourceObject("_Default", "_ViewAgingReport_")).Replace("'", "\\'").Replace(" ", "&nbsp");
            g_SearchServiceOrder = ((string)HttpContext.GetGlobalResourceObject("_Default", "_SearchServiceOrder_")).Replace("'", "\\'").Replace(" ", "&nbsp");
            g_AssignmentReport = HttpContext.GetGlobalResourceObject("_Default", "_AssignmentReport_") as string;
            g_Overallocation = HttpContext.GetGlobalResourceObject("_Default", "_Overallocation_") as string;
            g_ServiceOrderStatus = HttpContext.GetGlobalResourceObject("_Default", "_ServiceOrderStatus_") as string;

            //for making link near the logo area perform differently when state of tooltip is visible.
            //for that a JS method 'CLoseTT' method is calling.

            var sb = new StringBuilder();
        
            // The two links form a small HTML menu, one line each, that is passed as the first
            // argument of CloseTT.
            sb.Append("<a class=txtsmall href=javascript:OpenMechAssignRpt();>" + (g_AssignmentReport ?? string.Empty).Replace("'", "\\'") + "</a><br/>");
            sb.Append("<a class=txtsmall href=javascript:OpenFromToOpt();>" + (g_Overallocation ?? string.Empty).Replace("'", "\\'") + "</a><br/>");
            lnkMechAssignRpt.Attributes.Remove("onmouseover");
            lnkMechAssignRpt.Font.Bold = true;
            // Returning false on click keeps the link button from posting back, so only the client
            // menu opens.
            lnkMechAssignRpt.OnClientClick = "return false;";
            // The menu HTML is placed inside a single-quoted JS argument, so the link texts are
            // quote-escaped above.
            lnkMechAssignRpt.Attributes.Add("onmousedown", "javascript:CloseTT('" + sb.ToString() + "','');return false;");

            txtSearchServiceOrder.Attributes.Remove("onmouseover");
            // g_SearchServiceOrder was already quote-escaped and space-replaced when it was read.
            txtSearchServiceOrder.Attributes.Add("onmouseover", "javascript:BTT('" + g_SearchServiceOrder + "');");
            txtSearchServiceOrder.Attributes.Add("onmouseout", "javascript:UnTip();");
            txtSearchServiceOrder.Attributes.Add("onclick", "javascript:UnTip();");

            // The map texts are quote-escaped here because they were read without any escaping.
            imgShowMap.Attributes.Add("onmouseover", "javascript:BTT('" + g_MapViewEnable.Replace("'", "\\'") + "');");
            imgShowMap.Attributes.Add("onmouseout", "javascript:UnTip();");
            imgShowMap.Attributes.Add("onclick", "javascript:UnTip();");

            imgHideMap.Attributes.Add("onmouseover", "javascript:BTT('" + g_MapViewDisable.Replace("'", "\\'") + "');");
            imgHideMap.Attributes.Add("onmouseout", "javascript:UnTip();");
            imgHideMap.Attributes.Add("onclick", "javascript:UnTip();");


            imgException.Attributes.Remove("onmouseover");
            imgException.Attributes.Add("onmouseover", "javascript:BTT('" + g_ViewExceptions + "');");
            ImageSyncTechnician.Attributes.Remove("onmouseover");
            ImageSyncTechnician.Attributes.Add("onmouseover", "javascript:BTT('" + g_DemoRelocateTech + "');");
            ImageSyncTechnician.Attributes.Add("onmouseout", "javascript:UnTip();");

            lnkbtnFetchAll.Attributes.Remove("onmouseover");
            // g_FetchAll and g_ChangeCompany are read raw and escaped only at this point.
            lnkbtnFetchAll.Attributes.Add("onmouseover", "javascript:BTT('" + g_FetchAll.Replace("'", "\\'").Replace(" ", "&nbsp") + "');");
            lnkbtnFetchAll.Attributes.Add("onmouseout", "javascript:UnTip();");

            lnkChangeCompany.Attributes.Remove("onmouseover");
            lnkChangeCompany.Attributes.Add("onmouseover", "javascript:BTT('" + g_ChangeCompany.Replace("'", "\\'").Replace(" ", "&nbsp") + "');");
            lnkChangeCompany.Attributes.Add("onmouseout", "javascript:UnTip();");

            imgAgingDetail.Attributes.Remove("onmouseover");
            imgAgingDetail.Attributes.Add("onmouseover", "javascript:BTT('" + g_ViewAgingReport + "');");
            imgAgingDetail.Attributes.Add("onmouseout", "javascript:UnTip();");
            imgAgingDetail.Attributes.Add("onclick", "javascript:UnTip();");

            imgException.Attributes.Add("onmouseout", "javascript:UnTip();");
            imgException.Attributes.Add("onclick", "javascript:UnTip();");

            lnkMechAssignRpt.Attributes.Add("onmouseout", "javascript:UnTip();");
            lnkMechAssignRpt.Attributes.Add("onclick", "javascript:UnTip();");
            lnkChangeCompany.Attributes.Add("onmouseout", "javascript:UnTip();");

            lnkMechAssignRpt.Attributes.Add("onmouseout", "javascript:UnTip();");
            lnkMechAssignRpt.Attributes.Add("onclick", "javascript:UnTip();");

            btnSearchServiceOrder.Attributes.Add("onmouseout", "javascript:UnTip();");
            btnSearchServiceOrder.Attributes.Add("onclick", "javascript:UnTip();");
            // The mouse-over text for the report link is set here, after the older handler was
            // removed at the top.
            lnkMechAssignRpt.Attributes.Add("onmouseover", "javascript:BTT('" + g_ViewReport + "');");
            btnSearchServiceOrder.Attributes.Remove("onmouseover");
            btnSearchServiceOrder.Attributes.Add("onmouseover", "javascript:BTT('" + g_SearchSO.Replace("'", "\\'") + "');");

            TraceUtils.TraceMethodEntry("ApplyTooltip()");

            #region Log Exception and Trace
            if (blnLogging == true)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            // The parameter text is rebuilt here when the failure happened before it was set or
            // when trace logging was off.
            if (LogUtility.EnableExceptionLog == true)
            {
                if (MsgString == string.Empty)
                { MsgString = "Parameters - Username:" + username + Environment.NewLine; }

                string Data = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, MsgString, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), Data);
            }
            // A bare throw rethrows the exception with its original stack trace.
            throw;
        }
        #endregion
    }
    /// <summary>
    /// Loads one page of technician allocations for the week starting at fromDate and shows it in
    /// gvAllocMtx. The filtered path reads a pipe-separated filter from
    /// Session["RESOURCE_FILTER_PARAMS"]. Field 0 to field 2 are passed on as they are. Field 3
    /// holds two comma-separated provider types, field 4 must parse as a double, and field 5 holds
    /// the site coordinates. When no filter is stored, empty filters and 0 are passed instead. The
    /// fetched DataSet, the employee id lists and the built week table are all kept in session.
    /// </summary>
    protected void DrawAllocationMatrixForWeek(DateTime fromDate)
    {
        #region Log Exception and Trace
        string MethodName = className + ".DrawAllocationMatrixForWeek";
        string MsgString = string.Empty;
        string username = string.Empty;
        try
        {
            username = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnLogging = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (blnLogging == true)
            {
                MsgString = "Parameters - Username: " + username + Environment.NewLine + "From Date:" + fromDate;
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_START, source, MsgString, "", "", "", "");
            }
            #endregion
            string ServiceOrderID = string.Empty;
            TraceUtils.TraceMethodEntry("DrawAllocationMatrixForWeek");
            // The postback target tells this method whether the client asked to hide the selected
            // site ("sosHide").
            string TargetEvent = Request.Params.Get("__EVENTTARGET");
            string filteredDate = fromDate.ToShortDateString() + UserTimeZone.ToUniversalTime(fromDate).ToString(" hh:mm tt");
            ResourceAllocationBoardManager objAllocationBoardDAL = new ResourceAllocationBoardManager();
            // The technician sort key comes from the page's app settings and is passed on to the
            // data layer without change.
            string techSortBy = Convert.ToString(htAppSetting["TechSortBy"]);

            if (Session["RESOURCE_FILTER_PARAMS"] != null)
            {
                // Order of precedence for the radius: the session value, then suitMechMiles, then
                // an empty string.
                if (Session["LocationInMiles"] != null && Convert.ToString(Session["LocationInMiles"]) != string.Empty)
                {
                    hdnLocationInMiles.Value = Convert.ToString(Session["LocationInMiles"]);
                }
                else if (suitMechMiles != string.Empty)
                {
                    hdnLocationInMiles.Value = suitMechMiles;
                }
                else
                {
                    hdnLocationInMiles.Value = "";
                }

                if (Convert.ToString(Session["availabilityFrom"]) != string.Empty)
                {
                    // The picker shows the stored availability start in the page's own date
                    // format.
                    txtCalSelectedDate.Text = Convert.ToDateTime(Session["availabilityFrom"]).ToString(objHelper.ToString(Format, false));
                }

                if (Session["SERVICE_CENTER_LIST"] != null)
                {
                    // The lookup of service center ID to description is rebuilt on each call.
                    // Hashtable.Add throws when two rows share the same trimmed ID.
                    hashobj = new Hashtable();
                    DataSet dsTmp = (DataSet)Session["SERVICE_CENTER_LIST"];

                    foreach (DataRow dr in dsTmp.Tables[0].Rows)
                    {
                        hashobj.Add(dr["ServiceCenterID"].ToString().Trim(), dr["ServiceCenterDesc"].ToString().Trim());
                    }
                }
                string highlightskill = string.Empty;
                string[] resource_filter_param = Session["RESOURCE_FILTER_PARAMS"].ToString().Split(new char[] { '|' });
                // Coordinates are used only when suitable-resource highlighting is on. Otherwise
                // highlightskill stays empty.
                if (Convert.ToBoolean(Session["HighlightSuitableResource"]))
                {
                    if (hdnFirstSelectedSOSLongLat.Value != null && hdnFirstSelectedSOSLongLat.Value != "")
                    {
                        if (TargetEvent == "sosHide")
                        {
                            // Hiding the site clears the coordinates, so the stored filter below
                            // gets an empty sixth field.
                            hdnFirstSelectedSOSLongLat.Value = "";
                        }
                        // The site coordinates are appended as a new field, and the array is split
                        // again. Only the first five stored fields are kept before this step, so
                        // index 5 always holds the current coordinates.
                        Session["RESOURCE_FILTER_PARAMS"] = string.Join("|", resource_filter_param, 0, 5) + "|" + hdnFirstSelectedSOSLongLat.Value;
                        resource_filter_param = Session["RESOURCE_FILTER_PARAMS"].ToString().Split(new char[] { '|' });
                    }
                    else
                    {
                        // With no selected site the stored filter is cut back to five fields plus
                        // an empty sixth one. This keeps index 5 valid for the check below.
                        Session["RESOURCE_FILTER_PARAMS"] = string.Join("|", resource_filter_param, 0, 5) + "|" + string.Empty;
                        resource_filter_param = Session["RESOURCE_FILTER_PARAMS"].ToString().Split(new char[] { '|' });
                    }
                    if (resource_filter_param[5] != null && resource_filter_param[5] != "")
                    {
                        // The stored value is two space-separated numbers. Each is rounded to six
                        // decimals, and the two are written back in swapped order. For example,
                        // "12.3456789 45.6789012" becomes "45.678901 12.345679".
                        string[] hightlightskillValue = resource_filter_param[5].Split(new char[] { ' ' });
                        double x = Math.Round(Convert.ToDouble(hightlightskillValue[0]), 6);
                        double y = Math.Round(Convert.ToDouble(hightlightskillValue[1]), 6);
                        resource_filter_param[5] = y + " " + x;
                    }
                    else
                    {
                        resource_filter_param[5] = "";
                    }
                    highlightskill = resource_filter_param[5];
                    // The highlight flag in view state is reset to false on each highlighted load.
                    ViewState["HighLightSkillTech"] = false;
                }
                string[] arrProviderTypes = new string[2];
                // An empty field 3 sends two empty provider types. A non-empty field 3 must hold
                // at least two comma-separated entries, or index 1 is out of range.
                if (resource_filter_param[3] == string.Empty || resource_filter_param[3] == null)
                {
                    arrProviderTypes[0] = string.Empty;
                    arrProviderTypes[1] = string.Empty;
                }
                else
                {
                    arrProviderTypes = resource_filter_param[3].Split(new char[] { ',' });
                }
                objDS = objAllocationBoardDAL.GetServiceExecutionForemanFilter(strCompanyName, "ALL", fromDate.ToString("d", new CultureInfo("en-US")),
                              resource_filter_param[0], resource_filter_param[1], (string)Session["techServiceCenters"], resource_filter_param[2],
                              arrProviderTypes[0], arrProviderTypes[1], ucPaging.CurrentPage, ucPaging.PageSize, Convert.ToDouble(resource_filter_param[4]), highlightskill, techSortBy);
                Session["dsObj"] = objDS;
            }
            else
            {
                // ServiceOrderID is empty at this point, so the numeric argument is 0.
                if (ServiceOrderID == string.Empty)
                {
                    ServiceOrderID = "0";
                }
                objDS = objAllocationBoardDAL.GetServiceExecutionForemanFilter(strCompanyName, "ALL", fromDate.ToString("d", new CultureInfo("en-US")), "", "", (string)Session["techServiceCenters"], "",
                    "", "", ucPaging.CurrentPage, ucPaging.PageSize, Convert.ToDouble(ServiceOrderID), "", techSortBy);
                Session["dsObj"] = objDS;
            }
            if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
            {
                // The total for the pager is read from the first row only, since each row carries
                // the same count column.
                ucPaging.TotalCount = Convert.ToInt32(objDS.Tables[0].Rows[0]["TotalCount"]);
                foreach (DataRow drow in objDS.Tables[0].Rows)
                {
                    // Empty start or end values are left alone. All other values are converted
                    // from UTC to the user's time zone in place, so later steps see local times.
                    if (Convert.ToString(drow["start_datetime"]) != "")
                        drow["start_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(drow["start_datetime"]));
                    if (Convert.ToString(drow["end_datetime"]) != "")
                        drow["end_datetime"] = UserTimeZone.ToLocalTime(Convert.ToDateTime(drow["end_datetime"]));
                }
            }
            else
            {
                ucPaging.TotalCount = 0;
            }
            SetPageContext();

            if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
            {
                // The returned table has the week's columns but no rows yet. The next call adds
                // one row for each resource.
                dtFinalAllocationsForWeek = ConvertToWeeklyAllocationTable(fromDate);

                //Assign individual allocation to weekly allocation table

                dtFinalAllocationsForWeek = GetIndividualAllocationsForWeek(objDS.Tables[0], dtFinalAllocationsForWeek, fromDate, dsLeaves);
                string strsrv = string.Empty;
                string strempl = string.Empty;
                foreach (DataRow dr in dtFinalAllocationsForWeek.Rows)
                {
                    // Two id lists are built: one wraps each id in doubled single quotes and the
                    // other in plain single quotes. For ids 7 and 9 this gives ''7'',''9'' and
                    // '7','9' after the trailing comma is trimmed.
                    strsrv = strsrv + "''" + dr["ResourceId"].ToString() + "'',";
                    strempl = strempl + "'" + dr["ResourceId"].ToString() + "',";
                }
                Session["EMP_LIST"] = strsrv.TrimEnd(',');
                Session["EMPLOYEE_LIST"] = strempl.TrimEnd(',');

                // The doubled-quote list is the one passed to the shift lookup, together with the
                // same en-US date.
                dsShiftWeeks = objAllocationBoardDAL.GetEmployeeShifts(strCompanyName, fromDate.ToString("d", new CultureInfo("en-US")), strServiceCenter, strsrv.TrimEnd(','), "");
                // Shifts are copied only when the first result table has rows. Each resource must
                // then have a matching EMPL row, or the [0] index throws.
                if (dsShiftWeeks != null && dsShiftWeeks.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dtFinalAllocationsForWeek.Rows.Count; i++)
                    {
                        // The shift and week-off values are separated by ~. The trailing ~ is
                        // trimmed off, so "A~B~" becomes "A~B".
                        dtFinalAllocationsForWeek.Rows[i]["WeeklyShifts"] = dsShiftWeeks.Tables[0].Select("EMPL ='" + Convert.ToString(dtFinalAllocationsForWeek.Rows[i]["ResourceId"]) + "'")[0]["SHIFTS"].ToString().TrimEnd('~');
                        dtFinalAllocationsForWeek.Rows[i]["WeekOff"] = dsShiftWeeks.Tables[0].Select("EMPL ='" + Convert.ToString(dtFinalAllocationsForWeek.Rows[i]["ResourceId"]) + "'")[0]["WEEKOFF"].ToString().TrimEnd('~');
                    }
                }

                // The column is added only when missing, because adding a second column with the
                // same name throws.
                if (!dtFinalAllocationsForWeek.Columns.Contains("SortOrder"))
                {
                    dtFinalAllocationsForWeek.Columns.Add("SortOrder", typeof(int));
                }
                gvAllocMtx.DataSource = dtFinalAllocationsForWeek;
                gvAllocMtx.DataBind();

                // The bound table is saved in session, together with the date and service center
                // in hidden fields, so that later requests can work on the same week.
                Session["WEEKLY_ALLOCATION_MATRIX"] = dtFinalAllocationsForWeek;
                // The hidden date uses the same en-US short pattern as the data calls.
                hdnFromDate.Value = fromDate.ToString("d", new CultureInfo("en-US"));
                hdnServiceCenter.Value = strServiceCenter;
                lblSearchResult.Text = "";
                lblSearchResult.Visible = false;
            }
            else
            {
                // The suitable-technician search shows its own "not found" text, and every other
                // search shows the general one.
                if (hdnfld.Value == "SuitMech")
                {
                    lblSearchResult.Text = HttpContext.GetGlobalResourceObject("_Default", "_NoMechanicFound_") as string;
                }
                else
                {
                    lblSearchResult.Text = HttpContext.GetGlobalResourceObject("_Default", "_NoMecFound_") as string;
                }
                // A null data source clears the grid from the previous request, and no week table is kept.
                gvAllocMtx.DataSource = null;
                gvAllocMtx.DataBind();
                // With the field cleared, later code can tell that no week was built.
                dtFinalAllocationsForWeek = null;
                lblSearchResult.Visible = true;
            }
            #region Log Exception And Trace
            if (blnLogging == true)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            // Same exception logging as in ApplyTooltip, with the start date added to the
            // parameter text.
            if (LogUtility.EnableExceptionLog == true)
            {
                if (MsgString == string.Empty)
                { MsgString = "Parameters - Username: " + username + Environment.NewLine + "From Date:" + fromDate; }

                string Data = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, MsgString, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), Data);
            }
            throw;
        }
        #endregion
    }

    /// <summary>
    /// Creates the empty week table with 27 columns. First come ResourceId, Resource and FromDate.
    /// Then come three groups of seven columns, one for each day from dateFromDate to
    /// dateFromDate+6: a double allocation column named by ChangeDateFormat, a string column with
    /// that name plus "IsHoliday", and a string column with that name plus "_OrderList". Last come
    /// ShiftTime, WeeklyShifts and WeekOff. Other code finds the day columns by these exact names,
    /// so the naming must stay in step with ChangeDateFormat.
    /// </summary>
    public DataTable ConvertToWeeklyAllocationTable(DateTime dateFromDate)
    {
        #region Log Exception And Trace
        string MethodName = className + ".ConvertToWeeklyAllocationTable";
        string MsgString = string.Empty;
        string username = string.Empty;
        DataTable dtWeeklyAllocations = new DataTable();
        try
        {
            username = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnLogging = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (blnLogging == true)
            {
                MsgString = "Parameters - Username: " + username + Environment.NewLine + "From Date:" + dateFromDate;
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_START, source, MsgString, "", "", "", "");
            }
            #endregion

            DataColumn ResourceId = new DataColumn("ResourceId", typeof(string));
            dtWeeklyAllocations.Columns.Add(ResourceId);

            DataColumn Resource = new DataColumn("Resource", typeof(string));
            dtWeeklyAllocations.Columns.Add(Resource);

            DataColumn FromDate = new DataColumn("FromDate", typeof(DateTime));
            dtWeeklyAllocations.Columns.Add(FromDate);

            // The double counter runs from 0 to 6 and is used only as the day offset for AddDays.
            for (double s = 0; s < 7; s++)
            {
                DataColumn tmpCol = new DataColumn(ChangeDateFormat(dateFromDate.AddDays(s)), typeof(double));
                dtWeeklyAllocations.Columns.Add(tmpCol);
            }
            // The holiday columns come in a separate loop, so all seven numeric day columns stay
            // together before them.
            for (double s = 0; s < 7; s++)
            {
                DataColumn tmpIsHoliday = new DataColumn(ChangeDateFormat(dateFromDate.AddDays(s)) + "IsHoliday", typeof(string));
                dtWeeklyAllocations.Columns.Add(tmpIsHoliday);
            }
            for (double s = 0; s < 7; s++)
            {
                DataColumn tmpOrderList = new DataColumn(ChangeDateFormat(dateFromDate.AddDays(s)) + "_" + "OrderList", typeof(string));
                dtWeeklyAllocations.Columns.Add(tmpOrderList);
            }

            DataColumn dcShiftTime = new DataColumn("ShiftTime", typeof(string));
            dtWeeklyAllocations.Columns.Add(dcShiftTime);

            DataColumn WeeklyShifts = new DataColumn("WeeklyShifts", typeof(string));
            dtWeeklyAllocations.Columns.Add(WeeklyShifts);

            DataColumn WeekOff = new DataColumn("WeekOff", typeof(string));
            dtWeeklyAllocations.Columns.Add(WeekOff);

            #region Log Exception And Trace
            if (blnLogging == true)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog == true)
            {
                if (MsgString == string.Empty)
                { MsgString = "Parameters - Username: " + username + Environment.NewLine + "From Date:" + dateFromDate; }

                string Data = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, MsgString, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), Data);
            }
            throw;
        }
        #endregion
        // The table is returned outside the try block. An exception is rethrown, so a half-built
        // table is never returned.
        return dtWeeklyAllocations;
    }
    /// <summary>
    /// Fills dtWeeklyAllocations from the row-per-allocation table dtAllocations. It loads employee
    /// and organisation holidays for the week into fields first, since the fill step may read them.
    /// It then hands each resource's rows to FillWeeklyAllocationTable as one batch and returns the
    /// table that comes back.
    /// </summary>
    public DataTable GetIndividualAllocationsForWeek(DataTable dtAllocations, DataTable dtWeeklyAllocations, DateTime fromDate, DataSet dsLeaves)
    {
        #region Log Exception And Trace
        string MethodName = className + ".GetIndividualAllocationsForWeek";
        string MsgString = string.Empty;
        string username = string.Empty;
        //indicate which row in the weekly matrix has to be edited from the individualmatrix
        DataRow[] dr = null;
        // The rows of the week table that match the current resource. An empty result means the
        // resource has not been handled yet.
        DataRow[] drWeek = null;
        try
        {
            username = System.Convert.ToString(Session["CURRENT_USER"]);
            bool blnLogging = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(username, LoggingConstants.CALL_FROM_TR);

            if (blnLogging == true)
            {
                MsgString = "Parameters - Username: " + username + Environment.NewLine + "From Date: " + fromDate;
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_START, source, MsgString, "", "", "", "");
            }
            #endregion

            //iterate through the individiualmatrix and calls the fill weekly allocation table method which 
            //forms the weekly allocations based on the one week dates sent to it and fills the weekly matrix
            //form the individualmatrix
            dsEmpLeaves = CheckResourceHoliday(fromDate);
            dsOrganisationLeave = CheckOrganisationHoliday(fromDate);
            // Allocations for the same resource can appear on many rows. A resource whose
            // ResourceId is already in the week table is skipped, so a resource with three
            // allocation rows is sent once, on its first row, with all three rows selected
            // together.
            for (int iRow = 0; iRow < dtAllocations.Rows.Count; iRow++)
            {
                string resourceId = dtAllocations.Rows[iRow]["Resource_ID"].ToString();
                // The id is placed inside quotes in a DataTable filter expression, so it is
                // compared as text.
                drWeek = dtWeeklyAllocations.Select("ResourceId='" + resourceId + "'");
                if (drWeek.GetLength(0) == 0)
                {
                    dr = dtAllocations.Select("Resource_ID='" + resourceId + "'");
                    // The fill method may return a new table, so the local reference is replaced.
                    // The next Select then sees the rows it added.
                    dtWeeklyAllocations = FillWeeklyAllocationTable(dr, dtWeeklyAllocations, fromDate, dsLeaves);
                }
            }
            #region Log Exception and Trace
            if (blnLogging == true)
            {
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog == true)
            {
                if (MsgString == string.Empty)
                { MsgString = "Parameters - Username: " + username + Environment.NewLine + "From Date: " + fromDate; }

                string Data = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(System.Convert.ToString(username), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, MsgString, "", System.Convert.ToString(ex.Message), System.Convert.ToString(ex.StackTrace), Data);
            }
            throw;
        }
        #endregion
        // This is reached only on success, because the catch block always rethrows.
        TraceUtils.TraceMethodExit("GetIndividualAllocationsForWeek");
        return dtWeeklyAllocations;
    }
}
