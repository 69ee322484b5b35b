namespace eService.eScheduler
{
    /// <summary>
    /// Groups the part, labor and other lines for one segment. SegNo is a string here, while other
    /// records use an int segment number.
    /// </summary>
    public class ServiceOrderHistorySegment
    {
        /// <summary>
        /// Gets or sets the service order no.
        /// </summary>
        /// <value>
        /// The service order no.
        /// </value>
        public string ServiceOrderNo { get; set; }

        /// <summary>
        /// Gets or sets the seg no.
        /// </summary>
        /// <value>
        /// The seg no.
        /// </value>
        public string SegNo { get; set; }

        /// <summary>
        /// Gets or sets the part details.
        /// </summary>
        /// <value>
        /// The part details.
        /// </value>
        public Part[] PartDetails { get; set; }

        /// <summary>
        /// Gets or sets the labor details.
        /// </summary>
        /// <value>
        /// The labor details.
        /// </value>
        public LaborDetailsServiceHistory[] LaborDetails { get; set; }
        /// <summary>
        /// Gets or sets the others.
        /// </summary>
        /// <value>
        /// The others.
        /// </value>
        public Others[] Others { get; set; }

        /// <summary>
        /// Gets or sets the Total Records.
        /// </summary>
        /// <value>
        /// The Total Records.
        /// </value>
        public double TotalRecords { get; set; }
    }
}
