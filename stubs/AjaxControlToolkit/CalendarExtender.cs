// Stand-in for AjaxControlToolkit's CalendarExtender: the target text box takes the date as typed in Format;
// the extender tells the box its format (placeholder) instead of showing a pop-up calendar.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Format
        {
            get { return (string)ViewState["Format"] ?? "d"; }
            set { ViewState["Format"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = NamingContainer.FindControl(TargetControlID) as TextBox;
            if (target != null)
                target.Attributes["placeholder"] = Format;
        }
    }
}
