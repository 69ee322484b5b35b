using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Web;
using MELNELIN.eInfra.Admin.DAL;

namespace MELNELIN.eInfra
{
    /// <summary>
    /// Base of the application's pages: the application settings, the user's culture and access rights.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// The application settings (Application["AppSettings"], loaded at start).
        /// </summary>
        public static Hashtable AppSettings
        {
            get { return (Hashtable)HttpContext.Current.Application["AppSettings"]; }
        }

        /// <summary>
        /// Name of the culture the page runs in, e.g. "en-US".
        /// </summary>
        public string GetCulture()
        {
            return Thread.CurrentThread.CurrentCulture.Name;
        }

        /// <summary>
        /// Whether the culture shows times with AM/PM.
        /// </summary>
        public bool IsTwelveHourFormat
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t"); }
        }

        /// <summary>
        /// A promise date (UTC) is expired when it is set (after 1 Jan 1970) and already past.
        /// </summary>
        public static bool IsPromiseDateExpired(string promiseDate)
        {
            DateTime date = DateTime.Parse(promiseDate);
            return date > new DateTime(1970, 1, 1) && date < DateTime.UtcNow;
        }

        /// <summary>
        /// The legend of the assignment statuses shown on the board, as HTML: the letter of each status and its name.
        /// </summary>
        public static string SetLegend()
        {
            string[,] statuses = { { "U", "_Unactioned_" }, { "A", "_Accepted_" }, { "R", "_Rejected_" }, { "W", "_Started_" },
                { "S", "_Stopped_" }, { "C", "_Completed_" }, { "T", "_TravelStarted_" }, { "T", "_TravelEnded_" } };
            StringBuilder legend = new StringBuilder("<ul class=\"legend\">");
            for (int i = 0; i < statuses.GetLength(0); i++)
                legend.Append("<li><b>" + statuses[i, 0] + "</b> " + HttpUtility.HtmlEncode(HttpContext.GetGlobalResourceObject("_Default", statuses[i, 1])) + "</li>");
            return legend.Append("</ul>").ToString();
        }

        /// <summary>
        /// The current user's rights on the menus of the active application, or null when none are set.
        /// </summary>
        public AccessRightsEntity[] AccessRightsForCurrentUser()
        {
            DataTable rights = ApplicationSettings.Execute("eInfra_GetAccessRights", "@UserName", Convert.ToString(Session["CURRENT_USER"]),
                "@AppName", Convert.ToString(Session["ACTIVE_APP_NAME"])).Tables[0];
            if (rights.Rows.Count == 0)
                return null;
            AccessRightsEntity[] result = new AccessRightsEntity[rights.Rows.Count];
            for (int i = 0; i < result.Length; i++)
            {
                DataRow row = rights.Rows[i];
                result[i] = new AccessRightsEntity
                {
                    Menu = row["Menu"].ToString(), View = Convert.ToBoolean(row["CanView"]), Edit = Convert.ToBoolean(row["CanEdit"]),
                    New = Convert.ToBoolean(row["CanNew"]), Delete = Convert.ToBoolean(row["CanDelete"])
                };
            }
            return result;
        }
    }
}
