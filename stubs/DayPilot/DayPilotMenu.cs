// Stand-in for DayPilot's DayPilotMenu and MenuItem (DayPilot.Web.Ui): a hidden list of items that a
// DayPilotScheduler shows on right-click of an event (its ContextMenuID names the menu's ID). A PostBack or Default
// item posts the scheduler's EventMenuClick with the item's Command (see DayPilotScheduler.cs for the argument).
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web;
using System.Web.UI;

namespace DayPilot.Web.Ui
{
    public class MenuItem
    {
        public string Text { get; set; }
        public MenuItemAction Action { get; set; }
        public string Command { get; set; }
    }

    public class MenuItemCollection : Collection<MenuItem>
    {
    }

    [ParseChildren(true, "MenuItems")]
    [PersistChildren(false)]
    public class DayPilotMenu : Control
    {
        private readonly MenuItemCollection items = new MenuItemCollection();

        public string MenuTitle
        {
            get { return (string)ViewState["MenuTitle"]; }
            set { ViewState["MenuTitle"] = value; }
        }

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuItemCollection MenuItems
        {
            get { return items; }
        }

        // The items are kept across postbacks, so a page that fills them only on the first load keeps its menu.
        protected override object SaveViewState()
        {
            string[] flat = new string[items.Count * 3];
            for (int i = 0; i < items.Count; i++)
            {
                flat[i * 3] = items[i].Text;
                flat[i * 3 + 1] = items[i].Action.ToString();
                flat[i * 3 + 2] = items[i].Command;
            }
            return new Pair(base.SaveViewState(), flat);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            if (pair == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(pair.First);
            string[] flat = pair.Second as string[];
            if (flat == null)
                return;
            items.Clear();
            for (int i = 0; i + 2 < flat.Length; i += 3)
            {
                MenuItem item = new MenuItem();
                item.Text = flat[i];
                item.Action = (MenuItemAction)System.Enum.Parse(typeof(MenuItemAction), flat[i + 1]);
                item.Command = flat[i + 2];
                items.Add(item);
            }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Styles.Register(Page);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\" class=\"dpm\" style=\"display:none\">");
            if (!string.IsNullOrEmpty(MenuTitle))
                writer.Write("<div class=\"dpm-title\">" + HttpUtility.HtmlEncode(MenuTitle) + "</div>");
            foreach (MenuItem item in items)
            {
                writer.Write("<div class=\"dpm-item\" data-command=\"" + HttpUtility.HtmlAttributeEncode(item.Command ?? "")
                    + "\" data-action=\"" + item.Action + "\">" + HttpUtility.HtmlEncode(item.Text ?? "") + "</div>");
            }
            writer.Write("</div>");
        }
    }
}
