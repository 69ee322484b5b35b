using System.Collections.Generic;
using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// A technician with a last known position and the service order segments assigned to them,
    /// used for the tracking view.
    /// </summary>
    public class ServiceEmployeeMap
    {
        /// <summary>
        /// Gets or sets the service Employee Code.
        /// </summary>
        /// <value>
        /// The service Employee Code.
        /// </value>
    
        public string EmployeeCode { get; set; }

        /// <summary>
        /// Gets or sets the Service Employee Name1.
        /// </summary>
        /// <value>
        /// The service Employee Name1.
        /// </value>
    
        public string ServiceEmployeeName1 { get; set; }

        /// <summary>
        /// Gets or sets the Service Employee Name2.
        /// </summary>
        /// <value>
        /// The ServiceEmployeeName2.
        /// </value>
    
        public string ServiceEmployeeName2 { get; set; }

        /// <summary>
        /// Gets or sets the foreman.
        /// </summary>
        /// <value>
        /// The foreman.
        /// </value>
    
        public string Foreman { get; set; }

        /// <summary>
        /// Gets or sets the foreman name.
        /// </summary>
        /// <value>
        /// The foreman name.
        /// </value>
    
        public string FormanName { get; set; }

        /// <summary>
        /// Gets or sets the service center.
        /// </summary>
        /// <value>
        /// The service center.
        /// </value>
    
        public string ServiceCenter { get; set; }

        /// <summary>
        /// Gets or sets the service center description.
        /// </summary>
        /// <value>
        /// The service center description.
        /// </value>
    
        public string ServiceCenterDesc { get; set; }

        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>
        /// The latitude.
        /// </value>
        public double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>
        /// The longitude.
        /// </value>
        public double Longitude { get; set; }

        /// <summary>
        /// Gets or sets the last updated date and time.
        /// </summary>
        /// <value>
        /// The Updated On.
        /// </value>
        public string LastUpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets the Service Order List.
        /// </summary>
        /// <value>
        /// The Service Order list.
        /// </value>
        public ServiceOrderSegmentMap[] ServiceOrderList { get; set; }

        /// <summary>
        /// Gets or sets the image file path.
        /// </summary>
        /// <value>
        /// The image file path.
        /// </value>
        public string ImageFilePath { get; set; }
    }
}
