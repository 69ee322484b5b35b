/*
 * Handles three DayPilot scheduler events on the allocation page: the event context menu
 * (Deallocate, Cut, Copy), time range selection (paste) and header rendering with shift details. A
 * Cut or Copy writes a '|' separated record of the event into the hidden hdnCopy field, and the
 * next time range selection reads that record. That selection then adds a row to the in-memory
 * DataTable table or moves one, rebinds the scheduler and clears hdnCopy. Each handler first
 * checks the SESSION_IS_ALIVE flag. Handlers share page fields such as table, currentUser,
 * methodName and methodInput; weekend rules go through checkIsWeekend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Enums;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DayPilot.Web.Ui;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using eInfra.Logging;

public partial class eScheduler_Allocation1 : BasePage
{
    /// <summary>
    /// Called when an event menu item is clicked
    /// Cut/Copy/Deallocate event called with event menu call from action status field.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_EventMenuClick(object sender, DayPilot.Web.Ui.Events.EventMenuClickEventArgs e)
    {

        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            lblErrorMessage.Text = "";
            // A missing or non-"TRUE" SESSION_IS_ALIVE flag means the session is gone. The startup
            // script reloads the window that opened this page and closes this one, and no menu
            // command runs.
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "Timeout", "opener.location.reload(true);window.close();", true);
            }
            else
            {
                // When this setting is "0", any command other than Deallocate is refused for an
                // order whose Total_Parts_Short is above zero. A row that is not found, or one
                // with a DBNull shortage, is not blocked.
                if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0" && e.Command != "Deallocate")
                {
                    // e.Value is the event id, and Rows.Find looks it up through the primary key
                    // of table.
                    DataRow dr = (DataRow)table.Rows.Find(e.Value);
                    if (dr != null && dr["Total_Parts_Short"] != DBNull.Value && Convert.ToDouble(dr["Total_Parts_Short"]) > 0)
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_CutCopyActionWontbeallowed_") as string) + System.Convert.ToString(dr["order"]) + HttpContext.GetGlobalResourceObject("_Default", "_OrderisHavingBackOrderPart_");
                        return;
                    }
                }

                if (e.Command == "Deallocate")
                {
                    // Deallocate drops the row from table. A row with any status but "today" is
                    // passed to AddToDeallocateTable first. A "today" row, which TimeRangeSelected
                    // creates for a pasted copy, is just removed.
                    DataRow dr = (DataRow)table.Rows.Find(e.Value);

                    if (dr != null)
                    {
                        if (!dr["status"].ToString().Equals("today"))
                            AddToDeallocateTable(dr);

                        table.Rows.Remove(dr);
                        // AcceptChanges commits every pending change in table, not only this
                        // removal.
                        table.AcceptChanges();
                    }
                    // The scheduler is rebound and updated even when no row matched, so the client
                    // redraws from the current table.
                    DayPilotScheduler1.DataBind();
                    DayPilotScheduler1.Update();
                }

                if (e.Command == "Cut")
                {
                    DataRow dr = (DataRow)table.Rows.Find(e.Value);
                    if (dr != null)
                    {

                        DataRow drSOStatus = (DataRow)table.Rows.Find(e.Value);

                        if (drSOStatus != null && drSOStatus["SOStatus"] != null)
                        {
                            // SOStatus is tested by substring: "40", "70" or "80" gives the
                            // Started message and "50" gives the Stopped message. Each of these
                            // returns before hdnCopy is written, so such an event cannot be cut. A
                            // value holding several codes takes the first branch that matches.
                            if (drSOStatus["SOStatus"].ToString().Contains("40"))
                            {
                                lblErrorMessage.Visible = true;
                                // The localized template is filled with the Started or Stopped
                                // word. Column 3 of the row, the event start date and
                                // RecordModifiedorDeleted are then appended to it.
                                lblErrorMessage.Text = String.Format(Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + dr[3] + " (" + e.Start.ToShortDateString() + "). " + RecordModifiedorDeleted;

                                return;
                            }
                            else if (drSOStatus["SOStatus"].ToString().Contains("50"))
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = String.Format(Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string)) + " " + dr[3] + " (" + e.Start.ToShortDateString() + "). " + RecordModifiedorDeleted;

                                return;
                            }
                            else if (drSOStatus["SOStatus"].ToString().Contains("70") || drSOStatus["SOStatus"].ToString().Contains("80"))
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = String.Format(Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + dr[3] + " (" + e.Start.ToShortDateString() + "). " + RecordModifiedorDeleted;

                                return;
                            }
                        }

                        // hdnCopy holds seven fields: command, event id, column 3 text, start,
                        // end, resource id and column 9 as an integer. TimeRangeSelected reads
                        // fields 0 to 4 and 6 by position, so the order must not change. Field 5
                        // is not read there.
                        hdnCopy.Value = e.Command + "|" + e.Value + "|" + Convert.ToString(dr[3]) + "|" + e.Start + "|" + e.End + "|" + e.ResourceId + "|" + Convert.ToInt32(dr[9]);
                    }
                }
                // Copy uses the same layout but keeps column 9 as text, and it does no SOStatus
                // check. If the id is not in table, it falls back to the event text and a shortage
                // of "0", so hdnCopy is still filled.
                if (e.Command == "Copy")
                {
                    DataRow dr = (DataRow)table.Rows.Find(e.Value);
                    if (dr != null)
                    {
                        hdnCopy.Value = e.Command + "|" + e.Value + "|" + Convert.ToString(dr[3]) + "|" + e.Start + "|" + e.End + "|" + e.ResourceId + "|" + Convert.ToString(dr[9]);
                    }
                    else
                        hdnCopy.Value = e.Command + "|" + e.Value + "|" + e.Text + "|" + e.Start + "|" + e.End + "|" + e.ResourceId + "|0";

                }
            }
        }
        catch (System.Exception ex)
        {
            // The exception is logged only when exception logging is on. methodInput is filled
            // only when empty, so any input recorded earlier in the request is kept.
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;

                string serializedData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message),
                                        Convert.ToString(ex.StackTrace), serializedData);
            }
            // throw; rethrows with the original stack trace, so the failure still reaches the
            // page.
            throw;
        }
    }



    /// <summary>
    /// Returns true when dayOfWeek appears anywhere in shiftWeekOf, and false when shiftWeekOf is
    /// empty. Callers pass DayOfWeek.ToString(), such as "Sunday". If shiftWeekOf held
    /// "Saturday,Sunday", IndexOf would return 9 and the day would count as a weekend. The method
    /// also overwrites the shared methodName and currentUser fields.
    /// </summary>
    public bool checkIsWeekend(string dayOfWeek)
    {
        bool isWeekend = false;
        methodName = className + ".checkIsWeekend";
        try
        {
            //Get current user
            currentUser = Convert.ToString(Session["CURRENT_USER"]);

            // Log Trace - Method Start
            bool isLogTraceEnable = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);

            // The start and end trace entries are written only when logging is enabled and the
            // current user is selected for trace logging. The same flag gates both entries.
            if (isLogTraceEnable)
            {
                methodInput = "Parameters - Username: " + currentUser + " dayOfWeek: " + dayOfWeek + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }

            if (shiftWeekOf != String.Empty && shiftWeekOf.IndexOf(Convert.ToString(dayOfWeek)) > -1)
            {
                isWeekend = true;
            }

            if (isLogTraceEnable)
            {
                // Log Trace - Method End
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }

        }
        catch (System.Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                    methodInput = "Parameters - Username: " + currentUser + " dayOfWeek: " + dayOfWeek + Environment.NewLine;

                string serializedData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message),
                                         Convert.ToString(ex.StackTrace), serializedData);
            }
            throw;
        }
        return isWeekend;
    }
    /// <summary>
    /// Allocate/Cut/Paste events.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_TimeRangeSelected(object sender, DayPilot.Web.Ui.Events.TimeRangeSelectedEventArgs e)
    {
        try
        {

            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "Timeout", "opener.location.reload(true);window.close();", true);
            }
            else
            {

                currentUser = Convert.ToString(Session["CURRENT_USER"]);
                // When AllocationOnWeekend is not "1", a selection that starts on a weekend day is
                // ignored without a message. The handler returns before rebinding, and hdnCopy
                // keeps its value.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    if (checkIsWeekend(Convert.ToString(e.Start.DayOfWeek)))
                        return;
                }
                // Nothing happens unless a Cut or Copy has left a record in hdnCopy, so a plain
                // selection changes nothing.
                if (hdnCopy.Value != String.Empty)
                {
                    ProfileCommon profile = Profile.GetProfile(Session["LOGGEDIN_USER"].ToString());
                    string uiCulture = profile.UICulture;

                    String[] strData = hdnCopy.Value.Split('|');

                    // ts is the length of the copied event, taken as field 4 (end) minus field 3
                    // (start), and the pasted event keeps that length. For example, an event from
                    // 08:00 to 12:00 gives 4 hours, so a paste at 10:00 ends at 14:00. The times
                    // are parsed back with Convert.ToDateTime from the text written in
                    // EventMenuClick.
                    TimeSpan ts = Convert.ToDateTime(strData[4]).Subtract(Convert.ToDateTime(strData[3]));
                    // The selected start date and the selected end date must both be today or
                    // later. Note that this end is the selection's end, not the computed one.
                    // Otherwise _PrevAllcation_ is shown, but the rebind still runs and hdnCopy is
                    // still cleared, so the user must cut or copy again.
                    if (Convert.ToDateTime(e.Start).Date >= DateTime.Now.Date)
                    {
                        if (Convert.ToDateTime(e.End).Date >= DateTime.Now.Date)
                        {
                            lblErrorMessage.Text = String.Empty;
                            if (strData[0].ToString().Equals("Copy"))
                            {
                                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                                {
                                    // This weekend check uses the computed end (start plus ts),
                                    // not the end of the selection. A weekend hit returns before
                                    // the rebind and leaves hdnCopy set.
                                    if (checkIsWeekend(Convert.ToString(e.Start.AddHours(ts.TotalHours).DayOfWeek)))
                                        return;
                                }
                                // Copy adds a new row with a fresh Guid id and status "today". The
                                // order text from field 2 fills both order and
                                // Total_Parts_Short_Message. The resource comes from the
                                // strResourceID field, not from field 5 or the selection, and the
                                // shortage from field 6 is converted to a double.
                                DataRow dr = null;
                                dr = table.NewRow();
                                dr["id"] = Guid.NewGuid();
                                dr["order"] = strData[2].ToString();
                                dr["Total_Parts_Short_Message"] = strData[2].ToString();
                                dr["start"] = e.Start;
                                dr["end"] = e.Start.AddHours(ts.TotalHours);
                                dr["resource"] = strResourceID;
                                dr["status"] = "today";
                                dr["Total_Parts_Short"] = Convert.ToDouble(strData[6]);
                                table.Rows.Add(dr);
                                table.AcceptChanges();
                            }
                            if (strData[0].ToString().Equals("Cut"))
                            {
                                // Cut moves the existing row found by the id in field 1. If that
                                // row is gone, nothing moves, but the rebind and clearing below
                                // still run.
                                DataRow dr = (DataRow)table.Rows.Find(strData[1]);
                                if (dr != null)
                                {
                                    // The weekend check runs before the start and end times are
                                    // changed. If the end day is a weekend, the method returns
                                    // without AcceptChanges or a DataBind, so the row keeps its
                                    // times and hdnCopy is not cleared.
                                    if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                                    {
                                        if (checkIsWeekend(Convert.ToString(e.Start.AddHours(ts.TotalHours).DayOfWeek)))
                                            return;
                                    }

                                    dr["start"] = e.Start;
                                    dr["end"] = e.Start.AddHours(ts.TotalHours);
                                    // A "today" row keeps its status, so Deallocate still drops it
                                    // without calling AddToDeallocateTable. Any other moved row is
                                    // marked "changed".
                                    if (!dr["status"].ToString().Equals("today"))
                                        dr["status"] = "changed";
                                    table.AcceptChanges();
                                }
                            }
                        }
                        else
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;
                        }
                    }
                    else
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;
                    }
                    // The rebind, update and clearing of hdnCopy run after Copy, after Cut and
                    // after the past-date message. Only the weekend returns skip them.
                    DayPilotScheduler1.DataBind();
                    DayPilotScheduler1.Update();
                    hdnCopy.Value = string.Empty;
                }
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;

                string serializedData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message),
                                        Convert.ToString(ex.StackTrace), serializedData);
            }
            throw;
        }
    }

    /// <summary>
    /// Invokes at the time of scheduler Header Rendering
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DayPilotScheduler1_HeaderRender(object sender, DayPilot.Web.Ui.Events.BeforeHeaderRenderEventArgs e)
    {
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            if (Session["SESSION_IS_ALIVE"] == null || !Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "Timeout", "opener.location.reload(true);window.close();", true);
            }
            else
            {
                // Only headers with text get shift details. GetWeeklyShifts runs for each such
                // header with that header's date, and weeklyShifts and shiftNames are read right
                // after it.
                if (e.InnerHTML != string.Empty)
                {
                    //Get weekly shifts for the day
                    GetWeeklyShifts(e.Date, "0");
                    // This reads AppSettings, not htAppSetting. When ShiftHours is "0", each
                    // header shows a fixed 00:00-00:00 line with the no-shift message, and
                    // cellTracker does not advance.
                    if (AppSettings["ShiftHours"].ToString() != "0")
                    {
                        // cellTracker goes up by one for each rendered header and indexes the
                        // '~'-separated lists. The length test compares it with the number of
                        // entries in both lists, so it keeps Split from going past the end of
                        // the list.
                        if (weeklyShifts.Split('~').Length > cellTracker && shiftNames.Split('~').Length > cellTracker)
                        {
                            e.InnerHTML += "<br /><div style='color: #00F; font-size: 10px;' class='statusbold'>" + weeklyShifts.Split('~')[cellTracker] + "<br />" + shiftNames.Split('~')[cellTracker] + "</div>";
                        }
                        // cellTracker advances even when the length test fails, so it follows the
                        // count of headers with text rather than the list length. Headers with
                        // empty text do not advance it.
                        cellTracker++;
                    }
                    else
                        e.InnerHTML += "<br /><div style='color: #00F; font-size: 10px;' class='statusbold'>00:00-00:00<br />" + HttpContext.GetGlobalResourceObject("_Default", "_NoShiftMsg_") + "</div>";
                }

            }
        }
        catch (System.Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                if (methodInput == string.Empty)
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;

                string serializedData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message),
                                        Convert.ToString(ex.StackTrace), serializedData);
            }
            throw;
        }
    }
}
