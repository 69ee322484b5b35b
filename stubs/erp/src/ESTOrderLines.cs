// Stand-in for the ERP's SOAP service ESTOrderLines (which can't be had here): FetchAllServiceOrderLines, the parts,
// labour and other-cost lines of an order segment, in the SOAP form of the library's proxy
// (eService.eScheduler.ServiceOrderHistoryOrderLines): the same binding, RPC method, namespaces, types and SOAP header
// Activation, from the ERP tables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using eService.eScheduler.ServiceOrderHistoryOrderLines;

namespace ErpStandIn
{
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "ESTOrderLinesSoapBinding", Namespace = Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class ESTOrderLines : WebService
    {
        private const string Ns = "http://www.infor.com/businessinterface/ESTOrderLines";

        public ActivationType Activation;

        /// <summary>
        /// The lines of segment DataArea[0].segmentNumber of order orderNumber in the activation's company (else
        /// companyNumber's) as one serviceOrderLine: partsLine, laborLine and otherLine, each by line number
        /// (sortDirection "desc" turns them round) and each from record pageStart (1 = the first) rowCount records
        /// (0 = all). No serviceOrderLine when the segment is not there or its unit is not of
        /// the model / serial number given.
        /// </summary>
        [WebMethod]
        [SoapHeader("Activation")]
        [SoapRpcMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, Binding = "ESTOrderLinesSoapBinding")]
        [return: XmlElement("FetchAllServiceOrderLinesResponse")]
        public FetchAllServiceOrderLinesResponseType FetchAllServiceOrderLines(FetchAllServiceOrderLinesRequestType FetchAllServiceOrderLinesRequest)
        {
            FetchAllServiceOrderLinesRequestTypeESTOrderLines request =
                FetchAllServiceOrderLinesRequest != null && FetchAllServiceOrderLinesRequest.DataArea != null && FetchAllServiceOrderLinesRequest.DataArea.Length > 0
                    ? FetchAllServiceOrderLinesRequest.DataArea[0] : null;
            FetchAllServiceOrderLinesResponseTypeESTOrderLines answer = new FetchAllServiceOrderLinesResponseTypeESTOrderLines();
            if (request != null && request.segmentNumber <= int.MaxValue)
            {
                string company = ErpData.Company(Activation != null ? Activation.company : (int?)null, request.companyNumber);
                DataSet lines = ErpData.Query("ErpStandIn_GetServiceOrderLines", "CompanyName", company, "ServiceOrder", request.orderNumber,
                    "Segment", (int)request.segmentNumber, "Model", request.model, "SerialNumber", request.serialNumber);
                if (Convert.ToInt32(lines.Tables[0].Rows[0]["SegmentFound"]) > 0)
                {
                    answer.serviceOrderLine = new[]
                    {
                        new FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLine
                        {
                            partsLine = Page(request, lines.Tables[1]).Select(row => new FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLinePartsLine
                            {
                                partCode = ErpData.Text(row, "partCode"),
                                partDescription = ErpData.Text(row, "partDescription"),
                                warehouse = ErpData.Text(row, "warehouse"),
                                deliveryType = ErpData.Text(row, "deliveryType"),
                                deliveryQuantity = ErpData.Number(row, "deliveryQuantity"),
                                salesPrice = ErpData.Amount(row, "salesPrice"),
                            }).ToArray(),
                            laborLine = Page(request, lines.Tables[2]).Select(row => new FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLineLaborLine
                            {
                                taskCode = ErpData.Text(row, "taskCode"),
                                description = ErpData.Text(row, "description"),
                                hourlyLaborType = ErpData.Text(row, "hourlyLaborType"),
                                actualTime = ErpData.Number(row, "actualTime"),
                                salesRate = ErpData.Amount(row, "salesRate"),
                                workDate = row.IsNull("workDate") ? "" : Convert.ToDateTime(row["workDate"]).ToString("yyyy-MM-dd"),
                                employee = ErpData.Text(row, "employee"),
                            }).ToArray(),
                            otherLine = Page(request, lines.Tables[3]).Select(row => new FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLineOtherLine
                            {
                                costComponent = ErpData.Text(row, "costComponent"),
                                description = ErpData.Text(row, "description"),
                                actualQuantity = ErpData.Number(row, "actualQuantity"),
                                salesPrice = ErpData.Amount(row, "salesPrice"),
                            }).ToArray(),
                        }
                    };
                }
            }
            return new FetchAllServiceOrderLinesResponseType { DataArea = new[] { answer } };
        }

        private static IEnumerable<DataRow> Page(FetchAllServiceOrderLinesRequestTypeESTOrderLines request, DataTable lines)
        {
            IEnumerable<DataRow> rows = lines.Rows.Cast<DataRow>();
            if ((request.sortDirection ?? "").Trim().ToLowerInvariant().StartsWith("desc"))
                rows = rows.Reverse();
            if (request.pageStart > 1)
                rows = rows.Skip((int)Math.Min(request.pageStart - 1, int.MaxValue));
            if (request.rowCount > 0)
                rows = rows.Take((int)Math.Min(request.rowCount, int.MaxValue));
            return rows;
        }
    }
}
