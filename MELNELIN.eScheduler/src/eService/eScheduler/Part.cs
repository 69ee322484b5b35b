using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// One part line in a service order history segment. YourPrice is decimal, while
    /// DeliveredQuantity is a whole-number int.
    /// </summary>
    public class Part
    {
        /// <summary>
        /// Gets or sets the part code.
        /// </summary>
        /// <value>
        /// The part code.
        /// </value>
        public string PartCode { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the warehouse.
        /// </summary>
        /// <value>
        /// The warehouse.
        /// </value>
        public string SCWarehouse { get; set; }
        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the your price.
        /// </summary>
        /// <value>
        /// The your price.
        /// </value>
        public decimal YourPrice { get; set; }

        /// <summary>
        /// Gets or sets the type of the delivery.
        /// </summary>
        /// <value>
        /// The type of the delivery.
        /// </value>
        public string DeliveryType { get; set; }

        /// <summary>
        /// Gets or sets the delivered quantity.
        /// </summary>
        /// <value>
        /// The delivered quantity.
        /// </value>
        public int DeliveredQuantity { get; set; }
    }
}
