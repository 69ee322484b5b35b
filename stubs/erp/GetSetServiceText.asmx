<%-- Stand-in for the ERP's SOAP service GetSetServiceText (which can't be had here); the class is in bin/ErpStandIn.dll (src/GetSetServiceText.cs). --%>
<%@ WebService Language="C#" Class="ErpStandIn.GetSetServiceText, ErpStandIn" %>
