// Stand-in for AjaxControlToolkit's TextBoxWatermarkExtender: the target text box shows WatermarkText as its
// placeholder while it is empty.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class TextBoxWatermarkExtender : Control
    {
        public string TargetControlID { get; set; }

        public string WatermarkText
        {
            get { return (string)ViewState["WatermarkText"]; }
            set { ViewState["WatermarkText"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = NamingContainer.FindControl(TargetControlID) as TextBox;
            if (target != null)
                target.Attributes["placeholder"] = WatermarkText;
        }
    }
}
