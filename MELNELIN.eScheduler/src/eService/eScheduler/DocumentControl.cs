/*
 * Looks up documents on disk for a given path. GetDocumentFilePaths lists the visible files
 * directly inside a folder, and GetDocumentFilePath hands a file path back only if that file
 * exists. Both read FolderUserDomain, FolderUID and FolderPWD from app settings; when all three
 * are set, the disk check runs inside an Impersonator built from them, and otherwise under the
 * current identity. Both log start and end entries when tracing accepts the user for CALL_FROM_TR,
 * and both log and rethrow on failure. A missing folder or file gives an empty result rather than
 * an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using eInfra.Logging;
using System.Configuration;
using System.Web;
using MELNELIN.eService.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

namespace eService.eScheduler
{
    /// <summary>
	/// Class DocumentControl.
	/// </summary>
    public class DocumentControl
    {
        #region Private Members
        /// <summary>
        /// These label log entries as coming from DocumentControl in the BAL layer.
        /// </summary>
        private readonly string className = "DocumentControl";
        private readonly string source = "BAL";
        #endregion

        #region Methods


        /// <summary>
        /// Gets the document file paths.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>System.Collections.Generic.List&lt;System.String&gt;.</returns>
        public List<string> GetDocumentFilePaths(string path)   /* To fetch a File from the specified Location or Path */
        {
            string methodName = className + ".GetDocumentFilePaths";
            string strlogDetails = string.Empty;
            string UserName = string.Empty;
            // Starts null but is replaced by an empty list before any lookup, so on success the
            // caller always receives a list, possibly an empty one.
            List<string> filePaths = null; 

            try
            {
                // Get the user name from session
                UserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);

                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);

                if (isLogMethodSTART)
                {
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                  + "Path: " + path;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                // object creation for list of string.
                filePaths = new List<string>(); 

                // A missing key gives an empty string, and if any of the three is empty there is
                // no impersonation at all. For example, a domain and user set with no password
                // runs the listing under the current identity.
                string strFolderUserDomain = ConfigurationManager.AppSettings["FolderUserDomain"] != null ? ConfigurationManager.AppSettings["FolderUserDomain"] : string.Empty;
                string strFolderUID = ConfigurationManager.AppSettings["FolderUID"] != null ? ConfigurationManager.AppSettings["FolderUID"] : string.Empty;
                string strFolderPWD = ConfigurationManager.AppSettings["FolderPWD"] != null ? ConfigurationManager.AppSettings["FolderPWD"] : string.Empty;

                // Requires impersonation if file needs to be got from a remote machine
                if (strFolderUserDomain != string.Empty && strFolderUID != string.Empty && strFolderPWD != string.Empty)
                {
                    // The Directory.Exists test and the listing must stay inside this using block,
                    // because the Impersonator is disposed when the block ends.
                    using (Impersonator imp = new Impersonator(strFolderUID, strFolderUserDomain, strFolderPWD))
                    {
                        // Directory.Exists returns false instead of throwing for a null, malformed
                        // or unreachable path, so such input yields an empty list.
                        if (Directory.Exists(path))
                        {
                            DirectoryInfo dirInfo = new DirectoryInfo(path);
                            // GetFiles lists only the top level, not subfolders, and Select(f =>
                            // f) passes each file through unchanged. The filter keeps files whose
                            // Hidden bit is clear: a file marked Archive and Hidden is skipped,
                            // while one marked only Archive is kept. The order is whatever the
                            // file system returns.
                            foreach (FileInfo fileInfo in dirInfo.GetFiles().Select(f => f).Where(f => (f.Attributes & FileAttributes.Hidden) == 0).ToArray())
                            {
                                filePaths.Add(fileInfo.FullName); //stores the Names into the List Collection
                            } 
                        }
                    }
                }
                else
                {
                    // This branch repeats the same listing without impersonation, so any change to
                    // the filter must be made in both branches.
                    if (Directory.Exists(path))
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);
                        foreach (FileInfo fileInfo in dirInfo.GetFiles().Select(f => f).Where(f => (f.Attributes & FileAttributes.Hidden) == 0).ToArray())
                        {
                            // FullName stores absolute paths, even when path was relative.
                            filePaths.Add(fileInfo.FullName);          //stores the Names into the List Collection
                        }
                    }
                }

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
                        strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                      + "Path: " + path;
                    }

                    string serializedExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strlogDetails, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedExceptionData);
                }

                throw;
            }
            return filePaths;
        }

        /// <summary>
        /// Gets the document file path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>System.String.</returns>
        public string GetDocumentFilePath(string path)   /* To fetch a File from the specified Location or Path */
        {
            string methodName = className + ".GetDocumentFilePath";
            string strlogDetails = string.Empty;
            string UserName = string.Empty;
            string strPath = string.Empty;

            try
            {
                // Get the user name from session
                UserName = Convert.ToString(System.Web.HttpContext.Current.Session["CURRENT_USER"]);

                bool isLogMethodSTART = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(UserName, LoggingConstants.CALL_FROM_TR);

                if (isLogMethodSTART)
                {
                    strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                  + "Path: " + path;

                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_START, source, strlogDetails, "", "", "", "");
                }

                // Same settings rule as GetDocumentFilePaths: impersonate only when all three
                // values are non-empty.
                string strFolderUserDomain = ConfigurationManager.AppSettings["FolderUserDomain"] != null ? ConfigurationManager.AppSettings["FolderUserDomain"] : string.Empty;
                string strFolderUID = ConfigurationManager.AppSettings["FolderUID"] != null ? ConfigurationManager.AppSettings["FolderUID"] : string.Empty;
                string strFolderPWD = ConfigurationManager.AppSettings["FolderPWD"] != null ? ConfigurationManager.AppSettings["FolderPWD"] : string.Empty;

                // Requires impersonation if file needs to be got from a remote machine
                if (strFolderUserDomain != string.Empty && strFolderUID != string.Empty && strFolderPWD != string.Empty)
                {
                    using (Impersonator imp = new Impersonator(strFolderUID, strFolderUserDomain, strFolderPWD))
                    {
                        // File.Exists is false for a directory, a missing file, a null or invalid
                        // path, or a file the identity cannot read. In each of those cases strPath
                        // stays empty.
                        if (File.Exists(path))
                        {
                            strPath = path;
                        }
                    }
                }
                else
                {
                    // The check without impersonation gives the same kinds of result: the input
                    // path unchanged when it exists, otherwise an empty string.
                    if (File.Exists(path))
                    {
                        strPath = path;
                    }

                }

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
                        strlogDetails = "Parameters - Username: " + UserName + Environment.NewLine
                                      + "Path: " + path;
                    }
                    string serializedExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(UserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, strlogDetails, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedExceptionData);
                }

                throw;
            }
            // Callers detect a missing file by the empty string; the path is returned exactly as
            // passed, not expanded to a full path.
            return strPath;
        }


        #endregion

    }
}
