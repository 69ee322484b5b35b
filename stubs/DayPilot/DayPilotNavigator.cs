// Stand-in for DayPilot's DayPilotNavigator (DayPilot.Web.Ui): a small month calendar. Clicking a day posts back
// TimeRangeSelected (Start = that day, End = the next day) and makes it SelectionStart; the previous/next links post
// back VisibleRangeChanged and show that month. DataSource and DataBind are only remembered.
//
// Postback: __doPostBack(UniqueID, argument) with
//   Day|<yyyy-MM-dd>     a day clicked.             Example: Day|2024-05-14
//   Month|<yyyy-MM-dd>   the month of that date shown (previous/next).   Example: Month|2024-06-01
// As with the scheduler, ClientScript.ValidateEvent is not called, so event validation lets these pass.
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Events.Navigator;

namespace DayPilot.Web.Ui
{
    /// <summary>
    /// DayPilot's navigator can show several months and select a week or month; this stub shows one
    /// month and always selects one day.
    /// </summary>
    public class DayPilotNavigator : Control, IPostBackEventHandler
    {
        private const string WireDay = "yyyy-MM-dd";

        /// <summary>The selected day; setting it also shows its month.</summary>
        public DateTime SelectionStart
        {
            get { object o = ViewState["SelectionStart"]; return o == null ? DateTime.Today : (DateTime)o; }
            set { ViewState["SelectionStart"] = value.Date; ViewState["Month"] = null; }
        }

        private DateTime Month
        {
            get
            {
                object o = ViewState["Month"];
                DateTime d = o == null ? SelectionStart : (DateTime)o;
                return new DateTime(d.Year, d.Month, 1);
            }
            set { ViewState["Month"] = value; }
        }

        public object DataSource { get; set; }

        public event TimeRangeSelectedEventHandler TimeRangeSelected;
        public event VisibleRangeChangedEventHandler VisibleRangeChanged;

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] p = (eventArgument ?? "").Split('|');
            if (p.Length < 2)
                return;
            DateTime day = DayPilotScheduler.ParseDate(p[1]).Date;
            if (p[0] == "Day")
            {
                SelectionStart = day;
                if (TimeRangeSelected != null)
                {
                    TimeRangeSelectedEventArgs a = new TimeRangeSelectedEventArgs();
                    a.Start = day;
                    a.End = day.AddDays(1);
                    a.ColumnId = "";
                    TimeRangeSelected(this, a);
                }
            }
            else if (p[0] == "Month")
            {
                Month = new DateTime(day.Year, day.Month, 1);
                if (VisibleRangeChanged != null)
                    VisibleRangeChanged(this, new VisibleRangeChangedEventArgs());
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null)
            {
                Styles.Register(Page);
                Page.ClientScript.GetPostBackEventReference(this, "");   // makes the page render __doPostBack
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            DateTime month = Month, today = DateTime.Today, selected = SelectionStart.Date;
            DateTimeFormatInfo f = CultureInfo.CurrentCulture.DateTimeFormat;
            int first = (int)f.FirstDayOfWeek;
            StringBuilder h = new StringBuilder();
            h.Append("<table id=\"").Append(ClientID).Append("\" class=\"dpn\" data-uid=\"").Append(HttpUtility.HtmlAttributeEncode(UniqueID)).Append("\">");
            h.Append("<tr class=\"dpn-title\"><td>").Append(Link("Month|" + Day(month.AddMonths(-1)), "&lt;"))
                .Append("</td><td colspan=\"5\">").Append(HttpUtility.HtmlEncode(month.ToString("Y", CultureInfo.CurrentCulture)))
                .Append("</td><td>").Append(Link("Month|" + Day(month.AddMonths(1)), "&gt;")).Append("</td></tr>");
            h.Append("<tr class=\"dpn-dow\">");
            for (int i = 0; i < 7; i++)
                h.Append("<td>").Append(HttpUtility.HtmlEncode(f.ShortestDayNames[(first + i) % 7])).Append("</td>");
            h.Append("</tr>");
            DateTime d = month.AddDays(-(((int)month.DayOfWeek - first + 7) % 7));
            for (int w = 0; w < 6; w++)
            {
                h.Append("<tr>");
                for (int i = 0; i < 7; i++, d = d.AddDays(1))
                {
                    string cls = "dpn-day" + (d.Month != month.Month ? " dpn-other" : "") + (d == today ? " dpn-today" : "")
                        + (d == selected ? " dpn-selected" : "");
                    h.Append("<td class=\"").Append(cls).Append("\">").Append(Link("Day|" + Day(d), d.Day.ToString(CultureInfo.InvariantCulture)))
                        .Append("</td>");
                }
                h.Append("</tr>");
            }
            h.Append("</table>");
            writer.Write(h.ToString());
        }

        private string Link(string argument, string html)
        {
            string href = Page != null ? Page.ClientScript.GetPostBackClientHyperlink(this, argument) : "#";
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\">" + html + "</a>";
        }

        private static string Day(DateTime d)
        {
            return d.ToString(WireDay, CultureInfo.InvariantCulture);
        }
    }
}
