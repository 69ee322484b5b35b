// Stand-in for the ERP's SOAP service ESTOpenServiceOrders (which can't be had here): GetAllOpenServiceOrders, the
// service orders of a unit, in the SOAP form of the library's proxy (eService.eScheduler.ServiceOrderHistory): the same
// binding, RPC method, namespaces, types and SOAP header Activation, from the ERP tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using eService.eScheduler.ServiceOrderHistory;

namespace ErpStandIn
{
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "ESTOpenServiceOrdersSoapBinding", Namespace = Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class ESTOpenServiceOrders : WebService
    {
        private const string Ns = "http://www.infor.com/businessinterface/ESTOpenServiceOrders";

        public ActivationType Activation;

        /// <summary>
        /// The order segments of DataArea[0].UnitNumber in the activation's company, filtered by businessPartner, orderNo,
        /// orderDate and status when given, sorted by sortBy (a field of the answer; newest order first when none) in
        /// sortDirection ("asc"/"desc"), from record pageStart (1 = the first) rowCount records (0 = all); totalRecords
        /// counts them all.
        /// </summary>
        [WebMethod]
        [SoapHeader("Activation")]
        [SoapRpcMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, Binding = "ESTOpenServiceOrdersSoapBinding")]
        [return: XmlElement("GetAllOpenServiceOrdersResponse")]
        public GetAllOpenServiceOrdersResponseType GetAllOpenServiceOrders(GetAllOpenServiceOrdersRequestType GetAllOpenServiceOrdersRequest)
        {
            GetAllOpenServiceOrdersRequestTypeESTOpenServiceOrders request =
                GetAllOpenServiceOrdersRequest != null && GetAllOpenServiceOrdersRequest.DataArea != null && GetAllOpenServiceOrdersRequest.DataArea.Length > 0
                    ? GetAllOpenServiceOrdersRequest.DataArea[0] : null;
            GetAllOpenServiceOrdersResponseTypeESTOpenServiceOrders answer = new GetAllOpenServiceOrdersResponseTypeESTOpenServiceOrders();
            answer.ServiceOrder = new GetAllOpenServiceOrdersResponseTypeESTOpenServiceOrdersServiceOrder[0];
            if (request != null)
            {
                string company = ErpData.Company(Activation != null ? Activation.company : (int?)null, null);
                DataTable rows = ErpData.Query("ErpStandIn_GetServiceOrderHistory", "CompanyName", company, "UnitNumber", request.UnitNumber,
                    "BusinessPartner", request.businessPartner, "OrderNo", request.orderNo, "OrderDate", request.orderDate,
                    "Status", request.status).Tables[0];

                DataView view = new DataView(rows);
                string sortColumn = SortColumn(rows, request.sortBy);
                if (sortColumn != null)
                {
                    string direction = (request.sortDirection ?? "").Trim().ToLowerInvariant().StartsWith("desc") ? " DESC" : " ASC";
                    view.Sort = "[" + sortColumn + "]" + direction + ", OrderNo, segmentNumber";
                }

                long first = Math.Max(request.pageStart, 1);
                long count = request.rowCount > 0 ? request.rowCount : long.MaxValue;
                List<GetAllOpenServiceOrdersResponseTypeESTOpenServiceOrdersServiceOrder> orders =
                    new List<GetAllOpenServiceOrdersResponseTypeESTOpenServiceOrdersServiceOrder>();
                for (long i = first - 1; i < view.Count && orders.Count < count; i++)
                {
                    DataRow row = view[(int)i].Row;
                    orders.Add(new GetAllOpenServiceOrdersResponseTypeESTOpenServiceOrdersServiceOrder
                    {
                        businessPartner = ErpData.Text(row, "businessPartner"),
                        bpName = ErpData.Text(row, "bpName"),
                        OrderNo = ErpData.Text(row, "OrderNo"),
                        ServiceCenter = ErpData.Text(row, "ServiceCenter"),
                        segmentNumber = Convert.ToInt64(row["segmentNumber"]),
                        serviceSegmentType = ErpData.Text(row, "serviceSegmentType"),
                        serviceType = ErpData.Text(row, "serviceType"),
                        jobDescription = ErpData.Text(row, "jobDescription"),
                        componentCode = ErpData.Text(row, "componentCode"),
                        OrderDate = ErpData.Time(row, "OrderDate"),
                        PromiseDate = ErpData.Time(row, "PromiseDate"),
                        Amount = ErpData.Amount(row, "Amount"),
                        Tax = ErpData.Amount(row, "Tax"),
                        Total = ErpData.Amount(row, "Total"),
                        Status = ErpData.Text(row, "Status"),
                        legacyRecord = ErpData.Text(row, "legacyRecord"),
                    });
                }
                answer.totalRecords = view.Count;
                answer.ServiceOrder = orders.ToArray();
            }
            return new GetAllOpenServiceOrdersResponseType { DataArea = new[] { answer } };
        }

        /// <summary>The answer's field that sortBy names (any case), or null.</summary>
        private static string SortColumn(DataTable rows, string sortBy)
        {
            string name = (sortBy ?? "").Trim();
            foreach (DataColumn column in rows.Columns)
                if (name != "" && string.Equals(column.ColumnName, name, StringComparison.OrdinalIgnoreCase))
                    return column.ColumnName;
            return null;
        }
    }
}
