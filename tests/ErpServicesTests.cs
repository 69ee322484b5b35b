/*
 * Checks the ERP-backed manager calls against rows written straight into the test database: unit
 * history with amounts, lines and warranties (L8), a segment's parts (L10), and service texts
 * (L16). Each test builds its own order through OrderWithLines under unique codes, so the tests
 * never share rows. The managers read the signed-in session from HttpContext.Current, so that
 * context must exist before any manager call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using MELNELIN.eInfra.Admin.DAL;
using eService.eScheduler;
using MELNELIN.eService.eScheduler;
using Xunit;

namespace eScheduler.Tests
{
    /// <summary>The library's jobs over the ERP's SOAP services (L8, L10, L16), through its managers against the started /erp.</summary>
    public class ErpServicesTests
    {
        /// <summary>
        /// The company filter the history calls take, holding only company 100.
        /// </summary>
        private static readonly List<string> Company = new List<string> { TestData.Company };

        /// <summary>A signed-in request and an order of a unit of its own, with a part, labour and another cost on segment 10.</summary>
        private static TestData OrderWithLines(string unit)
        {
            // Sets HttpContext.Current with a session before the rows are made; the managers
            // called later read the user, company and language from it.
            TestContext.SignIn();
            TestData data = new TestData();
            // Unit, model M1 and serial S1 are set so the history finds the order by unit, and the
            // line query matches on serial and model.
            TestContext.Execute("UPDATE ERP_ServiceOrder SET UnitNumber = @p1, ModelNumber = 'M1', SerialNumber = 'S1' WHERE ServiceOrder = @p0", data.Order, unit);
            // Estimated 4, delivered 2 and back-ordered 2, with receipt in three days at 14:00
            // UTC; L10 checks these values.
            TestContext.Execute("INSERT INTO ERP_ServicePartLine (Company, ServiceOrder, Segment, LineNo, PartCode, PartDescription, Warehouse, DeliveryType, EstimatedQty, DeliveredQty, BackOrderedQty, PlannedReceiptDate, SalesPrice, TaxPercent) VALUES ('100', @p0, 10, 10, 'P1', 'Seal kit', 'WH1', 'Warehouse', 4, 2, 2, @p1, 10, 10)",
                data.Order, DateTime.UtcNow.Date.AddDays(3).AddHours(14));
            // 1.5 hours at a rate of 100 gives 150 of the labour amount that L8 expects.
            TestContext.Execute("INSERT INTO ERP_ServiceLaborLine (Company, ServiceOrder, Segment, LineNo, TaskCode, Description, Employee, WorkDate, ActualHours, SalesRate) VALUES ('100', @p0, 10, 10, 'JC1', 'Repair', @p1, UTC_DATE(), 1.5, 100)",
                data.Order, data.Technician);
            TestContext.Execute("INSERT INTO ERP_ServiceOtherLine (Company, ServiceOrder, Segment, LineNo, CostComponent, Description, EstimatedQty, ActualQty, SalesPrice) VALUES ('100', @p0, 10, 10, 'TRAVEL', 'Travel', 1, 1, 5)", data.Order);
            return data;
        }

        [Fact]
        public void L8_history_of_a_unit_gives_its_orders_with_amounts_lines_and_warranties()
        {
            string unit = TestContext.Unique("U");
            TestData data = OrderWithLines(unit);
            // W1 runs until nine days ahead and W2 ended yesterday, so one is reported Active and
            // the other Expired.
            TestContext.Execute("INSERT INTO ERP_UnitWarranty (Company, UnitNumber, WarrantyCerNo, WarrantyCode, StartDate, EndDate) VALUES ('100', @p0, 'W1', 'STD', UTC_DATE() - INTERVAL 9 DAY, UTC_DATE() + INTERVAL 9 DAY), ('100', @p0, 'W2', 'BAT', UTC_DATE() - INTERVAL 9 DAY, UTC_DATE() - INTERVAL 1 DAY)", unit);
            EquipmentManager equipment = new EquipmentManager();

            ServiceOrderHeader header = Assert.Single(equipment.GetServiceOrderHistory(unit, 1, 10, "", "", "", "", "", "", Company, "en_US", "en_US"));
            ServiceOrderHistorySegment lines = equipment.GetServiceOrderHistoryLines(data.Order, 10, 1, 10, "", "", "S1", "", "M1", Company, "en_US", "en_US");

            // 175 is 20 from the part's delivered 2 at 10, plus 150 of labour and 5 of travel; tax
            // 2 is 10% of the part's 20; the total is 177.
            Assert.Equal(new object[] { data.Order, 10, "Released", 175.0, 2.0, 177.0 },
                new object[] { header.ServiceOrder, header.ServiceOrderSegment, header.Status, header.Amount, header.Tax, header.Total });
            Assert.Equal("P1", Assert.Single(lines.PartDetails).PartCode);
            Assert.Equal(1.5m, Assert.Single(lines.LaborDetails).ActualTime);
            Assert.Equal("TRAVEL", Assert.Single(lines.Others).CostComponent);
            Assert.Equal(new[] { "W1:Active", "W2:Expired" }, equipment.GetWarrantyInfo(unit, "100", data.Order, 10).Select(w => w.WarrantyCertificateNo + ":" + w.Status));
        }

        [Fact]
        public void L8_rules_filters_of_the_history_and_a_model_that_is_not_the_units_give_no_lines()
        {
            string unit = TestContext.Unique("U");
            TestData data = OrderWithLines(unit);
            EquipmentManager equipment = new EquipmentManager();

            // A filter that matches nothing gives null, not an empty list. "Completed" matches
            // nothing because the segment's status is 15.
            Assert.Null(equipment.GetServiceOrderHistory(unit, 1, 10, "", "", "", "", "", "Completed", Company, "en_US", "en_US"));
            Assert.Null(equipment.GetServiceOrderHistory(unit, 1, 10, "", "", "OTHER", "", "", "", Company, "en_US", "en_US"));
            // Status filter "15" together with customer CU1 and the order number still finds the
            // one header.
            Assert.Single(equipment.GetServiceOrderHistory(unit, 1, 10, "", "", "CU1", data.Order, "", "15", Company, "en_US", "en_US"));
            // Model M2 differs from the unit's M1, so the segment comes back with no part lines
            // (null).
            Assert.Null(equipment.GetServiceOrderHistoryLines(data.Order, 10, 1, 10, "", "", "S1", "", "M2", Company, "en_US", "en_US").PartDetails);
        }

        [Fact]
        public void L10_parts_of_a_segment_from_the_erp_and_its_service_show_the_back_ordered_quantity_and_its_receipt_date()
        {
            TestData data = OrderWithLines(TestContext.Unique("U"));
            // Application settings must be in the current application state before the parts and
            // segment managers run.
            HttpContext.Current.Application["AppSettings"] = new ApplicationSettings().GetApplicationSettings();

            ServiceOrderPartDetailsBO part = Assert.Single(new ServiceOrderPartsManager().FetchServiceOrderPartsFromBDE("100", data.Order, "10", "en_US", "en_US"));

            Assert.Equal(new[] { "P1", "4", "2", "2" }, new[] { part.Item, part.EstQty, part.Deliv, part.BckOrder });
            // Only the date is compared, not the 14:00 time that was stored.
            Assert.Equal(DateTime.UtcNow.Date.AddDays(3), Convert.ToDateTime(part.PlannedReceiptDate).Date);
            // The second call returns the raw row as a DataTable, where BackOrderedQty comes back
            // as a decimal.
            DataRow line = Assert.Single(new ServiceOrderPartsManager().FetchServiceOrderParts("100", data.Order, "10").Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "P1", 2m }, new[] { line["PartCode"], line["BackOrderedQty"] });
        }

        [Fact]
        public void L16_a_saved_service_text_is_read_back_alone_with_the_others_and_as_general_text()
        {
            TestData data = OrderWithLines(TestContext.Unique("U"));
            HttpContext.Current.Application["AppSettings"] = new ApplicationSettings().GetApplicationSettings();
            ServiceOrderSegmentManager segments = new ServiceOrderSegmentManager();

            // Saving returns the text as stored. Type "1" reads back as the complaint text, and
            // type "5" as the general text.
            Assert.Equal("Pump leaks at the seal", segments.SaveMiscellaneousDetailstoBDE("100", data.Order, "10", "en_US", "1", "Pump leaks at the seal", "eScheduler", "tester"));
            segments.SaveMiscellaneousDetailstoBDE("100", data.Order, "10", "en_US", "5", "Call before the visit", "eScheduler", "tester");

            Assert.Equal("Pump leaks at the seal", segments.GetMiscellaneousDetailsFromBDE("100", data.Order, "10", "en_US", "1"));
            ServiceTextEntity texts = segments.GetAllMiscellaneousDetailsFromBDE("100", data.Order, "10", "en_US");
            // The cause text was never saved, so it comes back empty rather than null.
            Assert.Equal(new[] { "Pump leaks at the seal", "", "Call before the visit" }, new[] { texts.ComplaintText, texts.CauseText, texts.GeneralText });
            Assert.Equal("Call before the visit", segments.GetGeneralTextFromBDE("100", data.Order, "10", "en_US").GeneralText);
        }
    }
}
