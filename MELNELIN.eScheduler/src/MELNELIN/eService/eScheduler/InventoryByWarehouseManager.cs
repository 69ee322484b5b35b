/*
 * Looks up per-warehouse inventory for one company and part through InventoryByWarehouseDAL and
 * maps each row of the first returned table into a ViewInventoryBO. Start and end trace entries
 * are written only when logging is on and the session's current user is selected for tracing. Any
 * exception is logged with the call's parameters and rethrown. The result is null, not an empty
 * array, when nothing comes back.
 */
using System;
using MELNELIN.IDMManager;
using eInfra.Logging;
using System.Data;

namespace MELNELIN.eService.eScheduler
{
    public class InventoryByWarehouseManager
    {
        public static ViewInventoryBO[] GetInventoryByWarehouse(string companyName, string partCode)
        {
            // Tags every log entry this method writes, so start, end and exception entries can be
            // matched.
            const string METHOD_NAME = "InventoryByWarehouseManager.GetInventoryByWarehouse";
            string strLog = string.Empty;
            string userName = string.Empty;
            ViewInventoryBO[] viewInventoryBO = null;

            try
            {
                // Needs a live web request with session state; if HttpContext.Current is null the
                // exception path below logs and rethrows.
                userName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);
                // The && short-circuits, so the per-user trace check runs only when logging is
                // enabled globally.
                Boolean isEnableTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);

                if (isEnableTraceLog)
                {
                    strLog = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode;
                    LogUtility.AddLogDetails(Convert.ToString(userName), METHOD_NAME, LoggingConstants.MSG_METHOD_START, "BAL", strLog, "", "", "", "");
                }

                InventoryByWarehouseDAL inventoryDAL = new InventoryByWarehouseDAL();
                DataSet ds = inventoryDAL.GetInventoryByWarehouse(companyName, partCode);

                // A null dataset, no tables or an empty first table all leave the result null.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    viewInventoryBO = new ViewInventoryBO[ds.Tables[0].Rows.Count];
                    int count = 0;
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        viewInventoryBO[count] = new ViewInventoryBO();
                        // PartCode comes from the argument, not from the row.
                        viewInventoryBO[count].PartCode = partCode;
                        viewInventoryBO[count].Description = row["PartDescription"].ToString();
                        viewInventoryBO[count].WarehouseCode = row["WHouse"].ToString();
                        viewInventoryBO[count].WarehouseDescription = row["WDesc"].ToString();

                        viewInventoryBO[count].InventoryOnHand = Convert.ToDouble(row["IOnHand"]);
                        viewInventoryBO[count].TotalAllocation = Convert.ToDouble(row["TAlloc"]);
                        viewInventoryBO[count].InventoryOnOrder = Convert.ToDouble(row["IOnOrd"]);
                        viewInventoryBO[count].RentalAllocation = Convert.ToDouble(row["RAlloc"]);
                        viewInventoryBO[count].InventoryOnHold = Convert.ToDouble(row["OnHold"]);

                        viewInventoryBO[count].InventoryUnit = row["Unit"].ToString();
                        viewInventoryBO[count].InvAvl = Convert.ToDouble(row["InvAvl"]);

                        count++;
                    }
                }

                if (isEnableTraceLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userName), METHOD_NAME, LoggingConstants.MSG_METHOD_END, "BAL", "", "", "", "", "");
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // Reuses the text built for the trace log if it exists, so the exception entry
                    // always carries the parameters.
                    if (strLog == string.Empty)
                    {
                        strLog = "Parameters - Username: " + userName + Environment.NewLine + "CompanyName: " + companyName + Environment.NewLine + "PartCode: " + partCode;
                    }

                    string serializedValue = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userName), METHOD_NAME, LoggingConstants.MSG_METHOD_EXCEPTION, "BAL", strLog, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedValue);
                }

                // Rethrowing with throw keeps the original stack trace for callers.
                throw;
            }

            return viewInventoryBO;
        }
    }
}
