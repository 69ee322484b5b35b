/*
 * Declares a data class nested in the partial page class that holds a notification's service
 * center, order numbers, technician, foreman, creation date and message, all as strings.
 */
using eInfra.MailDetailsAdapter;
using eInfra.PushNotification;
using eInfra;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public partial class _Default : BasePage
{

    public partial class Notification
    {
        public string ServiceCenter { get; set; }
        public string SONo { get; set; }
        public string SOSNo { get; set; }
        public string TechnicianCode { get; set; }
        public string ForemanUser { get; set; }
        /// <summary>
        /// The date is a plain string, so no format or parsing is enforced here.
        /// </summary>
        public string CreationDate { get; set; }
        public string NotificationMessage { get; set; }

    }
}
