/*
 * Runs the inventory-by-warehouse-location stored procedure for one company, part and warehouse
 * and returns its raw DataSet to the business layer. When the session's ERP data language differs
 * from the default, it calls the multilingual variant and adds the language code as an extra
 * input. Logging wraps the call with start and end entries for traced users, and any failure is
 * logged with its parameters and then rethrown.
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
    /// Data-access class with no instance state beyond its logging labels;
    /// InventoryByWarehouseLocationManager creates one per call.
    /// </summary>
    public class InventoryByWarehouseLocationDAL
    {
        /// <summary>
        /// Combined with the method name to label log entries from this class.
        /// </summary>
        private readonly string className = "InventoryByWarehouseLocationDAL";
        /// <summary>
        /// Layer tag passed as the source of every log entry from this class.
        /// </summary>
        private readonly string source = "DAL";

        /// <summary>
        /// GetInventoryByWarehouseLocation
        /// </summary>
        /// <param name="companyName">companyName</param>
        /// <param name="partCode">partCode</param>
        /// <param name="warehouseCode">warehouseCode</param>
        /// <returns>DataSet </returns>
        public DataSet GetInventoryByWarehouseLocation(string companyName, string partCode, string warehouseCode)
        {
            var methodName = className + ".GetInventoryByWarehouseLocation";
            string parameterSets = string.Empty;
            string userName = string.Empty;
            DataSet ds = null;

            try
            {
                // Read inside the try so a missing HTTP context is logged and rethrown like any
                // other failure.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                /*If diagonostics log enabled*/
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                // Parameter text is built only for traced users; the catch block builds it if it
                // is still empty.
                if (isTraceLogEnabled)
                {
                    //Set parameter sets with parameters to log
                    parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode + Environment.NewLine + "WarehouseCode: " + warehouseCode;

                    //Make an entry in log file at method start
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, parameterSets, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                //Create MPI instance
                Database database = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);

                //Create command
                string storedProcName = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE ? DBProperties.GET_INVENTORY_BY_WAREHOUSE_LOCATION_ML : DBProperties.GET_INVENTORY_BY_WAREHOUSE_LOCATION;

                // Company, part and warehouse are then bound as string inputs, in the same way for
                // both procedure variants.
                DbCommand dbCommand = database.GetStoredProcCommand(storedProcName);
                database.AddInParameter(dbCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, companyName);
                database.AddInParameter(dbCommand, DBProperties.Param_PartCode, DbType.String, partCode);
                // The warehouse code is the only input beyond those of InventoryByWarehouseDAL.
                database.AddInParameter(dbCommand, DBProperties.Param_WarehouseCode, DbType.String, warehouseCode);

                // Must evaluate the same condition as the procedure choice above, so the language
                // code goes only to the multilingual procedure.
                if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                {
                    database.AddInParameter(dbCommand, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // The resulting DataSet is returned as is; InventoryByWarehouseLocationManager
                // reads only its first table.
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
                // Exception logging has its own switch, so the parameters are formatted here if
                // tracing did not already do it.
                if (LogUtility.EnableExceptionLog)
                {
                    //Set the Parameter sets
                    if (parameterSets == string.Empty)
                    {
                        parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode + Environment.NewLine + "WarehouseCode: " + warehouseCode;
                    }

                    //Get the exception object details in serialized form
                    string innerEx = LogUtility.GetSerializedData(ex);

                    //Log the exception details
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterSets, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerEx);
                }

                // Rethrows the original exception with its stack trace after logging.
                throw;
            }

            // Returns the DataSet as ExecuteDataSet produced it.
            return ds;
        }
    }
}
