/*
 * Builds the service-order panel of the resource allocation calendar page and supplies localized
 * date text for its headers. FillSOSSegments is the entry point: based on session filters and the
 * postback action in hdnfld, it either calls FetchServicesFromDB to load the paged
 * orders-with-segments DataSet (or reuse it from session) or adds recently allocated hours into
 * the DataSet it already holds. It then calls GetOnlyOrders to keep one row per order number and
 * binds both grids to that result. These methods pass data through shared fields
 * (dsServicesWithSeg, dsServiceAllWithSeg, dsServices, dsServicesSegColor, dsServiceAll) and
 * session keys, and convert date columns to the user's time zone. Every method logs a caught
 * exception when exception logging is on and then rethrows it.
 */
#pragma warning disable 1591

    using MELNELIN.eInfra.DiagnosticsSetup;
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
    using MELNELIN.eService.eScheduler;
    using System.Collections.Generic;
    
    
    public partial class _Default : MELNELIN.eInfra.BasePage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// To prepare header string
        /// </summary>
        /// <param name="strheaderName">Header String</param>
        /// <returns>string</returns>
        public string[] GetHeader(string strheaderName)
        {
            TraceUtils.TraceMethodEntry("GetHeader");
            // This array is only a default; Split replaces it, so the method needs a header with
            // at least three space-separated tokens, or indexing fails and the exception is logged
            // and rethrown.
            string[] strDaydate = new string[3];
               char[] delimit = { ' ' };
            // Sets how many characters are kept from a day or month name of four or more letters:
            // three by default and four when GetCulture reports fr-ca.
            byte len = 3;
               try
               {
                   if (this.GetCulture().ToLower() == "fr-ca")
                   {
                       len = 4;
                   }
                   // Splits on single spaces only, so two spaces in a row give an empty token,
                   // which passes through the checks below as an empty string.
                   strDaydate = strheaderName.Split(delimit);

                   // A token shorter than four characters is kept whole; Substring from 0 over its
                   // full trimmed length just returns the trimmed text.
                   if (strDaydate[0].Trim().Length < 4)
                   {
                       strDaydate[0] = strDaydate[0].Trim().Substring(0, strDaydate[0].Trim().Length);
                   }
                   else
                   {
                       // A longer name is cut to len characters, so Wednesday becomes Wed, or Wedn
                       // under fr-ca.
                       strDaydate[0] = strDaydate[0].Trim().Substring(0, len);
                   }
                   if (strDaydate[1].Trim().Length < 4)
                   {
                       strDaydate[1] = strDaydate[1].Trim().Substring(0, strDaydate[1].Trim().Length);
                   }
                   else
                   {
                       strDaydate[1] = strDaydate[1].Trim().Substring(0, len);
                   }
                   // Keeps the text before the first comma of the third token, so a token such as
                   // 7, gives 7. IndexOf runs on the untrimmed token; if it holds no comma,
                   // IndexOf returns -1 and Substring throws.
                   strDaydate[2] = strDaydate[2].Trim().Substring(0, strDaydate[2].IndexOf(','));

                   // Swaps a three-letter English day abbreviation for the localized name from the
                   // _Default global resources. A token that matches no case, such as a
                   // four-character fr-ca prefix, keeps its shortened text. The as cast gives null
                   // if the resource is missing or is not a string.
                   switch (strDaydate[0].ToLower())
                   {
                       case "sun":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Sunday_") as string;
                           break;
                       case "mon":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Monday_") as string;
                           break;
                       case "tue":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Tuesday_") as string;
                           break;
                       case "wed":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Wednesday_") as string;
                           break;
                       case "thu":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Thursday_") as string;
                           break;
                       case "fri":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Friday_") as string;
                           break;
                       case "sat":
                           strDaydate[0] = GetGlobalResourceObject("_Default", "_Saturday_") as string;
                           break;
                   }

                   // Same lookup for the month token. May is already three letters, so the length
                   // rule above keeps it whole and it matches the may case.
                   switch (strDaydate[1].ToLower())
                   {
                       case "jan":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_January_") as string;
                           break;
                       case "feb":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_February_") as string;
                           break;
                       case "mar":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_March_") as string;
                           break;
                       case "apr":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_April_") as string;
                           break;
                       case "may":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_May_") as string;
                           break;
                       case "jun":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_Jun_") as string;
                           break;
                       case "jul":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_July_") as string;
                           break;
                       case "aug":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_August_") as string;
                           break;
                       case "sep":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_September_") as string;
                           break;
                       case "oct":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_October_") as string;
                           break;
                       case "nov":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_November_") as string;
                           break;
                       case "dec":
                           strDaydate[1] = GetGlobalResourceObject("_Default", "_December_") as string;
                           break;
                   }
               }
               catch (Exception ex)
               {
                   if (eInfra.Logging.LogUtility.EnableExceptionLog)
                   {
                       string strMethodName = className + ".GetHeader";
                       string strUserID = Convert.ToString(Session["CURRENT_USER"]);

                       string strData = "Parameters - Username:" + strUserID + Environment.NewLine + "HeaderName:" + strheaderName;
                       string strVarData = eInfra.Logging.LogUtility.GetSerializedData(ex);
                       eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, strData, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strVarData);
                   }
                   // The exception is rethrown after logging, so the caller still sees the failure
                   // and the exit trace below is skipped.
                   throw;
               }
               TraceUtils.TraceMethodExit("GetHeader");
               return strDaydate;
        }
        /// <summary>
        /// Fetches service orders from DB
        /// </summary>
        public void FetchServicesFromDB()
        {
            string strMethodName = className + ".FetchServicesFromDB";
            string strData = string.Empty;
            string strUserID = string.Empty;
            TraceUtils.TraceMethodEntry("FetchServicesFromDB");
            try
            {
                strUserID = Convert.ToString(Session["CURRENT_USER"]);
                bool blnIsTraceStarted = eInfra.Logging.LogUtility.EnableLog && eInfra.Logging.LogUtility.GetUserForTraceLog(strUserID, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
                if (blnIsTraceStarted)
                {
                    strData = "Parameters - Username: " + strUserID + Environment.NewLine;
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, strData, ""
                        , "", "", "");

                }
                ResourceAllocationBoardManager raBoardMgr = new ResourceAllocationBoardManager();
                // __EVENTTARGET holds the name of the control that raised the ASP.NET postback.
                var eventTargetControl = Request.Params.Get("__EVENTTARGET");
                // When the postback comes from fromFilterMap or sosHide, the orders are read from
                // session key dsFillSOSSeg and the database is not queried again.
                bool reuseCache = eventTargetControl == "fromFilterMap" || eventTargetControl == "sosHide";

                // A non-empty serviceCenter in session selects a single service center. Otherwise
                // the query uses the list in SelectedServiceCenterList. Both branches pass the
                // same paging, filter, sort and app-setting arguments.
                if (Session["serviceCenter"] != null && Convert.ToString(Session["serviceCenter"]) != "")
               {
                   if (!reuseCache)
                   {
                       dsServicesWithSeg = raBoardMgr.GetAllServiceOrdersWithPaging(strCompanyName, "ALL", (string)Session["serviceCenter"], ucPagingSO.CurrentPage, ucPagingSO.PageSize, Session["ROW_FILTER"] == null ? string.Empty : Session["ROW_FILTER"].ToString(), Session["SORT_EXP"] == null ? string.Empty : Session["SORT_EXP"].ToString(), Convert.ToString(htAppSetting["IsAutoWorkProgress"]), Convert.ToString(htAppSetting["WarrantyExpiringDays"]), Convert.ToString(htAppSetting["AllowExpWarr"]).ToLower(), Convert.ToString(htAppSetting["ShowOpenOrders"]).ToLower(), Convert.ToString(htAppSetting["IsJapanAddressFormat"]).ToLower(), Convert.ToString(htAppSetting["ShowBlockOrders"]).ToLower(), Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower());
                       Session["dsFillSOSSeg"] = dsServicesWithSeg; 
                   }
                   else
                   {
                       // Reuse depends on an earlier fresh fetch having stored dsFillSOSSeg; if
                       // none was stored, the cast gives null and the checks further on handle a
                       // null set.
                       dsServicesWithSeg = (DataSet)Session["dsFillSOSSeg"];
                   }
               }
               else
               {                 
                   if (!reuseCache)
                   {
                       dsServicesWithSeg = raBoardMgr.GetAllServiceOrdersWithPaging(strCompanyName, "ALL", (string)Session["SelectedServiceCenterList"], ucPagingSO.CurrentPage, ucPagingSO.PageSize, Session["ROW_FILTER"] == null ? string.Empty : Session["ROW_FILTER"].ToString(), Session["SORT_EXP"] == null ? string.Empty : Session["SORT_EXP"].ToString(), Convert.ToString(htAppSetting["IsAutoWorkProgress"]), Convert.ToString(htAppSetting["WarrantyExpiringDays"]), Convert.ToString(htAppSetting["AllowExpWarr"]).ToLower(), Convert.ToString(htAppSetting["ShowOpenOrders"]).ToLower(), Convert.ToString(htAppSetting["IsJapanAddressFormat"]).ToLower(), Convert.ToString(htAppSetting["ShowBlockOrders"]).ToLower(), Convert.ToString(htAppSetting["ShowActHrsExceedEstHrs"]).ToLower());
                       Session["dsFillSOSSeg"] = dsServicesWithSeg;
                   }
                   else
                   {
                       dsServicesWithSeg = (DataSet)Session["dsFillSOSSeg"];
                   }                 
               }

                // Times are converted only for freshly fetched data; a reused set is taken as
                // stored from session.
                if (!reuseCache && dsServicesWithSeg != null && dsServicesWithSeg.Tables.Count > 0 && dsServicesWithSeg != null && dsServicesWithSeg.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsServicesWithSeg.Tables[0].Rows)
                    {
                        // Adding an empty string turns DBNull into an empty string, so a null
                        // column skips conversion and Convert.ToDateTime never sees DBNull.
                        if (dr["promisedate"] + "" != "")
                        {
                            // Promise date is kept as the local calendar date only, while start
                            // and end times keep their time of day.
                            dr["promisedate"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["promisedate"]))).Date;
                        }
                        if (dr["Start_Time"] + "" != "")
                        {
                            dr["Start_Time"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["Start_Time"])));
                        }
                        if (dr["End_Time"] + "" != "")
                        {
                            dr["End_Time"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["End_Time"])));
                        }
                   
                    }
                }

                // Both fields now point to the same DataSet, so FillSOSSegments and GetOnlyOrders
                // see the same rows.
                dsServiceAllWithSeg = dsServicesWithSeg;
                
                if (blnIsTraceStarted)
                {
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName,
                                    eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (eInfra.Logging.LogUtility.EnableExceptionLog)
                {
                    if (strData == string.Empty)
                    {
                        strData = "Parameters - Username:" + strUserID + Environment.NewLine;  
                    }

                    string strVarData = eInfra.Logging.LogUtility.GetSerializedData(ex);
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, strData, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strVarData);
                }
                throw;
            }
            TraceUtils.TraceMethodExit("FetchServicesFromDB");
        }



        /// <summary>
        /// To get actual execution details of a day
        /// </summary>
        /// <param name="strFromDate">Date</param>
        /// <param name="strServiceCenter">Service center</param>
        public static DataSet FetchActualTaskExecutionFromDB(string strFromDate, string strServiceCenter)
        {
       TraceUtils.TraceMethodEntry("FetchActualTaskExecutionFromDB");
        DataSet dsActualData = new DataSet();


        try
        {
        ResourceAllocationBoardManager raBoardActualExecMgr = new ResourceAllocationBoardManager();
        // Reads the company id from the current HTTP session, because the method is static and has
        // no page instance. It throws if that session key is missing.
        dsActualData = raBoardActualExecMgr.GetActualTaskExecution(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), strServiceCenter, strFromDate);


        // Assumes the result has at least one table. Each non-empty time column is moved to the
        // user's local time; the estimated start is cut to the date, and the other three keep
        // their time of day.
        foreach (DataRow dr in dsActualData.Tables[0].Rows)
        {
         if (dr["TaskEstimatedStartTime"] + "" != "")
        {
        dr["TaskEstimatedStartTime"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["TaskEstimatedStartTime"]))).Date;
        }
        if (dr["TaskEstimatedEndTime"] + "" != "")
        {
        dr["TaskEstimatedEndTime"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["TaskEstimatedEndTime"])));
        }
        if (dr["TaskStartTime"] + "" != "")
        {
        dr["TaskStartTime"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["TaskStartTime"])));
        }
        if (dr["TaskEndTime"] + "" != "")
        {
        dr["TaskEndTime"] = (UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["TaskEndTime"])));
        }
        }
        }
        catch (Exception ex)
        {
        if (eInfra.Logging.LogUtility.EnableExceptionLog)
        {
        string strMethodName = "_ByOrder.FetchActualTaskExecutionFromDB";
        // Checks HttpContext.Current for null before reading the user, so the log entry can still
        // be written without a request context.
        string strUserID = HttpContext.Current != null ? Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]) : string.Empty;

        string strData = "Parameters - Username:" + strUserID + Environment.NewLine;
        string strVarData = eInfra.Logging.LogUtility.GetSerializedData(ex);
        eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, "Web", strData, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strVarData);
        }
        throw;
        }
        TraceUtils.TraceMethodExit("FetchActualTaskExecutionFromDB");

        return dsActualData;
        }
        /// <summary>
        /// Gets the only orders Removes the duplicate entries.
        /// </summary>
        public void GetOnlyOrders()
        {
            string strMethodName = className + ".GetOnlyOrders";
            string strData = string.Empty;
            string strUserID = string.Empty;
            try
            {
                strUserID = Convert.ToString(Session["CURRENT_USER"]);
                bool blnIsTraceStarted = eInfra.Logging.LogUtility.EnableLog && eInfra.Logging.LogUtility.GetUserForTraceLog(strUserID, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
                if (blnIsTraceStarted)
                {
                    strData = "Parameters - Username: " + strUserID + Environment.NewLine;
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, strData, "", "", "", "");

                }
                // Holds the order number of the last imported row; it starts empty, so a first row
                // whose order number is an empty string is not imported into dsServices.
                string strSONo = string.Empty;
                // Clone copies only the schema, so both result sets start with the same columns
                // and no rows. dsServicesWithSeg must already be set, because Clone runs before
                // the null check below.
                dsServices = dsServicesWithSeg.Clone();
                dsServicesSegColor = dsServicesWithSeg.Clone();

                if (dsServicesWithSeg != null && dsServicesWithSeg.Tables.Count > 0 && dsServicesWithSeg.Tables[0].Rows.Count > 0)
                {
                    var dataRowCollection = dsServicesWithSeg.Tables[0].Rows;
                    // Order numbers seen so far. Only the first row of each order number gets past
                    // the check below, whatever its segment.
                    var list = new List<string>();

                    foreach (DataRow dataRow in dataRowCollection)
                    {
                        if (!list.Contains(dataRow["ServiceOrder_Number"].ToString()))
                        {
                            list.Add(dataRow["ServiceOrder_Number"].ToString());
                            // Because the list check has already passed, this is true for any new
                            // non-empty order number, so the first row of each order goes into
                            // dsServices.
                            if (!strSONo.Equals(dataRow["ServiceOrder_Number"].ToString()))
                             {
                                strSONo = dataRow["ServiceOrder_Number"].ToString();
                                dsServices.Tables[0].ImportRow(dataRow);
                             }
                            // By now strSONo holds the current order number, so only the segment
                            // test decides. Example: order A1 segment 1 gives A1 != 1, and the row
                            // is also imported into dsServicesSegColor. A row whose segment number
                            // text equals its order number is not imported.
                            if (!strSONo.Equals(dataRow["ServiceOrder_Number"].ToString()) || !strSONo.Equals(dataRow["ServiceOrder_Segment_Number"].ToString()))
                            {
                                strSONo = dataRow["ServiceOrder_Number"].ToString();
                                dsServicesSegColor.Tables[0].ImportRow(dataRow);
                            }
                        }
                    }
                }
                if (blnIsTraceStarted)
                {
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName,
                                    eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (eInfra.Logging.LogUtility.EnableExceptionLog)
                {
                    if (strData == string.Empty)
                    {
                        strData = "Parameters - Username:" + strUserID + Environment.NewLine;
                    }

                    string strVarData = eInfra.Logging.LogUtility.GetSerializedData(ex);
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, strData, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strVarData);
                }
                throw;
            }
        }
        /// <summary>
        /// To fill service orders into panel and create segments
        /// </summary>
        public void FillSOSSegments()
        {
            string strMethodName = className + ".FillSOSSegments";
            string strData = string.Empty;
            string strUserID = string.Empty;
            try
            {
                strUserID = Convert.ToString(Session["CURRENT_USER"]);
                bool blnIsTraceStarted = eInfra.Logging.LogUtility.EnableLog && eInfra.Logging.LogUtility.GetUserForTraceLog(strUserID, eInfra.Logging.LoggingConstants.CALL_FROM_TR);
                if (blnIsTraceStarted)
                {
                    strData = "Parameters - Username: " + strUserID + Environment.NewLine;
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_START, source, strData, "", "", "", "");

                }

                // A chosen service center always triggers a fetch. A reuse postback still reads
                // the cached set inside FetchServicesFromDB.
                if (Session["serviceCenter"] != null && Convert.ToString(Session["serviceCenter"]) != "")
                {
                    FetchServicesFromDB();
                }
                else if (Session["ROW_FILTER"] != null && Session["ROW_FILTER"].ToString() != "")
                {
                    FetchServicesFromDB();
                    // Re-points dsServicesWithSeg to dsServiceAllWithSeg, which
                    // FetchServicesFromDB has just set to the same DataSet.
                    dsServicesWithSeg = dsServiceAllWithSeg;
                }
                else if (hdnfld.Value == "AllocateResource" || hdnfld.Value == "WODealloc")
                {

                    // On an allocate or deallocate postback nothing is fetched. Hours still
                    // pending in the session's RecentSOS table are added into the DataSet already
                    // held in dsServiceAllWithSeg.
                    if (Session["RecentSOS"] != null)
                    {
                        DataTable dtRecentSOS = (DataTable)Session["RecentSOS"];
                        // The boolean is concatenated into the filter text, giving dBStatus
                        // =False, so only rows whose hours have not yet been applied are selected.
                        DataRow[] drRecentSOS = dtRecentSOS.Select("dBStatus =" + false);

                        foreach (DataRow dr in drRecentSOS)
                        {

                            // sosno is split on the dash into order number and segment number; a
                            // value without a dash makes the [1] index throw. Both parts are
                            // inserted into the filter inside quotes without escaping.
                            DataRow[] drNewSOSSeg = dsServiceAllWithSeg.Tables[0].Select("ServiceOrder_Number = '" + dr["sosno"].ToString().Split('-')[0] + "' AND ServiceOrder_Segment_Number = '" + dr["sosno"].ToString().Split('-')[1] + "'");

                            if (drNewSOSSeg.Length > 0)
                            {
                                // Only the first matching row is updated. Hours are rounded half
                                // away from zero before being added: 2.5 pending hours on a row
                                // with 4 scheduled gives 4 + 3 = 7.
                                drNewSOSSeg[0]["Scheduled_Hours"] = Convert.ToDouble(drNewSOSSeg[0]["Scheduled_Hours"].ToString()) + Math.Round(Convert.ToDouble(dr["hours"].ToString()), MidpointRounding.AwayFromZero);
                                // Marks the entry as applied so the next allocate postback does
                                // not add the same hours again.
                                dr["dBStatus"] = true;
                            }

                        }
                        // AcceptChanges commits the edits so both tables report no pending
                        // changes, and the updated RecentSOS table is stored back in session.
                        dtRecentSOS.AcceptChanges();
                        dsServiceAllWithSeg.AcceptChanges();
                        Session["RecentSOS"] = dtRecentSOS;
                    }
                }
                else
                {
                    FetchServicesFromDB();
                }
                // On allocate or deallocate postbacks this step is skipped, so dsServices,
                // dsServiceAll and WORK_ORDERS are not rebuilt here.
                if (!(hdnfld.Value == "AllocateResource") && (!(hdnfld.Value == "WODealloc")))
                {
                    GetOnlyOrders();
                    dsServiceAll = dsServices;
                    Session["WORK_ORDERS"] = dsServiceAllWithSeg;
                }
                // The total for the pager is read from the TotalCount column of the first order
                // row; an empty value, no rows or no set gives 0.
                if (dsServices!=null && dsServices.Tables.Count>0 && dsServices.Tables[0].Rows.Count > 0 && dsServices.Tables[0].Rows[0]["TotalCount"].ToString() != String.Empty)
                {
                    ucPagingSO.TotalCount = Convert.ToInt32(dsServices.Tables[0].Rows[0]["TotalCount"]);
                }
                else
                {
                    ucPagingSO.TotalCount = 0;
                }
                SetPageContextSO();
                bool blnIsFiltered = false;

                if (dsServices != null && dsServices.Tables.Count > 0)
                {
                    // With a row filter active and no matching orders, one blank row is added so
                    // the grids still render, and blnIsFiltered hides it after binding. Because
                    // this comes after TotalCount is set, the pager still shows 0.
                    if (Session["ROW_FILTER"] + "" != "" && dsServices.Tables[0].Rows.Count == 0)
                    {
                        dsServices.Tables[0].Rows.Add(dsServices.Tables[0].NewRow());
                        blnIsFiltered = true;
                    }
                    if (dsServices.Tables[0].Rows.Count == 0)
                    {
                        lblHidden.Visible = true;
                        // Escapes each apostrophe in the resource text with a backslash. With an
                        // active filter the blank row added above means this branch is not
                        // reached.
                        lblHidden.Text = GetGlobalResourceObject("_Default", "_NoServiceOrder_").ToString().Replace("'", "\\'");
                        lblHidden.ForeColor = Color.Red;
                        btnSearchServiceOrder.Enabled = true;
                    }
                    else
                    {
                        lblHidden.Visible = false;
                        lblHidden.Text = "";
                        lblHidden.ForeColor = Color.Red;
                    }

                    string[] columnNames = { "ServiceOrder_Number", "Model"};
                    var dv = new DataView(dsServices.Tables[0]); 
                    DataSet filteredServices = new DataSet();
                    filteredServices.Tables.Add(dv.ToTable(true, columnNames));
               
                    // Both grids bind to the same one-row-per-order DataSet.
                    gvSOS1.DataSource = gvSOS2.DataSource = dsServices;
                    gvSOS1.DataBind();
                    gvSOS2.DataBind();

                    // Hides the first row of each grid when it is the blank placeholder added for
                    // an empty filtered result.
                    if (gvSOS1.Rows.Count != 0 || gvSOS2.Rows.Count != 0)
                    {
                        gvSOS1.Rows[0].Visible = !(blnIsFiltered);
                        gvSOS2.Rows[0].Visible = !(blnIsFiltered);                      
                    }
                }
                if (blnIsTraceStarted)
                {
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");

                }
            }
            catch (Exception ex)
            {
                if (eInfra.Logging.LogUtility.EnableExceptionLog)
                {
                    if (strData == string.Empty)
                    {
                        strData = "Parameters - Username:" + strUserID + Environment.NewLine;
                    }

                    string strVarData = eInfra.Logging.LogUtility.GetSerializedData(ex);
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserID), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, strData, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strVarData);
                }
                throw;
            }
        }
        /// <summary>
        /// Convert server date to client date formats
        /// </summary>
        /// <param name="dt">Date</param>
        /// <returns>string</returns>
        public string ChangeDateFormat(DateTime dt)
        {
            TraceUtils.TraceMethodEntry("ChangeDateFormat");
            string strSelectedDate = string.Empty;
            try
            {
                // Builds the text from the day and month names of the culture returned by
                // GetCulture, with the day padded to two digits: a Friday the 5th of March gives
                // Friday, March 05, followed by the year. An unknown culture name makes
                // GetCultureInfo throw CultureNotFoundException.
                strSelectedDate = System.Globalization.CultureInfo.GetCultureInfo(GetCulture()).DateTimeFormat.GetDayName(dt.DayOfWeek) + ", " + System.Globalization.CultureInfo.GetCultureInfo(GetCulture()).DateTimeFormat.GetMonthName(dt.Month) + " " + dt.Day.ToString("00") + ", " + dt.Year;
            }
            catch (Exception ex)
            {
                if (eInfra.Logging.LogUtility.EnableExceptionLog)
                {
                    string strMethodName = className + ".ChangeDateFormat";
                    string strUserName = Convert.ToString(Session["CURRENT_USER"]);

                    string strData = "Parameters - Username:" + strUserName + Environment.NewLine + "Date: " + dt + Environment.NewLine;
                    string strVarData = eInfra.Logging.LogUtility.GetSerializedData(ex);
                    eInfra.Logging.LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, eInfra.Logging.LoggingConstants.MSG_METHOD_EXCEPTION, source, strData, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strVarData);
                }
                // The date is included in the logged parameters before the exception is rethrown
                // to the caller.
                throw;
            }
            TraceUtils.TraceMethodExit("ChangeDateFormat");
            return strSelectedDate;
        }

    }
