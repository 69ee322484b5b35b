/*
 * Drives the allocation popup end to end over HTTP: each test builds its own rows with TestData,
 * signs in, opens the board and then opens Allocation.aspx with a query naming the technician,
 * tomorrow and the shift. Assertions read the rendered event markup with regexes (Event, Parts)
 * and read the database through TestContext (Assigned, Scalar). PostBack sends pipe-separated
 * commands such as Move, Resize, Menu, Range and Day to the scheduler and navigator controls, and
 * clicking btnSave writes the edited allocation. OpenPopup must run before any PostBack or Click
 * on the same client, because those act on the page it loaded. Side effects outside the database
 * are checked in log and mail files under /tmp/escheduler.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace eScheduler.Tests
{
    /// <summary>The allocation popup's jobs A1 to A8, as the board opens it and the scheduler posts back.</summary>
    public class AllocationPageTests
    {
        /// <summary>
        /// Midnight of the UTC date after the run starts, fixed once for the class; every expected
        /// time is an hour offset from it, e.g. AddHours(10) is 10:00 tomorrow.
        /// </summary>
        private static readonly DateTime Tomorrow = DateTime.UtcNow.Date.AddDays(1);
        /// <summary>
        /// Used wherever the page shows or reads dates in US form: the navigator's long date ("D")
        /// and the date strings sent to page methods.
        /// </summary>
        private static readonly CultureInfo UnitedStates = CultureInfo.GetCultureInfo("en-US");

        /// <summary>Signs in, opens the board (which fills the session the popup reads), then the popup.</summary>
        private static SiteClient OpenPopup(TestData data, string url)
        {
            // SignIn yields the signed-in SiteClient, and the same client keeps that session for
            // both gets below.
            SiteClient site = new SiteClient().SignIn(data.User);
            // Only the board request's side effect on the session matters here; its response is
            // not checked, and only the popup's status is asserted.
            site.Get("/eScheduler/NewResourceAllocationCalendar_byOrder.aspx");
            site.Get(url);
            Assert.Equal(HttpStatusCode.OK, site.Status);
            return site;
        }

        /// <summary>The popup for the technician and tomorrow, as the board's matrix cell opens it.</summary>
        private static string Popup(TestData data, string query = "", string shift = "08:00-17:00")
        {
            // AllocDt has month and day unpadded; the ':' in a custom format is the current
            // culture's time separator. EmpList wraps the id in doubled single quotes, and query
            // goes last so tests can append ServiceOrders and similar fields.
            return "/eScheduler/Allocation.aspx?RID=" + data.Technician + "&AllocDt=" + Tomorrow.ToString("M:d:yyyy") + "&ShftHrs=" + shift + "&EmpList=''" + data.Technician + "''" + query;
        }

        private static Match Event(SiteClient site, string order)
        {
            // Groups: 1 is the event id that postbacks send back, 2 is the start, 3 is the end,
            // and 4 is the data-move digit. The attributes must appear in this order, and the text
            // must start with the order followed by -10. Only the first match is returned.
            Match match = Regex.Match(site.Html, "data-id=\"([^\"]+)\" data-s=\"([^\"]+)\" data-e=\"([^\"]+)\"[^>]*data-move=\"(\\d)\"[^>]*><div class=\"dps-event-inner\">" + order + "-10");
            Assert.True(match.Success, "no event of " + order);
            return match;
        }

        private static string Iso(DateTime time)
        {
            // Same shape as data-s/data-e and as the postback commands expect: no zone and no
            // fraction. The invariant culture keeps the separators literal.
            return time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static object Assigned(string order, string column)
        {
            // column is pasted into the SQL text, so callers pass literal column names; only the
            // order is bound as @p0. ORDER BY PlannedStart LIMIT 1 gives the earliest row when an
            // order has more than one.
            return TestContext.Scalar("SELECT " + column + " FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0 ORDER BY PlannedStart LIMIT 1", order);
        }

        [Fact]
        public void A1_popup_shows_the_technician_his_shifts_and_assignments()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);

            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);

            Assert.Contains("Tech " + data.Technician, site.Html);
            Assert.Contains("08:00-17:00", site.Html);
            Assert.Equal(Iso(Tomorrow.AddHours(10)), Event(site, data.Order).Groups[2].Value);
        }

        [Fact]
        public void A1_rules_a_technician_without_shift_beside_others_with_one_gets_no_shift_days()
        {
            TestData data = new TestData();
            // The first technician's shift rows are deleted, so he has none while the second
            // technician stays in the list.
            string other = data.AddTechnician(TestContext.Unique("T"), null);
            TestContext.Execute("DELETE FROM ERP_EmployeeShift WHERE EmpNo = @p0", data.Technician);

            // Replace turns the one-id EmpList into ''a'',''b''. With ShftHrs 00:00-00:00 the cell
            // must read 00:00-00:00 followed by No Shift.
            SiteClient site = OpenPopup(data, Popup(data, "", "00:00-00:00").Replace("&EmpList=''" + data.Technician + "''", "&EmpList=''" + data.Technician + "'',''" + other + "''"));
            Assert.Contains("00:00-00:00<br />No Shift", site.Html);
        }

        /// <summary>
        /// In both cases the order spans two hours: with a free shift it lands at 8-10, and with
        /// 8-9 taken by Busy it moves to 9-11.
        /// </summary>
        [Theory]
        [InlineData(false, "0", 8, 10)]
        [InlineData(true, "0", 9, 11)]
        public void A2_a_dropped_order_is_placed_in_the_first_free_time_of_the_shift(bool busyFirstHour, string backOrder, int startHour, int endHour)
        {
            TestData data = new TestData();
            if (busyFirstHour)
                Busy(data, 8, 9);

            // ServiceOrders, ServiceSegNos and BackOrder are parallel comma lists, one entry per
            // dropped order. Nothing is assigned here, so the event comes only from the page's
            // placement.
            SiteClient site = OpenPopup(data, Popup(data, "&ServiceOrders=" + data.Order + "&ServiceSegNos=10&BackOrder=" + backOrder));

            Match placed = Event(site, data.Order);
            Assert.Equal(Iso(Tomorrow.AddHours(startHour)), placed.Groups[2].Value);
            Assert.Equal(Iso(Tomorrow.AddHours(endHour)), placed.Groups[3].Value);
        }

        [Fact]
        public void A2_rules_an_order_longer_than_the_shift_goes_on_next_day_and_back_ordered_parts_are_not_placed()
        {
            TestData data = new TestData();
            // A 6 h estimate against a 08:00-12:00 shift: 4 h fit tomorrow (ending 12:00) and the
            // remaining 2 h go to 8-10 the next day, which the three asserts check.
            TestContext.Execute("UPDATE ERP_ServiceSegment SET EstimatedHrs = 6 WHERE ServiceOrder = @p0", data.Order);
            TestContext.Execute("UPDATE ERP_EmployeeShift SET ShiftEnd = '12:00' WHERE EmpNo = @p0", data.Technician);
            // This second order is only opened later with BackOrder=1, where no event of it may
            // appear.
            string backOrdered = data.AddOrder(TestContext.Unique("O"));

            SiteClient site = OpenPopup(data, Popup(data, "&ServiceOrders=" + data.Order + "&ServiceSegNos=10&BackOrder=0", "08:00-12:00"));
            // This pattern has no data-id group, so group 1 is the start and group 2 is the end.
            MatchCollection parts = Regex.Matches(site.Html, "data-s=\"([^\"]+)\" data-e=\"([^\"]+)\"[^>]*><div class=\"dps-event-inner\">" + data.Order + "-10");
            Assert.Equal(2, parts.Count);
            Assert.Equal(Iso(Tomorrow.AddHours(12)), parts[0].Groups[2].Value);
            Assert.Equal(Iso(Tomorrow.AddDays(1).AddHours(8)), parts[1].Groups[1].Value);
            Assert.Equal(Iso(Tomorrow.AddDays(1).AddHours(10)), parts[1].Groups[2].Value);

            site = OpenPopup(data, Popup(data, "&ServiceOrders=" + backOrdered + "&ServiceSegNos=10&BackOrder=1"));
            Assert.DoesNotContain("dps-event-inner\">" + backOrdered, site.Html);
        }

        /// <summary>The order's parts on the popup, as "day hh:mm-hh:mm" (day 0 is tomorrow), in the order shown.</summary>
        private static string Parts(SiteClient site, string order)
        {
            // Substring(11, 5) takes HH:mm from the ISO value. An event from 11:30 to 13:00
            // tomorrow gives "0 11:30-13:00", and one at 8-9 the next day gives "1 08:00-09:00".
            // Parts are joined with '|'.
            return string.Join("|", Regex.Matches(site.Html, "data-s=\"([^\"]+)\" data-e=\"([^\"]+)\"[^>]*><div class=\"dps-event-inner\">" + order + "-10").Cast<Match>()
                .Select(part => (DateTime.Parse(part.Groups[1].Value).Date - Tomorrow).Days + " " + part.Groups[1].Value.Substring(11, 5) + "-" + part.Groups[2].Value.Substring(11, 5)));
        }

        /// <summary>A stored assignment of another order of the technician, tomorrow between the given hours.</summary>
        private static void Busy(TestData data, double from, double to)
        {
            // Hours are fractional, so 11.5 means 11:30. The extra order gives the technician a
            // stored assignment that placement must avoid.
            data.Assign(data.AddOrder(TestContext.Unique("O")), data.Technician, from, to);
        }

        [Fact]
        public void A2_rules_orders_dropped_together_fill_the_free_time_around_each_other_and_a_longer_gap_takes_only_the_time_left()
        {
            TestData data = new TestData();
            TestContext.Execute("UPDATE ERP_EmployeeShift SET ShiftEnd = '16:00' WHERE EmpNo = @p0", data.Technician);
            TestContext.Execute("UPDATE ERP_ServiceSegment SET EstimatedHrs = 3 WHERE ServiceOrder = @p0", data.Order);
            string second = data.AddOrder(TestContext.Unique("O"));
            // The shift is 8-16, with 10-11:30 and 13-14 taken. The 3 h order gets 8-10 and its
            // last hour at 8:00 the next day. The second order fills 11:30-13:00 and 14:00-14:30,
            // 2 h in all.
            Busy(data, 10, 11.5);
            Busy(data, 13, 14);

            SiteClient site = OpenPopup(data, Popup(data, "&ServiceOrders=" + data.Order + "," + second + "&ServiceSegNos=10,10&BackOrder=0,0", "08:00-16:00"));
            Assert.Equal("0 08:00-10:00|1 08:00-09:00", Parts(site, data.Order));
            Assert.Equal("0 11:30-13:00|0 14:00-14:30", Parts(site, second));

            data = new TestData();
            TestContext.Execute("UPDATE ERP_EmployeeShift SET ShiftEnd = '16:00' WHERE EmpNo = @p0", data.Technician);
            TestContext.Execute("UPDATE ERP_ServiceSegment SET EstimatedHrs = 3 WHERE ServiceOrder = @p0", data.Order);
            // With 8-9:30 and 11-12 taken, the 3 h order gets 1.5 h in 9:30-11 and then only the
            // 1.5 h left from 12:00, ending at 13:30.
            Busy(data, 8, 9.5);
            Busy(data, 11, 12);

            site = OpenPopup(data, Popup(data, "&ServiceOrders=" + data.Order + "&ServiceSegNos=10&BackOrder=0", "08:00-16:00"));
            Assert.Equal("0 09:30-11:00|0 12:00-13:30", Parts(site, data.Order));
        }

        [Fact]
        public void A3_cells_headers_and_events_are_rendered_with_shift_colours_tooltips_and_read_only_days_off()
        {
            TestData data = new TestData();
            // WeekOff holds day names each followed by '~'. Naming tomorrow's day makes it a day
            // off, and the event there is expected with data-move 0.
            TestContext.Execute("UPDATE ERP_EmployeeShift SET WeekOff = @p1 WHERE EmpNo = @p0", data.Technician, Tomorrow.DayOfWeek + "~");
            data.Assign(data.Order, data.Technician);

            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);

            Assert.Contains("background-color:#669933", site.Html);
            // The \n are real newlines in the pattern. The tooltip needs "Customer <order>", a
            // blank line, then the status name. The order is inserted into the regex unescaped.
            Assert.Matches("title=\"[^\"]*Customer " + data.Order + "\n\nStatus :Unactioned", site.Html);
            Assert.Equal("0", Event(site, data.Order).Groups[4].Value);
        }

        [Fact]
        public void A3_rules_an_assignment_of_a_status_without_a_name_shows_an_empty_status()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            // Status '90' is written straight to the row. The tooltip must then show "Status :"
            // followed directly by the newline.
            TestContext.Execute("UPDATE ERP_ServiceAssignment SET AcceptRejectStatus = '90' WHERE ServiceOrder = @p0", data.Order);

            SiteClient site = OpenPopup(data, Popup(data));

            Assert.Matches("title=\"[^\"]*Customer " + data.Order + "\n\nStatus :\n", site.Html);
        }

        [Fact]
        public void A4_A7_a_moved_and_resized_allocation_is_saved_with_its_new_times_and_a_started_one_is_refused()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);

            // Move takes id|start|end| with a trailing pipe, while Resize below has none. Event is
            // read again after each postback because site.Html now holds that response.
            site.PostBack(url, "DayPilotScheduler1", "Move|" + Event(site, data.Order).Groups[1].Value + "|" + Iso(Tomorrow.AddHours(13)) + "|" + Iso(Tomorrow.AddHours(15)) + "|");
            Assert.Equal(Iso(Tomorrow.AddHours(13)), Event(site, data.Order).Groups[2].Value);
            site.PostBack(url, "DayPilotScheduler1", "Resize|" + Event(site, data.Order).Groups[1].Value + "|" + Iso(Tomorrow.AddHours(13)) + "|" + Iso(Tomorrow.AddHours(16)));
            // The move to 13-15 and the resize to 13-16 are saved together, so the stored finish
            // is the resized 16:00.
            site.Click(url, "btnSave");

            Assert.Contains("AllocateResource(", site.Html);
            Assert.Equal(Tomorrow.AddHours(13), Convert.ToDateTime(Assigned(data.Order, "PlannedStart")));
            Assert.Equal(Tomorrow.AddHours(16), Convert.ToDateTime(Assigned(data.Order, "PlannedFinish")));

            // With the status set to '40' and the popup reopened, the move to 9-11 must be refused
            // with the started message and leave the saved 13:00 start.
            TestContext.Execute("UPDATE ERP_ServiceAssignment SET AcceptRejectStatus = '40' WHERE ServiceOrder = @p0", data.Order);
            site = OpenPopup(data, url);
            site.PostBack(url, "DayPilotScheduler1", "Move|" + Event(site, data.Order).Groups[1].Value + "|" + Iso(Tomorrow.AddHours(9)) + "|" + Iso(Tomorrow.AddHours(11)) + "|");
            Assert.Contains("Task already Started for order " + data.Order + "-10", site.Html);
            Assert.Equal(Iso(Tomorrow.AddHours(13)), Event(site, data.Order).Groups[2].Value);
        }

        [Fact]
        public void A4_rules_a_user_with_the_delete_right_alone_cannot_move_an_allocation()
        {
            TestData data = new TestData();
            // Only CanEdit is cleared for the scheduleallocations menu. The start is captured
            // before the move so that equality afterwards shows the move had no effect.
            TestContext.Execute("UPDATE eInfra_AccessRights SET CanEdit = FALSE WHERE UserName = @p0 AND Menu = 'scheduleallocations'", data.User);
            data.Assign(data.Order, data.Technician);
            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);
            string start = Event(site, data.Order).Groups[2].Value;

            site.PostBack(url, "DayPilotScheduler1", "Move|" + Event(site, data.Order).Groups[1].Value + "|" + Iso(Tomorrow.AddHours(13)) + "|" + Iso(Tomorrow.AddHours(15)) + "|");

            Assert.Equal(start, Event(site, data.Order).Groups[2].Value);
        }

        [Fact]
        public void A5_A7_copy_and_paste_allocate_again_and_deallocate_deletes_the_line()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);
            // The id is read once and reused for all three commands.
            string id = Event(site, data.Order).Groups[1].Value;

            // Copy, then Range 14-15 to paste, then Deallocate the original. After saving, exactly
            // one row remains, from 14:00 to 16:00, keeping a 2 h length rather than the 1 h
            // range.
            site.PostBack(url, "DayPilotScheduler1", "Menu|" + id + "|Copy");
            site.PostBack(url, "DayPilotScheduler1", "Range|" + Iso(Tomorrow.AddHours(14)) + "|" + Iso(Tomorrow.AddHours(15)) + "|");
            site.PostBack(url, "DayPilotScheduler1", "Menu|" + id + "|Deallocate");
            site.Click(url, "btnSave");

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Equal(1L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0", data.Order)));
            Assert.Equal(Tomorrow.AddHours(14), Convert.ToDateTime(Assigned(data.Order, "PlannedStart")));
            Assert.Equal(Tomorrow.AddHours(16), Convert.ToDateTime(Assigned(data.Order, "PlannedFinish")));
            Assert.Equal(1L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0 AND Action = 'Dealloc'", data.Order)));

            // A second save must not log the deallocation again; the count stays at 1.
            site.Click(url, "btnSave");
            Assert.Equal(1L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0 AND Action = 'Dealloc'", data.Order)));
        }

        [Fact]
        public void A6_choosing_a_day_in_the_navigator_moves_the_week()
        {
            TestData data = new TestData();
            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);
            DateTime day = Tomorrow.AddDays(9);

            // The chosen day is nine days after tomorrow, so the popup must move past its first
            // week and print that day's long US date.
            site.PostBack(url, "DayPilotNavigator1", "Day|" + day.ToString("yyyy-MM-dd"));

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains(day.ToString("D", UnitedStates), site.Html);
        }

        [Fact]
        public void A7_a_dropped_order_is_allocated_on_save_with_log_and_push()
        {
            TestData data = new TestData();
            // The device row gives the technician an ios token, so the save must also write a push
            // line naming that token and the technician.
            TestContext.Execute("INSERT INTO eServiceTech_Device (Company, EmpNo, DeviceToken, DeviceType) VALUES ('100', @p0, @p1, 'ios')", data.Technician, "token-" + data.Technician);
            string url = Popup(data, "&ServiceOrders=" + data.Order + "&ServiceSegNos=10&BackOrder=0");
            SiteClient site = OpenPopup(data, url);

            site.Click(url, "btnSave");

            // The save response calls AllocateResource with an empty first argument and
            // "order-10~technician~10#".
            Assert.Contains("AllocateResource(''," + "'" + data.Order + "-10~" + data.Technician + "~10#'", site.Html);
            Assert.Equal(Tomorrow.AddHours(8), Convert.ToDateTime(Assigned(data.Order, "PlannedStart")));
            Assert.Equal(1L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0 AND Action = 'Alloc'", data.Order)));
            Assert.Contains(File.ReadAllLines("/tmp/escheduler/push.log"), line => line.StartsWith("ios|token-" + data.Technician + "|" + data.Technician) && line.Contains("|" + data.Order + "|10|Alloc|"));
        }

        [Fact]
        public void A7_a_resized_stopped_order_sends_its_labour_to_the_erp_with_the_new_window()
        {
            TestData data = new TestData();
            data.Assign(data.Order, data.Technician);
            // The time log holds estimated and actual times of 10-12, stored as UTC. The resize
            // then stretches the allocation to 10-13.
            TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceCenter, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime, TaskEstimatedEndTime, TaskStartTime, TaskEndTime, TimeZone) VALUES ('100', @p1, @p0, 10, 0, @p2, @p3, @p4, @p3, @p4, 'UTC')",
                data.Order, data.ServiceCenter, data.Technician, Tomorrow.AddHours(10), Tomorrow.AddHours(12));
            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);

            site.PostBack(url, "DayPilotScheduler1", "Resize|" + Event(site, data.Order).Groups[1].Value + "|" + Iso(Tomorrow.AddHours(10)) + "|" + Iso(Tomorrow.AddHours(13)));
            site.Click(url, "btnSave");

            Assert.Equal(Tomorrow.AddHours(13), Convert.ToDateTime(Assigned(data.Order, "PlannedFinish")));
            // Labour entries sharing the Sequence of this order and technician are joined in
            // EntryId order. The expected "2|1:10:00-12:00 10:00-13:00" is a flag-2 entry with no
            // times, then a flag-1 entry with actual times 10-12 and scheduled times 10-13.
            Assert.Equal("2|1:10:00-12:00 10:00-13:00", TestContext.Scalar("SELECT GROUP_CONCAT(e.ActionFlagLine, IF(e.ActionFlagLine = '1', CONCAT(':', DATE_FORMAT(e.StartTime, '%H:%i'), '-', DATE_FORMAT(e.EndTime, '%H:%i'), ' ', DATE_FORMAT(e.ScheduledStartTime, '%H:%i'), '-', DATE_FORMAT(e.ScheduledEndTime, '%H:%i')), '') ORDER BY e.EntryId SEPARATOR '|') FROM ERP_LaborEntry e WHERE e.Sequence = (SELECT l.Sequence FROM ERP_LaborEntry l WHERE l.ServiceOrder = @p0 AND l.Employee = @p1)",
                data.Order, data.Technician));
        }

        [Fact]
        public void A8_page_methods_mail_the_deallocation_and_log_script_errors()
        {
            TestData data = new TestData();
            string url = Popup(data);
            SiteClient site = OpenPopup(data, url);
            string page = "/eScheduler/Allocation.aspx";

            // The dates use the US general format. The mail must name the order with -10 and
            // address the technician's id in lower case.
            site.PageMethod(page, "SendDeallocationMailToTech", "{\"ServiceOrder\":\"" + data.Order + "-10\",\"resourceID\":\"" + data.Technician + "\",\"StartDate\":\"" +
                Tomorrow.AddHours(8).ToString(UnitedStates) + "\",\"EndDate\":\"" + Tomorrow.AddHours(10).ToString(UnitedStates) + "\"}");
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains(Directory.GetFiles("/tmp/escheduler/mail"), file => File.ReadAllText(file).Contains("Unassigned: service order " + data.Order + "-10")
                && File.ReadAllText(file).Contains(data.Technician.ToLowerInvariant() + "@example.com"));

            // The order in the message keeps the trace.log line specific to this test's run.
            site.PageMethod(page, "GetJavascriptError", "{\"message\":\"boom " + data.Order + "\",\"source\":\"eScheduler.js\",\"lineno\":\"1\",\"colno\":\"2\"}");
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("boom " + data.Order, File.ReadAllText("/tmp/escheduler/trace.log"));
        }
    }
}
