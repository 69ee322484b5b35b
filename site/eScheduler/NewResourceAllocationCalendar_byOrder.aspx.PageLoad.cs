/*
 * Runs on every request to the resource allocation board and decides how much of the board to
 * rebuild. It first restores page settings from configuration, the htAppSetting table and Session,
 * and stops early if the session is not marked alive. It then reads the postback's __EVENTTARGET
 * and the hdnfld command field to choose which steps to run: rebuild a text filter from the header
 * filter boxes, refill the service order list, redraw the weekly allocation matrix, deallocate, or
 * switch company or branch. Session is the state shared between requests, so later steps depend on
 * values earlier steps or earlier requests stored. A full reload, which resolves the active
 * service center and binds the week's data, runs on the first request, after an allocation or
 * switch, or when hdnPrevPage is set.
 */
using System;
 using System.Data;
 using System.Threading;
 using System.Web.UI;
 using System.Web.UI.WebControls;
 using MELNELIN.eInfra.Admin.DAL;
 using eInfra.Logging;
 using MELNELIN.eService.eScheduler;
 using System.Data.SqlClient;
 using System.Configuration;
 using System.Web.UI.HtmlControls;
 using System.Web;
 using Newtonsoft.Json;
 using Newtonsoft.Json.Linq;

public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{
  /// <summary>
  /// Every exception thrown inside the try block is logged and rethrown, but the statements before
  /// the try (configuration reads, the session check, the company switch) are not covered by that
  /// logging.
  /// </summary>
  protected void Page_Load(object sender, EventArgs e)
  {
    // Label used for the start, end and exception log entries so all three can be matched to this
    // method.
    string MethodName = className + ".Page_Load";
    string logParameter = string.Empty;
    string userName = string.Empty;
    userName = Convert.ToString(Session["CURRENT_USER"]);
    // Computed once so the start and end trace entries are written as a pair; exception logging is
    // gated separately by EnableExceptionLog.
    bool exeLog = eInfra.Logging.LogUtility.EnableLog && eInfra.Logging.LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);

    if (exeLog)
    {
      logParameter = "Parameters - Username: " + userName + Environment.NewLine;
      eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(userName), MethodName, LoggingConstants.MSG_METHOD_START, source, logParameter, "", "", "", "");
    }

    // && binds tighter than ||, so each pair is a non-null, non-empty test on one show-on-map
    // field. On a first request these fields still hold their markup values, because they are
    // filled from settings further down. Registering again under the same type and key "googleAPI"
    // later in the same request is ignored by ClientScriptManager, so the map script is emitted at
    // most once.
    if (hdnShowSOS.Value != null && hdnShowSOS.Value != string.Empty || hdnShowTech.Value != null && hdnShowTech.Value != string.Empty || hdnShowEquip.Value != null && hdnShowEquip.Value != string.Empty || hdnfld.Value == "SuitMech")
    {
      //Register Google MAP API Script

      Page.ClientScript.RegisterClientScriptBlock(GetType(), "googleAPI",
                                            "<script type=text/javascript src =" + Convert.ToString(ConfigurationManager.AppSettings["GoogleApi"]) + language + "> </script>");
    }

    lblErrorMessage1.Visible = false;
    ucPaging.Visible = false;
    // Handlers attached in code are not kept between requests, so both pager events are subscribed
    // again on every load, postbacks included.
    ucPaging.PageIndexChanged += gvAllocMtx_PageIndexChanging;
    ucPagingSO.PageIndexChanged += gvSOSegs_PageIndexChanging;
    // ToString on a missing AppSettings key throws NullReferenceException here, outside the try,
    // so it reaches the caller without being logged.
    hdnFormulaForNewMarker.Value = ConfigurationManager.AppSettings["FormulaForNewMarker"].ToString();
    hdnShowSOSTooltip.Value = ConfigurationManager.AppSettings["ShowSelectedSOSTooltip"].ToString();
    // Cleared on every request; the flag is only meaningful within the request that sets it.
    Session["HighlightSuitableResource"] = false;

    // Convert.ToBoolean accepts "true" or "false" in any case; any other text throws
    // FormatException.
    Button1.Visible = Convert.ToBoolean(ConfigurationManager.AppSettings["DisplayAnalyze"].ToString());

    // The client closes its popups and the rest of the load is skipped, so no grid is rebuilt for
    // an expired session. The settings above have already been applied by this point.
    if (Session["SESSION_IS_ALIVE"] == null || !(Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE")))
    {
      ScriptManager.RegisterStartupScript(this, GetType(), "Timeout", "javascript:CloseAllPopupAfterSessionTimeout();", true);
      return;
    }

    if (Session["MapViewState"] != null)
      hdnweeklyScreenView.Value = Session["MapViewState"].ToString();

    if (Session["CURRENT_COMPANY_ID"] != null)
    {
      strCompanyName = Session["CURRENT_COMPANY_ID"].ToString();
    }

    // A company switch is applied this early so the service center description data set below is
    // rebuilt for the new company. For a value such as "SwitchCompany,C1", str[0] contains
    // "company" and str[1] is "C1". The same command is handled again further down, where the
    // filter and sort state is cleared.
    if (hdnfld.Value != null && (hdnfld.Value.StartsWith("Switch")))
    {
      string[] str = new string[3];
      str = hdnfld.Value.Split(',');
      if (str[0].ToLower().Contains("company"))
      {
        // Setting this to null forces SetSCDescDS to run in the next step.
        DsSCWithDesc = null;
        strCompanyName = str[1];
        Session["CURRENT_COMPANY_ID"] = strCompanyName;
        ServiceOrderSegmentManager objservicesegmanager = new ServiceOrderSegmentManager();
        Session["LaborRateTimeUnit"] = objservicesegmanager.GetLaborRateTimeUnit(Session["CURRENT_COMPANY_ID"].ToString());

      }
    }

    if (DsSCWithDesc == null)
    {
      SetSCDescDS();
    }
    // First request only: htAppSetting supplies the defaults, and then any non-empty Session
    // values override the three show-on-map flags, so a user's earlier choice survives a page
    // reload.
    if (!IsPostBack)
    {
      Session["IsJapanAddress"] = htAppSetting["IsJapanAddressFormat"].ToString().ToLower();
      hdnMaxEstimatedHrsAllowed.Value = htAppSetting["MaxEstimatedHrsAllowed"].ToString();
      hdnShowSOS.Value = htAppSetting["ShowOnMapSOS"].ToString().Trim();
      hdnShowEquip.Value = htAppSetting["ShowOnMapEquip"].ToString().Trim();
      hdnShowTech.Value = htAppSetting["ShowOnMapTech"].ToString().Trim();
      if (Session["ShowOnMapSOS"] != null && Convert.ToString(Session["ShowOnMapSOS"]) != string.Empty)
        hdnShowSOS.Value = Session["ShowOnMapSOS"].ToString();
      if (Session["ShowOnMapEquip"] != null && Convert.ToString(Session["ShowOnMapEquip"]) != string.Empty)
        hdnShowEquip.Value = Session["ShowOnMapEquip"].ToString();
      if (Session["ShowOnMapTech"] != null && Convert.ToString(Session["ShowOnMapTech"]) != string.Empty)
        hdnShowTech.Value = Session["ShowOnMapTech"].ToString();

      // Runs once here on a first load; on postbacks it runs again only when the full reload finds
      // no active branch.
      FillMultiCompanyServiceCenter();
      // Three-way state. "true" loads the map script and offers the hide icon, "false" offers the
      // show icon, and any other value hides both icons.
      hdnShowMap.Value = htAppSetting["ShowMap"].ToString().ToLower();
      if (hdnShowMap.Value.ToLower() == "true")
      {
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "googleAPI",
                                       "<script type=text/javascript src =" + Convert.ToString(ConfigurationManager.AppSettings["GoogleApi"]) + language + "> </script>");
        imgShowMap.Visible = false;
        imgHideMap.Visible = true;
      }
      else if (hdnShowMap.Value.ToLower() == "false")
      {
        imgShowMap.Visible = true;
        imgHideMap.Visible = false;
      }
      else
      {
        imgShowMap.Visible = false;
        imgHideMap.Visible = false;
      }
      // Coming back from the exception report, the client restores the checkbox states of both
      // panels. Single quotes are removed so the list cannot end the JavaScript string literal.
      // serviceCenter is preferred over SelectedServiceCenterList when it is non-empty, and the
      // flag is reset so the restore happens only once.
      if (Convert.ToBoolean(Session["FromExceptionReport"]))
      {
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MaintainCheckboxState", "MaintainCheckboxStateTechView('" + Convert.ToString(Session["techServiceCenters"]).Replace("'", "") + "');", true);
        if (Session["serviceCenter"] != null && Convert.ToString(Session["serviceCenter"]) != "")
          ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MaintainCheckboxStateWorkPanel", "MaintainCheckboxStateWorkPanel('" + Convert.ToString(Session["serviceCenter"]).Replace("'", "") + "');", true);
        else
          ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MaintainCheckboxStateWorkPanel", "MaintainCheckboxStateWorkPanel('" + Convert.ToString(Session["SelectedServiceCenterList"]).Replace("'", "") + "');", true);
        Session["FromExceptionReport"] = false;
      }
      hrfseemore.Attributes.Add("href", "javascript:OpenNotificationGrid()");
      // With an advanced filter kept in session, the service order pager starts again from the
      // first page.
      if (Session["ADVFILTER"] != null)
      {
        ucPagingSO.ResetPaging();
      }
      // Cleared on every first load, so the grid refresh block below is skipped on a first GET and
      // the full reload falls back to DateTime.Now for the week.
      Session["ALLOCATION_START_DATE"] = null;

      // Application state is shared by all users; it is filled once when missing and then reused.
      if (System.Web.HttpContext.Current.Application["AppSettings"] == null)
      {
        ApplicationSettings ObjAS = new ApplicationSettings();
        System.Web.HttpContext.Current.Application["AppSettings"] = ObjAS.GetApplicationSettings();
      }
      // When the key exists, its trimmed, lower-cased text must be "true" or "false", or
      // Convert.ToBoolean throws.
      if (Convert.ToString(ConfigurationManager.AppSettings["SyncTechniciansbtn"]) != null)
      {
        ImageSyncTechnician.Visible = Convert.ToBoolean(Convert.ToString(ConfigurationManager.AppSettings["SyncTechniciansbtn"]).ToLower().Trim());
      }

    }
    // Page sizes are applied on every request and fall back to 25 orders and 10 technicians when
    // the setting is missing or blank. A non-numeric value makes Convert.ToInt32 throw.
    ucPagingSO.PageSize = htAppSetting["TotalSO"] != null && htAppSetting["TotalSO"].ToString().Trim() != string.Empty ? Convert.ToInt32(htAppSetting["TotalSO"]) : 25;
    ucPaging.PageSize = htAppSetting["TotalTechnician"] != null && htAppSetting["TotalTechnician"].ToString().Trim() != string.Empty ? Convert.ToInt32(htAppSetting["TotalTechnician"]) : 10;
    // Kept as text for the client; defaults to "8" when the setting is missing or blank, and the
    // backorder flag below defaults to "1".
    hdnMapZoomLevel.Value = htAppSetting["MapZoomLevel"] != null && htAppSetting["MapZoomLevel"].ToString().Trim() != string.Empty ? htAppSetting["MapZoomLevel"].ToString() : "8";

    hdnAllowBackOrderPartAllocation.Value = htAppSetting["AllowBackorderPartAllocation"] != null && htAppSetting["AllowBackorderPartAllocation"].ToString().Trim() != string.Empty ? htAppSetting["AllowBackorderPartAllocation"].ToString() : "1";
    UPanelResourcePlanningBoard.Update();
    // Appending "" treats a null and an empty session value alike. The first request caches the
    // htAppSetting format in Session, and later requests reuse it.
    if (Session["DateFormat"] + "" == "")
    {
      Format = htAppSetting["DateFormat"].ToString();
      Session["DateFormat"] = Format;
    }
    else
      Format = Session["DateFormat"].ToString();
    CalendarExtender1.Format = Format;
    // Used as a flag by the full reload: 0 while no service center is known, 1 once one is
    // resolved.
    int iCount = 0;
    string strEventTarget = string.Empty;
    try
    {
      lblSearchResult.Visible = false;
      lblSearchResult1.Visible = false;
      lblSearchResult2.Visible = false;
      lblSearchResult3.Visible = false;
      lblAutoMess.Visible = false;
      // Single quotes in the localized prompt are escaped as \' so it stays inside the JavaScript
      // string literal; return false keeps the link from navigating.
      lnkChangeCompany.Attributes.Add("onclick", "RenderChangeCompany('" + HttpContext.GetGlobalResourceObject("_Default", "_PlzSelectCompany_").ToString().Replace("'", "\\'") + "');return false;UnTip();");
      System.Globalization.Calendar objCal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
      DateTime objDateTime;
      // The Dec 31 text is built in the order the current culture parses dates: month/day/year for
      // en-US, year/month/day for ja, and day/month/year for all others.
      if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "en-US")
        objDateTime = Convert.ToDateTime("12/31/" + System.DateTime.Today.Year);
      else if (Thread.CurrentThread.CurrentCulture.Name.ToString() == "ja")
        objDateTime = Convert.ToDateTime(System.DateTime.Today.Year + "/12/31");
      else
        objDateTime = Convert.ToDateTime("31/12/" + System.DateTime.Today.Year);
      // With FirstDay, week 1 is the partial week holding Jan 1, and weeks start on Monday. Dec 31
      // therefore falls in week 53, or in week 54 in a leap year that begins on a Sunday, because
      // Jan 1 alone is week 1 and the remaining 365 days fill 52 weeks plus one day.
      intTotalWeeks = objCal.GetWeekOfYear(objDateTime, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);

      // Defaults to "true" when missing; CheckAccessRights runs after this default, and the hidden
      // field then passes the lower-cased session value to the client.
      if (Session["NOT_AUTH_TO_SCHEDULE"] + "" == "")
        Session["NOT_AUTH_TO_SCHEDULE"] = "true";
      if (Session["CURRENT_WEEK"] != null)
      {
        WeekNumber = Convert.ToInt32(Session["CURRENT_WEEK"]);
      }
      CheckAccessRights();
      hdnIsCanSchedule.Value = Session["NOT_AUTH_TO_SCHEDULE"].ToString().ToLower();
      // The comparison is case-sensitive and against the raw session text; the hover handlers for
      // the selected-orders tooltip are attached only when the value is not exactly "true".
      if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
      {
        gvAllocMtx.Attributes.Add("onmouseout", "javascript:hideSOSLabel();");
        gvSOS1.Attributes.Add("onmouseout", "javascript:hideSOSLabel();");

        if (Convert.ToString(ConfigurationManager.AppSettings["ShowSelectedSOSTooltip"]).ToLower() == "true")
        {
          gvAllocMtx.Attributes.Add("onmouseover", "javascript:showSelectedOrders(event,'" + HttpContext.GetGlobalResourceObject("_Default", "_SelectedOrders_").ToString().Replace("'", "\\'") + "' );");

          gvSOS1.Attributes.Add("onmouseover", "javascript:showSelectedOrders(event,'" + HttpContext.GetGlobalResourceObject("_Default", "_SelectedOrders_").ToString().Replace("'", "\\'") + "' );");
        }
      }
      // gvSOS1 and gvSOS2 take their page size from BasePage.AppSettings, a different source from
      // the htAppSetting value used for the pager above.
      if (BasePage.AppSettings["TotalSO"] != null)
        gvSOS1.PageSize = gvSOS2.PageSize = Convert.ToInt32(BasePage.AppSettings["TotalSO"].ToString());
      SetMenuVariables();
      SetRecentMenu();
      ApplyTooltip();
      gvAllocMtx.Attributes.Add("bordercolor", "White");
      // Rebuilt on every request, starting with a newline, so targets from an earlier request are
      // not carried over.
      strTargetElements = new System.Text.StringBuilder("\n");

      if (Session["ACTIVE_BRANCH_NAME"] != null)
      {
        strServiceCenter = Session["ACTIVE_BRANCH_NAME"].ToString();
      }

      // The ID of the control that raised the postback; null when the request carries no such
      // field, as on a first GET.
      strEventTarget = Request.Params.Get("__EVENTTARGET");
      // On ordinary postbacks, each panel's checkbox state is restored, except when that panel's
      // own apply button fired or the filter is being cleared.
      if (IsPostBack && !hdnfld.Value.StartsWith("Switch") && strEventTarget != null)
      {
        if (!strEventTarget.Contains("ctl00$AppPgPlcHldr$btnTechViewApply") && hdnClrFilterVal.Value != "true")
          ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MaintainCheckboxState", "MaintainCheckboxStateTechView('" + Convert.ToString(Session["techServiceCenters"]).Replace("'", "") + "');", true);
        if (!strEventTarget.Contains("ctl00$AppPgPlcHldr$btnWorkOrderApply") && hdnClrFilterVal.Value != "true")
        {
          if (Session["serviceCenter"] != null && Convert.ToString(Session["serviceCenter"]) != "")
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MaintainCheckboxStateWorkPanel", "MaintainCheckboxStateWorkPanel('" + Convert.ToString(Session["serviceCenter"]).Replace("'", "") + "');", true);
          else
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "MaintainCheckboxStateWorkPanel", "MaintainCheckboxStateWorkPanel('" + Convert.ToString(Session["SelectedServiceCenterList"]).Replace("'", "") + "');", true);
        }
      }

      // The grid refresh below runs only when a branch is active and an allocation start date from
      // an earlier request exists.
      if (!strServiceCenter.Equals(string.Empty))
      {
        if (Session["ALLOCATION_START_DATE"] != null)
        {
          if (strEventTarget != null)
          {
            if (strEventTarget.Contains("txtOrderHdrFilter") || strEventTarget.Contains("txtCustomerHdrFilter")
              || strEventTarget.Contains("txtModelHdrFilter") || strEventTarget.Contains("txtSerialHdrFilter")
              || strEventTarget.Contains("txtServiceCenterHdrFilter") || strEventTarget.Contains("txtSOHdrFilter")
              || strEventTarget.Contains("txtEquipHdrFilter") || strEventTarget.Contains("txtForemanHdrFilter")
              || strEventTarget.Contains("txtComapnyHdrFilter") || strEventTarget.Contains("txtWorkSiteAddressHdrFilter")
              || strEventTarget.Contains("txtInvCustomerHdrFilter") || strEventTarget.Contains("txtOrderStatusHdrFilter")
              || strEventTarget.Contains("txtUnitHdrFilter") || strEventTarget.Contains("txtCustUnitHdrFilter"))
            {
              // The hidden field is split on both '~' and '^', and the 13 filter values are taken
              // from the even positions 0 to 24. A value with fewer than 25 parts throws
              // IndexOutOfRangeException, which the catch logs and rethrows.
              String hdrFilter = hdnHdrFilter.Value;
              string strHdrSO = hdrFilter.Split('~', '^')[0];
              string strHdrCustomer = hdrFilter.Split('~', '^')[2];
              string strHdrModel = hdrFilter.Split('~', '^')[4];
              string strHdrSerialNum = hdrFilter.Split('~', '^')[6];
              string strHdrServiceCenter = hdrFilter.Split('~', '^')[8];
              string strHdrWO = hdrFilter.Split('~', '^')[10];
              string strHdrEquipment = hdrFilter.Split('~', '^')[12];
              string strHdrForeman = hdrFilter.Split('~', '^')[14];
              string strHdrWorkSiteAddress = hdrFilter.Split('~', '^')[16].Trim();
              string strHdrInvoiceCustomer = hdrFilter.Split('~', '^')[18].Trim();
              string strHdrOrderStatus = hdrFilter.Split('~', '^')[20].Trim();
              string strHdrUnit = hdrFilter.Split('~', '^')[22].Trim();
              string strHdrCustUnit = hdrFilter.Split('~', '^')[24].Trim();
              // A new header filter drops the sort and returns the order pager to the first page.
              Session["SORT_EXP"] = null;

              ucPagingSO.ResetPaging();

              // When every header filter is blank, ROW_FILTER becomes null, which clears the
              // filter.
              if (strHdrSO.Trim() == "" && strHdrCustomer.Trim() == "" && strHdrModel.Trim() == "" && strHdrSerialNum.Trim() == "" && strHdrServiceCenter.Trim() == "" &&
                 strHdrWO.Trim() == "" && strHdrEquipment.Trim() == "" && strHdrForeman.Trim() == "" && strHdrWorkSiteAddress.Trim() == "" &&
                 strHdrInvoiceCustomer.Trim() == "" && strHdrOrderStatus.Trim() == "" && strHdrUnit.Trim() == "" && strHdrCustUnit.Trim() == "")
              {
                Session["ROW_FILTER"] = null;
              }
              else
              {
                // The cached map data is dropped so it is rebuilt from the filtered orders.
                Session["SOSDetailsMap"] = null;
                Session["UnitNumberMap"] = null;
                Session["ROW_FILTER"] = "";
                // Each value is trimmed, lower-cased and escaped before it goes inside a like
                // pattern. '[' and ']' become spaces, a single quote is doubled, and '%' and '*'
                // are wrapped in brackets. The brackets are replaced first, so the ones added
                // around '%' and '*' survive. For example, "50%" becomes like N'%50[%]%'.
                if (strHdrSO.Trim() != "")
                  Session["ROW_FILTER"] = " LOWER(ServiceOrder_Number) like N'%" + strHdrSO.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                if (strHdrCustomer != "")
                {
                  // From the second term on, each term is joined with AND, and only when the
                  // filter already holds text.
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(CustomerName) like N'%" + strHdrCustomer.Trim().ToLower().Replace("[", " ").Replace("'", "''").Replace("]", " ").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrInvoiceCustomer != "")
                {
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(InvCustomerName) like N'%" + strHdrInvoiceCustomer.Trim().ToLower().Replace("[", " ").Replace("'", "''").Replace("]", " ").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrOrderStatus != "")
                {
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(OrderStatus) like N'%" + strHdrOrderStatus.Trim().ToLower().Replace("[", " ").Replace("'", "''").Replace("]", " ").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrUnit != "")
                {
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(Unit_Number) like N'%" + strHdrUnit.Trim().ToLower().Replace("[", " ").Replace("'", "''").Replace("]", " ").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrCustUnit != "")
                {
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(CustomerUnit) like N'%" + strHdrCustUnit.Trim().ToLower().Replace("[", " ").Replace("'", "''").Replace("]", " ").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }


                if (strHdrModel.Trim() != "")
                {
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(Model) like N'%" + strHdrModel.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrSerialNum.Trim() != "")
                {
                  if (Session["ROW_FILTER"].ToString().Trim() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(SerialNumber) like N'%" + strHdrSerialNum.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrServiceCenter.Trim() != "")
                {
                  if (Session["ROW_FILTER"].ToString() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(ServiceCenter) like N'%" + strHdrServiceCenter.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                // This term matches the same ServiceOrder_Number column as the first term, so when
                // both boxes are filled both substrings must appear.
                if (strHdrWO.Trim() != "")
                {
                  if (Session["ROW_FILTER"].ToString() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(ServiceOrder_Number) like N'%" + strHdrWO.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrEquipment.Trim() != "")
                {
                  if (Session["ROW_FILTER"].ToString() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";

                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + " LOWER(EquipmentDesc) like N'%" + strHdrEquipment.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%'";
                }
                if (strHdrForeman.Trim() != "")
                {
                  if (Session["ROW_FILTER"].ToString() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";

                  // Wrapped in parentheses so the OR between name and code does not bind with the
                  // surrounding AND terms.
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + "( LOWER(ForemanName) like N'%" + strHdrForeman.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%' or LOWER(ForemanCode) like N'%" + strHdrForeman.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%')";
                }

                if (strHdrWorkSiteAddress.Trim() != string.Empty)
                {
                  if (Session["ROW_FILTER"].ToString() != "")
                    Session["ROW_FILTER"] = Session["ROW_FILTER"] + " AND ";
                  // Matches the text against either the work zip or the work site address column.
                  Session["ROW_FILTER"] = Session["ROW_FILTER"] + "( LOWER(WorkZip) like N'%" + strHdrWorkSiteAddress.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%' or LOWER(WorkSiteAddresshdr) like N'%" + strHdrWorkSiteAddress.Trim().ToLower().Replace("[", " ").Replace("]", " ").Replace("'", "''").Replace("%", "[%]").Replace("*", "[*]") + "%')";
                }
              }
              // Outside a global search, the filtered orders are reloaded and the matrix is
              // redrawn for the stored week.
              if (hndIsGlobalSrch.Value != "1")
              {
                FillSOSSegments();
                DateTime dtAllocStartDate = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                dtAllocStartDate.AddDays(6);
                DrawAllocationMatrixForWeek(dtAllocStartDate);
              }
            }
            else
            {
              // Postbacks from the matrix header row, the company link, week navigation,
              // deallocation, the apply buttons, fetch-all and switch commands are excluded here;
              // the remaining postbacks refresh the lists.
              if (!strEventTarget.Contains("ctl00$AppPgPlcHldr$gvAllocMtx$ctl01$")
                && !strEventTarget.Contains("ctl00$AppPgPlcHldr$lnkChangeCompany") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$btnPreviousWeek")
                  && !strEventTarget.Contains("ctl00$AppPgPlcHldr$btnPrevious") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$btnNext") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$btnNextWeek")
                  && !strEventTarget.Contains("ctl00$AppPgPlcHldr$lnkSOSDeallocate")
                  && !strEventTarget.Contains("ctl00$AppPgPlcHldr$btnWorkOrderApply")
                  && !strEventTarget.Contains("ctl00$AppPgPlcHldr$btnTechViewApply")
                  && !strEventTarget.Contains("ctl00$AppPgPlcHldr$lnkbtnFetchAll")
                  && !hdnfld.Value.StartsWith("Switch"))
              {
                // The order list is not refilled when the filter is being cleared, during an
                // allocate command or a global search, or when one of the order pager links fired.
                if (hdnClrFilterVal.Value != "true" && hdnfld.Value != "AllocateResource" && hndIsGlobalSrch.Value != "1"
                    && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPagingSO$lnkNext") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPagingSO$lnkLast")
                    && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPagingSO$lnkFirst") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPagingSO$lnkPrevious"))
                {
                  FillSOSSegments();
                }
                // For the "SuitMech" command, suitable resources are highlighted instead of
                // redrawing the matrix.
                if (hdnfld.Value == "SuitMech")
                {
                  HighlightSuitableResource();
                }
                else
                {

                  DateTime dtAllocStartWeek;
                  dtAllocStartWeek = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                  // Redraws the matrix except during a filter clear, an allocate or deallocate
                  // command, a global search, or when a technician pager link fired.
                  if (hdnClrFilterVal.Value != "true" && hdnfld.Value != "AllocateResource" && hdnfld.Value != "WODealloc" && hndIsGlobalSrch.Value != "1"
                     && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPaging$lnkNext") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPaging$lnkLast")
                     && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPaging$lnkFirst") && !strEventTarget.Contains("ctl00$AppPgPlcHldr$ucPaging$lnkPrevious"))
                    DrawAllocationMatrixForWeek(dtAllocStartWeek);

                }
              }
              // A gvSOS1 or gvSOS2 event also passes the exclusion list above, so in one request
              // the matrix can be drawn by both steps.
              if (strEventTarget.Contains("ctl00$AppPgPlcHldr$gvSOS1") || strEventTarget.Contains("ctl00$AppPgPlcHldr$gvAllocMtx$ctl01$") || strEventTarget.Contains("ctl00$AppPgPlcHldr$gvSOS2"))
              {
                if (hndIsGlobalSrch.Value != "1")
                {
                  DateTime dtAllocStartWeek = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
                  DrawAllocationMatrixForWeek(dtAllocStartWeek);
                }
              }
            }
          }
          // The status icon and message are hidden whenever a week is already on the board.
          imgStatusIcon.Visible = false;
          lblStatusMessage.Visible = false;
        }

        // Widens the status cell and refreshes the board panel once a current service center is
        // known.
        if (Session["CURRENT_SERVICE_CENTER"] != null)
        {
          tdStatus.Style.Add("width", "30%");
          UPanelResourcePlanningBoard.Update();
        }
      }

      // hdnfld carries a one-shot command from the client: WODealloc, AllocateResource, or a
      // Switch command.
      if (hdnfld.Value != "")
      {
        if (hdnfld.Value == "WODealloc")
        {
          DeallocateSOS();
        }
        else if (hdnfld.Value == "AllocateResource")
        {
          // Makes the full reload block below run for this request.
          refreshAfterAllocation = true;
        }
        else if (hdnfld.Value.StartsWith("Switch"))
        {
          string[] str = new string[3];
          // Any switch clears the resource filter, distance, row filter, sort and technician
          // paging, so the new scope starts unfiltered.
          Session["RESOURCE_FILTER_PARAMS"] = null;
          Session["LocationInMiles"] = null;
          Session["ROW_FILTER"] = null;
          Session["SORT_EXP"] = null;
          Session["PagingTech"] = null;
          str = hdnfld.Value.Split(',');
          // For a branch switch, str[1] is the branch code and str[2] its display name. For
          // example, "SwitchBranch,B1,North" sets strServiceCenter to "B1" and the label to
          // "North[B1]". A command with fewer than three parts throws.
          if (str[0].ToLower().Contains("branch"))
          {
            strServiceCenter = str[1];
            Session["ACTIVE_BRANCH_NAME"] = strServiceCenter;
            Label objLbl = Master.FindControl("lblServiceCenter") as Label;
            if (str[2].ToString().Contains(","))
              Session["SERVICE_CENTER"] = str[2].Split(',')[1];
            else
              Session["SERVICE_CENTER"] = str[2];

            objLbl.Text = str[2] + "[" + strServiceCenter + "]";
            Session["SC_HOLIDAY"] = objLbl.Text;
            Session["ORDER_SERVICE_CENTER"] = null;
          }


          else if (str[0].ToLower().Contains("company"))
          {
            // A company switch clears more state than a branch switch, including the advanced
            // filter and the sort. It also clears ACTIVE_BRANCH_NAME, so the full reload looks up
            // the default branch of the new company.
            Session["ORDER_SERVICE_CENTER"] = null;
            Session["ServiceCenter"] = null;
            Session["RESOURCE_FILTER_PARAMS"] = null;
            Session["LocationInMiles"] = null;
            Session["FromExceptionReport"] = false;

            Session["ROW_FILTER"] = null;
            Session["ADVFILTER"] = null;
            Session["SOSDetailsMap"] = null;
            Session["UnitNumberMap"] = null;
            Session["SORT_EXP"] = null;
            ViewState["SortExpression"] = null;

            strCompanyName = str[1];
            Session["CURRENT_COMPANY_ID"] = strCompanyName;
            Session["ACTIVE_BRANCH_NAME"] = null;
            strServiceCenter = string.Empty;
            Session["SERVICE_CENTER"] = null;
            ServiceOrderSegmentManager objservicesegmanager = new ServiceOrderSegmentManager();
            Session["LaborRateTimeUnit"] = objservicesegmanager.GetLaborRateTimeUnit(Session["CURRENT_COMPANY_ID"].ToString());
          }
          // The command is cleared once it is handled, so the next postback does not replay it.
          refreshAfterAllocation = true;
          hdnfld.Value = "";
        }
      }

      // bool.ToString yields "True" or "False" with a capital letter, which the client script
      // receives as text.
      Page.ClientScript.RegisterClientScriptBlock(GetType(), "TFScript", "<script>TwelveHr = '" + IsTwelveHourFormat.ToString() + "';</script>");
      // A SkillValidation value of "0" sets the client flag to true; every other value sets it to
      // false.
      if (BasePage.AppSettings["SkillValidation"].ToString() == "0")
      {
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "SVScript", "<script>SkillValidationFlag = true;</script>");
      }
      else
      {
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "SVScript", "<script>SkillValidationFlag = false;</script>");
      }

      // Full reload: runs on a first load, after an allocation or switch command, or when
      // returning with hdnPrevPage set. The hidden field is cleared so the reload happens only
      // once.
      if (!Page.IsPostBack || refreshAfterAllocation || hdnPrevPage.Value != "")
      {
        Session["SOSDetailsMap"] = null;
        Session["UnitNumberMap"] = null;
        hdnPrevPage.Value = "";
        ServiceOrderSegmentManager objServiceOrderSegmentManager = null;
        // Without a stored start date, for example after the first-load reset above, the week
        // shown is the one containing today.
        DateTime objDateTime1 = DateTime.Now;
        if (Session["ALLOCATION_START_DATE"] != null)
        {
          objDateTime1 = Convert.ToDateTime(Session["ALLOCATION_START_DATE"]);
        }

        // The branch is resolved in order: Session, then the ServiceCenter query string (which is
        // then kept in Session), then a lookup for the user.
        if (Session["ACTIVE_BRANCH_NAME"] != null)
        {
          strServiceCenter = Session["ACTIVE_BRANCH_NAME"].ToString();
          iCount = 1;
        }
        else if (Request.QueryString["ServiceCenter"] != null)
        {
          strServiceCenter = Request.QueryString["ServiceCenter"];
          Session["ACTIVE_BRANCH_NAME"] = strServiceCenter;
          iCount = 1;
        }

        if (iCount == 0)
        {
          DataSet dsSC;
          // Users logged in as anything other than "msa" are looked up by CURRENT_USER; "msa" or
          // no LOGGEDIN_USER uses the fixed name "eScheduler".
          if (Session["LOGGEDIN_USER"] != null && Session["LOGGEDIN_USER"].ToString() != "msa")
          {
            dsSC = objApplicationSettings.GetServiceCenterByUserandCompany
                 ((string)Session["CURRENT_USER"], strCompanyName);
          }
          else
          {
            dsSC = objApplicationSettings.GetServiceCenterByUserandCompany
                  ("eScheduler", strCompanyName);
          }
          if (dsSC.Tables.Count > 0)
          {
            // Every row overwrites ACTIVE_BRANCH_NAME, so the last row wins. Its default is kept
            // only when the service center text contains it as a substring; otherwise the first
            // listed entry is used. For example, "A, B" with default "C" gives "A".
            foreach (DataRow drSC in dsSC.Tables[0].Rows)
            {
              string strResults = drSC["Service Center"].ToString();
              string[] temp = strResults.Split(',');
              Session["ACTIVE_BRANCH_NAME"] = drSC["Default Service Center"].ToString();
              if (!drSC["Service Center"].ToString().Contains(drSC["Default Service Center"].ToString()))
              {
                Session["ACTIVE_BRANCH_NAME"] = temp[0].Trim();
              }
            }
          }
          objServiceOrderSegmentManager = new ServiceOrderSegmentManager();
          // The result is expected as "code,name": part 0 becomes the active branch and part 1 the
          // display name, shown as "name[code]". Text without a comma makes part 1 out of range.
          // An empty result leaves iCount at 0, and the page shows the no-service-center message.
          string strDefaultServiceCenter = objServiceOrderSegmentManager.GetDefaultServiceCenter(
          strCompanyName, (string)Session["ACTIVE_BRANCH_NAME"]);
          if (!strDefaultServiceCenter.Equals(string.Empty))
          {
            string[] strServiceCenterValQ;
            string strResultsQry = strDefaultServiceCenter;
            strServiceCenterValQ = strResultsQry.Split(',');
            Session["ACTIVE_BRANCH_NAME"] = strServiceCenterValQ[0].Trim();
            strServiceCenter = strServiceCenterValQ[0].Trim();
            Label objLblQuery = Master.FindControl("lblServiceCenter") as Label;
            objLblQuery.Text = strServiceCenterValQ[1] + "[" + Session["ACTIVE_BRANCH_NAME"].ToString() + "]";
            tdStatus.Style.Add("width", "30%");
            iCount = 1;
            Session["CURRENT_SERVICE_CENTER"] = strServiceCenterValQ[1] + "[" + Session["ACTIVE_BRANCH_NAME"].ToString() + "]";
            Session["SC_HOLIDAY"] = Session["CURRENT_SERVICE_CENTER"];
          }

          if (IsPostBack)
          {
            FillMultiCompanyServiceCenter();
          }
        }
        // Both calls run on every full reload, whether or not a branch was found.
        BindServiceCenters();
        SetServiceCenterAddr();
        if (iCount > 0)
        {
          if (!strServiceCenter.Equals(string.Empty))
          {
            // During a global search or an advanced filter, the week's data is not refilled here,
            // so the current results stay on screen; the navigation buttons are still enabled.
            if (hndIsGlobalSrch.Value != "1" && Convert.ToString(Session["ADVFILTER"]) != "AdvFilter")
            {
              FillSOSSegments();
            }

            GridViewSortDirection = SortDirection.Descending;
            if (Convert.ToString(Session["ADVFILTER"]) != "AdvFilter")
            {
              DisplayWeekData(objDateTime1);
            }
            divStatus.Visible = false;
            btnNext.Enabled = true;
            btnPrevious.Enabled = true;
            btnNextWeek.Enabled = true;
            btnPreviousWeek.Enabled = true;
            imgStatusIcon.Visible = false;
            lblStatusMessage.Visible = false;
          }
        }
        else
        {
          lnkChangeCompany.Visible = false;
          lnkMechAssignRpt.Visible = false;
          lblStatusMessage.Text = "No records displayed as user is not associated with any service center.";
        }
      }
      // For schedulers with recent orders in Session, the recent tab is shown, newest first by the
      // dt column, and the order pager is hidden with an inline style.
      if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
      {
        if (Session["RecentSOS"] != null)
        {
          btnTab3.Visible = true;
          gvSOS3.Visible = true;
          DataView dvAllSO = new DataView(Session["RecentSOS"] as DataTable);
          dvAllSO.Sort = "dt desc";
          gvSOS3.DataSource = dvAllSO;
          gvSOS3.DataBind();
          ucPagingSO.Attributes.Add("style", "display:none");
        }
        else
        {
          gvSOS3.Visible = false;
          btnTab3.Visible = false;
        }
      }
      // First load only: the calendar culture is mapped from the page culture by comparing
      // localized resource strings, and the bell notification count is loaded.
      if (!IsPostBack)
      {
        if (GetCulture() == HttpContext.GetGlobalResourceObject("_Default", "_jaJP_") as string)
        {
          CalendarExtender1.Page.Culture = HttpContext.GetGlobalResourceObject("_Default", "_ja_") as string;
        }
        else if (GetCulture() == HttpContext.GetGlobalResourceObject("_Default", "_frCA_") as string)
        {
          CalendarExtender1.Page.Culture = HttpContext.GetGlobalResourceObject("_Default", "_fr_") as string;
        }
        else if (GetCulture() == HttpContext.GetGlobalResourceObject("_Default", "_esMX_") as string)
        {
          CalendarExtender1.Page.Culture = HttpContext.GetGlobalResourceObject("_Default", "_es_") as string;
        }
        if (Convert.ToString(hdnBellNotif.Value) == "true")
        {
          ServiceOrderSegmentManager aNotificationManager = new ServiceOrderSegmentManager();
          DataSet ObjDSNotification = new DataSet();
          // All three session values are required; otherwise both counters show "0". The user name
          // is lower-cased and its quotes are doubled before it is passed on.
          if (System.Web.HttpContext.Current.Session["CURRENT_USER"] != null && System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"] != null && System.Web.HttpContext.Current.Session["userAllSCList"] != null)
          {
            ObjDSNotification = aNotificationManager.GetNotificationCountForUser(Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]).ToLower().Replace("'", "''"), Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_COMPANY_ID"]), Convert.ToString(System.Web.HttpContext.Current.Session["userAllSCList"]));

            // The null check runs before Tables[0] is read; an empty first table shows "0".
            if (ObjDSNotification != null && ObjDSNotification.Tables[0].Rows.Count > 0)
            {
              lblCount.Text = Convert.ToString(ObjDSNotification.Tables[0].Rows[0]["TotalCount"]);
              lblCntOnTabSec.Text = Convert.ToString(ObjDSNotification.Tables[0].Rows[0]["TotalCount"]);
            }
            else
            {
              lblCount.Text = "0";
              lblCntOnTabSec.Text = "0";
            }
          }
          else
          {
            lblCount.Text = "0";
            lblCntOnTabSec.Text = "0";
          }
        }
      }

      // Written only on normal completion; the exception path writes its own entry instead.
      if (exeLog)
      {
        eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(userName), MethodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
      }
    }
    catch (Exception ex)
    {
      // Logs whenever exception logging is on, even when trace logging was off and logParameter
      // was never filled, in which case it is built here.
      if (eInfra.Logging.LogUtility.EnableExceptionLog)
      {
        if (logParameter == string.Empty)
          logParameter = "Parameters - Username:" + userName + Environment.NewLine;
        string exDetails = eInfra.Logging.LogUtility.GetSerializedData(ex);
        eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(userName), MethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logParameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exDetails);
      }

      // A bare throw rethrows the same exception with its original stack trace, so the caller
      // still sees the failure.
      throw;
    }
  }
}
