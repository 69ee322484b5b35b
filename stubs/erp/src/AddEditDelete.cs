// Stand-in for the ERP's SOAP service AddEditDelete (which can't be had here): addEditDeleteLaborEntry, the labour
// entries of the technicians, in the SOAP form of the library's proxy (eService.eScheduler.LaborEntry): the same
// binding, RPC method, namespaces, types and SOAP header Activation. Each labour line received is recorded in the ERP
// table ERP_LaborEntry; the technician's time log (eServiceTech) is not the ERP's and is left alone.
using System;
using System.Globalization;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using eService.eScheduler.LaborEntry;

namespace ErpStandIn
{
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "AddEditDeleteSoapBinding", Namespace = Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class AddEditDelete : WebService
    {
        private const string Ns = "http://www.infor.com/businessinterface/AddEditDelete";

        public ActivationType Activation;

        /// <summary>
        /// Records the lines of each DataArea block in order, in the activation's company. actionFlagLine "2" (edit)
        /// replaces the entries so far of the time log named by sequence (eServiceTechRef) with the lines that follow;
        /// "1" (add) records a labour line, which needs the employee and its start and end time ("dd-MM-yyyy HH:mm:00")
        /// and is refused (not recorded) without them. Empty blocks and lines are passed over. The answer is empty,
        /// as the ERP's.
        /// </summary>
        [WebMethod]
        [SoapHeader("Activation")]
        [SoapRpcMethod("", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, Binding = "AddEditDeleteSoapBinding")]
        [return: XmlElement("addEditDeleteLaborEntryResponse")]
        public addEditDeleteLaborEntryResponseType addEditDeleteLaborEntry(addEditDeleteLaborEntryRequestType addEditDeleteLaborEntryRequest)
        {
            string company = ErpData.Company(Activation != null ? Activation.company : (int?)null, null);
            if (addEditDeleteLaborEntryRequest != null && addEditDeleteLaborEntryRequest.DataArea != null)
            {
                foreach (addEditDeleteLaborEntryRequestTypeAddEditDelete block in addEditDeleteLaborEntryRequest.DataArea)
                {
                    if (block == null || block.AddEditDeleteData == null)
                        continue;
                    foreach (addEditDeleteLaborEntryRequestTypeAddEditDeleteAddEditDeleteData line in block.AddEditDeleteData)
                    {
                        if (line != null)
                            Record(company, block.actionFlag, line);
                    }
                }
            }
            return new addEditDeleteLaborEntryResponseType();
        }

        private static void Record(string company, string actionFlag, addEditDeleteLaborEntryRequestTypeAddEditDeleteAddEditDeleteData line)
        {
            string flag = (line.actionFlagLine ?? "").Trim();
            DateTime? start = Time(line.startTime), end = Time(line.endTime);
            if (flag == "1" && (string.IsNullOrWhiteSpace(line.employee) || !start.HasValue || !end.HasValue))
                return;
            if (flag != "1" && flag != "2")
                return;
            ErpData.Query("ErpStandIn_AddLaborEntry", "CompanyName", company, "ActionFlag", (actionFlag ?? "").Trim(), "ActionFlagLine", flag,
                "Sequence", Trim(line.sequence), "EServiceTechRef", Trim(line.eServiceTechRef), "EditedReason", Trim(line.editedReason),
                "ServiceOrder", Trim(line.serviceOrder), "Segment", ErpData.Integer(line.segmentNo), "LineNumber", ErpData.Integer(line.lino),
                "Employee", Trim(line.employee), "EmployeeForeman", Trim(line.employeeForeman), "OrderForeman", Trim(line.orderForeman),
                "ComponentCode", Trim(line.componentCode), "Task", Trim(line.task), "HourlyLaborType", Trim(line.hourlyLaborType),
                "Department", Trim(line.mDept), "Shift", Trim(line.shift), "WorkDate", Time(line.workDate), "StartTime", start,
                "EndTime", end, "RoundedStartTime", Time(line.roundedStartTime), "RoundedEndTime", Time(line.roundedEndTime),
                "ScheduledStartTime", Time(line.scheduledStartTime), "ScheduledEndTime", Time(line.scheduledEndTime),
                "Hours", Hours(line.time), "RoundedHours", Hours(line.roundedHours), "EstimatedHours", Hours(line.estimatedHours),
                "TimeZone", Trim(line.timeZone), "TimeLoginID", Trim(line.timeLoginID), "Source", Trim(line.source),
                "CreatedBy", Trim(line.createdBy));
        }

        private static string Trim(string text)
        {
            return (text ?? "").Trim();
        }

        /// <summary>A time as the ERP takes it, "dd-MM-yyyy HH:mm:00"; null when empty or not one.</summary>
        private static DateTime? Time(string text)
        {
            DateTime value;
            return DateTime.TryParseExact(Trim(text), "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                ? value : (DateTime?)null;
        }

        /// <summary>Hours as text ("2.5"; the sender's culture may write "2,5"); null when empty or not a number.</summary>
        private static decimal? Hours(string text)
        {
            decimal value;
            string number = Trim(text).Replace(',', '.');
            return decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : (decimal?)null;
        }
    }
}
