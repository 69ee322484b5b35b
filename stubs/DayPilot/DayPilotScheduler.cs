// Stand-in for DayPilot's DayPilotScheduler (DayPilot.Web.Ui): a plain scheduler grid rendered as HTML, with
// events bound from a DataTable, drag and drop by an inline script, and every user action sent as a full postback.
//
// Grid: ViewType="Days" gives one row per day (Days days from StartDate); ViewType="Resources" gives one row per
// entry of Resources over Days days from StartDate. The columns are cells of CellDuration minutes from
// BusinessBeginsHour to BusinessEndsHour of each day. Each event is a box over its cells with its text.
// While rendering, BeforeHeaderRender is raised for each day header (the row header in the Days view, the date
// header over the columns in the Resources view), BeforeCellRender for each cell and BeforeEventRender for each event.
//
// Postback: __doPostBack(UniqueID, argument). The argument is '|'-separated, dates are invariant
// "yyyy-MM-ddTHH:mm:ss" (without seconds, or a date alone, are accepted too), and ids must not hold '|':
//   Move|<id>|<newStart>|<newEnd>|<newResource>   EventMove. An empty newResource (always so in the Days view)
//                                                 keeps the event's resource. OldStart/OldEnd come from the data.
//                                                 Example: Move|6f1c...e2|2024-05-14T10:00:00|2024-05-14T12:00:00|E100
//   Resize|<id>|<newStart>|<newEnd>               EventResize; Resource, OldStart, OldEnd come from the data.
//                                                 Example: Resize|6f1c...e2|2024-05-14T10:00:00|2024-05-14T13:30:00
//   Menu|<id>|<command>                           EventMenuClick; Start, End, ResourceId, Text come from the data.
//                                                 Example: Menu|6f1c...e2|Copy
//   Range|<start>|<end>|<resource>                TimeRangeSelected; ColumnId = resource ("" in the Days view).
//                                                 Example: Range|2024-05-14T14:00:00|2024-05-14T15:00:00|E200
//   Command|<command>                             Command. Example: Command|navigate
// The control does not call ClientScript.ValidateEvent, so these free-form arguments pass with EnableEventValidation on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CommandEventArgs = DayPilot.Web.Ui.Events.CommandEventArgs;
using CommandEventHandler = DayPilot.Web.Ui.Events.CommandEventHandler;
using DayPilot.Web.Ui.Enums;
using DayPilot.Web.Ui.Events;

namespace DayPilot.Web.Ui
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class DayPilotScheduler : WebControl, IPostBackEventHandler
    {
        private const string WireDate = "yyyy-MM-ddTHH:mm:ss";
        private static readonly string[] WireDates = { WireDate, "yyyy-MM-ddTHH:mm", "yyyy-MM-dd" };
        private const int HeaderRowHeight = 20;
        private static string script;

        private readonly ResourceCollection resources = new ResourceCollection();
        private List<Ev> storedEvents;   // from the view state: what the last response showed
        private List<Ev> events;         // what this response shows
        private string updateData;

        public DayPilotScheduler() : base(HtmlTextWriterTag.Div)
        {
        }

        #region Properties set by the markup or the page

        public ViewTypeEnum ViewType
        {
            get { object o = ViewState["ViewType"]; return o == null ? ViewTypeEnum.Resources : (ViewTypeEnum)o; }
            set { ViewState["ViewType"] = value; }
        }

        public DateTime StartDate
        {
            get { object o = ViewState["StartDate"]; return o == null ? DateTime.Today : (DateTime)o; }
            set { ViewState["StartDate"] = value; }
        }

        /// <summary>Number of days shown: rows in the Days view, column blocks in the Resources view.</summary>
        public int Days
        {
            get { return GetInt("Days", 1); }
            set { ViewState["Days"] = value; }
        }

        /// <summary>Minutes per cell; moves, resizes and selections snap to it.</summary>
        public int CellDuration
        {
            get { return GetInt("CellDuration", 60); }
            set { ViewState["CellDuration"] = value; }
        }

        /// <summary>Cell width in pixels.</summary>
        public int CellWidth
        {
            get { return GetInt("CellWidth", 40); }
            set { ViewState["CellWidth"] = value; }
        }

        /// <summary>Height in pixels of one event lane; a row is as high as its overlapping events need.</summary>
        public int EventHeight
        {
            get { return GetInt("EventHeight", 25); }
            set { ViewState["EventHeight"] = value; }
        }

        /// <summary>Width in pixels of the row headers (days or resource names).</summary>
        public int RowHeaderWidth
        {
            get { return GetInt("RowHeaderWidth", 100); }
            set { ViewState["RowHeaderWidth"] = value; }
        }

        /// <summary>First hour of the day shown (0-23).</summary>
        public int BusinessBeginsHour
        {
            get { return GetInt("BusinessBeginsHour", 0); }
            set { ViewState["BusinessBeginsHour"] = value; }
        }

        /// <summary>Hour at which the shown day ends (1-24).</summary>
        public int BusinessEndsHour
        {
            get { return GetInt("BusinessEndsHour", 24); }
            set { ViewState["BusinessEndsHour"] = value; }
        }

        /// <summary>Format of the day headers (a DateTime format string).</summary>
        public string HeaderDateFormat
        {
            get { return (string)ViewState["HeaderDateFormat"] ?? "d"; }
            set { ViewState["HeaderDateFormat"] = value; }
        }

        /// <summary>ID of the DayPilotMenu shown on right-click of an event; "" for none.</summary>
        public string ContextMenuID
        {
            get { return (string)ViewState["ContextMenuID"] ?? ""; }
            set { ViewState["ContextMenuID"] = value; }
        }

        public string DataStartField { get { return GetString("DataStartField"); } set { ViewState["DataStartField"] = value; } }
        public string DataEndField { get { return GetString("DataEndField"); } set { ViewState["DataEndField"] = value; } }
        public string DataTextField { get { return GetString("DataTextField"); } set { ViewState["DataTextField"] = value; } }
        /// <summary>Column holding the event id (e.Value).</summary>
        public string DataValueField { get { return GetString("DataValueField"); } set { ViewState["DataValueField"] = value; } }
        /// <summary>Column holding the event's resource id (the row in the Resources view).</summary>
        public string DataResourceField { get { return GetString("DataResourceField"); } set { ViewState["DataResourceField"] = value; } }
        /// <summary>Comma-separated column names whose values e.Tag gives by name.</summary>
        public string DataTagFields { get { return GetString("DataTagFields"); } set { ViewState["DataTagFields"] = value; } }

        /// <summary>A DataTable, DataView, DataSet (its first table) or an enumeration of items. Not kept across
        /// postbacks: when it is set, each response shows its current rows.</summary>
        public object DataSource { get; set; }

        /// <summary>Rows of the Resources view (kept across postbacks).</summary>
        public ResourceCollection Resources
        {
            get { return resources; }
        }

        #endregion

        #region Events

        public event CommandEventHandler Command;
        public event EventMoveEventHandler EventMove;
        public event EventResizeEventHandler EventResize;
        public event EventMenuClickEventHandler EventMenuClick;
        public event TimeRangeSelectedEventHandler TimeRangeSelected;
        public event BeforeEventRenderEventHandler BeforeEventRender;
        public event BeforeCellRenderEventHandler BeforeCellRender;
        public event BeforeHeaderRenderEventHandler BeforeHeaderRender;

        #endregion

        #region Methods called by the page

        public override void DataBind()
        {
            base.DataBind();
            events = ReadData();
        }

        /// <summary>Scrolls the grid so that the cell holding this time is at its left (the Days view, or a time outside
        /// the shown days, uses its time of day).</summary>
        public void SetScrollX(DateTime time)
        {
            ViewState["ScrollX"] = time;
        }

        /// <summary>Asks for a new rendering; with full postbacks every response renders the current data.</summary>
        public void Update()
        {
        }

        /// <summary>As Update(); the data is rendered in the data-update attribute of the grid for client code.</summary>
        public void Update(string data, CallBackUpdateType type)
        {
            // The type argument is ignored in this stub, and the data appears only in the
            // data-update attribute of the next full render. DayPilot's Update sends the data in
            // the callback reply, and there the type decides how much of the control is refreshed.
            updateData = data;
        }

        #endregion

        #region Postback

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] p = (eventArgument ?? "").Split('|');
            Ev ev;
            switch (p[0])
            {
                case "Move":
                    if (p.Length < 4) return;
                    ev = FindEvent(p[1]);
                    if (EventMove != null)
                    {
                        EventMoveEventArgs a = new EventMoveEventArgs();
                        a.Value = p[1];
                        a.NewStart = ParseDate(p[2]);
                        a.NewEnd = ParseDate(p[3]);
                        a.NewResource = p.Length > 4 && p[4] != "" ? p[4] : (ev != null ? ev.Resource : "");
                        if (ev != null) { a.OldStart = ev.Start; a.OldEnd = ev.End; }
                        EventMove(this, a);
                    }
                    break;
                case "Resize":
                    if (p.Length < 4) return;
                    ev = FindEvent(p[1]);
                    if (EventResize != null)
                    {
                        EventResizeEventArgs a = new EventResizeEventArgs();
                        a.Value = p[1];
                        a.NewStart = ParseDate(p[2]);
                        a.NewEnd = ParseDate(p[3]);
                        a.Resource = ev != null ? ev.Resource : "";
                        if (ev != null) { a.OldStart = ev.Start; a.OldEnd = ev.End; }
                        EventResize(this, a);
                    }
                    break;
                case "Menu":
                    if (p.Length < 3) return;
                    ev = FindEvent(p[1]);
                    if (EventMenuClick != null)
                    {
                        EventMenuClickEventArgs a = new EventMenuClickEventArgs();
                        a.Value = p[1];
                        a.Command = string.Join("|", p, 2, p.Length - 2);
                        a.ResourceId = "";
                        if (ev != null) { a.Start = ev.Start; a.End = ev.End; a.ResourceId = ev.Resource; a.Text = ev.Text; }
                        EventMenuClick(this, a);
                    }
                    break;
                case "Range":
                    if (p.Length < 3) return;
                    if (TimeRangeSelected != null)
                    {
                        TimeRangeSelectedEventArgs a = new TimeRangeSelectedEventArgs();
                        a.Start = ParseDate(p[1]);
                        a.End = ParseDate(p[2]);
                        a.ColumnId = p.Length > 3 ? p[3] : "";
                        TimeRangeSelected(this, a);
                    }
                    break;
                case "Command":
                    if (Command != null)
                    {
                        CommandEventArgs a = new CommandEventArgs();
                        a.Command = p.Length > 1 ? string.Join("|", p, 1, p.Length - 1) : "";
                        Command(this, a);
                    }
                    break;
            }
        }

        internal static DateTime ParseDate(string s)
        {
            return DateTime.ParseExact(s, WireDates, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        private Ev FindEvent(string id)
        {
            List<Ev> list = DataSource != null ? ReadData() : (events ?? storedEvents);
            if (list != null)
                foreach (Ev ev in list)
                    if (ev.Id == id)
                        return ev;
            return null;
        }

        #endregion

        #region Data

        private sealed class Ev
        {
            public string Id, Text, Resource;
            public DateTime Start, End;
            public string[] Tags;
        }

        private string[] TagNames()
        {
            List<string> names = new List<string>();
            foreach (string n in DataTagFields.Split(','))
                if (n.Trim() != "")
                    names.Add(n.Trim());
            return names.ToArray();
        }

        private List<Ev> ReadData()
        {
            List<Ev> list = new List<Ev>();
            object source = DataSource;
            if (source is DataSet)
                source = ((DataSet)source).Tables.Count > 0 ? ((DataSet)source).Tables[0] : null;
            IEnumerable items = source is DataTable ? ((DataTable)source).Rows : source as IEnumerable;
            if (items == null)
                return list;
            string[] tagNames = TagNames();
            foreach (object item in items)
            {
                DataRow row = item as DataRow;
                if (row != null && (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached))
                    continue;
                object start = Field(item, DataStartField), end = Field(item, DataEndField);
                if (start == null || start is DBNull || end == null || end is DBNull)
                    continue;
                Ev ev = new Ev();
                ev.Start = Convert.ToDateTime(start, CultureInfo.CurrentCulture);
                ev.End = Convert.ToDateTime(end, CultureInfo.CurrentCulture);
                ev.Id = Text(Field(item, DataValueField));
                ev.Text = Text(Field(item, DataTextField));
                ev.Resource = Text(Field(item, DataResourceField));
                ev.Tags = new string[tagNames.Length];
                for (int i = 0; i < tagNames.Length; i++)
                    ev.Tags[i] = Text(Field(item, tagNames[i]));
                list.Add(ev);
            }
            return list;
        }

        private static object Field(object item, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            DataRow row = item as DataRow;
            if (row != null)
                return row[name];
            return DataBinder.GetPropertyValue(item, name);
        }

        private static string Text(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // View state: the control's properties, the resources and the events last shown (used when the page sets no
        // DataSource on a postback).
        protected override object SaveViewState()
        {
            string[] res = new string[resources.Count * 2];
            for (int i = 0; i < resources.Count; i++)
            {
                res[i * 2] = resources[i].Name;
                res[i * 2 + 1] = resources[i].Id;
            }
            ArrayList evs = new ArrayList();
            foreach (Ev ev in events ?? storedEvents ?? new List<Ev>())
            {
                string[] e = new string[5 + ev.Tags.Length];
                e[0] = ev.Id;
                e[1] = ev.Start.ToString(WireDate, CultureInfo.InvariantCulture);
                e[2] = ev.End.ToString(WireDate, CultureInfo.InvariantCulture);
                e[3] = ev.Text;
                e[4] = ev.Resource;
                ev.Tags.CopyTo(e, 5);
                evs.Add(e);
            }
            return new Triplet(base.SaveViewState(), res, evs);
        }

        protected override void LoadViewState(object savedState)
        {
            Triplet t = savedState as Triplet;
            if (t == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(t.First);
            string[] res = t.Second as string[];
            if (res != null)
            {
                resources.Clear();
                for (int i = 0; i + 1 < res.Length; i += 2)
                    resources.Add(res[i], res[i + 1]);
            }
            ArrayList evs = t.Third as ArrayList;
            if (evs != null)
            {
                storedEvents = new List<Ev>();
                foreach (string[] e in evs)
                {
                    Ev ev = new Ev();
                    ev.Id = e[0];
                    ev.Start = ParseDate(e[1]);
                    ev.End = ParseDate(e[2]);
                    ev.Text = e[3];
                    ev.Resource = e[4];
                    ev.Tags = new string[e.Length - 5];
                    Array.Copy(e, 5, ev.Tags, 0, ev.Tags.Length);
                    storedEvents.Add(ev);
                }
            }
        }

        #endregion

        #region Rendering

        private sealed class Row
        {
            public DateTime Base;     // the columns' offsets count from here
            public DateTime Day;      // the day of a Days-view row
            public string ResourceId;
            public string Name;
            public string HeaderHtml;
            public int Top, Height;
            public List<Seg> Segs = new List<Seg>();
        }

        private sealed class Seg
        {
            public Ev Ev;
            public double X0, X1;     // pixels from the first column
            public long PreMs;        // time of the event before this box (an event continued from the day before)
            public int Lane;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (DataSource != null)
                events = ReadData();
            else if (events == null)
                events = storedEvents ?? new List<Ev>();
            if (Page != null)
            {
                Styles.Register(Page);
                Page.ClientScript.GetPostBackEventReference(this, "");   // makes the page render __doPostBack
                Page.ClientScript.RegisterClientScriptBlock(typeof(DayPilotScheduler), "DayPilotLite", Script(), true);
            }
        }

        private static string Script()
        {
            if (script == null)
                using (Stream s = typeof(DayPilotScheduler).Assembly.GetManifestResourceStream("DayPilot.scheduler.js"))
                using (StreamReader r = new StreamReader(s))
                    script = r.ReadToEnd();
            return script;
        }

        private List<int> Columns()
        {
            int begin = Math.Max(0, Math.Min(23, BusinessBeginsHour)) * 60;
            int end = Math.Max(1, Math.Min(24, BusinessEndsHour)) * 60;
            if (end <= begin) { begin = 0; end = 1440; }
            int dur = Math.Max(1, CellDuration);
            int blocks = ViewType == ViewTypeEnum.Days ? 1 : Math.Max(1, Days);
            List<int> cols = new List<int>();
            for (int d = 0; d < blocks; d++)
                for (int m = begin; m < end; m += dur)
                    cols.Add(d * 1440 + m);
            return cols;
        }

        private List<Row> Rows()
        {
            List<Row> rows = new List<Row>();
            DateTime start = StartDate.Date;
            if (ViewType == ViewTypeEnum.Days)
            {
                for (int i = 0; i < Math.Max(1, Days); i++)
                {
                    Row r = new Row();
                    r.Base = r.Day = start.AddDays(i);
                    r.ResourceId = "";
                    rows.Add(r);
                }
            }
            else
            {
                foreach (Resource res in resources)
                {
                    Row r = new Row();
                    r.Base = start;
                    r.ResourceId = res.Id ?? "";
                    r.Name = res.Name;
                    rows.Add(r);
                }
            }
            return rows;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            List<int> cols = Columns();
            List<Row> rows = Rows();
            int dur = Math.Max(1, CellDuration), cw = CellWidth, rhw = RowHeaderWidth, eh = EventHeight;
            bool days = ViewType == ViewTypeEnum.Days;

            // Day headers first (BeforeHeaderRender): their lines decide the height of the header or of the row.
            int dayHeaderHeight = HeaderRowHeight;
            Dictionary<int, string> dayHeaders = new Dictionary<int, string>();
            foreach (Row r in rows)
                r.HeaderHtml = days ? HeaderHtml(r.Day) : HttpUtility.HtmlEncode(r.Name ?? "");
            if (!days)
                foreach (int c in cols)
                    if (!dayHeaders.ContainsKey(c / 1440))
                    {
                        dayHeaders[c / 1440] = HeaderHtml(StartDate.Date.AddDays(c / 1440));
                        dayHeaderHeight = Math.Max(dayHeaderHeight, LinesHeight(dayHeaders[c / 1440]));
                    }
            int headerHeight = days ? HeaderRowHeight : dayHeaderHeight + HeaderRowHeight;

            // Place the events: one box per row they cross, in lanes where they overlap.
            foreach (Row r in rows)
            {
                foreach (Ev ev in events ?? new List<Ev>())
                {
                    if (!days && ev.Resource.Trim() != r.ResourceId.Trim())
                        continue;
                    Seg seg = null;
                    DateTime evEnd = ev.End > ev.Start ? ev.End : ev.Start.AddMinutes(1);
                    for (int k = 0; k < cols.Count; k++)
                    {
                        DateTime cs = r.Base.AddMinutes(cols[k]), ce = cs.AddMinutes(dur);
                        DateTime os = ev.Start > cs ? ev.Start : cs, oe = evEnd < ce ? evEnd : ce;
                        if (oe <= os)
                            continue;
                        double x0 = k * cw + (os - cs).TotalMinutes / dur * cw, x1 = k * cw + (oe - cs).TotalMinutes / dur * cw;
                        if (seg == null)
                        {
                            seg = new Seg();
                            seg.Ev = ev;
                            seg.X0 = x0;
                            seg.PreMs = (long)(os - ev.Start).TotalMilliseconds;
                        }
                        seg.X1 = Math.Max(x1, seg.X0 + 4);
                    }
                    if (seg != null)
                        r.Segs.Add(seg);
                }
                r.Segs.Sort(delegate (Seg a, Seg b) { int c = a.X0.CompareTo(b.X0); return c != 0 ? c : b.X1.CompareTo(a.X1); });
                List<double> laneEnds = new List<double>();
                foreach (Seg s in r.Segs)
                {
                    int lane = laneEnds.FindIndex(x => x <= s.X0 + 0.5);
                    if (lane < 0) { lane = laneEnds.Count; laneEnds.Add(0); }
                    laneEnds[lane] = s.X1;
                    s.Lane = lane;
                }
                r.Height = Math.Max(Math.Max(1, laneEnds.Count) * eh, LinesHeight(r.HeaderHtml));
            }
            int top = headerHeight;
            foreach (Row r in rows) { r.Top = top; top += r.Height; }
            int width = rhw + cols.Count * cw;

            StringBuilder h = new StringBuilder();
            h.Append("<div id=\"").Append(ClientID).Append("\" class=\"dps");
            if (!string.IsNullOrEmpty(CssClass)) h.Append(' ').Append(Attr(CssClass));
            h.Append("\" data-uid=\"").Append(Attr(UniqueID)).Append('"');
            if (updateData != null) h.Append(" data-update=\"").Append(Attr(updateData)).Append('"');
            string style = (Width.IsEmpty ? "" : "width:" + Width.ToString(CultureInfo.InvariantCulture) + ";")
                + (Height.IsEmpty ? "" : "height:" + Height.ToString(CultureInfo.InvariantCulture) + ";");
            if (style != "") h.Append(" style=\"").Append(style).Append('"');
            h.Append("><div class=\"dps-inner\" style=\"width:").Append(width).Append("px;height:").Append(top).Append("px\">");
            Box(h, "dps-corner", 0, 0, rhw, headerHeight, null);

            // Header: the days over the columns (Resources view), then the hours.
            for (int k = 0; k < cols.Count;)
            {
                int n = 1;
                while (k + n < cols.Count && cols[k + n] / 1440 == cols[k] / 1440) n++;
                if (!days)
                    Box(h, "dps-header dps-dayheader", rhw + k * cw, 0, n * cw, dayHeaderHeight, dayHeaders[cols[k] / 1440]);
                for (int j = k; j < k + n;)
                {
                    int m = 1;
                    if (dur < 60)
                        while (j + m < k + n && cols[j + m] / 60 == cols[j] / 60) m++;
                    string label = new DateTime(2000, 1, 1).AddMinutes(cols[j] % 1440).ToString("HH:mm", CultureInfo.InvariantCulture);
                    Box(h, "dps-header dps-timeheader", rhw + j * cw, headerHeight - HeaderRowHeight, m * cw, HeaderRowHeight, HttpUtility.HtmlEncode(label));
                    j += m;
                }
                k += n;
            }

            // Rows: header, cells, events.
            Dictionary<Ev, BeforeEventRenderEventArgs> rendered = new Dictionary<Ev, BeforeEventRenderEventArgs>();
            string[] tagNames = TagNames();
            foreach (Row r in rows)
            {
                Box(h, "dps-rowheader", 0, r.Top, rhw, r.Height, r.HeaderHtml);
                for (int k = 0; k < cols.Count; k++)
                {
                    BeforeCellRenderEventArgs ca = new BeforeCellRenderEventArgs();
                    ca.Start = r.Base.AddMinutes(cols[k]);
                    ca.ResourceId = r.ResourceId;
                    ca.BackgroundColor = "#ffffff";
                    if (BeforeCellRender != null)
                        BeforeCellRender(this, ca);
                    h.Append("<div class=\"dps-cell\" style=\"left:").Append(rhw + k * cw).Append("px;top:").Append(r.Top)
                        .Append("px;width:").Append(cw).Append("px;height:").Append(r.Height).Append("px;background-color:")
                        .Append(Attr(ca.BackgroundColor ?? "")).Append("\"></div>");
                }
                foreach (Seg s in r.Segs)
                {
                    BeforeEventRenderEventArgs ea;
                    if (!rendered.TryGetValue(s.Ev, out ea))
                    {
                        ea = new BeforeEventRenderEventArgs();
                        ea.Start = s.Ev.Start;
                        ea.Value = s.Ev.Id;
                        ea.ColumnId = s.Ev.Resource;
                        ea.Tag = new TagCollection(tagNames, s.Ev.Tags.Length == tagNames.Length ? s.Ev.Tags : new string[tagNames.Length]);
                        ea.ToolTip = s.Ev.Text;
                        ea.EventRightClickEnabled = ea.EventResizeEnabled = ea.EventMoveEnabled = ea.EventClickEnabled = true;
                        if (BeforeEventRender != null)
                            BeforeEventRender(this, ea);
                        rendered[s.Ev] = ea;
                    }
                    RenderEvent(h, s, ea, r.Top + s.Lane * eh, rhw, cw, eh);
                }
            }
            h.Append("</div></div>");

            // The client part: what the inline script needs to turn mouse positions into cells and times.
            h.Append("<script type=\"text/javascript\">DayPilotLite.init(\"").Append(ClientID).Append("\",{uid:\"")
                .Append(HttpUtility.JavaScriptStringEncode(UniqueID)).Append("\",menu:\"").Append(HttpUtility.JavaScriptStringEncode(MenuClientID()))
                .Append("\",cw:").Append(cw).Append(",rhw:").Append(rhw).Append(",hh:").Append(headerHeight).Append(",dur:").Append(dur)
                .Append(",move:").Append(EventMove != null ? 1 : 0).Append(",resize:").Append(EventResize != null ? 1 : 0)
                .Append(",range:").Append(TimeRangeSelected != null ? 1 : 0).Append(",sx:").Append(ScrollPixels(cols, cw, dur))
                .Append(",cols:[").Append(string.Join(",", cols)).Append("],rows:[");
            for (int i = 0; i < rows.Count; i++)
            {
                if (i > 0) h.Append(',');
                h.Append("{t:").Append(rows[i].Top).Append(",h:").Append(rows[i].Height).Append(",b:\"")
                    .Append(rows[i].Base.ToString(WireDate, CultureInfo.InvariantCulture)).Append("\",r:\"")
                    .Append(HttpUtility.JavaScriptStringEncode(rows[i].ResourceId)).Append("\"}");
            }
            h.Append("]});</script>");
            writer.Write(h.ToString());
        }

        private void RenderEvent(StringBuilder h, Seg s, BeforeEventRenderEventArgs ea, int top, int rhw, int cw, int eh)
        {
            h.Append("<div class=\"dps-event").Append(ea.EventMoveEnabled && EventMove != null ? " dps-movable" : "")
                .Append("\" data-id=\"").Append(Attr(s.Ev.Id))
                .Append("\" data-s=\"").Append(s.Ev.Start.ToString(WireDate, CultureInfo.InvariantCulture))
                .Append("\" data-e=\"").Append(s.Ev.End.ToString(WireDate, CultureInfo.InvariantCulture))
                .Append("\" data-c=\"").Append((s.X0 / cw).ToString("0.###", CultureInfo.InvariantCulture))
                .Append("\" data-pre=\"").Append(s.PreMs)
                .Append("\" data-move=\"").Append(ea.EventMoveEnabled ? 1 : 0)
                .Append("\" data-resize=\"").Append(ea.EventResizeEnabled ? 1 : 0)
                .Append("\" data-rc=\"").Append(ea.EventRightClickEnabled ? 1 : 0)
                .Append("\" data-click=\"").Append(ea.EventClickEnabled ? 1 : 0).Append('"');
            if (!string.IsNullOrEmpty(ea.ToolTip))
                h.Append(" title=\"").Append(Attr(ea.ToolTip)).Append('"');
            h.Append(" style=\"left:").Append(((rhw + s.X0)).ToString("0.#", CultureInfo.InvariantCulture))
                .Append("px;top:").Append(top + 1).Append("px;width:").Append((s.X1 - s.X0).ToString("0.#", CultureInfo.InvariantCulture))
                .Append("px;height:").Append(eh - 2).Append("px;");
            if (!string.IsNullOrEmpty(ea.BackgroundImage))
                h.Append("background-image:url(").Append(Attr(ea.BackgroundImage)).Append(");");
            if (!string.IsNullOrEmpty(ea.BackgroundRepeat))
                h.Append("background-repeat:").Append(Attr(ea.BackgroundRepeat)).Append(';');
            h.Append("\"><div class=\"dps-event-inner\">").Append(HttpUtility.HtmlEncode(s.Ev.Text)).Append("</div>");
            if (ea.EventResizeEnabled && EventResize != null)
                h.Append("<div class=\"dps-resize\"></div>");
            h.Append("</div>");
        }

        private string HeaderHtml(DateTime day)
        {
            BeforeHeaderRenderEventArgs a = new BeforeHeaderRenderEventArgs();
            a.Date = day;
            a.InnerHTML = HttpUtility.HtmlEncode(day.ToString(HeaderDateFormat, CultureInfo.CurrentCulture));
            if (BeforeHeaderRender != null)
                BeforeHeaderRender(this, a);
            return a.InnerHTML ?? "";
        }

        // Height a header needs for its lines: one, and one more for each <br> the page added.
        private static int LinesHeight(string html)
        {
            int lines = 1;
            for (int i = html.IndexOf("<br", StringComparison.OrdinalIgnoreCase); i >= 0; i = html.IndexOf("<br", i + 3, StringComparison.OrdinalIgnoreCase))
                lines++;
            return lines * 13 + 7;
        }

        private static void Box(StringBuilder h, string cls, int left, int top, int width, int height, string html)
        {
            h.Append("<div class=\"").Append(cls).Append("\" style=\"left:").Append(left).Append("px;top:").Append(top)
                .Append("px;width:").Append(width).Append("px;height:").Append(height).Append("px\">").Append(html).Append("</div>");
        }

        private int ScrollPixels(List<int> cols, int cw, int dur)
        {
            object o = ViewState["ScrollX"];
            if (o == null || cols.Count == 0)
                return -1;
            DateTime t = (DateTime)o;
            double offset = ViewType == ViewTypeEnum.Days ? t.TimeOfDay.TotalMinutes : (t - StartDate.Date).TotalMinutes;
            if (offset < 0 || offset >= Math.Max(1, Days) * 1440)
                offset = t.TimeOfDay.TotalMinutes;   // a time on another day than shown: its time of day on the first day
            int k = 0;
            while (k + 1 < cols.Count && cols[k + 1] <= offset) k++;
            return k * cw;
        }

        private string MenuClientID()
        {
            if (ContextMenuID == "")
                return "";
            Control c = NamingContainer != null ? NamingContainer.FindControl(ContextMenuID) : null;
            if (c == null && Page != null)
                c = Page.FindControl(ContextMenuID);
            DayPilotMenu menu = c as DayPilotMenu;
            return menu != null && menu.Visible ? menu.ClientID : "";
        }

        private static string Attr(string s)
        {
            return HttpUtility.HtmlAttributeEncode(s ?? "");
        }

        private int GetInt(string key, int fallback)
        {
            object o = ViewState[key];
            return o == null ? fallback : (int)o;
        }

        private string GetString(string key)
        {
            return (string)ViewState[key] ?? "";
        }

        #endregion
    }
}
