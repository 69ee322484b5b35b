/*
 * Business-layer front for group storage: each public method logs under source BAL, creates a
 * fresh ADGroupsDAL and returns its DataSet unchanged, with no checks or changes of its own.
 * Logging follows the same pattern as the data layer, so a traced call yields nested entries:
 * manager start, DAL start, DAL end, manager end. A failure in the data layer is logged there and
 * rethrown, then logged again here with this layer's parameters and rethrown to the caller. That
 * gives two exception entries when exception logging is on.
 */
using System;

using System.Data;
using eInfra.Logging;

namespace eService.eScheduler
{
    /// <summary>
    /// Summary description for ADGroupsManager
    /// </summary>
    public class ADGroupsManager
    {
        #region Private Members

        /// <summary>
        /// source marks entries written by this class as BAL, which tells them apart from the DAL
        /// entries written for the same call.
        /// </summary>
        private string className = "ADGroupsManager";
        private string source = "BAL";
        private string methodName = string.Empty;
        #endregion

        #region Methods

        /// <summary>
        /// To save the group names in application database
        /// </summary>
        /// <param name="GroupName"></param>
        /// <returns>DataSet</returns>
        public DataSet SaveGroupNames(string GroupName)
        {
            string methodName = className + ".SaveGroupNames";
            string strlogDetails = string.Empty;
            string UserName = string.Empty;
            DataSet ds = null;

            try
            {
                // Get the user name from session
                UserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);

                // Passes the same user and CALL_FROM_AD category that ADGroupsDAL passes to
                // GetUserForTraceLog.
                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_AD);

                if (isLogMethodSTART)
                {
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                + "GroupName: " + GroupName;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                // No DAL instance is kept between calls; a new one per call is enough, since
                // ADGroupsDAL holds only fixed name strings.
                ADGroupsDAL adGroupsDal = new ADGroupsDAL();

                // GroupName is passed through untouched, including null or empty values, so the
                // data layer sends whatever the caller supplied.
                ds = adGroupsDal.SaveGroupNames(GroupName);

                if (isLogMethodSTART)
                {

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // Parameters are rebuilt only when tracing did not already build them, so
                    // exception entries always name the user and the group.
                    if (strlogDetails == string.Empty)
                    {
                        strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                        + "GroupName: " + GroupName;
                    }

                    string serializedExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strlogDetails, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedExceptionData);
                }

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
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                // GetAllGroups follows the same pass-through path, with nothing to validate since
                // it takes no arguments.
                ADGroupsDAL adGroupsDal = new ADGroupsDAL();

                ds = adGroupsDal.GetAllGroups();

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
