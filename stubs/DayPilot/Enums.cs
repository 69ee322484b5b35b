// Stand-in for DayPilot's enumerations (DayPilot.Web.Ui.Enums and DayPilot.Web.Ui.MenuItemAction):
// only the values the pages and their markup use.
namespace DayPilot.Web.Ui.Enums
{
    /// <summary>What DayPilotScheduler.ViewType="..." in the markup names: the meaning of the grid's rows.</summary>
    public enum ViewTypeEnum
    {
        /// <summary>One row per resource of Resources; the columns run over Days days from StartDate.</summary>
        Resources,
        /// <summary>One row per day, Days days from StartDate; the columns run over one day.</summary>
        Days
    }

    /// <summary>The kind of refresh Update(data, type) asks for; with full postbacks the control always renders all.</summary>
    public enum CallBackUpdateType
    {
        Full
    }
}

namespace DayPilot.Web.Ui
{
    /// <summary>What a menu item does when clicked. Default and PostBack both post the EventMenuClick back.</summary>
    public enum MenuItemAction
    {
        Default,
        PostBack
    }
}
