/*
 * Fills a hidden field with a service center's address, updates the record-count label and link
 * visibility of two pager controls, and acts on a segment key posted in hidden fields.
 * DeallocateSOS checks the segment's stored status and any started work, then deallocates, logs
 * the event, queues a browser-side mail call, records a push notification and redraws the week.
 * HighlightSuitableResource gathers the segment's skills and a search radius, stores them in
 * session as filter parameters and redraws the resource matrix, leaving the outcome in
 * MaxMatchCount and lblSearchResult. The instance methods write start and end trace entries when
 * enabled, and log then rethrow any failure. ConvertMilesToMeters logs only its start and swallows
 * failures, returning 0.
 */
using System;
using System.Text;
using System.Data;
using System.Net.Mail;
using System.Collections;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MELNELIN.eInfra.DiagnosticsSetup;

using MELNELIN.eService.eScheduler;
using MELNELIN.eInfra.Admin;
using eInfra.Logging;
using System.Linq;


public partial class _Default : BasePage
{
    /// <summary>
    /// Builds a comma-joined address for the current service center from the cached
    /// SERVICE_CENTER_LIST dataset and stores it in hdnServiceCenterAddr. When strServiceCenter is
    /// empty or no row matches, the hidden field keeps whatever value it already had.
    /// </summary>
    private void SetServiceCenterAddr()
    {
        string strMethodName = className + ".SetServiceCenterAddr";
        string str = string.Empty;
        string strUser = string.Empty;

        try
        {
            strUser = Convert.ToString(Session["CURRENT_USER"]);

            // Trace logging is decided once per call: the global switch and the per-user check
            // must both pass. The same flag gates the end entry, so start and end entries always
            // come in pairs.
            bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
            if (enableTraceLog)
            {
                str = "Parameters - Username: " + strUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, str, "", "", "", "");
            }

            if (strServiceCenter != string.Empty)
            {
                DataSet dssc = (DataSet)Session["SERVICE_CENTER_LIST"];
                // Both sides are trimmed and lower-cased before comparing, so IDs that differ only
                // in case or surrounding spaces still match.
                var scinfo = dssc.Tables[0].AsEnumerable().Where(p => p.Field<string>("ServiceCenterID").Trim().ToLower() == strServiceCenter.ToLower().Trim());
                if (scinfo != null && scinfo.ToArray().Length > 0)
                {
                    // Only the first matching row is used; any later duplicates are ignored.
                    DataRow drSer = scinfo.ToArray()[0];
                    StringBuilder strAddr = new StringBuilder();
                    // Each non-blank field is appended in this fixed order with a trailing comma.
                    // Blank or whitespace-only fields are skipped, so the result never contains
                    // empty slots.
                    if (!drSer["WorkSiteAddress"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkSiteAddress"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkAptNum"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkAptNum"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkCounty"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkCounty"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkCity"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkCity"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkState"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkState"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkZip"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkZip"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkCntry"].ToString().Trim().Equals(""))
                    {
                        strAddr.Append(drSer["WorkCntry"].ToString().Trim() + ",");
                    }
                    if (!drSer["WorkArea"].ToString().Trim().Equals(""))
                    {
                        // WorkArea comes last, so no comma is added after it.
                        strAddr.Append(drSer["WorkArea"].ToString().Trim());
                    }
                    // TrimEnd drops the trailing comma left when WorkArea is blank. For example,
                    // if only WorkCity "A" and WorkZip "B" are set, the builder holds "A,B," and
                    // the field gets "A,B".
                    hdnServiceCenterAddr.Value = strAddr.ToString().TrimEnd(',');
                }
            }
            
            if (enableTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                // If trace logging was off, the parameter text was never built, so it is built
                // here; the exception entry then still names the user.
                if (str == string.Empty)
                {
                    str = "Parameters - Username:" + strUser + Environment.NewLine;
                }
                string strStkTrace = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, str, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strStkTrace);
            }
            // A bare throw keeps the original stack trace, so the page's error handling still sees
            // the failure after it has been logged.
            throw;
        }        
    }

    /// <summary>
    /// Updates the main resource pager. It hides the pager when there are no records, shows the
    /// first/previous/next/last links only when records span more than one page, and writes the
    /// "from to of total" label. It must run after TotalCount and CurrentPage hold the values for
    /// the current bind.
    /// </summary>
    private void SetPageContext()
    {
        string strMethodName = className + ".SetPageContext";
        string str = string.Empty;
        string strUser = string.Empty;

        try
        {
            strUser = Convert.ToString(Session["CURRENT_USER"]);

            bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
            if (enableTraceLog)
            {
                str = "Parameters - Username: " + strUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, str, "", "", "", "");
            }
            if (ucPaging.TotalCount > 0)
            {
                ucPaging.Visible = true;

                if (ucPaging.TotalCount > ucPaging.PageSize)
                {
                    ((LinkButton)ucPaging.FindControl("lnkFirst")).Visible = true;
                    ((LinkButton)ucPaging.FindControl("lnkPrevious")).Visible = true;
                    ((LinkButton)ucPaging.FindControl("lnkNext")).Visible = true;
                    ((LinkButton)ucPaging.FindControl("lnkLast")).Visible = true;
                }
                else
                {
                    // When everything fits on one page, the current page is forced back to 1 so
                    // the label starts at record 1. Without this, a pager left on a later page by
                    // a larger earlier result would show a start index past the total.
                    ucPaging.CurrentPage = 1;
                    ((LinkButton)ucPaging.FindControl("lnkFirst")).Visible = false;
                    ((LinkButton)ucPaging.FindControl("lnkPrevious")).Visible = false;
                    ((LinkButton)ucPaging.FindControl("lnkNext")).Visible = false;
                    ((LinkButton)ucPaging.FindControl("lnkLast")).Visible = false;
                }

                Label lblCount = (Label)ucPaging.FindControl("lblRecordsCount");
                // The localized connector words come from the _Default global resources. A missing
                // entry yields null, which string concatenation renders as empty.
                string lblTo = HttpContext.GetGlobalResourceObject("_Default", "lblTo") as string;
                string lblOf = HttpContext.GetGlobalResourceObject("_Default", "lblOf") as string;
                // The end index is capped at the total on a last, partial page. With PageSize 10
                // and TotalCount 25, page 3 gives 30 > 25, so the label reads "21 to 25 of 25";
                // page 2 gives "11 to 20 of 25".
                if (ucPaging.CurrentPage * ucPaging.PageSize > ucPaging.TotalCount)
                {
                    lblCount.Text = ((ucPaging.CurrentPage - 1) * ucPaging.PageSize + 1).ToString() + " " + lblTo + " " + ucPaging.TotalCount + " " + lblOf + " " + ucPaging.TotalCount;

                }
                else
                {
                    lblCount.Text = ((ucPaging.CurrentPage - 1) * ucPaging.PageSize + 1).ToString() + " " + lblTo + " " + (ucPaging.CurrentPage * ucPaging.PageSize).ToString() + " " + lblOf + " " + ucPaging.TotalCount;
                }
            }
            else
            {
                ucPaging.Visible = false;
            }

            if (enableTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                if (str == string.Empty)
                {
                    str = "Parameters - Username:" + strUser + Environment.NewLine;
                }
                string strStkTrace = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, str, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strStkTrace);
            }
            throw;
        }
    }

    /// <summary>
    /// Applies the same pager logic as SetPageContext to ucPagingSO. The only difference is that
    /// Visible is set inside each branch rather than once before them.
    /// </summary>
    private void SetPageContextSO()
    {
        string strMethodName = className + ".SetPageContextSO";
        string str = string.Empty;
        string strUser = string.Empty;

        try
        {
            strUser = Convert.ToString(Session["CURRENT_USER"]);

            bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
            if (enableTraceLog)
            {
                str = "Parameters - Username: " + strUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, str, "", "", "", "");
            }
            if (ucPagingSO.TotalCount > 0)
            {
                if (ucPagingSO.TotalCount > ucPagingSO.PageSize)
                {
                    ucPagingSO.Visible = true;
                    ((LinkButton)ucPagingSO.FindControl("lnkFirst")).Visible = true;
                    ((LinkButton)ucPagingSO.FindControl("lnkPrevious")).Visible = true;
                    ((LinkButton)ucPagingSO.FindControl("lnkNext")).Visible = true;
                    ((LinkButton)ucPagingSO.FindControl("lnkLast")).Visible = true;

                }
                else
                {
                    ucPagingSO.Visible = true;
                    // Resets to page 1 when all records fit on one page, for the same reason as in
                    // SetPageContext.
                    ucPagingSO.CurrentPage = 1;
                    ((LinkButton)ucPagingSO.FindControl("lnkFirst")).Visible = false;
                    ((LinkButton)ucPagingSO.FindControl("lnkPrevious")).Visible = false;
                    ((LinkButton)ucPagingSO.FindControl("lnkNext")).Visible = false;
                    ((LinkButton)ucPagingSO.FindControl("lnkLast")).Visible = false;
                }
                Label lblCount = (Label)ucPagingSO.FindControl("lblRecordsCount");
                string lblTo = HttpContext.GetGlobalResourceObject("_Default", "lblTo") as string;
                string lblOf = HttpContext.GetGlobalResourceObject("_Default", "lblOf") as string;
                // Caps the label's end index at TotalCount, exactly as in SetPageContext.
                if (ucPagingSO.CurrentPage * ucPagingSO.PageSize > ucPagingSO.TotalCount)
                {
                    lblCount.Text = ((ucPagingSO.CurrentPage - 1) * ucPagingSO.PageSize + 1).ToString() + " " + lblTo + " " + ucPagingSO.TotalCount + " " + lblOf + " " + ucPagingSO.TotalCount;

                }
                else
                {
                    lblCount.Text = ((ucPagingSO.CurrentPage - 1) * ucPagingSO.PageSize + 1).ToString() + " " + lblTo + " " + (ucPagingSO.CurrentPage * ucPagingSO.PageSize).ToString() + " " + lblOf + " " + ucPagingSO.TotalCount;

                }
            }
            else
            {

                ucPagingSO.Visible = false;
            }
            if (enableTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                if (str == string.Empty)
                {
                    str = "Parameters - Username:" + strUser + Environment.NewLine;
                }
                string strStkTrace = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, str, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strStkTrace);
            }
            throw;
        }
    }

    /// <summary>
    /// Deallocates the segment described in hdnSOSDetails, then refreshes the calendar. The session
    /// read and start entry run before the try block, so only the later steps pass through the
    /// exception logging below.
    /// </summary>
    public void DeallocateSOS()
    {
        string strMethodName = className + ".DeallocateSOS";
        string str = string.Empty;
        string strUser = string.Empty;

        strUser = Convert.ToString(Session["CURRENT_USER"]);

        bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
        if (enableTraceLog)
        {
            str = "Parameters - Username: " + strUser + Environment.NewLine;
            LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, str, "", "", "", "");
        }

        // The hidden value is split on both '#' and '-' and read by position. Parts [0] and [1]
        // are joined as "[0]-[1]" in messages, and [1] and [2] are parsed as integers. Part [4] is
        // the key for the started check, device lookup and push message, [5] and [6] are parsed as
        // date-times, and [8] is compared with status codes.
        string[] segKeys = hdnSOSDetails.Value.Split('#', '-');
        int TaskStarted = 0;
        string ErrorMessage = "";
        // A missing setting becomes an empty string. The lower-cased text is passed unchanged to
        // DeAllocateServiceSegment.
        string UpdateExternalERP = Convert.ToString(htAppSetting["UpdateTechnicianInERP"]).ToLower();
        try
        {
            ResourceAllocSchedularManager objResAllocSchMgr = new ResourceAllocSchedularManager();
            DataSet dsSeg = null;
            // The segment status is fetched up front. The SegmentStatus in its first row later
            // decides whether deallocation is allowed.
            dsSeg = objResAllocSchMgr.CheckSegmentStatus(strCompanyName, segKeys[0], segKeys[1], "");

            //Check for should prevent provider from deallocating tasks they have started.
            if (BasePage.AppSettings["ShiftHours"] != null)
            {
                // The started-work check runs only when a ShiftHours app setting exists; otherwise
                // TaskStarted stays 0 and only the stored segment status gates deallocation. The
                // times in segKeys[5] and [6] are read as the user's local time and converted to
                // UTC for the call.
                TaskStarted = objResAllocSchMgr.CheckTaskStarted(strCompanyName, segKeys[0], Convert.ToInt32(segKeys[1]), Convert.ToInt32(segKeys[2]), segKeys[4], segKeys[4], UserTimeZone.ToUniversalTime(Convert.ToDateTime(segKeys[5])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(segKeys[6])), 0); //cmblevel: to get the service hours of the resource not the service order, so currently assumed as 0
                // Any non-zero TaskStarted blocks deallocation; these branches only choose the
                // message. Code "20" is tested first and gets the completed-order text, "40" and
                // "50" get the started and stopped forms of _CannotDelete_, and any other code
                // gets the generic already-started text.
                if (segKeys[8].ToString() == "20" && TaskStarted != 0)//segment in completed status
                {
                    // The key parts come from a posted hidden field and are written into the
                    // label's markup, so they are HTML-encoded first.
                    ErrorMessage += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + HttpUtility.HtmlEncode(segKeys[0] + "-" + segKeys[1]) + ".";
                    lblErrorMessage1.Visible = true;
                    lblErrorMessage1.Text = ErrorMessage;
                }
                else if (TaskStarted != 0 && segKeys[8].ToString() == "40")
                {

                    ErrorMessage += String.Format(HttpContext.GetGlobalResourceObject("_Default", "_CannotDelete_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Started_") as string) + " " + HttpUtility.HtmlEncode(segKeys[0]) + ".";
                    lblErrorMessage1.Visible = true;
                    lblErrorMessage1.Text = ErrorMessage;
                }
                else if (TaskStarted != 0 && segKeys[8].ToString() == "50")
                {
                    ErrorMessage += String.Format(HttpContext.GetGlobalResourceObject("_Default", "_CannotDelete_") as string, HttpContext.GetGlobalResourceObject("_Default", "_Stopped_") as string) + " " + HttpUtility.HtmlEncode(segKeys[0]) + ".";
                    lblErrorMessage1.Visible = true;
                    lblErrorMessage1.Text = ErrorMessage;
                }
                else if (TaskStarted != 0 && segKeys[8].ToString() != "20")
                {
                    ErrorMessage += HttpContext.GetGlobalResourceObject("_Default", "_TaskalreadyStarted_") as string + " " + HttpUtility.HtmlEncode(segKeys[0]) + ".";
                    lblErrorMessage1.Visible = true;
                    lblErrorMessage1.Text = ErrorMessage;
                }
            }

            // Deallocation goes ahead only when no started work was found and the stored
            // SegmentStatus is "15" or "5". Any other status shows the completed-order message
            // instead.
            if (TaskStarted == 0)
            {
                if (dsSeg.Tables[0].Rows[0]["SegmentStatus"].ToString() == "15" || dsSeg.Tables[0].Rows[0]["SegmentStatus"].ToString() == "5")
                {
                    //If not commited/Unscheduled then user can de-allocate.
                    if (Session["CURRENT_USER"] != null)
                        //Added to log Activity Log Event - Dealloc
                        objResAllocSchMgr.InsertAssignmentLog(strCompanyName, segKeys[0], Convert.ToInt32(segKeys[1]), Convert.ToInt32(segKeys[2]), segKeys[4], UserTimeZone.ToUniversalTime(Convert.ToDateTime(segKeys[5])), UserTimeZone.ToUniversalTime(Convert.ToDateTime(segKeys[6])), 0, "Dealloc", Session["CURRENT_USER"].ToString(), DateTime.Now);

                    // The mail is not sent here. A startup script calls the
                    // SendDeallocationMailToTech page method once the response loads in the
                    // browser, so it runs only after this whole method, including the deallocation
                    // below, has finished. Values are JavaScript-encoded because they sit inside
                    // single-quoted literals.
                    ScriptManager.RegisterStartupScript(this, GetType(), "SendDeallocMail", "PageMethods.SendDeallocationMailToTech('" + HttpUtility.JavaScriptStringEncode(segKeys[0] + " - " + segKeys[1]) + "', '" + HttpUtility.JavaScriptStringEncode(segKeys[4].Trim()) + "', '" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Convert.ToDateTime(segKeys[5]))) + "','" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Convert.ToDateTime(segKeys[6]))) + "', function () { SucessMail('" + HttpContext.GetGlobalResourceObject("_Default", "_msgDealloc_") + "','dealloc'); }, function () { FailureMail('" + HttpContext.GetGlobalResourceObject("_Default", "_FailuremsgDealloc_") + "'); });", true);

                    //Deallocated the Allocation.
                    objResAllocSchMgr.DeAllocateServiceSegment(strCompanyName, segKeys[0], Convert.ToInt32(segKeys[1]), Convert.ToInt32(segKeys[2]), UpdateExternalERP);

                    //Add the Deallocate Details in Recent SOS
                    AddRecentSOS(segKeys[0] + "-" + segKeys[1], "Deallocated", Convert.ToDateTime(segKeys[5]).Subtract(Convert.ToDateTime(segKeys[6])).TotalHours, segKeys[4]);
                    // Set only on the path where the segment was actually deallocated.
                    Session["IsDeallocate"] = true;
                    ResourceAllocSchedularManager obj = new ResourceAllocSchedularManager();
                    ResourceAllocSchedularDAL objdal = new ResourceAllocSchedularDAL();

                                       

                    // A push notification goes out only when the device lookup for segKeys[4]
                    // returns both DeviceToken and DeviceType. The notification record is saved
                    // even when the PushNotifications setting is not "true".
                    Hashtable deviceid = obj.GetDeviceId(segKeys[4], strCompanyName);
                    if (deviceid != null && deviceid.Contains("DeviceToken") && deviceid.Contains("DeviceType"))
                    {
                        //Inserting into DB
                        obj.SavePushNotificationDetails(segKeys[4], strCompanyName, strServiceCenter, segKeys[0].ToString(), segKeys[1].ToString(), Convert.ToString(segKeys[2]), "");

                        // PushNotification
                        if (Convert.ToString(htAppSetting["PushNotifications"]) == "true")
                        {
                            // DeviceType is compared case-sensitively with "ios" and "android",
                            // and any other value sends nothing. Times are sent in the user's
                            // local form as yyyy-MM-ddTHH:mm:ss with no offset, unlike the UTC
                            // values passed to the log above.
                            if (deviceid["DeviceType"].ToString() == "ios")
                            {
                                eInfra.PushNotification.PushNotification.pushMessage(deviceid["DeviceToken"].ToString(), segKeys[4], strCompanyName, strServiceCenter, segKeys[0], segKeys[1], "Dealloc", Convert.ToDateTime(segKeys[5]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(segKeys[6]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(),"");
                            }
                            if (deviceid["DeviceType"].ToString() == "android")
                            {
                                eInfra.PushNotification.PushNotification.pushMessageAndroid(deviceid["DeviceToken"].ToString(), segKeys[4], strCompanyName, strServiceCenter, segKeys[0], segKeys[1], "Dealloc", Convert.ToDateTime(segKeys[5]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToDateTime(segKeys[6]).ToString("yyyy-MM-dd'T'HH:mm:ss"), Convert.ToString(Session["CURRENT_USER"]).ToLower(),"");
                            }
                        }
                    }
                }
                else
                {
                    // Shows the same completed-order text as the status "20" branch, here for any
                    // stored status other than "15" or "5".
                    ErrorMessage += HttpContext.GetGlobalResourceObject("_App_Messages", "_RestrictCompletedOrder_") as string + " " + HttpUtility.HtmlEncode(segKeys[0] + "-" + segKeys[1]) + ".";
                    lblErrorMessage1.Visible = true;
                    lblErrorMessage1.Text = ErrorMessage;
                }

            }
           


            //Refresh the Window.
            if (Session["ALLOCATION_START_DATE"] != null)
            {
                // The week grid is redrawn only if a start date is kept in session. The segment
                // list is refilled in every case, so any error message set above is shown next to
                // fresh data.
                DateTime adjWeekDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                DisplayWeekData(adjWeekDate);
            }

            FillSOSSegments();
            if (enableTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                if (str == string.Empty)
                {
                    str = "Parameters - Username:" + strUser + Environment.NewLine;
                }
                string strStkTrace = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, str, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strStkTrace);
            }
            throw;
        }

        // Reached only when no exception escaped, because the catch rethrows.
        TraceUtils.TraceMethodExit("DeallocateSOS");
    }


    /// <summary>
    /// Finds resources whose skills match the first segment in hdnNewSOSDetails within a radius. It
    /// stores the filter parameters in session and redraws the week's allocation matrix, then
    /// leaves the match count in MaxMatchCount and the outcome text in lblSearchResult.
    /// </summary>
    protected void HighlightSuitableResource()
    {
        string strMethodName = className + ".HighlightSuitableResource";
        string str = string.Empty;
        string strUser = string.Empty;

        try
        {
            strUser = Convert.ToString(Session["CURRENT_USER"]);

            bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
            if (enableTraceLog)
            {
                str = "Parameters - Username: " + strUser + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, str, "", "", "", "");
            }
            TraceUtils.TraceMethodEntry("HighlightSuitableResource");

            // Only the first '#' entry is used. Its "id-number" part supplies strid and strno, and
            // strno must parse as an integer for the skills lookup.
            string[] SelSOS = hdnNewSOSDetails.Value.Split('#');

            string[] SO_Segment_KeyValue;
            SO_Segment_KeyValue = SelSOS[0].Split('-');
            string strid = SO_Segment_KeyValue[0];
            string strno = SO_Segment_KeyValue[1];

            string SuitTechSkills = string.Empty;

            ServiceOrderSegmentDAL objSeg = new ServiceOrderSegmentDAL();

            DataTable dtSOSkills = objSeg.GetSkillsByServiceOrderSeg(strCompanyName, strid, Int32.Parse(strno)).Tables[0];
            if (dtSOSkills.Rows.Count > 0)
            {
                // Up to six skills are collected from the first result row, in the order
                // sosSkill1-3 then JCSkill1-3. Each is wrapped in single quotes with a trailing
                // comma, and blank ones are skipped. For example, sosSkill1 "A" and JCSkill2 "B"
                // give "'A','B',".
                if (dtSOSkills.Rows[0]["sosSkill1"].ToString().Trim() != "")
                {
                    SuitTechSkills = "'" + dtSOSkills.Rows[0]["sosSkill1"].ToString() + "',";
                }
                if (dtSOSkills.Rows[0]["sosSkill2"].ToString().Trim() != "")
                {
                    SuitTechSkills = SuitTechSkills + "'" + dtSOSkills.Rows[0]["sosSkill2"].ToString() + "',";
                }
                if (dtSOSkills.Rows[0]["sosSkill3"].ToString().Trim() != "")
                {
                    SuitTechSkills = SuitTechSkills + "'" + dtSOSkills.Rows[0]["sosSkill3"].ToString() + "',";
                }
                if (dtSOSkills.Rows[0]["JCSkill1"].ToString().Trim() != "")
                {
                    SuitTechSkills = SuitTechSkills + "'" + dtSOSkills.Rows[0]["JCSkill1"].ToString() + "',";
                }
                if (dtSOSkills.Rows[0]["JCSkill2"].ToString().Trim() != "")
                {
                    SuitTechSkills = SuitTechSkills + "'" + dtSOSkills.Rows[0]["JCSkill2"].ToString() + "',";
                }
                if (dtSOSkills.Rows[0]["JCSkill3"].ToString().Trim() != "")
                {
                    SuitTechSkills = SuitTechSkills + "'" + dtSOSkills.Rows[0]["JCSkill3"].ToString() + "',";
                }

            }

            // The radius is the value returned by ConvertMilesToMeters, also copied into
            // suitMechMiles and hdnLocationInMiles. Under an advanced filter it comes from
            // LocationInMiles in session and stays empty if that is missing. Otherwise
            // CircleRadiusMapView is used, defaulting to 50 when blank, which gives "80467" in the
            // non-kms case.
            string SuitMechDistance = string.Empty;
            double milesLength = 0;
            if (Session["ADVFILTER"] != null)
            {
                if (Session["LocationInMiles"] != null)
                {
                    milesLength = Convert.ToInt32(Session["LocationInMiles"]);
                    hdnLocationInMiles.Value = SuitMechDistance = suitMechMiles = Convert.ToString(ConvertMilesToMeters(milesLength));
                }
            }
            else
            {
                milesLength = Convert.ToInt32((htAppSetting["CircleRadiusMapView"].ToString().Trim() != string.Empty) ? htAppSetting["CircleRadiusMapView"].ToString().Trim() : "50");
                hdnLocationInMiles.Value = SuitMechDistance = suitMechMiles = Convert.ToString(ConvertMilesToMeters(milesLength));
            }
            // The flag is set before the skill check, so it is true even when no skills were
            // found.
            Session["HighlightSuitableResource"] = true;

            if (SuitTechSkills != string.Empty)
            {
                // SuitTechSkills is written to session in both branches, so an empty result
                // replaces any earlier skill list.
                Session["SuitTechSkills"] = SuitTechSkills;
                ResourceAllocationBoardManager objRABMgr = new ResourceAllocationBoardManager();

                // Paging state and earlier filters are cleared before the redraw, so the matrix
                // starts on page one with only these parameters.
                Session["PagingTech"] = null; //Reset the Paginetion
                Session["RESOURCE_FILTER_PARAMS"] = null;
                // The hidden copy drops the trailing commas and every space, including spaces
                // inside skill names: "'A B','C'," becomes "'AB','C'".
                hdnSelectedSkills.Value = SuitTechSkills.TrimEnd(new Char[] { ',' }).Replace(" ", "");

                ucPaging.ResetPaging();

                DateTime adjWeekDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                // The filter string has five pipe-separated slots, and only the second (skills)
                // and fifth (radius) are filled. Example: "|'A','B'|||80467".
                Session["RESOURCE_FILTER_PARAMS"] = string.Empty + "|" + hdnSelectedSkills.Value + "|" + string.Empty + "|" + string.Empty + "|" + SuitMechDistance;

                // The row count of dtFinalAllocationsForWeek, read right after this draw, becomes
                // MaxMatchCount.
                DrawAllocationMatrixForWeek(adjWeekDate);

                if (dtFinalAllocationsForWeek != null && dtFinalAllocationsForWeek.Rows.Count > 0)
                {
                    MaxMatchCount = Convert.ToInt32(dtFinalAllocationsForWeek.Rows.Count);
                    // Records the segment as "id:no:"; for example, id X and number 3 give "X:3:".
                    hdnFirstSelectedSOS.Value = strid + ":" + strno + ":";
                }
                else
                {
                    MaxMatchCount = 0;
                    lblSearchResult.Text = HttpContext.GetGlobalResourceObject("_Default", "_NoMechanicFound_") as string;
                }
            }
            else
            {
                Session["SuitTechSkills"] = SuitTechSkills;
                lblSearchResult.Text = HttpContext.GetGlobalResourceObject("_Default", "_SkillsNotFound_") as string;
                MaxMatchCount = 0;
            }

            //based on MaxMatchCount value controlling Mech Grid & Show Suitable Mechs Message

            if (MaxMatchCount == 0)
            {
                // With an advanced filter and no matches, the grid is emptied, the message shown
                // and EMPLOYEE_LIST cleared only when hdnfld is "SuitMech". Otherwise the message
                // stays hidden and the grid keeps its current binding.
                if (Session["ADVFILTER"] != null)// Visible = false at Initial Load of the Page
                {
                    if (hdnfld.Value.ToString() == "SuitMech")//Visible = true Only When the Suitable Mechs Hyper Link is Clicked
                    {
                        gvAllocMtx.DataSource = null;
                        gvAllocMtx.DataBind(); // Only for Advanced Filter the skills are not in Suitable list, The skills in Skill list will be mathced

                        lblSearchResult.Visible = true;
                        Session["EMPLOYEE_LIST"] = null;
                    }
                    else
                    {
                        lblSearchResult.Visible = false;
                    }
                }
                else
                {
                    // Without an advanced filter, a zero result always empties the grid and shows
                    // the message. The segment is still recorded in hdnFirstSelectedSOS even
                    // though nothing matched.
                    gvAllocMtx.DataSource = null;
                    gvAllocMtx.DataBind();
                    lblSearchResult.Visible = true;
                    hdnFirstSelectedSOS.Value = strid + ":" + strno + ":";
                }
            }
            else
            {
                // When matches were found, the message is hidden and its text cleared so an
                // earlier "not found" text does not reappear.
                lblSearchResult.Visible = false;
                lblSearchResult.Text = "";
            }


            TraceUtils.TraceMethodExit("HighlightSuitableResource");
            if (enableTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                if (str == string.Empty)
                {
                    str = "Parameters - Username:" + strUser + Environment.NewLine;
                }
                string strStkTrace = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, str, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strStkTrace);
            }
            throw;
        }
    }
    /// <summary>
    /// Converts a distance for the map radius: 1000 per unit when ShowDistance is "kms" (any case),
    /// otherwise 1609.34 per unit. Results are rounded to two decimals, so 50 gives 50000 or 80467.
    /// Being static, it reads the current user from HttpContext rather than the page's Session
    /// property.
    /// </summary>
    public static double ConvertMilesToMeters(double distance)
    {
        double resultDistance = 0;

        string strMethodName = "_ByOrder.ConvertMilesToMeters";
        string str = string.Empty;
        string strUser = string.Empty;

        try
        {
            // Outside a request HttpContext.Current is null, and the user is logged as an empty
            // string.
            strUser = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;

            bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUser, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
            if (enableTraceLog)
            {
                str = "Parameters - Username: " + strUser + Environment.NewLine + "Distance: " + distance;
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, "Web", str, "", "", "", "");
            }

            if (htAppSetting["ShowDistance"].ToString().ToLower() == "kms")
            {
                resultDistance = Math.Round(1000 * distance, 2);
            }
            else
            {
                resultDistance = Math.Round(1609.34 * distance, 2);
            }
        }

        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {

                if (str == string.Empty)
                {
                    str = "Parameters - Username:" + strUser + Environment.NewLine + "Distance: " + distance;
                }
                string strStkTrace = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUser), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, "Web", str, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strStkTrace);
            }
        }

        // Exceptions above are logged but not rethrown, so on failure the caller receives the
        // initial 0. No end trace entry is written on either path.
        return resultDistance;
    }
}
