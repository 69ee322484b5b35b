/*
 * Drives the reallocation page over HTTP as a signed-in user, seeds each case through TestData and
 * TestContext, then checks the rendered HTML, the database rows and the log files. Each test
 * builds fresh data and opens the board for tomorrow and that data's service centre. It then posts
 * scheduler commands to the DayPilotScheduler1 control at the same board URL. The commands are
 * pipe-separated strings ("Move", "Resize", "Range", "Menu"), and the event ids they need are
 * scraped from the current HTML just before use. Nothing is written until a separate btnSave
 * click, after which assertions query the tables directly or read files under /tmp/escheduler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace eScheduler.Tests
{
    /// <summary>The reallocation board's jobs R1 to R6: one day of the technicians of a service centre.</summary>
    public class ReallocationPageTests
    {
        /// <summary>
        /// Midnight UTC of the next day; every time in these tests is a number of hours added to
        /// it, so AddHours(14) means 14:00 on that day. Being static readonly, it is fixed once for
        /// the class, so all steps of a run share one date.
        /// </summary>
        private static readonly DateTime Tomorrow = DateTime.UtcNow.Date.AddDays(1);

        private static string Board(TestData data)
        {
            // The date goes in colon-separated without leading zeros, and the service centre is
            // wrapped in single quotes inside the query value, so the page receives the quotes as
            // part of the list.
            return "/eScheduler/Reallocation.aspx?AllocDt=" + Tomorrow.ToString("M:d:yyyy") + "&serviceCenterList='" + data.ServiceCenter + "'";
        }

        private static SiteClient Open(TestData data)
        {
            // Signing in before the first request means the board is served under data.User's
            // rights, which the access-rights test changes beforehand.
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board(data));
            // Stops the test at the first request if the board itself fails to load, so later
            // assertions do not fail for an unrelated reason.
            Assert.Equal(HttpStatusCode.OK, site.Status);
            return site;
        }

        private static string Iso(DateTime time)
        {
            // Invariant culture and the literal T give a fixed text such as "…T09:30:00" for 9.5
            // hours, whatever the machine's culture.
            return time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string EventId(SiteClient site, string order)
        {
            // Returns the data-id of the first event whose inner label starts with the order
            // followed by "-10". The order is placed into the pattern unescaped, so order values
            // must not contain regex metacharacters.
            Match match = Regex.Match(site.Html, "data-id=\"([^\"]+)\"[^>]*><div class=\"dps-event-inner\">" + order + "-10");
            Assert.True(match.Success, "no event of " + order);
            return match.Groups[1].Value;
        }

        [Fact]
        public void R1_R4_the_day_shows_each_technician_with_shift_colours_and_assignments_with_tooltips()
        {
            TestData data = new TestData();
            // A second technician gives the board two rows, which is why the pager text expected
            // below reads "1 to 2 of 2".
            string other = data.AddTechnician(TestContext.Unique("T"), null);
            data.Assign(data.Order, data.Technician);

            SiteClient site = Open(data);

            Assert.Contains("Tech " + data.Technician, site.Html);
            Assert.Contains("Tech " + other, site.Html);
            Assert.Contains("background-color:#669933", site.Html);
            // The event's title attribute, its tooltip, must contain "Customer " followed by the
            // order number somewhere in its text.
            Assert.Matches("title=\"[^\"]*Customer " + data.Order, site.Html);
            Assert.Contains("1 to 2 of 2", site.Html);
        }

        [Fact]
        public void R2_pages_of_technicians_search_by_mechanic_and_fetch_all()
        {
            TestData data = new TestData();
            // Ten extra technicians make eleven in the centre; the expected "1 to 10 of 11" shows
            // a page holds ten rows.
            for (int i = 0; i < 10; i++)
                data.AddTechnician(data.Technician + "X" + i, null);
            SiteClient site = Open(data);
            Assert.Contains("1 to 10 of 11", site.Html);

            // NameOf gives the rendered control name used as the postback target; the second page
            // then holds the one remaining row, "11 to 11 of 11".
            site.PostBack(Board(data), site.NameOf("lnkNext"));
            Assert.Contains("11 to 11 of 11", site.Html);

            // The search box is filled through its form name; only the X7 row should remain, and
            // no other name contains "X7".
            site.Click(Board(data), "btnSearch", new Dictionary<string, string> { { site.NameOf("txtMechanic1"), data.Technician + "X7" } });
            Assert.Contains("Tech " + data.Technician + "X7", site.Html);
            Assert.DoesNotContain("Tech " + data.Technician + "X6", site.Html);

            site.Click(Board(data), "btnClearFilter");
            Assert.Contains("1 to 10 of 11", site.Html);
        }

        [Fact]
        public void R3_R5_an_assignment_moved_twice_to_another_technician_is_saved_to_him()
        {
            TestData data = new TestData();
            string other = data.AddTechnician(TestContext.Unique("T"), null);
            data.Assign(data.Order, data.Technician);
            SiteClient site = Open(data);

            // The event id is read again from the current HTML before each move rather than reused
            // from the first lookup.
            site.PostBack(Board(data), "DayPilotScheduler1", Move(EventId(site, data.Order), 13, 15, other));
            site.PostBack(Board(data), "DayPilotScheduler1", Move(EventId(site, data.Order), 14, 16, other));
            site.Click(Board(data), "btnSave");

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("AllocateResource(", site.Html);
            Assert.Equal(other, TestContext.Scalar("SELECT ServiceEngineer FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order));
            // The expected 14:00 start comes from the second move, so the later move overrides the
            // earlier one for the same order.
            Assert.Equal(Tomorrow.AddHours(14), Convert.ToDateTime(TestContext.Scalar("SELECT PlannedStart FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order)));
        }

        [Fact]
        public void R3_R5_copy_paste_to_another_technician_and_deallocate_are_saved_once()
        {
            TestData data = new TestData();
            string other = data.AddTechnician(TestContext.Unique("T"), null);
            data.Assign(data.Order, data.Technician);
            SiteClient site = Open(data);
            string id = EventId(site, data.Order);

            site.PostBack(Board(data), "DayPilotScheduler1", "Menu|" + id + "|Copy");
            // Pasting is a Range command carrying the target window, here 08:00 to 09:00, and the
            // target technician.
            site.PostBack(Board(data), "DayPilotScheduler1", "Range|" + Iso(Tomorrow.AddHours(8)) + "|" + Iso(Tomorrow.AddHours(9)) + "|" + other);
            site.PostBack(Board(data), "DayPilotScheduler1", "Menu|" + id + "|Deallocate");
            site.Click(Board(data), "btnSave");
            // Saving twice checks that a second save does not repeat the changes: the order keeps
            // only the other technician's row and has exactly one Dealloc log entry.
            site.Click(Board(data), "btnSave");

            Assert.Equal(other, TestContext.Scalar("SELECT GROUP_CONCAT(ServiceEngineer) FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order));
            Assert.Equal(1L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0 AND Action = 'Dealloc'", data.Order)));
        }

        [Fact]
        public void R5_a_resized_stopped_order_sends_its_labour_to_the_erp_with_the_new_window()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            // The same two parameters fill both the estimated and the actual times, so the logged
            // task ran 10:00 to 12:00.
            TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime, TaskEstimatedEndTime, TaskStartTime, TaskEndTime) VALUES ('100', @p0, 10, 0, @p1, @p2, @p3, @p2, @p3)",
                data.Order, data.Technician, Tomorrow.AddHours(10), Tomorrow.AddHours(12));
            SiteClient site = Open(data);

            site.PostBack(Board(data), "DayPilotScheduler1", "Resize|" + EventId(site, data.Order) + "|" + Iso(Tomorrow.AddHours(10)) + "|" + Iso(Tomorrow.AddHours(13)));
            site.Click(Board(data), "btnSave");

            // After the resize, the labour entry keeps the actual 10:00-12:00 and takes the new
            // 10:00-13:00 as its scheduled window.
            Assert.Equal("10:00-12:00 10:00-13:00", TestContext.Scalar("SELECT CONCAT(DATE_FORMAT(StartTime, '%H:%i'), '-', DATE_FORMAT(EndTime, '%H:%i'), ' ', DATE_FORMAT(ScheduledStartTime, '%H:%i'), '-', DATE_FORMAT(ScheduledEndTime, '%H:%i')) FROM ERP_LaborEntry WHERE ServiceOrder = @p0 AND Employee = @p1",
                data.Order, data.Technician));
        }

        /// <summary>
        /// Builds a Move command from the event id, a new start and end given as hours after
        /// Tomorrow's midnight, and the target technician. Fractional hours work, so 9.5 becomes
        /// 09:30:00.
        /// </summary>
        private static string Move(string id, double from, double to, string technician)
        {
            return "Move|" + id + "|" + Iso(Tomorrow.AddHours(from)) + "|" + Iso(Tomorrow.AddHours(to)) + "|" + technician;
        }

        [Fact]
        public void R3_rules_a_user_with_the_delete_right_alone_cannot_move_an_assignment_and_a_status_without_a_name_shows_empty()
        {
            TestData data = new TestData();
            // Clears CanEdit for the user on this menu, so the move below runs without the edit
            // right.
            TestContext.Execute("UPDATE eInfra_AccessRights SET CanEdit = FALSE WHERE UserName = @p0 AND Menu = 'scheduleallocations'", data.User);
            data.Assign(data.Order, data.Technician);
            TestContext.Execute("UPDATE ERP_ServiceAssignment SET AcceptRejectStatus = '90' WHERE ServiceOrder = @p0", data.Order);
            SiteClient site = Open(data);
            // The tooltip must end its status line right after "Status :", with nothing between
            // that label and the newline.
            Assert.Matches("title=\"[^\"]*Customer " + data.Order + "\n\nStatus :\n", site.Html);

            site.PostBack(Board(data), "DayPilotScheduler1", Move(EventId(site, data.Order), 13, 15, data.Technician));
            site.Click(Board(data), "btnSave");

            // 10:00 is the start before the move to 13:00, so the expected value shows the move
            // was not saved.
            Assert.Equal(Tomorrow.AddHours(10), Convert.ToDateTime(TestContext.Scalar("SELECT PlannedStart FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order)));
        }

        [Fact]
        public void R1_rules_a_technician_on_leave_is_shaded_when_the_board_asks_the_leave_of_all()
        {
            TestData data = new TestData();
            // The board is loaded once before the leave row exists, to show the colour is absent,
            // and again after a one-day leave for tomorrow is added.
            Assert.DoesNotContain("#ffd0d7", Open(data).Html);
            TestContext.Execute("INSERT INTO eInfra_EmployeeHoliday (Organisation_ID, Employee_ID, Holiday_FromDate, Holiday_ToDate) VALUES ('100', @p0, @p1, @p1)", data.Technician, Tomorrow);

            Assert.Contains("#ffd0d7", Open(data).Html);
        }

        [Fact]
        public void R5_rules_each_saved_row_is_checked_and_listed_with_its_own_technician()
        {
            TestData data = new TestData();
            string other = data.AddTechnician(TestContext.Unique("T"), null);
            string approved = data.AddOrder(TestContext.Unique("O")), plain = data.AddOrder(TestContext.Unique("O"));
            data.Assign(approved, data.Technician, 8, 9);
            // Marks the task time of the first order as approved for 08:00 to 09:00.
            TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime, TaskEstimatedEndTime, TaskStartTime, TaskEndTime, Approved) VALUES ('100', @p0, 10, 0, @p1, @p2, @p3, @p2, @p3, TRUE)",
                approved, data.Technician, Tomorrow.AddHours(8), Tomorrow.AddHours(9));
            data.Assign(plain, data.Technician);
            data.Assign(data.Order, other);
            SiteClient site = Open(data);

            // Three changes are saved together: a move of the approved order to 09:30, a resize of
            // the plain order to 13:00, and a move of the main order to the other technician.
            site.PostBack(Board(data), "DayPilotScheduler1", Move(EventId(site, approved), 8, 9.5, data.Technician));
            site.PostBack(Board(data), "DayPilotScheduler1", "Resize|" + EventId(site, plain) + "|" + Iso(Tomorrow.AddHours(10)) + "|" + Iso(Tomorrow.AddHours(13)));
            site.PostBack(Board(data), "DayPilotScheduler1", Move(EventId(site, data.Order), 14, 16, other));
            site.Click(Board(data), "btnSave");

            // The approved order keeps its 09:00 finish, while the plain order below takes the
            // resized 13:00.
            Assert.Equal(Tomorrow.AddHours(9), Convert.ToDateTime(TestContext.Scalar("SELECT PlannedFinish FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", approved)));
            Assert.Equal(Tomorrow.AddHours(13), Convert.ToDateTime(TestContext.Scalar("SELECT PlannedFinish FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", plain)));
            // The page lists each saved row as order-10~technician~10~, each with its own
            // technician rather than a shared one.
            Assert.Contains(plain + "-10~" + data.Technician + "~10~", site.Html);
            Assert.Contains(data.Order + "-10~" + other + "~10~", site.Html);
        }

        [Fact]
        public void R3_rules_rows_pasted_after_paging_or_search_keep_their_old_technician_and_a_pasted_copy_moves()
        {
            TestData data = new TestData();
            // The test expects this technician on the second page, since it pages once before
            // pasting onto it.
            string last = data.AddTechnician(data.Technician + "Z", null);
            for (int i = 0; i < 9; i++)
                data.AddTechnician(data.Technician + "X" + i, null);
            data.Assign(data.Order, data.Technician);
            // A device row for the original technician is what lets the deallocation produce a
            // line in push.log.
            TestContext.Execute("INSERT INTO eServiceTech_Device (Company, EmpNo, DeviceToken, DeviceType) VALUES ('100', @p0, @p1, 'ios')", data.Technician, "token-" + data.Technician);
            SiteClient site = Open(data);

            // The order is cut on the first page and pasted onto a technician found only after
            // paging.
            site.PostBack(Board(data), "DayPilotScheduler1", "Menu|" + EventId(site, data.Order) + "|Cut");
            site.PostBack(Board(data), site.NameOf("lnkNext"));
            site.PostBack(Board(data), "DayPilotScheduler1", "Range|" + Iso(Tomorrow.AddHours(13)) + "|" + Iso(Tomorrow.AddHours(14)) + "|" + last);
            site.Click(Board(data), "btnSave");
            Assert.Equal(last, TestContext.Scalar("SELECT ServiceEngineer FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order));
            // The push line must start with device type, token and technician, and carry the
            // order, segment 10 and Dealloc.
            Assert.Contains(File.ReadAllLines("/tmp/escheduler/push.log"), line => line.StartsWith("ios|token-" + data.Technician + "|" + data.Technician + "|") && line.Contains("|" + data.Order + "|10|Dealloc|"));

            // A new client opens the board again; the order now sits with the last technician, so
            // it is cut only after moving to the next page.
            site = Open(data);
            site.PostBack(Board(data), site.NameOf("lnkNext"));
            site.PostBack(Board(data), "DayPilotScheduler1", "Menu|" + EventId(site, data.Order) + "|Cut");
            // The search runs between cut and paste, and the paste must still succeed with the
            // order shown at 08:00.
            site.Click(Board(data), "btnSearch", new Dictionary<string, string> { { site.NameOf("txtMechanic1"), data.Technician + "X1" } });
            site.PostBack(Board(data), "DayPilotScheduler1", "Range|" + Iso(Tomorrow.AddHours(8)) + "|" + Iso(Tomorrow.AddHours(9)) + "|" + data.Technician + "X1");
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Matches("data-s=\"" + Iso(Tomorrow.AddHours(8)) + "\"[^>]*><div class=\"dps-event-inner\">" + data.Order + "-10", site.Html);

            site.PostBack(Board(data), "DayPilotScheduler1", "Menu|" + EventId(site, data.Order) + "|Copy");
            site.PostBack(Board(data), "DayPilotScheduler1", "Range|" + Iso(Tomorrow.AddHours(15)) + "|" + Iso(Tomorrow.AddHours(16)) + "|" + data.Technician + "X1");
            // The copy is found by its 15:00 start, and the pattern needs data-s to follow data-id
            // directly; with no match the id is empty.
            string copy = Regex.Match(site.Html, "data-id=\"([^\"]+)\" data-s=\"" + Iso(Tomorrow.AddHours(15))).Groups[1].Value;
            site.PostBack(Board(data), "DayPilotScheduler1", Move(copy, 11, 12, data.Technician + "X1"));
            // Moving the pasted copy must not raise the started-task message, and it must appear
            // at 11:00.
            Assert.DoesNotContain("Task already Started", site.Html);
            Assert.Matches("data-s=\"" + Iso(Tomorrow.AddHours(11)) + "\"[^>]*><div class=\"dps-event-inner\">" + data.Order + "-10", site.Html);
        }

        [Fact]
        public void R6_script_errors_are_logged()
        {
            TestData data = new TestData();
            SiteClient site = Open(data);

            // The page method receives a JSON body with message, source, line and column as
            // strings; the order number makes the message unique to this run.
            site.PageMethod("/eScheduler/Reallocation.aspx", "GetJavascriptError", "{\"message\":\"realloc " + data.Order + "\",\"source\":\"x.js\",\"lineno\":\"3\",\"colno\":\"4\"}");

            Assert.Equal(HttpStatusCode.OK, site.Status);
            // The message is expected in trace.log, so the error is logged on the server.
            Assert.Contains("realloc " + data.Order, File.ReadAllText("/tmp/escheduler/trace.log"));
        }
    }
}
