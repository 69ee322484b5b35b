/*
 * Business-layer entry point for customer details. GetCustomerDetails logs under source BAL, hands
 * the company, service order and segment unchanged to a new CustomerDetailsDAL, and returns that
 * DataSet as is. Procedure and language choice happen entirely in the data layer, so this class
 * reads only the user name from session. Tracing uses CALL_FROM_TR. A failure is logged here after
 * the data layer has logged and rethrown it, then rethrown again.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


using Microsoft.Practices.EnterpriseLibrary.Data;
using MELNELIN.eService.Common;
using eInfra.Logging;
using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// Class CustomerDetailsManager.
    /// </summary>
    public class CustomerDetailsManager
    {
        #region Private Members

        /// <summary>
        /// Both fields are fixed at construction and only label log entries; className forms the
        /// logged name CustomerDetailsManager.GetCustomerDetails.
        /// </summary>
        private readonly string className = "CustomerDetailsManager";
        private readonly string source = "BAL";

        #endregion

        /// <summary>
        /// Gets the customer details.
        /// </summary>
        /// <param name="strCompanyName">Name of the company.</param>
        /// <param name="strServiceHeader">The string service header.</param>
        /// <param name="intServiceSegment">The int service segment.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetCustomerDetails(string strCompanyName, string strServiceHeader, int intServiceSegment)
        {
            string methodName = className + ".GetCustomerDetails";
            string strlogDetails = string.Empty;
            string UserName = string.Empty;
            DataSet ds = null;

            try
            {
                // Get the user name from session
                UserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);

                // Computed once, so the end entry appears only when the start entry did.
                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);

                if (isLogMethodSTART)
                {
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                  + "Company: " + strCompanyName + Environment.NewLine
                                  + "SO: " + strServiceHeader + Environment.NewLine
                                  + "SOS: " + intServiceSegment;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                CustomerDetailsDAL customerDal = new CustomerDetailsDAL();
                // No checks run on the inputs here, so empty or null company and order values are
                // handed to the data layer as given.
                ds = customerDal.GetCustomerDetails(strCompanyName, strServiceHeader, intServiceSegment);

                if (isLogMethodSTART)
                {
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (strlogDetails == string.Empty)
                    {
                        // Rebuilt only when tracing was off; with tracing on, the start entry's
                        // text is reused.
                        strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                      + "Company: " + strCompanyName + Environment.NewLine
                                      + "SO: " + strServiceHeader + Environment.NewLine
                                      + "SOS: " + intServiceSegment;
                    }

                    string serializedExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strlogDetails, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedExceptionData);
                }

                // The bare throw keeps the data layer's original stack trace for the caller.
                throw;
            }
            return ds;
        }
    }

}
