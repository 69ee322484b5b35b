/*
 * Business layer for technician photos. Each public method reads the current user from the ASP.NET
 * session and may write a start trace entry. It then passes its arguments unchanged to a new
 * EmployeeImageDAL, writes an end entry and returns the DAL's result. Listing goes through
 * GetAllTechnicians with the target fixed to "extend", while saving and deleting use the DAL's
 * image procedures. All three methods share one error path: when exception logging is on, it
 * records the arguments, message, stack trace and a serialized form of the exception, then
 * rethrows so the caller still sees the failure.
 */
using System;
using System.Data;
using System.Web;
using MELNELIN.IDMManager;
using eInfra.Logging;

namespace eService.eScheduler
{
     public class EmployeeImageBO
    {
        /// <summary>
        /// Prefixed to each method name to form the functionName written in log entries, e.g.
        /// "EmployeeImageBO.LoadImages".
        /// </summary>
        private readonly string className = "EmployeeImageBO";
        /// <summary>
        /// Layer tag passed with every log entry; the DAL tags its entries "DAL", so the two
        /// layers' entries for one call can be told apart.
        /// </summary>
        string source = "BAL";

        /// <summary>
        /// LoadImages Function to Business Layer
        /// </summary>
        /// <param name="serviceCenterList"></param>
        /// <param name="companyName"></param>
        /// <param name="employeeId"></param>
        /// <param name="employeeName"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DataSet LoadImages(string serviceCenterList, string companyName, string employeeId, string employeeName, int pageIndex, int pageSize)
        {
            string functionName = className + ".LoadImages";
            // Stays empty unless trace logging builds it; the catch block tests for empty to
            // decide whether to build it there.
            string inputParameter = string.Empty;
            string userName = string.Empty;
            DataSet dsLoadImages = null;
            try
            {
                // Convert.ToString turns a missing session entry into an empty string rather than
                // null. A missing HttpContext or session throws here instead and goes straight to
                // the catch block with userName still empty.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                // Tracing needs both the global switch and a per-user check; LoadImages asks with
                // CALL_FROM_AD while SaveImages and DeleteImage ask with CALL_FROM_TR.
                bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && (eInfra.Logging.LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_AD));

                if (enableTraceLog)
                {
                    // Built only when tracing, so the concatenation is skipped on untraced calls.
                    inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                    "ServiceCenterList: " + serviceCenterList + System.Environment.NewLine + "CompanyName: " + companyName + System.Environment.NewLine +
                    "EmployeeId: " + employeeId + System.Environment.NewLine + "EmployeeName: " + employeeName + System.Environment.NewLine +
                    "PageIndex: " + pageIndex + System.Environment.NewLine + "PageSize: " + pageSize;

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_START, source, inputParameter, "", "", "", "");
                }

                EmployeeImageDAL obj = new EmployeeImageDAL();
                // The literal "extend" makes the DAL use the BAAN connection and the paged
                // procedure, which is the only path that sends employeeId, employeeName, pageIndex
                // and pageSize; any other value would drop them.
                dsLoadImages = obj.GetAllTechnicians(serviceCenterList, companyName, "extend", employeeId, employeeName, pageIndex, pageSize);

                // The end entry carries no parameters because the start entry already recorded
                // them.
                if (enableTraceLog)
                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");

                return dsLoadImages;
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // Empty when tracing was off or the failure came before the string was built,
                    // so it is built here and the exception entry still lists every argument.
                    if (inputParameter == string.Empty)
                    {
                        inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                        "ServiceCenterList: " + serviceCenterList + System.Environment.NewLine + "CompanyName: " + companyName + System.Environment.NewLine +
                        "EmployeeId: " + employeeId + System.Environment.NewLine + "EmployeeName: " + employeeName + System.Environment.NewLine +
                        "PageIndex: " + pageIndex + System.Environment.NewLine + "PageSize: " + pageSize;
                    }

                    // The serialized exception is logged alongside the plain message and stack
                    // trace.
                    string serializedData = LogUtility.GetSerializedData(ex);

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_EXCEPTION, source, inputParameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }

                // throw; rethrows the same exception with its original stack trace, so the caller
                // handles it after this layer has logged it.
                throw;
            }
        }

        /// <summary>
        /// SaveImages Function to Business Layer
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="imageData"></param>
        /// <param name="company"></param>
        /// <param name="ServiceCenter"></param>
        /// <param name="modifiedBy"></param>
        /// <returns></returns>
        public DataSet SaveImages(string empId, string imageData, string company, string ServiceCenter, string modifiedBy)
        {
            string functionName = className + ".SaveImages";
            string inputParameter = string.Empty;
            string userName = string.Empty;
            DataSet dsSaveImages = null;

            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                // Same two-part tracing test as LoadImages, but with CALL_FROM_TR.
                bool enableTraceLog = eInfra.Logging.LogUtility.EnableLog && (eInfra.Logging.LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR));

                if (enableTraceLog)
                {
                    // The parameter text includes imageData in full, so each traced save writes
                    // the whole image string to the log.
                    inputParameter = "Parameters - Username: " + userName + System.Environment.NewLine +
                        "EmpId: " + empId + System.Environment.NewLine + "ImageData: " + imageData + System.Environment.NewLine +
                        "Company: " + company + System.Environment.NewLine + "ServiceCenter: " + ServiceCenter + System.Environment.NewLine +
                        "ModifiedBy: " + modifiedBy;

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_START, source, inputParameter, "", "", "", "");
                }

                EmployeeImageDAL obj = new EmployeeImageDAL();
                // Returns whatever DataSet the save procedure produces; this layer does not
                // inspect it.
                dsSaveImages = obj.SaveImage(empId, imageData, company, ServiceCenter, modifiedBy);

                if (enableTraceLog)
                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");

                return dsSaveImages;
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (inputParameter == string.Empty)
                    {
                        // Rebuilt only when tracing did not already build it, so the exception
                        // entry always has the arguments.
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
        }

        /// <summary>
        /// DeleteImage Function to Business Layer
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

                EmployeeImageDAL obj = new EmployeeImageDAL();
                // Nothing is returned; success is signalled only by the absence of an exception.
                obj.DeleteImage(empId, company, ServiceCenter);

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
                        "EmpId: " + empId + System.Environment.NewLine + "Company: " + company + System.Environment.NewLine +
                        "ServiceCenter: " + ServiceCenter;
                    }

                    string serializedData = LogUtility.GetSerializedData(ex);

                    LogUtility.AddLogDetails(Convert.ToString(userName), functionName, LoggingConstants.MSG_METHOD_EXCEPTION, source, inputParameter, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }

                // Rethrown after logging, as in the other two methods.
                throw;
            }
        }
    }
}
