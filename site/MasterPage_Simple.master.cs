using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The plain master of the scheduling pages: header with the active service centre, and the page's content.
/// </summary>
public partial class MasterPage_Simple : MasterPage
{
    protected ScriptManager ScriptManager1;
    protected Label lblServiceCenter;
    protected ContentPlaceHolder AppPgPlcHldr;
}
