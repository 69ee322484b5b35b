/*
 * Tests two ERP queries of the scheduler's managers against rows the test inserts itself:
 * CheckSegmentStatus, which reads a segment's status together with the order's credit block, and
 * GetEmployeeShifts, which builds a week of shifts per technician. Each test signs in, makes
 * unique order or technician keys so rows left by other tests cannot match, and then asserts on
 * the single row of the first returned table.
 */
using System.Data;
using System.Linq;
using MELNELIN.eService.eScheduler;
using Xunit;

namespace eScheduler.Tests
{
    public class AllocationRulesTests
    {
        [Fact]
        public void CheckSegmentStatus_reads_status_and_blocks_of_the_segment()
        {
            TestContext.SignIn();
            string order = TestContext.Unique("SO");
            TestContext.Execute("INSERT INTO ERP_ServiceOrder (Company, ServiceOrder, BlockedForCredit) VALUES ('100', @p0, 'Yes')", order);
            // The insert sets no estimate block for the segment, yet the row is expected to report
            // BlockedForEstimateSeg as "No"; TotalPartsShort comes back under the column name
            // Total_Parts_Short.
            TestContext.Execute("INSERT INTO ERP_ServiceSegment (Company, ServiceOrder, Segment, SegmentStatus, TotalPartsShort) VALUES ('100', @p0, 20, 40, 2)", order);

            // The segment goes in as text ("20") while the table holds it as a number, and the
            // last argument is left empty.
            DataSet result = new ResourceAllocSchedularManager().CheckSegmentStatus("100", order, "20", "");

            DataRow row = Assert.Single(result.Tables[0].Rows.Cast<DataRow>());
            Assert.Equal("40", row["SegmentStatus"].ToString());
            Assert.Equal("Yes", row["BlockedForCreditHdr"]);
            Assert.Equal("No", row["BlockedForEstimateSeg"]);
            Assert.Equal("2", row["Total_Parts_Short"].ToString());
        }

        [Fact]
        public void GetEmployeeShifts_gives_a_week_of_shifts_for_the_listed_technicians_only()
        {
            TestContext.SignIn();
            string technician = TestContext.Unique("T");
            string other = TestContext.Unique("T");
            TestContext.Execute("INSERT INTO ERP_EmployeeShift VALUES ('100', @p0, 'Day', '07:30', '16:00', 'Sunday~')", technician);
            // A second technician in the same company, with a shift of its own, must not show up,
            // because only the first one is listed in the call.
            TestContext.Execute("INSERT INTO ERP_EmployeeShift VALUES ('100', @p0, 'Night', '22:00', '06:00', '')", other);

            // The technician list is passed as one string wrapped in doubled single quotes
            // (''T…''), and the start date is given without zero padding.
            DataSet result = new ResourceAllocationBoardManager().GetEmployeeShifts("100", "12/7/2026", "SC1", "''" + technician + "''");

            DataRow row = Assert.Single(result.Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(technician, row["EMPL"]);
            string[] days = row["SHIFTS"].ToString().Split('~');
            // SHIFTS is a '~'-separated list that splits into 8 parts for the week, and its first
            // part joins the shift's start and end with '-'.
            Assert.Equal(8, days.Length);
            Assert.Equal("07:30-16:00", days[0]);
            Assert.Equal("Sunday~", row["WEEKOFF"]);
            // The dates come back zero-padded as MM/dd/yyyy, starting from the requested day and
            // then moving on one day at a time, each followed by '~'.
            Assert.StartsWith("12/07/2026~12/08/2026~", row["WEEKDATE"].ToString());
        }
    }
}
