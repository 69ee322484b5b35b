using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// A cost line on a service order history segment that is neither labor nor a part.
    /// </summary>
    public class Others
    {
        /// <summary>
        /// Gets or sets the cost component.
        /// </summary>
        /// <value>
        /// The cost component.
        /// </value>
        public string CostComponent { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the actual quantity.
        /// </summary>
        /// <value>
        /// The actual quantity.
        /// </value>
        public decimal ActualQuantity { get; set; }
        /// <summary>
        /// Gets or sets the estimated quantity.
        /// </summary>
        /// <value>
        /// The estimated quantity.
        /// </value>
        public decimal EstimatedQuantity { get; set; }
        /// <summary>
        /// Gets or sets the sales price.
        /// </summary>
        /// <value>
        /// The sales price.
        /// </value>
        public decimal SalesPrice { get; set; }
        /// <summary>
        /// The service order no.
        /// </summary>
        public string SONumber;

        /// <summary>
        /// The service order segment no.
        /// </summary>
        public string SOSNumber;

        /// <summary>
        /// Gets or sets the line nbr.
        /// </summary>
        /// <value>
        /// The line nbr.
        /// </value>
        public int LineNumber { get; set; }
    }
}
