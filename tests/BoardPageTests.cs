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
    }
}
