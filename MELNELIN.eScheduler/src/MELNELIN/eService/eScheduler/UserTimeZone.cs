using MELNELIN.eService.Common;
using System;
using System.Linq;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Converts between UTC and user-local times by adding a whole or fractional hour offset held
    /// as a string, so an offset such as "5.5" shifts by five and a half hours.
    /// </summary>
    public class UserTimeZone
    {
        /// <summary>
        /// Changes the UTC time to local time
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static DateTime ToLocalTime(DateTime time)
        {
            try
            {
                // Check if a session has been created
                if (System.Web.HttpContext.Current.Session["USER_TIMEZONE_OFFSET"] != null)
                {
                    // The session offset is parsed with the invariant culture, so it must use a
                    // dot as the decimal separator; a value like "5,5" makes Double.Parse throw
                    // rather than fall back to UTC.
                    return time.AddHours(Double.Parse(System.Web.HttpContext.Current.Session["USER_TIMEZONE_OFFSET"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    return time;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Changes the local time to UTC time
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static DateTime ToUniversalTime(DateTime time)
        {
            try
            {
                // Check if a session has been created
                if (System.Web.HttpContext.Current.Session["USER_TIMEZONE_OFFSET"] != null)
                {
                    // Subtracting the same offset reverses ToLocalTime; with an offset of "-4",
                    // 14:00 local becomes 18:00 UTC.
                    return time.AddHours(Double.Parse(System.Web.HttpContext.Current.Session["USER_TIMEZONE_OFFSET"].ToString(), System.Globalization.CultureInfo.InvariantCulture) * -1);
                }
                else
                {
                    return time;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method to get the local time by offset.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="offSet"></param>
        /// <returns></returns>
        public static DateTime ToLocalTimeByOffset(DateTime time, string offSet)
        {
            try
            {
                // A null or empty offset leaves the time unchanged; any other text that is not an
                // invariant-culture number throws.
                if (offSet != null && offSet != String.Empty)
                {
                    return time.AddHours(Double.Parse(offSet, System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    return time;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Method to get the Employee Time from the local time based on Time zone of the respective employee.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="timeZone"></param>
        /// <returns></returns>
        public static DateTime ToEmployeeTime(DateTime time, string timeZone)
        {
            try
            {
                // Only null is treated as "no offset"; an empty string reaches Double.Parse and
                // throws a FormatException.
                if (timeZone != null)
                {
                    return time.AddHours(Double.Parse(timeZone, System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    return time;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
