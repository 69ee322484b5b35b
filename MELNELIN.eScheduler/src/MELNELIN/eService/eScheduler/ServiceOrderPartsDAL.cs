/*
 * Reads the parts of one service order segment from two sources: a stored procedure on the BAAN
 * database, returned as a DataTable, and a back-order web service, mapped into an array of
 * ServiceOrderPartDetailsBO. Both methods read the current user from the ASP.NET session, so they
 * must run inside a web request that has session state. Each writes start and end log entries only
 * when trace logging applies to the user. On failure each logs the exception with its parameters
 * and rethrows it. The web service method also caches application settings in application state on
 * first use and copies them into a static field shared by every instance.
 */
#region Namespaces

using MELNELIN.eInfra.Admin.DAL;
using MELNELIN.eService.Common;
using eInfra.DiagnosticsSetup;
using eInfra.Logging;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Web;
using eService.eScheduler.BackOrderDetails;

#endregion
namespace MELNELIN.eService.eScheduler
{

    /// <summary>
    /// PO: ServiceOrders
    /// DAL for ServiceOrderParts
    /// For fetching Service Order / Segment attributes
    /// </summary>
    public class ServiceOrderPartsDAL
    {
        #region Fields
        /// <summary>
        /// Prefixed to each method name in log entries, e.g.
        /// "ServiceOrderPartsDAL.GetServiceOrderParts".
        /// </summary>
        private readonly string className = "ServiceOrderPartsDAL";
        /// <summary>
        /// Tags log entries from this layer; the manager writes "BAL" entries for the same call, so
        /// the two layers can be told apart in one trace.
        /// </summary>
        private readonly string source = "DAL";
        /// <summary>
        /// Static, so one table is shared by all instances and concurrent requests;
        /// GetServiceOrderPartsFromBDE reassigns it from application state on every call.
        /// </summary>
        private static Hashtable htAppSetting = new Hashtable();
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceOrderPartsDAL()
        {
        }
        #endregion
        #region Public Methods

        #region Service Order Parts

        /// <summary>
        /// Gets the service order parts.
        /// </summary>
        /// <param name="CompanyName">Name of the comp.</param>
        /// <param name="ServiceOrder">The service order.</param>
        /// <param name="SegmentNumber">The segment number.</param>
        /// <returns>DataTable.</returns>
        public DataTable GetServiceOrderParts(string CompanyName, string ServiceOrder, string SegmentNumber)
        {
            string strMethodName = className + ".GetServiceOrderParts";
            string strAppLogMessage = string.Empty;
            string strUserName = string.Empty;
            DataTable dtServicecOrderParts = null;
            DataSet dsServicecOrderParts = new DataSet();
            try
            {
                // Convert.ToString returns an empty string when the session has no CURRENT_USER
                // value, so logging still gets a string.
                strUserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                #region Code for Logging
                // Trace logging needs both the global switch and the per-user selection; the flag
                // is computed once so that an end entry is written only when a start entry was.
                bool bIsAddLogDetails = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (bIsAddLogDetails)
                {
                    strAppLogMessage = "Parameters - Username: " + strUserName + Environment.NewLine +
                                        "Company:" + CompanyName + Environment.NewLine + " SO:" + ServiceOrder + Environment.NewLine + " SOS:" + SegmentNumber;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strAppLogMessage);
                }
                #endregion
                // initialize  objects
                dtServicecOrderParts = new DataTable();
                //get the instance of the database
                Database database = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                // The session data language picks the procedure: when it differs from
                // DEFAULT_DATA_LANGUAGE the multi-language variant is used, otherwise the plain
                // one with only company, order and segment parameters.
                string strProc = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ?
                    DBProperties.SP_SERVICE_ORDER_PARTS_ML :
                    DBProperties.SP_SERVICE_ORDER_PARTS;

                //Get the stored procedure command
                DbCommand dbCommand = database.GetStoredProcCommand(strProc);
                //add parameters to the stored procedure
                database.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, CompanyName);
                database.AddInParameter(dbCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, ServiceOrder);
                database.AddInParameter(dbCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.String, SegmentNumber);

                // This repeats the language test above so that only the multi-language procedure
                // receives the extra language code parameter; the two conditions must stay the
                // same or the parameter list will not match the procedure.
                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // ExecuteDataSet runs the command and loads all result sets returned by the
                // procedure.
                dsServicecOrderParts = database.ExecuteDataSet(dbCommand);
                // Only the first result set is returned; any further tables are ignored.
                dtServicecOrderParts = dsServicecOrderParts.Tables[0];

                #region Log End of method
                if (bIsAddLogDetails)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
                #endregion
            }
            catch (Exception ex)
            {
                #region Log Exception
                // Exception logging has its own switch and does not depend on the trace flag
                // computed in the try block.
                if (LogUtility.EnableExceptionLog)
                {
                    // The parameter message is built only when tracing was on, so it is rebuilt
                    // here so the exception entry still records user, company, order and segment.
                    if (strAppLogMessage == string.Empty)
                    {
                        strAppLogMessage = "Parameters - Username: " + strUserName + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + " SO:" + ServiceOrder + Environment.NewLine + " SOS:" + SegmentNumber;
                    }
                    string serializedException = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strAppLogMessage, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedException);
                }
                #endregion
                // A bare throw rethrows the original exception with its stack trace, so the
                // manager receives and logs the same exception.
                throw;
            }
            // Reached only on success, with the first table from the procedure.
            return dtServicecOrderParts;

        }

        /// <summary>
        /// Gets the service order parts from BDE.
        /// </summary>
        /// <param name="CompanyName">Name of the comp.</param>
        /// <param name="ServiceOrder">The service order.</param>
        /// <param name="SegmentNumber">The segment number.</param>
        /// <returns>Array of part details.</returns>
        public ServiceOrderPartDetailsBO[] GetServiceOrderPartsFromBDE(string CompanyName, string ServiceOrder, string SegmentNumber, string sysLang, string dataLang)
        {
            string strMethodName = className + ".GetServiceOrderPartsFromBDE";
            string strAppLogMessage = string.Empty;
            string strUserName = string.Empty;
            ServiceOrderPartDetailsBO[] arrSoPartDetailsBO = null;
            string dateFormat = string.Empty;
            global::eService.eScheduler.Helper hlpr = new global::eService.eScheduler.Helper();
            try
            {
                strUserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                #region Code for Logging
                bool bIsAddLogDetails = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (bIsAddLogDetails)
                {
                    strAppLogMessage = "Parameters - Username: " + strUserName + Environment.NewLine +
                                        "Company:" + CompanyName + Environment.NewLine + " SO:" + ServiceOrder + Environment.NewLine + " SOS:" + SegmentNumber;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strAppLogMessage);
                }
                #endregion

                #region BackOrder Request Declarations
                BackOrderDetailsService objSOPartsReq;
                GetBackOrderDetailsRequestType fDataSOParts;
                GetBackOrderDetailsRequestTypeBackOrderDetails fDataDSSOParts;
                GetBackOrderDetailsRequestTypeBackOrderDetails[] fDataDSArraySOParts;
                GetBackOrderDetailsRequestTypeBackOrderDetailsOrderDetails[] fDataSOPartsOrderDetailsArr;
                GetBackOrderDetailsResponseTypeBackOrderDetails[] objRespSOParts;

                // Application settings are loaded once and kept in application state; later
                // requests reuse the cached Hashtable.
                if (System.Web.HttpContext.Current.Application["AppSettings"] == null)
                {
                    ApplicationSettings objAppSetting = new ApplicationSettings();
                    System.Web.HttpContext.Current.Application["AppSettings"] = objAppSetting.GetApplicationSettings();
                }
                htAppSetting = (Hashtable)System.Web.HttpContext.Current.Application["AppSettings"];
                if (htAppSetting != null && htAppSetting["DateFormat"].ToString() != null)
                {
                    dateFormat = htAppSetting["DateFormat"].ToString();
                }

                // Proxy for the back-order web service; its Url must be set before the call below.
                objSOPartsReq = new BackOrderDetailsService();
                #region Setting Header Properties for Request Object

                // A company-specific key is tried first, e.g. company "100" looks up
                // "BackOrderDetails_100", and the generic "BackOrderDetails" key is used when that
                // key is absent.
                if (ConfigurationManager.AppSettings["BackOrderDetails_" + CompanyName] != null)
                {
                    objSOPartsReq.Url = ConfigurationManager.AppSettings["BackOrderDetails_" + CompanyName].ToString();
                }
                else
                {
                    objSOPartsReq.Url = ConfigurationManager.AppSettings["BackOrderDetails"].ToString();
                }
                // The timeout applies to the single GetBackOrderDetails call made below.
                objSOPartsReq.Timeout = 12000;
                #endregion


                #region Setting Fields for Request Xml

                // The request carries exactly one BackOrderDetails entry, wrapped in a one-element
                // array assigned to DataArea.
                fDataSOParts = new GetBackOrderDetailsRequestType();
                fDataDSSOParts = new GetBackOrderDetailsRequestTypeBackOrderDetails();
                fDataDSArraySOParts = new GetBackOrderDetailsRequestTypeBackOrderDetails[1];
                fDataSOPartsOrderDetailsArr = new GetBackOrderDetailsRequestTypeBackOrderDetailsOrderDetails[1];

                fDataDSSOParts.companyCode = CompanyName;
                fDataDSSOParts.orderNo = ServiceOrder;
                fDataDSSOParts.segNo = SegmentNumber;
                // The origin is fixed to "Service" for every request from this method.
                fDataDSSOParts.origin = "Service";
                // The Specified flag tells the XML serializer to send retXMLStruct in the request.
                fDataDSSOParts.retXMLStructSpecified = true;
                // System and data languages are taken from the caller here, whereas
                // GetServiceOrderParts reads the data language from the session.
                fDataDSSOParts.sysLanguage = sysLang;
                fDataDSSOParts.dataLanguage = dataLang;
                fDataDSArraySOParts[0] = fDataDSSOParts;
                fDataSOParts.DataArea = fDataDSArraySOParts;

                #endregion

                // Only the first element of the response DataArea is read.
                objRespSOParts = objSOPartsReq.GetBackOrderDetails(fDataSOParts).DataArea;
                // When the service returns no order details the method returns null rather than an
                // empty array.
                if (objRespSOParts[0].orderDetails != null)
                {
                    // The array is sized to the full detail count. Slots skipped by the check
                    // below stay null, so callers must allow null elements: with 5 details where
                    // the third has no orderNo, the result has 5 slots and index 2 is null.
                    arrSoPartDetailsBO = new ServiceOrderPartDetailsBO[objRespSOParts[0].orderDetails.Length];
                    if (objRespSOParts[0].orderDetails.Length != 0 && objRespSOParts[0].orderDetails != null)
                    {
                        for (int intC = 0; intC < objRespSOParts[0].orderDetails.Length; intC++)
                        {
                            // A detail is mapped only when it has an orderNo and a line number
                            // that is not the empty string.
                            if (objRespSOParts[0].orderDetails[intC].orderNo != null && objRespSOParts[0].orderDetails[intC].orderNo.lineNo != string.Empty)
                            {
                                arrSoPartDetailsBO[intC] = new ServiceOrderPartDetailsBO();
                                arrSoPartDetailsBO[intC].LinNum = objRespSOParts[0].orderDetails[intC].orderNo.lineNo;
                                // Only the part code is trimmed; the other text fields are copied
                                // as the service sent them.
                                arrSoPartDetailsBO[intC].Item = objRespSOParts[0].orderDetails[intC].orderNo.partCode.Trim();
                                arrSoPartDetailsBO[intC].Idesc = objRespSOParts[0].orderDetails[intC].orderNo.partDsca;
                                arrSoPartDetailsBO[intC].DType = objRespSOParts[0].orderDetails[intC].orderNo.deliType;
                                arrSoPartDetailsBO[intC].WHDesc = objRespSOParts[0].orderDetails[intC].orderNo.warehDsca;
                                // Numeric quantities and the core price are turned into strings
                                // with Convert.ToString, using the current culture's formatting.
                                arrSoPartDetailsBO[intC].EstQty = Convert.ToString(objRespSOParts[0].orderDetails[intC].orderNo.estimatedQnty);
                                arrSoPartDetailsBO[intC].ToBeDel = Convert.ToString(objRespSOParts[0].orderDetails[intC].orderNo.toBeDeliveredQnty);
                                arrSoPartDetailsBO[intC].Deliv = Convert.ToString(objRespSOParts[0].orderDetails[intC].orderNo.deliveredQnty);
                                arrSoPartDetailsBO[intC].BckOrder = Convert.ToString(objRespSOParts[0].orderDetails[intC].orderNo.backOrderedQnty);
                                arrSoPartDetailsBO[intC].CorChrg = Convert.ToString(objRespSOParts[0].orderDetails[intC].orderNo.corePrice); //changes for Core Charge
                                // An empty planned receipt date stays empty. Otherwise the text is
                                // parsed with Convert.ToDateTime under the current culture, passed
                                // through UserTimeZone.ToLocalTime, and formatted with "g", the
                                // short date and short time pattern.
                                arrSoPartDetailsBO[intC].PlannedReceiptDate = (objRespSOParts[0].orderDetails[intC].orderNo.plandReceiptDate != String.Empty ? UserTimeZone.ToLocalTime(Convert.ToDateTime(objRespSOParts[0].orderDetails[intC].orderNo.plandReceiptDate)).ToString("g") : string.Empty);
                                arrSoPartDetailsBO[intC].WHouse = objRespSOParts[0].orderDetails[intC].orderNo.warehCode;
                            }
                        }
                    }
                }

                #region Log End of method
                if (bIsAddLogDetails)
                {
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_END, source);
                }
                #endregion
                #endregion

            }
            catch (Exception ex)
            {
                #region Log Exception
                if (LogUtility.EnableExceptionLog)
                {
                    if (strAppLogMessage == string.Empty)
                    {
                        strAppLogMessage = "Parameters - Username: " + strUserName + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + " SO:" + ServiceOrder + Environment.NewLine + " SOS:" + SegmentNumber;
                    }
                    string serializedException = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strAppLogMessage, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedException);
                }
                #endregion
                throw;
            }
            // Null when no order details came back; otherwise an array that may hold null slots.
            return arrSoPartDetailsBO;

        }

        #endregion
        #endregion
    }
}
