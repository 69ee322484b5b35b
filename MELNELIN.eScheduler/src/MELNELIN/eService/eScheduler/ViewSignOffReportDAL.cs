/*
 * Finds the files stored for one service order segment and reads who uploaded them.
 * GetSignOffReport uses one of two sources: when the EnableIDM setting is true it asks
 * IdmFileManager for a JSON search result; otherwise it fills a per-company folder template, lists
 * that folder (under an Impersonator when domain, user and password settings are all non-empty)
 * and keys each path by itself. Any JSON result then adds file names not yet present, with their
 * URLs. GetEmpDetailsForSignOffReport runs one stored procedure and returns its DataSet. Both
 * methods take the user from session, trace start and end when enabled, and log then rethrow any
 * exception.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.IO;
using System.Web;
using eInfra.Logging;
using eInfra.DiagnosticsSetup;
using System.Collections.Generic;
using eService.eScheduler;

using MELNELIN.IDMManager.IdmManager;
using MELNELIN.IDMManager.DataContracts;
using MELNELIN.IDMManager.Helper;

namespace MELNELIN.eService.eScheduler
{
    public class ViewSignOffReportDAL
    {
        private readonly string className = "ViewSignOffReportDAL";
        /// <summary>
        /// Created afresh on each folder-branch call; the document-store branch never uses it.
        /// </summary>
        private DocumentControl DocControl;
        private readonly string source = "DAL";
        private string filepath = string.Empty;
        private string httppath = string.Empty;
        /// <summary>
        /// Set only when fileType matches one of the five cases; any other type keeps the previous
        /// value, which on a new instance is empty, and Directory.Exists of an empty path is false,
        /// so nothing is listed.
        /// </summary>
        private string finalDirPath = string.Empty;
        private List<string> filepathlist;
        /// <summary>
        /// Set only by the document-store branch; being a field, it keeps its value on this
        /// instance, and any non-empty value is merged into the result at the end of every later
        /// call.
        /// </summary>
        private string Jsonresult = string.Empty;

        /// <summary>
        /// Gets the Sign Off Report into IDM or PELVOFEN Share Drive.
        /// </summary>
        /// <param name="company"></param>
        /// <param name="serviceOrder"></param>
        /// <param name="serviceOrdersegment"></param>
        /// <param name="UnitNo"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetSignOffReport(string company, string serviceOrder, string serviceOrdersegment, string UnitNo, string fileType)
        {
            string methodName = className + "." + "GetSignOffReport";
            string logMessage = string.Empty;
            string user = string.Empty;
            Dictionary<string, string> SignOffPath = new Dictionary<string, string>();

            try
            {
                // Convert.ToString turns a missing session value into an empty string, so the user
                // can be empty here without an exception.
                user = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Tracing needs both the global switch and the user being selected for tracing;
                // the same flag controls the end message.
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

                // A null or empty unit becomes the fixed text UNITNUMBER; anything else is
                // trimmed, so "  U42 " becomes "U42", while "   " passes the check and ends up
                // empty.
                UnitNo = UnitNo == null || string.IsNullOrEmpty(UnitNo) ? "UNITNUMBER" : UnitNo.ToString().Trim();

                #region File creation in IDM/PELVOFEN Share Drive

                // Convert.ToBoolean treats a missing setting (null) as false, so without EnableIDM
                // the folder branch runs; text other than true or false throws a FormatException,
                // which is logged and rethrown.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["EnableIDM"]))
                {
                    IdmFileManager fileManager = new IdmFileManager();
                    // The query mapping is fetched first and passed into the search together with
                    // unit, order, segment, company and file type.
                    string orgQueryRslt = fileManager.getQueryMapping();
                    Jsonresult = fileManager.searchFileIntoIdm(UnitNo, serviceOrder, serviceOrdersegment, company, fileType, orgQueryRslt);
                }
                else
                {
                    DocControl = new DocumentControl();
                    // ToString on a missing key throws, so all three settings must exist even when
                    // empty; empty values select the listing without impersonation below.
                    string domain = ConfigurationManager.AppSettings["FolderUserDomain"].ToString();
                    string uid = ConfigurationManager.AppSettings["FolderUID"].ToString();
                    string pwd = ConfigurationManager.AppSettings["FolderPWD"].ToString();

                    // Matching is case-insensitive through ToLower; a null fileType throws before
                    // any folder is chosen.
                    switch (fileType.ToLower())
                    {
                        case "images":
                            // The key is the prefix joined with company, and a missing key makes
                            // ToString throw; since + binds tighter than ??, a null company gives
                            // the bare key ImageFolderPath_. The four cases below follow the same
                            // pattern with their own prefixes.
                            string tempDirPath = ConfigurationManager.AppSettings["ImageFolderPath_" + company ?? ""].ToString();
                            // An empty template stays empty; a filled one goes through
                            // ReplacePathTokens, which may also return empty when a value is not a
                            // single folder name.
                            if (!string.IsNullOrEmpty(tempDirPath))
                            { tempDirPath = ReplacePathTokens(tempDirPath, UnitNo, serviceOrder, serviceOrdersegment); }
                            finalDirPath = tempDirPath;
                            break;
                        case "videos":
                            string tempVideoPath = ConfigurationManager.AppSettings["VideoFolderPath_" + company ?? ""].ToString();
                            if (!string.IsNullOrEmpty(tempVideoPath))
                            { tempVideoPath = ReplacePathTokens(tempVideoPath, UnitNo, serviceOrder, serviceOrdersegment); }
                            finalDirPath = tempVideoPath;
                            break;
                        case "others":
                            string tempOthersPath = ConfigurationManager.AppSettings["OtherFolderPath_" + company ?? ""].ToString();
                            if (!string.IsNullOrEmpty(tempOthersPath))
                            { tempOthersPath = ReplacePathTokens(tempOthersPath, UnitNo, serviceOrder, serviceOrdersegment); }
                            finalDirPath = tempOthersPath;
                            break;
                        case "signoff":
                            string tempSignOffPath = ConfigurationManager.AppSettings["SignOffFolderPath_" + company ?? ""].ToString();
                            if (!string.IsNullOrEmpty(tempSignOffPath))
                            { tempSignOffPath = ReplacePathTokens(tempSignOffPath, UnitNo, serviceOrder, serviceOrdersegment); }
                            finalDirPath = tempSignOffPath;
                            break;
                        case "originalfiles":
                            string tempOriginalfilesPath = ConfigurationManager.AppSettings["OriginalFolderPath_" + company ?? ""].ToString();
                            if (!string.IsNullOrEmpty(tempOriginalfilesPath))
                            { tempOriginalfilesPath = ReplacePathTokens(tempOriginalfilesPath, UnitNo, serviceOrder, serviceOrdersegment); }
                            finalDirPath = tempOriginalfilesPath;
                            break;

                    }
                    // Impersonation is used only when domain, user and password are all non-empty;
                    // the using block disposes the Impersonator right after the folder check and
                    // listing.
                    if (domain != string.Empty && uid != string.Empty && pwd != string.Empty)
                    {
                        using (new Impersonator(uid, domain, pwd))
                        {
                            if (Directory.Exists(finalDirPath))
                            {
                                // A null listing is skipped, leaving this source with no entries.
                                filepathlist = DocControl.GetDocumentFilePaths(finalDirPath);
                                if (filepathlist != null)
                                {
                                    for (int i = 0; i < filepathlist.Count; i++)
                                    {
                                        string fileKey = filepathlist[i];
                                        // Key and value are the same full path; Dictionary.Add
                                        // throws on a repeated key, which would end the call
                                        // through the catch below.
                                        SignOffPath.Add(fileKey, filepathlist[i]);
                                        // Each found path is also appended to the text log with
                                        // the suffix DAL and a timestamp.
                                        WriteLogFile((filepathlist[i]).ToString() + "DAL", 1);
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        if (Directory.Exists(finalDirPath))
                        {
                            filepathlist = DocControl.GetDocumentFilePaths(finalDirPath);
                            if (filepathlist != null)
                            {
                                for (int i = 0; i < filepathlist.Count; i++)
                                {
                                    string fileKey = filepathlist[i];
                                    SignOffPath.Add(fileKey, filepathlist[i]);
                                    WriteLogFile((filepathlist[i]).ToString() + "DAL", 1);
                                }
                            }
                        }
                    }
                }
                #endregion

                Items files = new Items();
                if (Jsonresult != "")
                {
                    files = JSONHelper.JsonDeserialize<Items>(Jsonresult);
                    if (files != null && (Convert.ToInt32(files.searchCount) > 0))
                    {
                        // searchCount is used as the loop bound, so item must hold at least that
                        // many entries, each with at least one res entry; the first res URL
                        // becomes the value.
                        for (int i = 0; i < Convert.ToInt32(files.searchCount); i++)
                        {
                            // Only new file names are added, so the first hit wins: two hits named
                            // a.pdf keep the first one's URL and avoid the exception Add would
                            // throw.
                            if (!SignOffPath.ContainsKey(files.item[i].filename))
                            {
                                SignOffPath.Add(files.item[i].filename, files.item[i].resrs.res[0].url);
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
                    // If tracing was off, the parameter text was never built, so it is built here
                    // for the exception entry.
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

                // Rethrowing with throw; keeps the original stack trace for the caller.
                throw;
            }
            return SignOffPath;
        }

        /// <summary>
        /// Fills the unit, order and segment placeholders of a folder template.
        /// Returns an empty path when a value is not a single folder name.
        /// </summary>
        private static string ReplacePathTokens(string template, string unitNo, string serviceOrder, string serviceOrderSegment)
        {
            // Any value that fails the check empties the whole path, and since Directory.Exists of
            // an empty path is false the caller then lists nothing.
            if (!IsSinglePathSegment(unitNo) || !IsSinglePathSegment(serviceOrder) || !IsSinglePathSegment(serviceOrderSegment))
            {
                return string.Empty;
            }
            // Placeholders are replaced case-sensitively; D:\docs\{UnitNo}\{SO}-{SOS} with U1, 100
            // and 2 gives D:\docs\U1\100-2. {SO} is not a substring of {SOS}, so the replacement
            // order does not matter.
            return template.Replace("{UnitNo}", unitNo).Replace("{SO}", serviceOrder).Replace("{SOS}", serviceOrderSegment).ToString();
        }

        private static bool IsSinglePathSegment(string value)
        {
            // An empty or null value is accepted and simply leaves its placeholder empty; X\{SOS}
            // with an empty segment gives X\.
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            // At least one character must remain after trimming spaces and dots, which rejects
            // ".", ".." and " . ", and no character may be invalid in a file name, which rejects /
            // and \ on Windows; "A.1" passes, "..\x" fails.
            return value.Trim().Trim('.').Length > 0 && value.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Writes the required logs to the file
        /// </summary>
        /// <param name="sDescription"></param>
        /// <param name="showDatetime"></param>
        public static void WriteLogFile(string sDescription, int showDatetime)
        {
            // Every error is swallowed, so logging never stops the caller; a missing EnableLog key
            // throws on ToString and nothing is written.
            try
            {
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["EnableLog"].ToString()))
                {
                    // LogPath must contain a folder: for a bare file name GetDirectoryName gives
                    // an empty string, the directory step throws and the entry is silently
                    // skipped.
                    string strFilePath = ConfigurationManager.AppSettings["LogPath"];
                    StreamWriter sLogFile = null;

                    // The folder of LogPath is created if missing.
                    if (!(Directory.Exists(Path.GetDirectoryName(strFilePath))))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(strFilePath));
                    }

                    if (!(File.Exists(strFilePath)))
                    {
                        sLogFile = new StreamWriter(new FileStream(strFilePath, FileMode.Create, FileAccess.Write, FileShare.None));
                    }
                    else
                    {
                        sLogFile = new StreamWriter(strFilePath, true);
                    }
                    // WriteLine of "\n" puts blank lines before every entry to separate it.
                    sLogFile.WriteLine("\n");
                    if (showDatetime == 1)
                    {
                        // The time parts are not zero-padded and follow DateTime.Today's own text,
                        // which already includes midnight; 9:05:03.007 appends as 9:5:3:7 after
                        // the date.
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

        /// <summary>
        /// Gets the Emp Details For Sign Off Report
        /// </summary>
        /// <param name="company"></param>
        /// <param name="serviceOrder"></param>
        /// <param name="serviceOrderSegment"></param>
        /// <returns></returns>
        public DataSet GetEmpDetailsForSignOffReport(string company, string serviceOrder, string serviceOrderSegment)
        {
            string methodName = className + "." + "GetEmpDetailsForSignOffReport";
            string logMessage = string.Empty;
            string user = string.Empty;
            DataSet dataSetEmp = null;

            try
            {
                user = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool canTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
                if (canTraceLog)
                {
                    logMessage = "Parameters - Username: " + user + Environment.NewLine + "Company: " + company +
                                 Environment.NewLine + "SO: " + serviceOrder +
                                 Environment.NewLine + "SOS: " + serviceOrderSegment;


                    LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START, source, logMessage,
                        string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // The connection name comes from a shared constant and the procedure name from
                // LocalDBProperties; company, order and segment are passed as string parameters.
                Database database = DatabaseFactory.CreateDatabase(Common.eServiceConstants.ESERVICETECH_CONNECTION_STRING);
                string sp = LocalDBProperties.SP_GET_EMP_DETAILS;
                DbCommand dbCommand = database.GetStoredProcCommand(sp);

                database.AddInParameter(dbCommand, DBProperties.PARAM_Company, DbType.String, company);
                database.AddInParameter(dbCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, serviceOrder);
                database.AddInParameter(dbCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.String, serviceOrderSegment);
                // The manager reads the first table of this DataSet and expects FileName,
                // DateUploaded, EmployeeNo and EmployeeName columns.
                dataSetEmp = database.ExecuteDataSet(dbCommand);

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
                    if (logMessage == string.Empty)
                    {
                        logMessage = "Parameters - Username: " + user + Environment.NewLine + "Company: " + company +
                                     Environment.NewLine + "SO: " + serviceOrder +
                                     Environment.NewLine + "SOS: " + serviceOrderSegment;
                    }
                    string exceptionDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, logMessage,
                        string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), exceptionDetails);
                }

                // Unlike the manager, this method rethrows after logging, so callers must handle
                // failures.
                throw;
            }
            return dataSetEmp;
        }
    }
}
