// Part of the DayPilot stand-in (DayPilot.Web.Ui): the one style sheet of the scheduler grid, the context menu and
// the navigator, registered once per page by whichever of the controls renders first.
using System.Web.UI;

namespace DayPilot.Web.Ui
{
    internal static class Styles
    {
        private const string Css =
            ".dps{position:relative;overflow:auto;border:1px solid #aaa;font:11px Tahoma,Arial,sans-serif;background:#fff}" +
            ".dps-inner{position:relative}" +
            ".dps-inner>div{position:absolute;box-sizing:border-box;overflow:hidden}" +
            ".dps-corner,.dps-header,.dps-rowheader{background:#eee;border-right:1px solid #ccc;border-bottom:1px solid #ccc;padding:2px 4px;white-space:nowrap;z-index:4}" +
            ".dps-corner{z-index:5}" +
            ".dps-cell{border-right:1px solid #e4e4e4;border-bottom:1px solid #ccc}" +
            ".dps-event{background:#fff;border:1px solid #777;border-left:4px solid #1c6fd0;z-index:2;cursor:default}" +
            ".dps-event.dps-movable{cursor:move}" +
            ".dps-event-inner{padding:1px 3px;white-space:nowrap;overflow:hidden}" +
            ".dps-resize{position:absolute;right:0;top:0;width:6px;height:100%;cursor:e-resize}" +
            ".dps-inner>div.dps-shadow{border:2px dashed #1c6fd0;background:rgba(28,111,208,.15);z-index:3;pointer-events:none}" +
            ".dps-inner>div.dps-selection{background:rgba(28,111,208,.3);z-index:1;pointer-events:none}" +
            ".dpm{position:absolute;z-index:1000;background:#fff;border:1px solid #888;box-shadow:2px 2px 4px rgba(0,0,0,.3);font:12px Tahoma,Arial,sans-serif;min-width:120px}" +
            ".dpm-title{padding:3px 8px;background:#eee;font-weight:bold}" +
            ".dpm-item{padding:3px 12px;cursor:pointer}" +
            ".dpm-item:hover{background:#dde8f8}" +
            ".dpn{font:11px Tahoma,Arial,sans-serif;border-collapse:collapse;border:1px solid #aaa}" +
            ".dpn td{text-align:center;padding:2px 4px}" +
            ".dpn a{text-decoration:none;color:#000;display:block}" +
            ".dpn-title td,.dpn-dow td{background:#eee;font-weight:bold}" +
            ".dpn-other a{color:#aaa}" +
            ".dpn-today{font-weight:bold;border:1px solid #1c6fd0}" +
            ".dpn-selected{background:#c7d8f0}";

        internal static void Register(Page page)
        {
            if (page != null)
                page.ClientScript.RegisterClientScriptBlock(typeof(Styles), "DayPilotCss", "<style type=\"text/css\">" + Css + "</style>", false);
        }
    }
}
