using System.Configuration;
using System.Web;

namespace eService.eScheduler
{
    /// <summary>
    /// Shift settings read from the "eSchedulerShiftTime" configuration section. All values are
    /// strings, so callers must parse the hours and times themselves.
    /// </summary>
    public class eSchedulerShiftSettings : ConfigurationSection
    {
        /// <summary>
        /// Gets or sets the hours per shift.
        /// </summary>
        /// <value>
        /// The hours per shift.
        /// </value>
        [ConfigurationProperty("HoursPerShift", DefaultValue = "8", IsRequired = false)]
        public string HOURS_PER_SHIFT
        {
            get
            {
                return this["HoursPerShift"] as string;
            }

            set
            {
                this["HoursPerShift"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the first shift.
        /// </summary>
        /// <value>
        /// The first shift.
        /// </value>
        [ConfigurationProperty("FirstShift", DefaultValue = "7:00 AM", IsRequired = false)]
        public string FIRST_SHIFT
        {
            get
            {
                return this["FirstShift"] as string;
            }

            set
            {
                this["FirstShift"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the second shift.
        /// </summary>
        /// <value>
        /// The second shift.
        /// </value>
        [ConfigurationProperty("SecondShift", DefaultValue = "3:00 PM", IsRequired = false)]
        public string SECOND_SHIFT
        {
            get
            {
                return this["SecondShift"] as string;
            }

            set
            {
                this["SecondShift"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the third shift.
        /// </summary>
        /// <value>
        /// The third shift.
        /// </value>
        [ConfigurationProperty("ThirdShift", DefaultValue = "11:00 PM", IsRequired = true)]
        public string THIRD_SHIFT
        {
            get
            {
                return this["ThirdShift"] as string;
            }

            set
            {
                this["ThirdShift"] = value;
            }
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public static eSchedulerShiftSettings GetConfig()
        {
            // Returns null when the section is not declared.
            return ConfigurationManager.GetSection("eSchedulerShiftTime") as eSchedulerShiftSettings;
        }

    }
}
