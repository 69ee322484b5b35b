using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web;
using MELNELIN.eService.Common;
using MELNELIN.eService.eScheduler;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace eInfra.MailDetailsAdapter
{
    /// <summary>
    /// Mails to technicians about their assignments: the template (subject, body, SendMail flag) comes from
    /// the eInfra database, the order and the technician's address from the ERP, and the mail goes out
    /// through System.Net.Mail as the configuration's mailSettings say. Body and subject may hold the
    /// placeholders {Technician} {Sender} {ServiceOrder} {Segment} {Line} {Customer} {Address} {Description}
    /// {Start} {End}; without a line, " (line {Line})" is left out.
    /// </summary>
    public class MailDetails
    {
        private readonly string notifyBy;

        public MailDetails() : this("email")
        {
        }

        /// <param name="notifyBy">email, sms or both (the NotifyBy setting); only email and both send a mail.</param>
        public MailDetails(string notifyBy)
        {
            this.notifyBy = Convert.ToString(notifyBy).ToLower();
        }

        /// <summary>
        /// The template's row: TemplateName, Subject, Body, SendMail.
        /// </summary>
        public DataSet GetTemplateDetailsByName(string templateName, string language)
        {
            Database database = DatabaseFactory.CreateDatabase(eServiceConstants.CONNECTION_STRING);
            DbCommand command = database.GetStoredProcCommand(DBProperties.SP_GET_TEMPLATE_DETAILS_BY_NAME);
            database.AddInParameter(command, DBProperties.PARAM_TEMPLATE_NAME, DbType.String, templateName);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Mails the technician the assignment of a segment ("order-segment") from start to end, times in the
        /// technician's time zone. Returns true when a mail was sent.
        /// </summary>
        public bool SendAssignmentMail(string company, string resourceId, string serviceOrder, string lineNumber, TimeZoneInfo timeZone,
            DateTime start, DateTime end, string user, string erpDataLang)
        {
            return Send("AllocationMailTemplate", company, resourceId, user, serviceOrder, lineNumber,
                start.ToString("g") + " (" + timeZone.Id + ")", end.ToString("g") + " (" + timeZone.Id + ")", user, erpDataLang);
        }

        /// <summary>
        /// Tells the technician of an allocation ("Allocate", "allocation", "Reallocation") or a deallocation ("deallocate",
        /// "deallocation", "Redeallocation") of a segment ("order-segment"), sent by the employee given.
        /// </summary>
        public bool NotifyUser(string action, string company, string resourceId, string employeeId, string serviceOrder)
        {
            return NotifyUser(action, company, resourceId, employeeId, serviceOrder, "", "", "");
        }

        /// <summary>As above, for one line of the assignment; its times come from the ERP.</summary>
        public bool NotifyUser(string action, string company, string resourceId, string employeeId, string serviceOrder, string lineNumber)
        {
            return NotifyUser(action, company, resourceId, employeeId, serviceOrder, lineNumber, "", "");
        }

        /// <summary>As above, for the times given.</summary>
        public bool NotifyUser(string action, string company, string resourceId, string employeeId, string serviceOrder, string startDate, string endDate)
        {
            return NotifyUser(action, company, resourceId, employeeId, serviceOrder, "", startDate, endDate);
        }

        private bool NotifyUser(string action, string company, string resourceId, string employeeId, string serviceOrder, string lineNumber,
            string startDate, string endDate)
        {
            string template = action.ToLower().Contains("dealloc") ? "DeallocationMailTemplate" : "AllocationMailTemplate";
            HttpContext context = HttpContext.Current;
            string user = context != null ? Convert.ToString(context.Session["CURRENT_USER"]) : employeeId;
            string erpDataLang = context != null ? Convert.ToString(context.Session["CURR_USER_ERPDATALANG"]) : "";
            return Send(template, company, resourceId, employeeId, serviceOrder, lineNumber, startDate, endDate, user, erpDataLang);
        }

        private bool Send(string templateName, string company, string resourceId, string sender, string serviceOrder, string lineNumber,
            string start, string end, string user, string erpDataLang)
        {
            if (notifyBy != "email" && notifyBy != "both")
                return false;
            DataTable template = GetTemplateDetailsByName(templateName, "").Tables[0];
            if (template.Rows.Count == 0 || !string.Equals(Convert.ToString(template.Rows[0]["SendMail"]), "true", StringComparison.OrdinalIgnoreCase))
                return false;

            Database erp = DatabaseFactory.CreateDatabase(eServiceConstants.BAAN_CONNECTION_STRING);
            DbCommand command = erp.GetStoredProcCommand(DBProperties.SP_GET_TechContactDetails);
            erp.AddInParameter(command, DBProperties.PARAM_COMPANYNAME, DbType.String, company);
            erp.AddInParameter(command, DBProperties.PARAM_EMPNO, DbType.String, resourceId);
            DataTable technician = erp.ExecuteDataSet(command).Tables[0];
            if (technician.Rows.Count == 0 || Convert.ToString(technician.Rows[0]["EmailId"]) == string.Empty)
                return false;

            string[] order = serviceOrder.Split('-');
            order[0] = order[0].Trim();
            string segment = order.Length > 1 ? order[1].Trim() : "";
            DataRow row = null;
            if (segment != "")
            {
                DataTable details = new ServiceOrderSegmentDAL().GetServiceOrderSegmentDetails(company, order[0], Convert.ToInt32(segment),
                    lineNumber == "" ? "0" : lineNumber, user, erpDataLang == "" ? eServiceConstants.DEFAULT_DATA_LANGUAGE : erpDataLang).Tables[0];
                row = details.Rows.Count > 0 ? details.Rows[0] : null;
            }
            // without a line, the segment's planned times (its first start and last finish)
            string startColumn = lineNumber == "" ? "StartTime" : "StartDate", endColumn = lineNumber == "" ? "EndTime" : "EndDate";
            if (start == "" && row != null && row[startColumn] != DBNull.Value)
            {
                start = Convert.ToDateTime(row[startColumn]).ToString("g") + " UTC";
                end = Convert.ToDateTime(row[endColumn]).ToString("g") + " UTC";
            }
            Func<string, string> fill = text => text
                .Replace("{Technician}", Convert.ToString(technician.Rows[0]["EmployeeName"])).Replace("{Sender}", sender)
                .Replace("{ServiceOrder}", order[0]).Replace("{Segment}", segment).Replace(lineNumber == "" ? " (line {Line})" : "{Line}", lineNumber)
                .Replace("{Customer}", row == null ? "" : Convert.ToString(row["CustomerName"]))
                .Replace("{Address}", row == null ? "" : string.Join(", ", Convert.ToString(row["WorkAddr1"]), Convert.ToString(row["WorkCity"])))
                .Replace("{Description}", row == null ? "" : Convert.ToString(row["SegmentDesc"]))
                .Replace("{Start}", start).Replace("{End}", end);

            using (MailMessage mail = new MailMessage())
            using (SmtpClient client = new SmtpClient())
            {
                // Mono's SmtpClient reads only the network part of the mail settings; the pickup folder is applied here.
                SmtpSection settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                if (settings != null && settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                }
                mail.To.Add(Convert.ToString(technician.Rows[0]["EmailId"]));
                mail.Subject = fill(Convert.ToString(template.Rows[0]["Subject"]));
                mail.Body = fill(Convert.ToString(template.Rows[0]["Body"]));
                client.Send(mail);
            }
            return true;
        }
    }
}
