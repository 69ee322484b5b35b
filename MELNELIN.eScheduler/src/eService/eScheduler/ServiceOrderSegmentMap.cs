using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// A service order segment as it appears in a technician's list. StartTime and EndTime are
    /// preformatted strings.
    /// </summary>
    public class ServiceOrderSegmentMap
    {
        /// <summary>
        /// Gets or sets the service order number.
        /// </summary>
        /// <value>
        /// The service order number.
        /// </value>
        public string ServiceOrderNumber { get; set; }
        /// <summary>
        /// Gets or sets the service order segment number.
        /// </summary>
        /// <value>
        /// The service order segment number.
        /// </value>
        public int ServiceOrderSegmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public string StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public string EndTime { get; set; }
        
        /// <summary>
        /// Gets or sets the worksite address.
        /// </summary>
        /// <value>
        /// The worksite address.
        /// </value>
        public string WorksiteAddress { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the name of the customer.
        /// </summary>
        /// <value>
        /// The name of the customer.
        /// </value>
        public string CustomerName { get; set; }
    }
}
