using System.Collections.Generic;

namespace eInfra.MailDetailsAdapter
{
    /// <summary>
    /// Mails sent on behalf of a user of the application.
    /// </summary>
    public class UserMailManager
    {
        /// <summary>
        /// Tells the technician of each segment ("order-segment") allocated to him by the user.
        /// </summary>
        public void SendAllocationMail(string company, string user, string resourceId, List<string> serviceOrderSegments)
        {
            MailDetails mail = new MailDetails();
            foreach (string serviceOrderSegment in serviceOrderSegments)
                mail.NotifyUser("allocation", company, resourceId, user, serviceOrderSegment);
        }
    }
}
