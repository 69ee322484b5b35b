/*
 * Data access for application groups, against the database named by
 * eServiceConstants.CONNECTION_STRING. One method sends a group-name string to a stored procedure,
 * and the other fetches every group; both return the procedure's DataSet as is. Each method reads
 * the current user from the web session. When tracing is on for that user it writes start and end
 * entries through LogUtility, and on any failure it writes an exception entry and rethrows.
 * Nothing is kept between calls, so the methods can be called in any order.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MELNELIN.eService.Common;
using eInfra.Logging;
using MELNELIN.eService.eScheduler;


namespace eService.eScheduler
{
    /// <summary>
    /// Summary description for ADGroupsDAL
    /// </summary>
    public class ADGroupsDAL
    {
        #region Private Members

        /// <summary>
        /// className prefixes each logged method name, and source tags every log entry from this
        /// class as data-layer output.
        /// </summary>
        private string className = "ADGroupsDAL";
        private string source = "DAL";
        private string methodName = string.Empty;
        #endregion

        #region Methods
        /// <summary>
        /// To save the group names
        /// </summary>
        /// <param name="strGroupName"></param>
        /// <returns>DataSet</returns>
        public DataSet SaveGroupNames(string strGroupName)
        {
            // This local shadows the methodName field, so the logged name is the class-qualified
            // one, such as ADGroupsDAL.SaveGroupNames.
            string methodName = className + ".SaveGroupNames";
            string strlogDetails = string.Empty;
            string UserName = string.Empty;
            DataSet ds = null;
            try
            {

                // Get the user name from session
                UserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);

                // Decided once, so the end entry is written only when the start entry was. Tracing
                // needs both the global switch and LogUtility.GetUserForTraceLog accepting this
                // user for CALL_FROM_AD.
                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_AD);

                if (isLogMethodSTART)
                {
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                + "GroupName: " + strGroupName;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                // A Database object is created on each call from the configured connection name.
                // The stored procedure name comes from LocalDBProperties, while the parameter name
                // comes from DBProperties.
                Database dbEGSECDB = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);

                string strEGSECDB = LocalDBProperties.SP_SaveGroupDetails;

                DbCommand cmdGetEGSECDBInfo = dbEGSECDB.GetStoredProcCommand(strEGSECDB);
                dbEGSECDB.AddInParameter(cmdGetEGSECDBInfo, DBProperties.PARAM_GroupNames, DbType.String, strGroupName);
                // Whatever tables the procedure selects are returned unchanged; this method does
                // not inspect them.
                ds = dbEGSECDB.ExecuteDataSet(cmdGetEGSECDBInfo);


                if (isLogMethodSTART)
                {

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // When tracing was off the details string is still empty, so it is built here.
                    // When tracing was on it is reused, so the exception entry lists the same
                    // parameters as the start entry.
                    if (strlogDetails == string.Empty)
                    {
                        strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                        + "GroupName: " + strGroupName;
                    }

                    string serializedExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strlogDetails, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedExceptionData);
                }

                // A bare throw keeps the original stack trace. Because the catch always rethrows,
                // the method never returns a null DataSet from a failure.
                throw;
            }
            return ds;
        }


        /// <summary>
        /// To get all the groups details which are created in the application
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllGroups()
        {
            string methodName = className + ".GetAllGroups";
            string strlogDetails = string.Empty;
            string UserName = string.Empty;
            DataSet ds = null;

            try
            {
                // Get the user name from session
                UserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);

                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_AD);

                if (isLogMethodSTART)
                {
                    // GetAllGroups takes no input, so its details carry only the user name.
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);

                string getAllGroups = LocalDBProperties.SP_GetGroups;

                DbCommand cmdGetEGSECDBInfo = db.GetStoredProcCommand(getAllGroups);

                ds = db.ExecuteDataSet(cmdGetEGSECDBInfo);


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
                        strlogDetails = "Parameters - Username:" + UserName + Environment.NewLine;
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
