<%@ Page Language="C#" MasterPageFile="~/MasterPage_Simple.master" Inherits="_Default" %>
<%@ Register Src="~/UserControls/GridPagingControl.ascx" TagPrefix="uc" TagName="GridPagingControl" %>
<asp:Content ID="ContentBoard" ContentPlaceHolderID="AppPgPlcHldr" runat="server">
  <script type="text/javascript" src="../Scripts/eScheduler.js"></script>
  <asp:UpdatePanel ID="UPanelResourcePlanningBoard" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
      <asp:HiddenField ID="hdnfld" runat="server" />
      <asp:HiddenField ID="hndIsGlobalSrch" runat="server" />
      <asp:HiddenField ID="hdnShowMap" runat="server" />
      <asp:HiddenField ID="hdnShowSOS" runat="server" />
      <asp:HiddenField ID="hdnShowEquip" runat="server" />
      <asp:HiddenField ID="hdnShowTech" runat="server" />
      <asp:HiddenField ID="hdnShowSOSTooltip" runat="server" />
      <asp:HiddenField ID="hdnweeklyScreenView" runat="server" />
      <asp:HiddenField ID="hdnFormulaForNewMarker" runat="server" />
      <asp:HiddenField ID="hdnMaxEstimatedHrsAllowed" runat="server" />
      <asp:HiddenField ID="hdnMapZoomLevel" runat="server" />
      <asp:HiddenField ID="hdnAllowBackOrderPartAllocation" runat="server" />
      <asp:HiddenField ID="hdnIsCanSchedule" runat="server" />
      <asp:HiddenField ID="hdnBellNotif" runat="server" />
      <asp:HiddenField ID="hdnClrFilterVal" runat="server" />
      <asp:HiddenField ID="hdnHdrFilter" runat="server" />
      <asp:HiddenField ID="hdnPrevPage" runat="server" />
      <asp:HiddenField ID="hdnDefaultSC" runat="server" />
      <asp:HiddenField ID="hdnServiceCenterValue" runat="server" />
      <asp:HiddenField ID="hdnServiceCenterAddr" runat="server" />
      <asp:HiddenField ID="hdnServiceCenter" runat="server" />
      <asp:HiddenField ID="hdnFromDate" runat="server" />
      <asp:HiddenField ID="hdnLocationInMiles" runat="server" />
      <asp:HiddenField ID="hdnFirstSelectedSOS" runat="server" />
      <asp:HiddenField ID="hdnFirstSelectedSOSLongLat" runat="server" />
      <asp:HiddenField ID="hdnSelectedSkills" runat="server" />
      <asp:HiddenField ID="hdnSOSDetails" runat="server" />
      <asp:HiddenField ID="hdnNewSOSDetails" runat="server" />
      <asp:HiddenField ID="hdnSetAlarm" runat="server" />

      <asp:UpdateProgress ID="UProgressResourcePlanningBoard" runat="server" AssociatedUpdatePanelID="UPanelResourcePlanningBoard">
        <ProgressTemplate><asp:Label ID="lblLoading" runat="server" OnLoad="lblLoading_Load" /></ProgressTemplate>
      </asp:UpdateProgress>

      <table>
          <tr>
              <td id="tdStatus" runat="server">
                  <div id="divStatus" runat="server">
                      <asp:ImageButton ID="imgStatusIcon" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _Status_ %>" />
                      <asp:Label ID="lblStatusMessage" runat="server" />
                  </div>
              </td>
              <td>
                  <asp:LinkButton ID="lnkChangeCompany" runat="server" />
                  <asp:LinkButton ID="lnkMechAssignRpt" runat="server" />
                  <asp:LinkButton ID="lnkbtnadmin" runat="server" />
                  <asp:LinkButton ID="lnkAboutus" runat="server" />
                  <span id="hlinkLegend" runat="server"></span>
                  <asp:ImageButton ID="imgException" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _ViewExceptions_ %>" OnClick="imgException_Click" />
                  <asp:ImageButton ID="imgAgingDetail" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _ViewAgingReport_ %>" />
                  <asp:ImageButton ID="ImageSyncTechnician" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _DemoRelocateTech_ %>" />
                  <asp:ImageButton ID="imgShowMap" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _MapViewEnable_ %>" OnClick="btnShowMap_Click" />
                  <asp:ImageButton ID="imgHideMap" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _MapViewDisable_ %>" OnClick="btnShowMap_Click" />
                  <asp:Button ID="dummyButtonMap" runat="server" OnClick="dummyButtonMap_click" />
                  <asp:Button ID="Button1" runat="server" />
              </td>
              <td>
                  <div id="divNotificationArea" runat="server">
                      <asp:Label ID="lblCount" runat="server" />
                      <asp:Label ID="lblyouhavehdr" runat="server" />
                      <asp:Label ID="lblCntOnTabSec" runat="server" />
                      <asp:Label ID="lblNotificationHdr" runat="server" />
                      <a id="hrfseemore" runat="server"><asp:Label ID="lblseemore" runat="server" /></a>
                  </div>
              </td>
          </tr>
      </table>

      <asp:Label ID="lblErrorMessage1" runat="server" />
      <asp:Label ID="lblAutoMess" runat="server" />
      <asp:Label ID="lblHidden" runat="server" />

      <table>
          <tr>
              <td>
                  <%-- Order panel. loadCustomizedColumns moves the cells of gvSOS1/gvSOS2 after binding (by HeaderText: "Order",
                       "Segment", "Notification" stay, the blank-header column goes last and is hidden), so these grids keep no
                       view state; the page binds them on every request. The blank-header column's template closes the order row
                       so that the segment grid (div "div"/"div1" + order number) gets a row of its own. --%>
                  <asp:TextBox ID="txtSearchServiceOrder" runat="server" />
                  <asp:Button ID="btnSearchServiceOrder" runat="server" OnClick="btnSearchServiceOrder_Click" />
                  <asp:LinkButton ID="lnkbtnFetchAll" runat="server" Text="<%$ Resources:_Default, _FetchAll_ %>" OnClick="lnkbtnFetchAll_Click" />
                  <asp:Button ID="btnClearSearch" runat="server" OnClick="btnClearSearch_Click" />
                  <asp:Button ID="dummybutton1" runat="server" OnClick="dummybutton1_click" />
                  <asp:Button ID="btnRefreshWO" runat="server" OnClick="btnRefreshWO_Click" />
                  <asp:Button ID="btnCustGrid" runat="server" OnClick="btnCustomizeGrid_Click" />
                  <div id="advanceFilter" runat="server"></div>
                  <div id="advSearchOnWorkPanel" runat="server">
                      <div id="divFilter" runat="server"></div>
                      <ul id="filterbyservicecenterid" runat="server"></ul>
                      <asp:Button ID="btnWorkOrderApply" runat="server" UseSubmitBehavior="false" OnClick="btnWorkOrderApply_Click" />
                      <asp:Button ID="btnReset" runat="server" />
                  </div>
                  <asp:Label ID="lblSearchResult1" runat="server" />
                  <asp:Label ID="lblSearchResult2" runat="server" />
                  <asp:Label ID="lblSearchResult3" runat="server" />

                  <asp:Button ID="btnTab1" runat="server" />
                  <asp:Button ID="btnTab2" runat="server" />
                  <asp:Button ID="btnTab3" runat="server" />

                  <asp:GridView ID="gvSOS1" runat="server" AutoGenerateColumns="false" AllowSorting="true" EnableViewState="false"
                      OnRowDataBound="gvSOSegs_RowDataBound" OnRowCreated="gvSOSegs_RowCreated" OnSorting="gvSOSegs_Sorting">
                      <Columns>
                          <asp:TemplateField HeaderText="Segment">
                              <ItemTemplate>
                                  <asp:ImageButton ID="imgExpand1" runat="server" ImageUrl="../Images/blank.svg" AlternateText="+" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Order" SortExpression="ServiceOrder_Number">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnOrderHdr" runat="server" CommandName="Sort" CommandArgument="ServiceOrder_Number" />
                                  <asp:TextBox ID="txtOrderHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblSOS1" runat="server" Text='<%# Eval("ServiceOrder_Number") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Customer" SortExpression="CustomerName">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnCustomerHdr" runat="server" CommandName="Sort" CommandArgument="CustomerName" />
                                  <asp:TextBox ID="txtCustomerHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblBP" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Invoice Customer" SortExpression="InvCustomerName">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnInvCustomerHdr" runat="server" CommandName="Sort" CommandArgument="InvCustomerName" />
                                  <asp:TextBox ID="txtInvCustomerHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblInvBP" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Model" SortExpression="Model">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnModelHdr" runat="server" CommandName="Sort" CommandArgument="Model" />
                                  <asp:TextBox ID="txtModelHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblMod" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Serial No" SortExpression="SerialNumber">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnSerialHdr" runat="server" CommandName="Sort" CommandArgument="SerialNumber" />
                                  <asp:TextBox ID="txtSerialHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblSrno" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Service Center" SortExpression="ServiceCenter">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnSCHdr" runat="server" CommandName="Sort" CommandArgument="ServiceCenter" />
                                  <asp:TextBox ID="txtServiceCenterHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblServiceCenter" runat="server" Text='<%# Eval("ServiceCenter") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Work Site Address" SortExpression="WorkSiteAddresshdr">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnWorkSiteAddressHdr" runat="server" CommandName="Sort" CommandArgument="WorkSiteAddresshdr" />
                                  <asp:TextBox ID="txtWorkSiteAddressHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblWorkSiteAddressHdr" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Order Status" SortExpression="OrderStatus">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnOrderStatusHdr" runat="server" CommandName="Sort" CommandArgument="OrderStatus" />
                                  <asp:TextBox ID="txtOrderStatusHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblOrderStatus" runat="server" Text='<%# Eval("OrderStatus") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="">
                              <ItemTemplate>
                                  </td></tr><tr><td colspan="10">
                                  <div id='div<%# Eval("ServiceOrder_Number") %>' style="display:none">
                                      <asp:GridView ID="gvDetail1" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvDetail1_RowDataBound">
                                          <Columns>
                                              <asp:TemplateField HeaderText="Notification">
                                                  <HeaderTemplate><asp:Label ID="lblNotifiHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Image ID="imgBellBlueSeg" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _Notification_ %>" Visible="false" />
                                                      <span id="countSegLevel" runat="server" visible="false"></span>
                                                      <ul id="menu" runat="server"></ul>
                                                      <asp:Image ID="imgAlert" runat="server" ImageUrl="../Images/Icons/alert.svg" Visible="false" />
                                                      <asp:Image ID="imgWarranty" runat="server" ImageUrl="../Images/warranty.svg" Visible="false" />
                                                      <asp:Image ID="imgWeather" runat="server" ImageUrl="../Images/weather.svg" Visible="false" />
                                                      <asp:Image ID="imgOpenOrderSeg" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _OpenOrder_ %>" Visible="false" />
                                                      <asp:Image ID="imgSegNotifi0" runat="server" Visible="false" />
                                                      <asp:Image ID="imgSegNotifi1" runat="server" Visible="false" />
                                                      <asp:Image ID="imgSegNotifi2" runat="server" Visible="false" />
                                                      <asp:Image ID="imgSegNotifi3" runat="server" Visible="false" />
                                                      <asp:Image ID="imgSegNotifi4" runat="server" Visible="false" />
                                                      <asp:Image ID="imgSegNotifi5" runat="server" Visible="false" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Segment">
                                                  <HeaderTemplate><asp:Label ID="lblSegmentHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblZoom1" runat="server" Text='<%# Eval("ServiceOrder_Segment_Number") %>' />
                                                      <asp:HiddenField ID="hdnSegInfo" runat="server" />
                                                      <asp:HiddenField ID="hdnSOSStatus" runat="server" Value='<%# Eval("t_asta") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Job">
                                                  <HeaderTemplate><asp:Label ID="lblJobHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblJob" runat="server" Text='<%# Eval("JobCode") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Priority">
                                                  <HeaderTemplate><asp:Label ID="lblPriorityHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblPriority" runat="server" Text='<%# Eval("Priority") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Segment Description">
                                                  <HeaderTemplate><asp:Label ID="lblSegDescHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblSegDesc" runat="server" Text='<%# Eval("SegmentDesc") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Component Class">
                                                  <HeaderTemplate><asp:Label ID="lblComponentClassHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblComponentClass" runat="server" Text='<%# Eval("ComponentClass") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Promise Date">
                                                  <HeaderTemplate><asp:Label ID="lblPromiseDateHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblPDt" runat="server" Text='<%# Eval("PromiseDate", "{0:d}") %>' />
                                                      <asp:HiddenField ID="hdnPDt" runat="server" Value='<%# Eval("PromiseDate", "{0:d}") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Estimated Hours">
                                                  <HeaderTemplate><asp:Label ID="lblEstimatedHoursHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblEstimatedHours" runat="server" Text='<%# Eval("Estimated_Hours") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Work Progress">
                                                  <HeaderTemplate><asp:Label ID="lblWorkCompleteHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblWorkComplete" runat="server" Text='<%# Eval("WorkComplete") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Work Site Address">
                                                  <HeaderTemplate><asp:Label ID="lblAddress" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblWorkSiteAddress" runat="server" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Technician">
                                                  <HeaderTemplate><asp:Label ID="lblTechnicianHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblTechnician" runat="server" Text='<%# Eval("EmployeeName") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Segment Status">
                                                  <HeaderTemplate><asp:Label ID="lblSegStatusHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblSegStatus" runat="server" Text='<%# Eval("Status") %>' />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                          </Columns>
                                      </asp:GridView>
                                  </div>
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Notification">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnNotificationHdr" runat="server" /></HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Image ID="imgBellBlue" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _Notification_ %>" Visible="false" />
                                  <span id="counthdr" runat="server" visible="false"></span>
                                  <asp:Image ID="imgOpenOrderHdr" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _OpenOrder_ %>" Visible="false" />
                                  <asp:Image ID="imgOrderNotifi0" runat="server" Visible="false" />
                                  <asp:Image ID="imgOrderNotifi1" runat="server" Visible="false" />
                                  <asp:Image ID="imgOrderNotifi2" runat="server" Visible="false" />
                                  <asp:Image ID="imgOrderNotifi3" runat="server" Visible="false" />
                                  <asp:Image ID="imgOrderNotifi4" runat="server" Visible="false" />
                                  <asp:Image ID="imgOrderNotifi5" runat="server" Visible="false" />
                              </ItemTemplate>
                          </asp:TemplateField>
                      </Columns>
                  </asp:GridView>

                  <asp:GridView ID="gvSOS2" runat="server" AutoGenerateColumns="false" AllowSorting="true" EnableViewState="false"
                      OnRowDataBound="gvSOSegs1_RowDataBound" OnRowCreated="gvSOSegs_RowCreated" OnSorting="gvSOSegs1_Sorting">
                      <Columns>
                          <asp:TemplateField HeaderText="Order" SortExpression="ServiceOrder_Number">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnOrderHdr" runat="server" CommandName="Sort" CommandArgument="ServiceOrder_Number" />
                                  <asp:TextBox ID="txtSOHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:ImageButton ID="imgExpand2" runat="server" ImageUrl="../Images/blank.svg" AlternateText="+" />
                                  <asp:Label ID="lblSOS2" runat="server" Text='<%# Eval("ServiceOrder_Number") %>' />
                                  <asp:HiddenField ID="hdnServiceCenter" runat="server" Value='<%# Eval("ServiceCenter") %>' />
                                  <asp:Image ID="imgProDtAlert" runat="server" ImageUrl="../Images/Icons/alert.svg" Visible="false" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Equipment" SortExpression="EquipmentDesc">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnEquipmentHdr" runat="server" CommandName="Sort" CommandArgument="EquipmentDesc" />
                                  <asp:TextBox ID="txtEquipHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblEqup" runat="server" Text='<%# Eval("EquipmentDesc") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Foreman" SortExpression="ForemanName">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnForemanHdr" runat="server" CommandName="Sort" CommandArgument="ForemanName" />
                                  <asp:TextBox ID="txtForemanHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblFMan" runat="server" />
                                  <asp:Label ID="lblFMCode" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Unit" SortExpression="Unit_Number">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnUnitHdr" runat="server" CommandName="Sort" CommandArgument="Unit_Number" />
                                  <asp:TextBox ID="txtUnitHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblUnit" runat="server" Text='<%# Eval("Unit_Number") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="Customer Unit" SortExpression="CustomerUnit">
                              <HeaderTemplate><asp:LinkButton ID="lnkbtnCustUnitHdr" runat="server" CommandName="Sort" CommandArgument="CustomerUnit" />
                                  <asp:TextBox ID="txtCustUnitHdrFilter" runat="server" AutoPostBack="true" />
                              </HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Label ID="lblCustUnit" runat="server" Text='<%# Eval("CustomerUnit") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField HeaderText="">
                              <ItemTemplate>
                                  </td></tr><tr><td colspan="5">
                                  <div id='div1<%# Eval("ServiceOrder_Number") %>' style="display:none">
                                      <asp:GridView ID="gvDetail2" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvDetail2_RowDataBound">
                                          <Columns>
                                              <asp:TemplateField HeaderText="Segment">
                                                  <HeaderTemplate><asp:Label ID="lblSegmentHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblZoom2" runat="server" Text='<%# Eval("ServiceOrder_Segment_Number") %>' />
                                                      <asp:HiddenField ID="hdnSegInfo" runat="server" />
                                                      <asp:HiddenField ID="hdnSOSStatus" runat="server" Value='<%# Eval("t_asta") %>' />
                                                      <asp:Image ID="imgAlert" runat="server" ImageUrl="../Images/Icons/alert.svg" Visible="false" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Start Date">
                                                  <HeaderTemplate><asp:Label ID="lblStartDateHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblSDt" runat="server" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="End Date">
                                                  <HeaderTemplate><asp:Label ID="lblEndDateHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblEDt" runat="server" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Scheduled Hours">
                                                  <HeaderTemplate><asp:Label ID="lblSchHoursHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblSchHrs" runat="server" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Actual Hours">
                                                  <HeaderTemplate><asp:Label ID="lblActHoursHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblActHrs" runat="server" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                              <asp:TemplateField HeaderText="Estimated Hours">
                                                  <HeaderTemplate><asp:Label ID="lblEstHoursHdr" runat="server" /></HeaderTemplate>
                                                  <ItemTemplate>
                                                      <asp:Label ID="lblEstHrs" runat="server" />
                                                  </ItemTemplate>
                                              </asp:TemplateField>
                                          </Columns>
                                      </asp:GridView>
                                  </div>
                              </ItemTemplate>
                          </asp:TemplateField>
                      </Columns>
                  </asp:GridView>

                  <asp:GridView ID="gvSOS3" runat="server" AutoGenerateColumns="false" AllowPaging="true"
                      OnRowDataBound="gvRecentSOS_RowDataBound" OnPageIndexChanging="gvRecentSOS_PageIndexChanging">
                      <Columns>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <asp:Label ID="lblSOS3" runat="server" Text='<%# Eval("sosno") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <asp:Label ID="lblSOS" runat="server" Text='<%# Eval("status") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <asp:Label ID="lblDt" runat="server" Text='<%# Eval("dt") %>' />
                                  <asp:Label ID="lblForeman" runat="server" Text='<%# Eval("Resource") %>' />
                              </ItemTemplate>
                          </asp:TemplateField>
                      </Columns>
                  </asp:GridView>

                  <uc:GridPagingControl ID="ucPagingSO" runat="server" />
              </td>
              <td>
                  <%-- Technician week matrix --%>
                  <asp:Label ID="lblWeekInyear" runat="server" />
                  <asp:Label ID="Label2" runat="server" />
                  <asp:Label ID="lblGoto" runat="server" />
                  <asp:TextBox ID="txtCalSelectedDate" runat="server" AutoPostBack="true" OnTextChanged="txtCalSelectedDate_TextChanged" />
                  <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtCalSelectedDate" />
                  <asp:DropDownList ID="ddlDaysInWeek" runat="server">
                      <asp:ListItem Text="Sunday" Value="0" />
                      <asp:ListItem Text="Monday" Value="1" Selected="True" />
                      <asp:ListItem Text="Tuesday" Value="2" />
                      <asp:ListItem Text="Wednesday" Value="3" />
                      <asp:ListItem Text="Thursday" Value="4" />
                      <asp:ListItem Text="Friday" Value="5" />
                      <asp:ListItem Text="Saturday" Value="6" />
                  </asp:DropDownList>
                  <asp:LinkButton ID="lnkToday" runat="server" Text="Today" OnClick="lnkToday_Click" />
                  <asp:Button ID="btnPreviousWeek" runat="server" OnClick="btnPreviousWeek_Click" />
                  <asp:Button ID="btnPrevious" runat="server" OnClick="btnPrevious_Click" />
                  <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" />
                  <asp:Button ID="btnNextWeek" runat="server" OnClick="btnNextWeek_Click" />
                  <asp:Button ID="btnRefresh" runat="server" OnClick="RefreshAllocationView" />
                  <asp:ImageButton ID="imgDayView" runat="server" ImageUrl="../Images/blank.svg" AlternateText="<%$ Resources:_Default, _DailyAllocView_ %>" />

                  <div id="TechViewFilter" runat="server">
                      <h1 id="H1" runat="server"></h1>
                      <span id="lblselectSCtech" runat="server"></span>
                      <ul id="ByServiceCenter" runat="server"></ul>
                      <asp:Button ID="btnTechViewApply" runat="server" UseSubmitBehavior="false" OnClick="btnTechViewApply_Click" />
                      <asp:Button ID="btnResetToDefaultMulti" runat="server" />
                  </div>
                  <div id="divFilterMap" runat="server"></div>

                  <asp:Label ID="lblSearchResult" runat="server" />

                  <asp:GridView ID="gvAllocMtx" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvAllocMtx_RowDataBound">
                      <Columns>
                          <asp:TemplateField>
                              <HeaderTemplate><asp:Label ID="lblMechHeader" runat="server" /></HeaderTemplate>
                              <ItemTemplate>
                                  <asp:Image ID="imgEmpImage" runat="server" ImageUrl='<%# "~/EmployeeImages/" + Eval("ResourceId") + ".jpg" %>' />
                                  <asp:Label ID="lblResourceName" runat="server" Text='<%# Eval("Resource") %>' />
                                  <asp:Label ID="lblResourceId" runat="server" Text='<%# Eval("ResourceId") %>' />
                                  <asp:Label ID="lblResourceIdDesc" runat="server" />
                                  <asp:Label ID="lblServiceCenter" runat="server" />
                                  <asp:HyperLink ID="hlinkPendSO" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol0" runat="server"><asp:Table ID="tabCol0" runat="server" /></div><asp:HiddenField ID="hdnCol0" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol1" runat="server"><asp:Table ID="tabCol1" runat="server" /></div><asp:HiddenField ID="hdnCol1" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol2" runat="server"><asp:Table ID="tabCol2" runat="server" /></div><asp:HiddenField ID="hdnCol2" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol3" runat="server"><asp:Table ID="tabCol3" runat="server" /></div><asp:HiddenField ID="hdnCol3" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol4" runat="server"><asp:Table ID="tabCol4" runat="server" /></div><asp:HiddenField ID="hdnCol4" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol5" runat="server"><asp:Table ID="tabCol5" runat="server" /></div><asp:HiddenField ID="hdnCol5" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                          <asp:TemplateField>
                              <ItemTemplate>
                                  <div id="divCol6" runat="server"><asp:Table ID="tabCol6" runat="server" /></div><asp:HiddenField ID="hdnCol6" runat="server" />
                              </ItemTemplate>
                          </asp:TemplateField>
                      </Columns>
                  </asp:GridView>
                  <uc:GridPagingControl ID="ucPaging" runat="server" />
              </td>
          </tr>
      </table>
    </ContentTemplate>
  </asp:UpdatePanel>
</asp:Content>
