<%@ Control Language="C#" Inherits="UserControls_GridPagingControl" %>
<div class="pager">
    <asp:LinkButton ID="lnkFirst" runat="server" Text="&lt;&lt;" OnClick="lnkFirst_Click" />
    <asp:LinkButton ID="lnkPrevious" runat="server" Text="&lt;" OnClick="lnkPrevious_Click" />
    <asp:Label ID="lblRecordsCount" runat="server" />
    <asp:LinkButton ID="lnkNext" runat="server" Text="&gt;" OnClick="lnkNext_Click" />
    <asp:LinkButton ID="lnkLast" runat="server" Text="&gt;&gt;" OnClick="lnkLast_Click" />
</div>
