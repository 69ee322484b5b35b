using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Xunit;

namespace eScheduler.Tests
{
    public class BoardPageTests
    {
        private const string Board = "/eScheduler/NewResourceAllocationCalendar_byOrder.aspx";

        [Fact]
        public void D1_board_shows_the_orders_and_technicians_of_the_users_service_centre()
        {
            TestData data = new TestData();
            SiteClient site = new SiteClient().SignIn(data.User);

            string html = site.Get(Board);

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains(data.Order, html);
            Assert.Contains("Customer " + data.Order, html);
            Assert.Contains("Tech " + data.Technician, html);
        }
    
        [Fact]
        public void D2_next_week_moves_the_matrix_seven_days_on()
        {
            TestData data = new TestData();
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            DateTime from = DateTime.Parse(site.ValueOf("hdnFromDate"), CultureInfo.GetCultureInfo("en-US"));

            site.Click(Board, "btnNextWeek");

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Equal(from.AddDays(7), DateTime.Parse(site.ValueOf("hdnFromDate"), CultureInfo.GetCultureInfo("en-US")));
            Assert.Contains(from.AddDays(7).ToString("dddd, dd MMMM", CultureInfo.GetCultureInfo("en-US")), site.Html);
        }

        [Fact]
        public void D3_search_keeps_only_the_matching_order()
        {
            TestData data = new TestData();
            string other = data.AddOrder(TestContext.Unique("O"));
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            Assert.Contains(other, site.Html);

            site.Click(Board, "btnSearchServiceOrder", new Dictionary<string, string> { { site.NameOf("txtSearchServiceOrder"), data.Order } });

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("Customer " + data.Order, site.Html);
            Assert.DoesNotContain(other, site.Html);
        }
    
        [Fact]
        public void D6_refresh_after_allocation_shows_the_new_assignment_and_switch_branch_changes_the_centre()
        {
            TestData data = new TestData();
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            Assert.DoesNotContain("title=\"" + data.Order + "-10", site.Html);
            TestContext.Execute("INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish, AssignmentDuration) VALUES ('100', @p0, 10, 10, @p1, @p2, UTC_DATE() + INTERVAL 10 HOUR, UTC_DATE() + INTERVAL 12 HOUR, 2)",
                data.Order, data.ServiceCenter, data.Technician);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "AllocateResource" } });
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("title=\"" + data.Order + "-10", site.Html);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "SwitchBranch," + data.ServiceCenter + ",Other centre" } });
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("Other centre[" + data.ServiceCenter + "]", site.Html);
        }
    }
}
