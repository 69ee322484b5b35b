/*
 * Business layer for service order parts that passes each request to ServiceOrderPartsDAL and
 * returns its result unchanged. FetchServiceOrderParts uses the stored procedure path and
 * FetchServiceOrderPartsFromBDE uses the back-order web service path. Each method wraps its call
 * in the same start, end and exception logging as the DAL, under the source "BAL". One traced
 * request therefore produces nested entries from both layers. A failure is logged first by the DAL
 * and again here before being rethrown. Both methods need an active request with session state for
 * the user name.
 */
#region NameSpaces
using eInfra.Logging;
using System;
using System.Data;
using System.Web;

#endregion

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Business Access Layer. 
    /// PO: ServiceOrders
    /// Fetches Service Order/Segment attributes
    /// Calls DAL
    /// </summary>
    public class ServiceOrderPartsManager
    {
        #region Fields
        /// <summary>
        /// Prefixed to method names in log entries, e.g.
        /// "ServiceOrderPartsManager.FetchServiceOrderParts".
        /// </summary>
        private readonly string className = "ServiceOrderPartsManager";
        /// <summary>
        /// Marks these log entries as business-layer entries, as opposed to the "DAL" entries
        /// written for the same call.
        /// </summary>
        private readonly string source = "BAL";
        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceOrderPartsManager()
        {
        }
        #endregion
        #region Public Methods

        #region Service Order Parts

        /// <summary>
        /// Fetches the service order parts.
        /// </summary>
        /// <param name="CompanyName">Name of the comp.</param>
        /// <param name="ServiceOrder">The service order.</param>
        /// <param name="SegmentNumber">The segment number.</param>
        /// <returns>DataTable.</returns>
        public DataTable FetchServiceOrderParts(string CompanyName, string ServiceOrder, string SegmentNumber)
        {
            string strMethodName = className + ".FetchServiceOrderParts";
            string strAppLogMessage = string.Empty;
            string strUserName = string.Empty;
            DataTable dtServicecOrderParts = null;
            try
            {
                // An empty string results when the session holds no CURRENT_USER value.
                strUserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                #region Code for Logging
                // Evaluated once so the end entry is written only when the start entry was; the
                // DAL makes the same check independently.
                bool bIsAddLogDetails = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (bIsAddLogDetails)
                {
                    strAppLogMessage = "Parameters - Username: " + strUserName + Environment.NewLine +
                                        "Company:" + CompanyName + Environment.NewLine + " SO:" + ServiceOrder + Environment.NewLine + " SOS:" + SegmentNumber;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName, LoggingConstants.MSG_METHOD_START, source, strAppLogMessage);
                }
                #endregion

                // initialize  objects
                ServiceOrderPartsDAL servPartsDAL = new ServiceOrderPartsDAL();
                dtServicecOrderParts = new DataTable();

                // The DAL chooses the stored procedure from the session data language and returns
                // only the first result table.
                dtServicecOrderParts = servPartsDAL.GetServiceOrderParts(CompanyName, ServiceOrder, SegmentNumber);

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
                // This logging runs even when trace logging was off, and rebuilds the parameter
                // message if it was never built.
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
                // Rethrows the original exception with its stack trace to the caller.
                throw;
            }
            // Returned exactly as the DAL produced it.
            return dtServicecOrderParts;
        }

        /// <summary>
        /// Fetches the service order parts from BDE.
        /// </summary>
        /// <param name="CompanyName">Name of the comp.</param>
        /// <param name="ServiceOrder">The service order.</param>
        /// <param name="SegmentNumber">The segment number.</param>
        /// <returns>Array of part details.</returns>
        public ServiceOrderPartDetailsBO[] FetchServiceOrderPartsFromBDE(string CompanyName, string ServiceOrder, string SegmentNumber, string sysLang, string dataLang)
        {
            string strMethodName = className + ".FetchServiceOrderPartsFromBDE";
            string strAppLogMessage = string.Empty;
            string strUserName = string.Empty;
            ServiceOrderPartDetailsBO[] arrSoPartDetailsBO = null;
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

                // initialize  objects
                ServiceOrderPartsDAL servPartsDAL = new ServiceOrderPartsDAL();

                ServiceOrderParts ServicePartsBO = new ServiceOrderParts();
                arrSoPartDetailsBO = new ServiceOrderPartDetailsBO[0];

                // Unlike FetchServiceOrderParts, the languages come from the caller and are
                // forwarded as given.
                arrSoPartDetailsBO = servPartsDAL.GetServiceOrderPartsFromBDE(CompanyName, ServiceOrder, SegmentNumber, sysLang, dataLang);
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
                // The exception has already been logged by the DAL when it came from there, so it
                // is logged twice before reaching the caller.
                throw;
            }
            // Can be null when the service sent no order details, and elements can be null for
            // details the DAL skipped.
            return arrSoPartDetailsBO;
        }


        #endregion


        #endregion
    }
}
