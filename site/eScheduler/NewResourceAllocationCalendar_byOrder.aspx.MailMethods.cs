/*
 * Sends allocation, deallocation and reallocation notices for the by-order allocation calendar,
 * and answers client script calls for segment lists, session checks, actual task execution records
 * and map details. The instance methods work from page fields such as the company name, the
 * segment color data set and the user's time zone. The static web methods read everything from
 * HttpContext.Current.Session and the NotifyBy app setting. Every method logs any exception with
 * its parameters and serialized details when exception logging is on, then rethrows it. The
 * notification methods also log entry and exit when trace logging is on for the current user, and
 * client results come back as delimited strings that the script must split.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using MELNELIN.eInfra.DiagnosticsSetup;
using MELNELIN.eService.eScheduler;
using System.Collections.Generic;
using System.Reflection.Emit;
using MELNELIN.eInfra.User.DAL;
using System.Drawing;
using eInfra.Logging;
using System.Globalization;
using eInfra.MailDetailsAdapter;

public partial class _Default : BasePage
{
    #region Methods
    /// <summary>
    /// Sends the allocation mail for the given service orders and segments to the resource.
    /// </summary>
    /// <param name="tmpSO"></param>
    /// <param name="tmpSOS"></param>
    /// <param name="strResourceID"></param>
    public void SendAllocationMail(string[] tmpSO, string[] tmpSOS, string strResourceID)
    {
        // The method name, user and log message are declared before the try so the catch block can
        // reuse whatever was set before the failure.
        string methodName = className + ".SendAllocationMail";
        string strLogMessage = String.Empty;
        string user = String.Empty;

        try
        {
            // Add enter of method
            user = Convert.ToString(Session["CURRENT_USER"]);
            // Trace logging needs both the global switch and the current user being selected for
            // tracing; the result is kept so the exit entry is written only when the entry one
            // was.
            var isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
            if (isTraceLog)
            {
                strLogMessage = "Parameters - Username: " + user + Environment.NewLine + "ResourceID: " + strResourceID;

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START,
                source, strLogMessage);
            }

            TraceUtils.TraceMethodEntry("SendAllocationMail");
            List<string> lstSO = new List<string>();
            // Each order number is paired with the segment at the same index, so tmpSOS must be at
            // least as long as tmpSO; a shorter array throws IndexOutOfRangeException, which is
            // logged and rethrown below.
            for (int tmp_cnt = 0; tmp_cnt < tmpSO.Length; tmp_cnt++)
            {
                // A pair is dropped only when both parts are empty; for example tmpSO {"1001",""}
                // with tmpSOS {"2",""} yields the single key "1001-2", while an order with an
                // empty segment still yields "1001-".
                if (tmpSO[tmp_cnt] != "" || tmpSOS[tmp_cnt] != "")
                    lstSO.Add(tmpSO[tmp_cnt] + "-" + tmpSOS[tmp_cnt]);
            }

            string strMsgBody = (string)HttpContext.GetGlobalResourceObject("_Email_Template", "AllocationEmail");

            UserMailManager mailingManager = new UserMailManager();
            // Session["CURRENT_USER"] is dereferenced directly here, so a missing session user
            // throws NullReferenceException; the trimmed resource ID and the list of order-segment
            // keys go to UserMailManager.
            if (Session["CURRENT_USER"].ToString() != "msa")
                mailingManager.SendAllocationMail(strCompanyName, Session["CURRENT_USER"].ToString(), strResourceID.Trim(), lstSO);
            else
                mailingManager.SendAllocationMail(strCompanyName, "msa", strResourceID.Trim(), lstSO);

            // Add exit of method
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_END,
                source, string.Empty);
            }
        }
        catch (Exception ex)
        {
            // On failure the message built for the entry trace is reused if there is one;
            // otherwise only the user name is recorded.
            if (LogUtility.EnableExceptionLog)
            {
                if (strLogMessage == string.Empty)
                {
                    strLogMessage = "Parameters - Username:" + user + Environment.NewLine;
                }

                var serializedData = LogUtility.GetSerializedData(ex);

                // The serialized exception is stored along with its message and stack trace; the
                // bare throw below keeps the original stack for the caller.
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source,
                strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        // The exit trace is reached only when the try block completes, since every exception is
        // rethrown.
        TraceUtils.TraceMethodExit("SendAllocationMail");
    }

    /// <summary>
    /// This method check whether PromiseDate is expired or otherwise
    /// </summary>
    /// <param name="PromiseDate"></param>
    /// <returns></returns>
    public bool IsPromiseDateExpired(string PromiseDate)
    {
        string methodName = className + ".IsPromiseDateExpired";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {
            TraceUtils.TraceMethodEntry("IsPromiseDateExpired");

            DateTime date = new DateTime(1970, 1, 1);
            // An empty or malformed string makes DateTime.Parse throw FormatException, and null
            // throws ArgumentNullException; either is logged with the date text and rethrown, so
            // callers must pass a parseable date.
            date = DateTime.Parse(PromiseDate);

            // Dates at or before the 1970 epoch value are treated as not set and never count as
            // expired; later dates count as expired once they fall before the current UTC time, so
            // a date one minute in the past returns true.
            if (date > new DateTime(1970, 1, 1) && date < DateTime.UtcNow)
            {
                return true;
            }
            TraceUtils.TraceMethodExit("IsPromiseDateExpired");
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(Session["CURRENT_USER"]);
                // The user is read only when an exception is being logged, since nothing else in
                // this method needs it.
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine + "PromiseDate: " + PromiseDate;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                source, strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        return false;
    }

    /// <summary>
    /// Returns two colors for an order-segment key of the form "SO-SEG". The first is Navy, or
    /// Fuchsia when the segment's promise date has passed in the user's local time; the second is
    /// Transparent, or LightYellow when no actual hours are booked. A key without a dash throws
    /// when s[1] is read inside the try, and that failure is logged and rethrown. When no matching
    /// row exists, both defaults come back.
    /// </summary>
    public Color[] GetDisplayColor(string SONumber)
    {
        TraceUtils.TraceMethodEntry("GetDisplayColor");
        string[] s = SONumber.Split('-');

        DataSet result = null;
        Color[] color = new Color[2] { Color.Navy, Color.Transparent };
        string methodName = className + ".GetDisplayColor";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {
            // dsServicesSegColor is a page field; its first table's DefaultView is shared, so the
            // RowFilter set below stays on that view after the call and affects any other code
            // that reads it.
            result = dsServicesSegColor;
            DataView myView;
            myView = result.Tables[0].DefaultView;
            // Single quotes are doubled so a quote in either part stays inside its string literal
            // in the filter expression.
            myView.RowFilter = "ServiceOrder_Number  = " + "'" + s[0].Replace("'", "''") + "'" + " and ServiceOrder_Segment_Number  = " + "'" + s[1].Replace("'", "''") + "'";
            DataTable a = myView.ToTable();
            if (a.Rows.Count > 0)
            {
                DateTime _profDate;
                // If the promise date is missing or unparseable, TryParse leaves DateTime.MinValue
                // (year 1), which fails the year check below and keeps the first color Navy.
                DateTime.TryParse(a.Rows[0]["PromiseDate"].ToString(), out _profDate);

                // Only years after 2000 count as real dates; the stored value is converted through
                // UserTimeZone and only calendar dates are compared, so a promise date earlier
                // today is not yet late.
                if (_profDate.Year > 2000)
                {
                    if (UserTimeZone.ToLocalTime(_profDate).Date < DateTime.Now.Date)
                        color[0] = Color.Fuchsia;
                }

                double ahr = 0;

                #region French Server Fix 
                // Below comparison was added to solve the Exception: Input string was not in a correct format on French Server

                if (GetCulture() == HttpContext.GetGlobalResourceObject("_Default", "_frCA_") as string)
                {
                    // When the page culture equals the _frCA_ resource value, the hours are parsed
                    // with the invariant culture, which reads a dot as the decimal separator; any
                    // other culture parses with the current thread culture.
                    ahr = Convert.ToDouble(a.Rows[0]["Actual_Hours"], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    ahr = Convert.ToDouble(a.Rows[0]["Actual_Hours"]);
                }
                #endregion French Server Fix 

                // Exactly zero actual hours gives the LightYellow second color; any booked hours
                // keep it Transparent.
                if (ahr == 0)
                    color[1] = Color.LightYellow;

            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(Session["CURRENT_USER"]);
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine + "SONumber: " + SONumber;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                source, strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        TraceUtils.TraceMethodExit("GetDisplayColor");
        // The array always holds two entries, whether or not a matching row was found.
        return color;
    }

    /// <summary>
    /// Called from AllocateORG (javascript call) to fetch Sagment informations corresponding to SO in session variable.
    /// </summary>
    /// <param name="order"></param>
    /// <returns></returns>
    [WebMethod]
    public static string Getsegment(string order)
    {
        // i counts the records written so far and decides whether a "#" separator follows the
        // current record.
        int i = 0;
        string segment = string.Empty;
        string methodName = "_ByOrder.Getsegment";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {
            DateTime profDate = new DateTime();
            string expire = "0";
            if (HttpContext.Current.Session["dsServicesWithSeg"] != null)
            {


                // The clone copies only the schema, so the segment column's type can still be
                // changed to Int32 and the sort below runs numerically; segment 2 then comes
                // before 10, where a text column would put "10" first.
                DataTable dt = ((DataSet)HttpContext.Current.Session["dsServicesWithSeg"]).Tables[0].Clone();
                dt.Columns["ServiceOrder_Segment_Number"].DataType = System.Type.GetType("System.Int32");
                // Only rows of the requested order whose t_asta is 15 or 5 are kept; a null order
                // is matched as an empty string, and single quotes are doubled for the filter
                // literal.
                DataRow[] rows = ((DataSet)HttpContext.Current.Session["dsServicesWithSeg"]).Tables[0].Select("ServiceOrder_Number ='" + (order ?? string.Empty).Replace("'", "''") + "' and (t_asta =15 or t_asta =5)");
                foreach (DataRow row in rows)
                {
                    // ImportRow copies each selected row into the clone, so the rows land in a
                    // table with the Int32 segment column.
                    dt.ImportRow(row);
                }
                

                DataView a;
                a = dt.DefaultView;
                a.Sort = "ServiceOrder_Segment_Number ASC";
                foreach (DataRow dr in a.ToTable().Rows)
                {

                    i++;
                    // An empty or malformed PromiseDate makes DateTime.Parse throw, which aborts
                    // the whole call through the catch below rather than skipping that row.
                    profDate = DateTime.Parse(dr["PromiseDate"].ToString());
                       
                    expire = "0";
                    // This uses the same rule as IsPromiseDateExpired: dates at or before the 1970
                    // epoch value never count as expired.
                    if (profDate > new DateTime(1970, 1, 1) && profDate < DateTime.UtcNow)
                    {
                        // expire is reset for each row, so only this segment reports "1".
                        expire = "1";
                    }

                    segment += dr["ServiceOrder_Number"].ToString() + ":" + dr["ServiceOrder_Segment_Number"].ToString() + ":" + dr["LineNumber"].ToString() + ";" + expire + "," + dr["Scheduled_Hours"].ToString() + "," + dr["Total_Parts_Short"].ToString() + "," + dr["Estimated_Hours"].ToString();
                    // rows and the sorted table hold the same number of rows, so no "#" follows
                    // the last record; with no session data set or no matching rows the method
                    // returns an empty string.
                    if (i < rows.Length)
                    {
                        segment += "#";   // For sperating multiple result. 
                    }
                }
            }

        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine + "SO: " + order;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                "Web", strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        return segment;
    }

    /// <summary>
    /// Called from client for user notification.
    /// Notifies by Email (based on config) if technician is allocated to or deallocated from a Service Order. 
    /// </summary>
    /// <param name="Action"></param>
    /// <param name="ServiceOrder"></param>
    /// <param name="resourceID"></param>
    [WebMethod]
    public static void NotifyUser(string Action, string ServiceOrder, string resourceID)
    {
        string methodName = "_ByOrder.NotifyUser";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {
            // NotifyBy is lowercased before comparing, so the setting's case does not matter.
            string notifier = AppSettings["NotifyBy"].ToString().ToLower();


            if (notifier != "disabled")
            {
                // Only "email" and "both" send from this method; "sms", which the other
                // notification methods accept, sends nothing here.
                if (notifier.Equals("email") || notifier.Equals("both"))
                {
                    string emplyID = "";
                    // The employee ID is passed only when it is non-blank after trimming, and the
                    // untrimmed value is the one passed; an absent session key gives an empty ID.
                    if (Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]).Trim() != string.Empty)
                    {
                        emplyID = Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]);
                    }

                    MailDetails mail = new MailDetails();
                    // A missing CURRENT_COMPANY_ID session value throws here, before any notice
                    // goes out.
                    string companyId = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();
                    // Action is matched case-sensitively against "Allocate" and "deallocate"; any
                    // other value sends nothing and returns normally.
                    if (Action == "Allocate")
                        mail.NotifyUser("Allocate", companyId, resourceID, emplyID, ServiceOrder);
                    if (Action == "deallocate")
                        mail.NotifyUser("deallocate", companyId, resourceID, emplyID, ServiceOrder);
                }
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine + "Action: " + Action + Environment.NewLine + "ServiceOrder: " + ServiceOrder + Environment.NewLine + "ResourceID: " + resourceID + Environment.NewLine;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                "Web", strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
    }

    /// <summary>
    /// Send User Notification for Allocation
    /// </summary>
    /// <param name="ServiceOrder"></param>
    /// <param name="resourceID"></param>
    /// <param name="LineNumber"></param>
    [WebMethod]
    public static void SendAllocationMail(string ServiceOrder, string resourceID, string LineNumber)
    {
        string methodName = "_ByOrder.SendAllocationMail";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        string subModule = "Web";

        try
        {
            // Add enter of method
            user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
            // Entry and exit are logged only when this flag is set, and the same parameter text is
            // reused in the exception log.
            var isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
            if (isTraceLog)
            {
                strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                "ResourceID: " + resourceID + Environment.NewLine +
                "LineNumber: " + LineNumber;

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START,
                subModule, strLogMessage);
            }

            #region SERVICE CODE

            string notifier = AppSettings["NotifyBy"].ToString().ToLower();
            if (notifier != "disabled")
            {
                // Here "sms" also triggers a notice, alongside "email" and "both".
                if (notifier.Equals("email") || notifier.Equals("both")
                || notifier.Equals("sms"))
                {
                    string emplyID = "";
                    if (Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]).Trim() != string.Empty)
                    {
                        emplyID = Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]);
                    }

                    MailDetails mail = new MailDetails();

                    string companyId = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();

                    // The action text "allocation" is passed along with the line number as an
                    // extra argument.
                    mail.NotifyUser("allocation", companyId, resourceID, emplyID, ServiceOrder, LineNumber);
                }
            }

            #endregion SERVICE CODE

            // Add exit of method
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_END,
                subModule, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                if (strLogMessage == string.Empty)
                {
                    strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                    "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                    "ResourceID: " + resourceID + Environment.NewLine +
                    "LineNumber: " + LineNumber + Environment.NewLine;
                }

                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                subModule, strLogMessage, string.Empty, Convert.ToString(ex.Message),
                Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
    }

    /// <summary>
    /// Send User Notification for DeAllocation
    /// </summary>
    /// <param name="ServiceOrder"></param>
    /// <param name="resourceID"></param>
    /// <param name="LineNumber"></param>
    [WebMethod(MessageName = "SendDeallocationMailToTechByLine")]
    public static void SendDeallocationMailToTech(string ServiceOrder, string resourceID, string LineNumber)
    {
        // MessageName gives this overload the web message name SendDeallocationMailToTechByLine,
        // keeping it distinct from the overload below that takes start and end dates; both log
        // under the same method name.
        string methodName = "_ByOrder.SendDeallocationMailToTech";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        string subModule = "Web";

        try
        {
            // Add enter of method
            user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
            var isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
            if (isTraceLog)
            {
                strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                "ResourceID: " + resourceID + Environment.NewLine +
                "LineNumber: " + LineNumber;

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START,
                subModule, strLogMessage);
            }

            #region SERVICE CODE

            string notifier = AppSettings["NotifyBy"].ToString().ToLower();
            if (notifier != "disabled")
            {
                if (notifier.Equals("email") || notifier.Equals("both")
                || notifier.Equals("sms"))
                {
                    string emplyID = "";
                    if (Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]).Trim() != string.Empty)
                    {
                        emplyID = Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]);
                    }

                    MailDetails mail = new MailDetails();

                    string companyId = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();

                    // This sends the "deallocation" action with the line number; the date-range
                    // overload sends the same action with start and end dates instead.
                    mail.NotifyUser("deallocation", companyId, resourceID, emplyID, ServiceOrder, LineNumber);
                }
            }

            #endregion SERVICE CODE

            // Add exit of method
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_END,
                subModule, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                if (strLogMessage == string.Empty)
                {
                    strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                    "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                    "ResourceID: " + resourceID + Environment.NewLine +
                    "LineNumber: " + LineNumber + Environment.NewLine;
                }

                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                subModule, strLogMessage, string.Empty, Convert.ToString(ex.Message),
                Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
    }

    /// <summary>
    /// Send User Notification for DeAllocation
    /// </summary>
    /// <param name="ServiceOrder"></param>
    /// <param name="resourceID"></param>
    /// <param name="StartDate"></param>
    /// <param name="EndDate"></param>
    [WebMethod]
    public static void SendDeallocationMailToTech(string ServiceOrder, string resourceID, string StartDate, string EndDate)
    {
        // This shares its log method name with the line-number overload, so entries from the two
        // are told apart only by the parameters recorded.
        string methodName = "_ByOrder.SendDeallocationMailToTech";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        string subModule = "Web";

        try
        {
            // Add enter of method
            user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
            var isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
            if (isTraceLog)
            {
                strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                "ResourceID: " + resourceID + Environment.NewLine +
                "StartDate: " + StartDate + Environment.NewLine +
                "EndDate: " + EndDate;

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START,
                subModule, strLogMessage);
            }

            #region SERVICE CODE

            string notifier = AppSettings["NotifyBy"].ToString().ToLower();
            if (notifier != "disabled")
            {
                if (notifier.Equals("email") || notifier.Equals("both")
                || notifier.Equals("sms"))
                {
                    string emplyID = "";
                    if (Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]).Trim() != string.Empty)
                    {
                        emplyID = Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]);
                    }

                    MailDetails mail = new MailDetails();

                    string companyId = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();

                    // The start and end dates are passed on as the strings received; nothing here
                    // parses or checks them.
                    mail.NotifyUser("deallocation", companyId, resourceID, emplyID, ServiceOrder, StartDate, EndDate);
                }
            }

            #endregion SERVICE CODE

            // Add exit of method
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_END,
                subModule, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                if (strLogMessage == string.Empty)
                {
                    strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                    "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                    "ResourceID: " + resourceID + Environment.NewLine +
                    "StartDate: " + StartDate + Environment.NewLine +
                    "EndDate: " + EndDate;
                }

                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                subModule, strLogMessage, string.Empty, Convert.ToString(ex.Message),
                Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
    }

    /// <summary>
    /// Send User Notification for ReAllocation
    /// </summary>
    /// <param name="ServiceOrder"></param>
    /// <param name="resourceID"></param>
    /// <param name="LineNumber"></param>
    /// <param name="oldresource"></param>
    [WebMethod]
    public static void SendReallocationToTech(string ServiceOrder, string resourceID, string LineNumber, string oldresource)
    {
        string methodName = "_ByOrder.SendReallocationToTech";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        string subModule = "Web";

        try
        {
            // Add enter of method
            user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
            var isTraceLog = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(user, LoggingConstants.CALL_FROM_TR);
            if (isTraceLog)
            {
                strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                "ResourceID: " + resourceID + Environment.NewLine +
                "LineNumber: " + LineNumber + Environment.NewLine +
                "Oldresource: " + oldresource;

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_START,
                subModule, strLogMessage);
            }

            #region SERVICE CODE

            string notifier = AppSettings["NotifyBy"].ToString().ToLower();
            if (notifier != "disabled")
            {
                if (notifier.Equals("email") || notifier.Equals("both")
                || notifier.Equals("sms"))
                {
                    string emplyID = "";
                    if (Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]).Trim() != string.Empty)
                    {
                        emplyID = Convert.ToString(HttpContext.Current.Session["CURRENT_EmployeeID"]);
                    }

                    MailDetails mail = new MailDetails();

                    string companyId = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();

                    // The old resource is told first with "Redeallocation", then the new one with
                    // "Reallocation"; if the first send throws, the second never happens and the
                    // failure is logged and rethrown.
                    mail.NotifyUser("Redeallocation", companyId, oldresource, emplyID, ServiceOrder, LineNumber);
                    // This blocks the request thread for one second, so the second notice is sent
                    // at least one second after the first.
                    System.Threading.Thread.Sleep(1000);
                    mail.NotifyUser("Reallocation", companyId, resourceID, emplyID, ServiceOrder, LineNumber);
                }
            }

            #endregion SERVICE CODE

            // Add exit of method
            if (isTraceLog)
            {
                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_END,
                subModule, string.Empty);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                if (strLogMessage == string.Empty)
                {
                    strLogMessage = "Parameters - Username: " + user + Environment.NewLine +
                    "ServiceOrder: " + ServiceOrder + Environment.NewLine +
                    "ResourceID: " + resourceID + Environment.NewLine +
                    "LineNumber: " + LineNumber + Environment.NewLine +
                    "Oldresource: " + oldresource;
                }

                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                subModule, strLogMessage, string.Empty, Convert.ToString(ex.Message),
                Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
    }

    /// <summary>
    /// Called from AllocateORG (javascript call) to check if Session is exist.
    /// If Session does not exist then service returns 1 (relogin) to client.
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public static int CheckIfSessionExist()
    {
        // 0 means the session is alive; 1 tells the client script to log in again.
        int result = 0;
        string methodName = "_ByOrder.CheckIfSessionExist";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {
            // Only the exact, case-sensitive text "TRUE" counts as alive; a missing key or any
            // other value gives 1.
            if (HttpContext.Current.Session["SESSION_IS_ALIVE"] == null || !HttpContext.Current.Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                result = 1;
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                "Web", strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        return result;
    }

    /// <summary>
    /// Calls Calendar Method to fetch Actual Task Execution Records, to show onto Calendar with dotted border
    /// </summary>
    /// <param name="strFromDate"></param>
    /// <param name="strServiceCenter"></param>
    /// <returns></returns>
    [WebMethod]
    public static string GetActualTaskExecutionDetails(string strFromDate, string strServiceCenter)
    {
        string strResult = "";
        // Fields within a record are joined by "~", and each record ends with "^".
        string strDelimeter = "~";
        string methodName = "_ByOrder.GetActualTaskExecutionDetails";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {

            // An expired session returns an empty string rather than an error, the same result as
            // when no records are found.
            if (HttpContext.Current.Session["SESSION_IS_ALIVE"] == null || !HttpContext.Current.Session["SESSION_IS_ALIVE"].ToString().Equals("TRUE"))
            {
                strResult = "";
            }
            else
            {
                string techsc = "";
                // When the session holds a comma list of technician service centers, that list
                // replaces the strServiceCenter argument and each center is queried in turn.
                if (HttpContext.Current.Session["techServiceCenters"] != null && Convert.ToString(HttpContext.Current.Session["techServiceCenters"]) != "")
                {
                    techsc = Convert.ToString(HttpContext.Current.Session["techServiceCenters"]);
                    // The trailing comma is trimmed and single quotes are stripped, so a list like
                    // "'A','B'," yields queries for A and then B.
                    var strSC = techsc.TrimEnd(',');
                    char[] delimiterChars = { ',' };
                    foreach (string strSCRes in strSC.Split(delimiterChars).ToArray())
                    {
                        // strServiceCenter is overwritten on each pass, so an exception log
                        // records the center that was being processed when it failed.
                        strServiceCenter = strSCRes.Replace("'", "");
                        DataSet actualTaskExecutionTable = FetchActualTaskExecutionFromDB(strFromDate, strServiceCenter);
                        // Sorting by TaskEndTime applies within each center's result only; records
                        // from later centers are appended after earlier ones, not merged into one
                        // order.
                        actualTaskExecutionTable.Tables[0].DefaultView.Sort = "TaskEndTime";
                        DataTable dt = actualTaskExecutionTable.Tables[0].DefaultView.ToTable();
                        foreach (DataRow row in dt.Rows)
                        {
                            // Each record reads "order-segment~M:D:YYYY~technician~start~end^",
                            // with the estimated start date written without leading zeros (month
                            // 3, day 7 gives "3:7:"), while start and end use their default string
                            // form. A DBNull TaskEstimatedStartTime makes the DateTime cast throw,
                            // which is logged and rethrown.
                            strResult += row["ServiceOrder"].ToString().Trim() + "-" + row["SOSegment"].ToString().Trim() + strDelimeter + ((DateTime)row["TaskEstimatedStartTime"]).Month + ":" + ((DateTime)row["TaskEstimatedStartTime"]).Day + ":" + ((DateTime)row["TaskEstimatedStartTime"]).Year + strDelimeter + row["Technician"].ToString().Trim() + strDelimeter + row["TaskStartTime"] + strDelimeter + row["TaskEndTime"] + "^";
                        }
                    }
                }
                else
                {
                    // Without a session center list, the service center passed by the client is
                    // used as it stands.
                    DataSet actualTaskExecutionTable = FetchActualTaskExecutionFromDB(strFromDate, strServiceCenter);
                    actualTaskExecutionTable.Tables[0].DefaultView.Sort = "TaskEndTime";
                    DataTable dt = actualTaskExecutionTable.Tables[0].DefaultView.ToTable();
                    foreach (DataRow row in dt.Rows)
                    {
                        strResult += row["ServiceOrder"].ToString().Trim() + "-" + row["SOSegment"].ToString().Trim() + strDelimeter + ((DateTime)row["TaskEstimatedStartTime"]).Month + ":" + ((DateTime)row["TaskEstimatedStartTime"]).Day + ":" + ((DateTime)row["TaskEstimatedStartTime"]).Year + strDelimeter + row["Technician"].ToString().Trim() + strDelimeter + row["TaskStartTime"] + strDelimeter + row["TaskEndTime"] + "^";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine + "FromDate: " + strFromDate + Environment.NewLine + "SC: " + strServiceCenter;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                "Web", strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        return strResult;
    }

    /// <summary>
    /// Called from client to get Mapping Details (client javascript method: onClickMapDetails)
    /// </summary>
    /// <param name="SO"></param>
    /// <param name="SOS"></param>
    /// <returns></returns>
    [WebMethod]
    public static string getMapDetails(string SO, string SOS)
    {
        string result = string.Empty;
        string methodName = "_ByOrder.getMapDetails";
        string strLogMessage = string.Empty;
        string user = string.Empty;

        try
        {
            string company = string.Empty;
            // Without a session company ID, the lookups below get an empty company string.
            if (HttpContext.Current.Session["CURRENT_COMPANY_ID"] != null)
                company = HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString();

            ServiceOrderSegmentManager serviceOrderSegmentManager = new ServiceOrderSegmentManager();
            Address serviceCenterAddress = new Address();
            // SOS must be numeric: Convert.ToInt32 throws FormatException on other text and turns
            // null into 0.
            ServiceOrderSegment serviceOrderSegment = serviceOrderSegmentManager.GetServiceOrderSegmentDetails(company, SO, Convert.ToInt32(SOS), "");
            // The service center address is looked up by the session's active branch name, and a
            // missing value there throws.
            serviceCenterAddress = serviceOrderSegmentManager.GetServiceCenterAddress(company, HttpContext.Current.Session["ACTIVE_BRANCH_NAME"].ToString());
            // The segment details and the center address both go to GetMapURL, whose string is
            // returned to the client unchanged.
            result = GetMapURL(serviceOrderSegment, serviceCenterAddress);
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                // Add exception  in log
                user = Convert.ToString(HttpContext.Current != null ? HttpContext.Current.Session["CURRENT_USER"] : string.Empty);
                strLogMessage = "Parameters - Username:" + user + Environment.NewLine + "SO: " + SO + Environment.NewLine + "SOS: " + SOS;
                var serializedData = LogUtility.GetSerializedData(ex);

                LogUtility.AddLogDetails(Convert.ToString(user), methodName, LoggingConstants.MSG_METHOD_EXCEPTION,
                "Web", strLogMessage, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), serializedData);
            }

            // Throw the same exception to the calling method 
            throw;
        }
        return result;
    }
    #endregion
}
