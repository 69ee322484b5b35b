/*
 * Business-layer entry points for service employee data. Each public method reads the current user
 * from the ASP.NET session and writes start and end trace entries when logging is on for that
 * user. It then hands the lookup or insert to ServiceEmployeeDAL, and the map view also calls
 * ResourceAllocationBoardManager. On any exception it writes an exception entry and rethrows. The
 * methods share no instance state beyond the two naming fields, so they can be called in any
 * order. Only the map-view fetch reshapes data, joining location rows to employee and
 * service-order rows to build ServiceEmployeeMap objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using eInfra.Logging;
using eService.eScheduler;
namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Keeps no data between calls, and every method creates its own DAL object, so one instance
    /// can serve any number of calls.
    /// </summary>
    public class ServiceEmployeeManager
    {
        /// <summary>
        /// Prefix for the method names written to the log, giving names such as
        /// ServiceEmployeeManager.FetchServiceAssignment.
        /// </summary>
        private string className = "ServiceEmployeeManager";
        /// <summary>
        /// Passed as the source argument of every log entry this class writes.
        /// </summary>
        private readonly string source = "BAL";
        /// <summary>
        /// Returns the ServiceEmployee built by ServiceEmployeeDAL.GetServiceEmployeeDetails for
        /// one company and employee number, passing empty strings for the DAL's last two arguments.
        /// The DAL result reaches the caller as is; this method only adds logging.
        /// </summary>
        public ServiceEmployee FetchServiceEmployeeDetails(string CompanyName, string EmpNo)
        {
            string methodName = className + ".FetchServiceEmployeeDetails";
            string parameterDetail = string.Empty;
            // Starts empty so the catch block still has a value to log if reading the session
            // fails.
            string userId = string.Empty;
            ServiceEmployee objServiceEmployee = null;
            try
            {
                // Needs a live HttpContext with session state. A missing CURRENT_USER entry
                // becomes an empty string through Convert.ToString rather than null.
                userId = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                // Evaluated once, so the start and end entries are either both written or both
                // skipped. Because && short-circuits, the per-user check runs only when global
                // logging is on.
                bool log = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
                if (log)
                {
                    parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo;
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_START, source, parameterDetail, "", "", "", "");
                }

                ServiceEmployeeDAL objServiceEmployeeDAL = new ServiceEmployeeDAL();
                objServiceEmployee = new ServiceEmployee();
                objServiceEmployee = objServiceEmployeeDAL.GetServiceEmployeeDetails(CompanyName, EmpNo,"","");
                
                if (log)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // parameterDetail is only filled on the trace path, so it is rebuilt here.
                    // This way the exception entry carries the parameters even when trace logging
                    // was off.
                    if (parameterDetail == string.Empty)
                    {
                        parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo;
                    }
                    string serializedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterDetail, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }
                // A bare throw keeps the original stack trace, so the caller still gets the DAL
                // failure; logging never swallows the error.
                throw;
            }
            return objServiceEmployee;
        }
        /// <summary>
        /// Builds one ServiceEmployeeMap for each location row whose employee also has a detail
        /// row. Each entry carries coordinates, last update time, names, service center, foreman
        /// and assigned service-order segments.
        /// </summary>
        public ServiceEmployeeMap[] FetchServiceEmployeeDetailsMapView(string CompanyName, string EmpList)
        {
            string methodName = className + ".FetchServiceEmployeeDetailsMapView";
            string parameterDetail = string.Empty;
            string userId = string.Empty;
            DataSet dsEmployeeDetails = new DataSet();
            DataSet dsEmployeeLocations = new DataSet();
            // Stays null unless both lookups return rows, so callers must handle null as well as
            // an empty array.
            ServiceEmployeeMap[] objServiceEmployeeMap = null;
            try
            {
                userId = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool log = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
                if (log)
                {
                    parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp List:" + EmpList;
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_START, source, parameterDetail, "", "", "", "");
                }
                ServiceEmployeeDAL objServiceEmployeeDAL = new ServiceEmployeeDAL();
                ResourceAllocationBoardManager objResourceAllocationBoardManager = new ResourceAllocationBoardManager();
                // The location rows drive the output: one slot is reserved per location row, not
                // per detail row.
                dsEmployeeLocations = objResourceAllocationBoardManager.GetEmployeeLocations(CompanyName, EmpList);
                // The code reads employee rows from the first table of this set and segment rows
                // from the second, matching both on EmpNo.
                dsEmployeeDetails = objServiceEmployeeDAL.FetchServiceEmployeeDetailsMapView(CompanyName, EmpList);

                // If either set has no rows, the whole mapping is skipped and the method returns
                // null.
                if (dsEmployeeLocations != null && dsEmployeeLocations.Tables.Count > 0 && dsEmployeeLocations.Tables[0].Rows.Count > 0 &&
                    dsEmployeeDetails != null && dsEmployeeDetails.Tables.Count > 0 && dsEmployeeDetails.Tables[0].Rows.Count > 0)
                {
                    // count tracks the filled slots, and the array is cut down to count after the
                    // loop.
                    objServiceEmployeeMap = new ServiceEmployeeMap[dsEmployeeLocations.Tables[0].Rows.Count];
                    int count = 0;
                    foreach (DataRow dr in dsEmployeeLocations.Tables[0].Rows)
                    {
                        // When no detail row matches, this slot is created but count is not
                        // advanced, so the next location row overwrites it. Example: with three
                        // location rows where the second has no match, the third employee lands in
                        // slot 1 and count ends at 2.
                        objServiceEmployeeMap[count] = new ServiceEmployeeMap();
                        objServiceEmployeeMap[count].Latitude = Convert.ToDouble(dr["Latitude"]);
                        objServiceEmployeeMap[count].Longitude = Convert.ToDouble(dr["Longitude"]);
                        // Null, DBNull (whose ToString is empty) and empty values give an empty
                        // string. Otherwise the time goes through UserTimeZone.ToLocalTime and is
                        // formatted as a two-digit day, short month name, four-digit year and
                        // 12-hour time with an AM or PM designator.
                        objServiceEmployeeMap[count].LastUpdatedOn = dr["ModifiedOn"] != null && dr["ModifiedOn"].ToString() != string.Empty ? UserTimeZone.ToLocalTime(Convert.ToDateTime(dr["ModifiedOn"])).ToString("dd-MMM-yyyy hh:mm tt") : string.Empty;
                        // Single quotes are doubled so a code such as O'Neil stays a valid
                        // DataTable filter literal. If no detail row matches, that employee is
                        // skipped and left off the map.
                        var rows = dsEmployeeDetails.Tables[0].Select(" EmpNo ='" + dr["EmployeeCode"].ToString().Replace("'", "''") + "'").ToArray();
                        if (rows.Length == 0)
                        {
                            continue;
                        }

                        // If several detail rows share the EmpNo, only the first is used. The code
                        // is trimmed here, but the other fields are copied as stored.
                        objServiceEmployeeMap[count].EmployeeCode = rows[0]["EmpNo"].ToString().Trim();
                        objServiceEmployeeMap[count].ServiceEmployeeName1 = rows[0]["EmployeeName1"].ToString();
                        objServiceEmployeeMap[count].ServiceEmployeeName2 = rows[0]["EmployeeName2"].ToString();
                        objServiceEmployeeMap[count].ServiceCenter = rows[0]["ServiceCenter"].ToString();
                        objServiceEmployeeMap[count].ServiceCenterDesc = rows[0]["ServiceCenterDesc"].ToString();
                        objServiceEmployeeMap[count].Foreman = rows[0]["Foreman"].ToString();
                        objServiceEmployeeMap[count].FormanName = rows[0]["ForemanName"].ToString();
                        // Segment rows are optional; when the second table has no rows,
                        // ServiceOrderList is never assigned on any entry.
                        if (dsEmployeeDetails.Tables[1] != null && dsEmployeeDetails.Tables[1].Rows.Count > 0)
                        {
                            // Matches on the location row's EmployeeCode, not the trimmed EmpNo
                            // above. A segment is found only when its EmpNo equals that code
                            // exactly as stored.
                            var drServiceOrderDetails = dsEmployeeDetails.Tables[1].Select(" EmpNo ='" + dr["EmployeeCode"].ToString().Replace("'", "''") + "'").ToArray();
                            if (drServiceOrderDetails != null && drServiceOrderDetails.Length > 0)
                            {
                                // One element per matching segment row, and soRowCount advances on
                                // every pass, so this array ends fully filled.
                                ServiceOrderSegmentMap[] objServiceOrderSegmentMap = new ServiceOrderSegmentMap[drServiceOrderDetails.Length];
                                int soRowCount = 0;
                                foreach (DataRow drSO in drServiceOrderDetails)
                                {
                                    objServiceOrderSegmentMap[soRowCount] = new ServiceOrderSegmentMap();
                                    objServiceOrderSegmentMap[soRowCount].ServiceOrderNumber = drSO["ServiceOrderNo"].ToString();
                                    objServiceOrderSegmentMap[soRowCount].ServiceOrderSegmentNumber = Convert.ToInt32(drSO["ServiceSegmentNo"]);
                                    // Planned start and finish get the same time-zone conversion
                                    // and format as LastUpdatedOn.
                                    objServiceOrderSegmentMap[soRowCount].StartTime = UserTimeZone.ToLocalTime(Convert.ToDateTime(drSO["PlanStartTime"])).ToString("dd-MMM-yyyy hh:mm tt");
                                    objServiceOrderSegmentMap[soRowCount].EndTime = UserTimeZone.ToLocalTime(Convert.ToDateTime(drSO["PlanFinishTime"])).ToString("dd-MMM-yyyy hh:mm tt");
                                    objServiceOrderSegmentMap[soRowCount].CustomerName = drSO["CustomerName"].ToString();
                                    objServiceOrderSegmentMap[soRowCount].Status = drSO["SegmentStatus"].ToString();
                                    
                                   // Each part is added only when it is neither DBNull nor empty,
                                   // trimmed and followed by a comma. The order is WorkAddr1,
                                   // WorkAptNum, WorkCounty, WorkCity, WorkState, WorkZip,
                                   // WorkCntry, WorkArea. Example: WorkAddr1 " A " and WorkCity
                                   // "B", with all other parts empty, give "A,B," with the
                                   // trailing comma kept. A row with every part empty gives an
                                   // empty string.
                                   System.Text.StringBuilder strAddress = new System.Text.StringBuilder();
                                    if (drSO["WorkAddr1"] != DBNull.Value && !drSO["WorkAddr1"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkAddr1"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkAptNum"] != DBNull.Value && !drSO["WorkAptNum"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkAptNum"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkCounty"] != DBNull.Value && !drSO["WorkCounty"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkCounty"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkCity"] != DBNull.Value && !drSO["WorkCity"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkCity"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkState"] != DBNull.Value && !drSO["WorkState"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkState"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkZip"] != DBNull.Value && !drSO["WorkZip"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkZip"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkCntry"] != DBNull.Value && !drSO["WorkCntry"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkCntry"].ToString().Trim() + ",");
                                    }
                                    if (drSO["WorkArea"] != DBNull.Value && !drSO["WorkArea"].ToString().Equals(""))
                                    {
                                        strAddress.Append(drSO["WorkArea"].ToString().Trim() + ",");
                                    }
                                    objServiceOrderSegmentMap[soRowCount].WorksiteAddress = strAddress.ToString();
                                    soRowCount++;
                                }
                                // Assigned only when at least one segment matched this employee.
                                objServiceEmployeeMap[count].ServiceOrderList = objServiceOrderSegmentMap;
                            }
                        }
                        // Reached only by entries that found a detail row, so count equals the
                        // number of employees kept.
                        count++;
                    }
                    // Drops the unused tail slots. If no location row found a detail row, the
                    // result is an empty array rather than null.
                    Array.Resize(ref objServiceEmployeeMap, count);
                }
                if (log)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    // Same rebuild as in the other methods, so the exception entry names the
                    // company and employee list even without trace logging.
                    if (parameterDetail == string.Empty)
                    {
                        parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp List:" + EmpList;
                    }
                    string serializedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterDetail, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }
                throw;
            }
            return objServiceEmployeeMap;
        }

        /// <summary>
        /// Passes one employee's latitude and longitude to
        /// ServiceEmployeeDAL.InsertServiceEmployeeDetailsMapView, wrapped in the same start, end
        /// and exception logging. Nothing is returned, so a failure shows up only as the rethrown
        /// exception.
        /// </summary>
        public void InsertServiceEmployeeDetailsMapView(string CompanyName, string EmpNo, double Latitude, double Longitude)
        {
            string methodName = className + ".InsertServiceEmployeeDetailsMapView";
            string parameterDetail = string.Empty;
            string userId = string.Empty;
            try
            {
                userId = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool log = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
                if (log)
                {
                    // The doubles are joined into the text with their default string formatting
                    // for the current culture.
                    parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo + Environment.NewLine + "Latitude" + Latitude + Environment.NewLine + "Longitude:" + Longitude;
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_START, source, parameterDetail, "", "", "", "");
                }

                ServiceEmployeeDAL objServiceEmployeeDAL = new ServiceEmployeeDAL();
                ServiceEmployee objServiceEmployee = new ServiceEmployee();
                objServiceEmployeeDAL.InsertServiceEmployeeDetailsMapView(CompanyName, EmpNo, Latitude, Longitude);

                if (log)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parameterDetail == string.Empty)
                    {
                        parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo + Environment.NewLine + "Latitude" + Latitude + Environment.NewLine + "Longitude:" + Longitude;
                    }
                    string serializedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterDetail, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }
                throw;
            }
        }

        /// <summary>
        /// Returns the skills table from ServiceEmployeeDAL.GetServiceEmployeeSkills as the DAL
        /// gives it, so a null from the DAL reaches the caller as null.
        /// </summary>
        public DataTable FetchServiceEmployeeSkills(string CompanyName, string EmpNo)
        {
            string methodName = className + ".FetchServiceEmployeeSkills";
            string parameterDetail = string.Empty;
            string userId = string.Empty;
            DataTable objEmployees = null;
            try
            {
                userId = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool log = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
                if (log)
                {
                    parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo;
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_START, source, parameterDetail, "", "", "", "");
                }
                ServiceEmployeeDAL objServiceEmployeeDAL = new ServiceEmployeeDAL();
                objEmployees = new DataTable();
                objEmployees = objServiceEmployeeDAL.GetServiceEmployeeSkills(CompanyName, EmpNo);
                if (log)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parameterDetail == string.Empty)
                    {
                        parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo;
                    }
                    string serializedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterDetail, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }
                throw;
            }
            return objEmployees;
        }
        /// <summary>
        /// Same wrapper pattern as FetchServiceEmployeeSkills, returning the table from
        /// ServiceEmployeeDAL.GetServiceAssignments unchanged. The local is named dtSkillLevel but
        /// holds whatever that call returns.
        /// </summary>
        public DataTable FetchServiceAssignment(string CompanyName, string EmpNo)
        {
            string methodName = className + ".FetchServiceAssignment";
            string parameterDetail = string.Empty;
            string userId = string.Empty;
            DataTable dtSkillLevel = null;
            try
            {
                userId = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                bool log = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userId, LoggingConstants.CALL_FROM_TR);
                if (log)
                {
                    parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo;
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_START, source, parameterDetail, "", "", "", "");
                }
                ServiceEmployeeDAL objServiceEmployeeDAL = new ServiceEmployeeDAL();
                dtSkillLevel = new DataTable();
                dtSkillLevel = objServiceEmployeeDAL.GetServiceAssignments(CompanyName, EmpNo);
                if (log)
                {
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_END, source, "", "", "", "", "");
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    if (parameterDetail == string.Empty)
                    {
                        parameterDetail = "Parameters - Username: " + userId + Environment.NewLine + "Company:" + CompanyName + Environment.NewLine + "Emp No:" + EmpNo;
                    }
                    string serializedData = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(userId), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterDetail, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
                }
                throw;
            }
            return dtSkillLevel;
        }
    }
}
