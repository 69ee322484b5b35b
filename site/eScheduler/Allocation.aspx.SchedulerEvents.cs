/*
 * Handles the server-side callbacks of a DayPilot scheduler on the allocation page: navigation,
 * dragging and resizing allocation bars, and the rendering of each event and each time cell. Every
 * handler first checks the session flag "SESSION_IS_ALIVE" and, if it has expired, only registers
 * a script that reloads and closes the window. Otherwise it reads the current user from session
 * and carries on. Move and resize check settings in htAppSetting before they write new dates into
 * the page's shared DataTable "table" and rebind the scheduler. Cell rendering colours each cell
 * from the weekly shift string, the lunch window, leaves, organisation holidays and weekly days
 * off. Each handler logs exceptions through LogUtility when logging is enabled, then rethrows
 * them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;
using System.Web.Mail;
using System.Reflection.Emit;
using System.Web.SessionState;
using DayPilot.Web.Ui;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Enums;
using eInfra.Logging;

public partial class eScheduler_Allocation1 : BasePage, IRequiresSessionState
{
    /// <summary>
    /// Only the "navigate" command is acted on: Update() sends the scheduler back to the client so
    /// it redraws the newly visible range. Any other command string matches no case and does
    /// nothing.
    /// </summary>
    protected void DayPilotScheduler1_Command(object sender, DayPilot.Web.Ui.Events.CommandEventArgs e)
    {
        try
        {
            // A null flag, or any value other than exactly "TRUE" (Equals is case-sensitive),
            // counts as an expired session. The handler then only emits a startup script that
            // reloads the parent window and closes this one, and it touches no scheduler data.
            if (Session["SESSION_IS_ALIVE"] == null || Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE") == false)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "window.parent.location.reload(true);window.close();", true);
            }
            else
            {
                // currentUser is a page field. It is set here so that the catch block below can
                // put the user name into the log entry.
                currentUser = Convert.ToString(Session["CURRENT_USER"]);
                switch (e.Command)
                {
                    case "navigate":
                        DayPilotScheduler1.Update();
                        break;
                }
            }
        }
        catch (Exception exception)
        {
            // Details are written only when exception logging is switched on. methodInput gets a
            // default "Parameters - Username:" string only while it is still empty, so a value set
            // earlier in the request is kept.
            if (LogUtility.EnableExceptionLog == true)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                //Below line is specifically added for Sqlexception.
                string exceptioninfo = LogUtility.GetSerializedData(exception);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput,
                    "", System.Convert.ToString(exception.Message),
                    System.Convert.ToString(exception.StackTrace), exceptioninfo);
            }
            // A bare throw rethrows the same exception object with its original stack trace, so
            // the callback still fails after the log entry is written.
            throw;
        }
    }

    /// <summary>
    /// Runs a chain of checks, each of which can return early: weekend, back-ordered parts, order
    /// status, then the edit permission. Only when all of them pass is the matching row in table
    /// given the new start and end.
    /// </summary>
    protected void DayPilotScheduler1_EventMove(object sender, DayPilot.Web.Ui.Events.EventMoveEventArgs e)
    {
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE") == false)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "window.parent.location.reload(true);window.close();", true);
            }
            else
            {
                currentUser = Convert.ToString(Session["CURRENT_USER"]);

                // Unless AllocationOnWeekend is "1", a move whose new start or new end lands on a
                // day that checkIsWeekend accepts is dropped silently. No message is set and no
                // Update is issued.
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    string dayOfWeekStart = Convert.ToString(Convert.ToDateTime(e.NewStart).DayOfWeek);
                    string dayOfWeekEnd = Convert.ToString(Convert.ToDateTime(e.NewEnd).DayOfWeek);
                    if (checkIsWeekend(dayOfWeekEnd) || checkIsWeekend(dayOfWeekStart))
                    {
                        return;
                    }
                }
                // When back-order allocation is set to "0", an order whose Total_Parts_Short is
                // above zero cannot be moved. DBNull counts as no shortage. For example, a
                // shortage of 2 blocks the move and 0 lets it through. The message goes back to
                // the client with a full callback update.
                if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                {
                    // Rows.Find looks the event up by the table's primary key, using e.Value as
                    // the key. If there is no such row it returns null, and the back-order check
                    // is skipped.
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["Total_Parts_Short"] != DBNull.Value && Convert.ToDouble(dr["Total_Parts_Short"]) > 0)
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = (HttpContext.GetGlobalResourceObject("_Default", "_SelectAndDropNotAllowed_") as string) + Convert.ToString(dr["order"]) + HttpContext.GetGlobalResourceObject("_Default", "_OrderisHavingBackOrderPart_");
                        DayPilotScheduler1.Update(lblErrorMessage.Text, DayPilot.Web.Ui.Enums.CallBackUpdateType.Full);
                        return;
                    }
                }
                // When AllowResizeOrder is "true" (the comparison ignores case), SOStatus is
                // tested by substring. A status with "40" is reported as started and one with "50"
                // as stopped. Any other non-empty status without "10" is reported as started.
                // Because "40" and "50" are tested before "10", a status such as "1040" is still
                // blocked. An empty or blank status passes.
                if (htAppSetting["AllowResizeOrder"].ToString().ToLower() == "true")
                {
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["SOStatus"] != null && dr["SOStatus"].ToString().Trim() != string.Empty)
                    {
                        if (dr["SOStatus"].ToString().Contains("40"))
                        {
                            lblErrorMessage.Visible = true;
                            // The message is the format resource filled with the started or
                            // stopped word, then the order number, its current start date in short
                            // form, and RecordModifiedorDeleted. In this branch the text is only
                            // put on the label and no scheduler Update call is made.
                            lblErrorMessage.Text = string.Format((HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), (HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            return;
                        }
                        else if (dr["SOStatus"].ToString().Contains("50"))
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = string.Format((HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), (HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string)) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            return;
                        }
                        else if (!dr["SOStatus"].ToString().Contains("10"))
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = string.Format((HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), (HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                            return;
                        }
                    }
                }
                else
                {
                    // With AllowResizeOrder off, only the "10" rule applies. Any non-empty status
                    // that does not contain "10" blocks the move with the started message.
                    DataRow dr = table.Rows.Find(e.Value);
                    if (dr != null && dr["SOStatus"] != null && dr["SOStatus"].ToString().Trim() != string.Empty && !dr["SOStatus"].ToString().Contains("10"))
                    {
                        lblErrorMessage.Visible = true;
                        lblErrorMessage.Text = string.Format((HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string), (HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + Convert.ToString(dr["order"]) + " (" + Convert.ToDateTime(dr["start"]).ToShortDateString() + "). " + RecordModifiedorDeleted;
                        return;
                    }
                }
                {
                    // Rows are changed only when the ViewState flag "EditAllocation" is present
                    // and true. A missing flag leaves table untouched and nothing is rebound.
                    if (this.ViewState["EditAllocation"] != null && (bool)this.ViewState["EditAllocation"])
                    {
                        DataRow dr = table.Rows.Find(e.Value);
                        if (dr != null)
                        {
                            // Both the new start and the new end must fall on today or later,
                            // compared by date only. For example, if today is the 10th and the bar
                            // is dropped on the 9th, the row keeps its dates and the
                            // _PrevAllcation_ message is shown.
                            if (Convert.ToDateTime(e.NewStart).Date >= DateTime.Now.Date && Convert.ToDateTime(e.NewEnd).Date >= DateTime.Now.Date)
                            {
                                dr["start"] = e.NewStart;
                                dr["end"] = e.NewEnd;
                                // oldStart and oldEnd keep the range the row had before its first
                                // edit. Rows already marked "changed" or "today" keep their status
                                // and old dates, so moving a bar again does not overwrite the
                                // range that was first saved.
                                if (!dr["status"].ToString().Equals("changed") && !dr["status"].ToString().Equals("today"))
                                {
                                    dr["oldStart"] = e.OldStart;
                                    dr["oldEnd"] = e.OldEnd;
                                    dr["status"] = "changed";
                                }

                            }
                            else
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_PrevAllcation_") as string;

                            }
                            // AcceptChanges sets the row state back to Unchanged. The edit is
                            // therefore marked by the "status" column, not by RowState. This call
                            // also runs when the dates were rejected.
                            table.AcceptChanges();
                        }
                        // Both the navigator and the scheduler are rebound from the updated table
                        // before Update sends the result to the client.
                        DayPilotNavigator1.DataBind();
                        DayPilotScheduler1.DataBind();
                        DayPilotScheduler1.Update();
                    }
                }
            }
        }
        catch (Exception exception)
        {
            if (LogUtility.EnableExceptionLog == true)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                //Below line is specifically added for Sqlexception.
                string exceptioninfo = LogUtility.GetSerializedData(exception);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput,
                    "", System.Convert.ToString(exception.Message),
                    System.Convert.ToString(exception.StackTrace), exceptioninfo);
            }
            throw;
        }
    }
    
    /// <summary>
    /// Uses the same weekend and back-order checks as EventMove, but writes to lblError with the
    /// _ChangesinScheduledStartEnd_ prefix. It has no SOStatus check and no today-or-later check,
    /// and it does not rebind the navigator.
    /// </summary>
    protected void DayPilotScheduler1_EventResize(object sender, DayPilot.Web.Ui.Events.EventResizeEventArgs e)
    {
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE") == false)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "window.parent.location.reload(true);window.close();", true);
            }
            else
            {
                currentUser = Convert.ToString(Session["CURRENT_USER"]);
                 
                    // A resize whose new start or new end falls on a day that checkIsWeekend
                    // accepts is ignored without a message, unless AllocationOnWeekend is "1".
                    if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                    {
                        string dayOfWeekStart = Convert.ToString(Convert.ToDateTime(e.NewStart).DayOfWeek);
                        string dayOfWeekEnd = Convert.ToString(Convert.ToDateTime(e.NewEnd).DayOfWeek);
                        if (checkIsWeekend(dayOfWeekEnd) || checkIsWeekend(dayOfWeekStart))
                        {
                            return;
                        }
                    }
                    // As in EventMove, a shortage above zero blocks the change when back-order
                    // allocation is "0", and the message goes back with a full update.
                    if (htAppSetting["AllowBackorderPartAllocation"].ToString() != null && htAppSetting["AllowBackorderPartAllocation"].ToString() == "0")
                    {
                        DataRow dr = table.Rows.Find(e.Value);
                        if (dr != null && dr["Total_Parts_Short"] != DBNull.Value && Convert.ToDouble(dr["Total_Parts_Short"]) > 0)
                        {
                            lblError.Visible = true;
                            lblError.Text = (HttpContext.GetGlobalResourceObject("_Default", "_ChangesinScheduledStartEnd_") as string) + Convert.ToString(dr["order"]) + HttpContext.GetGlobalResourceObject("_Default", "_OrderisHavingBackOrderPart_");
                            DayPilotScheduler1.Update(lblError.Text, DayPilot.Web.Ui.Enums.CallBackUpdateType.Full);
                            return;
                        }
                    }
                    // The row gets the new dates, and the first pre-edit range is kept in
                    // oldStart/oldEnd unless the row is already "changed" or "today". The table is
                    // then committed and only the scheduler is rebound and updated.
                    if (this.ViewState["EditAllocation"] != null && (bool)this.ViewState["EditAllocation"])
                    {
                        DataRow dr = table.Rows.Find(e.Value);
                        if (dr != null)
                        {
                            dr["start"] = e.NewStart;
                            dr["end"] = e.NewEnd;
                            if (!dr["status"].ToString().Equals("changed") && !dr["status"].ToString().Equals("today"))
                            {
                                dr["oldStart"] = e.OldStart;
                                dr["oldEnd"] = e.OldEnd;
                                dr["status"] = "changed";
                            }
                            table.AcceptChanges();
                        }
                        DayPilotScheduler1.DataBind();
                        DayPilotScheduler1.Update();
                    }
            }
        }
        catch (Exception exception)
        {
            if (LogUtility.EnableExceptionLog == true)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                //Below line is specifically added for Sqlexception.
                string exceptioninfo = LogUtility.GetSerializedData(exception);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput,
                    "", System.Convert.ToString(exception.Message),
                    System.Convert.ToString(exception.StackTrace), exceptioninfo);
            }
            throw;
        }
    }
    /// <summary>
    /// Runs for each event while the scheduler renders. When weekend allocation is off, an event
    /// that starts on a weekend day has right-click, resize, move and click turned off, so it
    /// cannot be edited on the client. Only the start day is checked.
    /// </summary>
    protected void DayPilotScheduler1_BeforeEventRender(object sender, DayPilot.Web.Ui.Events.BeforeEventRenderEventArgs e)
    {
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE") == false)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "window.parent.location.reload(true);window.close();", true);
            }
            else
            {
                currentUser = Convert.ToString(Session["CURRENT_USER"]);
                
                if (htAppSetting["AllocationOnWeekend"].ToString() != "1")
                {
                    DateTime start = e.Start;
                    if (checkIsWeekend(Convert.ToString(start.DayOfWeek)))
                    {
                        e.EventRightClickEnabled = false;
                        e.EventResizeEnabled = false;
                        e.EventMoveEnabled = false;
                        e.EventClickEnabled = false;
                    }
                }

                // Tag holds the event's tag fields. When any are present, the "toolTip" field
                // becomes the event's tooltip. An empty Tag leaves the default tooltip.
                if (e.Tag.Count != 0)
                {
                    e.ToolTip = e.Tag["toolTip"];
                }
            }
        }
        catch (Exception exception)
        {
            if (LogUtility.EnableExceptionLog == true)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                //Below line is specifically added for Sqlexception.
                string exceptioninfo = LogUtility.GetSerializedData(exception);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput,
                    "", System.Convert.ToString(exception.Message),
                    System.Convert.ToString(exception.StackTrace), exceptioninfo);
            }
            throw;
        }
    }
    /// <summary>
    /// Runs for each time cell and sets its background colour. The page fields shiftStart,
    /// shiftEnd, blnNextDay and prevDayShiftEnd are written here and read later in the same call.
    /// blnNextDay keeps the previous cell's value whenever the shift block is skipped.
    /// </summary>
    protected void DayPilotScheduler1_BeforeCellRender(object sender, DayPilot.Web.Ui.Events.BeforeCellRenderEventArgs e)
    {
        // AdjDayShift has three states. Empty means no adjustment. "true" means the same overnight
        // shift also ran the day before. "false" means the previous day's shift was different.
        string AdjDayShift = "";
        
        try
        {
            if (Session["SESSION_IS_ALIVE"] == null || Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE") == false)
            {
                // Unlike the other handlers, this timeout script reloads the opener window rather
                // than the parent.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Timeout", "opener.location.reload(true);window.close();", true);
            }
            else
            {
                currentUser = Convert.ToString(Session["CURRENT_USER"]);
                //Calculate no. of Days between from date and current cell date
                TimeSpan ts = e.Start - fromDate;
                // ts.Days is the whole number of days from fromDate to the cell, truncated. It
                // picks the entry in weeklyShifts split on '~', where each entry reads
                // "start-end". For example, with fromDate on Monday, a Wednesday 10:00 cell gives
                // ts.Days = 2, which is the third entry.
                if (Session["SESSION_IS_ALIVE"] != null)
                {
                    // A cell before fromDate gives a negative day count and skips the shift
                    // calculation, so the shift fields keep their earlier values.
                    if (ts.Days >= 0 && weeklyShifts.Length >= ts.Days)
                    {
                        string strShift = weeklyShifts.Split('~')[ts.Days];
                        // Each time of day is parsed onto the cell's date, so both ends first fall
                        // on the same calendar day, even for an overnight shift.
                        shiftStart = Convert.ToDateTime(e.Start.ToShortDateString() + " " + weeklyShifts.Split('~')[ts.Days].Split('-')[0]);
                        shiftEnd = Convert.ToDateTime(e.Start.ToShortDateString() + " " + weeklyShifts.Split('~')[ts.Days].Split('-')[1]);

                        // A shift whose end time is earlier than its start runs into the next day,
                        // so 24 hours are added to its length. For example, "22:00-06:00" gives
                        // -16 hours, which becomes 8, so endDate lands on 06:00 of the next day.
                        string shifttotHrs = shiftEnd.Subtract(shiftStart).TotalHours.ToString();
                        double totalHours = Convert.ToDouble(shifttotHrs);
                        if (totalHours < 0)
                            totalHours += 24;

                        // startDate is parsed again from the entry, and endDate is found by adding
                        // the corrected length. This moves the end of an overnight shift onto the
                        // next date.
                        DateTime startDate = Convert.ToDateTime(e.Start.ToShortDateString() + " " + weeklyShifts.Split('~')[ts.Days].Split('-')[0]);
                        DateTime endDate = startDate.AddHours(totalHours);

                        shiftStart = startDate;
                        shiftEnd = endDate;

                        blnNextDay = false;

                        // The shift counts as overnight exactly when the end date differs from the
                        // start date.
                        if (startDate.ToShortDateString() != endDate.ToShortDateString())
                            blnNextDay = true;

                        if (blnNextDay == true)
                        {
                            // After the first day, an overnight shift equal to the previous day's
                            // entry carries over into this day's early hours. For example,
                            // "22:00-06:00" on both Monday and Tuesday gives AdjDayShift "true",
                            // and prevDayShiftEnd takes the previous entry's end time on the
                            // previous date.
                            if (fromDate.ToShortDateString() != e.Start.ToShortDateString())
                            {
                                if (strShift == weeklyShifts.Split('~')[ts.Days - 1])
                                {
                                    AdjDayShift = "true";
                                    prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + weeklyShifts.Split('~')[ts.Days - 1].Split('-')[1]);
                                }
                            }
                            else if (strShift == prevDayShift) // Applicable for day1 of global shift.
                            {
                                // On the first day there is no earlier entry in weeklyShifts, so
                                // the field prevDayShift stands in for the day before. The end
                                // time of its first '~' entry is used.
                                AdjDayShift = "true";
                                prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + prevDayShift.Split('~')[0].Split('-')[1]);
                            }
                        }
                        else
                        {
                            // For a same-day shift that differs from the previous day's entry,
                            // AdjDayShift becomes "false" and prevDayShiftEnd holds the previous
                            // entry's end time on the previous date.
                            if (fromDate.ToShortDateString() != e.Start.ToShortDateString())
                            {
                                if (strShift != weeklyShifts.Split('~')[ts.Days - 1])
                                {
                                    AdjDayShift = "false";
                                    prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + weeklyShifts.Split('~')[ts.Days - 1].Split('-')[1]); 
                                }
                            }
                            else if (strShift != prevDayShift) // Applicable for day1 of global shift.
                            {
                                AdjDayShift = "false";
                                prevDayShiftEnd = Convert.ToDateTime(e.Start.AddDays(-1).ToShortDateString() + " " + prevDayShift.Split('~')[0].Split('-')[1]);
                            }
                        }
                    }

                    // Same-day shift: the cell starts grey (#E0E0E0). Green (#669933) is used only
                    // when AppSettings "ShiftHours" is "1" and strShiftHours is longer than three
                    // characters. Otherwise cells stay grey.
                    if (!blnNextDay)
                    {
                        e.BackgroundColor = "#E0E0E0";
                        if (AdjDayShift == "false")
                        {

                            // Only the time of prevDayShiftEnd is used, placed on the cell's own
                            // date. Cells earlier than that time are marked as the tail of the
                            // previous day's shift.
                            if (e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + prevDayShiftEnd.ToShortTimeString())) < 0)
                            {
                                //Adjusting day shift, give diffrent color.
                                if (Convert.ToString(AppSettings["ShiftHours"]) == "1" && strShiftHours.Length > 3)
                                {
                                    e.BackgroundColor = "#669933"; // Previous day adjusting shift.
                                }
                            }
                        }
                        // Taking one minute off shiftStart makes the start inclusive under a
                        // strict greater-than, while the end stays exclusive. With an 08:00-17:00
                        // shift, an 08:00 cell passes (08:00 > 07:59) and a 17:00 cell does not.
                        if (e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString())) > 0 &&
                                     e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.ToShortTimeString())) < 0)
                        {
                            //Shift Exists
                            if (e.Start >= shiftStart.AddMinutes(-1) && e.Start <= shiftEnd && Convert.ToString(AppSettings["ShiftHours"]) == "1" && strShiftHours.Length > 3)
                            {
                                e.BackgroundColor = "#669933";
                            }
                        }
                    }
                    else
                    {
                        // Overnight shift: cells in the daytime gap between the end and the start
                        // fall into the empty block and stay grey. For a 22:00-06:00 shift, a
                        // 10:00 cell is at or before 21:59 and at or after 06:00, so it stays
                        // grey. Cells at 23:00 or 03:00 go to the else branch and can turn green.
                        e.BackgroundColor = "#E0E0E0";
                        if (e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString())) <= 0 && e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.ToShortTimeString())) >= 0)
                        {
                        }
                        else
                        {
                            if (AdjDayShift == "true")
                            {
                                if (Convert.ToString(AppSettings["ShiftHours"]) == "1" && strShiftHours.Length > 3)
                                {
                                    e.BackgroundColor = "#669933";//Next day shift
                                }

                            }
                            else if (e.Start >= shiftStart.AddMinutes(-1) && e.Start <= shiftEnd && Convert.ToString(AppSettings["ShiftHours"]) == "1" && strShiftHours.Length > 3)
                            {
                                e.BackgroundColor = "#669933";
                            }
                        }
                    }

                    // The lunch window uses the same inclusive-start, exclusive-end test and runs
                    // after the shift colouring, so it overrides it. This test reads the ShftHrs
                    // query parameter directly. Without that parameter, the ToString call throws,
                    // and the catch logs the exception and rethrows it.
                    if (e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + lunchStart.AddMinutes(-1).ToShortTimeString())) > 0 && e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + lunchEnd.ToShortTimeString())) < 0)
                    {
                        //Lunch Bk.
                        e.BackgroundColor = "lightgray";
                        if (Convert.ToString(AppSettings["ShiftHours"]) == "1" && Page.Request.QueryString["ShftHrs"].ToString().Length > 3 )
                        {
                            e.BackgroundColor = "#669933";
                        }
                    }
                    // In this final pass, same-day shifts (unless AdjDayShift is "false") put
                    // cells before the shift start, or after its last minute, back to grey. This
                    // overrides lunch colouring outside the shift. With 08:00-17:00, both 07:30
                    // and 17:00 end up grey.
                    if (!blnNextDay)
                    {
                        if (AdjDayShift != "false")
                        {
                            if (e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString())) < 0 || e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.AddMinutes(-1).ToShortTimeString())) > 0)
                                e.BackgroundColor = "#E0E0E0";
                        }
                    }
                    else
                    {
                        // For an overnight shift, a cell that is both before the start minus a
                        // minute and after the end minus a minute lies in the daytime gap. With
                        // 22:00-06:00, a 10:00 cell is reset to grey here.
                        if (e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftStart.AddMinutes(-1).ToShortTimeString())) < 0 && e.Start.CompareTo(Convert.ToDateTime(e.Start.ToShortDateString() + " " + shiftEnd.AddMinutes(-1).ToShortTimeString())) > 0)
                            e.BackgroundColor = "#E0E0E0";
                    }
                }
                    #region Leave, holidays and days off
                    //Leaves
                    bool result = false;
                    // Employee leave: every row of the first leave table is passed to
                    // CheckIfHoliday with the cell's date. On a match the cell finishes pink
                    // (#ffd0d7), because that assignment comes last.
                    if (dsEmpLeaves != null)
                    {
                        if (dsEmpLeaves.Tables.Count >= 1)
                        {
                            DataRow[] drHoliday = dsEmpLeaves.Tables[0].Select();
                            result = CheckIfHoliday(Convert.ToDateTime(e.Start.Date), drHoliday);
                            if (result)
                            {
                                if (Convert.ToString(AppSettings["ShiftHours"]) == "1" && Page.Request.QueryString["ShftHrs"].ToString().Length > 3)
                                {
                                    e.BackgroundColor = "#669933";
                                }
                                e.BackgroundColor = "#ffd0d7";
                            }
                        }
                    }



                    //ORGANISATION LEAVE
                    if (dsOrganisationLeave != null)
                    {
                        if (dsOrganisationLeave.Tables.Count >= 1)
                        {
                            // Each organisation holiday row lists service centres separated by
                            // commas. For each centre a one-row table is built and matched against
                            // the Service_Center_Code of every mechanic in objDS. For example,
                            // "C1,C2" gives two one-row tables. Any match whose holiday covers the
                            // cell date turns the cell pink.
                            if (dsOrganisationHoliday.Tables[0].Rows.Count > 0)
                            {
                                for (int j = 0; j < dsOrganisationHoliday.Tables[0].Rows.Count; j++)
                                {
                                    string Centre = dsOrganisationHoliday.Tables[0].Rows[j]["ServiceCenter"].ToString();
                                    string[] Centres = Centre.Split(',');
                                    for (int k = 0; k < Centres.Length; k++)
                                    {
                                        DataTable dtHoliday = new DataTable();

                                        dtHoliday.Columns.Add("Holiday_ID", typeof(string));
                                        dtHoliday.Columns.Add("Holiday_FromDate", typeof(string));
                                        dtHoliday.Columns.Add("Holiday_ToDate", typeof(string));
                                        dtHoliday.Columns.Add("ServiceCenter", typeof(string));

                                        DataRow newRow = dtHoliday.NewRow();
                                        newRow["Holiday_ID"] = Convert.ToString(dsOrganisationHoliday.Tables[0].Rows[j]["Holiday_ID"]);
                                        newRow["Holiday_FromDate"] = Convert.ToString(dsOrganisationHoliday.Tables[0].Rows[j]["Holiday_FromDate"]);
                                        newRow["Holiday_ToDate"] = Convert.ToString(dsOrganisationHoliday.Tables[0].Rows[j]["Holiday_ToDate"]);
                                        newRow["ServiceCenter"] = Convert.ToString(Centres[k]);
                                        dtHoliday.Rows.Add(newRow);

                                        // objDS is loaded for fromDate's month only when it is
                                        // null or has no tables. Later cells and loops reuse the
                                        // loaded data.
                                        if (objDS == null || objDS.Tables.Count == 0)
                                            GetAssignmentsForMechanic(fromDate.Month);

                                        foreach (DataRow drMechanic in objDS.Tables[0].Rows)
                                        {
                                            // Single quotes in the code are doubled so the
                                            // DataTable.Select filter still parses. The code is
                                            // trimmed before the comparison.
                                            DataRow[] drHolidays = dtHoliday.Select("ServiceCenter ='" + Convert.ToString(drMechanic["Service_Center_Code"]).Trim().Replace("'", "''") + "'");

                                            result = CheckIfHoliday(e.Start.Date, drHolidays);
                                            if (result)
                                            {
                                                e.BackgroundColor = "#ffd0d7";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // shiftWeekOf is searched for the cell's day name, such as "Sunday". Because
                    // this runs last, a match overrides every earlier colour with #c7c7c7. An
                    // empty string means there is no weekly day off.
                    if (shiftWeekOf != string.Empty && shiftWeekOf.IndexOf(Convert.ToString(e.Start.DayOfWeek)) > -1)
                    {
                        e.BackgroundColor = "#c7c7c7";
                    }
                    #endregion
            }
        }
        catch (Exception exception)
        {
            // Any failure while rendering a cell, including a bad shift string that
            // Convert.ToDateTime cannot parse, is logged here when logging is enabled and then
            // rethrown.
            if (LogUtility.EnableExceptionLog == true)
            {
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                //Below line is specifically added for Sqlexception.
                string exceptioninfo = LogUtility.GetSerializedData(exception);
                LogUtility.AddLogDetails(System.Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput,
                    "", System.Convert.ToString(exception.Message),
                    System.Convert.ToString(exception.StackTrace), exceptioninfo);
            }
            throw;
        }
    }
}
