/*
 * Saves the allocation scheduler grid. It walks the rows of the page's `table` whose status is
 * non-empty, allocating segments marked "today" and reallocating or resizing those marked
 * "changed", then deallocates every row held in the session's "Deallocated" table. Each order
 * string of the form "order-segment" is split, and the first row of CheckSegmentStatus decides two
 * things: whether a credit or estimate block aborts the save, and whether the segment status (5 or
 * 15) lets the backend change it. Each successful action appends a '~'-delimited, '#'-terminated
 * entry to hdnAlloc, hdnRealloc or hdnDealloc, records the change through AddRecentSOS and, when
 * the resource has a device token, stores and may send a push notification. Refusals collect in
 * strMessage; when none were collected, an emitted script hands the three strings to the parent
 * window's AllocateResource, otherwise lblErrorMessage shows the messages.
 */
using MELNELIN.eService.eScheduler;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;


using System.Diagnostics;
using eInfra.MailDetailsAdapter;
using eInfra.PushNotification;
using eInfra.Logging;


public partial class eScheduler_Allocation1 : BasePage
{
    #region ButtonEvents

    #region btnSave_Click
    /// <summary>
    /// Runs the whole save on postback; it reads page-level state (strCompanyName, strResourceID,
    /// strOldResource, the old-date fields, `table`) that must already be populated for the current
    /// resource.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Set first so the trace log and the exception log in the catch block both report the same
        // method name.
        methodName = className + ".btnSave_Click";
        try
        {
            // Convert.ToString turns a missing session user into an empty string instead of
            // throwing, so tracing and logging still get a value.
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            // Tracing happens only when logging is globally enabled and this user is selected for
            // trace logging; the flag is reused at the end to write the matching end entry.
            bool log_enableTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR);
            if (log_enableTrace)
            {
                methodInput = "Parameters - Username: " + currentUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_START, source, methodInput, "", "", "", "");
            }

            // The save runs only when the session flag is exactly "TRUE"; otherwise nothing is
            // saved, no message is shown, and control drops straight to the end-trace logging.
            if (Session["SESSION_IS_ALIVE"] != null && Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                #region Global veriable declarations

                Hashtable htDeviceId = null;
                string strMessage = string.Empty;
                int i = 0;
                int iRetVal = 0;
                double dHours = 0;
                string strAlloc = "", strRealloc = "", strDealloc = "";
                // The three hidden fields are emptied so that each Save starts from empty action
                // strings; the loops below only ever append to them.
                hdnAlloc.Value = "";
                hdnDealloc.Value = "";
                hdnRealloc.Value = "";
                string strError = string.Empty;
                string user = Session["CURRENT_USER"].ToString();
                // Cleared so that a Save with no new allocations leaves no stale line-number map;
                // it is set again only when an allocation succeeds.
                Session["lsthdnAlloc"] = null;


                #endregion

                // Only rows with a pending action are visited; a row whose status is set to empty
                // after a successful backend call is skipped on later saves.
                DataRow[] dr = table.Select("status <>''");

                ResourceAllocSchedularManager objResourceAllaocScheduleManager = new ResourceAllocSchedularManager();
                ResourceAllocSchedularDAL obj = new ResourceAllocSchedularDAL();

                // Keyed by "order-segment" with the segment parsed as an integer; each value is a
                // comma-terminated list of the line numbers assumed for allocations to that
                // segment, e.g. "1001-3" -> "30,40,".
                Dictionary<string, string> dctMaxLineNo = new Dictionary<string, string>();
                DataSet dstCheckTaskStarted = null;
                // Becomes true only when a stopped task's approval or status blocks a resize; it
                // selects which suffix is appended to the error text at the end.
                bool bRestrictSave = false;
                // Keeps the "completed order" message from being added twice for the same
                // order-segment within the grid loop.
                List<string> lstCompleteSSMessage = new List<string>();
                // Read once as a lowercased string and passed unchanged to every allocate,
                // reallocate and deallocate call.
                string updateTochpah = System.Convert.ToString(htAppSetting["UpdateTechnicianInERP"]).ToLower();
                for (int j = 0; j < dr.Length; j++)
                {
                    // An order such as "1001-03" gives strtemp[0] = "1001" and strtemp[1] = "03";
                    // where strtemp[1] is parsed as an integer it becomes 3, and a non-numeric
                    // value throws and ends in the catch block.
                    string[] strtemp = dr[j]["order"].ToString().Split('-');

                    ServiceOrderSegmentManager objSOSegManager = new ServiceOrderSegmentManager();
                    // The segment's service office becomes strServiceCenter; the deallocation loop
                    // below does not set it, so it reuses whatever value the last grid row left
                    // here.
                    objServiceOrdSegDetails = objSOSegManager.GetServiceOrderSegmentDetails(strCompanyName, strtemp[0],
                           Int32.Parse(strtemp[1].Trim()), "");
                    strServiceCenter = objServiceOrdSegDetails.ServiceOfficeID.Trim();

                    DateTime Start, End;
                    Start = Convert.ToDateTime(dr[j]["start"].ToString());
                    End = Convert.ToDateTime(dr[j]["end"].ToString());
                    // Booked duration in fractional hours, e.g. start 09:00 and end 11:30 give
                    // 2.5.
                    dHours = End.Subtract(Start).TotalHours;

                    int iMaxLine = 0;
                    // The maximum assignment line is read before allocating, and the new line is
                    // taken to be this value plus 10, e.g. 20 -> 30.
                    iMaxLine = obj.GetMaxAssignmentLine(strCompanyName, strServiceCenter, strtemp[0], "");

                    DataSet objSegmentDetails = null;
                    // Every later check reads Tables[0].Rows[0] of this result, so an order with
                    // no status row throws here and ends in the catch block.
                    objSegmentDetails = objResourceAllaocScheduleManager.CheckSegmentStatus(strCompanyName, strtemp[0],
                        strtemp[1], "");

                    // "today" rows are new allocations for the current resource.
                    if (dr[j]["status"].ToString().Equals("today"))
                    {
                        // A credit block aborts the whole save: rows already sent to the backend
                        // stay saved, but AcceptChanges, the deallocation loop and the script
                        // output are skipped.
                        if (objSegmentDetails.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() == "Yes")
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForCreditMsg_") as string + " " + strtemp[0] + "-" + strtemp[1] + ".";
                            return;
                        }
                        if (objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() == "Yes"
                            || objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() == "Yes")
                        {
                            lblErrorMessage.Visible = true;
                            lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimateMsg_") as string + " " + strtemp[0] + "-" + strtemp[1] + ".";
                            return;
                        }
                        // Only segment statuses 15 and 5 may be allocated; any other status gets
                        // the completed-order message in the else branch.
                        if (objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15"
                    || objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                        {
                            if (objSegmentDetails.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() != "Yes"
                                && objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() != "Yes"
                            && objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() != "Yes")
                            {
                                //Go to backend for allocation
                                i = iMaxLine;
                                // The allocation uses the local Start and End as shown in the grid
                                // together with the computed hours, and passes two empty strings
                                // for the optional arguments.
                                objResourceAllaocScheduleManager.AllocateServiceSegment(strCompanyName, strServiceCenter, strtemp[0],
                                    Int32.Parse(strtemp[1].Trim()), strResourceID, Start, End, dHours, string.Empty,string.Empty, updateTochpah);

                                // Clearing the status marks the row as done, so the next Save's
                                // status filter will not allocate it again.
                                dr[j]["status"] = string.Empty;
                                // The first allocation of an order-segment adds an entry
                                // "order-segment~resource~line#" to hdnAlloc, e.g.
                                // "1001-3~R1~30#"; later allocations of the same segment only
                                // extend the dictionary's line list.
                                if (!dctMaxLineNo.ContainsKey(strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim())))
                                {
                                    hdnAlloc.Value = hdnAlloc.Value + strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim()) + "~" + strResourceID.Trim() + "~" + (i + 10).ToString() + "#";
                                    dctMaxLineNo.Add(strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim()), (i + 10).ToString() + ",");
                                }
                                else
                                {
                                    // Appends the next assumed line number to the existing comma
                                    // list for this segment.
                                    dctMaxLineNo[strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim())] = dctMaxLineNo[strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim())] + (i + 10).ToString() + ",";
                                }
                                if (dctMaxLineNo != null)
                                {
                                    // Stores the map so the whole set of allocated line numbers
                                    // per segment is available from the session after this
                                    // postback.
                                    Session["lsthdnAlloc"] = dctMaxLineNo;
                                }

                                 // Records the allocation with its positive duration in hours.
                                 AddRecentSOS(dr[j]["order"].ToString(), "Allocated", dHours, strResourceID);

                                strAlloc = strAlloc + dr[j]["order"].ToString() + ",";
                                // The single reallocation line number that "changed" rows store in
                                // the session is cleared, so it does not linger after a new
                                // allocation.
                                Session["RedeallocLineNoValue"] = null;
                                //Send Push Notifications
                                htDeviceId = objResourceAllaocScheduleManager.GetDeviceId(strResourceID, strCompanyName);


                                // A notification is recorded only when the device lookup returns
                                // both a token and a device type for the resource.
                                if (htDeviceId != null && htDeviceId.Contains("DeviceToken") && htDeviceId.Contains("DeviceType"))
                                {

                                    // The notification details are saved whether or not sending is
                                    // switched on; the line passed is the iMaxLine read before
                                    // allocating.
                                    objResourceAllaocScheduleManager.SavePushNotificationDetails(strResourceID, strCompanyName, strServiceCenter, strtemp[0].ToString(), strtemp[1].ToString(), Convert.ToString(iMaxLine), "");

                                    // The actual push goes out only when the PushNotifications
                                    // setting is "true", compared case-insensitively.
                                    if (Convert.ToString(htAppSetting["PushNotifications"]).ToLower() == "true")
                                    {

                                        // The device type is compared case-sensitively, so only
                                        // exactly "ios" or "android" sends; any other value sends
                                        // nothing.
                                        if (htDeviceId["DeviceType"].ToString() == "ios")
                                        {
                                            // Times are sent as local "yyyy-MM-ddTHH:mm:ss"
                                            // without an offset, and the acting user is
                                            // lowercased.
                                            PushNotification.pushMessage(htDeviceId["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter,
                                            strtemp[0], strtemp[1], "Alloc", Start.ToString("yyyy-MM-dd'T'HH:mm:ss"), End.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");

                                        }
                                        else if (htDeviceId["DeviceType"].ToString() == "android")
                                        {
                                            PushNotification.pushMessageAndroid(htDeviceId["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter,
                                                    strtemp[0], strtemp[1], "Alloc", Start.ToString("yyyy-MM-dd'T'HH:mm:ss"), End.ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                        }

                                    }

                                }
                            }
                        }
                        else
                        {
                            // For statuses other than 5 and 15, the completed-order message is
                            // added once per order-segment; the key uses the untrimmed segment
                            // text.
                            if (!lstCompleteSSMessage.Contains(strtemp[0] + "-" + strtemp[1]))
                            {
                                strMessage = strMessage + HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string +
                                " " + strtemp[0] + "-" + strtemp[1] + ".";
                                lstCompleteSSMessage.Add(strtemp[0] + "-" + strtemp[1]);
                            }

                        }
                    }
                    // "changed" rows are existing assignments that were moved or resized. This
                    // test is not an else of the "today" branch, but a row has only one status.
                    if (dr[j]["status"].ToString().Equals("changed"))
                    {
                        // All start/stop validation is skipped when ShiftHours is absent; iRetVal
                        // then keeps the value left by the previous grid row.
                        if (BasePage.AppSettings["ShiftHours"] != null)
                        {
                            // A row without stored old times falls back to the page-level old
                            // start and end, so the UTC conversions below always get a date.
                            if (dr[j]["oldStart"] == DBNull.Value || Convert.ToString(dr[j]["oldStart"]) == string.Empty)
                            {
                                dr[j]["oldStart"] = dtOldStartDate;
                                dr[j]["oldEnd"] = dtrOldEndDate;
                            }

                            // With no recorded old resource, the move is treated as staying on the
                            // current resource.
                            if ((strOldResource ?? "") == "")
                            {
                                strOldResource = strResourceID;
                            }

                            // With resizing allowed, CheckTaskStartStopOrders returns a dataset
                            // that distinguishes started and stopped tasks; otherwise the simpler
                            // CheckTaskStarted integer check is used.
                            if (htAppSetting["AllowResizeOrder"].ToString().ToLower() == "true")
                            {
                                #region task start stop validation

                                // Reset per row so a previous row's block or resize text does not
                                // leak into this one.
                                iRetVal = 0;
                                strError = string.Empty;
                                // The old slot is passed in UTC while dHours is the new duration;
                                // the result must contain a table named "StartStop" for the checks
                                // below.
                                dstCheckTaskStarted = objResourceAllaocScheduleManager.CheckTaskStartStopOrders(strCompanyName,
                                    strtemp[0], Int32.Parse(strtemp[1].Trim()), Int32.Parse(dr[j]["lineNo"].ToString().Trim()),
                                    strOldResource, strResourceID,
                                    UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr[j]["oldStart"])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr[j]["oldEnd"])), dHours);
                                if (dstCheckTaskStarted != null && dstCheckTaskStarted.Tables.Count > 0 && dstCheckTaskStarted.Tables["StartStop"].Rows.Count > 0)
                                {
                                    // Result "1" with action "stop" means a stopped task may be
                                    // resized: its recorded times are moved into the task's own
                                    // time zone before GetBDEForStopOrders is called.
                                    if (Convert.ToString(dstCheckTaskStarted.Tables["StartStop"].Rows[0]["Result"]) == "1" && Convert.ToString(dstCheckTaskStarted.Tables["StartStop"].Rows[0]["Action"]) == "stop")
                                    {
                                        if (dstCheckTaskStarted.Tables[0].Rows.Count > 0)
                                        {
                                            TimeSpan tsPC = new TimeSpan();
                                            TimeZoneInfo timeZoneUTC = null;
                                            foreach (DataRow row in dstCheckTaskStarted.Tables[0].Rows)
                                            {
                                                // t_tzon must be a system time zone id; an unknown
                                                // id throws and ends the save in the catch block.
                                                timeZoneUTC = TimeZoneInfo.FindSystemTimeZoneById(Convert.ToString(row["t_tzon"]));

                                                // string.Concat turns DBNull into "", so empty time
                                                // columns are skipped rather than converted.
                                                if (string.Concat(row["t_etim"]) != "")
                                                {
                                                    // The offset is taken at the instant being
                                                    // converted, so daylight saving is respected; e.g.
                                                    // an offset of +5:30 is passed as "5.5".
                                                    tsPC = timeZoneUTC.GetUtcOffset(Convert.ToDateTime(row["t_etim"]));
                                                    row["t_etim"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(row["t_etim"]), Convert.ToString(tsPC.TotalHours));
                                                }
                                                if (string.Concat(row["t_retm"]) != "")
                                                {
                                                    tsPC = timeZoneUTC.GetUtcOffset(Convert.ToDateTime(row["t_retm"]));
                                                    row["t_retm"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(row["t_retm"]), Convert.ToString(tsPC.TotalHours));
                                                }
                                                if (string.Concat(row["t_rstm"]) != "")
                                                {
                                                    tsPC = timeZoneUTC.GetUtcOffset(Convert.ToDateTime(row["t_rstm"]));
                                                    row["t_rstm"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(row["t_rstm"]), Convert.ToString(tsPC.TotalHours));
                                                }
                                                if (string.Concat(row["t_stim"]) != "")
                                                {
                                                    tsPC = timeZoneUTC.GetUtcOffset(Convert.ToDateTime(row["t_stim"]));
                                                    row["t_stim"] = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(row["t_stim"]), Convert.ToString(tsPC.TotalHours));
                                                }
                                            }

                                            System.DateTime Start_UTC;
                                            System.DateTime Start_TSZ;
                                            System.DateTime End_UTC;
                                            System.DateTime End_TSZ;

                                            // Uses the time zone of the last task row converted
                                            // above. Start goes user-local -> UTC -> task zone,
                                            // e.g. 10:00 in a UTC+1 user zone is 09:00 UTC and
                                            // 04:00 in a zone at -5.
                                            tsPC = timeZoneUTC.GetUtcOffset(Convert.ToDateTime(Start));
                                            Start_UTC = UserTimeZone.ToUniversalTime(Start);
                                            Start_TSZ = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(Start_UTC), Convert.ToString(tsPC.TotalHours));

                                            tsPC = timeZoneUTC.GetUtcOffset(Convert.ToDateTime(End));
                                            End_UTC = UserTimeZone.ToUniversalTime(End);
                                            End_TSZ = UserTimeZone.ToLocalTimeByOffset(Convert.ToDateTime(End_UTC), Convert.ToString(tsPC.TotalHours));

                                            // Receives the dataset whose time columns were
                                            // converted above, together with the new slot in the
                                            // task's zone.
                                            GetBDEForStopOrders(dstCheckTaskStarted, strCompanyName, Start_TSZ, End_TSZ);

                                            // iRetVal stays 0 so the reallocation below proceeds,
                                            // and strError carries this text into
                                            // ReallocateResizeServiceSegment.
                                            iRetVal = 0;
                                            strError = "Stopped order resized";
                                            
                                        }
                                    }
                                    else if (Convert.ToString(dstCheckTaskStarted.Tables["StartStop"].Rows[0]["Result"]) == "1" && Convert.ToString(dstCheckTaskStarted.Tables["StartStop"].Rows[0]["Action"]) == "start")
                                    {
                                        // A started task can be resized; only the text handed to
                                        // the resize call differs from the stopped case.
                                        iRetVal = 0;
                                        strError = "Started order resized";
                                    }
                                    else if (Convert.ToString(dstCheckTaskStarted.Tables["StartStop"].Rows[0]["Result"]) == "0" && Convert.ToString(dstCheckTaskStarted.Tables["StartStop"].Rows[0]["Action"]) == "stop")
                                    {
                                        if (dstCheckTaskStarted.Tables[1].Rows.Count > 0)
                                        {
                                            // Each blocking case restores the old start and end in
                                            // the grid row, sets iRetVal to 1 so no reallocation
                                            // happens, and sets bRestrictSave for the final
                                            // suffix.
                                            if (Convert.ToString(dstCheckTaskStarted.Tables[1].Rows[0]["approv"]) == "1")
                                            {
                                                iRetVal = 1;
                                                dr[j]["start"] = dr[j]["oldStart"];
                                                dr[j]["end"] = dr[j]["oldEnd"];
                                                bRestrictSave = true;
                                                strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Approve_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                                   + "). ";
                                            }
                                            else if (Convert.ToString(dstCheckTaskStarted.Tables[1].Rows[0]["status"]) == "3")
                                            {
                                                iRetVal = 1;
                                                dr[j]["start"] = dr[j]["oldStart"];
                                                dr[j]["end"] = dr[j]["oldEnd"];
                                                bRestrictSave = true;
                                                strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Administered_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                                   + "). ";
                                            }
                                            else if (Convert.ToString(dstCheckTaskStarted.Tables[1].Rows[0]["status"]) == "4")
                                            {
                                                iRetVal = 1;
                                                dr[j]["start"] = dr[j]["oldStart"];
                                                dr[j]["end"] = dr[j]["oldEnd"];
                                                bRestrictSave = true;
                                                strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Review_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                                   + "). ";
                                            }
                                            else if (Convert.ToString(dstCheckTaskStarted.Tables[1].Rows[0]["status"]) == "5")
                                            {
                                                iRetVal = 1;
                                                dr[j]["start"] = dr[j]["oldStart"];
                                                dr[j]["end"] = dr[j]["oldEnd"];
                                                bRestrictSave = true;
                                                strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskApprovAdminReviewProcess_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Process_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                                   + "). ";
                                            }
                                        }

                                    }
                                    else if (objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "20" && iRetVal == 0)
                                    {
                                        if (!lstCompleteSSMessage.Contains(strtemp[0] + "-" + strtemp[1]))
                                        {
                                            strMessage = strMessage + HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string +
                                           " " + strtemp[0] + "-" + strtemp[1] + ".";
                                            lstCompleteSSMessage.Add(strtemp[0] + "-" + strtemp[1]);
                                        }
                                    }
                                }

                                #endregion
                            }
                            else
                            {
                                #region task start stop validation

                                // Without resizing, any non-zero return means the task has already
                                // started or stopped and the change is refused.
                                iRetVal = objResourceAllaocScheduleManager.CheckTaskStarted(strCompanyName,
                                    strtemp[0], Int32.Parse(strtemp[1].Trim()), Int32.Parse(dr[j]["lineNo"].ToString().Trim()),
                                    strOldResource, strResourceID,
                                    UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr[j]["oldStart"])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr[j]["oldEnd"])), dHours);
                                #endregion
                            }

                            // For a completed segment (status 20) that failed the check, only the
                            // completed-order message is added, without the started/stopped text
                            // below.
                            if (objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "20" && iRetVal != 0)
                            {
                                if (!lstCompleteSSMessage.Contains(strtemp[0] + "-" + strtemp[1]))
                                {
                                    strMessage = strMessage + HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string +
                                   " " + strtemp[0] + "-" + strtemp[1] + ".";
                                    lstCompleteSSMessage.Add(strtemp[0] + "-" + strtemp[1]);
                                }
                            }
                            // In the non-resize path a refused change is reverted in the grid
                            // here; the resize path reverted its blocked rows inside the approval
                            // checks above.
                            if (iRetVal != 0 && objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() != "20"
                                && htAppSetting["AllowResizeOrder"].ToString().ToLower() == "false")
                            {
                                dr[j]["start"] = dr[j]["oldStart"];
                                dr[j]["end"] = dr[j]["oldEnd"];

                                // The state is read from the thirteenth column by position, so the
                                // column order of `table` matters: "50" gives the stopped wording,
                                // while "40" and any other value give the started wording.
                                if (dr[j][12].ToString() == "40")
                                {
                                    strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                   + "). ";
                                }
                                else if (dr[j][12].ToString() == "50")
                                {
                                    strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                   + "). ";
                                }
                                else
                                {
                                    strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + dr[j]["order"].ToString() + " (" + Start.ToShortDateString()
                                   + "). ";
                                }
                            }

                            // Credit and estimate blocks also abort changed rows, with the same
                            // partial-save effect as for allocations.
                            if (objSegmentDetails.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() == "Yes")
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForCreditMsg_") as string + " " + strtemp[0] + "-" + strtemp[1] + ".";
                                return;
                            }
                            if (objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() == "Yes"
                                || objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() == "Yes")
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimateMsg_") as string + " " + strtemp[0] + "-" + strtemp[1] + ".";
                                return;
                            }

                            // The line being reallocated and its old slot are kept in the session,
                            // with times formatted "dd-MMM-yyyy h:mm:ss tt"; a non-integer lineNo
                            // throws.
                            Session["RedeallocLineNoValue"] = Int32.Parse(dr[j]["lineNo"].ToString().Trim());
                            Session["oldStart"] = Convert.ToDateTime(dr[j]["oldStart"]).ToString("dd-MMM-yyyy h:mm:ss tt").Trim();
                            Session["oldEnd"] = Convert.ToDateTime(dr[j]["oldEnd"]).ToString("dd-MMM-yyyy h:mm:ss tt").Trim();
                        }
                        

                        // Reached for changed rows that passed validation, and also when
                        // ShiftHours is absent and iRetVal is still 0 from the start or from an
                        // earlier row.
                        if (iRetVal == 0)
                        {
                            // Repeats the block checks because, when ShiftHours is absent, the
                            // checks inside that branch never ran.
                            if (objSegmentDetails.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() == "Yes")
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForCreditMsg_") as string + " " + strtemp[0] + "-" + strtemp[1] + ".";
                                return;
                            }
                            if (objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() == "Yes"
                                || objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() == "Yes")
                            {
                                lblErrorMessage.Visible = true;
                                lblErrorMessage.Text = HttpContext.GetGlobalResourceObject("_Default", "_BlockForEstimateMsg_") as string + " " + strtemp[0] + "-" + strtemp[1] + ".";
                                return;
                            }
                            // As with allocation, only statuses 15 and 5 reach the backend; other
                            // statuses fall to the status messages below.
                            if (objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15"
                        || objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                            {
                                if (objSegmentDetails.Tables[0].Rows[0]["BlockedForCreditHdr"].ToString() != "Yes"
                                    && objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateHdr"].ToString() != "Yes"
                                && objSegmentDetails.Tables[0].Rows[0]["BlockedForEstimateSeg"].ToString() != "Yes")
                                {
                                    //Go to backend for reallocation

                                    if (htAppSetting["AllowResizeOrder"].ToString().ToLower() == "true")
                                    {
                                        // The resize call gets the new slot both as local values
                                        // and as UTC, the old slot as UTC, and strError; the
                                        // current resource is passed as both the old and the new
                                        // resource.
                                        objResourceAllaocScheduleManager.ReallocateResizeServiceSegment(strCompanyName, strtemp[0], Int32.Parse(strtemp[1].Trim()),
                                    Int32.Parse(dr[j]["lineNo"].ToString().Trim()), strResourceID, strResourceID, Start, End, dHours,
                                    UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr[j]["oldStart"])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(dr[j]["oldEnd"])),
                                    UserTimeZone.ToUniversalTime(Start),
                                    UserTimeZone.ToUniversalTime(End), updateTochpah, strError); 
                                    }
                                    else
                                    {
                                        // The plain reallocation passes only the local new slot
                                        // and its hours.
                                        objResourceAllaocScheduleManager.ReallocateServiceSegment(strCompanyName, strtemp[0], Int32.Parse(strtemp[1].Trim()),
                                    Int32.Parse(dr[j]["lineNo"].ToString().Trim()), strResourceID, strResourceID, Start, End, dHours, updateTochpah);   
                                    }
                                    
                                    dr[j]["status"] = string.Empty;
                                    // Entry format
                                    // "order-segment~resource~lineNo~ReallocMail~FailureReallocMail~oldResource#",
                                    // consumed by the parent page's AllocateResource.
                                    hdnRealloc.Value = hdnRealloc.Value + strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim()) + "~" + strResourceID.Trim() + "~" + dr[j]["lineNo"].ToString() + "~" + ReallocMail + "~" + FailureReallocMail + "~" + strOldResource + "#";

                                    // Records the change in duration, new minus old, e.g. old
                                    // 09:00–11:00 (2 h) and new 09:00–12:30 (3.5 h) give 1.5.
                                    AddRecentSOS(dr[j]["order"].ToString(), "Reallocated", dHours - (Convert.ToDateTime(dr[j]["oldEnd"]).Subtract(Convert.ToDateTime(dr[j]["oldStart"])).TotalHours), strResourceID);

                                    strRealloc = strRealloc + dr[j]["order"].ToString() + ",";


                                    //Push notifications for old resource
                                    htDeviceId = objResourceAllaocScheduleManager.GetDeviceId(strOldResource, strCompanyName);

                                    if (htDeviceId != null && htDeviceId.Contains("DeviceToken") && htDeviceId.Contains("DeviceType"))
                                    {
                                        // The line passed is iMaxLine from this row's lookup, not
                                        // the reallocated lineNo.
                                        objResourceAllaocScheduleManager.SavePushNotificationDetails(strOldResource, strCompanyName, strServiceCenter, strtemp[0].ToString(), strtemp[1].ToString(), Convert.ToString(iMaxLine), "");

                                        if (Convert.ToString(htAppSetting["PushNotifications"]).ToLower() == "true")
                                        {

                                            if (htDeviceId["DeviceType"].ToString() == "ios")
                                            {
                                                PushNotification.pushMessage(htDeviceId["DeviceToken"].ToString(), strOldResource, strCompanyName, strServiceCenter,
                                                strtemp[0], strtemp[1], "Dealloc", Convert.ToDateTime(dr[j]["oldStart"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(dr[j]["oldEnd"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");

                                            }
                                            else if (htDeviceId["DeviceType"].ToString() == "android")
                                            {
                                                PushNotification.pushMessageAndroid(htDeviceId["DeviceToken"].ToString(), strOldResource, strCompanyName, strServiceCenter,
                                                        strtemp[0], strtemp[1], "Dealloc", Convert.ToDateTime(dr[j]["oldStart"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(dr[j]["oldEnd"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                            }
                                        }
                                    }

                                    //Push notifications for new resource
                                    htDeviceId = objResourceAllaocScheduleManager.GetDeviceId(strResourceID, strCompanyName);
                                    if (htDeviceId != null && htDeviceId.Contains("DeviceToken") && htDeviceId.Contains("DeviceType"))
                                    {
                                        objResourceAllaocScheduleManager.SavePushNotificationDetails(strResourceID, strCompanyName, strServiceCenter, strtemp[0].ToString(), strtemp[1].ToString(), Convert.ToString(iMaxLine), "");

                                        if (Convert.ToString(htAppSetting["PushNotifications"]).ToLower() == "true")
                                        {
                                            if (htDeviceId["DeviceType"].ToString() == "ios")
                                            {
                                                PushNotification.pushMessage(htDeviceId["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter,
                                                strtemp[0], strtemp[1], "alloc", Start.ToString("yyyy-MM-dd'T'HH:mm:ss"), End.ToString("yyyy-MM-dd'T'HH:mm:ss"),
                                                Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");

                                            }
                                            else if (htDeviceId["DeviceType"].ToString() == "android")
                                            {
                                                PushNotification.pushMessageAndroid(htDeviceId["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter,
                                                    strtemp[0], strtemp[1], "alloc", Start.ToString("yyyy-MM-dd'T'HH:mm:ss"), End.ToString("yyyy-MM-dd'T'HH:mm:ss"),
                                                    Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                            }

                                        }
                                    }
                                }
                            }
                            else
                            {
                                #region Status Condition


                                // Costed (23) and cancelled (35) segments get their own messages,
                                // which are not de-duplicated; any other status gets the completed
                                // message once per order-segment.
                                if (objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "23")
                                {
                                    strMessage = strMessage + HttpContext.GetGlobalResourceObject("_Default", "_RestrictCostedOrder_") as string +
                                    " " + strtemp[0] + "-" + strtemp[1] + ".";
                                }
                                else if (objSegmentDetails.Tables[0].Rows[0]["SegmentStatus"].ToString() == "35")
                                {
                                    strMessage = strMessage + HttpContext.GetGlobalResourceObject("_Default", "_RestrictCancelledOrder_") as string +
                                   " " + strtemp[0] + "-" + strtemp[1] + ".";
                                }
                                else if (!lstCompleteSSMessage.Contains(strtemp[0] + "-" + strtemp[1]))
                                {
                                    strMessage = strMessage + HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string +
                                    " " + strtemp[0] + "-" + strtemp[1] + ".";
                                    lstCompleteSSMessage.Add(strtemp[0] + "-" + strtemp[1]);
                                }


                                #endregion
                            }
                        }
                    }
                }

                // Commits the cleared statuses and reverted times into `table` so the grid
                // reflects them; the early returns for blocked segments skip this.
                table.AcceptChanges();

                //Deallocate
                int iDeallocCount = 0;
                // The session must hold a DataTable under "Deallocated"; a missing entry throws
                // and ends the save in the catch block.
                foreach (DataRow row in ((DataTable)Session["Deallocated"]).Rows)
                {
                    string order = row["order"].ToString();
                    string[] strtemp = order.Split('-');
                    // Status is read per deallocated row, and each check below uses its first row.
                    DataSet objSegmentDetails1 = objResourceAllaocScheduleManager.CheckSegmentStatus(strCompanyName, strtemp[0],
                    strtemp[1], "");
                    // iRetVal carries over from the last grid row.
                    if (BasePage.AppSettings["ShiftHours"] != null)
                    {
                        // The slot being removed is checked in UTC with the same resource as old
                        // and new and zero hours, so only whether its task has started matters.
                        iRetVal = objResourceAllaocScheduleManager.CheckTaskStarted(strCompanyName,
                                   strtemp[0], Int32.Parse(strtemp[1].Trim()), Int32.Parse(row["lineNo"].ToString().Trim()),
                                   strResourceID, strResourceID,
                                    UserTimeZone.ToUniversalTime(Convert.ToDateTime(row["start"])),
                                    UserTimeZone.ToUniversalTime(Convert.ToDateTime(row["end"])), 0);

                        // Unlike the grid loop, this branch does not add the order to the
                        // de-duplication list, so repeated rows for one segment repeat the
                        // message.
                        if (objSegmentDetails1.Tables[0].Rows[0]["SegmentStatus"].ToString() == "20" && iRetVal != 0)
                        {
                            if (!lstCompleteSSMessage.Contains(strtemp[0] + "-" + strtemp[1]))
                            {
                                strMessage = strMessage + HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string +
                               " " + strtemp[0] + "-" + strtemp[1] + ".";
                            }
                        }
                        // Here the wording comes from the segment status (40 started, 50 stopped),
                        // not from a grid column, and the message includes the slot's date.
                        if (iRetVal != 0)
                        {
                            if (objSegmentDetails1.Tables[0].Rows[0]["SegmentStatus"].ToString() == "40")
                            {
                                strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string)) + " " + row["order"].ToString() + HttpContext.GetGlobalResourceObject("_Default", "_ForDate_") + Convert.ToDateTime(row["start"]).ToShortDateString().ToString(
                               ) + ". ";
                            }
                            else if (objSegmentDetails1.Tables[0].Rows[0]["SegmentStatus"].ToString() == "50")
                            {
                                strMessage = strMessage + string.Format(HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStartedfororder_") as string, (HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string)) + " " + row["order"].ToString() + HttpContext.GetGlobalResourceObject("_Default", "_ForDate_") + Convert.ToDateTime(row["start"]).ToShortDateString().ToString(
                               ) + ". ";
                            }
                            else if (objSegmentDetails1.Tables[0].Rows[0]["SegmentStatus"].ToString() != "20")
                            {
                                strMessage = strMessage + HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStarted_") as string + " " + row["order"].ToString() + HttpContext.GetGlobalResourceObject("_Default", "_ForDate_") + Convert.ToDateTime(row["start"]).ToShortDateString().ToString(
                               ) + ". ";
                            }
                        }
                    }

                    // With no block, the entry
                    // "order-segment~resource~start~end~company~DeallocMail~FailureDeallocMail#"
                    // is appended before the status check, so it is added even when the backend
                    // call below is skipped.
                    if (iRetVal == 0)
                    {
                        // Start and end use DateTime.ToString with the server's current culture,
                        // not a fixed format.
                        hdnDealloc.Value = hdnDealloc.Value + strtemp[0] + "-" + Int32.Parse(strtemp[1].Trim()) + "~" + strResourceID.Trim() + "~"
                            + Convert.ToDateTime(row["start"]).ToString() + "~"
                            + Convert.ToDateTime(row["end"]).ToString() + "~" + strCompanyName + "~" + DeallocMail + "~" + FailureDeallocMail + "#";


                        // The backend deallocation happens only for status 15 or 5 and only when a
                        // current user is in the session.
                        if (objSegmentDetails1.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15"
                            || objSegmentDetails1.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                        {
                            if (Session["CURRENT_USER"] != null)
                            {
                                // The assignment log is written before the deallocation, with the
                                // slot in UTC, its positive duration, action "Dealloc", the acting
                                // user and the server's local time.
                                objResourceAllaocScheduleManager.InsertAssignmentLog(strCompanyName, strtemp[0], Int32.Parse(strtemp[1].Trim()), Int32.Parse(row["lineNo"].ToString().Trim()),
                                strResourceID, UserTimeZone.ToUniversalTime(Convert.ToDateTime(row["start"])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(row["end"])), Convert.ToDateTime(row["end"]).Subtract(Convert.ToDateTime(row["start"])).TotalHours, "Dealloc", user, DateTime.Now);

                                objResourceAllaocScheduleManager.DeAllocateServiceSegment(strCompanyName, strtemp[0], Int32.Parse(strtemp[1].Trim()), Int32.Parse(row["lineNo"].ToString().Trim()), updateTochpah);

                                // The hours passed are start minus end, e.g. 09:00–11:00 gives -2.
                                AddRecentSOS(row["order"].ToString(), "Deallocated", Convert.ToDateTime(row["start"]).Subtract(Convert.ToDateTime(row["end"])).TotalHours, strResourceID);

                                strDealloc = strDealloc + row["order"].ToString() + ",";
                                iDeallocCount++;

                                //Push notifications for dealloc
                                htDeviceId = objResourceAllaocScheduleManager.GetDeviceId(strResourceID, strCompanyName);

                                if (htDeviceId != null && htDeviceId.Contains("DeviceToken") && htDeviceId.Contains("DeviceType"))
                                {
                                    // Line "0" is stored for deallocation notifications, and the
                                    // notification reuses strServiceCenter from the grid loop.
                                    objResourceAllaocScheduleManager.SavePushNotificationDetails(strResourceID, strCompanyName, strServiceCenter, strtemp[0].ToString(), strtemp[1].ToString(), Convert.ToString(0), "");

                                    if (Convert.ToString(htAppSetting["PushNotifications"]).ToLower() == "true")
                                    {

                                        if (htDeviceId["DeviceType"].ToString() == "ios")
                                        {
                                            PushNotification.pushMessage(htDeviceId["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter,
                                            strtemp[0], strtemp[1], "Dealloc", Convert.ToDateTime(row["start"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(row["end"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");

                                        }
                                        else if (htDeviceId["DeviceType"].ToString() == "android")
                                        {
                                            PushNotification.pushMessageAndroid(htDeviceId["DeviceToken"].ToString(), strResourceID, strCompanyName, strServiceCenter,
                                              strtemp[0], strtemp[1], "Dealloc", Convert.ToDateTime(row["start"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(row["end"]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(), "");
                                        }

                                    }

                                }
                            }
                        }
                        else if (!lstCompleteSSMessage.Contains(strtemp[0] + "-" + strtemp[1]))
                        {
                            strMessage = strMessage + HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string +
                                " " + strtemp[0] + "-" + strtemp[1] + ".";
                        }
                    }
                }

                // The deallocations are done: a later Save must not send them again.
                ((DataTable)Session["Deallocated"]).Clear();

                // The client callback runs only when no refusal message was collected.
                if (strMessage.Length == 0)
                {
                    // When both reallocations and allocations exist, the allocation string is
                    // emptied first, so the parent receives only the reallocation and deallocation
                    // strings.
                    if (hdnRealloc.Value.ToString() != "" && hdnAlloc.Value.ToString() != "")
                    {
                        hdnAlloc.Value = "";
                        // Single quotes in each string are escaped with a backslash so they fit
                        // inside the JavaScript string literals; NotifyBy is lowercased.
                        Response.Write("<script language=javascript>window.parent.AllocateResource('" + hdnRealloc.Value.ToString().Replace("'", "\\'") + "','" + hdnAlloc.Value.ToString().Replace("'", "\\'") + "','" + hdnDealloc.Value.ToString().Replace("'", "\\'") + "','" + BasePage.AppSettings["NotifyBy"].ToString().ToLower() + "');</script>");
                    }
                    else
                    {
                        Response.Write("<script language=javascript>window.parent.AllocateResource('" + hdnRealloc.Value.ToString().Replace("'", "\\'") + "','" + hdnAlloc.Value.ToString().Replace("'", "\\'") + "','" + hdnDealloc.Value.ToString().Replace("'", "\\'") + "','" + BasePage.AppSettings["NotifyBy"].ToString().ToLower() + "');</script>");
                    }
                }
                else
                {
                    // Actions already sent to the backend stay in place; the label only reports
                    // the refused rows.
                    lblErrorMessage.Visible = true;
                    if (bRestrictSave)
                    {

                        // A restricted resize adds the _CannotReallocadealloc_ text; any other
                        // refusal adds the page's RecordModifiedorDeleted text.
                        lblErrorMessage.Text = strMessage + HttpContext.GetGlobalResourceObject("_Default", "_CannotReallocadealloc_");
                    }
                    else
                    {
                        lblErrorMessage.Text = strMessage + RecordModifiedorDeleted;
                    }
                }
            }


            // The end entry is written on normal completion and when the session is not alive; the
            // early returns for blocked segments skip it.
            if (log_enableTrace)
            {
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                    LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // When tracing was off, methodInput is still empty, so it is filled here so the
                // exception log names the user.
                if (methodInput == string.Empty)
                {
                    methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                }
                string serializedEx = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName,
                LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedEx);
            }
            // Rethrown with its original stack after logging, so the error still reaches the
            // page's normal error handling.
            throw;
        }
    } 
    #endregion


    #endregion // ButtonEvents

   

}
