// Fields of the controls that Reallocation.aspx declares (ASP.NET binds each control to the field of its ID).
using System.Web.UI.WebControls;

public partial class eScheduler_Reallocation1
{
    protected DayPilot.Web.Ui.DayPilotScheduler DayPilotScheduler1;
    protected DayPilot.Web.Ui.DayPilotMenu Menu1;
    protected UserControls_GridPagingControl ucPaging;
    protected Label lblErrorMessage;
    protected Label lblSearchResult;
    protected Label lblStartDate;
    protected Label lblStartDateValue;
    protected Label DailyView;
    protected HyperLink hlnkAllocation;
    protected TextBox txtMechanic1;
    protected TextBox txtMechanic2;
    protected AjaxControlToolkit.TextBoxWatermarkExtender txtWatermarkExt1;
    protected AjaxControlToolkit.TextBoxWatermarkExtender txtWatermarkExt2;
    protected Button btnSearch;
    protected Button btnClearFilter;
    protected Button btnSave;
    protected Button btnCancle;
    protected HiddenField hdnCopy;
    protected HiddenField hdnAlloc;
    protected HiddenField hdnRealloc;
    protected HiddenField hdnDealloc;
}
