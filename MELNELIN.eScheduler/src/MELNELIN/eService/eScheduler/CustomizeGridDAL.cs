/*
 * Reads and saves per-user layout settings for grid columns and for notifications through four
 * stored procedures on the database named by eServiceConstants.CONNECTION_STRING. Each method
 * takes the same path: it reads the current user name from the web session, writes a start entry
 * when trace logging is on for that user, builds and runs the stored procedure command, and writes
 * an end entry. On any exception it writes an exception entry that includes the call's parameters
 * and then rethrows. The two Get methods return the DataSet the procedure produces, and the two
 * Save methods return nothing. The only instance state is the two read-only log labels, so the
 * methods can be called in any order.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using eInfra.Logging;
using MELNELIN.eService.Common;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// This class defines methods of Customize Grid module related to data.
    /// </summary>
    public class CustomizeGridDAL
    {
        /// <summary>
        /// Prefix joined to each method name, for example "CustomizeGridDAL.GetCustomizedColumns",
        /// so every log entry names the method that wrote it.
        /// </summary>
        readonly string className = "CustomizeGridDAL";
        /// <summary>
        /// Source tag passed with every log entry this class writes.
        /// </summary>
        readonly string source = "DAL";
        /// <summary>
        /// This method returns dataset containing customized columns fetching using user id, type, subtype and mode.
        /// </summary>
        /// <param name="type">Work Plan or Team</param>
        /// <param name="subType">Move, Construction etc.</param>
        /// <param name="mode">Grid or FilterPanel</param>
        public DataSet GetCustomizedColumns(string userId, string type, string subType, string mode)
        {
            string strMethodName = className + ".GetCustomizedColumns";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            // Stays null only if the call throws, and the catch always rethrows, so a caller never
            // receives null from a failed call.
            DataSet ds = null;

            try
            {
                // Read inside the try so that a missing HttpContext, as in a call made outside a
                // web request, is caught and logged like any other failure; strUserName is then
                // still empty in that log entry.
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                // Tracing needs both the global switch and the per-user check to pass; the result
                // is kept in a local so the start and end entries are written or skipped together.
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    // The parameter text is built only when tracing is on, so an untraced call
                    // that succeeds does no string building.
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserId: " + userId + Environment.NewLine +
                        "Type: " + type + Environment.NewLine + "SubType: " + subType + Environment.NewLine + "Mode: " + mode;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }

                // A new Database and command are created on every call; nothing is cached on the
                // instance.
                Database dbBase = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                String strProcName = DBProperties.SP_GETCUSTOMCOLUMNS;
                DbCommand dbCmd = dbBase.GetStoredProcCommand(strProcName);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_USERID, DbType.String, userId);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_TYPE, DbType.String, type);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_SUBTYPE, DbType.String, subType);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_MODE, DbType.String, mode);
                // ExecuteDataSet adds one table for each result set the procedure returns; the
                // caller reads whatever tables come back.
                ds = dbBase.ExecuteDataSet(dbCmd);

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
                    // strParameters is empty here only when tracing was off, so the exception
                    // entry always carries the parameters, and they are never built twice.
                    if (strParameters == string.Empty)
                    {
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserId: " + userId + Environment.NewLine +
                        "Type: " + type + Environment.NewLine + "SubType: " + subType + Environment.NewLine + "Mode: " + mode;
                    }
                    string data = LogUtility.GetSerializedData(exp);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameters, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), data);
                }
                // A bare throw keeps the original stack trace; this layer only logs, and the
                // caller must handle the exception.
                throw;
            }
            return ds;
        }

        /// <summary>
        /// This method edits Customization of grid columns of each user.
        /// </summary>
        /// <param name="userID">user id</param>
        /// <param name="colId">column id</param>
        /// <param name="colOrder">column order</param>
        /// <param name="visibleFlg">column visible flag</param>
        /// <param name="defaultFlag">defaultFlag</param>
        public void SaveUpdateCustColumns(string userID, string colId, string colOrder, bool visibleFlg, string defaultFlag)
        {
            string strMethodName = className + ".SaveUpdateCustColumns";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            try
            {
                // Same session lookup as the other methods; the user name is used only for
                // logging, while the row saved belongs to userID.
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserID: " + userID + Environment.NewLine + "ColId: " + colId + Environment.NewLine +
                        "ColOrder: " + colOrder + Environment.NewLine + "VisibleFlg: " + visibleFlg.ToString() + Environment.NewLine + "DefaultFlag: " + defaultFlag;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }

                // Same connection as GetCustomizedColumns, so a layout saved here is what that
                // method reads back.
                Database dbBase = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                String strProcName = DBProperties.SP_SAVECUSTOMCOLUMNS;
                DbCommand dbCmd = dbBase.GetStoredProcCommand(strProcName);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_USERID, DbType.String, userID);
                // colId and colOrder arrive as strings, but these parameters are typed Int32, so
                // the data provider converts them when the command runs; a non-numeric value fails
                // at ExecuteNonQuery and goes through the catch.
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_COLUMNID, DbType.Int32, colId);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_COLUMNORDER, DbType.Int32, colOrder);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_VISBILEFLG, DbType.Boolean, visibleFlg);
                // Only the exact lowercase string "true" gives a true flag; "True" or "1" are sent
                // as false, and a null defaultFlag throws NullReferenceException, which is logged
                // and rethrown.
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_DEFAULTFLG, DbType.Boolean, defaultFlag.Equals("true"));
                // No result is read, so success means only that no exception was raised.
                dbBase.ExecuteNonQuery(dbCmd);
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
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserID: " + userID + Environment.NewLine + "ColId: " + colId + Environment.NewLine +
                        "ColOrder: " + colOrder + Environment.NewLine + "VisibleFlg: " + visibleFlg.ToString() + Environment.NewLine + "DefaultFlag: " + defaultFlag;
                    }
                    string data = LogUtility.GetSerializedData(exp);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameters, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), data);
                }
                // Rethrown after logging, as in every method of this class.
                throw;
            }
        }

        /// <summary>
        /// This method returns dataset containing customized notifications fetching using user id and mode.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="mode">mode to filter information</param>
        public DataSet GetCustomizedNotifications(string userId, string mode)
        {
            string strMethodName = className + ".GetCustomizedNotifications";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            DataSet ds = null;

            try
            {
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                // The per-user trace check runs again on each call, so tracing can differ between
                // two calls in one request if the logging settings change.
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserID: " + userId + Environment.NewLine + "Mode: " + mode;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }

                // Notifications use the same connection as the column layout, only with their own
                // pair of procedures.
                Database dbBase = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                String strProcName = DBProperties.SP_GETCUSTOMNOTIFICATIONS;
                DbCommand dbCmd = dbBase.GetStoredProcCommand(strProcName);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_USERID, DbType.String, userId);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_MODE, DbType.String, mode);
                // The DataSet is returned as the procedure produced it; mode is passed through
                // unchecked, so any filtering by mode happens inside the procedure.
                ds = dbBase.ExecuteDataSet(dbCmd);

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
                    // Builds the same text as the trace entry, so exception entries look alike
                    // whether or not tracing was on.
                    if (strParameters == string.Empty)
                    {
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserID: " + userId + Environment.NewLine + "Mode: " + mode;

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
        /// This method edits Customization of notifications of each user.
        /// </summary>
        /// <param name="userID">user id</param>
        /// <param name="notifId">notification id</param>
        /// <param name="notifOrder">notification order</param>
        /// <param name="visibleFlg">visibility flag</param>
        /// <param name="defaultFlag">default flag</param>
        public void SaveUpdateCustNotifi(string userID, string notifId, string notifOrder, bool visibleFlg, string defaultFlag)
        {
            string strMethodName = className + ".SaveUpdateCustNotifi";
            string strParameters = string.Empty;
            string strUserName = string.Empty;
            try
            {
                // Read first so that the exception entry can still name the user if a later step
                // fails.
                strUserName = Convert.ToString(HttpContext.Current.Session[global::eInfra.DiagnosticsSetup.SessionParameters.CURRENT_USER]);
                bool enableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(strUserName, LoggingConstants.CALL_FROM_TR);
                if (enableTraceLog)
                {
                    strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserID: " + userID + Environment.NewLine + "NotifId: " + notifId + Environment.NewLine +
                        "NotifOrder: " + notifOrder + Environment.NewLine + "VisibleFlg: " + visibleFlg.ToString() + Environment.NewLine + "DefaultFlag: " + defaultFlag;
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                                   LoggingConstants.MSG_METHOD_START, source, strParameters, "", "", "", "");
                }

                Database dbBase = DatabaseFactory.CreateDatabase(MELNELIN.eService.Common.eServiceConstants.CONNECTION_STRING);
                String strProcName = DBProperties.SP_SAVECUSTOMNOTIFICATIONS;
                DbCommand dbCmd = dbBase.GetStoredProcCommand(strProcName);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_USERID, DbType.String, userID);
                // notifId and notifOrder are strings bound to Int32 parameters, just like the
                // column id and order in SaveUpdateCustColumns.
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_NOTIFINID, DbType.Int32, notifId);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_NOTIFORDER, DbType.Int32, notifOrder);
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_VISBILEFLG, DbType.Boolean, visibleFlg);
                // The same exact-match rule applies: only "true" gives a true flag, and null
                // throws.
                dbBase.AddInParameter(dbCmd, DBProperties.PARAM_DEFAULTFLG, DbType.Boolean, defaultFlag.Equals("true"));
                // The result is not read; the visible flag and the default flag are both sent on
                // every save.
                dbBase.ExecuteNonQuery(dbCmd);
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
                        strParameters = "Parameters - Username: " + strUserName + Environment.NewLine + "UserID: " + userID + Environment.NewLine + "NotifId: " + notifId + Environment.NewLine +
                        "NotifOrder: " + notifOrder + Environment.NewLine + "VisibleFlg: " + visibleFlg.ToString() + Environment.NewLine + "DefaultFlag: " + defaultFlag;
                    }
                    string data = LogUtility.GetSerializedData(exp);
                    LogUtility.AddLogDetails(Convert.ToString(strUserName), strMethodName,
                        LoggingConstants.MSG_METHOD_EXCEPTION, source, strParameters, "",
                        Convert.ToString(exp.Message), Convert.ToString(exp.StackTrace), data);
                }
                // The original exception reaches the caller unchanged after it is logged.
                throw;
            }
        }
    }
}
