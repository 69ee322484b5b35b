/*
 * Fetches inventory by warehouse location for a part through InventoryByWarehouseLocationDAL and
 * maps the first table's rows into an array of ViewInventoryBO objects, one per row. The single
 * static method needs no instance and keeps no state. It logs start and end when tracing is on for
 * the current session user, and it logs and rethrows any failure, including conversion errors from
 * null quantity columns.
 */
using eInfra.Logging;
using System;
using System.Data;
using System.Web;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Holds only constants, so the static method can be called without creating an instance.
    /// </summary>
    public class InventoryByWarehouseLocationManager
    {
        /// <summary>
        /// One declaration defines both constants; the method name is a fixed string because the
        /// static method cannot read instance fields the way the other classes do.
        /// </summary>
        private const string methodName = "InventoryByWarehouseLocationManager.GetInventoryByWarehouseLocation", source = "BAL";
        /// <summary>
        /// GetInventoryByWarehouseLocation
        /// </summary>
        /// <param name="companyName">companyName</param>
        /// <param name="partCode">partCode</param>
        /// <param name="warehouseCode">warehouseCode</param>
        /// <returns>ViewInventoryBO[] </returns>
        public static ViewInventoryBO[] GetInventoryByWarehouseLocation(string companyName, string partCode, string warehouseCode)
        {
            string parameterSets = string.Empty;
            string userName = string.Empty;
            // Stays null when nothing comes back, so callers get null, not an empty array, for a
            // null DataSet, a DataSet without tables or a first table with zero rows.
            ViewInventoryBO[] viewInventoryBO = null;

            try
            {
                // Read inside the try so a missing HTTP context is logged and rethrown.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                /*If diagonostics log enabled*/
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                // Trace entries are written only when both the global switch and the per-user
                // check allow it.
                if (isTraceLogEnabled)
                {
                    //Set parameter sets with parameters to log
                    parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode + Environment.NewLine + "WarehouseCode: " + warehouseCode;

                    //Make an entry in log file at method start
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, parameterSets, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                //Create an object of InventoryByWarehouseLocation 
                InventoryByWarehouseLocationDAL inventoryByWarehouseLocationDAL = new InventoryByWarehouseLocationDAL();
                //Call InventoryDAL’s method to get the inventory by warehouse location's details
                DataSet ds = inventoryByWarehouseLocationDAL.GetInventoryByWarehouseLocation(companyName, partCode, warehouseCode);
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Sized to the first table's row count; i walks the rows in step, so every
                        // slot is filled.
                        viewInventoryBO = new ViewInventoryBO[ds.Tables[0].Rows.Count];
                        int i = 0;
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            viewInventoryBO[i] = new ViewInventoryBO();
                            // Text columns use ToString, so a DBNull there becomes an empty string
                            // instead of throwing.
                            viewInventoryBO[i].WarehouseCode = dr["WarehouseCode"].ToString();
                            viewInventoryBO[i].WarehouseDescription = dr["WarehouseDesc"].ToString();
                            viewInventoryBO[i].BinLocation = dr["BinLocation"].ToString();
                            // Quantities are converted from the raw column values, so a DBNull in
                            // IOnHand, Allocated, IOnOrd or OnHold throws InvalidCastException,
                            // which is logged and rethrown.
                            viewInventoryBO[i].InventoryOnHand = Convert.ToDouble(dr["IOnHand"]);
                            viewInventoryBO[i].TotalAllocation = Convert.ToDouble(dr["Allocated"]);
                            viewInventoryBO[i].InventoryOnOrder = Convert.ToDouble(dr["IOnOrd"]);
                            viewInventoryBO[i].InventoryOnHold = Convert.ToDouble(dr["OnHold"]);
                            viewInventoryBO[i].InventoryUnit = dr["Unit"].ToString();
                            // PartCode comes from the argument, because the mapping reads no part
                            // column from the row.
                            viewInventoryBO[i].PartCode = partCode;
                            i++;
                        }
                    }
                }
                /*If diagonostics log enabled*/
                if (isTraceLogEnabled)
                {
                    //Make an entry in log file at method end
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

            // Null or a fully filled array, following the rule given where viewInventoryBO is
            // declared.
            return viewInventoryBO;
        }
    }
}
