<%-- Stand-in for the ERP's SOAP service AddEditDelete (which can't be had here); the class is in bin/ErpStandIn.dll (src/AddEditDelete.cs). --%>
<%@ WebService Language="C#" Class="ErpStandIn.AddEditDelete, ErpStandIn" %>
