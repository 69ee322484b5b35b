<%-- Stand-in for the ERP's SOAP service BackOrderDetails (which can't be had here); the class is in bin/ErpStandIn.dll (src/BackOrderDetails.cs). --%>
<%@ WebService Language="C#" Class="ErpStandIn.BackOrderDetails, ErpStandIn" %>
