/*
 * Sets the page title, labels, tab buttons, grid pager captions, hover tooltips and client-side
 * message variables to localized text from the "_Default" global resource set. All of this happens
 * only while the session holds a CURRENT_USER value. Trace entries are written at method start and
 * end when logging is enabled for that user. Any exception is logged with its message, stack trace
 * and serialized form, then rethrown to the caller.
 */
#region NameSpaces

using eInfra.Logging;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

#endregion

public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Methods

    public void ApplyCultureSpecificNames()
    {
        // Key under which every log entry of this method is recorded, combining the class name
        // with the method name.
        string methodName = className + ".ApplyCultureSpecificNames";
        string debugLogString = string.Empty;
        string userName = string.Empty;
        bool isLogActive;

        try
        {
            userName = Convert.ToString(Session["CURRENT_USER"]);
            // Worked out once, so the start and end entries are either both written or both
            // skipped, even if logging settings change during the call.
            isLogActive = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);

            if (isLogActive)
            {
                debugLogString = "Parameters - Username: " + userName + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, debugLogString, "", "", "", "");
            }

            // With no user in session nothing is localized and controls keep their markup text,
            // but the end-of-method log entry is still written.
            if (Session["CURRENT_USER"] != null)
            {

                Profile.GetProfile(Session["CURRENT_USER"].ToString());
                // The title is the resource text, then strCompanyName, then a closing "]"; for
                // resource "Board [" and company "X" the title is "Board [X]".
                this.Page.Header.Title = (GetGlobalResourceObject("_Default", "_ServiceOrderPlanningBoard_") as string) + strCompanyName + "]";

                lblWeekInyear.Text = GetGlobalResourceObject("_Default", "lblWeekInyear") as string;

                btnTab1.Text = GetGlobalResourceObject("_Default", "_OrderInfo_") as string;
                btnTab2.Text = GetGlobalResourceObject("_Default", "_MoreInfo_") as string;
                btnTab3.Text = GetGlobalResourceObject("_Default", "TabPnl3") as string;

                btnTab1.ToolTip = GetGlobalResourceObject("_Default", "_OrderInfo_") as string;
                btnTab2.ToolTip = GetGlobalResourceObject("_Default", "_MoreInfo_") as string;
                btnTab3.ToolTip = GetGlobalResourceObject("_Default", "TabPnl3") as string;

                hlinkLegend.InnerText = GetGlobalResourceObject("_Default", "_Legend_") as string;
                lnkbtnadmin.Text = GetGlobalResourceObject("_Default", "_Admin_") as string;
                lnkAboutus.Text = GetGlobalResourceObject("_Default", "_About_") as string;
                // Unlike the "as string" lookups, ToString() throws when the key is absent, which
                // lands in the catch block below. Apostrophes become backslash-apostrophe, so
                // "Prev's" becomes "Prev\'s".
                btnPreviousWeek.Text = GetGlobalResourceObject("_Default", "_PrevWeek_").ToString().Replace("'", "\\'");
                btnPrevious.Text = GetGlobalResourceObject("_Default", "_PrevDay_").ToString().Replace("'", "\\'");
                btnNextWeek.Text = GetGlobalResourceObject("_Default", "_NextWeek_").ToString().Replace("'", "\\'");
                btnNext.Text = GetGlobalResourceObject("_Default", "_NextDay_").ToString().Replace("'", "\\'");
                btnSearchServiceOrder.Text = GetGlobalResourceObject("_Default", "_Go_") as string;
                lblGoto.Text = GetGlobalResourceObject("_Default", "_Goto_") as string;
                Label2.Text = GetGlobalResourceObject("_Default", "_WeekOf_") as string;


                // The chained assignment gives all three grids the same pager caption from a
                // single lookup.
                gvSOS3.PagerSettings.FirstPageText = gvSOS2.PagerSettings.FirstPageText = gvSOS1.PagerSettings.FirstPageText = GetGlobalResourceObject("_Default", "_First_") as string;
                gvSOS3.PagerSettings.NextPageText = gvSOS2.PagerSettings.NextPageText = gvSOS1.PagerSettings.NextPageText = GetGlobalResourceObject("_Default", "_Next_") as string;
                gvSOS3.PagerSettings.PreviousPageText = gvSOS2.PagerSettings.PreviousPageText = gvSOS1.PagerSettings.PreviousPageText = GetGlobalResourceObject("_Default", "_Previous_") as string;
                gvSOS3.PagerSettings.LastPageText = gvSOS2.PagerSettings.LastPageText = gvSOS1.PagerSettings.LastPageText = GetGlobalResourceObject("_Default", "_Last_") as string;
                // Quotes are escaped before spaces are swapped for "&nbsp", so "Tech 'A'" becomes
                // "Tech&nbsp\'A\'" inside the BTT call. The onmouseout handler on the next line
                // calls UnTip().
                TechViewFilter.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_TechFilterMsg_").ToString().Replace("'", "\\'").Replace(" ", "&nbsp") + "');");
                TechViewFilter.Attributes.Add("onmouseout", "UnTip();");
                advSearchOnWorkPanel.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_advSearchOnWorkPanel_").ToString().Replace("'", "\\'").Replace(" ", "&nbsp") + "');");
                advSearchOnWorkPanel.Attributes.Add("onmouseout", "UnTip();");
                btnWorkOrderApply.Text = GetGlobalResourceObject("_Default", "_Apply_").ToString();
                btnTechViewApply.Text = GetGlobalResourceObject("_Default", "_Apply_").ToString();
                btnReset.Text = GetGlobalResourceObject("_Default", "_ResetToDefault_").ToString();
                btnReset.ToolTip = GetGlobalResourceObject("_Default", "_ResetToDefault_").ToString();
                btnResetToDefaultMulti.Text = GetGlobalResourceObject("_Default", "_ResetToDefault_").ToString();
                divFilter.InnerText = GetGlobalResourceObject("_Default", "_FilterByCompanyAndSC_").ToString();
                H1.InnerText = GetGlobalResourceObject("_Default", "_TechFilter_").ToString();
                lblselectSCtech.InnerText = GetGlobalResourceObject("_Default", "_selectSCtech_").ToString();
                lblyouhavehdr.Text = GetGlobalResourceObject("_Default", "_lblYouhave_").ToString();
                lblNotificationHdr.Text = GetGlobalResourceObject("_Default", "_lblNotifications_").ToString();
                lblseemore.Text = GetGlobalResourceObject("_Default", "_lblSeeMore_").ToString();
                advanceFilter.InnerText = GetGlobalResourceObject("_Default", "_AdvanceSearch_") as string;
                // Backslashes must be doubled before quotes are escaped; the other order would
                // double the backslash added for each quote and end the script string early. For
                // example, a\b's becomes a\\b\'s. A missing key gives an empty string here, not an
                // exception, because Convert.ToString turns null into "". The type-and-key pair
                // makes ASP.NET emit each variable only once per response.
                ScriptManager.RegisterStartupScript(this, GetType(), "msgAlloc", "msgAlloc ='" + Convert.ToString(GetGlobalResourceObject("_Default", "_msgAlloc_")).Replace("\\", "\\\\").Replace("'", "\\'") + "';", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "msgRealloc", "msgRealloc ='" + Convert.ToString(GetGlobalResourceObject("_Default", "_msgRealloc_")).Replace("\\", "\\\\").Replace("'", "\\'") + "';", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "msgDealloc", "msgDealloc ='" + Convert.ToString(GetGlobalResourceObject("_Default", "_msgDealloc_")).Replace("\\", "\\\\").Replace("'", "\\'") + "';", true);
                divFilterMap.InnerText = GetGlobalResourceObject("_Default", "_FilterMap_").ToString();
                btnCustGrid.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_CustomizeGrid_").ToString().Replace("'", "\\'").Replace(" ", "&nbsp") + "');");
                btnCustGrid.Attributes.Add("onmouseout", "UnTip();");
                imgDayView.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_DailyAllocView_").ToString().Replace("'", "\\'").Replace(" ", "&nbsp") + "');");
                imgDayView.Attributes.Add("onmouseout", "UnTip();");
                // Runs after the controls above are set, and only when a user is in session.
                SetJavascriptMessages();
            }
            if (isLogActive)
            {
                LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
        }
        catch (Exception ex)
        {
            // log exception
            if (LogUtility.EnableExceptionLog)
            {
                // Rebuilds the parameter text when the exception struck before it was set, or when
                // trace logging was off.
                if (debugLogString == string.Empty)
                {
                    debugLogString = "Parameters - Username:" + userName + Environment.NewLine;
                }
                string logItemValue = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, debugLogString, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logItemValue);
            }
            // A bare throw keeps the original stack trace for the caller after the exception has
            // been logged.
            throw;
        }
    }
}
#endregion
