// Stand-in for the ERP's SOAP service GetSetServiceText (which can't be had here): retrieveText and insertText, the
// service texts of an order segment by kind (1 complaint, 2 cause, 3 correction, 4 coverage, 5 general remark), in the
// SOAP form of the library's proxy (eService.eScheduler.SegmentText): the same binding, RPC methods, namespaces, types
// and SOAP header Activation, read from and written to the ERP table ERP_ServiceSegment. A request the ERP refuses is
// answered with a message of type Information in InformationArea, as the callers read it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using eService.eScheduler.SegmentText;

namespace ErpStandIn
{
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "GetSetServiceTextSoapBinding", Namespace = Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class GetSetServiceText : WebService
    {
        private const string Ns = "http://www.infor.com/businessinterface/GetSetServiceText";

        /// <summary>The ERP keeps a text in lines of at most this many characters.</summary>
        private const int LineLength = 999;

        public ActivationType Activation;

        /// <summary>
        /// The text of kind DataArea[0].servText of segment segNo of order ordNo (activation's company; without
        /// activation the ERP user's default company) as textDataStr lines; none when the segment has no such text.
        /// </summary>
        [WebMethod]
        [SoapHeader("Activation")]
        [SoapRpcMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, Binding = "GetSetServiceTextSoapBinding")]
        [return: XmlElement("retrieveTextResponse")]
        public retrieveTextResponseType retrieveText(retrieveTextRequestType retrieveTextRequest)
        {
            retrieveTextRequestTypeGetSetServiceText request =
                retrieveTextRequest != null && retrieveTextRequest.DataArea != null && retrieveTextRequest.DataArea.Length > 0
                    ? retrieveTextRequest.DataArea[0] : null;
            retrieveTextResponseTypeGetSetServiceText answer = new retrieveTextResponseTypeGetSetServiceText();
            retrieveTextResponseType response = new retrieveTextResponseType { DataArea = new[] { answer } };
            string refusal = request == null ? "No text asked for." : Refusal(request.ordNo, request.segNo, request.servText);
            if (refusal == null)
            {
                DataTable text = ErpData.Query("ErpStandIn_GetServiceText", "CompanyName", Company(), "ServiceOrder", request.ordNo,
                    "Segment", ErpData.Integer(request.segNo).Value, "TextKind", (int)request.servText).Tables[0];
                if (text.Rows.Count == 0)
                    refusal = NotFound(request.ordNo, request.segNo);
                else
                    answer.textDataStr = Lines(ErpData.Text(text.Rows[0], "ServiceText"))
                        .Select(line => new retrieveTextResponseTypeGetSetServiceTextTextDataStr { text = line }).ToArray();
            }
            if (refusal != null)
                response.InformationArea = Information(refusal);
            return response;
        }

        /// <summary>
        /// Replaces the text of kind DataArea[0].servText of segment segNo of order ordNo with the textDataStr lines
        /// (joined; none: no text) and gives the stored text back as lines.
        /// </summary>
        [WebMethod]
        [SoapHeader("Activation")]
        [SoapRpcMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, Binding = "GetSetServiceTextSoapBinding")]
        [return: XmlElement("insertTextResponse")]
        public insertTextResponseType insertText(insertTextRequestType insertTextRequest)
        {
            insertTextRequestTypeGetSetServiceText request =
                insertTextRequest != null && insertTextRequest.DataArea != null && insertTextRequest.DataArea.Length > 0
                    ? insertTextRequest.DataArea[0] : null;
            insertTextResponseTypeGetSetServiceText answer = new insertTextResponseTypeGetSetServiceText();
            insertTextResponseType response = new insertTextResponseType { DataArea = new[] { answer } };
            string refusal = request == null ? "No text given." : Refusal(request.ordNo, request.segNo, request.servText);
            if (refusal == null)
            {
                string value = string.Concat((request.textDataStr ?? new insertTextRequestTypeGetSetServiceTextTextDataStr[0])
                    .Where(line => line != null).Select(line => line.text ?? ""));
                DataTable text = ErpData.Query("ErpStandIn_SetServiceText", "CompanyName", Company(), "ServiceOrder", request.ordNo,
                    "Segment", ErpData.Integer(request.segNo).Value, "TextKind", (int)request.servText, "ServiceText", value).Tables[0];
                if (text.Rows.Count == 0)
                    refusal = NotFound(request.ordNo, request.segNo);
                else
                    answer.textDataStr = Lines(ErpData.Text(text.Rows[0], "ServiceText"))
                        .Select(line => new insertTextResponseTypeGetSetServiceTextTextDataStr { text = line }).ToArray();
            }
            if (refusal != null)
                response.InformationArea = Information(refusal);
            return response;
        }

        private string Company()
        {
            return ErpData.Company(Activation != null ? Activation.company : (int?)null, null);
        }

        /// <summary>Why a request for this segment and kind is refused before the tables are read, or null.</summary>
        private static string Refusal(string order, string segment, long kind)
        {
            if (string.IsNullOrWhiteSpace(order) || !ErpData.Integer(segment).HasValue)
                return NotFound(order, segment);
            if (kind < 1 || kind > 5)
                return "Service text type " + kind + " does not exist.";
            return null;
        }

        private static string NotFound(string order, string segment)
        {
            return "Service order " + (order ?? "").Trim() + " segment " + (segment ?? "").Trim() + " does not exist.";
        }

        private static InformationMessage[] Information(string text)
        {
            return new[] { new InformationMessage { messageType = InformationMessageMessageType.Information, messageText = text } };
        }

        private static IEnumerable<string> Lines(string text)
        {
            for (int start = 0; start < text.Length; start += LineLength)
                yield return text.Substring(start, Math.Min(LineLength, text.Length - start));
        }
    }
}
