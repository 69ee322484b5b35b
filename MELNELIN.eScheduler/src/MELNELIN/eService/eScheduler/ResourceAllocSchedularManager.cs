using System;
using System.Data;
using eInfra.Logging;
using System.Web;
using System.Collections;
using System.Data.SqlClient;
using MELNELIN.eService.eScheduler;
using eService.eScheduler;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using eInfra.PushNotification;
using Newtonsoft.Json;
using System.Web.Script.Serialization;

namespace MELNELIN.eService.eScheduler
{
    public class ResourceAllocSchedularManager
    {
        #region constructor

        /// <summary>
        /// This prefix is used in every method's log name, in the form
        /// "ResourceAllocSchedularManager.Method".
        /// </summary>
        readonly string className = "ResourceAllocSchedularManager";
        readonly string source = "BAL";

        string LOGIN_USER = string.Empty;
        string COMPANY_NAME = string.Empty;
        string EXTEND_LOGIN = string.Empty;

        #endregion

        #region Resource Allocation Scheduler

        #region Allocation API changes

        /// <summary>
        /// This inserts a single assignment row for an explicit line number. It does no day
        /// splitting, no time-zone conversion and no log row, and the duration is rounded to two
        /// decimals.
        /// </summary>
        public int AllocateServiceSegment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber,
                                          string strServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime,
                                          double AssignmentDuration, string updateTechnicianInERP)
        {
            string method = className + ".AllocateServiceSegment";
            string logInfo = string.Empty;
            // This local hides the LOGIN_USER field of the same name. Every method in the class
            // declares its own copy, so the field is never set by this code.
            string LOGIN_USER = string.Empty;
            int iRetVal = 0;
            try
            {
                // Convert.ToString returns an empty string when the session has no user, but
                // HttpContext.Current or Session being null still throws here.
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            + "CompanyName: " + strCompanyName + Environment.NewLine
                            + "SO: " + strServiceOrder + Environment.NewLine
                            + "SOS: " + ServiceSegment + Environment.NewLine
                            + "LineNumber: " + LineNumber + Environment.NewLine
                            + "ServiceEngineer: " + strServiceEngineer + Environment.NewLine
                            + "PlannedStartTime: " + PlannedStartTime + Environment.NewLine
                            + "PlannedFinishTime: " + PlannedFinishTime + Environment.NewLine
                            + "AssignmentDuration: " + AssignmentDuration + Environment.NewLine
                            + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                iRetVal = RASDAL.InsertNewServiceAssignment(strCompanyName, strServiceOrder, ServiceSegment, LineNumber,
                                                            strServiceEngineer, PlannedStartTime, PlannedFinishTime,
                                                            Math.Round(AssignmentDuration, 2), string.Empty, updateTechnicianInERP, "");           

                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                                    + "CompanyName: " + strCompanyName + Environment.NewLine
                                    + "SO: " + strServiceOrder + Environment.NewLine
                                    + "SOS: " + ServiceSegment + Environment.NewLine
                                    + "LineNumber: " + LineNumber + Environment.NewLine
                                    + "ServiceEngineer: " + strServiceEngineer + Environment.NewLine
                                    + "PlannedStartTime: " + PlannedStartTime + Environment.NewLine
                                    + "PlannedFinishTime: " + PlannedFinishTime + Environment.NewLine
                                    + "AssignmentDuration: " + AssignmentDuration + Environment.NewLine
                                         + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source,
                                             logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace),
                                             logDetails);
                }

                // The parameters are logged only when exception logging is on, and the original
                // exception is always rethrown with its stack trace kept.
                throw;
            }
            return iRetVal;
        }

        #endregion Allocation API changes

        /// <summary>
        /// This allocates a span for a service center, splitting it into daily rows. It writes one
        /// assignment row and one "Alloc" log row per day, and returns the result of the last
        /// insert.
        /// </summary>
        public int AllocateServiceSegment(string strCompanyName, string strServiceCenter, string strServiceOrder, int ServiceSegment,
                                          string strServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime,
                                          double AssignmentDuration, string createdBy, string source, string updateTechnicianInERP)
        {
            string method = className + ".AllocateServiceSegment";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            ServiceOrderEntity[] lstRowData = null;
            int iRetVal = 0;
            
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                              + "CompanyName: " + strCompanyName + Environment.NewLine
                              + "SO: " + strServiceOrder + Environment.NewLine
                              + "SOS: " + ServiceSegment + Environment.NewLine
                              + "strServiceCenter: " + strServiceCenter + Environment.NewLine
                              + "ServiceEngineer: " + strServiceEngineer + Environment.NewLine
                              + "PlannedStartTime: " + PlannedStartTime + Environment.NewLine
                              + "PlannedFinishTime: " + PlannedFinishTime + Environment.NewLine
                              + "AssignmentDuration: " + AssignmentDuration + Environment.NewLine
                              + "CreatedBy: " + createdBy + Environment.NewLine
                              + "Source: " + source + Environment.NewLine
                              + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             "BAL", logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                // Convert.ToInt32(null) evaluates to 0, and together with the empty new-engineer
                // string it makes SplitAllocations take the fresh-allocation numbering path at
                // 935.
                lstRowData = SplitAllocations(strCompanyName, strServiceOrder, ServiceSegment, strServiceCenter,
                                              Convert.ToInt32(null), strServiceEngineer, string.Empty,
                                              PlannedStartTime, PlannedFinishTime, AssignmentDuration, "");
                // Each daily row is written as its own assignment row and then logged. The calls
                // are separate, so a failure partway through leaves the earlier days already
                // saved.
                for (int i = 0; i < lstRowData.Length; i++)
                {
                        // A source of "EST" converts through DateTime.ToUniversalTime, which uses
                        // the server's local zone. Every other source converts through
                        // UserTimeZone. The same choice is repeated for the log row, so the
                        // assignment and its log entry store the same instants.
                        iRetVal = RASDAL.InsertNewServiceAssignment(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                            lstRowData[i].ServiceOrderSeg, lstRowData[i].LineNumber,
                                                            lstRowData[i].NewServiceEngineer, source =="EST" ? lstRowData[i].PlannedStartDateTime.ToUniversalTime() : UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                            source == "EST" ? lstRowData[i].PlannedEndDateTime.ToUniversalTime() : UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                            Math.Round(lstRowData[i].AssignmentDuration, 2), source, updateTechnicianInERP, "");

                        RASDAL.InsertAssignmentLog(lstRowData[i].Company, strServiceCenter,
                                               lstRowData[i].ServiceOrderhdr, lstRowData[i].ServiceOrderSeg,
                                               lstRowData[i].LineNumber, lstRowData[i].NewServiceEngineer,
                                               source == "EST" ? lstRowData[i].PlannedStartDateTime.ToUniversalTime() : UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                               source == "EST" ? lstRowData[i].PlannedEndDateTime.ToUniversalTime() : UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                               Math.Round(lstRowData[i].AssignmentDuration, 2), "Alloc",
                                               (createdBy != string.Empty && createdBy != null) ? createdBy + "_" + source : HttpContext.Current.Session["CURRENT_USER"].ToString(),
                                               DateTime.Now);
                    
                }
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             "BAL");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                                 + "CompanyName: " + strCompanyName + Environment.NewLine
                                 + "SO: " + strServiceOrder + Environment.NewLine
                                 + "SOS: " + ServiceSegment + Environment.NewLine
                                 + "strServiceCenter: " + strServiceCenter + Environment.NewLine
                                 + "ServiceEngineer: " + strServiceEngineer + Environment.NewLine
                                 + "PlannedStartTime: " + PlannedStartTime + Environment.NewLine
                                 + "PlannedFinishTime: " + PlannedFinishTime + Environment.NewLine
                                 + "AssignmentDuration: " + AssignmentDuration + Environment.NewLine
                                 + "CreatedBy: " + createdBy + Environment.NewLine
                                 + "Source: " + source;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, "BAL",
                                             logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace),
                                             logDetails);
                }

                throw;
            }
            return iRetVal;
        }

        #region New plugin functionality for handling Assignments
        /// <summary>
        /// NPF : To GET DEvice ID's for a particular Resource ID.
        /// </summary>
        /// <param name="strResourceID"></param>
        /// <param name="strCompanyName"></param>
        /// <returns></returns>
        public Hashtable GetDeviceId(string strResourceID, string strCompanyName)
        {
            string method = className + ".GetDeviceId";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            Hashtable hDeviceId = null;
            
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                    + "ResourceID: " + strResourceID + Environment.NewLine
                    + "Company: " + strCompanyName;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL rasdal = new ResourceAllocSchedularDAL();
                hDeviceId = rasdal.GetDeviceId(strResourceID, strCompanyName);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "ResourceID: " + strResourceID + Environment.NewLine
                        + "Company: " + strCompanyName;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source,
                                             logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace),
                                             logDetails);
                }

                throw;
            }
            return hDeviceId;
        }

        /// <summary>
        /// NPF : To Save the Push Notification Details on Allocating any new order.
        /// </summary>
        /// <param name="EmployeeNo"></param>
        /// <param name="Company"></param>
        /// <param name="ServiceCenter"></param>
        /// <param name="OrderNo"></param>
        /// <param name="SegmentNo"></param>
        /// <param name="LineNum"></param>
        /// <param name="user"></param>
        public void SavePushNotificationDetails(string EmployeeNo, string Company, string ServiceCenter, string OrderNo, string SegmentNo, string LineNum, string user = "")
        {
            string method = className + ".SavePushNotificationDetails";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;

            try
            {

                if (user != "")
                {
                    LOGIN_USER = user;
                }
                else
                {
                    LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                              + "EmployeeNo: " + EmployeeNo + Environment.NewLine
                              + "Company: " + Company + Environment.NewLine
                              + "ServiceCenter: " + ServiceCenter + Environment.NewLine
                              + "OrderNo: " + OrderNo + Environment.NewLine
                              + "SegmentNo: " + SegmentNo + Environment.NewLine
                              + "LineNum: " + LineNum;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL rasdal = new ResourceAllocSchedularDAL();
                rasdal.SavePushNotificationDetails(EmployeeNo, Company, ServiceCenter, OrderNo, SegmentNo, LineNum, LOGIN_USER);

                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                                  + "EmployeeNo: " + EmployeeNo + Environment.NewLine
                                  + "Company: " + Company + Environment.NewLine
                                  + "ServiceCenter: " + ServiceCenter + Environment.NewLine
                                  + "OrderNo: " + OrderNo + Environment.NewLine
                                  + "SegmentNo: " + SegmentNo + Environment.NewLine
                                  + "LineNum: " + LineNum;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
        }
        #endregion
        #region Time And Travel

        /// <summary>
        /// This reallocates or resizes a segment. Row 0 updates the existing line in place, and
        /// each later day is inserted as a new line. When action is non-empty, the travel and time
        /// log is also updated first, and the log row records that action instead of "Realloc".
        /// </summary>
        public int ReallocateResizeServiceSegment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber,
                                            string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime,
                                            DateTime PlannedFinishTime, double AssignmentDuration, DateTime OldStartTime, DateTime OldEndTime,
                                            DateTime DefaultStartTime, DateTime DefaultEndTime, string updateTechnicianInERP, string action = "")
        {
            string method = className + ".ReallocateResizeServiceSegment";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int intRetVal = 0;
            int iLastLine = 0;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment + Environment.NewLine
                        + "Line No:" + LineNumber + Environment.NewLine
                        + "Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                        + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration + Environment.NewLine
                        + "OldStartTime:" + OldStartTime + Environment.NewLine
                        + "OldEndTime:" + OldEndTime + Environment.NewLine
                        + "DefaultStartTime:" + DefaultStartTime + Environment.NewLine
                        + "DefaultEndTime:" + DefaultEndTime + Environment.NewLine
                        + "Action:" + action + Environment.NewLine
                        + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();

                // This requires ACTIVE_BRANCH_NAME in the session and throws if it is missing. The
                // branch is used both for the line lookups and for the log rows.
                string sActiveBranch = HttpContext.Current.Session["ACTIVE_BRANCH_NAME"].ToString();
                // SplitAllocations puts its first engineer into NewServiceEngineer and its second
                // into OldServiceEngineer, so the new engineer goes first.
                ServiceOrderEntity[] lstRowData = SplitAllocations(strCompanyName, strServiceOrder, ServiceSegment, string.Empty, LineNumber,
                                                                   strNewServiceEngineer, strOldServiceEngineer, PlannedStartTime,
                                                                   PlannedFinishTime, AssignmentDuration, "");
                for (int i = 0; i < lstRowData.Length; i++)
                {
                    if (i == 0)
                    {
                        // The travel and time log is touched only once, on the first row, and
                        // before the assignment update. It uses the caller's old and default times
                        // as given, with no UTC conversion.
                        if (action != "")
                        {
                            RASDAL.eTechUpdateTravelAndTimeLog(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                               lstRowData[i].ServiceOrderSeg,
                                                               lstRowData[i].OldServiceEngineer,
                                                               OldStartTime, OldEndTime, DefaultStartTime, DefaultEndTime);
                        }

                        intRetVal = RASDAL.UpdateServiceAssignment(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                                   lstRowData[i].ServiceOrderSeg, lstRowData[i].LineNumber,
                                                                   lstRowData[i].OldServiceEngineer, lstRowData[i].NewServiceEngineer,
                                                                   UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                                   UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                                   Math.Round(lstRowData[i].AssignmentDuration, 2), updateTechnicianInERP,
                                                                    action);

                        RASDAL.InsertAssignmentLog(lstRowData[i].Company, sActiveBranch,
                                              lstRowData[i].ServiceOrderhdr, lstRowData[i].ServiceOrderSeg,
                                              lstRowData[i].LineNumber, lstRowData[i].NewServiceEngineer,
                                              UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                              UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                              Math.Round(lstRowData[i].AssignmentDuration, 2),
                                        action != "" ? action : "Realloc",
                                              HttpContext.Current.Session["CURRENT_USER"].ToString(),
                                              DateTime.Now);
                    }
                    else
                    {
                        // The maximum line is re-read before each extra day, so every insert sees
                        // the line just added by the previous pass and takes the next number up by
                        // 10.
                        iLastLine = RASDAL.GetMaxAssignmentLine(strCompanyName, sActiveBranch, strServiceOrder, "");
                        intRetVal = RASDAL.InsertNewServiceAssignment(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                            lstRowData[i].ServiceOrderSeg, iLastLine + 10,
                                                            lstRowData[i].NewServiceEngineer,
                                                            UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                            UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                            Math.Round(lstRowData[i].AssignmentDuration, 2),
                                                            string.Empty, updateTechnicianInERP, "");

                        RASDAL.InsertAssignmentLog(lstRowData[i].Company, sActiveBranch,
                                               lstRowData[i].ServiceOrderhdr, lstRowData[i].ServiceOrderSeg,
                                               iLastLine + 10, lstRowData[i].NewServiceEngineer,
                                               UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                               UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                               Math.Round(lstRowData[i].AssignmentDuration, 2),
                                            "Alloc",
                                               HttpContext.Current.Session["CURRENT_USER"].ToString(),
                                               DateTime.Now);
                    }
                }
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment + "Line No:" + LineNumber + Environment.NewLine
                        + "Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                        + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration + Environment.NewLine
                        + "OldStartTime:" + OldStartTime + Environment.NewLine
                        + "OldEndTime:" + OldEndTime + Environment.NewLine
                        + "DefaultStartTime:" + DefaultStartTime + Environment.NewLine
                        + "DefaultEndTime:" + DefaultEndTime + Environment.NewLine
                        + "Action:" + action + Environment.NewLine
                        + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                            Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return intRetVal;
        }

        #endregion

        /// <summary>
        /// This works like ReallocateResizeServiceSegment but without an action. It always logs
        /// "Realloc" for the first day and "Alloc" for each added day.
        /// </summary>
        public int ReallocateServiceSegment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber,
                                            string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime,
                                            DateTime PlannedFinishTime, double AssignmentDuration, string updateTechnicianInERP)
        {
            string method = className + ".ReallocateServiceSegment";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int intRetVal = 0;
            int iLastLine = 0;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        +"Company:"+ strCompanyName+ Environment.NewLine
                        +"SO:"+ strServiceOrder+ Environment.NewLine
                        +"SOS:" + ServiceSegment+"Line No:"+LineNumber + Environment.NewLine
                        +"Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                        +"New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        +"Assignment Duration:" + AssignmentDuration + Environment.NewLine
                        +"UpdateTechnicianInERP: " + updateTechnicianInERP;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();

                string sActiveBranch = HttpContext.Current.Session["ACTIVE_BRANCH_NAME"].ToString();
                // SplitAllocations puts its first engineer into NewServiceEngineer and its second
                // into OldServiceEngineer, so the new engineer goes first.
                ServiceOrderEntity[] lstRowData = SplitAllocations(strCompanyName, strServiceOrder, ServiceSegment, string.Empty, LineNumber,
                                                                   strNewServiceEngineer, strOldServiceEngineer, PlannedStartTime,
                                                                   PlannedFinishTime, AssignmentDuration, "");
                for (int i = 0; i < lstRowData.Length; i++)
                {
                    if (i == 0)
                    {                        
                        intRetVal = RASDAL.UpdateServiceAssignment(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                                    lstRowData[i].ServiceOrderSeg, lstRowData[i].LineNumber,
                                                                    lstRowData[i].OldServiceEngineer, lstRowData[i].NewServiceEngineer,
                                                                    UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                                    UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                                    Math.Round(lstRowData[i].AssignmentDuration, 2), 
                                                                    updateTechnicianInERP, string.Empty);
                        
                        RASDAL.InsertAssignmentLog(lstRowData[i].Company, sActiveBranch,
                                                   lstRowData[i].ServiceOrderhdr, lstRowData[i].ServiceOrderSeg,
                                                   lstRowData[i].LineNumber, lstRowData[i].NewServiceEngineer,
                                                   UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                   UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                   Math.Round(lstRowData[i].AssignmentDuration, 2), 
                                                   "Realloc",
                                                   HttpContext.Current.Session["CURRENT_USER"].ToString(),
                                                   DateTime.Now);
                    }
                    else
                    {
                        // The maximum line is re-read on each pass, as in the resize path, so
                        // consecutive extra days receive increasing line numbers.
                        iLastLine = RASDAL.GetMaxAssignmentLine(strCompanyName, sActiveBranch, strServiceOrder, "");
                        intRetVal = RASDAL.InsertNewServiceAssignment(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                            lstRowData[i].ServiceOrderSeg, iLastLine+10,
                                                            lstRowData[i].NewServiceEngineer,
                                                            UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                            UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                            Math.Round(lstRowData[i].AssignmentDuration, 2),
                                                            string.Empty, updateTechnicianInERP, "");
                        
                        RASDAL.InsertAssignmentLog(lstRowData[i].Company, sActiveBranch,
                                                   lstRowData[i].ServiceOrderhdr, lstRowData[i].ServiceOrderSeg,
                                                   iLastLine + 10, lstRowData[i].NewServiceEngineer,
                                                   UserTimeZone.ToUniversalTime(lstRowData[i].PlannedStartDateTime),
                                                   UserTimeZone.ToUniversalTime(lstRowData[i].PlannedEndDateTime),
                                                   Math.Round(lstRowData[i].AssignmentDuration, 2),
                                                   "Alloc",
                                                   HttpContext.Current.Session["CURRENT_USER"].ToString(),
                                                   DateTime.Now);
                    }                    
                }
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        +"Company:"+ strCompanyName+ Environment.NewLine
                        +"SO:"+ strServiceOrder+ Environment.NewLine
                        +"SOS:" + ServiceSegment +"Line No:"+LineNumber + Environment.NewLine
                        +"Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                        +"New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        +"Assignment Duration:" + AssignmentDuration + Environment.NewLine
                        +"UpdateTechnicianInERP: " + updateTechnicianInERP;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                            Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return intRetVal;
        }

        /// <summary>
        /// This removes a single assignment line. No log row is written here.
        /// </summary>
        public int DeAllocateServiceSegment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber, string updateTechnicianInERP)
        {
            string method = className + ".DeAllocateServiceSegment";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int iRetVal = 0;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            +"Company:"+ strCompanyName+Environment.NewLine
                            + "SO:" + strServiceOrder + Environment.NewLine
                            + "SOS:" + ServiceSegment + Environment.NewLine
                            + "LineNumber:" + LineNumber + Environment.NewLine
                            + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                iRetVal = RASDAL.DeleteServiceAssignment(strCompanyName, strServiceOrder, ServiceSegment, LineNumber, updateTechnicianInERP);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName+ Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment + Environment.NewLine
                        + "LineNumber:" + LineNumber + Environment.NewLine
                        + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return iRetVal;
        }

        /// <summary>
        /// This passes the arguments to the task-started check unchanged. The planned times are not
        /// converted to UTC here, unlike in the write paths.
        /// </summary>
        public int CheckTaskStarted(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber,
                                            string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime,
                                            DateTime PlannedFinishTime, double AssignmentDuration)
        {
            string method = className + ".CheckTaskStarted";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int iRetVal = 0;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            + "Company:" + strCompanyName + Environment.NewLine
                            + "SO:" + strServiceOrder + Environment.NewLine
                            + "SOS:" + ServiceSegment + Environment.NewLine
                            + "LineNumber:" + LineNumber + Environment.NewLine
                            + "Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                            + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                            + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                            + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                            + "Assignment Duration:" + AssignmentDuration;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                iRetVal = RASDAL.eServiceTechCheckTaskStarted(strCompanyName, strServiceOrder, ServiceSegment, LineNumber,
                      strOldServiceEngineer, strNewServiceEngineer, PlannedStartTime,
                      PlannedFinishTime, AssignmentDuration);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            + "Company:" + strCompanyName + Environment.NewLine
                            + "SO:" + strServiceOrder + Environment.NewLine
                            + "SOS:" + ServiceSegment + Environment.NewLine
                            + "LineNumber:" + LineNumber + Environment.NewLine
                            + "Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                            + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                            + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                            + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                            + "Assignment Duration:" + AssignmentDuration;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return iRetVal;
        }

        /// <summary>
        /// This returns the DataSet from the start/stop check unchanged. The result can be fed to
        /// BDEForStopOrders.
        /// </summary>
        public DataSet CheckTaskStartStopOrders(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber,
                                            string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime,
                                            DateTime PlannedFinishTime, double AssignmentDuration)
        {
            string method = className + ".CheckTaskStartStopOrders";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            DataSet dsStopOrder = null;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            + "Company:" + strCompanyName + Environment.NewLine
                            + "SO:" + strServiceOrder + Environment.NewLine
                            + "SOS:" + ServiceSegment + Environment.NewLine
                            + "LineNumber:" + LineNumber + Environment.NewLine
                            + "Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                            + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                            + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                            + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                            + "Assignment Duration:" + AssignmentDuration;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                dsStopOrder = RASDAL.eTechStartStopTaskStarted(strCompanyName, strServiceOrder, ServiceSegment, LineNumber,
                      strOldServiceEngineer, strNewServiceEngineer, PlannedStartTime,
                      PlannedFinishTime, AssignmentDuration);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            + "Company:" + strCompanyName + Environment.NewLine
                            + "SO:" + strServiceOrder + Environment.NewLine
                            + "SOS:" + ServiceSegment + Environment.NewLine
                            + "LineNumber:" + LineNumber + Environment.NewLine
                            + "Old Service Engineer:" + strOldServiceEngineer + Environment.NewLine
                            + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                            + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                            + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                            + "Assignment Duration:" + AssignmentDuration;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return dsStopOrder;
        }

        /// <summary>
        /// This passes an empty user to the DAL, unlike SplitAllocations, which passes the login
        /// user.
        /// </summary>
        public int FetchMaxAssignmentLine(string strCompanyName,string strServiceCenter, string strServiceOrderNo)
        {
            string method = className + ".FetchMaxAssignmentLine";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int intRetVal = 0;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SC:" + strServiceCenter + Environment.NewLine
                        + "SOS:" + strServiceOrderNo;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                intRetVal = RASDAL.GetMaxAssignmentLine(strCompanyName, strServiceCenter, strServiceOrderNo, "");
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
                
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SC:" + strServiceCenter + Environment.NewLine
                        + "SOS:" + strServiceOrderNo;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return intRetVal;
        }

        public ServiceOrderEntity[] SplitAllocations(string strCompanyName, string strServiceOrder, int ServiceSegment,
                                                    string serviceCentre, int intLineNumber, 
                                                    string strServiceEngineer, string strNewServiceEngineer, 
                                                    DateTime PlannedStartTime, DateTime PlannedFinishTime, 
                                                    double AssignmentDuration, string user="")
        {
            string method = className + ".SplitAllocations";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
            Int32 iDays = 0;
            int iMaXLine = 0;
            ServiceOrderEntity[] lstRowData;
            try
            {
                if (user != "")
                {
                    LOGIN_USER = user;
                }
                else
                {
                    LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);    
                }                
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment +"Line No:"+intLineNumber+ Environment.NewLine
                        + "Service Engineer:" + strServiceEngineer + Environment.NewLine
                        + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                        + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                // The session branch is used only when serviceCentre is both null and empty at the
                // same time, which cannot happen. As written, serviceCentre is always passed
                // straight through to GetMaxAssignmentLine.
                String sServiceCentre = serviceCentre == null && serviceCentre == string.Empty ? HttpContext.Current.Session["ACTIVE_BRANCH_NAME"].ToString() : serviceCentre;

                // The day count is the number of calendar days from the start date to the finish
                // date, across month ends too. From the 3rd at 16:00 to the 5th at 09:00 gives 2,
                // so three rows are built: the 3rd, the 4th and the 5th.
                iDays = (PlannedFinishTime.Date - PlannedStartTime.Date).Days;

                // The absolute value means a finish that lies before the start still gives a
                // non-negative length, so the array size at 903 is never negative.
                iDays = Math.Abs(iDays);

                // This maximum line number is the base for the fresh line numbers set at 935. It
                // is read once, before any row is written, so the numbers stay consecutive only as
                // long as no other writer adds lines to the same order in the meantime.
                iMaXLine = RASDAL.GetMaxAssignmentLine(strCompanyName, sServiceCentre,strServiceOrder, LOGIN_USER);


                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment + "Line No:"+intLineNumber+Environment.NewLine
                        + "Service Engineer:" + strServiceEngineer + Environment.NewLine
                        + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                        + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                // When the day count or the line lookup fails, the exception is logged and then
                // rethrown, so no partial array ever reaches the caller.
                throw;
            }

            
            // The array always has iDays + 1 entries, so a span that starts and ends on the same
            // day still yields exactly one row. The day count must be worked out before this
            // point, because the array length is fixed here and cannot grow.
            lstRowData = new ServiceOrderEntity[Convert.ToInt32(iDays) + 1];
            try
            {
                for (int i = 0; i < lstRowData.Length; i++)
                {
                    lstRowData[i] = new ServiceOrderEntity();
                    
                    // For a single-day span the one row keeps the caller's own start and finish
                    // unchanged.
                    if (i == 0 && iDays == 0)
                    {
                        lstRowData[i].PlannedStartDateTime = PlannedStartTime;
                        lstRowData[i].PlannedEndDateTime = PlannedFinishTime;
                    }
                    else
                    {
                        // The first row of a multi-day span runs from the real start to 23:59:59
                        // on the start date. For example, a start of 16:00 on the 3rd gives a
                        // first row of 16:00 to 23:59:59 on the 3rd.
                        if (i == 0)
                        {
                            lstRowData[i].PlannedStartDateTime = PlannedStartTime;
                            lstRowData[i].PlannedEndDateTime = PlannedStartTime.Date.Add(new TimeSpan(23, 59, 59));
                        }
                        else if (i == iDays && iDays != 0)
                        {
                            lstRowData[i].PlannedStartDateTime = PlannedStartTime.AddDays(i).Date.Add(new TimeSpan(0, 0, 0));
                            lstRowData[i].PlannedEndDateTime = PlannedFinishTime;
                        }
                        else if (i != 0 && i < iDays)
                        {
                            lstRowData[i].PlannedStartDateTime = PlannedStartTime.AddDays(i).Date.Add(new TimeSpan(0, 0, 0));
                            lstRowData[i].PlannedEndDateTime = PlannedStartTime.AddDays(i).Date.Add(new TimeSpan(23, 59, 59));
                        }
                    }
                    // An empty new engineer marks a fresh allocation. In that case each row takes
                    // a new line number, counting up in steps of 10 from the current maximum. For
                    // example, with a maximum of 30 and three rows, the rows get lines 40, 50 and
                    // 60.
                    if (strNewServiceEngineer == string.Empty)
                    {
                        iMaXLine += 10;
                    }
                    else
                    {
                        iMaXLine = intLineNumber;
                    }
                    lstRowData[i].LineNumber = iMaXLine ;
                    lstRowData[i].Company = strCompanyName;
                    lstRowData[i].ServiceOrderhdr = strServiceOrder;
                    // strServiceEngineer is the engineer the rows go to (NewServiceEngineer);
                    // strNewServiceEngineer, when given, the one they come from.
                    lstRowData[i].NewServiceEngineer = strServiceEngineer;
                    lstRowData[i].OldServiceEngineer = strNewServiceEngineer;
                    lstRowData[i].ServiceOrderSeg = ServiceSegment;
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment + "Line No:"+intLineNumber+Environment.NewLine
                        + "Service Engineer:" + strServiceEngineer + Environment.NewLine
                        + "New Service Engineer:" + strNewServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + Environment.NewLine
                        + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return lstRowData;
        }

        /// <summary>
        /// The raw user argument, which may be empty, goes to the DAL instead of the resolved
        /// LOGIN_USER.
        /// </summary>
        public DataSet CheckSegmentStatus(string strCompanyName, string strServiceOrder, string ServiceSegment,string user="")
        {
            string method = className + ".CheckSegmentStatus";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            DataSet ds = null;
            try
            {
                if (user != "")
                {
                    LOGIN_USER = user;
                }
                else
                {
                    LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                              + "Company:" + strCompanyName + Environment.NewLine
                              + "SO:" + strServiceOrder + Environment.NewLine
                              + "SOS:" + ServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();
                ds = RASDAL.CheckSegmentStatus(strCompanyName, strServiceOrder, ServiceSegment,user);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                                  + "Company:" + strCompanyName + Environment.NewLine
                                  + "SO:" + strServiceOrder + Environment.NewLine
                                  + "SOS:" + ServiceSegment;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return ds;
        }

        /// <summary>
        /// The service center always comes from the session branch, so this overload needs a live
        /// session.
        /// </summary>
        public int InsertAssignmentLog(string strCompany, string strServiceOrder, int ServiceSeg, int LineNumber,
                                          string Employee, DateTime stratDate, DateTime EndDate, double ActivityHrs,
                                          string Action, string CreatedBy, DateTime CreatedOn)
        {
            string method = className + ".InsertAssignmentLog";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int iRetVal = 0;
            
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                      logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                                + "Company:" + strCompany + Environment.NewLine
                                + "SO:" + strServiceOrder + Environment.NewLine
                                + "SOS:" + ServiceSeg + Environment.NewLine
                                + "Line No:" + LineNumber + Environment.NewLine
                                + "Employee:" + Employee + Environment.NewLine
                                + "start Date:" + stratDate + Environment.NewLine
                                + "End Date:" + EndDate + Environment.NewLine
                                + "Activity Hrs:" + ActivityHrs + Environment.NewLine
                                + "Action:" + Action + Environment.NewLine
                                + "Created By:" + CreatedBy + Environment.NewLine
                                + "Created On:" + CreatedOn;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();

                // This throws a NullReferenceException when the session has no ACTIVE_BRANCH_NAME.
                string SCenter = HttpContext.Current.Session["ACTIVE_BRANCH_NAME"].ToString();
                iRetVal = RASDAL.InsertAssignmentLog(strCompany, SCenter, strServiceOrder, ServiceSeg, LineNumber, Employee, stratDate, EndDate,
                      ActivityHrs, Action, CreatedBy, CreatedOn);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompany + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSeg + Environment.NewLine
                        + "Line No:" + LineNumber + Environment.NewLine
                        + "Employee:" + Employee + Environment.NewLine
                        + "start Date:" + stratDate + Environment.NewLine
                        + "End Date:" + EndDate + Environment.NewLine
                        + "Activity Hrs:" + ActivityHrs + Environment.NewLine
                        + "Action:" + Action + Environment.NewLine
                        + "Created By:" + CreatedBy + Environment.NewLine
                        + "Created On:" + CreatedOn;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                            Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return iRetVal;
        }

        /// <summary>
        /// This takes the user explicitly and never reads the session, so it can be called from API
        /// paths without HttpContext.
        /// </summary>
        public int InsertApiLog(string callSite, string reqData, string resData, string user)
        {
            string method = className + ".InsertApiLog";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            int iRetVal = 0;

            try
            {
                LOGIN_USER = user;
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: "+ LOGIN_USER+Environment.NewLine
                            + "CallSite:" + callSite+Environment.NewLine
                             + "ReqData:" + reqData + Environment.NewLine
                            + "ResData:" + resData;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();                
                iRetVal = RASDAL.InsertApiLog(callSite, reqData, resData, LOGIN_USER);
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                          + "CallSite:" + callSite + Environment.NewLine
                          + "ReqData:" + reqData + Environment.NewLine
                         + "ResData:" + resData;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                            Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            return iRetVal;
        }
        /// <summary>
        /// To Allocate the Segments to the Service Engineer.
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceCenter"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="strServiceEngineer"></param>
        /// <param name="PlannedStartTime"></param>
        /// <param name="PlannedFinishTime"></param>
        /// <param name="AssignmentDuration"></param>
        /// <param name="createdBy"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public int AssignServiceSegment(string strCompanyName, string strServiceCenter, string strServiceOrder,
                                        int ServiceSegment, string strServiceEngineer, DateTime PlannedStartTime,
                                        DateTime PlannedFinishTime, double AssignmentDuration,
                                        string createdBy, string source, out ServiceOrderEntity[] objOrder,string user,string offSet,string updateTechnicianInERP)
        {
            string method = className + ".AssignServiceSegment";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            string SOURCE = "BAL";
            ServiceOrderEntity[] lstRowData = null;
            int iRetVal = 0;
            try
            {
                LOGIN_USER = user;
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "SC:" + strServiceCenter + Environment.NewLine
                        + "SO:" + strServiceOrder + Environment.NewLine
                        + "SOS:" + ServiceSegment
                        + "Service Engineer:" + strServiceEngineer + Environment.NewLine
                        + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration + Environment.NewLine
                        + "Assignment Duration:" + AssignmentDuration + Environment.NewLine
                        +"UpdateTechnicianInERP: " + updateTechnicianInERP + Environment.NewLine
                        +"OffSet: " +offSet;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             SOURCE, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL RASDAL = new ResourceAllocSchedularDAL();

                lstRowData = SplitAllocations(strCompanyName, strServiceOrder, ServiceSegment, strServiceCenter,
                                              Convert.ToInt32(null), strServiceEngineer, string.Empty,
                                              PlannedStartTime, PlannedFinishTime, AssignmentDuration, LOGIN_USER);
                // objOrder points at the same array that the loop changes next. Callers therefore
                // receive times already converted to UTC, not the local times that were passed in.
                objOrder = lstRowData;
                for (int i = 0; i < lstRowData.Length; i++)
                {
                    // The converted value is stored back into the entity before the insert, so the
                    // assignment row and the log row both use the UTC time.
                    lstRowData[i].PlannedStartDateTime = ToUniversalTime(lstRowData[i].PlannedStartDateTime, offSet, LOGIN_USER);
                    lstRowData[i].PlannedEndDateTime = ToUniversalTime(lstRowData[i].PlannedEndDateTime, offSet, LOGIN_USER);
                    iRetVal = RASDAL.InsertNewServiceAssignment(lstRowData[i].Company, lstRowData[i].ServiceOrderhdr,
                                                            lstRowData[i].ServiceOrderSeg, lstRowData[i].LineNumber,
                                                            lstRowData[i].NewServiceEngineer, lstRowData[i].PlannedStartDateTime,
                                                            lstRowData[i].PlannedEndDateTime,
                                                            Math.Round(lstRowData[i].AssignmentDuration, 2), source, updateTechnicianInERP, LOGIN_USER);
                    RASDAL.InsertAssignmentLog(lstRowData[i].Company, strServiceCenter,
                                               lstRowData[i].ServiceOrderhdr, lstRowData[i].ServiceOrderSeg,
                                               lstRowData[i].LineNumber, lstRowData[i].NewServiceEngineer,
                                               lstRowData[i].PlannedStartDateTime,
                                               lstRowData[i].PlannedEndDateTime,
                                               Math.Round(lstRowData[i].AssignmentDuration, 2), "Alloc",
                                               (createdBy != string.Empty && createdBy != null)? createdBy + "_" + source : LOGIN_USER,
                                               DateTime.Now);
                }
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             SOURCE);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                                    + "Company:" + strCompanyName + Environment.NewLine
                                    + "SC:" + strServiceCenter + Environment.NewLine
                                    + "SO:" + strServiceOrder + Environment.NewLine
                                    + "SOS:" + ServiceSegment
                                    + "Service Engineer:" + strServiceEngineer + Environment.NewLine
                                    + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine
                                    + "Assignment Duration:" + AssignmentDuration + Environment.NewLine
                                    +"UpdateTechnicianInERP: " + updateTechnicianInERP + Environment.NewLine
                                    +"OffSet: " +offSet;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, SOURCE, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
            // This repeats the assignment at 1203. An out parameter must be assigned on every
            // normal return, and this line keeps it set even if the loop is changed later.
            objOrder = lstRowData;
            return iRetVal;
        }

        #region Stop Orders

        /// <summary>
        /// The stop-order DataSet is passed to the DAL as it is. The default times are passed
        /// without conversion.
        /// </summary>
        public void BDEForStopOrders(DataSet dsStopOrdData, string strCompanyName, string createdBy, DateTime defStartime, DateTime defEndime)
        {
            string method = className + ".BDEForStopOrders";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            try
            {
                LOGIN_USER = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                        + "Company:" + strCompanyName + Environment.NewLine
                        + "CreatedBy:" + createdBy + Environment.NewLine
                        + "DefStartime:" + defStartime + Environment.NewLine
                        + "DefEndime:" + defEndime;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                ResourceAllocSchedularDAL objStpOrd = new ResourceAllocSchedularDAL();
                objStpOrd.BDEForStopOrders(dsStopOrdData, strCompanyName, createdBy, defStartime, defEndime);

                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER + Environment.NewLine
                            + "Company:" + strCompanyName + Environment.NewLine
                            + "CreatedBy:" + createdBy + Environment.NewLine
                            + "DefStartime:" + defStartime + Environment.NewLine
                            + "DefEndime:" + defEndime;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
        }

        #endregion

        /// <summary>
        /// The offset string is the user's hours ahead of UTC, parsed with the invariant culture,
        /// so "5.5" is read the same on any server. The offset is subtracted. For example, 14:00
        /// with an offset of "5.5" becomes 08:30, and with "-4" it becomes 18:00.
        /// </summary>
        public DateTime ToUniversalTime(DateTime time, string offSet,string user)
        {
            string method = className + ".ToUniversalTime";
            string logInfo = string.Empty;
            string LOGIN_USER = string.Empty;
            try
            {
                LOGIN_USER = user ?? string.Empty;
                bool bTrace = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(LOGIN_USER, LoggingConstants.CALL_FROM_TR);
                if (bTrace)
                {
                    logInfo = "Parameters - Username: " + LOGIN_USER +" time: "+Convert.ToString(time)+ " offSet: " + offSet + Environment.NewLine;
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_START,
                                             source, logInfo, "", "", "", "");
                }
                if (bTrace)
                {
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, LoggingConstants.MSG_METHOD_END,
                                             source);
                }
                // A null offset or one that does not parse throws at this point. The exception is
                // logged and rethrown, which stops the whole AssignServiceSegment call.
                return time.AddHours((double.Parse(offSet, CultureInfo.InvariantCulture)) * (-1));
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    String type = LoggingConstants.MSG_METHOD_EXCEPTION;
                    if (logInfo == string.Empty)
                    {
                        logInfo = "Parameters - Username: " + LOGIN_USER+ " time: " + Convert.ToString(time) + " offSet: " + offSet + Environment.NewLine
                            ;
                    }
                    string logDetails = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(LOGIN_USER), method, type, source, logInfo, "",
                                             Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), logDetails);
                }

                throw;
            }
        }
        #endregion
    }
}
