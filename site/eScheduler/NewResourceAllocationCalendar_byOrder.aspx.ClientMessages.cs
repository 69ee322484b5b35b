/*
 * Builds the localized text and settings that the reallocate-by-order calendar page needs in the
 * browser, and emits them as inline script blocks. SetJavascriptMessages reads strings from the
 * "_Default" global resource set, plus a few values from session, the two app-setting tables and
 * the allocation and deallocation mail templates. It joins them into one run of JavaScript
 * variable assignments registered under the key "InitVar". SetMenuVariables builds three HTML
 * context-menu fragments, caches each in session the first time, and registers them as the string
 * variables sosMenu, sosMenu1 and RscMenu. Both methods write trace entries at start and end for
 * users selected for tracing, and on any exception they write a log entry and then rethrow.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using eInfra.Logging;
using System.Text;
using System.Resources;
using System.Data;
using System.Net.Mail;
using eService.eScheduler;
using eInfra.MailDetailsAdapter;
using eInfra.PushNotification;
using Newtonsoft.Json;
using System.Web.Security;
using System.Web.Services;

using System.Web.UI.HtmlControls;

using MELNELIN.eInfra.DiagnosticsSetup;
using System.Data.SqlClient;
/// <summary>
/// @Class Name: _Default
/// @Description: This class contains the entire logic for Reallocate Work Order by Order page
/// </summary>
public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// function to Set JavaScript Messages From Resource File
    /// </summary>
    public void SetJavascriptMessages()
    {
        // Appending the method name to the page's className field lets log entries from this
        // method be told apart from those of other methods on the same page.
        string className = this.className + ".SetJavascriptMessages";
        string svMsg = string.Empty, strUname = string.Empty;
        const string methodName = "SetJavascriptMessages()";
        TraceUtils.TraceMethodExit(methodName);

        try
        {

            //To Diff Seesion for multiple user
            strUname = Convert.ToString(Session["CURRENT_USER"]);
            // isTrace is worked out once and gates both the start entry and the end entry.
            // Exception logging is switched separately by EnableExceptionLog, so a failure can be
            // logged even when tracing is off for this user.
            bool isTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUname, LoggingConstants.CALL_FROM_TR));
            if (isTrace)
            {
                // svMsg is filled only when tracing is on. The catch block fills it if it is still
                // empty, so an exception entry always carries the username.
                svMsg = "Parameters - Username: " + strUname + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUname), className, LoggingConstants.MSG_METHOD_START, this.source, svMsg, "", "", "", "");
            }
            //Day
            StringBuilder sbDayMonth = new StringBuilder();

            // Each sVar/sValue pair below becomes one JavaScript assignment: sVar is the
            // client-side variable name and sValue its text. For example, if _Sunday_ resolves to
            // "Sun", the builder receives daySun='Sun'; and later entries follow straight on with
            // no separator between them.
            string sVar, sValue;
            sVar = "daySun";

            // `as string` gives null when the resource key is absent. Concatenating null adds
            // nothing, so a missing key produces daySun=''; instead of an exception.
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Sunday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "dayMon";

            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Monday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "dayTue";

            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Tuesday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "dayWed";

            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Wednesday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "dayThu";

            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Thursday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "dayFri";

            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Friday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "daySat";

            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Saturday_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            // The month names follow the same single-quoted pattern, monJan through monDec, each
            // taken from its own resource key.
            sVar = "monJan";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_January_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monFeb";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_February_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monMar";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_March_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monApr";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_April_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monMay";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_May_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monJun";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_June_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monJul";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_July_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monAug";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_August_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monSep";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_September_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monOct";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_October_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monNov";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_November_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "monDec";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_December_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "language";
            // A non-empty session language is used as the value. When the session entry is null or
            // empty, sValue is not reassigned, so the appended value is whatever sValue last held.
            if (Session["Language"] != null && Convert.ToString(Session["Language"]) != "")
            {
                sValue = Convert.ToString(Session["Language"]);
            }
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "IsJapanAddressFormat";
            // Convert.ToString turns a missing htAppSetting entry (null) into an empty string, so
            // the client variable becomes '' rather than the call throwing.
            sValue = Convert.ToString(htAppSetting["IsJapanAddressFormat"]);
            sbDayMonth.Append(sVar + "='" + sValue + "';");

            //Message for past date
            sVar = "MsgNoPastAlloc";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_NoPastAllocations_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");

            // From here most entries switch to double-quoted literals. Values are inserted as they
            // are, so each entry's quote style decides which quote character its resource text can
            // contain without ending the literal.
            sVar = "msgHolidayAlloc";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_HolidayAllocations_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "msgProcessAlloc";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ProceedAllocation_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "msgEndDtGtProm";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EndDtGtProm_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");



            sVar = "msgSelectedSOS";
            // This call uses ToString() rather than `as string`, so a missing key throws
            // NullReferenceException, which the catch block logs and rethrows. The Replace puts a
            // backslash before each apostrophe: "Order's" becomes Order\'s, and JavaScript reads
            // that back as a plain apostrophe.
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_SelectedOrders_").ToString().Replace("'", "\\'");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgResourceName";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ResourceName_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgDt";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Date_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgSOS";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ServiceOrders_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgStDt";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_StartTime") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgEdDt";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EndTime_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgAllocMore";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_AllocMoreThanSch_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgInvalidST";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_InvalidStartTime_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgInvalidET";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_InvalidEndTime_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "msgSTETSame";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_SameStartEnd_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "msgSTGtET";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_StartGtEnd_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "msgAllocDtAlert";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_AllocDateNBSch_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "lblChangeBranch";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ChangeBranch_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "lblChangeCompany";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ChangeCompany_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "lblAdvFilter";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_AdvanceSearch_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "lblbtnSearch";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Search_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "lblSave";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Save_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "lblClose";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Close_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "tdTechnician";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Technician_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "tdNotification";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_NotificationMsg_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "sosToolTip";
            // The same ToString-and-escape pattern is used here and for rscToolTip, so either key
            // being absent also ends the method through the catch block.
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_SelectWorkOrder_").ToString().Replace("'", "\\'");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "rscToolTip";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ViewMechDetails_").ToString().Replace("'", "\\'");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "bkPrtTT";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_BackOrder_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "bkPromdtTT";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_PromiseDateExp_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "bkWorkSchdTT";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_WorkOrderScheduled_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "searchSO";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_SearchServiceOrder_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "NotifyMsg";
            // NotifyBy is read from AppSettings, not htAppSetting, and is lower-cased, so client
            // code sees it in lower case. Convert.ToString maps a missing entry to an empty string
            // before ToLower, so this line does not throw on a missing key.
            sValue = Convert.ToString(AppSettings["NotifyBy"]).ToLower();
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            // The allocation and deallocation mail templates are looked up by name, and only the
            // SendMail column of the first row of the first table is read. If a lookup returns no
            // table or no row, the indexer throws, the catch block rethrows, and no "InitVar"
            // script is registered at all.
            MailDetails mail = new MailDetails();
            DataSet ds = mail.GetTemplateDetailsByName("AllocationMailTemplate", "");

            sVar = "NotifyAllocMsgFlag";
            // The flag is "1" only when SendMail's text equals "true" in any letter case, such as
            // "True" or "TRUE". Any other text, including a DBNull value whose ToString is empty,
            // gives "0".
            if (ds.Tables[0].Rows[0]["SendMail"].ToString().ToLower() == "true")
            {
                sValue = "1";
            }
            else
            {

                sValue = "0";
            }

            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "NotifyDeallocMsgFlag";
            // This uses the same rule as the allocation flag, applied to the deallocation
            // template's first row.
            DataSet dsDeallocEmailID = mail.GetTemplateDetailsByName("DeallocationMailTemplate", "");
            if (dsDeallocEmailID.Tables[0].Rows[0]["SendMail"].ToString().ToLower() == "true")
            {
                sValue = "1";
            }
            else
            {

                sValue = "0";
            }
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "SOSegment";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "lblSOSegment") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "Status";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Status_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "CustomerName";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_CustomerName_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EstStartTime";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "lblEstStartTime") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EstEndTime";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "lblEstEndTime") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "WorkAddr";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_WorkAddr_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "Details";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Details_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "UnitNumber";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_UnitNumber_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EquipmentAddress";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EquimentAddress_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "NoImage";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "lblNoImage") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EmployeeID";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EmployeeID_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "ServiceCenter";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ServiceCenter_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "Foreman";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Foreman_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "LocationUpdated";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "lblLocationUpdated") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "AssignedSOMapView";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "lblAssignedSOMap") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "ServiceOrders";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ServiceOrders_") as string; ;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "StartDate";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_StartDate_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EndDate";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EndDate_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "Reset";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Reset_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "ResetDesc";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ClickonBacktogetoriginalMap_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EquipADDNotAvail";
            // Convert.ToString here means a missing key yields empty text instead of throwing,
            // unlike the ToString() calls on other entries. Apostrophes are escaped the same way
            // as in msgSelectedSOS.
            sValue = Convert.ToString(HttpContext.GetGlobalResourceObject("_Default", "_EquipmentAddUnAvailable_")).Replace("'", "\\'");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EquipLocationUpdatedOn";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EuipGPSUpdatedOn_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "enterCodeName";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EnterCodeName_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "enterCodeDesc";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EnterCodeDesc_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "enterServOrdNo";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EnterServOrdNo_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "enterSerialNo";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EnterSerialNo_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "selectFromDate";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_PurgeFromDate_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "selectToDate";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_PurgeToDate_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "validateToDate";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ToDateCannotBeGreaterFromDate_") as string;
            // validateToDate, culture and the two back-order messages go back to single-quoted
            // literals, so their text must not contain an unescaped apostrophe.
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "culture";
            // The culture value comes from GetCulture() rather than from the resource set.
            sValue = GetCulture();
            sbDayMonth.Append(sVar + "='" + sValue + "';");

            sVar = "DisAllowBckOrderParts";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_DisAllowBckOrderPartsMsg_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");
            sVar = "DisAllowBckOrderParts1";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_DisAllowBckOrderPartsMsg1_") as string;
            sbDayMonth.Append(sVar + "='" + sValue + "';");

            // The entries from here revert to double quotes. They cover selection prompts and
            // labels for service order, segment, company, service center and view details.
            sVar = "companyNotSelect";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_companyNotSelectMsg_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "serviceCenterNotSelect";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_serviceCenterNotSelectMsg_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "ServiceOrder";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ServiceOrder_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "Segment";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_lblSegment_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "Company";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_lblCompany_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "ServiceCenter";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ServiceCenter_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "ViewDetails";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_lblviewdetails_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            //for popup default
            sVar = "liSOS";
            // Replace("//", "/") collapses each doubled slash in the resource text into one: for
            // example "Show//Hide" becomes "Show/Hide". The same treatment is applied to the
            // technician and equipment labels below.
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ShowHideSOS_").ToString().Replace("//", "/");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "liTech";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ShowHideTech_").ToString().Replace("//", "/");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "liEquip";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ShowHideEquip_").ToString().Replace("//", "/");
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            //Allocation show on Map

            sVar = "showSOS";
            // The default comes from htAppSetting and is trimmed. A non-empty session value
            // overrides it and is used untrimmed. ToString() on the setting throws if the
            // ShowOnMapSOS key is absent, even when the session holds a value.
            sValue = htAppSetting["ShowOnMapSOS"].ToString().Trim();
            //ShowOnMapSOS
            if (Session["ShowOnMapSOS"] != null && Convert.ToString(Session["ShowOnMapSOS"]) != string.Empty)
            {
                sValue = Session["ShowOnMapSOS"].ToString();
            }
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "ShowOnMapEquip";
            // This follows the same default-then-session-override rule for equipment; a missing
            // htAppSetting key throws here too.
            sValue = htAppSetting["ShowOnMapEquip"].ToString().Trim();
            if (Session["ShowOnMapEquip"] != null && Convert.ToString(Session["ShowOnMapEquip"]) != string.Empty)
            {
                sValue = Session["ShowOnMapEquip"].ToString();
            }
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "ShowOnMapTech";
            // This follows the same rule for technicians; the session value, when present and
            // non-empty, takes precedence over the trimmed app setting.
            sValue = htAppSetting["ShowOnMapTech"].ToString().Trim();
            if (Session["ShowOnMapTech"] != null && Convert.ToString(Session["ShowOnMapTech"]) != string.Empty)
            {
                sValue = Session["ShowOnMapTech"].ToString();
            }
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "techFilterDisable";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_TechFilterDisableOnMap_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");


            sVar = "mapDisable";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_mapDisable_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "EstHrsSumValidation";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EstHrsSumValidation_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "EstHrsSingleSOValidation";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_EstHrsSingleSOValidation_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "CustMach";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_CustMach_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "Serial";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_SerialNum_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            sVar = "Model";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_Model_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");


            sVar = "ResizeStartedOrder";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_ResizeStartedOrder_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");
            sVar = "CannotReallocadealloc";
            sValue = HttpContext.GetGlobalResourceObject("_Default", "_CannotReallocadealloc_") as string;
            sbDayMonth.Append(sVar + "=\"" + sValue + "\";");

            // The whole builder is wrapped in one script element under type GetType() and key
            // "InitVar". ClientScriptManager registers a given type and key only once per page, so
            // a second call in the same request adds nothing. The statements are bare assignments,
            // so in non-strict script they create globals that the page's scripts read.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "InitVar",
                "<script>" + sbDayMonth.ToString() + ";</script>");
            // The end entry is written only on the success path; an exception skips it and is
            // logged by the catch block instead.
            if (isTrace)
                LogUtility.AddLogDetails(Convert.ToString(strUname), className, LoggingConstants.MSG_METHOD_END, this.source, "", "", "", "", "");
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // svMsg is still empty here when tracing was off, so the username is added before
                // the exception entry is written.
                if (svMsg == string.Empty)
                {
                    svMsg = "Parameters - Username:" + strUname + Environment.NewLine;
                }

                // The serialized exception is stored alongside its message and stack trace, so the
                // log entry keeps the details beyond the plain message text.
                string exMessageSerialized = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUname), className, LoggingConstants.MSG_METHOD_EXCEPTION, this.source, svMsg, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exMessageSerialized);
            }

            // `throw;` rethrows the original exception with its stack trace, so the caller still
            // sees the failure after it has been logged.
            throw;
        }
        // This exit trace runs only when the try block completes without an exception.
        TraceUtils.TraceMethodExit(methodName);
    }

    /// <summary>
    /// Builds three context-menu HTML fragments and publishes them as client-side string variables.
    /// Each fragment is built only when its session entry is empty, then stored there. Later calls
    /// in the same session therefore reuse the cached HTML even if the permission flags or
    /// ViewState values it was built from have changed; clearing the session key forces a rebuild.
    /// </summary>
    protected void SetMenuVariables()
    {
        string className = this.className + ".SetMenuVariables";
        // The first menu is built with this instance. The later menus each create a new builder so
        // their links do not pile onto the earlier menu's text.
        StringBuilder sbMenu = new StringBuilder();
        string svMsg = string.Empty, strUname = string.Empty;

        try
        {
            //To Diff Seesion for multiple user
            strUname = Convert.ToString(Session["CURRENT_USER"]);
            bool isTrace = (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUname, LoggingConstants.CALL_FROM_TR));
            if (isTrace)
            {
                svMsg = "Parameters - Username: " + strUname + Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUname), className, LoggingConstants.MSG_METHOD_START, this.source, svMsg, "", "", "", "");
            }

            // `Session[...] + ""` turns a null entry into an empty string, so both a missing and
            // an empty cached value cause the menu to be built.
            if (Session["InitSOSMenu"] + "" == "")
            {
                // The anchor's class and href attributes are unquoted, so the href value must
                // contain no spaces or it would be cut short. The link text is the resource found
                // under the key held in lblMenuDtls.
                sbMenu.Append("<a class=txtsmall href=javascript:ShowAllDetailsTab()>" + HttpContext.GetGlobalResourceObject("_Default", lblMenuDtls) + "</a><br/>");
                // The suitable-mechanic link is added only when NOT_AUTH_TO_SCHEDULE is not "true"
                // and ViewState holds true for suitablemechanic.
                // Session["NOT_AUTH_TO_SCHEDULE"].ToString() throws if that entry is absent, and
                // the ViewState value must be a boxed bool or the cast throws.
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true" && ViewState["suitablemechanic"] != null && (bool)ViewState["suitablemechanic"])
                {
                    sbMenu.Append("<a class=txtsmall href=javascript:javascript:GetSuitableMech();>" + HttpContext.GetGlobalResourceObject("_Default", lblMenuSuitMech) + "</a><br/>");
                }

                Session["InitSOSMenu"] = sbMenu.ToString();
            }

            // The cached HTML is placed inside a double-quoted JavaScript string. It contains no
            // double quotes itself, because its attributes are unquoted and its script arguments
            // use single quotes.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "InitSOSMenu",
               "<script>sosMenu=\"" + Session["InitSOSMenu"].ToString() + "\";</script>");

            if (Session["InitSOS1Menu"] + "" == "")
            {
                sbMenu = new StringBuilder();
                // The deallocate and reallocate links need scheduling authorization plus their own
                // session permission flag. Each flag is cast only after a null check, and a
                // non-bool value would make the cast throw.
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
                {
                    if (Session["scheduleallocationsDelete"] != null && (bool)Session["scheduleallocationsDelete"])
                    {
                        // In the confirmation text each ' is replaced by # and each space by ~~:
                        // for example "Don't remove" becomes "Don#t~~remove". This keeps the
                        // single-quoted argument and the unquoted href free of characters that
                        // would end them early.
                        sbMenu.Append("<a class=txtsmall href =javascript:DeallocSOS('" + HttpContext.GetGlobalResourceObject("_Default", "_DeallocationMessage_").ToString().Replace("'", "#").Replace(" ", "~~") + "'); >" + HttpContext.GetGlobalResourceObject("_Default", lblMenuDealloc).ToString() + "</a><br/>");
                    }
                    if (Session["scheduleallocationsEdit"] != null && (bool)Session["scheduleallocationsEdit"])
                    {
                        // The reallocation message gets the same # and ~~ substitutions before
                        // being passed to ReAlloc; the link text comes from the key held in
                        // lblMenuRealloc.
                        sbMenu.Append("<a class=txtsmall href=javascript:ReAlloc('" + HttpContext.GetGlobalResourceObject("_Default", "_WorkOrderReallocation_").ToString().Replace("'", "#").Replace(" ", "~~") + "') >" + HttpContext.GetGlobalResourceObject("_Default", lblMenuRealloc) + "</a><br/>");
                    }
                }

                // These four links (details, customer details, assign and resend allocation mail)
                // are added for every user, whatever the scheduling permissions.
                sbMenu.Append("<a class=txtsmall href=javascript:ShowDetailsFromTabUsingHdnField()>" + HttpContext.GetGlobalResourceObject("_Default", lblMenuDtls) + "</a><br/>");
                sbMenu.Append("<a class=txtsmall href=javascript:ShowCustomerDetails1()>" + HttpContext.GetGlobalResourceObject("_Default", lblMenuCustDtls) + "</a><br/>");
                sbMenu.Append("<a class=txtsmall href=javascript:ShowResourceList()>" + HttpContext.GetGlobalResourceObject("_Default", lblMenuAssign) + "</a><br/>");
                sbMenu.Append("<a class=txtsmall href=javascript:ResendAllocMail()>" + HttpContext.GetGlobalResourceObject("_Default", lblResendAllocMail) + "</a><br/>");

                // The finished HTML is cached even when it holds only the four unconditional
                // links. Permission changes later in the session therefore do not add the
                // deallocate or reallocate links.
                Session["InitSOS1Menu"] = sbMenu.ToString();
            }

            Page.ClientScript.RegisterClientScriptBlock(GetType(), "InitSOS1Menu",
           "<script>sosMenu1=\"" + Session["InitSOS1Menu"].ToString() + "\";</script>");

            // The technician menu has no permission checks, so its cached content is the same for
            // every user apart from the resource language.
            if (Session["InitRscMenu"] + "" == "")
            {
                sbMenu = new StringBuilder();

                sbMenu.Append("<a class=txtsmall href=javascript:ShowTechnicianAllDetailsTab();>" + HttpContext.GetGlobalResourceObject("_Default", lblMenuDtls) + "</a><br/>");
                sbMenu.Append("<a class=txtsmall href=javascript:showTechnicianOnMap();>" + HttpContext.GetGlobalResourceObject("_Default", "_ShowOnMap_") + "</a><br/>");

                Session["InitRscMenu"] = sbMenu.ToString();
            }

            // Like the other two menus, this registration runs on every call, whether or not the
            // fragment was rebuilt on this call.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "InitRscMenu",
           "<script>RscMenu=\"" + Session["InitRscMenu"].ToString() + "\";</script>");

            // The end entry is written only if all three menus were registered without an
            // exception.
            if (isTrace)
                LogUtility.AddLogDetails(Convert.ToString(strUname), className, LoggingConstants.MSG_METHOD_END, this.source, "", "", "", "", "");
        }
        catch (Exception ex)
        {
            // Exception handling matches SetJavascriptMessages: log when exception logging is on,
            // filling svMsg with the username if tracing left it empty, then rethrow.
            if (LogUtility.EnableExceptionLog)
            {
                if (svMsg == string.Empty)
                {
                    svMsg = "Parameters - Username:" + strUname + Environment.NewLine;
                }

                string exMessageSerialized = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUname), className, LoggingConstants.MSG_METHOD_EXCEPTION, this.source, svMsg, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exMessageSerialized);
            }

            // Rethrowing keeps the original stack trace, so the page's caller still receives the
            // failure after it is logged.
            throw;
        }
    }
}
