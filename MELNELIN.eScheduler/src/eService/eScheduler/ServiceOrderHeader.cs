using System;

namespace eService.eScheduler
{
    /// <summary>
    /// Header data for a service order in the history view. OrderDate and PromiseDate are nullable
    /// and may be unset.
    /// </summary>
    public class ServiceOrderHeader
    {
        /// <summary>
        /// Gets or sets the business partner identifier.
        /// </summary>
        /// <value>
        /// The business partner identifier.
        /// </value>
        public string BusinessPartnerID { get; set; }

        /// <summary>
        /// Gets or sets the customer.
        /// </summary>
        /// <value>
        /// The customer.
        /// </value>
        public string Customer { get; set; }
        /// <summary>
        /// Gets or sets the customer name.
        /// </summary>
        /// <value>
        /// The customer name.
        /// </value>
        public string CustomerName { get; set; }

        /// <summary>
        /// Gets or sets the service order.
        /// </summary>
        /// <value>
        /// The service order.
        /// </value>
        public string ServiceOrder { get; set; }

        /// <summary>
        /// Gets or sets the service order segment.
        /// </summary>
        /// <value>
        /// The service order segment.
        /// </value>
        public int ServiceOrderSegment { get; set; }

        /// <summary>
        /// Gets or sets the service center.
        /// </summary>
        /// <value>
        /// The service center.
        /// </value>
        public string ServiceCenter { get; set; }

        /// <summary>
        /// Gets or sets the type of the segment.
        /// </summary>
        /// <value>
        /// The type of the segment.
        /// </value>
        public string SegmentType { get; set; }

        /// <summary>
        /// Gets or sets the type of the service.
        /// </summary>
        /// <value>
        /// The type of the service.
        /// </value>
        public string ServiceType { get; set; }

        /// <summary>
        /// Gets or sets the job description.
        /// </summary>
        /// <value>
        /// The job description.
        /// </value>
        public string JobDescription { get; set; }

        /// <summary>
        /// Gets or sets the component.
        /// </summary>
        /// <value>
        /// The component.
        /// </value>
        public string Component { get; set; }

        /// <summary>
        /// Gets or sets the order date.
        /// </summary>
        /// <value>
        /// The order date.
        /// </value>
        public DateTime? OrderDate { get; set; }

        /// <summary>
        /// Gets or sets the promise date.
        /// </summary>
        /// <value>
        /// The promise date.
        /// </value>
        public DateTime? PromiseDate { get; set; }

        /// <summary>
        /// Gets or sets the tax.
        /// </summary>
        /// <value>
        /// The tax.
        /// </value>
        public double Tax { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public double Amount { get; set; }

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>
        /// The total.
        /// </value>
        public double Total { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the legacy record.
        /// </summary>
        /// <value>
        /// The legacy record.
        /// </value>
        public string LegacyRecord { get; set; }

        /// <summary>
        /// Gets or sets the Unit No.
        /// </summary>
        /// <value>
        /// The Unit No.
        /// </value>
        public string UnitNo { get; set; }

        /// <summary>
        /// The Total Records.
        /// </summary>
        public double TotalRecords;
    }
}
