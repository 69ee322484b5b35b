/*
 * Loads the board as a signed-in user and checks what it renders: the orders and technicians of
 * the user's centre (also with another ERP data language), week navigation through hdnFromDate,
 * order search, refresh after an assignment is inserted directly, branch switching, centre filters
 * with Fetch All, and the suitable-technician view across weeks and sorting. SecondCentre gives
 * the user a further centre that holds a new order. Centres builds the two form fields the Apply
 * button posts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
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
        public void D1_the_board_of_a_user_of_another_erp_data_language_shows_the_same_orders_and_technicians()
        {
            TestData data = new TestData();
            // The same user signs in with the test company and the "de_DE" language; the board is
            // expected to show the same customer and technician names.
            SiteClient site = new SiteClient().SignIn(data.User, TestData.Company, "de_DE");

            string html = site.Get(Board);

            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("Customer " + data.Order, html);
            Assert.Contains("Tech " + data.Technician, html);
        }

        [Fact]
        public void D2_next_week_moves_the_matrix_seven_days_on()
        {
            TestData data = new TestData();
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            // hdnFromDate is read in en-US. Next Week must move it by exactly 7 days and show that
            // day as "dddd, dd MMMM" in English.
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
            // Both orders are on the board before the search, so the later absence of the other
            // order comes from the search and not from the data.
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
            // An assignment cell carries a title starting with "order-10"; before the insert there
            // is none.
            Assert.DoesNotContain("title=\"" + data.Order + "-10", site.Html);
            // The assignment is written straight to the table for 10 to 12 hours after today's UTC
            // midnight. The board shows it only after the "AllocateResource" postback refreshes
            // it.
            TestContext.Execute("INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish, AssignmentDuration) VALUES ('100', @p0, 10, 10, @p1, @p2, UTC_DATE() + INTERVAL 10 HOUR, UTC_DATE() + INTERVAL 12 HOUR, 2)",
                data.Order, data.ServiceCenter, data.Technician);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "AllocateResource" } });
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("title=\"" + data.Order + "-10", site.Html);

            // hdnfld carries "SwitchBranch,centre,caption", and the board then shows the caption
            // followed by the centre in brackets.
            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "SwitchBranch," + data.ServiceCenter + ",Other centre" } });
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Contains("Other centre[" + data.ServiceCenter + "]", site.Html);
        }

        /// <summary>A second service centre of the test's user, with an order of its own: gives the centre and the order.</summary>
        private static string[] SecondCentre(TestData data)
        {
            // The new centre's ID also serves as its description. It is appended to the user's
            // comma-separated centre list, and a newly added order is moved to it.
            string centre = TestContext.Unique("C"), order = data.AddOrder(TestContext.Unique("O"));
            TestContext.Execute("INSERT INTO ERP_ServiceCenter (Company, ServiceCenterID, ServiceCenterDesc) VALUES ('100', @p0, @p0)", centre);
            TestContext.Execute("UPDATE eInfra_UserServiceCenter SET ServiceCenters = CONCAT(ServiceCenters, ',', @p1) WHERE UserName = @p0", data.User, centre);
            TestContext.Execute("UPDATE ERP_ServiceOrder SET ServiceCenter = @p1 WHERE ServiceOrder = @p0", order, centre);
            return new[] { centre, order };
        }

        private static Dictionary<string, string> Centres(string workPanel, string techView)
        {
            // These keys are posted as they are, not looked up through NameOf like the page's
            // server controls.
            return new Dictionary<string, string> { { "workOrderPanelSC", workPanel }, { "techViewSC", techView } };
        }

        [Fact]
        public void D3_rules_apply_ticks_only_the_applied_centres_and_today_and_fetch_all_are_links_with_captions()
        {
            TestData data = new TestData();
            string[] second = SecondCentre(data);
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            Assert.Contains(">Today</a>", site.Html);
            Assert.Contains(">Fetch All</a>", site.Html);

            // Only the second centre is applied to the work panel, while the technician view gets
            // both centres.
            site.Click(Board, "btnWorkOrderApply", Centres(second[0], data.ServiceCenter + "," + second[0]));

            // Every MaintainCheckboxStateWorkPanel call in the page must name the second centre,
            // so only it is ticked; the first centre's order is then hidden until Fetch All is
            // posted.
            Assert.Equal(new[] { second[0] }, Regex.Matches(site.Html, "MaintainCheckboxStateWorkPanel\\('([^']*)'\\)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct());
            Assert.DoesNotContain(data.Order, site.Html);
            site.PostBack(Board, site.NameOf("lnkbtnFetchAll"));
            Assert.Contains(data.Order, site.Html);
        }

        [Fact]
        public void D5_rules_the_suitable_view_moves_by_week_and_says_when_nobody_fits_and_sorting_keeps_the_applied_centres()
        {
            TestData data = new TestData();
            string skill = TestContext.Unique("S");
            string skilled = data.AddTechnician(TestContext.Unique("T"), skill);
            string[] second = SecondCentre(data);
            TestContext.Execute("UPDATE ERP_ServiceSegment SET Skill1 = @p1 WHERE ServiceOrder = @p0", data.Order, skill);
            // The second order's segment needs a skill that no technician has, which produces the
            // "No suitable technician found." message below.
            TestContext.Execute("UPDATE ERP_ServiceSegment SET Skill1 = @p1 WHERE ServiceOrder = @p0", second[1], TestContext.Unique("S"));
            SiteClient site = new SiteClient().SignIn(data.User);
            site.Get(Board);
            DateTime from = DateTime.Parse(site.ValueOf("hdnFromDate"), CultureInfo.GetCultureInfo("en-US"));

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "SuitMech" }, { site.NameOf("hdnNewSOSDetails"), data.Order + "-10" } });
            // Moving a week on while in the suitable view must keep the skilled technician and
            // show the next week's heading.
            site.Click(Board, "btnNextWeek");
            Assert.Contains("Tech " + skilled, site.Html);
            Assert.Contains(from.AddDays(7).ToString("dddd, dd MMMM", CultureInfo.GetCultureInfo("en-US")), site.Html);

            site.PostBack(Board, "", "", new Dictionary<string, string> { { site.NameOf("hdnfld"), "SuitMech" }, { site.NameOf("hdnNewSOSDetails"), second[1] + "-10" } });
            Assert.Contains("No suitable technician found.", site.Html);

            site.Click(Board, "btnWorkOrderApply", Centres(second[0], data.ServiceCenter + "," + second[0]));
            // Sorting by the order header must keep the applied centre: the second centre's order
            // stays and the first one stays hidden.
            site.PostBack(Board, site.NameOf("lnkbtnOrderHdr"));
            Assert.Contains(second[1], site.Html);
            Assert.DoesNotContain(data.Order, site.Html);
        }
    }
}
