/*
 * Data layer for technician photos, built on the Enterprise Library data block. Each method builds
 * a stored procedure command, binds its arguments as typed input parameters and runs it. Each call
 * is wrapped in the same session-user tracing and log-then-rethrow pattern used by
 * EmployeeImageBO. GetAllTechnicians chooses both database and procedure at run time from targetDB
 * and the session's ERP data language, and only its "extend" path sends filter, paging and
 * language parameters. SaveImage and DeleteImage always use the default connection and local
 * procedures; the first returns the procedure's DataSet and the second discards any result.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Web;
using MELNELIN.eService.Common;
using MELNELIN.eService.eScheduler;
using Microsoft.Practices.EnterpriseLibrary.Data;
using eInfra.Logging;

namespace eService.eScheduler
{
    public class EmployeeImageDAL
    {
        /// <summary>
        /// Prefixed to each method name for the functionName in log entries, e.g.
        /// "EmployeeImageDAL.SaveImage".
        /// </summary>
        private readonly string className = "EmployeeImageDAL";
        /// <summary>
        /// Layer tag for log entries, distinguishing them from the "BAL" entries written by
        /// EmployeeImageBO for the same call.
        /// </summary>
        private readonly string source = "DAL";

        /// <summary>
        /// GetAllTechnicians function to Data layer
        /// </summary>
        /// <param name="ServiceCenterList"></param>
        /// <param name="CompanyName"></param>
        /// <param name="targetDB"></param>
        /// <param name="employeeId"></param>
        /// <param name="employeeName"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DataSet GetAllTechnicians(string ServiceCenterList, string CompanyName, string targetDB, string employeeId, string employeeName, int pageIndex, int pageSize)
        {
            string functionName = className + ".GetAllTechnicians";
            string inputParameter = string.Empty;
            string userName = string.Empty;
            DataSet ds = null;
            // Starts as the main connection key and is replaced only on the "extend" path.
            string connString = eServiceConstants.CONNECTION_STRING;
            string query = string.Empty;

            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                // Tracing requires both the global switch and the per-user check for CALL_FROM_AD,
                // matching EmployeeImageBO.LoadImages.
                bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && (eInfra.Logging.LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_AD));

                if (enableTraceLog)
                {
                    // Built only when tracing; the catch block builds the same text when this
                    // stays empty.
                    inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                    "ServiceCenterList: " + ServiceCenterList + System.Environment.NewLine + "CompanyName: " + CompanyName + System.Environment.NewLine +
                    "TargetDB: " + targetDB + System.Environment.NewLine + "EmployeeId: " + employeeId + System.Environment.NewLine +
                    "EmployeeName: " + employeeName + System.Environment.NewLine + "PageIndex: " + pageIndex + System.Environment.NewLine + "PageSize: " + pageSize;

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_START, source, inputParameter, "", "", "", "");
                }

                // Trimmed and lower-cased, so " Extend " also matches. A null targetDB throws
                // here, and the catch block logs and rethrows the exception.
                if (targetDB.Trim().ToLower() == "extend")
                {
                    connString = eServiceConstants.BAAN_CONNECTION_STRING;
                    // A session ERP data language other than DEFAULT_DATA_LANGUAGE selects the
                    // multilingual procedure; otherwise the plain one is used.
                    query = Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE
                             ? DBProperties.SP_GET_ALL_TECHNICIANS_ML : DBProperties.SP_GET_ALL_TECHNICIANS;
                }
                else
                {
                    // Any other targetDB keeps the main connection and uses the local procedure,
                    // which receives only the two parameters bound next.
                    query = LocalDBProperties.SP_GET_ALL_TECHNICIANS;
                }

                // A new Database and command are created on every call from the chosen connection
                // key; nothing is cached between calls.
                Database uptData = DatabaseFactory.CreateDatabase(connString);
                DbCommand loadImagesCmd = uptData.GetStoredProcCommand(query);

                // Service center list and company are bound on both paths.
                uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_ServiceCenterlist, DbType.String, ServiceCenterList);

                uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_COMPANYNAME, DbType.String, CompanyName);

                // Repeats the test above, so the filter and paging parameters go only to the BAAN
                // procedures chosen there. For example, with pageIndex 2 and pageSize 20, both are
                // sent as Int32 only on this path.
                if (targetDB.Trim().ToLower() == "extend")
                {
                    uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_EMPLOYEE_ID, DbType.String, employeeId);
                    uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_EMPLOYEE_NAME, DbType.String, employeeName);
                    uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_PAGE_INDEX, DbType.Int32, pageIndex);
                    uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_PAGE_SIZE, DbType.Int32, pageSize);

                    // Repeats the language test made when choosing the procedure, so the language
                    // code is bound exactly when the multilingual procedure was picked.
                    if (Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]) != eServiceConstants.DEFAULT_DATA_LANGUAGE)
                        uptData.AddInParameter(loadImagesCmd, DBProperties.PARAM_DLCODE, DbType.String, Convert.ToString(HttpContext.Current.Session["CURR_USER_ERPDATALANG"]));
                }

                // All result sets of the procedure come back as the tables of one DataSet.
                ds = uptData.ExecuteDataSet(loadImagesCmd);

            // End trace entry without parameters; it is reached only if execution succeeded.
            if (enableTraceLog)
                LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
            
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (inputParameter == string.Empty)
                    {
                        // Built here when tracing was off or failed before building it, so the
                        // exception entry always includes targetDB and the paging values.
                        inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                       "ServiceCenterList: " + ServiceCenterList + System.Environment.NewLine + "CompanyName: " + CompanyName + System.Environment.NewLine +
                       "TargetDB: " + targetDB + System.Environment.NewLine + "EmployeeId: " + employeeId + System.Environment.NewLine +
                       "EmployeeName: " + employeeName + System.Environment.NewLine + "PageIndex: " + pageIndex + System.Environment.NewLine + "PageSize: " + pageSize;
                    }

                    string serializedData = LogUtility.GetSerializedData(ex);

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_EXCEPTION, source, inputParameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }

                // throw; keeps the original stack trace, so EmployeeImageBO sees the same
                // exception and logs it again in its own layer.
                throw;
            }

          // Reached only on success, because the catch block always rethrows.
          return ds;
        }

        /// <summary>
        /// SaveImage Function to Data layer
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="imageData"></param>
        /// <param name="company"></param>
        /// <param name="ServiceCenter"></param>
        /// <param name="modifiedBy"></param>
        /// <returns></returns>
        public DataSet SaveImage(string empId, string imageData, string company, string ServiceCenter, string modifiedBy)
        {
            string functionName = className + ".SaveImage";
            string inputParameter = string.Empty;
            string userName = string.Empty;
            DataSet ds = null;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                // Tracing here uses CALL_FROM_TR, as in SaveImages in the business layer.
                bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && (eInfra.Logging.LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));

                if (enableTraceLog)
                {

                    // The trace text embeds the full imageData string.
                    inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                        "EmpId: " + empId + System.Environment.NewLine + "ImageData: " + imageData + System.Environment.NewLine +
                        "Company: " + company + System.Environment.NewLine + "ServiceCenter: " + ServiceCenter + System.Environment.NewLine +
                        "ModifiedBy: " + modifiedBy;

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_START, source, inputParameter, "", "", "", "");
                }

                // Always the main connection; this method never writes to the BAAN database.
                Database uptData = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string query = LocalDBProperties.SP_SAVE_IMAGE;
                DbCommand savepic = uptData.GetStoredProcCommand(query);

                uptData.AddInParameter(savepic, DBProperties.PARAM_EMPNO, DbType.String, empId);
                // The image is bound as a string parameter, so the caller must pass it already
                // encoded as text.
                uptData.AddInParameter(savepic, DBProperties.PARAM_IMAGE_DATA, DbType.String, imageData);
                uptData.AddInParameter(savepic, DBProperties.PARAM_COMPANYNAME, DbType.String, company);
                uptData.AddInParameter(savepic, DBProperties.PARAM_SERVICECENTER, DbType.String, ServiceCenter);
                uptData.AddInParameter(savepic, DBProperties.PARAM_MODIFIED_BY, DbType.String, modifiedBy);

                // ExecuteDataSet rather than a non-query, so whatever rows the save procedure
                // returns reach the caller through EmployeeImageBO.SaveImages.
                ds = uptData.ExecuteDataSet(savepic);

            if (enableTraceLog)
                LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
            
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (inputParameter == string.Empty)
                    {
                        inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                        "EmpId: " + empId + System.Environment.NewLine + "ImageData: " + imageData + System.Environment.NewLine +
                        "Company: " + company + System.Environment.NewLine + "ServiceCenter: " + ServiceCenter + System.Environment.NewLine +
                        "ModifiedBy: " + modifiedBy;
                    }

                    string serializedData = LogUtility.GetSerializedData(ex);

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_EXCEPTION, source, inputParameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }

                throw;
            }
           
            // Returned only after a successful execute, since every failure is rethrown.
            return ds;
        }

        /// <summary>
        /// DeleteImage Function to Data layer
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="company"></param>
        /// <param name="ServiceCenter"></param>
        public void DeleteImage(string empId, string company, string ServiceCenter)
        {
            string functionName = className + ".DeleteImage";
            string inputParameter = string.Empty;
            string userName = string.Empty;
            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && (eInfra.Logging.LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));

                if (enableTraceLog)
                {
                    inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                        "EmpId: " + empId + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine +
                        "ServiceCenter: " + ServiceCenter;

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_START, source, inputParameter, "", "", "", "");
                }

                // Same main connection as SaveImage, so delete acts on the store that save writes
                // to.
                Database uptData = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string query = LocalDBProperties.SP_DELETE_IMAGE;
                DbCommand deletepic = uptData.GetStoredProcCommand(query);

                // Keyed by employee number, company and service center, the same keys SaveImage
                // binds besides image data and modifier.
                uptData.AddInParameter(deletepic, DBProperties.PARAM_EMPNO, DbType.String, empId);
                uptData.AddInParameter(deletepic, DBProperties.PARAM_COMPANYNAME, DbType.String, company);
                uptData.AddInParameter(deletepic, DBProperties.PARAM_SERVICECENTER, DbType.String, ServiceCenter);

                // The affected-row count is discarded, so deleting an employee with no stored
                // image looks the same to the caller as a real delete.
                uptData.ExecuteNonQuery(deletepic);

            if (enableTraceLog)
                LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
            }
            
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (inputParameter == string.Empty)
                    {
                        // Built here if tracing did not already build it, so the exception entry
                        // names the employee, company and service center.
                        inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                       "EmpId: " + empId + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine +
                       "ServiceCenter: " + ServiceCenter;
                    }

                    string serializedData = LogUtility.GetSerializedData(ex);

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_EXCEPTION, source, inputParameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }

                // Rethrown so EmployeeImageBO.DeleteImage logs and rethrows it in turn.
                throw;
            }
        }
    }
}
