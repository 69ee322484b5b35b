/*
 * Reads customer details for one service order segment from the database named by
 * eServiceConstants.BAAN_CONNECTION_STRING. It picks one of two stored procedures according to the
 * user's ERP data language held in session. The method logs start and end entries when tracing
 * accepts the user for CALL_FROM_TR, builds and runs the procedure command, and returns its
 * DataSet. Any failure is logged with the company, order and segment, then rethrown. The class is
 * internal, so it is reached through CustomerDetailsManager or other code in the same assembly.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;
using MELNELIN.eService.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using eInfra.Logging;
using MELNELIN.eService.eScheduler;

namespace eService.eScheduler
{
    /// <summary>
    /// Class CustomerDetailsDAL.
    /// </summary>
    internal class CustomerDetailsDAL
    {
        #region Private Members

        private string className = "CustomerDetailsDAL";
        private string source = "DAL";

        #endregion


        #region Methods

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

                // Tracing here is keyed to CALL_FROM_TR rather than the CALL_FROM_AD used by the
                // group classes, so the trace decision is made for a different category.
                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);

                if (isLogMethodSTART)
                {
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                  + "Company: " + strCompanyName + Environment.NewLine
                                  + "SO: " + strServiceHeader + Environment.NewLine
                                  + "SOS: " + intServiceSegment;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                //To execute Stored procedure
                Database dbBaanDB = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                //Get the Stored Procedure name
                string strCodeGetCustDet = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.SP_GET_CUSTOMER_DETAILS_ML : DBProperties.SP_GET_CUSTOMER_DETAILS;
                // Example: a session language of de_DE selects SP_GET_CUSTOMER_DETAILS_ML and
                // later adds PARAM_DLCODE with de_DE. A language of en_US selects
                // SP_GET_CUSTOMER_DETAILS with only company, order and segment.
                DbCommand cmdGetBaanDBInfo = dbBaanDB.GetStoredProcCommand(strCodeGetCustDet);

                //Set the Stored Procedure Parameter values
                dbBaanDB.AddInParameter(cmdGetBaanDBInfo, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                // Parameters are added in the order company, order, segment; the segment goes as
                // Int32, so no string conversion happens here.
                dbBaanDB.AddInParameter(cmdGetBaanDBInfo, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceHeader);
                dbBaanDB.AddInParameter(cmdGetBaanDBInfo, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, intServiceSegment);

                // This test must match the one that picked the procedure above, because only the
                // _ML procedure receives the language parameter. Convert.ToString turns a missing
                // session value into an empty string, which is not en_US. Such a session therefore
                // also takes this branch and passes an empty language code.
                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    dbBaanDB.AddInParameter(cmdGetBaanDBInfo, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }
                //Execute the Stored Procedure
                ds = dbBaanDB.ExecuteDataSet(cmdGetBaanDBInfo);

                if (isLogMethodSTART)
                {
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // The details are rebuilt only if tracing was off, so the exception entry
                    // always carries the three lookup keys.
                    if (strlogDetails == string.Empty)
                    {
                        strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                      + "Company: " + strCompanyName + Environment.NewLine
                                      + "SO: " + strServiceHeader + Environment.NewLine
                                      + "SOS: " + intServiceSegment;
                    }

                    string serializedExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strlogDetails, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedExceptionData);
                }

                throw;
            }
            return ds;
        }

        #endregion
    }
}
