/*
 * Runs the warehouse inventory stored procedure for one company and part through the Enterprise
 * Library data block and returns the raw DataSet for a business layer to map. The ERP data
 * language stored in the web session decides which procedure runs and whether a language code
 * parameter is sent: the default language uses the plain procedure, and any other uses the
 * multilingual variant with the language code added. Trace and exception logging follow the same
 * start, end and rethrow pattern as the other classes in this namespace.
 */
using eInfra.Logging;
using MELNELIN.eService.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Web;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// InventoryByWarehouseDAL
    /// </summary>
    public class InventoryByWarehouseDAL
    {
        /// <summary>
        /// Combined with the method name so log entries read
        /// "InventoryByWarehouseDAL.GetInventoryByWarehouse".
        /// </summary>
        private readonly string className = "InventoryByWarehouseDAL";
        /// <summary>
        /// Layer tag passed as the source of every log entry from this class.
        /// </summary>
        private readonly string source = "DAL";

        /// <summary>
        /// Get InventoryByWarehouse
        /// </summary>
        /// <param name="companyName">companyName</param>
        /// <param name="partCode">partCode</param>
        /// <returns>DataSet object</returns>
        public DataSet GetInventoryByWarehouse(string companyName, string partCode)
        {
            var methodName = className + ".GetInventoryByWarehouse";
            string parameterSets = string.Empty;
            string userName = string.Empty;
            // Stays null only if execution does not complete, and in that case the exception is
            // rethrown, so a returned value always comes from ExecuteDataSet.
            DataSet ds = null;

            try
            {
                // Read inside the try so a missing HTTP context is logged and rethrown like any
                // other failure.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                /*If diagonostics log enabled*/
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                // Parameter text is formatted only when tracing is on for this user; otherwise the
                // catch block formats it on demand.
                if (isTraceLogEnabled)
                {
                    //Set parameter sets with parameters to log
                    parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode;

                    //Make an entry in log file at method start
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, parameterSets, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                //Create MPI instance
                Database database = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                //Create command
                string storedProcName = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.GET_INVENTORY_BY_WAREHOUSE_ML : DBProperties.GET_INVENTORY_BY_WAREHOUSE;
                // The procedure name comes from the session language check above; company and part
                // code are then added as string inputs under the names kept in DBProperties.
                DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
                database.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, companyName);
                database.AddInParameter(dbCommand, DBProperties.Param_PartCode, DbType.String, partCode);

                // Repeats the check that chose the procedure, so the language code is added
                // exactly when the multilingual procedure is called; both conditions have to
                // change together or the parameter list will not match the procedure.
                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // Every result set the procedure returns becomes a table in the DataSet, which is
                // passed back without inspection.
                ds = database.ExecuteDataSet(dbCommand);
                /*If diagonostics log enabled*/
                if (isTraceLogEnabled)
                {
                    //Make an entry in log file at method exit
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception ex)
            {
                // Exception logging has its own switch, independent of tracing, so the parameters
                // are formatted here if tracing did not already do it.
                if (LogUtility.EnableExceptionLog)
                {
                    //Set the Parameter sets
                    if (parameterSets == string.Empty)
                    {
                        parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode;
                    }

                    //Get the exception object details in serialized form
                    string innerEx = LogUtility.GetSerializedData(ex);

                    //Log the exception details
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterSets, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerEx);
                }

                // Rethrows the original exception with its stack trace after logging.
                throw;
            }
            // The DataSet as ExecuteDataSet produced it; row mapping is left to the caller.
            return ds;
        }
    }
}
