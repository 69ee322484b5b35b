/*
 * Fills in the two detail grids of the resource allocation calendar as each row is data-bound.
 * gvDetail1 sets localized header captions from the "_Default" global resources, shows or hides
 * the work-progress column based on the page's htAppSetting table, builds a work-site address from
 * the matching row of dsDetail.Tables[0], reformats the promise date and colors rows by status and
 * overrun hours. gvDetail2 only sets header captions and colors rows by status. Both handlers log
 * any exception through LogUtility when logging is enabled and then rethrow it, so a failed row
 * still aborts binding.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Collections;
using System.Text;
using MELNELIN.eService.eScheduler;
using eInfra;
using eInfra.Logging;
using eInfra.PushNotification;
using System.Diagnostics;
using Newtonsoft.Json;

public partial class _Default : BasePage
{
    /// <summary>
    /// Runs once per gvDetail1 row, for header, data and other row types; only header and data rows
    /// are handled. Data rows read dsDetail.Tables[0] by DataItemIndex, so that table must be the
    /// same data, in the same order, as the grid's data source.
    /// </summary>
    protected void gvDetail1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((Label)e.Row.FindControl("lblNotifiHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_Notification_") as string;
                ((Label)e.Row.FindControl("lblSegmentHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_Segment_") as string;
                ((Label)e.Row.FindControl("lblJobHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_Job_") as string;
                ((Label)e.Row.FindControl("lblPriorityHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_Priority_") as string;
                ((Label)e.Row.FindControl("lblSegDescHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_SegmentDescription_") as string;
                ((Label)e.Row.FindControl("lblComponentClassHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_ComponentClass_") as string;
                ((Label)e.Row.FindControl("lblPromiseDateHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_PromiseDate_") as string;

                ((Label)e.Row.FindControl("lblEstimatedHoursHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_EstHours_") as string;
                ((Label)e.Row.FindControl("lblWorkCompleteHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_WorkProgress_") as string;
                ((Label)e.Row.FindControl("lblAddress")).Text = HttpContext.GetGlobalResourceObject("_Default", "_WorkSiteAddr_") as string;
                ((Label)e.Row.FindControl("lblTechnicianHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_Technician_") as string;
                ((Label)e.Row.FindControl("lblSegStatusHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_SegmentStatus_") as string;

                // To show or hide work progress
                Label lblWorkProgress = ((Label)e.Row.FindControl("lblWorkCompleteHdr"));
                // The progress column is shown only when IsAutoWorkProgress is present and is
                // exactly "1"; a missing key, "0" or "true" all hide it.
                if (htAppSetting["IsAutoWorkProgress"] != null)
                {
                    if (Convert.ToString(htAppSetting["IsAutoWorkProgress"]) == "1")
                    {
                        lblWorkProgress.Visible = true;
                    }
                    else
                    {
                        lblWorkProgress.Visible = false;
                        // With the label hidden, cells 3 and 4 also lose their borders; the
                        // data-row branch below does the same so header and body line up.
                        e.Row.Cells[3].BorderStyle = BorderStyle.NotSet;
                        e.Row.Cells[4].BorderStyle = BorderStyle.NotSet;
                        e.Row.Cells[3].BorderWidth = 0;
                        e.Row.Cells[4].BorderWidth = 0;
                    }
                }
                else
                {
                    lblWorkProgress.Visible = false;
                    e.Row.Cells[3].BorderStyle = BorderStyle.NotSet;
                    e.Row.Cells[4].BorderStyle = BorderStyle.NotSet;
                    e.Row.Cells[3].BorderWidth = 0;
                    e.Row.Cells[4].BorderWidth = 0;
                }
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The address is assembled here in code from the raw table columns, not from bound
                // fields in the markup.
                Label lblWorkSiteAddress = ((Label)e.Row.FindControl("lblWorkSiteAddress"));

                StringBuilder sb = new StringBuilder();

                // Convert.ToString turns a missing setting into an empty string, so an absent
                // IsJapanAddressFormat falls through to the default order; ToLower makes "True"
                // match as well.
                string isJapanaddress = Convert.ToString(htAppSetting["IsJapanAddressFormat"]).ToLower();

                // Japanese order runs from zip to state to city to street line. For example, zip
                // "100", state "Tokyo", city "Chiyoda" and addr1 "1-1" give
                // "100,Tokyo,Chiyoda,1-1".
                if (isJapanaddress == "true")
                {
                    // DataItemIndex is the row's position in the whole data source, not on the
                    // current page, so paging still reads the correct table row.
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkZip"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkZip"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkState"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkState"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkCity"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkCity"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAddr1"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAddr1"].ToString().Trim() : "");
                }
                else
                {
                    // Every part except the country carries a trailing comma, and DBNull parts are
                    // skipped entirely. If the country is null, the text ends with a comma, for
                    // example "12 Main St,Springfield,".
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAddr1"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAddr1"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAddr2"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAddr2"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAptNum"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkAptNum"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkPost"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkPost"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkCity"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkCity"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkArea"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkArea"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkZip"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkZip"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkState"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkState"].ToString().Trim() + "," : "");
                    sb.Append(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkCntry"] != DBNull.Value ? dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["WorkCntry"].ToString().Trim() : "");
                }

                // The same text goes into the tooltip, so the full address can still be read if
                // the label is narrowed by styling.
                lblWorkSiteAddress.Text = Convert.ToString(sb);
                lblWorkSiteAddress.ToolTip = Convert.ToString(sb);

                // The promise date arrives as slash-separated text. The first two parts are
                // zero-padded before parsing, so "3/7/2024" becomes "03/07/2024".
                string[] tempsplitdt = ((Label)e.Row.FindControl("lblPDt")).Text.Split('/');
                // Text with fewer than three slash parts, such as an empty label, is not parsed;
                // it is replaced with "01/01/1970".
                if (tempsplitdt.Length > 2)
                {
                    tempsplitdt[0] = tempsplitdt[0].PadLeft(2, '0');
                    tempsplitdt[1] = tempsplitdt[1].PadLeft(2, '0');
                    string temppaddeddate = String.Join("/", tempsplitdt);
                    // Convert.ToDateTime parses with the current thread culture, and unparseable
                    // text throws into the catch block below.
                    DateTime lastupd = Convert.ToDateTime(temppaddeddate);
                    // The parsed value is moved into the user's time zone before only its date
                    // part is kept, so the shown day can differ from the stored one.
                    DateTime endDateTime = UserTimeZone.ToLocalTime(lastupd);
                    string dte = endDateTime.ToShortDateString();
                    // When the converted short date is "01/01/1970", the label keeps its original
                    // text. Otherwise the date is re-rendered through ParseToValidDate with the
                    // page's Format.
                    if (dte.Trim() != "01/01/1970")
                    {
                        ((Label)e.Row.FindControl("lblPDt")).Text = eService.eScheduler.Helper.ParseToValidDate(dte, Format, true);
                    }
                }
                else
                {
                    ((Label)e.Row.FindControl("lblPDt")).Text = "01/01/1970";
                }


                // To show or hide work progress
                Label lblWorkprogress = ((Label)e.Row.FindControl("lblWorkComplete"));
                // Same rule as the header branch: the per-row progress label shows only for the
                // exact value "1".
                if (htAppSetting["IsAutoWorkProgress"] != null)
                {
                    if (Convert.ToString(htAppSetting["IsAutoWorkProgress"]) == "1")
                    {
                        lblWorkprogress.Visible = true;
                    }
                    else
                    {
                        lblWorkprogress.Visible = false;
                        e.Row.Cells[3].BorderStyle = BorderStyle.NotSet;
                        e.Row.Cells[4].BorderStyle = BorderStyle.NotSet;
                        e.Row.Cells[3].BorderWidth = 0;
                        e.Row.Cells[4].BorderWidth = 0;
                    }
                }
                else
                {
                    lblWorkprogress.Visible = false;
                    e.Row.Cells[3].BorderStyle = BorderStyle.NotSet;
                    e.Row.Cells[4].BorderStyle = BorderStyle.NotSet;
                    e.Row.Cells[3].BorderWidth = 0;
                    e.Row.Cells[4].BorderWidth = 0;
                }


                // The thread culture is switched from en-GB to en-US here, after this row's date
                // has already been parsed. The change stays on the thread, so Convert.ToDateTime
                // for every later row parses with en-US.
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "en-GB")
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                }
                // Changing row color according to session requested status.
                HiddenField sessionstatus = ((HiddenField)e.Row.FindControl("hdnSOSStatus"));
                // The hidden field carries the row's status. Status "20" paints the row light
                // green.
                if (sessionstatus.Value == "20")
                {
                    e.Row.BackColor = Color.FromName("#9bff99");
                }
                // If actual hours exceed estimated hours then color the row.
                if (Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower() == "true"
                    && Convert.ToString(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["MonthlyOrder"]) == "false")
                {
                    double ActHrs = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Actual_Hours"]);
                    double EstHrs = Convert.ToDouble(dsDetail.Tables[0].Rows[e.Row.DataItemIndex]["Estimated_Hours"]);
                    if (ActHrs > EstHrs)
                        e.Row.BackColor = Color.FromName("#ef7272");
                }

            }
        }
        catch (Exception ex)
        {
            // Logging is optional, but the exception is always rethrown. The log entry records the
            // method name and the session user.
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".gvDetail1_RowDataBound";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                String info = "Parameters - Username:" + username + Environment.NewLine;
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                 source, info, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            // A bare throw keeps the original stack trace for the page's error handling.
            throw;
        }
    }
    /// <summary>
    /// Handler for gvDetail2: it localizes six header captions and, for data rows, applies the same
    /// status-20 green color as gvDetail1. It has no address, date or hours logic.
    /// </summary>
    protected void gvDetail2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((Label)e.Row.FindControl("lblSegmentHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_Segment_") as string;
                ((Label)e.Row.FindControl("lblStartDateHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_StartDate_") as string;
                ((Label)e.Row.FindControl("lblEndDateHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_EndDate_") as string;
                ((Label)e.Row.FindControl("lblSchHoursHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_SchHours_") as string;
                ((Label)e.Row.FindControl("lblActHoursHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_ActHours_") as string;
                ((Label)e.Row.FindControl("lblEstHoursHdr")).Text = HttpContext.GetGlobalResourceObject("_Default", "_EstHours_") as string;
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                HiddenField sessionstatus = ((HiddenField)e.Row.FindControl("hdnSOSStatus"));
                if (sessionstatus.Value == "20")
                {
                    e.Row.BackColor = Color.FromName("#9bff99");
                }
            }

        }
        catch (Exception ex)
        {
            // Same logging and rethrow pattern as gvDetail1, tagged with this handler's name.
            if (LogUtility.EnableExceptionLog)
            {
                string methodName = className + ".gvDetail2_RowDataBound";
                string username = Convert.ToString(Session["CURRENT_USER"]);
                String info = "Parameters - Username:" + username + Environment.NewLine;
                string innerException = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(username), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                 source, info, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerException);
            }
            throw;
        }

    }
}
