using System;

namespace eScheduler.Tests
{
    /// <summary>
    /// Rows of a test's own: a service centre, a user who works with it (all rights), a technician of it with a
    /// day shift, and a released order with one segment, all under codes no other test uses.
    /// </summary>
    internal class TestData
    {
        public readonly string ServiceCenter = TestContext.Unique("C");
        public readonly string User = TestContext.Unique("u");
        public readonly string Technician = TestContext.Unique("T");
        public readonly string Order = TestContext.Unique("O");
        public const string Company = "100";

        public TestData()
        {
            TestContext.Execute("INSERT INTO ERP_ServiceCenter (Company, ServiceCenterID, ServiceCenterDesc, DeptAddr1, DeptCity) VALUES ('100', @p0, @p1, '1 Test Street', 'Testville')",
                ServiceCenter, "Centre " + ServiceCenter);
            TestContext.Execute("INSERT INTO eInfra_UserServiceCenter VALUES (@p0, 'eScheduler', '100', @p1, '100', @p1)", User, ServiceCenter);
            foreach (string menu in new[] { "changecompany", "changeservicecenter", "notifications", "scheduleallocations", "suitablemechanic", "viewexceptionreport", "viewreport", "viewserviceorderagingreport" })
                TestContext.Execute("INSERT INTO eInfra_AccessRights (UserName, AppName, Menu) VALUES (@p0, 'eScheduler', @p1)", User, menu);
            AddTechnician(Technician, null);
            AddOrder(Order);
        }

        /// <summary>A technician of the service centre, working 08:00-17:00 every day, with a skill (or none) and a location.</summary>
        public string AddTechnician(string technician, string skill)
        {
            TestContext.Execute("INSERT INTO ERP_Employee (Company, EmpNo, EmployeeName1, FirstName, LastName, ServiceCenter, EmailId, Skill1, Latitude, Longitude, LocationModifiedOn) VALUES ('100', @p0, @p1, 'Test', @p0, @p2, @p3, @p4, 39.78, -89.65, UTC_TIMESTAMP())",
                technician, "Tech " + technician, ServiceCenter, technician.ToLowerInvariant() + "@example.com", skill);
            TestContext.Execute("INSERT INTO ERP_EmployeeShift VALUES ('100', @p0, 'Day', '08:00', '17:00', '')", technician);
            return technician;
        }

        /// <summary>Assigns segment 10 of the order to the technician, as line 10, tomorrow between the hours given (10:00-12:00) UTC; gives start and end.</summary>
        public DateTime[] Assign(string order, string technician, double from = 10, double to = 12)
        {
            DateTime start = DateTime.UtcNow.Date.AddDays(1).AddHours(from);
            TestContext.Execute("INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish, AssignmentDuration) VALUES ('100', @p0, 10, 10, @p1, @p2, @p3, @p4, @p5)",
                order, ServiceCenter, technician, start, start.AddHours(to - from), to - from);
            return new[] { start, start.AddHours(to - from) };
        }

        /// <summary>A released order of the service centre with segment 10 (2 hours).</summary>
        public string AddOrder(string order)
        {
            TestContext.Execute("INSERT INTO ERP_ServiceOrder (Company, ServiceOrder, ServiceCenter, ServiceOrderDesc, CustomerCode, CustomerName, EffectiveDate, PromiseDate) VALUES ('100', @p0, @p1, 'Test order', 'CU1', @p2, UTC_TIMESTAMP(), UTC_TIMESTAMP() + INTERVAL 30 DAY)",
                order, ServiceCenter, "Customer " + order);
            TestContext.Execute("INSERT INTO ERP_ServiceSegment (Company, ServiceOrder, Segment, SegmentStatus, SegmentDesc, JobCode, EstimatedHrs) VALUES ('100', @p0, 10, 15, 'Repair', 'JC1', 2)", order);
            return order;
        }
    }
}
