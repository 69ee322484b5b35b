/*
 * Drives the board page over HTTP as a signed-in user to run the jobs its script starts. These are
 * the postbacks that deallocate (hdnfld "WODealloc") or list suitable technicians ("SuitMech"),
 * and the page methods for the map, notifications, mail and task data. Each test builds its own
 * TestData (user, service centre, technician, order) and adds rows by SQL. It opens the board
 * through OpenBoard and then checks the response, the tables, or the push log and mail files the
 * site writes under /tmp/escheduler. SegmentDetails builds the '#'-joined segment string that the
 * deallocation postback carries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace eScheduler.Tests
{
    /// <summary>The board's jobs D4, D5 and D7 to D10, as the page's script starts them.</summary>
    public class BoardJobsTests
    {
        private const string Board = "/eScheduler/NewResourceAllocationCalendar_byOrder.aspx";
        /// <summary>
        /// All times and dates sent to or compared with the page are formatted in en-US, so
        /// month/day order and the "g" pattern do not depend on the machine's culture.
        /// </summary>
        private static readonly CultureInfo UnitedStates = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Every test posts back or calls page methods only after this first GET. Its 200 assertion
        /// makes a failed sign-in or page load fail here, not in a later check.
        /// </summary>
        private static SiteClient OpenBoard(TestData data)
        {
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            Assert.Equal(HttpStatusCode.OK, site.Status);
            return site;
        }

        private static string SegmentDetails(TestData data, DateTime[] times, string status)
        {
            // The fields are order, segment "10", line "10", service centre, technician, planned
            // start, planned finish (MM/dd/yyyy HH:mm:ss), an empty field and the status, e.g.
            // "O1#10#10#C1#T1#<start>#<finish>##15".
            return string.Join("#", data.Order, "10", "10", data.ServiceCenter, data.Technician, times[0].ToString("MM/dd/yyyy HH:mm:ss", UnitedStates),
                times[1].ToString("MM/dd/yyyy HH:mm:ss", UnitedStates), "", status);
        }

        [Fact]
        public void D4_deallocate_deletes_the_line_logs_its_times_and_pushes_to_the_device()
        {
            TestData data = new TestData();
            // Assign gives the assignment's planned start and finish as times[0] and times[1]; the
            // log check below expects times[1] as PlannedFinish.
            DateTime[] times = data.Assign(data.Order, data.Technician);
            // The device row gives the deallocation a target for its push; its token, "token-"
            // plus the technician, is what the push log line is matched on.
            TestContext.Execute("INSERT INTO eServiceTech_Device (Company, EmpNo, DeviceToken, DeviceType) VALUES ('100', @p0, @p1, 'android')", data.Technician, "token-" + data.Technician);
            SiteClient site = OpenBoard(data);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "WODealloc" }, { site.NameOf("hdnSOSDetails"), SegmentDetails(data, times, "15") } });

            Assert.Equal(HttpStatusCode.OK, site.Status);
            // After the deallocation the assignment line is gone, the log keeps a 'Dealloc' row
            // with its planned finish, and the push log has a line starting
            // "android|token|technician" that holds "|order|10|Dealloc|".
            Assert.Equal(0L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order)));
            Assert.Equal(times[1], Convert.ToDateTime(TestContext.Scalar("SELECT PlannedFinish FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0 AND Action = 'Dealloc'", data.Order)));
            Assert.Contains(File.ReadAllLines("/tmp/escheduler/push.log"), line => line.StartsWith("android|token-" + data.Technician + "|" + data.Technician) && line.Contains("|" + data.Order + "|10|Dealloc|"));
        }

        [Theory]
        [InlineData("started", "Task already started for order")]
        [InlineData("completed", "Changes are not allowed for completed order")]
        public void D4_a_started_task_or_a_segment_not_open_or_released_is_not_deallocated(string state, string message)
        {
            TestData data = new TestData();
            DateTime[] times = data.Assign(data.Order, data.Technician);
            // "started" records a task start for the assigned line, which gives the "already
            // started" message. Otherwise the segment is set to status 20, which gives the
            // "completed order" message.
            if (state == "started")
                TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceOrder, Segment, LineNumber, Technician, TaskStartTime) VALUES ('100', @p0, 10, 10, @p1, UTC_TIMESTAMP())", data.Order, data.Technician);
            else
                TestContext.Execute("UPDATE ERP_ServiceSegment SET SegmentStatus = 20 WHERE ServiceOrder = @p0", data.Order);
            SiteClient site = OpenBoard(data);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "WODealloc" }, { site.NameOf("hdnSOSDetails"), SegmentDetails(data, times, "15") } });

            // The message is looked for only in the HTML after lblErrorMessage1, so the same text
            // elsewhere on the page cannot satisfy the test.
            Assert.Contains(message, site.Html.Substring(site.Html.IndexOf("lblErrorMessage1")));
            // The refused deallocation leaves the single assignment in place.
            Assert.Equal(1L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order)));
        }

        [Fact]
        public void D4_rules_the_recent_list_shows_the_newest_entry_first()
        {
            TestData data = new TestData();
            string later = data.AddOrder(TestContext.Unique("O"));
            DateTime[] times = data.Assign(data.Order, data.Technician);
            data.Assign(later, data.Technician);
            SiteClient site = OpenBoard(data);
            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "WODealloc" }, { site.NameOf("hdnSOSDetails"), SegmentDetails(data, times, "15") } });
            // The second deallocation reuses the first segment string with the order number
            // replaced, so both entries differ only in the order.
            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "WODealloc" }, { site.NameOf("hdnSOSDetails"), SegmentDetails(data, times, "15").Replace(data.Order, later) } });

            // The search starts at the recent list's grid (gvSOS3). InRange from 0 up to the first
            // order's position means the later order is present and listed above the earlier one.
            string recent = site.Get(Board).Substring(site.Html.IndexOf("id=\"ctl00_AppPgPlcHldr_gvSOS3\""));
            Assert.InRange(recent.IndexOf(later + "-10"), 0, recent.IndexOf(data.Order + "-10"));
        }

        [Fact]
        public void D5_suitable_technicians_are_those_with_the_segments_skill()
        {
            TestData data = new TestData();
            string skill = TestContext.Unique("S");
            string skilled = data.AddTechnician(TestContext.Unique("T"), skill);
            // Only the segment's first skill is set, to a skill that only the newly added
            // technician has.
            TestContext.Execute("UPDATE ERP_ServiceSegment SET Skill1 = @p1 WHERE ServiceOrder = @p0", data.Order, skill);
            SiteClient site = OpenBoard(data);
            // Before "SuitMech" the board shows the test's default technician; afterwards only the
            // skilled one may appear.
            Assert.Contains("Tech " + data.Technician, site.Html);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "SuitMech" }, { site.NameOf("hdnNewSOSDetails"), data.Order + "-10" } });

            Assert.Contains("Tech " + skilled, site.Html);
            Assert.DoesNotContain("Tech " + data.Technician, site.Html);
        }

        [Fact]
        public void D7_map_page_methods_give_the_orders_technicians_and_route()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            TestContext.Execute("UPDATE ERP_Employee SET EmployeeName2 = 'Second name' WHERE EmpNo = @p0", data.Technician);
            SiteClient site = OpenBoard(data);

            // Page methods answer with JSON text, so each check looks for a quoted "name":"value"
            // pair in it.
            Assert.Contains("\"ServiceOrderNumber\":\"" + data.Order + "\"", site.PageMethod(Board, "GetSOSDetailsMapView"));
            string technicians = site.PageMethod(Board, "GetEmployeeLocationsDetails");
            Assert.Contains("\"EmployeeCode\":\"" + data.Technician + "\"", technicians);
            Assert.Contains("\"ServiceEmployeeName2\":\"Second name\"", technicians);
            Assert.Contains("\"ServiceOrderNumber\":\"" + data.Order + "\"", technicians);
            // getMapDetails takes the order and segment and answers with a maps route link whose
            // start address (saddr) comes from the test data.
            Assert.Contains("/maps?saddr=1 Test Street", site.PageMethod(Board, "getMapDetails", "{\"SO\":\"" + data.Order + "\",\"SOS\":\"10\"}"));
        }

        [Fact]
        public void D8_notifications_are_counted_listed_and_marked_read()
        {
            TestData data = new TestData();
            TestContext.Execute("INSERT INTO eInfra_Notification (Company, ServiceCenter, SONo, SOSNo, TechnicianCode, NotificationMessage) VALUES ('100', @p0, @p1, '10', @p2, 'Task delayed')",
                data.ServiceCenter, data.Order, data.Technician);
            // The generated notification ID is read back so that UpdateNotify can mark exactly
            // this notification as read.
            string id = TestContext.Scalar("SELECT NotificationID FROM eInfra_Notification WHERE SONo = @p0", data.Order).ToString();
            SiteClient site = OpenBoard(data);

            // The count is wrapped in ASP.NET's "d" member as text. It goes from "1" to "0" once
            // the notification is marked read.
            Assert.Equal("{\"d\":\"1\"}", site.PageMethod(Board, "UpdateNotificationCount"));
            Assert.Contains("\"SONo\":\"" + data.Order + "\"", site.PageMethod(Board, "GetNotificationData"));
            site.PageMethod(Board, "UpdateNotify", "{\"NotificationID\":\"" + id + "\"}");
            Assert.Equal("{\"d\":\"0\"}", site.PageMethod(Board, "UpdateNotificationCount"));
        }

        [Fact]
        public void D9_allocation_mail_goes_to_the_technicians_address()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            SiteClient site = OpenBoard(data);

            // ServiceOrder is sent as "order-segment", with the line number as a separate field.
            site.PageMethod(Board, "SendAllocationMail", "{\"ServiceOrder\":\"" + data.Order + "-10\",\"resourceID\":\"" + data.Technician + "\",\"LineNumber\":\"10\"}");

            Assert.Equal(HttpStatusCode.OK, site.Status);
            // Single needs exactly one mail file naming the technician's lower-cased address, so a
            // second mail to the same technician would fail the test.
            string mail = Directory.GetFiles("/tmp/escheduler/mail").Select(File.ReadAllText)
                .Single(text => text.Contains(data.Technician.ToLowerInvariant() + "@example.com"));
            Assert.Contains("Assigned: service order " + data.Order + "-10", mail);
        }

        [Fact]
        public void D9_rules_a_mail_without_a_line_gives_the_segments_planned_times()
        {
            TestData data = new TestData();
            DateTime[] times = data.Assign(data.Order, data.Technician);
            SiteClient site = OpenBoard(data);

            // NotifyUser is called without a line number, so the mail takes its times from the
            // segment's planned times.
            site.PageMethod(Board, "NotifyUser", "{\"Action\":\"Allocate\",\"ServiceOrder\":\"" + data.Order + "-10\",\"resourceID\":\"" + data.Technician + "\"}");

            string mail = Directory.GetFiles("/tmp/escheduler/mail").Select(File.ReadAllText).Single(text => text.Contains(data.Technician.ToLowerInvariant() + "@example.com"));
            Assert.Contains("segment 10 for Customer " + data.Order, mail);
            // The expected times use en-US "g" formatting with " UTC" after each, matching the
            // planned start and finish from Assign.
            Assert.Contains("From " + times[0].ToString("g", UnitedStates) + " UTC to " + times[1].ToString("g", UnitedStates) + " UTC.", mail);
        }

        [Fact]
        public void D10_page_methods_give_segments_session_state_task_executions_and_legend()
        {
            TestData data = new TestData();
            // The task log row runs from 8 to 9 hours after today's UTC midnight and starts at 8,
            // so today's execution query finds it.
            TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceCenter, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime, TaskEstimatedEndTime, TaskStartTime) VALUES ('100', @p2, @p0, 10, 10, @p1, UTC_DATE() + INTERVAL 8 HOUR, UTC_DATE() + INTERVAL 9 HOUR, UTC_DATE() + INTERVAL 8 HOUR)",
                data.Order, data.Technician, data.ServiceCenter);
            SiteClient site = OpenBoard(data);

            // Getsegment's text starts with the order, then ":10:" for segment 10.
            Assert.StartsWith("{\"d\":\"" + data.Order + ":10:", site.PageMethod(Board, "Getsegment", "{\"order\":\"" + data.Order + "\"}"));
            // CheckIfSessionExist answers with the number 0, not a quoted string.
            Assert.Equal("{\"d\":0}", site.PageMethod(Board, "CheckIfSessionExist"));
            // GetActualTaskExecutionDetails takes today in MM/dd/yyyy and the centre; its entries
            // for the segment start with "order-10~".
            Assert.Contains(data.Order + "-10~", site.PageMethod(Board, "GetActualTaskExecutionDetails",
                "{\"strFromDate\":\"" + DateTime.UtcNow.ToString("MM/dd/yyyy", UnitedStates) + "\",\"strServiceCenter\":\"" + data.ServiceCenter + "\"}"));
            Assert.Contains("Unactioned", site.PageMethod(Board, "GetLegends"));
        }
    }
}
