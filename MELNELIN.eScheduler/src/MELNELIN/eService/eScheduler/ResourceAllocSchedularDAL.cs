/*
 * Wraps the stored-procedure and web-service calls that the scheduler uses to create, change,
 * delete and audit service-order assignments, to check whether a task has started, to find a
 * resource's push device, and to post labor-entry edits. Most public methods share one shape:
 * resolve the acting user from the web session or an argument, optionally write a start trace
 * entry, build a command through Enterprise Library's DatabaseFactory against the BAAN,
 * eServiceTech or local connection string, execute it, write an end entry, and on failure log the
 * exception with a parameter dump. The class keeps no per-call state in fields, so calls need no
 * set order. BDEForStopOrders is the one method that touches no database; it reads a
 * caller-supplied DataSet and sends one labor-entry request per row.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.Services;
using System.Net.Sockets;
using eInfra.Logging;
using MELNELIN.eService.Common;
using eService.eScheduler.LaborEntry;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Each method creates its own Database object and command from a connection-string name, so an
    /// instance carries nothing between calls and can be created for a single call and dropped.
    /// Everything a call needs arrives through its arguments, the web session or the application
    /// configuration.
    /// </summary>
    public class ResourceAllocSchedularDAL
    {
        #region [VARIABLE DECLARATION]

        /// <summary>
        /// Combined with "." and the method's name to form the method label written into each log
        /// entry, e.g. "ResourceAllocSchedularDAL.GetDeviceId".
        /// </summary>
        private string className = "ResourceAllocSchedularDAL";
        private string methodName = string.Empty;
        /// <summary>
        /// Passed as the source column of the log entries in every method except
        /// InsertNewServiceAssignment, whose own source parameter hides this field, so that method
        /// writes the literal "DAL" instead, which gives the same text.
        /// </summary>
        private readonly string source = "DAL";

        #endregion [VARIABLE DECLARATION]

        #region [METHODS]

        /// <summary>
        /// Constructor
        /// </summary>
        public ResourceAllocSchedularDAL()
        {
        }

        /// <summary>
        /// InsertNewServiceAssignment
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="LineNumber"></param>
        /// <param name="strServiceEngineer"></param>
        /// <param name="PlannedStartTime"></param>
        /// <param name="PlannedFinishTime"></param>
        /// <param name="AssignmentDuration"></param>
        public int InsertNewServiceAssignment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber, string strServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime, double AssignmentDuration, string source, string updateTechnicianInERP, string user = "")
        {
            // Inserts a new assignment of an engineer to a service-order line in the BAAN database
            // and returns the count that ExecuteNonQuery reports. When the source parameter is
            // "EST", the acting user comes from the user argument instead of the session, and both
            // the end entry and the exception entry are skipped; any other value needs a live web
            // request.
            string resUserName = string.Empty;
            string methodName = className + ".InsertNewServiceAssignment";
            string methodParams = string.Empty;
            bool traceLogEnabled = false;
            // Any value other than "EST", including an empty string or null, takes the session
            // path, so such callers need HttpContext.Current with session state available at this
            // point.
            if(source != "EST")
            {
                // Convert.ToString turns a missing session entry (null) into an empty string, so
                // resUserName holds either the stored user or "" and is never null on this path.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

            }
            else
            {
                // The user argument defaults to an empty string, so an "EST" caller that omits it
                // runs with an empty user name for tracing and logging.
                resUserName = user;
            }
            // Tracing needs both the global log switch and a per-user check for this user. The
            // flag is computed once and reused for the end entry so that start and end entries
            // stay paired for the same call.
            traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
            if (traceLogEnabled)
            {
                // The parameter dump is built only when tracing is on, which keeps string
                // concatenation out of the normal path; the catch block reuses it when it already
                // holds text.
                methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "CompanyName: " + strCompanyName + System.Environment.NewLine
                                                               + "SO: " + strServiceOrder + System.Environment.NewLine
                                                               + "SOS: " + ServiceSegment + System.Environment.NewLine
                                                               + "LineNumber: " + LineNumber + System.Environment.NewLine
                                                               + "ServiceEngineer: " + strServiceEngineer + System.Environment.NewLine
                                                               + "PlannedStartTime: " + PlannedStartTime + System.Environment.NewLine
                                                               + "PlannedFinishTime: " + PlannedFinishTime + System.Environment.NewLine
                                                               + "AssignmentDuration: " + AssignmentDuration + System.Environment.NewLine
                                                               + "Source: " + source + System.Environment.NewLine
                                                               + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                // The start entry is written for any source, including "EST", whereas the end and
                // exception entries below are written only for other sources.
                LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, "DAL", methodParams, "", "", "", "");
            }
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                                
                // The assignment itself is stored in the BAAN database; the task-start checks use
                // eServiceTech and the audit and API logs use the local connection string.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string sqlCommand = DBProperties.SP_INSERT_NEW_SERVICEASSIGNMENT;

                // GetStoredProcCommand only prepares the command; the connection is opened by the
                // Database object when the command executes, and the finally block closes it if it
                // is still open.
                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEENGINEER, DbType.String, strServiceEngineer);
                // Planned start and finish are sent as strings in the current thread culture's
                // default DateTime format, so the stored procedure receives whatever layout that
                // culture produces; the eServiceTech calls elsewhere use a fixed invariant layout
                // instead.
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString());
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString());
                // Duration is rounded to two decimals before sending, e.g. 1.4567 hours goes out
                // as 1.46 and 2.1 stays 2.1.
                db.AddInParameter(DBCommand, DBProperties.PARAM_ASSIGNMENTDURATION, DbType.Double, Math.Round(AssignmentDuration,2));
                // The ERP flag string is forwarded unchanged; the method neither validates nor
                // interprets it.
                db.AddInParameter(DBCommand, DBProperties.PARAM_UPDATETECHNICIANINERP, DbType.String, updateTechnicianInERP);

                // The count from ExecuteNonQuery is returned to the caller as is; the method does
                // not inspect it.
                result = db.ExecuteNonQuery(DBCommand);
                // Nested under the source test, so "EST" callers get a start entry but no end
                // entry even with tracing on.
                if(source != "EST")
                {
                    if (traceLogEnabled)
                    {
                        LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, "DAL");
                    }
                }
                
            }
            catch (Exception ex)
            {
                // For "EST" callers nothing is logged here; the exception still reaches the caller
                // through the rethrow below.
                if (source != "EST")
                {
                    if (LogUtility.EnableExceptionLog)
                    {
                        // methodParams is still empty only when tracing was off, so the dump is
                        // built here on first need rather than twice.
                        if (methodParams == string.Empty)
                        {
                            methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                               + "CompanyName: " + strCompanyName + System.Environment.NewLine
                                                                               + "SO: " + strServiceOrder + System.Environment.NewLine
                                                                               + "SOS: " + ServiceSegment + System.Environment.NewLine
                                                                               + "LineNumber: " + LineNumber + System.Environment.NewLine
                                                                               + "ServiceEngineer: " + strServiceEngineer + System.Environment.NewLine
                                                                               + "PlannedStartTime: " + PlannedStartTime + System.Environment.NewLine
                                                                               + "PlannedFinishTime: " + PlannedFinishTime + System.Environment.NewLine
                                                                               + "AssignmentDuration: " + AssignmentDuration + System.Environment.NewLine
                                                                               + "Source: " + source + System.Environment.NewLine
                                                                               + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                        }
                        // Serialized exception details are stored next to the message and stack
                        // trace so the entry holds more than the top-level text.
                        string strExceptionData = LogUtility.GetSerializedData(ex);
                        LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, "DAL", methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                    }
                }
                // A bare throw keeps the original stack trace, so the caller sees the database or
                // session error rather than a new one raised here.
                throw;
            }
            finally
            {
                // Runs after both success and failure and closes the command's connection only if
                // it is still open.
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Update service assignment
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="LineNumber"></param>
        /// <param name="strOldServiceEngineer"></param>
        /// <param name="strNewServiceEngineer"></param>
        /// <param name="PlannedStartTime"></param>
        /// <param name="PlannedFinishTime"></param>
        /// <param name="AssignmentDuration"></param>        
        /// <returns></returns>
        public int UpdateServiceAssignment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber, string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime, double AssignmentDuration, string updateTechnicianInERP, string action)
        {
            // Moves an existing BAAN assignment from the old engineer to the new one with new
            // planned times and duration, forwarding the action and ERP flag strings unchanged;
            // returns the ExecuteNonQuery count.
            string methodName = className + ".UpdateServiceAssignment";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                // Here the session lookup sits inside the try block, so a call made without an
                // HTTP context fails inside the try and is logged with an empty user before being
                // rethrown.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // The trace flag is local to the try block and therefore not visible in the catch;
                // the catch tests methodParams instead to tell whether the dump was already built.
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompanyName + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSegment + "Line No:" + LineNumber
                                                                           + System.Environment.NewLine + "Old Service Engineer:" + strOldServiceEngineer
                                                                           + System.Environment.NewLine + "New Service Engineer:" + strNewServiceEngineer
                                                                           + System.Environment.NewLine + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime
                                                                           + System.Environment.NewLine + "Assignment Duration:" + AssignmentDuration
                                                                           + System.Environment.NewLine + "Action: " + action+ System.Environment.NewLine + "UpdateTechnicianInERP: "+ updateTechnicianInERP;
                    // Start entry uses the class's source field, unlike the insert method's
                    // literal.
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // Same BAAN database as the insert, so insert, update and delete all act on the
                // same assignment store.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string sqlCommand = DBProperties.SP_UPDATE_SERVICEASSIGNMENT;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                // Both engineers are sent; with the company, order, segment and line they give the
                // procedure what it needs to find the current row and set the replacement.
                db.AddInParameter(DBCommand, DBProperties.PARAM_OLDSERVICEENGINEER, DbType.String, strOldServiceEngineer);
                db.AddInParameter(DBCommand, DBProperties.PARAM_NEWSERVICEENGINEER, DbType.String, strNewServiceEngineer);
                // Current-culture default format, the same as the insert, so both procedures
                // receive planned times in the same layout.
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString());
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString());
                // Same two-decimal rounding as the insert, e.g. 3.005 becomes 3 or 3.01 depending
                // on the binary value of the double, since Math.Round rounds to even at exact
                // midpoints.
                db.AddInParameter(DBCommand, DBProperties.PARAM_ASSIGNMENTDURATION, DbType.Double, Math.Round(AssignmentDuration, 2));
                db.AddInParameter(DBCommand, DBProperties.PARAM_UPDATETECHNICIANINERP, DbType.String, updateTechnicianInERP);
                // The action value is only passed through; this method gives it no meaning and
                // runs the same statement for any value.
                db.AddInParameter(DBCommand, DBProperties.PARAM_ACTION, DbType.String, action);

                // The count from ExecuteNonQuery is returned unchanged.
                result = db.ExecuteNonQuery(DBCommand);
                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                // Exception logging depends only on the global exception-log switch, not on the
                // per-user trace check, so failures are recorded even for users who are not
                // traced.
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                               + "Company:" + strCompanyName + System.Environment.NewLine
                                                                               + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                               + "SOS:" + ServiceSegment + "Line No:" + LineNumber
                                                                               + System.Environment.NewLine + "Old Service Engineer:" + strOldServiceEngineer
                                                                               + System.Environment.NewLine + "New Service Engineer:" + strNewServiceEngineer
                                                                               + System.Environment.NewLine + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime
                                                                               + System.Environment.NewLine + "Assignment Duration:" + AssignmentDuration
                                                                               + System.Environment.NewLine + "Action: " + action + System.Environment.NewLine + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                // Rethrown after logging; the finally block still runs first to close the
                // connection.
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Check whether the task has started in eService Tech
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="LineNumber"></param>
        /// <param name="strOldServiceEngineer"></param>
        /// <param name="strNewServiceEngineer"></param>
        /// <param name="PlannedStartTime"></param>
        /// <param name="PlannedFinishTime"></param>
        /// <param name="AssignmentDuration"></param>        
        /// <returns></returns>
        public int eServiceTechCheckTaskStarted(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber, string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime, double AssignmentDuration)
        {
            // Returns an integer from one of two stored procedures: the eServiceTech check runs
            // first, and only when it yields 0 does a BAAN check run, whose value then replaces
            // the first.
            string methodName = className + ".eServiceTechCheckTaskStarted";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                // Requires a web session; a missing context fails here inside the try, so it is
                // logged and rethrown.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompanyName + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSegment + System.Environment.NewLine
                                                                           + "LineNumber:" + LineNumber + System.Environment.NewLine
                                                                           + "Old Service Engineer:" + strOldServiceEngineer + System.Environment.NewLine
                                                                           + "New Service Engineer:" + strNewServiceEngineer + System.Environment.NewLine
                                                                           + "Plan Start Date:" + PlannedStartTime + System.Environment.NewLine + "Plan Finish Date:" + PlannedFinishTime + System.Environment.NewLine
                                                                           + "Assignment Duration:" + AssignmentDuration;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // The first check goes to the eServiceTech database, not BAAN.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.ESERVICETECH_CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_CHECKTASKSTARTED;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                db.AddInParameter(DBCommand, DBProperties.PARAM_OLDSERVICEENGINEER, DbType.String, strOldServiceEngineer);
                db.AddInParameter(DBCommand, DBProperties.PARAM_NEWSERVICEENGINEER, DbType.String, strNewServiceEngineer);
                // Fixed "MM/dd/yyyy HH:mm:ss" with the invariant culture gives the same string on
                // every server: month first, day second, 24-hour clock with seconds, so a time of
                // 2:07:09 pm is written 14:07:09.
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                // Duration is sent unrounded here, unlike the insert and update methods, which
                // round to two decimals.
                db.AddInParameter(DBCommand, DBProperties.PARAM_ASSIGNMENTDURATION, DbType.Double, AssignmentDuration);

                // Convert.ToInt32 turns a null scalar, as when the procedure returns no rows, into
                // 0, so an empty result counts the same as an explicit 0 and triggers the BAAN
                // check.
                result = Convert.ToInt32(db.ExecuteScalar(DBCommand));

                // Only an exact 0 moves on to the second check; any other value, including a
                // negative one, is returned as it came from eServiceTech.
                if (result == 0)
                {
                    // Task doesn't start in eServiceTech: Check whether the Line is last stop from eService
                    db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                    // db and DBCommand are reassigned here, so from this point the finally block
                    // closes the BAAN command's connection rather than the eServiceTech one.
                    sqlCommand = DBProperties.SP_CHECKTASKSTARTED_ESERVICETECH;

                    DBCommand = db.GetStoredProcCommand(sqlCommand);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_OLDSERVICEENGINEER, DbType.String, strOldServiceEngineer);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_NEWSERVICEENGINEER, DbType.String, strNewServiceEngineer);
                    // The fallback sends planned times in the current-culture default format,
                    // unlike the invariant strings sent to eServiceTech above, matching the other
                    // BAAN procedures in this class.
                    db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString());
                    db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString());
                    db.AddInParameter(DBCommand, DBProperties.PARAM_ASSIGNMENTDURATION, DbType.Double, AssignmentDuration);

                    // The BAAN value replaces the first result entirely; the method returns 0 only
                    // when both checks give 0 or null.
                    result = Convert.ToInt32(db.ExecuteScalar(DBCommand));
                }

                if (traceLogEnabled)
                {
                    // The end entry is written after whichever of the checks ran last.
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                               + "Company:" + strCompanyName + System.Environment.NewLine
                                                                               + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                               + "SOS:" + ServiceSegment + System.Environment.NewLine
                                                                               + "LineNumber:" + LineNumber + System.Environment.NewLine
                                                                               + "Old Service Engineer:" + strOldServiceEngineer + System.Environment.NewLine
                                                                               + "New Service Engineer:" + strNewServiceEngineer + System.Environment.NewLine
                                                                               + "Plan Start Date:" + PlannedStartTime + System.Environment.NewLine + "Plan Finish Date:" + PlannedFinishTime + System.Environment.NewLine
                                                                               + "Assignment Duration:" + AssignmentDuration;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Delete service Assignment
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="LineNumber"></param>
        /// <returns></returns>
        public int DeleteServiceAssignment(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber, string updateTechnicianInERP)
        {
            // Removes the BAAN assignment identified by company, order, segment and line,
            // forwarding the ERP flag; no engineer or time is needed, and the ExecuteNonQuery
            // count is returned.
            string methodName = className + ".DeleteServiceAssignment";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                // Session lookup inside the try, as in the update, so a missing web context is
                // logged and rethrown.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompanyName + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSegment + System.Environment.NewLine
                                                                           + "LineNumber:" + LineNumber + System.Environment.NewLine
                                                                           + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // Same BAAN store as insert and update, so a line removed here is the one those
                // methods create and change.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string sqlCommand = DBProperties.SP_DELETE_SERVICE_ASSIGNMENT;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                // The ERP flag is passed unchanged, as in the insert and update.
                db.AddInParameter(DBCommand, DBProperties.PARAM_UPDATETECHNICIANINERP, DbType.String, updateTechnicianInERP);

                // The count from ExecuteNonQuery is returned as is, whatever the procedure
                // reports.
                result = db.ExecuteNonQuery(DBCommand);
                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                               + "Company:" + strCompanyName + System.Environment.NewLine
                                                                               + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                               + "SOS:" + ServiceSegment + System.Environment.NewLine
                                                                               + "LineNumber:" + LineNumber + System.Environment.NewLine
                                                                               + "UpdateTechnicianInERP: " + updateTechnicianInERP;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                // Rethrown after logging; the finally block closes the connection if it is still
                // open.
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// GetDeviceId
        /// </summary>
        /// <param name="ResourceId"></param>
        /// <param name="Company"></param>
        /// <returns></returns>
        public Hashtable GetDeviceId(string ResourceId, string Company)
        {
            // Looks up a resource's push-notification device in eServiceTech and returns null when
            // no row comes back, otherwise a Hashtable holding at most the keys "DeviceToken" and
            // "DeviceType".
            string methodName = className + ".GetDeviceId";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            Hashtable DeviceList = null;
            DataSet ds = null;
            try
            {
                // Needs a web session; the lookup is inside the try, so a missing context is
                // logged and rethrown.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "ResourceID: " + ResourceId + System.Environment.NewLine
                                                               + "Company: " + Company ;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }

                // The command here is local to the try block and there is no finally; the
                // connection handling is left to ExecuteDataSet.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.ESERVICETECH_CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_GETDeviceId;
                DbCommand DBCommand = db.GetStoredProcCommand(sqlCommand);
                // Resource id and company are both strings; the procedure is expected to match
                // them as given.
                db.AddInParameter(DBCommand, DBProperties.PARAM_ResourceId, DbType.String, ResourceId);
                db.AddInParameter(DBCommand, DBProperties.PARAM_Company, DbType.String, Company);
                // Only the first table and its first row are read below; any further rows are
                // ignored.
                ds = db.ExecuteDataSet(DBCommand);
                // The Hashtable is created only when at least one row exists, so callers must test
                // for null before reading keys.
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    DeviceList = new Hashtable();

                    // The null test does not catch a database NULL, since that is DBNull, but
                    // DBNull's ToString gives an empty string, which the second test filters out;
                    // a row with both columns empty therefore yields an empty Hashtable rather
                    // than null.
                    if (ds.Tables[0].Rows[0]["DeviceToken"] != null && ds.Tables[0].Rows[0]["DeviceToken"].ToString() != string.Empty)
                    {
                        DeviceList.Add("DeviceToken", ds.Tables[0].Rows[0]["DeviceToken"].ToString());
                    }
                    if (ds.Tables[0].Rows[0]["DeviceType"] != null && ds.Tables[0].Rows[0]["DeviceType"].ToString() != string.Empty)
                    {
                        // The device type is lowercased before storing, e.g. "TypeA" is stored as
                        // "typea", so callers compare against lowercase names.
                        DeviceList.Add("DeviceType", ds.Tables[0].Rows[0]["DeviceType"].ToString().ToLower());
                    }

                }

                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "ResourceID: " + ResourceId + System.Environment.NewLine
                                                               + "Company: " + Company;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }

            // Null when no row was found; otherwise a Hashtable with zero, one or two keys
            // depending on which columns held text.
            return DeviceList;
        }

        /// <summary>
        /// SavePushNotificationDetails
        /// </summary>
        /// <param name="EmployeeNo"></param>
        /// <param name="Company"></param>
        /// <param name="ServiceCenter"></param>
        /// <param name="OrderNo"></param>
        /// <param name="SegmentNo"></param>
        /// <param name="LineNum"></param>
        public void SavePushNotificationDetails(string EmployeeNo, string Company, string ServiceCenter, string OrderNo, string SegmentNo, string LineNum, string user="")
        {
            // Stores push-notification details for an employee and an order line by calling the
            // save procedure on the local connection string; returns nothing.
            string methodName = className + ".SavePushNotificationDetails";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            try
            {
                // A non-empty user argument wins and the session is not touched; only an empty
                // argument falls back to the session, so callers outside a web request must pass a
                // user.
                if (user != "")
                {
                    resUserName = user;
                }
                else
                {
                    resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                // Tracing follows the resolved user, so an explicit user argument also decides
                // whether this call is traced.
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "EmployeeNo: " + EmployeeNo + System.Environment.NewLine
                                                               + "Company: " + Company + System.Environment.NewLine
                                                               + "ServiceCenter: " + ServiceCenter + System.Environment.NewLine
                                                               + "OrderNo: " + OrderNo + System.Environment.NewLine
                                                               + "SegmentNo: " + SegmentNo + System.Environment.NewLine
                                                               + "LineNum: " + LineNum;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }

                // The local database behind CONNECTION_STRING, the third store this class writes
                // to, alongside BAAN and eServiceTech.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_SavePushNotificationDetails;
                DbCommand DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_EmployeeNo, DbType.String, EmployeeNo);
                db.AddInParameter(DBCommand, DBProperties.PARAM_Company, DbType.String, Company);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, ServiceCenter);
                db.AddInParameter(DBCommand, DBProperties.PARAM_orderno, DbType.String, OrderNo);
                // Segment and line numbers arrive as strings and are sent with DbType.String,
                // unlike the assignment methods, which send them as Int32.
                db.AddInParameter(DBCommand, DBProperties.PARAM_SegmentNo, DbType.String, SegmentNo);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LineNum, DbType.String, LineNum);

                // The count from ExecuteNonQuery is not kept; success is shown only by the absence
                // of an exception.
                db.ExecuteNonQuery(DBCommand);

                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "EmployeeNo: " + EmployeeNo + System.Environment.NewLine
                                                               + "Company: " + Company + System.Environment.NewLine
                                                               + "ServiceCenter: " + ServiceCenter + System.Environment.NewLine
                                                               + "OrderNo: " + OrderNo + System.Environment.NewLine
                                                               + "SegmentNo: " + SegmentNo + System.Environment.NewLine
                                                               + "LineNum: " + LineNum;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                // Rethrown after logging; there is no finally here because the command is local to
                // the try.
                throw;
            }

        }
        /// <summary>
        /// Get Max service assignment line
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceCenter"></param>
        /// <param name="strServiceOrderNo"></param>
        /// <returns></returns>
        public int GetMaxAssignmentLine(string strCompanyName, string strServiceCenter, string strServiceOrderNo, string user="")
        {
            // Reads from BAAN the value the max-assignment-line procedure places in its output
            // parameter for a company, service center and order, and returns it as an int.
            string methodName = className + ".GetMaxAssignmentLine";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            try
            {
                // Same user rule as the push-notification save: an explicit non-empty user avoids
                // the session.
                if (user != "")
                {
                    resUserName = user;
                }
                else
                {
                    resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    // In this dump the "SOS" label carries the service order number, not a
                    // segment.
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "Company:" + strCompanyName + System.Environment.NewLine
                                                               + "SC:" + strServiceCenter + System.Environment.NewLine
                                                               + "SOS:" + strServiceOrderNo;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }

                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string sqlCommand = DBProperties.SP_GET_MAX_OF_ASSIGNMENT_LINE;
                // The command is local to the try and there is no finally block in this method.
                DbCommand DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrderNo);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                // Declares the output parameter the procedure fills; its value exists only after
                // the command has run.
                db.AddOutParameter(DBCommand, DBProperties.PARAM_MAXLINE, DbType.Int32, 50);
                db.ExecuteNonQuery(DBCommand);
                // Read back after ExecuteNonQuery and converted with Convert.ToInt32, so the
                // procedure must leave a numeric value in the output parameter.
                result = Convert.ToInt32(db.GetParameterValue(DBCommand, DBProperties.PARAM_MAXLINE));                

                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                               + "Company:" + strCompanyName + System.Environment.NewLine
                                                               + "SC:" + strServiceCenter + System.Environment.NewLine
                                                               + "SOS:" + strServiceOrderNo;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }

            return result;
        }

        /// <summary>
        /// Writes an audit row for an assignment action to the local database and returns the
        /// ExecuteNonQuery count; it needs no web session because the acting user is taken from
        /// CreatedBy.
        /// </summary>
        public int InsertAssignmentLog(string strCompany, string strServiceCenter, string strServiceOrder, int ServiceSeg, int LineNumber,
                               string Employee, DateTime stratDate, DateTime EndDate, double ActivityHrs, string Action, string CreatedBy, DateTime CreatedOn)
        {
            string methodName = className + ".InsertAssignmentLog";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                // A null CreatedBy becomes an empty string for tracing and logging, while the
                // original CreatedBy value, null included, is still what goes to the procedure.
                resUserName = CreatedBy != null ? CreatedBy : string.Empty;
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompany + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSeg + System.Environment.NewLine
                                                                           + "Line No:" + LineNumber + System.Environment.NewLine
                                                                           + "Employee:" + Employee + System.Environment.NewLine
                                                                           + "start Date:" + stratDate + System.Environment.NewLine + "End Date:" + EndDate + System.Environment.NewLine
                                                                           + "Activity Hrs:" + ActivityHrs
                                                                           + System.Environment.NewLine
                                                                           + "Action:" + Action + System.Environment.NewLine + "Created By:" + CreatedBy + System.Environment.NewLine + "Created On:" + CreatedOn;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // Local database, the same one used by the push-notification save and the API log.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_INSERT_ASSIGNMENT_LOG;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompany);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICECENTER, DbType.String, strServiceCenter);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSeg);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                // The employee goes into the service-engineer parameter, so the log procedure
                // shares parameter names with the BAAN assignment procedures.
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEENGINEER, DbType.String, Employee);
                // Start and end are sent in the invariant "MM/dd/yyyy HH:mm:ss" layout, so the
                // audit row gets the same string on any server culture.
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, stratDate.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, EndDate.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_ASSIGNMENTDURATION, DbType.String, ActivityHrs);
                db.AddInParameter(DBCommand, DBProperties.PARAM_ACTION, DbType.String, Action);
                db.AddInParameter(DBCommand, DBProperties.PARAM_CREATED_BY, DbType.String, CreatedBy);
                // CreatedOn is the caller's value, not the server clock at insert time, and uses
                // the same invariant layout as the start and end times.
                db.AddInParameter(DBCommand, DBProperties.PARAM_CREATED_ON, DbType.String, CreatedOn.ToString("MM/dd/yyyy HH:mm:ss",System.Globalization.CultureInfo.InvariantCulture));

                // The count from ExecuteNonQuery is returned unchanged.
                result = db.ExecuteNonQuery(DBCommand);
                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompany + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSeg + System.Environment.NewLine
                                                                           + "Line No:" + LineNumber + System.Environment.NewLine
                                                                           + "Employee:" + Employee + System.Environment.NewLine
                                                                           + "start Date:" + stratDate + System.Environment.NewLine + "End Date:" + EndDate + System.Environment.NewLine
                                                                           + "Activity Hrs:" + ActivityHrs
                                                                           + System.Environment.NewLine
                                                                           + "Action:" + Action + System.Environment.NewLine + "Created By:" + CreatedBy + System.Environment.NewLine + "Created On:" + CreatedOn;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the DataSet produced by the BAAN segment-status procedure for an order segment,
        /// without looking at its contents; interpreting the status columns is left to the caller.
        /// </summary>
        public DataSet CheckSegmentStatus(string strCompanyName, string strServiceOrder, string ServiceSegment, string user="")
        {
            string methodName = className + ".CheckSegmentStatus";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            DataSet result = null;
            DbCommand DBCommand = null;
            try
            {
                // An explicit non-empty user avoids the session lookup, so this method can run
                // without a web request when a user is given.
                if(user != "")
                {
                    resUserName = user;
                }
                else
                {
                    resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                }                
             
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompanyName + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                             + "SOS:" + ServiceSegment;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // BAAN database, the same store that holds the assignments.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                string sqlCommand = DBProperties.SP_CheckSegmentStatus;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
               
                // The DataSet is returned exactly as the procedure produced it, with whatever
                // tables and rows it contains.
                result = db.ExecuteDataSet(DBCommand);
             
                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompanyName + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSegment ;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }                
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Stores a call site with its request and response text in the local database. The user
        /// argument is used only for tracing and logging and is not sent to the procedure.
        /// </summary>
        public int InsertApiLog(string callSite, string reqData, string resData, string user)
        {
            string methodName = className + ".InsertApiLog";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                // No session lookup at all, so this method can run from code with no web request.
                resUserName = user;
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    // When tracing is on, the full request and response texts go into the trace
                    // entry, so entries can be as large as the payloads.
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "CallSite:" + callSite + System.Environment.NewLine
                                                                           + "ReqData:" + reqData + System.Environment.NewLine
                                                                           + "ResData:" + resData;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // Local database, the same one as the assignment audit log.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_INSERT_API_LOG;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_CALLSITE, DbType.String, callSite);
                db.AddInParameter(DBCommand, DBProperties.PARAM_REQDATA, DbType.String, reqData);
                db.AddInParameter(DBCommand, DBProperties.PARAM_RESDATA, DbType.String, resData);
               
                // The count from ExecuteNonQuery is returned unchanged.
                result = db.ExecuteNonQuery(DBCommand);
                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "CallSite:" + callSite + System.Environment.NewLine
                                                                           + "ReqData:" + reqData + System.Environment.NewLine
                                                                           + "ResData:" + resData;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Update travel and time log
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="strOldServiceEngineer"></param>
        /// <param name="PlannedStartTime"></param>
        /// <param name="PlannedFinishTime"></param>
        /// <param name="DefaultStartTime"></param>
        /// <param name="DefaultEndTime"></param>
        /// <returns></returns>
        public int eTechUpdateTravelAndTimeLog(string strCompanyName, string strServiceOrder, int ServiceSegment, string strOldServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime, DateTime DefaultStartTime, DateTime DefaultEndTime)
        {
            // Sends planned and default start and end times for an engineer's order segment to
            // eServiceTech's time-log update procedure and returns the ExecuteNonQuery count;
            // unlike the assignment calls, no line number is involved, so it applies to the
            // segment as a whole.
            string methodName = className + ".eTechUpdateTravelAndTimeLog";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            int result = 0;
            DbCommand DBCommand = null;
            try
            {
                // Needs a web session; the lookup is inside the try, so a missing context is
                // logged and rethrown.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    // This dump uses Environment.NewLine directly and places blank lines around
                    // the planned-time pair.
                    methodParams = "Parameters - Username: " + resUserName + Environment.NewLine
                                                                           + "Company:" + strCompanyName + Environment.NewLine
                                                                           + "SO:" + strServiceOrder + Environment.NewLine
                                                                           + "SOS:" + ServiceSegment + Environment.NewLine
                                                                           + "Old Service Engineer:" + strOldServiceEngineer
                                                                           + Environment.NewLine + Environment.NewLine + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine + Environment.NewLine
                                                                           + "DefaultStartTime:" + DefaultStartTime + Environment.NewLine + "DefaultEndTime:" + DefaultEndTime;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // eServiceTech database, the same one queried by the task-start checks.
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.ESERVICETECH_CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_UPDATE_TIMELOG;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                db.AddInParameter(DBCommand, DBProperties.PARAM_OLDSERVICEENGINEER, DbType.String, strOldServiceEngineer);
                // All four times go out in the invariant "MM/dd/yyyy HH:mm:ss" layout, matching
                // the eServiceTech task-start check.
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_DEFAULTSTARTTIME, DbType.String, DefaultStartTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_DEFAULTENDTIME, DbType.String, DefaultEndTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));

                // The row count from ExecuteNonQuery is returned to the caller.
                result = Convert.ToInt32(db.ExecuteNonQuery(DBCommand));
                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {

                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + Environment.NewLine
                                                                           + "Company:" + strCompanyName + Environment.NewLine
                                                                           + "SO:" + strServiceOrder + Environment.NewLine
                                                                           + "SOS:" + ServiceSegment + Environment.NewLine
                                                                           + "Old Service Engineer:" + strOldServiceEngineer
                                                                           + Environment.NewLine + Environment.NewLine + "Plan Start Date:" + PlannedStartTime + "Plan Finish Date:" + PlannedFinishTime + Environment.NewLine + Environment.NewLine
                                                                           + "DefaultStartTime:" + DefaultStartTime + Environment.NewLine + "DefaultEndTime:" + DefaultEndTime;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Check whether the task has started in eService Tech
        /// </summary>
        /// <param name="strCompanyName"></param>
        /// <param name="strServiceOrder"></param>
        /// <param name="ServiceSegment"></param>
        /// <param name="LineNumber"></param>
        /// <param name="strOldServiceEngineer"></param>
        /// <param name="strNewServiceEngineer"></param>
        /// <param name="PlannedStartTime"></param>
        /// <param name="PlannedFinishTime"></param>
        /// <param name="AssignmentDuration"></param>        
        /// <returns></returns>
        public DataSet eTechStartStopTaskStarted(string strCompanyName, string strServiceOrder, int ServiceSegment, int LineNumber, string strOldServiceEngineer, string strNewServiceEngineer, DateTime PlannedStartTime, DateTime PlannedFinishTime, double AssignmentDuration)
        {
            // Runs the same eServiceTech check as eServiceTechCheckTaskStarted but returns a
            // DataSet containing a "StartStop" table instead of an int. On a 0 result it fetches
            // BAAN labor data for the segment and marks whether any rows came back.
            string methodName = className + ".eTechStartStopTaskStarted";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            // Holds the raw eServiceTech scalar; it reaches the caller only through the "start"
            // row.
            int result = 0;
            // Starts as an empty DataSet; the zero branch replaces it with the labor-data result,
            // while the non-zero branch keeps it empty apart from the StartStop table.
            DataSet startStopData = new DataSet();
            DbCommand DBCommand = null;

            // The StartStop table gets at most one row: an int Result and a string Action of
            // either "start" or "stop".
            DataTable dt = new DataTable("StartStop");
            dt.Columns.Add("Result", typeof(int));
            dt.Columns.Add("Action", typeof(string));

            try
            {
                // Needs a web session; the lookup is inside the try, so a missing context is
                // logged and rethrown.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                           + "Company:" + strCompanyName + System.Environment.NewLine
                                                                           + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                           + "SOS:" + ServiceSegment + System.Environment.NewLine
                                                                           + "LineNumber:" + LineNumber + System.Environment.NewLine
                                                                           + "Old Service Engineer:" + strOldServiceEngineer + System.Environment.NewLine
                                                                           + "New Service Engineer:" + strNewServiceEngineer + System.Environment.NewLine
                                                                           + "Plan Start Date:" + PlannedStartTime + System.Environment.NewLine + "Plan Finish Date:" + PlannedFinishTime + System.Environment.NewLine
                                                                           + "Assignment Duration:" + AssignmentDuration;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                Database db = DatabaseFactory.CreateDatabase(eServiceConstants.ESERVICETECH_CONNECTION_STRING);
                string sqlCommand = LocalDBProperties.SP_CHECKTASKSTARTED;

                DBCommand = db.GetStoredProcCommand(sqlCommand);
                db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                db.AddInParameter(DBCommand, DBProperties.PARAM_LINENUMBER, DbType.Int32, LineNumber);
                db.AddInParameter(DBCommand, DBProperties.PARAM_OLDSERVICEENGINEER, DbType.String, strOldServiceEngineer);
                db.AddInParameter(DBCommand, DBProperties.PARAM_NEWSERVICEENGINEER, DbType.String, strNewServiceEngineer);
                // Invariant "MM/dd/yyyy HH:mm:ss" strings, identical to those sent by
                // eServiceTechCheckTaskStarted, so both methods ask eServiceTech the same
                // question.
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                db.AddInParameter(DBCommand, DBProperties.PARAM_ASSIGNMENTDURATION, DbType.Double, AssignmentDuration);

                // A null scalar converts to 0 and so leads into the labor-data branch.
                result = Convert.ToInt32(db.ExecuteScalar(DBCommand));

                // Worked cases: eServiceTech returns 3, giving a DataSet whose only table is
                // StartStop with the row (3, "start"); eServiceTech returns 0 and the labor query
                // returns one table with 2 rows, giving that labor table at index 0 and StartStop
                // at index 1 with the row (1, "stop").
                if (result == 0)
                {
                    // Task doesn't start in eServiceTech: Check whether the Line is last stop from eService
                    db = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
                    // The labor-data procedure takes company, order, segment, old engineer and
                    // planned times; line number, new engineer and duration are not sent.
                    sqlCommand = DBProperties.SP_GETLABORDATA;

                    // Reassigning DBCommand here means the finally block closes the BAAN command's
                    // connection.
                    DBCommand = db.GetStoredProcCommand(sqlCommand);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_COMPANYNAME, DbType.String, strCompanyName);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICEORDER, DbType.String, strServiceOrder);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_SERVICESEGMENT, DbType.Int32, ServiceSegment);
                    db.AddInParameter(DBCommand, DBProperties.PARAM_OLDSERVICEENGINEER, DbType.String, strOldServiceEngineer);
                    // Current-culture default time strings for BAAN, as in the other BAAN calls in
                    // this class.
                    db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDSTARTTIME, DbType.String, PlannedStartTime.ToString());
                    db.AddInParameter(DBCommand, DBProperties.PARAM_PLANNEDFINISHTIME, DbType.String, PlannedFinishTime.ToString());

                    // The labor tables come first in the returned DataSet; BDEForStopOrders reads
                    // its first table, so a caller can pass this result on for the "stop" case.
                    startStopData = db.ExecuteDataSet(DBCommand);

                    // If the procedure returns no tables at all, no row is added, but the empty
                    // StartStop table is still appended below, so callers must allow for a
                    // StartStop table with no rows.
                    if (startStopData.Tables.Count > 0)
                    {
                        if (startStopData.Tables[0].Rows.Count > 0)
                        {
                            // The Result is 1 whenever at least one labor row exists, whatever the
                            // row count, e.g. 5 rows still give 1.
                            dt.Rows.Add(new object[] { 1, "stop" });
                        }
                        else
                        {
                            // Zero labor rows give Result 0 with Action "stop", so Action alone
                            // does not tell whether labor data exists.
                            dt.Rows.Add(new object[] { 0, "stop" });
                        }
                    }
                    // AcceptChanges marks the new row Unchanged, so the table does not show as
                    // newly added if it is later handed to a data adapter.
                    dt.AcceptChanges();
                    // Appended after the labor tables, so its index depends on how many tables the
                    // procedure returned; looking it up by the name "StartStop" works in both
                    // branches.
                    startStopData.Tables.Add(dt);

                }
                else
                {
                    // A non-zero result is stored unchanged with Action "start", and StartStop is
                    // then the only table in the DataSet.
                    dt.Rows.Add(new object[] { result, "start" });
                    dt.AcceptChanges();
                    startStopData.Tables.Add(dt);
                }




                if (traceLogEnabled)
                {
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }

            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                               + "Company:" + strCompanyName + System.Environment.NewLine
                                                                               + "SO:" + strServiceOrder + System.Environment.NewLine
                                                                               + "SOS:" + ServiceSegment + System.Environment.NewLine
                                                                               + "LineNumber:" + LineNumber + System.Environment.NewLine
                                                                               + "Old Service Engineer:" + strOldServiceEngineer + System.Environment.NewLine
                                                                               + "New Service Engineer:" + strNewServiceEngineer + System.Environment.NewLine
                                                                               + "Plan Start Date:" + PlannedStartTime + System.Environment.NewLine + "Plan Finish Date:" + PlannedFinishTime + System.Environment.NewLine
                                                                               + "Assignment Duration:" + AssignmentDuration;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
                throw;
            }
            finally
            {
                if (DBCommand.Connection.State == ConnectionState.Open)
                {
                    DBCommand.Connection.Close();
                }
            }
            // Always a non-null DataSet holding a StartStop table unless an exception was thrown.
            return startStopData;
        }

        /// <summary>
        /// For each row in the first table of dsStopData, builds a labor-entry request with two
        /// data lines and sends it to the labor-entry web service; no database is touched and
        /// nothing is returned.
        /// </summary>
        public void BDEForStopOrders(DataSet dsStopData, string company, string createdBy, DateTime defEstStartime, DateTime defEstEndtime)
        {
            string methodName = className + ".BDEForStopOrders";
            string methodParams = string.Empty;
            string resUserName = string.Empty;
            try
            {
                // Needs a web session; a missing context is caught by the catch block below.
                resUserName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool traceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(resUserName, LoggingConstants.CALL_FROM_TR);
                if (traceLogEnabled)
                {
                    methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                                + "Company:" + company + System.Environment.NewLine
                                                                + "CreatedBy:" + createdBy + System.Environment.NewLine
                                                                + "DefStartime:" + defEstStartime + System.Environment.NewLine
                                                                + "DefEndime:" + defEstEndtime;
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_START, source, methodParams, "", "", "", "");
                }
                // Service client whose company activation and Url are set before any request is
                // sent in the loop.
                AddEditDeleteService BDE = new AddEditDeleteService();
                var activationType = new ActivationType();
                // The company string must parse as a 32-bit integer; "100" works, while a value
                // such as "A1" raises FormatException, which is caught below and stops the method
                // before any request is sent.
                activationType.company = Convert.ToInt32(company);
                activationType.companySpecified = true;
                BDE.Activation = activationType;

                // A company-specific setting takes precedence: company "100" first looks up
                // "LaborEntry_100" and only falls back to "LaborEntry" when that key is absent.
                if (ConfigurationManager.AppSettings["LaborEntry_" + company] != null)
                {
                    BDE.Url = ConfigurationManager.AppSettings["LaborEntry_" + company];
                }
                else
                {
                    BDE.Url = ConfigurationManager.AppSettings["LaborEntry"];
                }

                // A null DataSet, one with no tables or one whose first table is empty skips the
                // loop, and only the end trace entry is written.
                if (dsStopData != null && dsStopData.Tables.Count > 0 && dsStopData.Tables[0].Rows.Count > 0)
                {
                    // One web-service call per row; an exception partway through ends the loop, so
                    // requests for earlier rows have already been sent while later rows are not.
                    for (int i = 0; i < dsStopData.Tables[0].Rows.Count; i++)
                    {
                        // Each row's request and its first line (the edit of the earlier entry) carry "2", its second line "1".
                        string actionFlage = "2";
                        addEditDeleteLaborEntryRequestTypeAddEditDelete[] addEditDelete = new addEditDeleteLaborEntryRequestTypeAddEditDelete[1];

                        var reqEstimateComponentType = new addEditDeleteLaborEntryRequestType();
                        var resEstimateComponentType = new addEditDeleteLaborEntryResponseType();

                        // Element 0 carries the request-level action flag and the two data lines
                        // built below.
                        addEditDelete = new addEditDeleteLaborEntryRequestTypeAddEditDelete[2];
                        addEditDelete[0] = new addEditDeleteLaborEntryRequestTypeAddEditDelete();
                        addEditDelete[0].AddEditDeleteData = new addEditDeleteLaborEntryRequestTypeAddEditDeleteAddEditDeleteData[2];
                        // The request-level flag takes the initial value of actionFlage, before it
                        // is switched.
                        addEditDelete[0].actionFlag = actionFlage;

                        addEditDelete[0].AddEditDeleteData[0] = new addEditDeleteLaborEntryRequestTypeAddEditDeleteAddEditDeleteData();

                        // The first data line carries only the sequence, reason text and reference
                        // code from the row; the full entry details go on the second line.
                        addEditDelete[0].AddEditDeleteData[0].sequence = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_seqn"]);
                        addEditDelete[0].AddEditDeleteData[0].editedReason = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_rtxt"]);
                        addEditDelete[0].AddEditDeleteData[0].eServiceTechRef = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_rcod"]); ;
                        addEditDelete[0].AddEditDeleteData[0].actionFlagLine = actionFlage;
                        // Switching the variable after the first line is what gives the second
                        // line a different flag from the first line and the request.
                        actionFlage = "1";

                        addEditDelete[0].AddEditDeleteData[1] = new addEditDeleteLaborEntryRequestTypeAddEditDeleteAddEditDeleteData();

                        addEditDelete[0].AddEditDeleteData[1].componentCode = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_cocl"]);
                        // Names of 16 or more characters are cut to their first 15, e.g. a
                        // 20-character name keeps characters 1 to 15; names of up to 15 characters
                        // pass unchanged.
                        if (createdBy.Length >= 16)
                        {
                            addEditDelete[0].AddEditDeleteData[1].createdBy = createdBy.Substring(0, 15);
                        }
                        else
                        {
                            addEditDelete[0].AddEditDeleteData[1].createdBy = createdBy;

                        }
                        addEditDelete[0].AddEditDeleteData[1].editedReason = "";
                        addEditDelete[0].AddEditDeleteData[1].eServiceTechRef = "";
                        addEditDelete[0].AddEditDeleteData[1].actionFlagLine = actionFlage;
                        addEditDelete[0].AddEditDeleteData[1].employee = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_emno"]);
                        addEditDelete[0].AddEditDeleteData[1].employeeForeman = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_efrm"]);

                        DateTime dt = Convert.ToDateTime(dsStopData.Tables[0].Rows[i]["t_etim"]);
                        // The custom format puts the day first and ends in a literal "00" for
                        // seconds, so an end time of 14:07:45 is sent with minutes 07 and seconds
                        // 00; the other row times below use the same layout.
                        addEditDelete[0].AddEditDeleteData[1].endTime = dt.ToString("dd-MM-yyyy HH:mm:00");

                        addEditDelete[0].AddEditDeleteData[1].eServiceTechRef = "";
                        addEditDelete[0].AddEditDeleteData[1].estimatedHours = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_ehrs"]);
                        addEditDelete[0].AddEditDeleteData[1].hourlyLaborType = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_chlt"]);
                        addEditDelete[0].AddEditDeleteData[1].lino = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_lino"]);

                        // Row columns are copied through Convert.ToString, so a database NULL
                        // becomes an empty string in the request.
                        addEditDelete[0].AddEditDeleteData[1].manipulatedEntry = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_maet"]);
                        addEditDelete[0].AddEditDeleteData[1].mDept = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_cwoc"]);
                        addEditDelete[0].AddEditDeleteData[1].orderForeman = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_ofrm"]);
                        addEditDelete[0].AddEditDeleteData[1].parentSeq = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_pseq"]);

                        DateTime retm = Convert.ToDateTime(dsStopData.Tables[0].Rows[i]["t_retm"]);
                        // Rounded end and start times use the same zero-seconds layout as the raw
                        // times.
                        addEditDelete[0].AddEditDeleteData[1].roundedEndTime = retm.ToString("dd-MM-yyyy HH:mm:00");

                        addEditDelete[0].AddEditDeleteData[1].roundedHours = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_rhrs"]);

                        DateTime rstm = Convert.ToDateTime(dsStopData.Tables[0].Rows[i]["t_rstm"]);
                        addEditDelete[0].AddEditDeleteData[1].roundedStartTime = rstm.ToString("dd-MM-yyyy HH:mm:00");

                        // Scheduled start and end come from the method's arguments, so every row
                        // in the batch gets the same scheduled window rather than a value from its
                        // own row.
                        addEditDelete[0].AddEditDeleteData[1].scheduledEndTime = defEstEndtime.ToString("dd-MM-yyyy HH:mm:00");
                        addEditDelete[0].AddEditDeleteData[1].scheduledStartTime = defEstStartime.ToString("dd-MM-yyyy HH:mm:00");

                        addEditDelete[0].AddEditDeleteData[1].segmentNo = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_acln"]);
                        addEditDelete[0].AddEditDeleteData[1].sequence = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_seqn"]);
                        addEditDelete[0].AddEditDeleteData[1].serviceOrder = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_orno"]);
                        addEditDelete[0].AddEditDeleteData[1].shift = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_shft"]);

                        // This local, scoped to the loop body, hides the class's source field
                        // there; the log calls after the loop still use the field's value.
                        var source = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_afrm"]) + " - eScheduler";

                        // Values longer than 50 characters are cut to their first 49, e.g. a
                        // 60-character value keeps 49; a value of exactly 50 characters passes
                        // unchanged.
                        if (source.Length > 50)
                        {
                            addEditDelete[0].AddEditDeleteData[1].source = source.Substring(0, 49);
                        }
                        else
                        {
                            addEditDelete[0].AddEditDeleteData[1].source = source;
                        }


                        // Start time is converted from the row and sent in the same zero-seconds
                        // layout as the end time.
                        DateTime stm = Convert.ToDateTime(dsStopData.Tables[0].Rows[i]["t_stim"]);
                        addEditDelete[0].AddEditDeleteData[1].startTime = stm.ToString("dd-MM-yyyy HH:mm:00");

                        addEditDelete[0].AddEditDeleteData[1].status = "";
                        addEditDelete[0].AddEditDeleteData[1].task = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_ctsk"]);
                        addEditDelete[0].AddEditDeleteData[1].time = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_hurs"]);
                        addEditDelete[0].AddEditDeleteData[1].timeLoginID = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_tkid"]);
                        addEditDelete[0].AddEditDeleteData[1].timeZone = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_tzon"]);

                        // The work date is also sent with a time part in the same layout.
                        DateTime workDate = Convert.ToDateTime(dsStopData.Tables[0].Rows[i]["t_wdat"]);
                        addEditDelete[0].AddEditDeleteData[1].workDate = workDate.ToString("dd-MM-yyyy HH:mm:00");

                        addEditDelete[0].AddEditDeleteData[1].lino = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_lino"]);
                        // prcPresent is set to "1" for every row, alongside the five prc values
                        // copied from the row.
                        addEditDelete[0].AddEditDeleteData[1].prcPresent = "1";
                        addEditDelete[0].AddEditDeleteData[1].prc1 = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_prc1"]);
                        addEditDelete[0].AddEditDeleteData[1].prc2 = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_prc2"]);
                        addEditDelete[0].AddEditDeleteData[1].prc3 = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_prc3"]);
                        addEditDelete[0].AddEditDeleteData[1].prc4 = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_prc4"]);
                        addEditDelete[0].AddEditDeleteData[1].prc5 = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_prc5"]);
                        addEditDelete[0].AddEditDeleteData[1].day = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_day"]);
                        addEditDelete[0].AddEditDeleteData[1].field = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_fild"]);
                        addEditDelete[0].AddEditDeleteData[1].leadHand = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_ledh"]);
                        addEditDelete[0].AddEditDeleteData[1].confinedSpace = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_cons"]);
                        addEditDelete[0].AddEditDeleteData[1].incidentFree = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_incf"]);
                        addEditDelete[0].AddEditDeleteData[1].travel = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_trvl"]);
                        addEditDelete[0].AddEditDeleteData[1].chargeHand = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_crgh"]);
                        addEditDelete[0].AddEditDeleteData[1].injuryFree = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_injf"]);
                        addEditDelete[0].AddEditDeleteData[1].fieldWithCustSupp = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_fwct"]);
                        addEditDelete[0].AddEditDeleteData[1].distanceTravelled = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_dtrv"]);
                        addEditDelete[0].AddEditDeleteData[1].distanceTravelledUnit = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_dtru"]);
                        addEditDelete[0].AddEditDeleteData[1].perDiem = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_pdim"]);
                        addEditDelete[0].AddEditDeleteData[1].leaveOutAllow = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_loal"]);
                        addEditDelete[0].AddEditDeleteData[1].firstAid = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_faid"]);
                        addEditDelete[0].AddEditDeleteData[1].injuryComments = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_injt"]);
                        addEditDelete[0].AddEditDeleteData[1].incidentComments = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_inct"]);
                        addEditDelete[0].AddEditDeleteData[1].bankedTime = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_btim"]);
                        addEditDelete[0].AddEditDeleteData[1].painter = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_pant"]);
                        addEditDelete[0].AddEditDeleteData[1].toolCrib = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_tcrb"]);
                        addEditDelete[0].AddEditDeleteData[1].warehouse = Convert.ToString(dsStopData.Tables[0].Rows[i]["t_whrs"]);

                        // The request is filled only after both data lines are complete, then sent
                        // before the next row is read.
                        reqEstimateComponentType.DataArea = addEditDelete;
                        // The call is synchronous, so rows are sent one after another in table
                        // order.
                        var resdata = BDE.addEditDeleteLaborEntry(reqEstimateComponentType);
                    }
                }
                if (traceLogEnabled)
                {
                    // The end entry uses the class's source field, since the loop-scoped local is
                    // out of scope here.
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_END, source);
                }
            }

            catch (Exception ex)
            {
                // Unlike the other methods, this catch only logs and does not rethrow, so the
                // caller gets no exception when a row, the company parse or the service call
                // fails.
                if (LogUtility.EnableExceptionLog)
                {
                    if (methodParams == string.Empty)
                    {
                        methodParams = "Parameters - Username: " + resUserName + System.Environment.NewLine
                                                            + "Company:" + company + System.Environment.NewLine
                                                            + "CreatedBy:" + createdBy + System.Environment.NewLine
                                                            + "DefStartime:" + defEstStartime + System.Environment.NewLine
                                                            + "DefEndime:" + defEstEndtime;
                    }
                    string strExceptionData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(resUserName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodParams, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), strExceptionData);
                }
            }
        }
        #endregion METHODS
    }
}
