/*
 * Collects helpers used by the scheduler: one instance method loads the user's default service
 * center into the ASP.NET session, two append 12-hour time patterns to a date format, static
 * overloads parse or reformat dates in month-first or day-first layouts, and two methods turn
 * minute totals into decimal hours. Most methods wrap their work in a try/catch that, when
 * LogUtility.EnableExceptionLog is on, logs the current session user, a method name and the
 * inputs. Some then rethrow, while others keep the error and return what they had so far. The
 * instance fields hold logging text and a branch name that persist between calls on the same
 * instance.
 */
using MELNELIN.eService.eScheduler;
using eInfra.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;

namespace eService.eScheduler
{
    public class Helper
    {
        #region Variables Declaration

        /// <summary>
        /// Branch name taken from the second comma-separated element of the service center string.
        /// It is only overwritten when that element exists, so on a reused instance a later call
        /// without one keeps the earlier name.
        /// </summary>
        private string nameofbranch = string.Empty;
        private string className = "Helper";
        private string source = "BAL";
        /// <summary>
        /// Logging text shared by the instance catch blocks. methodInput is built only while it is
        /// empty, so once one method has filled it, a later failure on the same instance logs that
        /// first text.
        /// </summary>
        private string methodName = string.Empty;
        private string methodInput = string.Empty;
        private string currentUser = string.Empty;

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the Service Center to the Session variables mentioned below
        /// </summary>
        public void GetDefaultServiceCenter()
        {
            try
            {
                // Both session keys must be present; otherwise the method leaves the session
                // unchanged and returns without error.
                if (HttpContext.Current.Session["CURRENT_COMPANY_ID"] != null && HttpContext.Current.Session["EXTEND_LOGIN_ID"] != null)
                {
                    ServiceOrderSegmentManager objServiceOrderSegmentManager = new ServiceOrderSegmentManager();
                    string sSeriveCenter = objServiceOrderSegmentManager.GetDefaultServiceCenter(HttpContext.Current.Session["CURRENT_COMPANY_ID"].ToString(), HttpContext.Current.Session["EXTEND_LOGIN_ID"].ToString());
                    HttpContext.Current.Session["SERVICE_CENTER"] = sSeriveCenter;
                    HttpContext.Current.Session["SC_HOLIDAY"] = HttpContext.Current.Session["SERVICE_CENTER"];
                    // The returned string is split on commas. The first element becomes
                    // ACTIVE_BRANCH_NAME and the second, when present, becomes the name shown
                    // before the brackets. For "SC01,Downtown" this stores "SC01" and
                    // CURRENT_SERVICE_CENTER "Downtown[SC01]".
                    string[] strDefaultBranch = sSeriveCenter.Split(',');
                    HttpContext.Current.Session["ACTIVE_BRANCH_NAME"] = strDefaultBranch[0];
                    if (strDefaultBranch.Length > 1)
                    {
                        nameofbranch = strDefaultBranch[1];
                    }
                    // If no second element was ever set on this instance, the prefix is empty,
                    // giving for example "[SC01]".
                    HttpContext.Current.Session["CURRENT_SERVICE_CENTER"] = nameofbranch + "[" + HttpContext.Current.Session["ACTIVE_BRANCH_NAME"].ToString() + "]";
                    // SC_HOLIDAY ends up holding this labelled text, replacing the raw service
                    // center string written to it above.
                    HttpContext.Current.Session["SC_HOLIDAY"] = "Current Service Center :" + HttpContext.Current.Session["CURRENT_SERVICE_CENTER"];
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    methodName = className + ".GetDefaultServiceCenter";
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username:" + currentUser + Environment.NewLine;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
                // The exception is rethrown after logging, so callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Appends the time pattern to the given date format when ShowTime is set.
        /// </summary>
        /// <param name="ShowTime">hh:mm tt</param>
        public string ToString(string Format, bool ShowTime)
        {
            try
            {
                // Appends a 12-hour time with an AM/PM designator, so "MM/dd/yyyy" becomes
                // "MM/dd/yyyy hh:mm tt". With ShowTime false the format comes back unchanged.
                if (ShowTime)
                {
                    Format = Format + " hh:mm tt";
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    methodName = className + ".ToString";
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username:" + currentUser + " Format: " + Format + " ShowTime: " + Convert.ToString(ShowTime) + Environment.NewLine; ;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
            }
            return Format;
        }

        /// <summary>
        /// Appends the time pattern with seconds to the given date format when ShowTime is set.
        /// </summary>
        /// <param name="ShowTime">hh:mm:s tt- with time in seconds</param>
        public string ToStringInSeconds(string Format, bool ShowTime)
        {
            try
            {
                // This is the same as ToString, but the pattern adds seconds through the single
                // "s" specifier. That specifier writes seconds without a leading zero, as in
                // 09:05:7 PM.
                if (ShowTime)
                {
                    Format = Format + " hh:mm:s tt";
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    methodName = className + ".ToStringInSeconds";
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username:" + currentUser + " Format: " + Format + " ShowTime: " + Convert.ToString(ShowTime) + Environment.NewLine;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
            }
            return Format;
        }

        /// <summary>
        /// Parses the input to date format.
        /// </summary>
        /// <param name="inputDate">The input date.</param>
        public static DateTime ParseToValidDate(string inputDate)
        {
            DateTime cDate = default(DateTime);
            try
            {
                // The first attempt reads month first. A string such as "25/12/2024" has no month
                // 25, so it raises FormatException and goes to the day-first retry.
                cDate = DateTime.ParseExact(inputDate, "MM/dd/yyyy", Thread.CurrentThread.CurrentUICulture);
            }
            catch (FormatException)
            {
                // Day-first retry, so "25/12/2024" gives 25 December. The thread culture is saved
                // and restored after a successful parse. Only FormatException is caught above, and
                // a failure of this second parse reaches the caller without being logged.
                CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                cDate = DateTime.ParseExact(inputDate, "dd/MM/yyyy", Thread.CurrentThread.CurrentUICulture);
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }

            return cDate;
        }

        /// <summary>
        /// Parses the input to date format.
        /// </summary>
        /// <param name="inputDate">The input date.</param>
        public static DateTime ParseToValidDate(string inputDate, string Format)
        {
            DateTime cDate = default(DateTime);
            try
            {
                // Parses with the caller's exact format. The thread culture is switched to en-GB
                // for the parse and restored once the parse succeeds.
                CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                cDate = DateTime.ParseExact(inputDate, Format, Thread.CurrentThread.CurrentUICulture);
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    string currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    string methodName = "Helper" + ".ToStringInSeconds";
                    string methodInput = string.Empty;
                    string source = "BAL";
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username:" + currentUser + " Format: " + Format + " inputDate: " + inputDate + Environment.NewLine;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
                // A failed parse is logged and rethrown, as for a list of dates.
                throw;
            }
            return cDate;
        }

        /// <summary>
        /// Parses the input to date format.
        /// </summary>
        /// <param name="inputDate">The input date.</param>
        /// <param name="Format">The format.</param>
        /// <param name="alwaysMMDDYY">if set to <c>true</c> [always mmddyy].</param>
        public static String ParseToValidDate(string inputDate, string Format, bool alwaysMMDDYY)
        {
            string mmDDFormat = "MM/dd/yyyy";
            var dt = new DateTime();
            var newFormattedDate = string.Empty;
            try
            {
                // Convert.ToDateTime reads the input with the thread's current culture, so the
                // same text can give different dates under different cultures. The result is first
                // written as MM/dd/yyyy.
                dt = Convert.ToDateTime(inputDate);
                newFormattedDate = dt.ToString(mmDDFormat);
                // Any Format other than exactly "MM/dd/yyyy" yields the en-GB short date,
                // dd/MM/yyyy. With an en-US thread, "3/7/2024" gives "03/07/2024" for that format
                // and "07/03/2024" for "dd/MM/yyyy". The Format text itself is not used to build
                // the output.
                if (Format != mmDDFormat)
                {
                    var currentCulture = Thread.CurrentThread.CurrentCulture;
                    // The culture is switched to en-GB for the formatting below and then restored.
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                    newFormattedDate = Convert.ToDateTime(dt).ToShortDateString().Replace('-','/');
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    string currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    string methodName = "Helper" + ".ParseToValidDate";
                    string methodInput = string.Empty;
                    string source = "BAL";
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username:" + currentUser + " Format: " + Format + " inputDate: " + inputDate + " alwaysMMDDYY: " + Convert.ToString(alwaysMMDDYY) + Environment.NewLine;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
            }
            // When the input cannot be converted, the error is logged and not rethrown, so the
            // caller gets an empty string.
            return newFormattedDate;
        }

        /// <summary>
        /// Parses to valid date.
        /// </summary>
        /// <param name="inputDates">The input dates.</param>
        public static DateTime[] ParseToValidDate(string[] inputDates)
        {
            // A failed parse is logged and the exception is rethrown to the caller.
            DateTime[] cDate = new DateTime[inputDates.Length];
            try
            {
                // Each string goes through the single-argument overload, so each element can be
                // read month-first or day-first on its own. The first element that fails in both
                // layouts stops the loop, and an empty array yields an empty result.
                for (int Cnt = 0; Cnt < inputDates.Length; Cnt++)
                {
                    cDate[Cnt] = Helper.ParseToValidDate(inputDates[Cnt]);
                }
            }
            catch (Exception ex)
            {
                if (LogUtility.EnableExceptionLog)
                {
                    string currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    string methodName = "Helper" + ".ParseToValidDate";
                    string methodInput = string.Empty;
                    string source = "BAL";
                    if (methodInput == string.Empty)
                    {
                        // The log entry lists all input dates joined with commas, not only the one
                        // that failed.
                        methodInput = "Parameters - Username:" + currentUser + " inputDates: " + String.Join(",", inputDates) + Environment.NewLine;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
                throw;
            }
            return cDate;
        }

        /// <summary>
        /// Formats the date.
        /// </summary>
        /// <param name="inDate">The in date.</param>
        public static String FormatDate(String inDate)
        {
            // Split runs before the try, so a null inDate throws to the caller without logging.
            string[] strTemp = inDate.Split('/');
            try
            {
                // Pads the first two parts to two digits, so "3/7/2024" becomes "03/07/2024". The
                // third part is left as it is.
                strTemp[0] = strTemp[0].PadLeft(2, '0');
                strTemp[1] = strTemp[1].PadLeft(2, '0');
            }
            catch (Exception ex)
            {
                // A string with no '/' has one part, so index 1 throws. The error is logged and
                // the parts are joined back with the first part already padded, so "7" returns
                // "07".
                if (LogUtility.EnableExceptionLog)
                {
                    string currentUser = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);
                    string methodName = "FormatDate" + ".ParseToValidDate";
                    string methodInput = string.Empty;
                    string source = "BAL";
                    if (methodInput == string.Empty)
                    {
                        methodInput = "Parameters - Username:" + currentUser + " inDate: " + inDate + Environment.NewLine;
                    }
                    string sError = LogUtility.GetSerializedData(ex);
                    LogUtility.AddLogDetails(Convert.ToString(currentUser), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, methodInput, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), sError);
                }
            }
            return String.Join("/", strTemp);
        }

        /// <summary>
        /// Converts minutes to hours
        /// </summary>
        /// <param name="totalMinutes">The total minutes.</param>
        public double MintsToHours(int totalMinutes)
        {
            // Whole hours plus the remaining minutes as a fraction rounded to two places: 135
            // gives 2 + 0.25 = 2.25, and 50 gives 0 + 0.83. Integer division truncates toward
            // zero, so -90 gives -1 + -0.5 = -1.5.
            int hour = totalMinutes / 60;
            int remainingmint = (Convert.ToInt32(totalMinutes) % 60);

            return Convert.ToDouble(hour) + (Math.Round(Convert.ToDouble(remainingmint / 60d), 2));
        }

        /// <summary>
        /// Rounds the remaining minutes to a quarter hour and converts the total to hours.
        /// </summary>
        /// <param name="totalMinutes">The total minutes.</param>
        public double RoundMinutes(int totalMinutes)
        {
            int hour = Convert.ToInt32(totalMinutes) / 60;
            int remainingmint = Convert.ToInt32(totalMinutes) % 60;

            // The remainder is snapped to a quarter hour. A remainder of 0 stays 0, 1 to 22
            // becomes 15, 23 to 37 becomes 30, 38 to 52 becomes 45, and 53 to 59 becomes 60, which
            // adds a full hour. So 127 minutes gives 2 + 0.25 = 2.25 and 175 gives 2 + 1.0 = 3.0.
            // A negative remainder matches no branch and is kept.
            if (remainingmint > 0 && remainingmint < 8)
            {
                remainingmint = 15;
            }
            else if (remainingmint >= 8 && remainingmint < 23)
            {
                remainingmint = 15;
            }
            else if (remainingmint >= 23 && remainingmint < 38)
            {
                remainingmint = 30;
            }
            else if (remainingmint >= 38 && remainingmint < 53)
            {
                remainingmint = 45;
            }
            else if (remainingmint >= 53)
            {
                remainingmint = 60;
            }
            return Convert.ToDouble(hour) + (Math.Round(Convert.ToDouble(remainingmint / 60d), 2));
        }
        #endregion
    }
}
