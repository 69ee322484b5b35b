using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// One labor line in a service order history segment.
    /// </summary>
    public class LaborDetailsServiceHistory
    {
        /// <summary>
        /// Gets or sets the task code.
        /// </summary>
        /// <value>
        /// The task code.
        /// </value>
        public string TaskCode { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the type of the hourly labor.
        /// </summary>
        /// <value>
        /// The type of the hourly labor.
        /// </value>
        public string HourlyLaborType { get; set; }

        /// <summary>
        /// Gets or sets the actual time.
        /// </summary>
        /// <value>
        /// The actual time.
        /// </value>
        public decimal ActualTime { get; set; }
        /// <summary>
        /// Gets or sets the sales rate.
        /// </summary>
        /// <value>
        /// The sales rate.
        /// </value>
        public decimal SalesRate { get; set; }

        /// <summary>
        /// Gets or sets the work date.
        /// </summary>
        /// <value>
        /// The work date.
        /// </value>
        public string WorkDate { get; set; }

        /// <summary>
        /// Gets or sets the employee.
        /// </summary>
        /// <value>
        /// The employee.
        /// </value>
        public string Employee { get; set; }
    }
}
