/*
 * Calls the scheduler library's managers and data-access classes directly against the test
 * database. Each test seeds its own rows through TestContext and TestData, then asserts on the
 * DataSets, DataTables or objects that come back. Most tests begin with SignedIn, which builds a
 * TestData set (user, service centre, order, technician) and signs that user into the simulated
 * HTTP context, so code that reads the session finds them. Helpers build the inputs and flatten
 * results into strings, so one assertion can compare a whole list. Tests that change shared state
 * (application settings, the configuration system, thread culture) put it back in finally blocks,
 * so later tests see the original values.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using eService.eScheduler;
using MELNELIN.eService.eScheduler;
using Xunit;

namespace eScheduler.Tests
{
    /// <summary>The library's calls that no page makes (L1 to L18, without the ERP services' ones), through their managers.</summary>
    public class LibraryJobsTests
    {
        /// <summary>
        /// Returns the UTC date shifted by offset days, in the current culture's short date
        /// pattern. For example, Day(-1) is yesterday. The report calls below take their date range
        /// as strings in this form.
        /// </summary>
        private static string Day(int offset)
        {
            return DateTime.UtcNow.Date.AddDays(offset).ToShortDateString();
        }

        /// <summary>
        /// Joins the chosen columns of each row with spaces and the rows with "; ". For example,
        /// two rows with Latitude 40.1 and 40.2 give "40.1; 40.2". Convert.ToString turns a DBNull
        /// cell into an empty string, so missing values still line up.
        /// </summary>
        private static string Rows(DataTable table, params string[] columns)
        {
            return string.Join("; ", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Select(c => Convert.ToString(r[c])))));
        }

        /// <summary>A signed-in request and a test's own rows; the session names the test's user.</summary>
        private static TestData SignedIn()
        {
            TestData data = new TestData();
            // Signs in before returning, so any session-reading code the test calls sees this
            // test's user rather than a previous test's.
            TestContext.SignIn(data.User);
            return data;
        }

        /// <summary>Segment of the order with a status, hours and parts short.</summary>
        private static void AddSegment(string order, int segment, int status, double hours, int partsShort = 0)
        {
            // Company is fixed at '100', as everywhere in these tests. The arguments fill @p0 to
            // @p4 in order, and partsShort defaults to zero so that only a back-ordered segment
            // needs to pass it.
            TestContext.Execute("INSERT INTO ERP_ServiceSegment (Company, ServiceOrder, Segment, SegmentStatus, SegmentDesc, EstimatedHrs, TotalPartsShort) VALUES ('100', @p0, @p1, @p2, 'Work', @p3, @p4)",
                order, segment, status, hours, partsShort);
        }

        /// <summary>An assignment request for the order's segments, in a fixed-offset zone where it is now 08:00 to 10:59.</summary>
        private static AssignmentRequest Request(TestData data, params string[] segments)
        {
            // Picks the first offset from -12 to +14 (27 values) for which UTC hour plus offset,
            // wrapped into 0–23, is 8, 9 or 10. The double modulo keeps negative sums positive.
            // For example, at 23:xx UTC, offsets -12 to 0 give hours 11 to 23 and offsets 1 to 8
            // give 0 to 7, so offset 9 (hour 8) is taken. Any 27 consecutive offsets span every
            // hour of the day, so First always finds one.
            int offset = Enumerable.Range(-12, 27).First(o => ((DateTime.UtcNow.Hour + o) % 24 + 24) % 24 >= 8 && ((DateTime.UtcNow.Hour + o) % 24 + 24) % 24 <= 10);
            // Etc/GMT zone names carry the inverted sign, so a local time ahead of UTC by 9 hours
            // is written "Etc/GMT-9". A zero offset uses "Etc/UTC" instead. The device token is
            // derived from the technician, so each test's notifications stay apart.
            return new AssignmentRequest
            {
                CompanyNo = "100", ServiceCenterCode = data.ServiceCenter, WorkOrderNo = data.Order, Segments = segments, TechnicianCode = data.Technician,
                TimeZone = offset == 0 ? "Etc/UTC" : "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset),
                DeviceType = "android", DeviceToken = "token-" + data.Technician, CreatedBy = data.User, Source = "API", ErpDataLang = "en_US"
            };
        }

        /// <summary>
        /// Reads an order's assignment lines straight from the table, bypassing the library.
        /// Ordering by PlannedStart makes row 0 the earliest booking, which the overlap and
        /// duration checks depend on.
        /// </summary>
        private static DataTable Lines(string order)
        {
            DataTable table = new DataTable();
            using (var connection = new MySqlConnector.MySqlConnection(TestContext.ConnectionString))
            using (var command = new MySqlConnector.MySqlCommand("SELECT Segment, PlannedStart, PlannedFinish FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0 ORDER BY PlannedStart", connection))
            {
                command.Parameters.AddWithValue("@p0", order);
                connection.Open();
                using (var reader = command.ExecuteReader())
                    table.Load(reader);
            }
            return table;
        }

        [Fact]
        public void L1_InsertAssignments_books_the_released_segments_from_now_one_after_another_and_refuses_the_others()
        {
            // The order seeded by TestData already has segment 10. The test adds 20 with status 5
            // and 1.5 hours, 30 with status 20, and 40 with status 15 and two parts short. Only 10
            // and 20 are expected to book; 30 and 40 are refused with their own codes.
            TestData data = SignedIn();
            AddSegment(data.Order, 20, 5, 1.5);
            AddSegment(data.Order, 30, 20, 1);
            AddSegment(data.Order, 40, 15, 1, 2);
            // Captured before the call so that the first booking's start can be checked against a
            // window from one minute before now to 76 minutes after it.
            DateTime before = DateTime.UtcNow;

            var response = new AllAssignments().InsertAssignments(Request(data, "10", "20", "30", "40"));

            // The response is sorted as strings, so the order in which the library returns
            // segments does not matter. Successful entries carry an empty ValidationMessage, which
            // leaves a trailing space.
            Assert.Equal(new[] { "10 Success ", "20 Success ", "30 Failure OPEN_RELEASED_ALLOWED", "40 Failure BACKORDER_NOT_ALLOWED" },
                response.Select(r => r.Segment + " " + r.AssignmentStatus + " " + r.ValidationMessage).OrderBy(s => s));
            DataTable lines = Lines(data.Order);
            // Replace drops the row separator, so "10; 20" becomes "10 20". Because Lines orders
            // by start time, this also shows that 10 is booked before 20.
            Assert.Equal("10 20", Rows(lines, "Segment").Replace(";", ""));
            DateTime start1 = (DateTime)lines.Rows[0]["PlannedStart"], end1 = (DateTime)lines.Rows[0]["PlannedFinish"], start2 = (DateTime)lines.Rows[1]["PlannedStart"];
            Assert.InRange(start1, before.AddMinutes(-1), before.AddMinutes(76));
            // Segment 10 is expected to last two hours, and segment 20 the 1.5 hours given to
            // AddSegment.
            Assert.Equal(new[] { 2.0, 1.5 }, new[] { (end1 - start1).TotalHours, ((DateTime)lines.Rows[1]["PlannedFinish"] - start2).TotalHours });
            // The message lists every line with its times, so a failed overlap check shows the
            // whole schedule.
            Assert.True(start2 >= end1, "segment 20 overlaps segment 10: " + Rows(lines, "Segment", "PlannedStart", "PlannedFinish"));
            // Exactly one allocation log entry and one push notification are expected per booked
            // segment, none for the two refusals. The API log's response data is found by matching
            // the order number inside the stored request data.
            Assert.Equal(2L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0 AND Action = 'Alloc'", data.Order)));
            Assert.Equal(2L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_PushNotificationDetails WHERE OrderNo = @p0", data.Order)));
            Assert.Contains("OPEN_RELEASED_ALLOWED", Convert.ToString(TestContext.Scalar("SELECT ResData FROM eInfra_ApiLog WHERE ReqData LIKE @p0", "%" + data.Order + "%")));
        }

        [Fact]
        public void L1_rules_a_failure_part_way_reports_every_segment_not_yet_answered()
        {
            TestData data = SignedIn();
            AssignmentRequest request = Request(data, "10");
            // An unknown zone name makes the call fail after it has started. The expected result
            // still holds one Failure entry for segment 10 instead of an empty list.
            request.TimeZone = "Nowhere/Unknown";

            Assert.Equal("10 Failure", string.Join(";", new AllAssignments().InsertAssignments(request).Select(r => r.Segment + " " + r.AssignmentStatus)));
        }

        [Theory]
        [InlineData("OverAllocation", "true")]
        [InlineData("AllocationByShift", "0")]
        public void L1_rules_over_allocation_and_allocation_without_shift_also_book_from_now(string setting, string value)
        {
            TestData data = SignedIn();
            // Saves the current value before overwriting it. The settings table is shared by every
            // test, and the finally block restores the value even when the booking assertion
            // throws.
            string before = Convert.ToString(TestContext.Scalar("SELECT SettingValue FROM eInfra_ApplicationSettings WHERE SettingKey = @p0", setting));
            DateTime now = DateTime.UtcNow;
            TestContext.Execute("UPDATE eInfra_ApplicationSettings SET SettingValue = @p1 WHERE SettingKey = @p0", setting, value);
            try
            {
                Assert.Equal("Success", Assert.Single(new AllAssignments().InsertAssignments(Request(data, "10"))).AssignmentStatus);
            }
            finally
            {
                TestContext.Execute("UPDATE eInfra_ApplicationSettings SET SettingValue = @p1 WHERE SettingKey = @p0", setting, before);
            }
            // Checked after the setting is restored. Single requires exactly one line, and its
            // start window and two-hour length match the plain booking in the first test.
            DataRow line = Lines(data.Order).Rows.Cast<DataRow>().Single();
            Assert.InRange((DateTime)line["PlannedStart"], now.AddMinutes(-1), now.AddMinutes(76));
            Assert.Equal(2.0, ((DateTime)line["PlannedFinish"] - (DateTime)line["PlannedStart"]).TotalHours);
        }

        [Fact]
        public void L2_technician_images_are_saved_replaced_listed_by_page_and_deleted()
        {
            TestData data = SignedIn();
            // A second technician with no image (null), used to check that a technician without an
            // image still gets a row whose ImageData is DBNull.
            string second = data.AddTechnician(TestContext.Unique("T"), null);
            EmployeeImageBO images = new EmployeeImageBO();

            images.SaveImages(data.Technician, "first", "100", data.ServiceCenter, data.User);
            // Saving again for the same technician replaces the image. The first row of the
            // returned set holds the current value, "second".
            Assert.Equal("second", images.SaveImages(data.Technician, "second", "100", data.ServiceCenter, data.User).Tables[0].Rows[0]["ImageData"]);
            // The service centre is passed as a quoted list, with page 1 and size 1. The page
            // holds one row, while TotalCount, which is 2, counts both technicians of the centre.
            DataTable page = images.LoadImages("'" + data.ServiceCenter + "'", "100", "", "", 1, 1).Tables[0];
            Assert.Equal(2, Convert.ToInt32(Assert.Single(page.Rows.Cast<DataRow>())["TotalCount"]));
            Assert.Equal("second", images.LoadImages("", "100", data.Technician, "", 1, 0).Tables[0].Rows[0]["ImageData"]);
            Assert.Equal(DBNull.Value, images.LoadImages("", "100", second, "", 1, 0).Tables[0].Rows[0]["ImageData"]);
            // Deleting is expected to remove every image row of the technician, not just blank the
            // data.
            images.DeleteImage(data.Technician, "100", data.ServiceCenter);
            Assert.Equal(0L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_TechnicianImage WHERE EmpNo = @p0", data.Technician)));
        }

        [Fact]
        public void L3_group_names_are_saved_once_and_listed()
        {
            TestContext.SignIn();
            string a = TestContext.Unique("G"), b = TestContext.Unique("G");
            ADGroupsManager groups = new ADGroupsManager();

            // The input mixes ", " and ";" separators and repeats a. Two rows are expected, so the
            // repeated name is saved once.
            Assert.Equal(2, groups.SaveGroupNames(a + ", " + b + ";" + a).Tables[0].Rows.Count);
            // Saving b again must not add a second b. The listing is filtered to a and b and
            // compared after sorting, since other tests add groups too.
            groups.SaveGroupNames(b);

            Assert.Equal(new[] { a, b }.OrderBy(g => g), groups.GetAllGroups().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["GroupName"]).Where(g => g == a || g == b).OrderBy(g => g));
        }

        [Fact]
        public void L4_customer_details_of_a_segment()
        {
            TestData data = SignedIn();
            CustomerDetailsManager customers = new CustomerDetailsManager();

            // TestData names the customer after the order. Segment 99 does not exist, so the same
            // call returns an empty table rather than failing.
            Assert.Equal("Customer " + data.Order, Assert.Single(customers.GetCustomerDetails("100", data.Order, 10).Tables[0].Rows.Cast<DataRow>())["CustomerName"]);
            Assert.Empty(customers.GetCustomerDetails("100", data.Order, 99).Tables[0].Rows);
        }

        [Fact]
        public void L5_gps_positions_of_a_technician_on_a_day_in_time_order()
        {
            TestData data = SignedIn();
            // Three positions are inserted out of time order, and the third lies on the following
            // day. Only the two on the requested day are expected, earliest first: 40.1 at 08:00,
            // then 40.2 at 09:30.
            TestContext.Execute("INSERT INTO eInfra_TechnicianGPS (Company, EmpNo, Latitude, Longitude, RecordedOn) VALUES ('100', @p0, 40.2, -88, '2026-03-04 09:30'), ('100', @p0, 40.1, -88, '2026-03-04 08:00'), ('100', @p0, 40.3, -88, '2026-03-05 08:00')", data.Technician);

            DataTable positions = new ServiceOrderStatusBO().GetGPSData(data.Technician, new DateTime(2026, 3, 4).ToShortDateString()).Tables[0];

            Assert.Equal("40.1; 40.2", Rows(positions, "Latitude"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void L6_sign_off_report_gives_the_signed_off_file_with_its_technician_from_the_folder_or_the_document_store(bool idm)
        {
            TestData data = SignedIn();
            // DateCreated is expected in the month/day/year pattern placed in the application's
            // AppSettings hashtable.
            HttpContext.Current.Application["AppSettings"] = new Hashtable { { "DateFormat", "MM/dd/yyyy" } };
            string file = "signoff_" + data.Order + ".pdf";
            // The folder layout depends on the document-store switch: with it, the path also
            // carries company "100" under a separate root. Only the file registered in the
            // uploaded-file table is expected back, not other.pdf in the same folder.
            string folder = idm ? "/tmp/escheduler/idm/100/U1/" + data.Order + "/10/signoff" : "/tmp/escheduler/files/U1/" + data.Order + "/10/signoff";
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, file), "pdf");
            File.WriteAllText(Path.Combine(folder, "other.pdf"), "pdf");
            TestContext.Execute("INSERT INTO eServiceTech_UploadedFile (Company, ServiceOrder, Segment, FileName, FileType, EmployeeNo, EmployeeName, DateUploaded) VALUES ('100', @p0, 10, @p1, 'signoff', @p2, 'Tech', '2026-03-04 15:30')",
                data.Order, file, data.Technician);
            // The configuration Mono's client configuration system keeps, swapped for one whose EnableIDM is set.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Takes the first private instance field of type Configuration on the configuration
            // system object. Replacing its value changes what ConfigurationManager.AppSettings
            // reads without touching the configuration file.
            FieldInfo kept = system.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).First(f => f.FieldType == typeof(Configuration));
            object original = kept.GetValue(system);
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // bool.ToString gives "True" or "False". Settings["EnableIDM"] returns null if the key
            // is absent, so the test's configuration file must define EnableIDM.
            configuration.AppSettings.Settings["EnableIDM"].Value = idm.ToString();
            kept.SetValue(system, configuration);
            try
            {
                DataRow row = Assert.Single(new ViewSignOffReportManager().GetSignOffReport("100", data.Order, "10", "U1", "signoff").Rows.Cast<DataRow>());

                Assert.Equal(new object[] { data.Technician, "03/04/2026" }, new[] { row["EmployeeCode"], row["DateCreated"] });
                Assert.EndsWith(Path.Combine(folder, file), (string)row["FileUrl"]);
            }
            finally
            {
                // Puts the kept configuration back, so later tests read the file's own EnableIDM
                // value.
                kept.SetValue(system, original);
            }
        }

        [Fact]
        public void L7_default_service_center_of_the_login_or_of_the_list_goes_to_the_session()
        {
            TestData data = SignedIn();
            // With the login id set to the user, the user's own service centre is expected in
            // ACTIVE_BRANCH_NAME, and the centre's name followed by its code in brackets in
            // CURRENT_SERVICE_CENTER.
            HttpContext.Current.Session["EXTEND_LOGIN_ID"] = data.User;

            new Helper().GetDefaultServiceCenter();
            Assert.Equal(new object[] { data.ServiceCenter, "Centre " + data.ServiceCenter + "[" + data.ServiceCenter + "]" },
                new[] { HttpContext.Current.Session["ACTIVE_BRANCH_NAME"], HttpContext.Current.Session["CURRENT_SERVICE_CENTER"] });

            // A quoted list instead of a login id takes the other path; the branch is expected as
            // SC2 with the quotes removed.
            HttpContext.Current.Session["EXTEND_LOGIN_ID"] = "'SC2'";
            new Helper().GetDefaultServiceCenter();
            Assert.Equal("SC2", HttpContext.Current.Session["ACTIVE_BRANCH_NAME"]);
        }

        [Fact]
        public void L9_inventory_by_warehouse_sums_the_bins_and_by_location_gives_each_bin()
        {
            TestContext.SignIn();
            string part = TestContext.Unique("P");
            // W1 has two bins and W2 has one bin with an empty location. Only W1 carries
            // allocated, on-order, rental and on-hold quantities.
            TestContext.Execute("INSERT INTO ERP_WarehouseInventory (Company, PartCode, WarehouseCode, WarehouseDesc, BinLocation, OnHand, Allocated, OnOrder, RentalAllocated, OnHold) VALUES ('100', @p0, 'W1', 'Main', 'A-01', 10, 2, 5, 1, 1), ('100', @p0, 'W1', 'Main', 'A-02', 4, 1, 0, 0, 0), ('100', @p0, 'W2', 'Van', '', 3, 0, 0, 0, 0)", part);

            ViewInventoryBO[] warehouses = InventoryByWarehouseManager.GetInventoryByWarehouse("100", part);
            ViewInventoryBO[] bins = InventoryByWarehouseLocationManager.GetInventoryByWarehouseLocation("100", part, "W1");

            // Bins are summed per warehouse: W1's on hand is 10 + 4 = 14 and its available figure
            // is 9, while W2, with nothing held or ordered, shows 3 for both.
            Assert.Equal(new[] { "W1 14 9", "W2 3 3" }, warehouses.Select(w => w.WarehouseCode + " " + w.InventoryOnHand + " " + w.InvAvl));
            Assert.Equal(new[] { "A-01 10", "A-02 4" }, bins.Select(b => b.BinLocation + " " + b.InventoryOnHand));
            // A part with no stock rows gives null, not an empty array.
            Assert.Null(InventoryByWarehouseManager.GetInventoryByWarehouse("100", part + "X"));
        }

        [Fact]
        public void L11_employee_and_organisation_holidays_are_written_listed_moved_and_deleted()
        {
            TestData data = SignedIn();
            EmployeeHolidayBO leave = new EmployeeHolidayBO();
            OrganisationHolidayBO holidays = new OrganisationHolidayBO();
            string name = TestContext.Unique("H");

            Assert.Equal(1, leave.Insert("100", data.Technician, new DateTime(2027, 2, 1), new DateTime(2027, 2, 3)));
            // Insert does not return the new id, so it is read back by employee, which is unique
            // to this test.
            int id = Convert.ToInt32(TestContext.Scalar("SELECT Holiday_ID FROM eInfra_EmployeeHoliday WHERE Employee_ID = @p0", data.Technician));
            Assert.Single(leave.GetEmployeeHolidays("100").Tables[0].Select("Employee_ID = '" + data.Technician + "'"));
            // Moves the leave to a later range. The week query then returns the new start,
            // formatted month/day/year.
            Assert.Equal(1, leave.UpdateHoliday(id, new DateTime(2027, 2, 2), new DateTime(2027, 2, 5)));
            Assert.Equal("02/02/2027", Assert.Single(leave.GetEmployeeWeekHoliday("100", new DateTime(2027, 2, 1), new DateTime(2027, 2, 7), data.Technician).Tables[0].Rows.Cast<DataRow>())["Holiday_FromDate"]);
            Assert.Single(leave.GetAllEmpWeekHolidaysForAllEmployee("100", new DateTime(2027, 2, 1), new DateTime(2027, 2, 8)).Tables[0].Select("Employee_ID = '" + data.Technician + "'"));
            Assert.Equal(data.Technician, Assert.Single(leave.GetTechnicianList("100", data.ServiceCenter).Tables[0].Rows.Cast<DataRow>())["EmpNo"]);
            // Existence is shown by row count: one row for the seeded technician and none for an
            // unknown code.
            Assert.Equal(new[] { 1, 0 }, new[] { leave.GetIsEmployeeExist(data.Technician, "100"), leave.GetIsEmployeeExist(data.Technician + "X", "100") }.Select(d => d.Tables[0].Rows.Count));
            Assert.Equal(1, leave.DeleteHoliday("100", id));
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Inserts under a day/month culture with a day number below 13. If the library's date
            // handling swapped day and month, a different valid date would be stored and the next
            // assertion would fail.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            try
            {
                leave.Insert("100", data.Technician, new DateTime(2027, 3, 5), new DateTime(2027, 3, 5));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // After the earlier delete this is the technician's only leave row, so Scalar reads
            // the date from the culture-switched insert.
            Assert.Equal(new DateTime(2027, 3, 5), TestContext.Scalar("SELECT Holiday_FromDate FROM eInfra_EmployeeHoliday WHERE Employee_ID = @p0", data.Technician));

            // Centres are given as a comma list, including SC9, which no test seeds.
            Assert.Equal(1, holidays.Insert("100", name, new DateTime(2027, 7, 4), data.ServiceCenter + ",SC9"));
            int holiday = Convert.ToInt32(TestContext.Scalar("SELECT Holiday_ID FROM eInfra_OrganisationHoliday WHERE HolidayName = @p0", name));
            Assert.Single(holidays.GetOrganisationHolidays("100").Tables[0].Select("Holiday_ID = " + holiday));
            // The overload with year and user is expected to list the holiday as well, via the
            // user's access to the centre.
            Assert.Single(holidays.GetOrganisationHolidays("100", 2027, data.User).Tables[0].Select("Holiday_ID = " + holiday));
            // Moves the holiday by a day and narrows it to one centre. The week query then takes
            // its dates as culture short-date strings.
            Assert.Equal(1, holidays.Update("100", holiday, name, new DateTime(2027, 7, 5), data.ServiceCenter));
            Assert.Single(holidays.GetOrganisationWeekHolidays("100", new DateTime(2027, 7, 5).ToString("d"), new DateTime(2027, 7, 11).ToString("d"), data.ServiceCenter, data.User).Tables[0].Select("Holiday_ID = " + holiday));
            Assert.Equal(1, holidays.DeleteHoliday("100", holiday));
            // Both counts are added, so the zero shows that the employee leave and the
            // organisation holiday are both gone.
            Assert.Equal(0L, Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_EmployeeHoliday WHERE Holiday_ID = @p0", id)) + Convert.ToInt64(TestContext.Scalar("SELECT COUNT(*) FROM eInfra_OrganisationHoliday WHERE Holiday_ID = @p0", holiday)));
        }

        [Fact]
        public void L12_skill_set_of_the_company()
        {
            TestContext.SignIn();
            string skill = TestContext.Unique("S");
            TestContext.Execute("INSERT INTO ERP_Skill (Company, SkillCode, SkillDescription) VALUES ('100', @p0, 'Welding')", skill);

            // The filter matches code and description together, so skills from other tests or
            // companies cannot satisfy it.
            Assert.Single(new EmployeeSkillsetDAL().GetSkillSet("100").Tables[0].Select("SkillCode = '" + skill + "' AND SkillDescription = 'Welding'"));
        }

        [Fact]
        public void L13_customized_columns_and_notifications_are_hidden_moved_and_set_back_to_default()
        {
            TestContext.SignIn();
            // A unique user gives this test its own column and notification layout, untouched by
            // other tests.
            string user = TestContext.Unique("u");
            CustomizeGridDAL grid = new CustomizeGridDAL();

            // After this call the Model column is expected to be missing from the order header
            // grid. The second call moves Customer to the last position.
            grid.SaveUpdateCustColumns(user, "3", "1", false, "false");
            grid.SaveUpdateCustColumns(user, "1", "9", true, "false");
            DataTable columns = grid.GetCustomizedColumns(user, "Order", "Header", "").Tables[0];
            Assert.Empty(columns.Select("ColumnName = 'Model'"));
            Assert.Equal("Customer", columns.Rows[columns.Rows.Count - 1]["ColumnName"]);
            // The same call with the final argument "true" is expected to bring Model back, which
            // is the reset to default named by the test.
            grid.SaveUpdateCustColumns(user, "3", "1", false, "true");
            Assert.Single(grid.GetCustomizedColumns(user, "Order", "Header", "").Tables[0].Select("ColumnName = 'Model'"));

            // The notification counterpart: with these arguments, Warranty is expected to drop out
            // of the user's notification list.
            grid.SaveUpdateCustNotifi(user, "2", "9", false, "false");
            DataTable notifications = grid.GetCustomizedNotifications(user, "").Tables[0];
            Assert.Empty(notifications.Select("NotifnName = 'Warranty'"));
        }

        [Fact]
        public void L14_reports_give_the_lines_of_the_service_centre_with_their_exceptions_and_ages()
        {
            TestData data = SignedIn();
            // Promise date yesterday and effective date 45 days ago. An assignment yesterday from
            // 09:00 to 11:00 with no task log is then expected to count as both a late start and
            // an expired promise.
            TestContext.Execute("UPDATE ERP_ServiceOrder SET PromiseDate = UTC_DATE() - INTERVAL 1 DAY, EffectiveDate = UTC_DATE() - INTERVAL 45 DAY WHERE ServiceOrder = @p0", data.Order);
            TestContext.Execute("UPDATE ERP_ServiceSegment SET TotalPartsShort = 2 WHERE ServiceOrder = @p0", data.Order);
            TestContext.Execute("INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish, AssignmentDuration) VALUES ('100', @p0, 10, 10, @p1, @p2, UTC_DATE() - INTERVAL 1 DAY + INTERVAL 9 HOUR, UTC_DATE() - INTERVAL 1 DAY + INTERVAL 11 HOUR, 2)",
                data.Order, data.ServiceCenter, data.Technician);
            ResourceAllocationBoardManager board = new ResourceAllocationBoardManager();
            ResourceAllocCalendarDAL reports = new ResourceAllocCalendarDAL();

            // Both exception types come back comma-joined in one row, and filtering on "Overdue"
            // leaves none.
            Assert.Equal("LateStart,PromiseDateExpired", Assert.Single(board.GetServiceExecutionDetailsExceptionReport("100", data.ServiceCenter, Day(-1), "", "", "", "", "", "", "", 1, 10).Tables[0].Rows.Cast<DataRow>())["ExceptionType"]);
            Assert.Empty(board.GetServiceExecutionDetailsExceptionReport("100", data.ServiceCenter, Day(-1), "Overdue", "", "", "", "", "", "", 1, 10).Tables[0].Rows);
            Assert.Single(board.GetServiceExecutionDetailsForDays("100", data.ServiceCenter, Day(-1), "3").Tables[0].Rows.Cast<DataRow>());
            Assert.Single(board.GetServiceExecutionDetailsForEmployee("100", Day(-1), "1", data.Technician).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(data.Technician, Assert.Single(board.GetResourcesAssignedToSegment("100", data.Order, 10).Tables[0].Rows.Cast<DataRow>())["Resource_ID"]);
            Assert.Single(reports.GetMechanicAssignReport("100", data.ServiceCenter, Day(-1), Day(0), "").Tables[0].Rows.Cast<DataRow>());
            // The assignment inserted above makes the pending order show "Assigned" as "Yes".
            // Parts short on the segments put it on the back-order report.
            Assert.Equal("Yes", Assert.Single(reports.GetPendingWorkOrders("100", data.ServiceCenter, Day(-60), Day(0), "").Tables[0].Rows.Cast<DataRow>())["Assigned"]);
            Assert.Single(reports.GetBackOrderReport("100", data.ServiceCenter, Day(-60), Day(0), "").Tables[0].Rows.Cast<DataRow>());
            Assert.Single(reports.GetOrdersWithPromiseDateExpired("100", data.ServiceCenter, Day(-7), Day(0), "").Tables[0].Rows.Cast<DataRow>());
            Assert.Single(reports.GetMechanicTaskReport("100", Day(-1), Day(-1), data.Technician).Tables[0].Rows.Cast<DataRow>());
            DataRow aging = Assert.Single(reports.GetAgingData("100", data.ServiceCenter, "", "Segment DESC", 1, 10, "EffectiveDate", "", "", "false").Tables[0].Rows.Cast<DataRow>());
            // Age counts days from the chosen date column. Effective date 45 days back gives 45,
            // which falls in the "31-60" bucket.
            Assert.Equal(new object[] { 45, "31-60" }, new[] { Convert.ToInt32(aging["AgeDays"]), aging["AgingBucket"] });
            // Here the centre is a quoted list and the filter and sort are SQL fragments. A filter
            // matching no customer gives an empty table.
            Assert.Empty(reports.GetAgingData("100", "'" + data.ServiceCenter + "'", "WHERE CustomerName = 'Nobody'", "ORDER BY Segment", 1, 0, "PromiseDate", "", "", "true").Tables[0].Rows);
        }

        [Fact]
        public void L15_pending_assignments_exclude_started_ones_and_a_segment_is_allocated_on_the_next_line()
        {
            TestData data = SignedIn();
            string started = data.AddOrder(TestContext.Unique("O"));
            data.Assign(data.Order, data.Technician);
            data.Assign(started, data.Technician);
            // A task start logged on the second order marks it as started, so only the first order
            // is expected among pending assignments.
            TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceOrder, Segment, LineNumber, Technician, TaskStartTime) VALUES ('100', @p0, 10, 10, @p1, UTC_TIMESTAMP())", started, data.Technician);

            DataTable pending = new ResourceAllocationManager().FetchPendingServiceAssignment("100", data.Technician, Day(1), "1");
            // The next line number is the current maximum plus 10. The asserted pair of 20s shows
            // the maximum was 10 before the allocation and is 20 after it.
            int line = new ResourceAllocationDAL().GetMaxAssignmentLine("100", data.ServiceCenter, data.Order) + 10;
            DateTime start = DateTime.UtcNow.Date.AddDays(2).AddHours(8);

            Assert.Equal(data.Order, Assert.Single(pending.Rows.Cast<DataRow>())["So_Number"]);
            Assert.Equal(1, new ResourceAllocSchedularManager().AllocateServiceSegment("100", data.Order, 10, line, data.Technician, start, start.AddHours(2.5), 2.5, "false"));
            Assert.Equal(new[] { 20, 20 }, new[] { line, new ResourceAllocationDAL().GetMaxAssignmentLine("100", data.ServiceCenter, data.Order) });
            // The stored start must equal the requested one exactly, with no zone or slot
            // adjustment on this overload.
            Assert.Equal(start, Convert.ToDateTime(TestContext.Scalar("SELECT PlannedStart FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0 AND LineNumber = 20", data.Order)));
        }

        [Fact]
        public void L15_rules_a_span_over_a_month_end_gets_a_line_a_day_and_extra_days_of_a_reallocation_or_resize_keep_the_erp_flag_and_log_their_own_line()
        {
            TestData data = SignedIn();
            HttpContext.Current.Session["ACTIVE_BRANCH_NAME"] = data.ServiceCenter;
            string moved = data.AddOrder(TestContext.Unique("O")), resized = data.AddOrder(TestContext.Unique("O"));
            data.Assign(moved, data.Technician);
            data.Assign(resized, data.Technician);
            // 20:00 on the 30th of a 31-day month plus 34 hours ends at 06:00 on the 1st of the
            // next month. That touches three days, so three lines are expected for the order.
            DateTime start = new DateTime(DateTime.UtcNow.Year + 1, 1, 30, 20, 0, 0);
            ResourceAllocSchedularManager manager = new ResourceAllocSchedularManager();

            manager.AllocateServiceSegment("100", data.ServiceCenter, data.Order, 10, data.Technician, start, start.AddHours(34), 34, "", "", "false");
            manager.ReallocateServiceSegment("100", moved, 10, 10, data.Technician, data.Technician, start, start.AddHours(10), 10, "true");
            manager.ReallocateResizeServiceSegment("100", resized, 10, 10, data.Technician, data.Technician, start, start.AddHours(10), 10, start, start, start, start, "true");

            Assert.Equal(3, Lines(data.Order).Rows.Count);
            foreach (string order in new[] { moved, resized })
            {
                Assert.Equal("true", TestContext.Scalar("SELECT UpdateTechnicianInERP FROM ERP_ServiceAssignment WHERE ServiceOrder = @p0 AND LineNumber = 20", order));
                Assert.Equal("10,20", TestContext.Scalar("SELECT GROUP_CONCAT(LineNumber ORDER BY LineNumber) FROM eInfra_AssignmentLog WHERE ServiceOrder = @p0", order));
            }
        }

        [Fact]
        public void L17_delayed_and_exceeded_tasks_are_notified_once_and_found_by_search()
        {
            TestData data = SignedIn();
            DateTime yesterday = DateTime.UtcNow.Date.AddDays(-1);
            // Segments 20 to 40 are added with statuses 40, 50 and 50. Segment 10 comes from
            // TestData.
            AddSegment(data.Order, 20, 40, 2);
            AddSegment(data.Order, 30, 50, 2);
            AddSegment(data.Order, 40, 50, 2);
            // Each segment is booked yesterday for two hours, starting at segment/10 × 3 hours: 10
            // at 03:00, 20 at 06:00, 30 at 09:00, 40 at 12:00.
            for (int segment = 10; segment <= 40; segment += 10)
                TestContext.Execute("INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish, AssignmentDuration) VALUES ('100', @p0, @p1, @p1, @p2, @p3, @p4, @p5, 2)",
                    data.Order, segment, data.ServiceCenter, data.Technician, yesterday.AddHours(segment / 10 * 3), yesterday.AddHours(segment / 10 * 3 + 2));
            // 20: started half an hour late, still working; 30: worked in time; 40: stopped an hour late.
            TestContext.Execute("INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime, TaskEstimatedEndTime, TaskStartTime, TaskEndTime) VALUES ('100', @p0, 20, 20, @p1, @p2, @p3, @p4, NULL), ('100', @p0, 30, 30, @p1, @p5, @p6, @p5, @p6), ('100', @p0, 40, 40, @p1, @p7, @p8, @p7, @p9)",
                data.Order, data.Technician, yesterday.AddHours(6), yesterday.AddHours(8), yesterday.AddHours(6.5), yesterday.AddHours(9), yesterday.AddHours(11), yesterday.AddHours(12), yesterday.AddHours(14), yesterday.AddHours(15));
            ServiceOrderSegmentManager segments = new ServiceOrderSegmentManager();

            // Running the scan twice checks that notifications are not duplicated. The expected
            // list has one entry per segment and code: 10 was never started (delayed), 20 started
            // late and is still open (both delayed and exceeded), 40 ended late, and 30 kept time.
            for (int run = 0; run < 2; run++)
                foreach (DataRow line in segments.GetAllocationDetails("100", "JOB").Tables[0].Select("ServiceOrder = '" + data.Order + "'"))
                    segments.AddNotification("100", (string)line["ServiceOrder"], Convert.ToString(line["ServiceSegment"]), (string)line["EmpNo"],
                        Convert.ToString(line["EstStart"]), Convert.ToString(line["EstEnd"]), Convert.ToDecimal(line["AssignHrs"]), "JOB");

            Assert.Equal("10 NtfDelayed, 20 NtfDelayed, 20 NtfExceeded, 40 NtfExceeded", Convert.ToString(TestContext.Scalar("SELECT GROUP_CONCAT(SOSNo, ' ', MessageCode ORDER BY SOSNo, MessageCode SEPARATOR ', ') FROM eInfra_Notification WHERE SONo = @p0", data.Order)));
            // Searching for "order-segment" finds segment 20's two notifications, counted in
            // TotalCount of the first row.
            DataSet found = segments.SearchNotification(data.Order + "-20", data.User, "", "100", "'" + data.ServiceCenter + "'");
            Assert.Equal(2, Convert.ToInt32(found.Tables[0].Rows[0]["TotalCount"]));
        }

        [Fact]
        public void L18_codes_planning_skills_tasks_and_assignments_of_a_segment_and_the_shift_settings()
        {
            TestData data = SignedIn();
            string skill = TestContext.Unique("S"), code = TestContext.Unique("C"), company = TestContext.Unique("M");
            // The skill setting is read per company, so a unique company keeps this row from
            // clashing with other tests.
            TestContext.Execute("INSERT INTO ERP_SkillsetGeneralSetting (Company, SettingName, SettingValue) VALUES (@p0, 'SkillsFromJobCode', 'Yes')", company);
            TestContext.Execute("INSERT INTO ERP_Skill (Company, SkillCode, SkillDescription) VALUES ('100', @p0, 'Welding')", skill);
            TestContext.Execute("UPDATE ERP_Employee SET Skill1 = @p1 WHERE EmpNo = @p0", data.Technician, skill);
            TestContext.Execute("UPDATE ERP_ServiceSegment SET Skill1 = @p1 WHERE ServiceOrder = @p0", data.Order, skill);
            // The same code and value exist for en-US and for an empty culture. Asking for fr-FR
            // is expected to return only the empty-culture description.
            TestContext.Execute("INSERT INTO ERP_MiscellaneousCode (Company, Code, CodeValue, CultureCode, Description) VALUES ('100', @p0, '5', 'en-US', 'Open'), ('100', @p0, '5', '', 'Open (any)')", code);
            TestContext.Execute("INSERT INTO ERP_ServicePlanning (Company, ServiceOrder, Segment, ActivityNo, Status, PlannedDate) VALUES ('100', @p0, 10, 'ACT7', 'Planned', '2027-01-15')", data.Order);
            TestContext.Execute("INSERT INTO ERP_ServiceTask (Company, ServiceOrder, Segment, TaskLine, TaskCode, EstimatedHrs) VALUES ('100', @p0, 10, 10, 'T-A', 1.5)", data.Order);
            data.Assign(data.Order, data.Technician);
            ServiceOrderSegmentManager segments = new ServiceOrderSegmentManager();
            ServiceEmployeeManager employees = new ServiceEmployeeManager();

            // Segment skills come from the skill code set on the segment, resolved to its
            // description.
            Assert.Equal("Open (any)", Assert.Single(segments.GetMiscellaneousDetails("100", code, "fr-FR").Tables[0].Rows.Cast<DataRow>())["Description"]);
            ServicePlanning planning = segments.GetServicePlanningDetails("100", data.Order, "10");
            Assert.Equal("ACT7 Planned", planning.ActivityNo + " " + planning.Status);
            Assert.Equal("Welding", Assert.Single(segments.GetServiceSegmentSkillDetails("100", data.Order, 10).Tables[0].Rows.Cast<DataRow>())["SkillDescription"]);
            Assert.Equal(1.5, Convert.ToDouble(Assert.Single(segments.GetServiceSegmentTaskDetails("100", data.Order, 10).Tables[0].Rows.Cast<DataRow>())["Estimated_Hours"]));
            Assert.Equal("Yes", Assert.Single(new ServiceOrderSegmentDAL().GetSkillSetting(company).Tables[0].Rows.Cast<DataRow>())["SettingValue"]);
            Assert.Equal(skill, Assert.Single(employees.FetchServiceEmployeeSkills("100", data.Technician).Rows.Cast<DataRow>())["SkillCode"]);
            Assert.Equal(data.Order, Assert.Single(employees.FetchServiceAssignment("100", data.Technician).Rows.Cast<DataRow>())["ServiceOrderNo"]);
            // Shift settings are read from the configuration section. The expected 8 hours per
            // shift and the first and third shift times must match the test configuration.
            eSchedulerShiftSettings shifts = eSchedulerShiftSettings.GetConfig();
            Assert.Equal("8 7:00 AM 11:00 PM", shifts.HOURS_PER_SHIFT + " " + shifts.FIRST_SHIFT + " " + shifts.THIRD_SHIFT);
        }
    }
}
