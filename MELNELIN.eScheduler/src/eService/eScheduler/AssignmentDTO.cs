/*
 * Defines the serializable shapes exchanged for a work order assignment call. AssignmentRequest
 * carries the work order, its segments and the caller's company, service center, technician,
 * device and language context. AssignmentResponse reports the outcome, dates and any error text
 * for one work order segment. Both types carry data contract and binary serialization attributes.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace eService.eScheduler
{
    [DataContract]
    [Serializable]
    public class AssignmentRequest
    {
        [DataMember]
        public string CompanyNo { get; set; }

        [DataMember]
        public string ServiceCenterCode { get; set; }

        [DataMember]
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// An array, whereas each AssignmentResponse names one WorkOrder and one Segment.
        /// </summary>
        [DataMember]
        public string[] Segments { get; set; }

        [DataMember]
        public string TimeZone { get; set; }

        [DataMember]
        public string TechnicianCode { get; set; }

        [DataMember]
        public string DeviceType { get; set; }

        [DataMember]
        public string DeviceToken { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public string ErpDataLang { get; set; }
    }

    [DataContract]
    [Serializable]
    public class AssignmentResponse
    {
        [DataMember]
        public string WorkOrder { get; set; }

        [DataMember]
        public string Segment { get; set; }

        [DataMember]
        public string ValidationMessage { get; set; }

        [DataMember]
        public string AssignmentStatus { get; set; }

        /// <summary>
        /// Nullable, so a response can leave these dates unset instead of carrying
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? AssignmentDate { get; set; }

        [DataMember]
        public DateTime? AssignmentEndDate { get; set; }

        [DataMember]
        public DateTime? FirstAssignedStartDate { get; set; }

        [DataMember]
        public DateTime? FirstAssignedEndDate { get; set; }

        [DataMember]
        public string ExceptionOcurred { get; set; }
    }
}
