<%-- Stand-in for the ERP's SOAP service ESTOpenServiceOrders (which can't be had here); the class is in bin/ErpStandIn.dll (src/ESTOpenServiceOrders.cs). --%>
<%@ WebService Language="C#" Class="ErpStandIn.ESTOpenServiceOrders, ErpStandIn" %>
