// Stand-in for DayPilot's event arguments and handler delegates (DayPilot.Web.Ui.Events and
// DayPilot.Web.Ui.Events.Navigator): plain classes carrying what the scheduler, navigator and menu hand to the page.
using System;

namespace DayPilot.Web.Ui.Events
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);
    public delegate void EventMoveEventHandler(object sender, EventMoveEventArgs e);
    public delegate void EventResizeEventHandler(object sender, EventResizeEventArgs e);
    public delegate void EventMenuClickEventHandler(object sender, EventMenuClickEventArgs e);
    public delegate void TimeRangeSelectedEventHandler(object sender, TimeRangeSelectedEventArgs e);
    public delegate void BeforeEventRenderEventHandler(object sender, BeforeEventRenderEventArgs e);
    public delegate void BeforeCellRenderEventHandler(object sender, BeforeCellRenderEventArgs e);
    public delegate void BeforeHeaderRenderEventHandler(object sender, BeforeHeaderRenderEventArgs e);

    /// <summary>A command posted by client code (DayPilotLite.command(clientId, "navigate")).</summary>
    public class CommandEventArgs : EventArgs
    {
        public string Command { get; internal set; }
    }

    /// <summary>An event dragged to other cells; the old values come from the bound data.</summary>
    public class EventMoveEventArgs : EventArgs
    {
        public string Value { get; internal set; }
        public DateTime OldStart { get; internal set; }
        public DateTime OldEnd { get; internal set; }
        public DateTime NewStart { get; internal set; }
        public DateTime NewEnd { get; internal set; }
        public string NewResource { get; internal set; }
    }

    /// <summary>An event whose end (or start) was dragged; Resource is the event's row.</summary>
    public class EventResizeEventArgs : EventArgs
    {
        public string Value { get; internal set; }
        public DateTime OldStart { get; internal set; }
        public DateTime OldEnd { get; internal set; }
        public DateTime NewStart { get; internal set; }
        public DateTime NewEnd { get; internal set; }
        public string Resource { get; internal set; }
    }

    /// <summary>A context-menu item clicked on an event; Start, End, ResourceId and Text are the event's.</summary>
    public class EventMenuClickEventArgs : EventArgs
    {
        public string Command { get; internal set; }
        public string Value { get; internal set; }
        public DateTime Start { get; internal set; }
        public DateTime End { get; internal set; }
        public string ResourceId { get; internal set; }
        public string Text { get; internal set; }
    }

    /// <summary>Free cells selected in the scheduler (ColumnId is the row's resource id, "" in the Days view),
    /// or a day clicked in the navigator (Start is the day, End the next day, ColumnId "").</summary>
    public class TimeRangeSelectedEventArgs : EventArgs
    {
        public DateTime Start { get; internal set; }
        public DateTime End { get; internal set; }
        public string ColumnId { get; internal set; }
    }

    /// <summary>An event about to be rendered; the page may change its tooltip, background and what the user may do.</summary>
    public class BeforeEventRenderEventArgs : EventArgs
    {
        public DateTime Start { get; internal set; }
        public string Value { get; internal set; }
        /// <summary>The event's resource id.</summary>
        public string ColumnId { get; internal set; }
        /// <summary>The columns named by DataTagFields.</summary>
        public TagCollection Tag { get; internal set; }
        public string ToolTip { get; set; }
        public string BackgroundImage { get; set; }
        public string BackgroundRepeat { get; set; }
        public bool EventRightClickEnabled { get; set; }
        public bool EventResizeEnabled { get; set; }
        public bool EventMoveEnabled { get; set; }
        public bool EventClickEnabled { get; set; }
    }

    /// <summary>A grid cell about to be rendered (Start is the cell's start; ResourceId is the row's, "" in the Days view).</summary>
    public class BeforeCellRenderEventArgs : EventArgs
    {
        public DateTime Start { get; internal set; }
        public string ResourceId { get; internal set; }
        public string BackgroundColor { get; set; }
    }

    /// <summary>A day header about to be rendered (the row header in the Days view, the date header over the
    /// columns in the Resources view). InnerHTML starts as the date in HeaderDateFormat, HTML-encoded, and is written raw.</summary>
    public class BeforeHeaderRenderEventArgs : EventArgs
    {
        public DateTime Date { get; internal set; }
        public string InnerHTML { get; set; }
    }

    /// <summary>The values of an event's tag columns (DataTagFields), by column name (any case), as strings.</summary>
    public class TagCollection
    {
        private readonly string[] names;
        private readonly string[] values;

        internal TagCollection(string[] names, string[] values)
        {
            this.names = names;
            this.values = values;
        }

        public int Count { get { return names.Length; } }

        public string this[string name]
        {
            get
            {
                for (int i = 0; i < names.Length; i++)
                    if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                        return values[i];
                return null;
            }
        }
    }
}

namespace DayPilot.Web.Ui.Events.Navigator
{
    public delegate void VisibleRangeChangedEventHandler(object sender, VisibleRangeChangedEventArgs e);

    /// <summary>The navigator went to another month (previous/next).</summary>
    public class VisibleRangeChangedEventArgs : EventArgs
    {
    }
}
