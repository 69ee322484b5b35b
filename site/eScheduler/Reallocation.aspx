<%@ Page Language="C#" Inherits="eScheduler_Reallocation1" %>
<%@ Register Src="~/UserControls/GridPagingControl.ascx" TagPrefix="uc" TagName="GridPagingControl" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>eScheduler - Reallocation</title>
    <script type="text/javascript" src="../Scripts/eScheduler.js"></script>
</head>
<body>
    <form id="formReallocation" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><asp:Label ID="DailyView" runat="server" /></h3>
        <asp:Label ID="lblErrorMessage" runat="server" ForeColor="Red" Visible="false" />
        <table>
            <tr>
                <td><asp:Label ID="lblStartDate" runat="server" /> <asp:Label ID="lblStartDateValue" runat="server" /></td>
                <td><asp:HyperLink ID="hlnkAllocation" runat="server" /></td>
                <td>
                    <asp:TextBox ID="txtMechanic1" runat="server" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="txtWatermarkExt1" runat="server" TargetControlID="txtMechanic1" />
                    <asp:TextBox ID="txtMechanic2" runat="server" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="txtWatermarkExt2" runat="server" TargetControlID="txtMechanic2" />
                    <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" />
                    <asp:Button ID="btnClearFilter" runat="server" OnClick="btnClearFilter_Click" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblSearchResult" runat="server" Visible="false" />
        <DayPilot:DayPilotScheduler ID="DayPilotScheduler1" runat="server" ViewType="Resources" Days="1" CellDuration="60"
            DataStartField="start" DataEndField="end" DataValueField="id" DataResourceField="resource"
            DataTextField="Total_Parts_Short_Message" DataTagFields="toolTip" ContextMenuID="Menu1"
            OnEventMove="DayPilotScheduler1_EventMove" OnEventResize="DayPilotScheduler1_EventResize"
            OnEventMenuClick="DayPilotScheduler1_EventMenuClick" OnTimeRangeSelected="DayPilotScheduler1_TimeRangeSelected"
            OnBeforeEventRender="DayPilotScheduler1_BeforeEventRender" OnBeforeCellRender="DayPilotScheduler1_BeforeCellRender" />
        <DayPilot:DayPilotMenu ID="Menu1" runat="server" />
        <uc:GridPagingControl ID="ucPaging" runat="server" />
        <asp:HiddenField ID="hdnCopy" runat="server" />
        <asp:HiddenField ID="hdnAlloc" runat="server" />
        <asp:HiddenField ID="hdnRealloc" runat="server" />
        <asp:HiddenField ID="hdnDealloc" runat="server" />
        <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancle" runat="server" UseSubmitBehavior="false" OnClientClick="ClosePopup();return false;" />
    </form>
</body>
</html>
