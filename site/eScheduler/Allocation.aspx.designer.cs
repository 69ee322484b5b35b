// Fields of the controls that Allocation.aspx declares (ASP.NET binds each control to the field of its ID).
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class eScheduler_Allocation1
{
    protected DayPilot.Web.Ui.DayPilotScheduler DayPilotScheduler1;
    protected DayPilot.Web.Ui.DayPilotNavigator DayPilotNavigator1;
    protected DayPilot.Web.Ui.DayPilotMenu Menu1;
    protected Label lblErrorMessage;
    protected Label lblError;
    protected Label lblResourceName;
    protected Label lblResourceNameValue;
    protected Label lblStartDate;
    protected Label lblStartDateValue;
    protected Label lblShiftHours;
    protected Label lblShiftHoursValue;
    protected Label lblHeader;
    protected HyperLink hlnkReallocation;
    protected Button btnSave;
    protected HtmlInputButton btnCancle;
    protected HiddenField hdnDate;
    protected HiddenField hdnCopy;
    protected HiddenField hdnAlloc;
    protected HiddenField hdnDealloc;
    protected HiddenField hdnRealloc;
}
