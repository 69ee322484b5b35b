<%-- Stand-in for the ERP's SOAP service ESTOrderLines (which can't be had here); the class is in bin/ErpStandIn.dll (src/ESTOrderLines.cs). --%>
<%@ WebService Language="C#" Class="ErpStandIn.ESTOrderLines, ErpStandIn" %>
