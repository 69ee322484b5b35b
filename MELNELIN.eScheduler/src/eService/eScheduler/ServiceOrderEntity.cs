using System;
using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// A reassignment of a service order line from one engineer to another over a planned time
    /// window.
    /// </summary>
    public class ServiceOrderEntity
    {
        #region Data Members

        private String strCompany;
        private String strServiceOrder;
        private int intServicSegment;
        private int intLineNumber;
        private string strOldServiceEngineer;
        private string strNewServiceEngineer;
        private DateTime dtPlannedStartDateTime;
        private DateTime dtPlannedEndDateTime;
        /// <summary>
        /// This public field is never set or read by the AssignmentDuration property below.
        /// </summary>
        public double dblAssignmentDuration;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public String Company
        {
            get
            {
                return strCompany;
            }
            set
            {
                strCompany = value;
            }
        }
        /// <summary>
        /// Gets or sets the service order hdr.
        /// </summary>
        /// <value>
        /// The service order hdr.
        /// </value>
        public String ServiceOrderhdr
        {
            get
            {
                return strServiceOrder;
            }
            set
            {
                strServiceOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets the service order seg.
        /// </summary>
        /// <value>
        /// The service order seg.
        /// </value>
        public int ServiceOrderSeg
        {
            get
            {
                return intServicSegment;
            }
            set
            {
                intServicSegment = value;
            }
        }

        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>
        /// The line number.
        /// </value>
        public int LineNumber
        {
            get
            {
                return intLineNumber;
            }
            set
            {
                intLineNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the old service engineer.
        /// </summary>
        /// <value>
        /// The old service engineer.
        /// </value>
        public string OldServiceEngineer
        {
            get
            {
                return strOldServiceEngineer;
            }
            set
            {
                strOldServiceEngineer = value;
            }
        }

        /// <summary>
        /// Gets or sets the new service engineer.
        /// </summary>
        /// <value>
        /// The new service engineer.
        /// </value>
        public string NewServiceEngineer
        {
            get
            {
                return strNewServiceEngineer;
            }
            set
            {
                strNewServiceEngineer = value;
            }
        }

        /// <summary>
        /// Gets or sets the planned start date time.
        /// </summary>
        /// <value>
        /// The planned start date time.
        /// </value>
        public DateTime PlannedStartDateTime
        {
            get
            {
                return dtPlannedStartDateTime;
            }
            set
            {
                dtPlannedStartDateTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the planned end date time.
        /// </summary>
        /// <value>
        /// The planned end date time.
        /// </value>
        public DateTime PlannedEndDateTime
        {
            get
            {
                return dtPlannedEndDateTime;
            }
            set
            {
                dtPlannedEndDateTime = value;
            }
        }

        /// <summary>
        /// Gets the assignment duration.
        /// </summary>
        /// <value>
        /// The assignment duration.
        /// </value>
        public double AssignmentDuration
        {
            get
            {
                // Computed from the planned times on every read. Example: 08:00 to 10:30 gives
                // 2.5. If the end is before the start, the result is negative.
                return (PlannedEndDateTime - PlannedStartDateTime).TotalHours;
            }
        }
        #endregion
    }
}
