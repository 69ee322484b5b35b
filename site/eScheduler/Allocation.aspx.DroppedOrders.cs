using System;
using System.Data;
using System.Linq;
using MELNELIN.eService.eScheduler;
using eInfra.Logging;

/// <summary>
/// The grid of the technician's assignments without allocation by shift, the placing of a dropped order, and the
/// first working day on or after a date.
/// </summary>
public partial class eScheduler_Allocation1
{
    /// <summary>
    /// The grid table (columns as GetAllocationWithinShift builds them) of the technician's assignments in objDS.
    /// </summary>
    private DataTable GetData()
    {
        methodName = className + ".GetData";
        try
        {
            currentUser = Convert.ToString(Session["CURRENT_USER"]);
            if (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR))
            {
                LogUtility.AddLogDetails(currentUser, methodName, LoggingConstants.MSG_METHOD_START, source, "Parameters - Username: " + currentUser, "", "", "", "");
            }
            DataTable dt = NewAllocationTable();
            if (objDS == null && Session["AssignmentsforMechanic"] != null)
            {
                objDS = (DataSet)Session["AssignmentsforMechanic"];
            }
            if (objDS != null && objDS.Tables.Count > 0)
            {
                foreach (DataRow dr in objDS.Tables[0].Rows)
                {
                    if (dr["start_datetime"] != DBNull.Value && dr["end_datetime"] != DBNull.Value)
                    {
                        AddAllocationRow(dt, dr);
                    }
                }
            }
            Session["AllAssignment"] = dt;
            return dt;
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                LogUtility.AddLogDetails(currentUser, methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, "Parameters - Username: " + currentUser, "",
                    Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), LogUtility.GetSerializedData(ex));
            }
            throw;
        }
    }

    /// <summary>
    /// Places rem_est_hours of a dropped segment into the free time of the technician's shifts from the given day on
    /// (RecursivAllocateAllOrderbystartendtime), and adds one grid row per part to Session["AllAssignment"]: a new
    /// allocation ("today"), or, for an assignment dragged from the board (InternalDrop), its moved line ("changed").
    /// The search for the next order of the drop reads objDS, which then holds the placed parts too (session's stays as it is).
    /// </summary>
    private void RecursiveAllocationsByOrder(string serviceOrder, string serviceOrderSegment, DateTime startDateOfAllocation, string backOrder)
    {
        methodName = className + ".RecursiveAllocationsByOrder";
        string parameters = "Parameters - Username: " + currentUser + " SO: " + serviceOrder + " SOS: " + serviceOrderSegment + " Start: " + startDateOfAllocation + " BackOrder: " + backOrder;
        try
        {
            if (LogUtility.EnableLog && LogUtility.GetUserForTraceLog(currentUser, LoggingConstants.CALL_FROM_TR))
            {
                LogUtility.AddLogDetails(currentUser, methodName, LoggingConstants.MSG_METHOD_START, source, parameters, "", "", "", "");
            }
            objlistSplitAllocationsDetails.Clear();
            RecursivAllocateAllOrderbystartendtime(startDateOfAllocation.Date, rem_est_hours);
            DataTable dt = (DataTable)Session["AllAssignment"];
            string order = serviceOrder + "-" + serviceOrderSegment;
            double partsShort = Convert.ToDouble(backOrder);
            // the next order of the same drop is placed around these parts: a copy of the assignments, in start order
            DataTable busy = objDS.Tables[0].Copy();
            foreach (SplitAllocationsDetails part in objlistSplitAllocationsDetails)
            {
                DataRow placed = busy.NewRow();
                placed["start_datetime"] = part.StartTime;
                placed["end_datetime"] = part.EndTime;
                busy.Rows.Add(placed);
                DataRow row = dt.NewRow();
                row["id"] = Guid.NewGuid();
                row["start"] = part.StartTime;
                row["end"] = part.EndTime;
                row["order"] = order;
                row["resource"] = strResourceID;
                row["Total_Parts_Short"] = partsShort;
                row["Total_Parts_Short_Message"] = order + (partsShort > 0 ? " is back order part" : "");
                row["tooltip"] = order;
                if (internalDrop)
                {
                    row["status"] = "changed";
                    row["lineNo"] = Convert.ToInt32(strNewLineNos[Enumerable.Range(0, strNewServiceOrder.Length).First(i => strNewServiceOrder[i] == serviceOrder && strNewServiceOrderSeg[i] == serviceOrderSegment)]);
                    row["oldStart"] = (object)dtOldStartDate ?? DBNull.Value;
                    row["oldEnd"] = (object)dtrOldEndDate ?? DBNull.Value;
                }
                else
                {
                    row["status"] = "today";
                }
                dt.Rows.Add(row);
            }
            busy.DefaultView.Sort = "start_datetime";
            objDS = new DataSet();
            objDS.Tables.Add(busy.DefaultView.ToTable());
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                LogUtility.AddLogDetails(currentUser, methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameters, "",
                    Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), LogUtility.GetSerializedData(ex));
            }
            throw;
        }
    }

    /// <summary>
    /// The first day on or after the date that is neither a holiday of the technician's service centre nor a day of
    /// the technician's leave.
    /// </summary>
    private DateTime CheckForHoliday(DateTime date)
    {
        while ((dsOrganisationHolidays != null && dsOrganisationHolidays.Tables[0].Select("HolidayDate = #" + date.ToString("MM/dd/yyyy") + "# AND '"
                    + strServiceCenter.Trim().Replace("'", "''") + "' = ServiceCenter").Length > 0)
            || (dsEmployeeHoliday != null && dsEmployeeHoliday.Tables[0].Select("#" + date.ToString("MM/dd/yyyy") + "# >= Holiday_FromDate AND #"
                    + date.ToString("MM/dd/yyyy") + "# <= Holiday_ToDate AND '" + strResourceID.Trim().Replace("'", "''") + "' = Employee_ID").Length > 0))
        {
            date = date.AddDays(1);
        }
        return date;
    }
}
