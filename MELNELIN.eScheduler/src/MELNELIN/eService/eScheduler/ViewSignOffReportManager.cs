/*
 * Builds the table of sign-off files for one order segment, each row joined with the employee and
 * upload date recorded for it. GetSignOffReport always asks ViewSignOffReportDAL for "signoff"
 * files, reads the upload rows for the same company, order and segment, and adds a row whenever a
 * row's FileName equals the last segment of a found file key. The date is formatted with the
 * DateFormat from the application's AppSettings hashtable. Any exception is logged and swallowed,
 * so callers get whatever rows were built before the failure.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.IO;
using System.Collections.Generic;

using MELNELIN.eService.Common;
using eInfra.Logging;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Gets the list of Sign Off Report
    /// </summary>
    public class ViewSignOffReportManager
    {
        private readonly string className = "ViewSignOffReportManager";
        private readonly string source = "BAL";
        private global::eService.eScheduler.Helper objHelper = new global::eService.eScheduler.Helper();
        /// <summary>
        /// Static, so each call replaces it for every instance in the application.
        /// </summary>
        private static Hashtable htAppSetting = new Hashtable();
        private DataSet dsAnnotatedDetails;
        private DataSet dsFiles;
        private int FileId;
        private FileStream fs;
        private System.Drawing.Image image;
        private string filename = string.Empty;
        private string Format = string.Empty;
        /// <summary>
        /// Holds the lookup result of the latest call on this instance.
        /// </summary>
        Dictionary<string, string> SignOffPath;
        #region Methods

        public DataTable GetSignOffReport(string company, string serviceOrder, string serviceOrdersegment, string UnitNo, string fileType)
        {
            string methodName = className + "." + "GetSignOffReport";
            string logMessage = string.Empty;
            string user = string.Empty;
            DataTable dt = new DataTable();

            try
            {
                user = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
                if (canTraceLog)
                {
                    logMessage = "Parameters - Username: " + user + Environment.NewLine + "Company: " + company +
                                 Environment.NewLine + "SO: " + serviceOrder +
                                 Environment.NewLine + "SOS: " + serviceOrdersegment +
                                 Environment.NewLine + "UnitNo: " + UnitNo +
                                 Environment.NewLine + "FileType: " + fileType;

                    LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START, source, logMessage,
                        string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // A missing hashtable or DateFormat fails before any column is added, so the
                // caller then gets a table with no columns.
                htAppSetting = (Hashtable)HttpContext.Current.Application["AppSettings"];

                Format = htAppSetting["DateFormat"].ToString();
                // These column names are the ones the row-filling code below writes to; renaming
                // one needs both places changed.
                dt.Columns.Add("Company");
                dt.Columns.Add("ServiceOrder");
                dt.Columns.Add("ServiceOrderSegment");
                dt.Columns.Add("FileUrl");
                dt.Columns.Add("FileName");
                dt.Columns.Add("EmployeeName");
                dt.Columns.Add("EmployeeCode");
                dt.Columns.Add("DateCreated");

                ViewSignOffReportDAL viewSignReport = new ViewSignOffReportDAL();

                // The file type is fixed to signoff; the fileType argument only appears in log
                // text.
                SignOffPath = viewSignReport.GetSignOffReport(company, serviceOrder, serviceOrdersegment, UnitNo, "signoff");


                DataSet dsEmp = viewSignReport.GetEmpDetailsForSignOffReport(company, serviceOrder, serviceOrdersegment);


                // Count equals dt.Rows.Count before each Add, so dt.Rows[Count] is always the row
                // just added.
                int Count = 0;
                if (dsEmp != null)
                {
                    if (dsEmp.Tables[0].Rows.Count > 0)
                    {
                        // Every upload row is compared with every found file, so a file matched by
                        // two upload rows yields two table rows; work grows with rows times files.
                        for (int j = 0; j < dsEmp.Tables[0].Rows.Count; j++)
                        {
                            if (SignOffPath != null)
                            {

                                foreach (KeyValuePair<string, string> entry in SignOffPath)

                                {
                                    // Keeps the text after the last slash or backslash, so full paths
                                    // and bare document store names compare alike; a path such as
                                    // "\\srv\SO1\a.pdf" gives "a.pdf".
                                    string[] finalsplit = System.Text.RegularExpressions.Regex.Split(entry.Key, @"[\\/]");
                                    // The comparison is exact and case-sensitive: a key ending in
                                    // A.pdf does not match a FileName of a.pdf.
                                    if (finalsplit[finalsplit.Length - 1] == Convert.ToString(dsEmp.Tables[0].Rows[j]["FileName"]))
                                    {


                                        // An empty row is added first and then filled column by
                                        // column through its index.
                                        dt.Rows.Add(new object[] { });

                                        dt.Rows[Count]["FileUrl"] = entry.Value;
                                        dt.Rows[Count]["Company"] = company;
                                        dt.Rows[Count]["ServiceOrder"] = serviceOrder;
                                        dt.Rows[Count]["ServiceOrderSegment"] = serviceOrdersegment;
                                        if (dsEmp != null)
                                        {
                                            // DateUploaded must convert to a DateTime; a database
                                            // null throws, which the catch swallows, ending the
                                            // table at the rows already built.
                                            dt.Rows[Count]["DateCreated"] = Convert.ToDateTime(dsEmp.Tables[0].Rows[j]["DateUploaded"]).ToString(objHelper.ToString(Format, false));
                                            dt.Rows[Count]["EmployeeCode"] = Convert.ToString(dsEmp.Tables[0].Rows[j]["EmployeeNo"]);
                                            dt.Rows[Count]["EmployeeName"] = Convert.ToString(dsEmp.Tables[0].Rows[j]["EmployeeName"]);
                                            dt.Rows[Count]["FileName"] = Convert.ToString(dsEmp.Tables[0].Rows[j]["FileName"]);

                                        }

                                        Count++;
                                    }



                                }

                            }
                        }

                    }
                }





                if (canTraceLog)
                {
                    LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty,
                              string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // The parameter text is built here if tracing was off, so the exception entry
                    // always lists the inputs.
                    if (logMessage == string.Empty)
                    {
                        logMessage = "Parameters - Username: " + user + Environment.NewLine + "Company: " + company +
                                     Environment.NewLine + "SO: " + serviceOrder +
                                     Environment.NewLine + "SOS: " + serviceOrdersegment +
                                     Environment.NewLine + "UnitNo: " + UnitNo +
                                     Environment.NewLine + "FileType: " + fileType;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logMessage,
                        string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }
            }

            // The table is returned even after a swallowed error, so an empty table can mean
            // either no matches or a failure.
            return dt;
        }


        /// <summary>
        /// Writes the required logs to the file
        /// </summary>
        /// <param name="sDescription"></param>
        /// <param name="showDatetime"></param>
        public static void WriteLogFile(string sDescription, int showDatetime)
        {
            // Same steps and output as ViewSignOffReportDAL.WriteLogFile; every error is
            // swallowed.
            try
            {
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["EnableLog"].ToString()))
                {
                    string strFilePath = ConfigurationManager.AppSettings["LogPath"];
                    StreamWriter sLogFile = null;
                    // Without braces, this if governs only the CreateDirectory call despite the
                    // blank lines after it.
                    if (!(Directory.Exists(Path.GetDirectoryName(strFilePath))))

                        Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));


                    if (!(File.Exists(strFilePath)))
                    {
                        sLogFile = new StreamWriter(new FileStream(strFilePath, FileMode.Create, FileAccess.Write, FileShare.None));
                    }
                    else
                    {
                        sLogFile = new StreamWriter(strFilePath, true);
                    }
                    sLogFile.WriteLine("\n");
                    if (showDatetime == 1)
                    {
                        // Time parts are unpadded, so 14:03:09.045 appends as 14:3:9:45.
                        sLogFile.WriteLine(sDescription + DateTime.Today.ToString() + " " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + ":" + DateTime.Now.Millisecond.ToString());
                    }
                    else
                    {
                        sLogFile.WriteLine(sDescription);
                    }
                    sLogFile.Close();
                }
            }
            catch (Exception)
            {
            }

        }

        #endregion Methods
    }
}
