/*
 * Fetches equipment data from two kinds of back end: warranty details come from a stored procedure
 * on the database named by BAAN_CONNECTION_STRING, and service order headers and lines come from
 * two web service proxies. Each proxy's address is read from app settings, keyed by company. Every
 * method uses the same logging frame: the user name from the session, optional trace start and end
 * entries, and an exception entry followed by a rethrow. The web service methods use the first
 * entry of companylist both as the activation company and to pick the service URL, then send one
 * request for each entry in the list. No instance state changes between calls, so the methods do
 * not depend on each other.
 */
using MELNELIN.eService.Common;
using eService.eScheduler.ServiceOrderHistory;
using eService.eScheduler.ServiceOrderHistoryOrderLines;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Web;
using eInfra.Logging;
using eInfra.DiagnosticsSetup;


namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// This class defines methods of Equipment module related to data: Warranty, Service Orders etc.
    /// </summary>
    public class EquipmentDAL
    {
        /// <summary>
        /// Prefix joined to each method name in the log entries, for example
        /// "EquipmentDAL.GetWarrantyInfo".
        /// </summary>
        readonly string className = "EquipmentDAL";
        /// <summary>
        /// Source tag passed with every log entry this class writes.
        /// </summary>
        readonly string source = "DAL";

        /// <summary>
        /// Get the details of warranty
        /// </summary>
        /// <param name="unitnumber">unitnumber</param>
        /// <param name="company">company</param>
        /// <param name="so">so</param>
        /// <param name="sos">sos</param>
        public DataSet GetWarrantyInfo(string unitnumber, string company, string so, int sos)
        {
            string strMethodName = className + ".GetWarrantyInfo";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            DataSet ds = null;
            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                // Tracing needs both the global switch and the per-user check; the start and end
                // entries share this one result.
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Company:" + company + Environment.NewLine + " SO:" + so + Environment.NewLine + " SOS:" + sos;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }
                // Chosen from the user's ERP data language in the session: any value other than
                // DEFAULT_DATA_LANGUAGE selects SP_GET_WARRANTY_INFORMATION_ML, and only a match
                // keeps the plain procedure.
                string sp_getWarrantyProcedure;
                // Uses the named connection BAAN_CONNECTION_STRING, not the CONNECTION_STRING used
                // by the customization methods.
                Database db = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.BAAN_CONNECTION_STRING);
                if (Convert.ToString(HttpContext.Current.Session[SessionParameters.CURR_USER_ERPDATALANG]) != MELNELIN.eService.Common.eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    sp_getWarrantyProcedure = DBProperties.SP_GET_WARRANTY_INFORMATION_ML;
                }
                else
                {
                    sp_getWarrantyProcedure = DBProperties.SP_GET_WARRANTY_INFORMATION;
                }
                DbCommand dbCmd = db.GetStoredProcCommand(sp_getWarrantyProcedure);
                db.AddInParameter(dbCmd, DBProperties.PARAM_COMPANYNAME, DbType.String, company);
                db.AddInParameter(dbCmd, DBProperties.PARAM_UNITNO, DbType.String, unitnumber);
                db.AddInParameter(dbCmd, DBProperties.PARAM_SERVICEORDER, DbType.String, so);
                // The segment is bound as Int32 here, while GetServiceOrderLinesBDE takes a double
                // segment number.
                db.AddInParameter(dbCmd, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, sos);
                // Repeats the test above on the same session value, so the language code parameter
                // is added exactly when the _ML procedure was chosen; the two tests must stay in
                // step or the parameters will not match the procedure.
                if (Convert.ToString(HttpContext.Current.Session[SessionParameters.CURR_USER_ERPDATALANG]) != MELNELIN.eService.Common.eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    db.AddInParameter(dbCmd, DBProperties.PARAM_DLCODE, DbType.String,Convert.ToString(HttpContext.Current.Session[SessionParameters.CURR_USER_ERPDATALANG]));
                }
                ds = db.ExecuteDataSet(dbCmd);
                if (enableTraceLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                    LoggingConstants.MSG_METHOD_END, source, string.Empty, "", "", "", "");
                }

            }
            catch (Exception exp)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // strParameters is empty only when tracing was off, so it is built here to
                    // keep the parameters in the exception entry.
                    if (strParameters == string.Empty)
                    {
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Company:" + company + Environment.NewLine + " SO:" + so + Environment.NewLine + " SOS:" + sos;
                    }
                    string data = LogUtility.GetSerializedData(exp);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameters, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), data);
                }
                throw;
            }
            return ds;
        }

        /// <summary>
        /// Get the details of service order lines from BDE FetchAllServiceOrderLines service
        /// </summary>
        public FetchAllServiceOrderLinesResponseType GetServiceOrderLinesBDE(string ordernumber, double segmentNumber, long pagestart, long rowcount, string sortby, string sortdirection, string serialnumber, string linestatus, string model, List<string> companylist, string sysLang, string dataLang)
        {
            string strMethodName = className + ".GetServiceOrderLinesBDE";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            // The proxy is created before the try, so a failure while constructing it is not
            // logged by this method.
            ESTOrderLinesService orderLineService = new ESTOrderLinesService();
            // With a null or empty companylist, the lookup of companylist[0] throws before the
            // loop, so this null is returned only if the service itself returns null.
            FetchAllServiceOrderLinesResponseType orderLinesList = null;
            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "SO :" + ordernumber + Environment.NewLine + "SOS:" + segmentNumber
                      + "Page start:" + pagestart + Environment.NewLine + "Row count:" + rowcount + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + "Serial number:" + serialnumber + Environment.NewLine +
                      "Line status:" + linestatus + "Model:" + model + Environment.NewLine + "Company list:" + companylist;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }
                // Per-company address override: when companylist[0] is "100", the key read is
                // "ServiceOrderHistoryOrderLines_100". AppSettings returns null for a missing key,
                // and then the generic key is used.
                if (System.Configuration.ConfigurationManager.AppSettings["ServiceOrderHistoryOrderLines_" + companylist[0]] != null)
                {
                    orderLineService.Url = System.Configuration.ConfigurationManager.AppSettings["ServiceOrderHistoryOrderLines_" + companylist[0]];
                }
                else
                {
                    orderLineService.Url = System.Configuration.ConfigurationManager.AppSettings["ServiceOrderHistoryOrderLines"];
                }
                global::eService.eScheduler.ServiceOrderHistoryOrderLines.ActivationType orderLineAct = new global::eService.eScheduler.ServiceOrderHistoryOrderLines.ActivationType();
                // Convert.ToInt32 needs a numeric company string: "100" becomes 100, while "ABC"
                // throws FormatException, which is logged and rethrown.
                orderLineAct.company = Convert.ToInt32(companylist[0]);
                orderLineAct.companySpecified = true;
                FetchAllServiceOrderLinesRequestType orderLinesRequestType = new FetchAllServiceOrderLinesRequestType();
                FetchAllServiceOrderLinesRequestTypeControlArea orderLinesReqControlArea = new FetchAllServiceOrderLinesRequestTypeControlArea();
                // A one-element array: each call sends a single order-lines query, and that
                // element is replaced on each pass of the loop.
                FetchAllServiceOrderLinesRequestTypeESTOrderLines[] fetchAllSolReqTypeData = new FetchAllServiceOrderLinesRequestTypeESTOrderLines[1];
                // Set once before the loop, so the same timeout applies to every call.
                orderLineService.Timeout = 60000;
                // One call for each company: each request carries companylist[i] as companyNumber,
                // while the Url and the Activation stay those of the first company. orderLinesList
                // keeps only the latest response, so the result returned belongs to the last
                // company in the list.
                for (int i = 0; i < companylist.Count; i++)
                {
                    fetchAllSolReqTypeData[0] = new FetchAllServiceOrderLinesRequestTypeESTOrderLines();
                    fetchAllSolReqTypeData[0].companyNumber = companylist[i];
                    fetchAllSolReqTypeData[0].orderNumber = ordernumber;
                    // Convert.ToInt64 rounds a fractional double to the nearest whole number, with
                    // ties going to the even number: 2.5 becomes 2 and 3.5 becomes 4.
                    fetchAllSolReqTypeData[0].segmentNumber = Convert.ToInt64(segmentNumber);
                    fetchAllSolReqTypeData[0].pageStart = pagestart;
                    // The Specified flags tell the XML serializer to send pageStart and rowCount;
                    // without them these value-type fields would be left out of the request.
                    fetchAllSolReqTypeData[0].pageStartSpecified = true;
                    fetchAllSolReqTypeData[0].rowCount = rowcount;
                    fetchAllSolReqTypeData[0].rowCountSpecified = true;
                    fetchAllSolReqTypeData[0].sortBy = sortby;
                    fetchAllSolReqTypeData[0].sortDirection = sortdirection;
                    fetchAllSolReqTypeData[0].lineStatus = linestatus;
                    fetchAllSolReqTypeData[0].model = model;
                    fetchAllSolReqTypeData[0].serialNumber = serialnumber;
                    fetchAllSolReqTypeData[0].sysLanguage = sysLang;
                    fetchAllSolReqTypeData[0].dataLanguage = dataLang;
                    // The control area object is sent with no fields set by this method.
                    orderLinesRequestType.ControlArea = orderLinesReqControlArea;
                    orderLinesRequestType.DataArea = fetchAllSolReqTypeData;
                    orderLineService.Activation = orderLineAct;
                    // A synchronous call; a timeout or a SOAP fault raises an exception that goes
                    // to the catch and stops any remaining companies.
                    orderLinesList = orderLineService.FetchAllServiceOrderLines(orderLinesRequestType);
                }
                if (enableTraceLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                    LoggingConstants.MSG_METHOD_END, source, string.Empty, "", "", "", "");
                }
            }
            catch (Exception exp)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameters == string.Empty)
                    {
                        // Rebuilt here only when tracing was off, so the exception entry always
                        // has the parameters.
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "SO :" + ordernumber + Environment.NewLine + "SOS:" + segmentNumber
                        + "Page start:" + pagestart + Environment.NewLine + "Row count:" + rowcount + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + "Serial number:" + serialnumber + Environment.NewLine +
                        "Line status:" + linestatus + "Model:" + model + Environment.NewLine + "Company list:" + companylist;
                    }
                    string data = LogUtility.GetSerializedData(exp);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameters, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), data);
                }
                throw;
            }
            return orderLinesList;
        }

        /// <summary>
        /// Get the details of service order header from BDE GetAllOpenServiceOrders service
        /// </summary>
        public GetAllOpenServiceOrdersResponseType GetServiceOrderHistoryBDE(string unitnumber, long pagestart, long rowcount, string sortby, string sortdirection, string customercode, string ordernumber, string orderdate, string status, List<string> companylist, string sysLang, string dataLang)
        {
            string strMethodName = className + ".GetServiceOrderHistoryBDE";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            // Created before the try, so a failure here is not logged by this method.
            global::eService.eScheduler.ServiceOrderHeader soHeader = new global::eService.eScheduler.ServiceOrderHeader();
            GetAllOpenServiceOrdersResponseType soHistoryList = null;
            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Page start:" + pagestart
                + Environment.NewLine + "Row count:" + rowcount + Environment.NewLine + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + Environment.NewLine + "Customer code:" + customercode + Environment.NewLine +
                "Order number:" + ordernumber + Environment.NewLine + "Order date:" + orderdate + Environment.NewLine + "Status:" + status + Environment.NewLine + "Company list:" + companylist;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }
                // Unlike the order-lines proxy, this one is created inside the try, so a failure
                // in its constructor is logged.
                ESTOpenServiceOrdersService service = new ESTOpenServiceOrdersService();
                global::eService.eScheduler.ServiceOrderHistory.ActivationType auth = new global::eService.eScheduler.ServiceOrderHistory.ActivationType();
                // companylist[0] sets the activation company; an empty or null list throws here,
                // and a non-numeric entry throws FormatException.
                auth.company = Convert.ToInt32(companylist[0]);
                auth.companySpecified = true;
                // Same override scheme as the order lines, keyed by "ServiceOrderHistoryHeader_"
                // plus the first company, falling back to the generic key.
                if (System.Configuration.ConfigurationManager.AppSettings["ServiceOrderHistoryHeader_" + companylist[0]] != null)
                {
                    service.Url = System.Configuration.ConfigurationManager.AppSettings["ServiceOrderHistoryHeader_" + companylist[0]];
                }
                else
                {
                    service.Url = System.Configuration.ConfigurationManager.AppSettings["ServiceOrderHistoryHeader"];
                }
                GetAllOpenServiceOrdersRequestType request = new GetAllOpenServiceOrdersRequestType();
                GetAllOpenServiceOrdersRequestTypeControlArea reqControlArea = new GetAllOpenServiceOrdersRequestTypeControlArea();
                // A one-element array, rebuilt on each pass.
                GetAllOpenServiceOrdersRequestTypeESTOpenServiceOrders[] reqHistoryData = new GetAllOpenServiceOrdersRequestTypeESTOpenServiceOrders[1];
                service.Timeout = 60000;
                // Runs once for each entry in companylist. The request built inside takes no value
                // from companylist[i], and soHistoryList holds the response of the final pass.
                for (int i = 0; i < companylist.Count; i++)
                {
                    reqHistoryData[0] = new GetAllOpenServiceOrdersRequestTypeESTOpenServiceOrders();
                    reqHistoryData[0].UnitNumber = unitnumber;
                    reqHistoryData[0].pageStart = pagestart;
                    reqHistoryData[0].rowCount = rowcount;
                    reqHistoryData[0].sortBy = sortby;
                    reqHistoryData[0].sortDirection = sortdirection;
                    reqHistoryData[0].businessPartner = customercode;
                    reqHistoryData[0].orderNo = ordernumber;
                    // orderDate is passed as the caller's string with no parsing, so its format is
                    // whatever the service accepts.
                    reqHistoryData[0].orderDate = orderdate;
                    reqHistoryData[0].status = status;
                    reqHistoryData[0].sysLanguage = sysLang;
                    reqHistoryData[0].dataLanguage = dataLang;
                    request.ControlArea = reqControlArea;
                    request.DataArea = reqHistoryData;
                    // The activation is assigned on every pass, but it is the same object, built
                    // from the first company.
                    service.Activation = auth;
                    // A synchronous call under the 60000 timeout set above; an exception here
                    // stops the loop and is logged and rethrown.
                    soHistoryList = service.GetAllOpenServiceOrders(request);
                }
                if (enableTraceLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                    LoggingConstants.MSG_METHOD_END, source, string.Empty, "", "", "", "");
                }
            }
            catch (Exception exp)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strParameters == string.Empty)
                    {
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Page start:" + pagestart
                        + Environment.NewLine + "Row count:" + rowcount + Environment.NewLine + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + Environment.NewLine + "Customer code:" + customercode + Environment.NewLine +
                        "Order number:" + ordernumber + Environment.NewLine + "Order date:" + orderdate + Environment.NewLine + "Status:" + status + Environment.NewLine + "Company list:" + companylist;
                    }
                    string data = LogUtility.GetSerializedData(exp);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameters, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), data);
                }
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            // Returns the service's response object as it came back, without copying or checking
            // it.
            return soHistoryList;
        }

    }
}
