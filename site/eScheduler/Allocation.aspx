<%@ Page Language="C#" Inherits="eScheduler_Allocation1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>eScheduler - Allocation</title>
    <script type="text/javascript" src="../Scripts/eScheduler.js"></script>
</head>
<body>
    <form id="formAllocation" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><asp:Label ID="lblHeader" runat="server" /></h3>
        <asp:Label ID="lblErrorMessage" runat="server" ForeColor="Red" Visible="false" />
        <asp:Label ID="lblError" runat="server" ForeColor="Red" Visible="false" />
        <table>
            <tr>
                <td><asp:Label ID="lblResourceName" runat="server" /></td>
                <td><asp:Label ID="lblResourceNameValue" runat="server" /></td>
                <td><asp:Label ID="lblStartDate" runat="server" /></td>
                <td><asp:Label ID="lblStartDateValue" runat="server" /></td>
                <td><asp:Label ID="lblShiftHours" runat="server" /></td>
                <td><asp:Label ID="lblShiftHoursValue" runat="server" /></td>
                <td><asp:HyperLink ID="hlnkReallocation" runat="server" /></td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top;">
                    <DayPilot:DayPilotNavigator ID="DayPilotNavigator1" runat="server"
                        OnTimeRangeSelected="DayPilotNavigator1_TimeRangeSelected" OnVisibleRangeChanged="DayPilotNavigator1_VisibleRangeChanged" />
                </td>
                <td style="vertical-align: top;">
                    <DayPilot:DayPilotScheduler ID="DayPilotScheduler1" runat="server" ViewType="Days" Days="7" CellDuration="60"
                        DataStartField="start" DataEndField="end" DataValueField="id" DataResourceField="resource"
                        DataTextField="Total_Parts_Short_Message" DataTagFields="toolTip" ContextMenuID="Menu1"
                        OnCommand="DayPilotScheduler1_Command" OnEventMove="DayPilotScheduler1_EventMove" OnEventResize="DayPilotScheduler1_EventResize"
                        OnEventMenuClick="DayPilotScheduler1_EventMenuClick" OnTimeRangeSelected="DayPilotScheduler1_TimeRangeSelected"
                        OnBeforeEventRender="DayPilotScheduler1_BeforeEventRender" OnBeforeCellRender="DayPilotScheduler1_BeforeCellRender"
                        OnBeforeHeaderRender="DayPilotScheduler1_HeaderRender" />
                    <DayPilot:DayPilotMenu ID="Menu1" runat="server" />
                </td>
            </tr>
        </table>
        <asp:HiddenField ID="hdnDate" runat="server" />
        <asp:HiddenField ID="hdnCopy" runat="server" />
        <asp:HiddenField ID="hdnAlloc" runat="server" />
        <asp:HiddenField ID="hdnDealloc" runat="server" />
        <asp:HiddenField ID="hdnRealloc" runat="server" />
        <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
        <input type="button" id="btnCancle" runat="server" onclick="ClosePopup();" />
    </form>
</body>
</html>
