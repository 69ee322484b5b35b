// Stand-in for the ERP's SOAP service BackOrderDetails (which can't be had here): GetBackOrderDetails, the parts of an
// order segment with their estimated, delivered, to-be-delivered and back-ordered quantities, in the SOAP form of the
// library's proxy (eService.eScheduler.BackOrderDetails): the same binding, RPC method, namespaces and types (this
// service takes no SOAP header), from the ERP tables.
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using eService.eScheduler.BackOrderDetails;

namespace ErpStandIn
{
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "BackOrderDetailsSoapBinding", Namespace = Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class BackOrderDetails : WebService
    {
        private const string Ns = "http://www.infor.com/businessinterface/BackOrderDetails";

        /// <summary>
        /// The parts of segment DataArea[0].segNo of order orderNo in company companyCode, one orderDetails each, by line
        /// number; plandReceiptDate (UTC, "2026-12-16T14:00:00") only for a back-ordered part, else "". One DataArea
        /// without orderDetails when the segment has no parts or is not there.
        /// </summary>
        [WebMethod]
        [SoapRpcMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, Binding = "BackOrderDetailsSoapBinding")]
        [return: XmlElement("GetBackOrderDetailsResponse")]
        public GetBackOrderDetailsResponseType GetBackOrderDetails(GetBackOrderDetailsRequestType GetBackOrderDetailsRequest)
        {
            GetBackOrderDetailsRequestTypeBackOrderDetails request =
                GetBackOrderDetailsRequest != null && GetBackOrderDetailsRequest.DataArea != null && GetBackOrderDetailsRequest.DataArea.Length > 0
                    ? GetBackOrderDetailsRequest.DataArea[0] : null;
            GetBackOrderDetailsResponseTypeBackOrderDetails answer = new GetBackOrderDetailsResponseTypeBackOrderDetails();
            int? segment = request != null ? ErpData.Integer(request.segNo) : null;
            if (segment.HasValue)
            {
                DataTable parts = ErpData.Query("ErpStandIn_GetBackOrderDetails", "CompanyName", ErpData.Company(null, request.companyCode),
                    "ServiceOrder", request.orderNo, "Segment", segment.Value).Tables[0];
                if (parts.Rows.Count > 0)
                {
                    answer.orderDetails = parts.Rows.Cast<DataRow>().Select(row => new GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetails
                    {
                        orderNo = new GetBackOrderDetailsResponseTypeBackOrderDetailsOrderDetailsOrderNo
                        {
                            lineNo = ErpData.Text(row, "lineNo"),
                            partCode = ErpData.Text(row, "partCode"),
                            partDsca = ErpData.Text(row, "partDsca"),
                            deliType = ErpData.Text(row, "deliType"),
                            warehDsca = ErpData.Text(row, "warehDsca"),
                            warehCode = ErpData.Text(row, "warehCode"),
                            estimatedQnty = ErpData.Number(row, "estimatedQnty"),
                            toBeDeliveredQnty = ErpData.Number(row, "toBeDeliveredQnty"),
                            deliveredQnty = ErpData.Number(row, "deliveredQnty"),
                            backOrderedQnty = ErpData.Number(row, "backOrderedQnty"),
                            corePrice = ErpData.Amount(row, "corePrice"),
                            plandReceiptDate = ErpData.Time(row, "plandReceiptDate"),
                        }
                    }).ToArray();
                }
            }
            return new GetBackOrderDetailsResponseType { DataArea = new[] { answer } };
        }
    }
}
