-- Stand-in sample data of the ERP and eInfra, loaded with the database by scripts/db.sh
-- Company 100 with two service centres, four technicians with shifts, six service orders with their segments, one
-- assignment, one organisation holiday and one leave in the current week (dates relative to CURDATE(), times UTC),
-- two notifications, and the sign-in user "demo".
-- Text that the board joins with commas (names, contacts, telephones, jobs, units, models) holds no comma.

INSERT INTO ERP_Company (Company, CompanyDesc, LaborRateTimeUnit) VALUES ('100', 'Demo Equipment Services', 'hrs');

INSERT INTO ERP_ServiceCenter (Company, ServiceCenterID, ServiceCenterDesc, DeptAddr1, DeptAddr2, DeptAptNum, DeptPost, DeptCity,
  DeptState, DeptZip, DeptCntry, WorkCounty, WorkArea) VALUES
 ('100', 'SC1', 'North Service Centre', '12 Harbour Road', 'Building A', '1', 'PO Box 11', 'Springfield', 'IL', '62701', 'USA', 'Sangamon', 'North'),
 ('100', 'SC2', 'South Service Centre', '480 Industrial Way', '', '', '', 'Decatur', 'IL', '62521', 'USA', 'Macon', 'South');

INSERT INTO ERP_Employee (Company, EmpNo, EmployeeName1, EmployeeName2, FirstName, LastName, ServiceCenter, Foreman, EmailId,
  Telephone, Skill1, Skill2, Skill3, Latitude, Longitude, LocationModifiedOn) VALUES
 ('100', 'T100', 'Adams John', 'John Adams', 'John', 'Adams', 'SC1', 'F01', 'john.adams@example.invalid', '217 555 0101',
  'ELEC', 'HYD', NULL, 39.7990, -89.6440, UTC_TIMESTAMP()),
 ('100', 'T200', 'Baker Mary', 'Mary Baker', 'Mary', 'Baker', 'SC1', 'F01', 'mary.baker@example.invalid', '217 555 0102',
  'ENG', 'ELEC', NULL, 39.7817, -89.6501, UTC_TIMESTAMP()),
 ('100', 'T300', 'Clark Peter', 'Peter Clark', 'Peter', 'Clark', 'SC2', 'F02', 'peter.clark@example.invalid', '217 555 0103',
  'HYD', NULL, NULL, 39.8403, -88.9548, UTC_TIMESTAMP()),
 ('100', 'T400', 'Davis Anna', 'Anna Davis', 'Anna', 'Davis', 'SC2', 'F02', 'anna.davis@example.invalid', '217 555 0104',
  'ENG', 'HYD', 'ELEC', 39.8500, -88.9300, UTC_TIMESTAMP());

INSERT INTO ERP_EmployeeShift (Company, EmpNo, ShiftName, ShiftStart, ShiftEnd, WeekOff) VALUES
 ('100', 'T100', 'Day', '08:00', '17:00', ''),
 ('100', 'T200', 'Day', '08:00', '17:00', ''),
 ('100', 'T300', 'Early', '06:00', '14:00', ''),
 ('100', 'T400', 'Day', '09:00', '18:00', 'Saturday~Sunday~');

INSERT INTO ERP_ServiceOrder (Company, ServiceOrder, ServiceCenter, ServiceOrderDesc, CustomerCode, CustomerName, InvCustomerName,
  CustomerContact, ContactName, ContactTelephone, Foreman, ForemanName, BlockedForCredit, BlockedForEstimate, PromiseDate, EffectiveDate,
  UnitNumber, UnitNumberDesc, ModelNumber, ModelNumberDesc, SerialNumber, Manufacturer, ManufacturerDesc, CustMachine,
  WorkSiteAddressCode, WorkAddr1, WorkAddr2, WorkAptNum, WorkPost, WorkCity, WorkState, WorkZip, WorkCntry, WorkCounty, WorkArea,
  Latitude, Longitude, EquipLastLocUpdatedOn, WarrantyEndDate) VALUES
 ('100', '1001', 'SC1', 'Hydraulic leak on excavator', 'C100', 'Northwind Traders', 'Northwind Traders', 'CC1', 'Laura Callahan', '217 555 0201',
  'F01', 'Frank Foreman', 'No', 'No', CURDATE() + INTERVAL 7 DAY, CURDATE() - INTERVAL 3 DAY,
  'U1001', 'Excavator 320', 'EX320', 'Hydraulic excavator 20 t', 'SN320001', 'CAT', 'Caterpillar', 'CM01',
  'A100', '100 Main Street', '', '', '', 'Springfield', 'IL', '62702', 'USA', 'Sangamon', 'North', 39.8010, -89.6430, UTC_TIMESTAMP(), NULL),
 ('100', '1002', 'SC1', 'Engine service 500 h', 'C200', 'Contoso Builders', 'Contoso Finance', 'CC2', 'Nancy Davolio', '217 555 0202',
  'F01', 'Frank Foreman', 'No', 'No', CURDATE() + INTERVAL 5 DAY, CURDATE() - INTERVAL 5 DAY,
  'U1002', 'Wheel loader 950', 'WL950', 'Wheel loader 950 GC', 'SN950002', 'CAT', 'Caterpillar', 'CM02',
  'A200', '25 Quarry Lane', 'Gate 2', '', '', 'Springfield', 'IL', '62703', 'USA', 'Sangamon', 'North', 39.7700, -89.6600, UTC_TIMESTAMP(), NULL),
 ('100', '1003', 'SC1', 'Crane inspection and repair', 'C300', 'Fabrikam Logistics', 'Fabrikam Logistics', 'CC3', 'Robert King', '217 555 0203',
  'F01', 'Frank Foreman', 'No', 'No', CURDATE() + INTERVAL 10 DAY, CURDATE() - INTERVAL 2 DAY,
  'U1003', 'Mobile crane 60', 'MC60', 'Mobile crane 60 t', 'SN600003', 'LIE', 'Liebherr', 'CM03',
  'A300', '7 Dock Street', '', '', '', 'Springfield', 'IL', '62704', 'USA', 'Sangamon', 'North', 39.7900, -89.6200, UTC_TIMESTAMP(), NULL),
 ('100', '1004', 'SC1', 'Generator overhaul', 'C400', 'Adventure Works', 'Adventure Works', 'CC4', 'Janet Leverling', '217 555 0204',
  'F01', 'Frank Foreman', 'Yes', 'No', CURDATE() + INTERVAL 14 DAY, CURDATE() - INTERVAL 1 DAY,
  'U1004', 'Generator 500 kVA', 'GN500', 'Diesel generator 500 kVA', 'SN500004', 'CUM', 'Cummins', 'CM04',
  'A400', '3 Power Plaza', '', '', '', 'Springfield', 'IL', '62705', 'USA', 'Sangamon', 'North', 39.8100, -89.6000, UTC_TIMESTAMP(), NULL),
 ('100', '1005', 'SC2', 'Forklift brake repair', 'C500', 'Litware Foods', 'Litware Holdings', 'CC5', 'Steven Buchanan', '217 555 0205',
  'F02', 'Grace Foreman', 'No', 'No', CURDATE() + INTERVAL 6 DAY, CURDATE() - INTERVAL 4 DAY,
  'U1005', 'Forklift 3 t', 'FL30', 'Electric forklift 3 t', 'SN300005', 'TOY', 'Toyota', 'CM05',
  'A500', '88 Warehouse Road', '', '', '', 'Decatur', 'IL', '62522', 'USA', 'Macon', 'South', 39.8400, -88.9500, UTC_TIMESTAMP(),
  CURDATE() + INTERVAL 10 DAY),
 ('100', '1006', 'SC2', 'Compressor breakdown', 'C600', 'Tailspin Energy', 'Tailspin Energy', 'CC6', 'Michael Suyama', '217 555 0206',
  'F02', 'Grace Foreman', 'No', 'Yes', CURDATE() - INTERVAL 2 DAY, CURDATE() - INTERVAL 8 DAY,
  'U1006', 'Air compressor 750', 'AC750', 'Portable air compressor 750 cfm', 'SN750006', 'ATC', 'Atlas Copco', 'CM06',
  'A600', '15 Pipeline Drive', '', '', '', 'Decatur', 'IL', '62523', 'USA', 'Macon', 'South', 39.8300, -88.9700, UTC_TIMESTAMP(), NULL);

-- Statuses: 5 open, 15 released, 40 started.
INSERT INTO ERP_ServiceSegment (Company, ServiceOrder, Segment, SegmentStatus, BlockedForEstimate, SegmentDesc, JobCode, JobCodeDescription,
  ServiceType, ServiceTypeDesc, ComponentClass, ComponentClassDesc, EstimatedHrs, TotalPartsShort, Priority,
  Skill1, Skill2, Skill3, JCSkill1, JCSkill2, JCSkill3, Complaint, Cause, Correction, Coverage, ActualHrs, ServicePlanningDate) VALUES
 ('100', '1001', 1, 15, 'No', 'Find and fix hydraulic leak', 'HYD01', 'Hydraulic repair', 'REP', 'Repair', 'HYDR', 'Hydraulics', 4.00, 0, 1,
  'HYD', NULL, NULL, 'HYD', NULL, NULL, 'Oil under the boom', NULL, NULL, 'Customer', 0, NULL),
 ('100', '1001', 2, 5, 'No', 'Replace hoses', 'HYD02', 'Hose replacement', 'REP', 'Repair', 'HYDR', 'Hydraulics', 2.50, 0, 2,
  'HYD', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Customer', 0, NULL),
 ('100', '1002', 1, 40, 'No', '500 hour engine service', 'ENG01', 'Engine service', 'PM', 'Planned maintenance', 'ENGN', 'Engine', 6.00, 0, 2,
  'ENG', NULL, NULL, 'ENG', NULL, NULL, 'Service due', NULL, NULL, 'Contract', 2.00, NULL),
 ('100', '1003', 1, 15, 'No', 'Annual crane inspection', 'INS01', 'Inspection', 'INS', 'Inspection', 'STRC', 'Structure', 3.00, 0, 3,
  'ENG', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Contract', 0, CURDATE() + INTERVAL 20 DAY),
 ('100', '1003', 2, 15, 'No', 'Replace slewing gear seal', 'MEC01', 'Mechanical repair', 'REP', 'Repair', 'SLEW', 'Slewing gear', 5.00, 2, 2,
  'ENG', 'HYD', NULL, NULL, NULL, NULL, 'Grease leak', NULL, NULL, 'Customer', 0, NULL),
 ('100', '1003', 3, 5, 'No', 'Load test', 'INS02', 'Load test', 'INS', 'Inspection', 'STRC', 'Structure', 2.00, 0, 3,
  'ENG', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Contract', 0, NULL),
 ('100', '1004', 1, 15, 'No', 'Generator overhaul', 'ELE01', 'Electrical overhaul', 'REP', 'Repair', 'ALTR', 'Alternator', 8.00, 0, 2,
  'ELEC', NULL, NULL, 'ELEC', NULL, NULL, NULL, NULL, NULL, 'Customer', 0, NULL),
 ('100', '1005', 1, 15, 'No', 'Brake pads and discs', 'BRK01', 'Brake repair', 'REP', 'Repair', 'BRAK', 'Brakes', 3.50, 0, 1,
  'HYD', NULL, NULL, NULL, NULL, NULL, 'Brakes noisy', NULL, NULL, 'Warranty', 0, NULL),
 ('100', '1005', 2, 5, 'No', 'Test drive', 'TST01', 'Function test', 'INS', 'Inspection', 'BRAK', 'Brakes', 1.00, 0, 3,
  NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Warranty', 0, NULL),
 ('100', '1006', 1, 15, 'No', 'Compressor diagnosis', 'ELE02', 'Electrical diagnosis', 'REP', 'Repair', 'COMP', 'Compressor', 2.00, 0, 1,
  'ELEC', NULL, NULL, NULL, NULL, NULL, 'Does not start', NULL, NULL, 'Customer', 0, NULL),
 ('100', '1006', 2, 5, 'Yes', 'Replace compressor element', 'MEC02', 'Element replacement', 'REP', 'Repair', 'COMP', 'Compressor', 7.00, 1, 2,
  'ENG', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Customer', 0, NULL);

-- The assignment of this week: T100 works on 1002-1 today from 09:00 to 12:00 (UTC).
INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish,
  AssignmentDuration, UpdateTechnicianInERP, AcceptRejectStatus) VALUES
 ('100', '1002', 1, 1, 'SC1', 'T100', CURDATE() + INTERVAL 9 HOUR, CURDATE() + INTERVAL 12 HOUR, 3, 'false', '40');

-- Today is a holiday of the south centre; Baker Mary is on leave from yesterday to tomorrow.
INSERT INTO eInfra_OrganisationHoliday (Organisation_ID, HolidayName, HolidayDate, ServiceCenter) VALUES
 ('100', 'Founders Day', CURDATE(), 'SC2');
INSERT INTO eInfra_EmployeeHoliday (Organisation_ID, Employee_ID, Holiday_FromDate, Holiday_ToDate) VALUES
 ('100', 'T200', CURDATE() - INTERVAL 1 DAY, CURDATE() + INTERVAL 1 DAY);

-- Two unread notifications of the north centre (the bell).
INSERT INTO eInfra_Notification (Company, ServiceCenter, SONo, SOSNo, OtherLineNo, TechnicianCode, ForemanUser, EstimatedStartTime,
  EstimatedEndTime, MessageCode, NotificationMessage, IsRead, CreationDate) VALUES
 ('100', 'SC1', '1002', '1', '1', 'T100', 'demo', CURDATE() + INTERVAL 9 HOUR, CURDATE() + INTERVAL 12 HOUR, 'DELAY',
  'Work on 1002-1 started late', FALSE, UTC_TIMESTAMP()),
 ('100', 'SC1', '1001', '1', '0', '', 'demo', NULL, NULL, 'PROMISE', 'Promise date of 1001 is near', FALSE, UTC_TIMESTAMP());

-- The sign-in user "demo" of the application eScheduler in company 100: service centres and access rights.
INSERT INTO eInfra_UserServiceCenter (UserName, AppName, Company, ServiceCenters, DefaultCompany, DefaultServiceCenter) VALUES
 ('demo', 'eScheduler', '100', 'SC1,SC2', '100', 'SC1');
INSERT INTO eInfra_AccessRights (UserName, AppName, Menu, CanView, CanEdit, CanNew, CanDelete) VALUES
 ('demo', 'eScheduler', 'changecompany', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'changeservicecenter', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'notifications', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'scheduleallocations', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'suitablemechanic', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'viewexceptionreport', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'viewreport', TRUE, TRUE, TRUE, TRUE),
 ('demo', 'eScheduler', 'viewserviceorderagingreport', TRUE, TRUE, TRUE, TRUE);

-- The board's later jobs (deallocate, map, notifications, actual executions). Technicians and orders above already carry
-- their last known locations (ERP_Employee, ERP_ServiceOrder Latitude/Longitude). Adams John has an iPhone registered
-- in the mobile application and has started his task on 1002-1 (so the board refuses to deallocate it); yesterday he
-- worked two hours on the same segment, approved and booked in the ERP (its ActualHrs).
INSERT INTO eServiceTech_Device (Company, EmpNo, DeviceToken, DeviceType, RegisteredOn) VALUES
 ('100', 'T100', 'sample-ios-device-token-T100', 'ios', UTC_TIMESTAMP() - INTERVAL 30 DAY);
INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceCenter, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime,
  TaskEstimatedEndTime, TaskStartTime, TaskEndTime, Approved) VALUES
 ('100', 'SC1', '1002', 1, 1, 'T100', CURDATE() + INTERVAL 9 HOUR, CURDATE() + INTERVAL 12 HOUR,
  LEAST(CURDATE() + INTERVAL 545 MINUTE, UTC_TIMESTAMP()), NULL, FALSE),
 ('100', 'SC1', '1002', 1, 0, 'T100', CURDATE() - INTERVAL 1 DAY + INTERVAL 8 HOUR, CURDATE() - INTERVAL 1 DAY + INTERVAL 10 HOUR,
  CURDATE() - INTERVAL 1 DAY + INTERVAL 8 HOUR, CURDATE() - INTERVAL 1 DAY + INTERVAL 10 HOUR, TRUE);

-- Two more notifications: one of the south centre, and one of the north centre that "demo" has already read.
INSERT INTO eInfra_Notification (Company, ServiceCenter, SONo, SOSNo, OtherLineNo, TechnicianCode, ForemanUser, EstimatedStartTime,
  EstimatedEndTime, MessageCode, NotificationMessage, IsRead, CreationDate) VALUES
 ('100', 'SC2', '1005', '1', '0', 'T300', 'demo', NULL, NULL, 'OVERRUN', 'Work on 1005-1 may exceed its estimate', FALSE,
  UTC_TIMESTAMP() - INTERVAL 1 HOUR),
 ('100', 'SC1', '1003', '2', '0', '', 'demo', NULL, NULL, 'PARTS', 'Parts short for 1003-2', FALSE, UTC_TIMESTAMP() - INTERVAL 1 DAY);
INSERT INTO eInfra_NotificationRead (NotificationID, UserName)
 SELECT n.NotificationID, 'demo' FROM eInfra_Notification n WHERE n.Company = '100' AND n.SONo = '1003' AND n.SOSNo = '2';

-- The allocation popup and the reallocation board. Order 1007 (north centre) was worked on by Adams John: yesterday
-- 13:00-17:00 on segment 1 (line 10) and two days ago 13:00-15:00 on segment 2 (line 20). He booked his hours from the
-- segment's job list, not from the assignment line (time logs of line 0), so the task check finds no started line: the
-- hours of segment 1 are stopped but not yet approved (a resize sends them to the ERP's labour entry again), those of
-- segment 2 are approved (a resize is refused). Clark Peter is planned on 1005-1 tomorrow 07:00-10:00, not yet actioned.
INSERT INTO ERP_ServiceOrder (Company, ServiceOrder, ServiceCenter, ServiceOrderDesc, CustomerCode, CustomerName, InvCustomerName,
  CustomerContact, ContactName, ContactTelephone, Foreman, ForemanName, BlockedForCredit, BlockedForEstimate, PromiseDate, EffectiveDate,
  UnitNumber, UnitNumberDesc, ModelNumber, ModelNumberDesc, SerialNumber, Manufacturer, ManufacturerDesc, CustMachine,
  WorkSiteAddressCode, WorkAddr1, WorkAddr2, WorkAptNum, WorkPost, WorkCity, WorkState, WorkZip, WorkCntry, WorkCounty, WorkArea,
  Latitude, Longitude, EquipLastLocUpdatedOn, WarrantyEndDate) VALUES
 ('100', '1007', 'SC1', 'Hydraulic pump replacement', 'C700', 'Wingtip Farms', 'Wingtip Farms', 'CC7', 'Andrew Fuller', '217 555 0207',
  'F01', 'Frank Foreman', 'No', 'No', CURDATE() + INTERVAL 4 DAY, CURDATE() - INTERVAL 6 DAY,
  'U1007', 'Tractor 8R', 'TR8R', 'Row crop tractor 8R', 'SN800007', 'JD', 'John Deere', 'CM07',
  'A700', '2 Silo Road', '', '', '', 'Springfield', 'IL', '62707', 'USA', 'Sangamon', 'North', 39.7600, -89.7000, UTC_TIMESTAMP(), NULL);
INSERT INTO ERP_ServiceSegment (Company, ServiceOrder, Segment, SegmentStatus, BlockedForEstimate, SegmentDesc, JobCode, JobCodeDescription,
  ServiceType, ServiceTypeDesc, ComponentClass, ComponentClassDesc, EstimatedHrs, TotalPartsShort, Priority,
  Skill1, Skill2, Skill3, JCSkill1, JCSkill2, JCSkill3, Complaint, Cause, Correction, Coverage, ActualHrs, ServicePlanningDate) VALUES
 ('100', '1007', 1, 15, 'No', 'Replace hydraulic pump', 'HYD03', 'Pump replacement', 'REP', 'Repair', 'HYDR', 'Hydraulics', 4.00, 0, 1,
  'HYD', NULL, NULL, 'HYD', NULL, NULL, 'No lift pressure', NULL, NULL, 'Customer', 0, NULL),
 ('100', '1007', 2, 15, 'No', 'Pressure test', 'TST02', 'Pressure test', 'INS', 'Inspection', 'HYDR', 'Hydraulics', 2.00, 0, 2,
  'HYD', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Customer', 2.00, NULL);
INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish,
  AssignmentDuration, UpdateTechnicianInERP, AcceptRejectStatus) VALUES
 ('100', '1007', 1, 10, 'SC1', 'T100', CURDATE() - INTERVAL 1 DAY + INTERVAL 13 HOUR, CURDATE() - INTERVAL 1 DAY + INTERVAL 17 HOUR, 4, 'false', '50'),
 ('100', '1007', 2, 20, 'SC1', 'T100', CURDATE() - INTERVAL 2 DAY + INTERVAL 13 HOUR, CURDATE() - INTERVAL 2 DAY + INTERVAL 15 HOUR, 2, 'false', '50'),
 ('100', '1005', 1, 10, 'SC2', 'T300', CURDATE() + INTERVAL 1 DAY + INTERVAL 7 HOUR, CURDATE() + INTERVAL 1 DAY + INTERVAL 10 HOUR, 3, 'false', '10');
INSERT INTO eServiceTech_TaskTimeLog (Company, ServiceCenter, ServiceOrder, Segment, LineNumber, Technician, TaskEstimatedStartTime,
  TaskEstimatedEndTime, TaskStartTime, TaskEndTime, Approved, TimeZone, LaborStatus) VALUES
 ('100', 'SC1', '1007', 1, 0, 'T100', CURDATE() - INTERVAL 1 DAY + INTERVAL 13 HOUR, CURDATE() - INTERVAL 1 DAY + INTERVAL 17 HOUR,
  CURDATE() - INTERVAL 1 DAY + INTERVAL 790 MINUTE, CURDATE() - INTERVAL 1 DAY + INTERVAL 940 MINUTE, FALSE, 'America/Chicago', 1),
 ('100', 'SC1', '1007', 2, 0, 'T100', CURDATE() - INTERVAL 2 DAY + INTERVAL 13 HOUR, CURDATE() - INTERVAL 2 DAY + INTERVAL 15 HOUR,
  CURDATE() - INTERVAL 2 DAY + INTERVAL 13 HOUR, CURDATE() - INTERVAL 2 DAY + INTERVAL 15 HOUR, TRUE, 'America/Chicago', 1);

-- The ERP's lines behind its SOAP services (stand-in stubs/erp/) and the warranties of the units. The unit U1007 of
-- Wingtip Farms had its 500-hour service two months ago (order 0997, completed): its parts, labour (Adams John and
-- Baker Mary) and other costs are booked. On 1007 the new pump and its seals are delivered to segment 1, and the
-- two approved hours of segment 2 are booked with the travel. On 1003-2 the seal kit is back-ordered (the 2 parts
-- short), due in three days; half the bolts are handed out. The two approved hours of 1002-1 are booked.
INSERT INTO ERP_ServiceOrder (Company, ServiceOrder, ServiceCenter, ServiceOrderDesc, CustomerCode, CustomerName, InvCustomerName,
  CustomerContact, ContactName, ContactTelephone, Foreman, ForemanName, BlockedForCredit, BlockedForEstimate, PromiseDate, EffectiveDate,
  UnitNumber, UnitNumberDesc, ModelNumber, ModelNumberDesc, SerialNumber, Manufacturer, ManufacturerDesc, CustMachine,
  WorkSiteAddressCode, WorkAddr1, WorkAddr2, WorkAptNum, WorkPost, WorkCity, WorkState, WorkZip, WorkCntry, WorkCounty, WorkArea,
  Latitude, Longitude, EquipLastLocUpdatedOn, WarrantyEndDate) VALUES
 ('100', '0997', 'SC1', '500 hour service', 'C700', 'Wingtip Farms', 'Wingtip Farms', 'CC7', 'Andrew Fuller', '217 555 0207',
  'F01', 'Frank Foreman', 'No', 'No', CURDATE() - INTERVAL 55 DAY, CURDATE() - INTERVAL 60 DAY,
  'U1007', 'Tractor 8R', 'TR8R', 'Row crop tractor 8R', 'SN800007', 'JD', 'John Deere', 'CM07',
  'A700', '2 Silo Road', '', '', '', 'Springfield', 'IL', '62707', 'USA', 'Sangamon', 'North', 39.7600, -89.7000, UTC_TIMESTAMP(), NULL);
INSERT INTO ERP_ServiceSegment (Company, ServiceOrder, Segment, SegmentStatus, BlockedForEstimate, SegmentDesc, JobCode, JobCodeDescription,
  ServiceType, ServiceTypeDesc, ComponentClass, ComponentClassDesc, EstimatedHrs, TotalPartsShort, Priority,
  Skill1, Skill2, Skill3, JCSkill1, JCSkill2, JCSkill3, Complaint, Cause, Correction, Coverage, ActualHrs, ServicePlanningDate,
  GeneralRemark) VALUES
 ('100', '0997', 1, 20, 'No', '500 hour engine service', 'ENG01', 'Engine service', 'PM', 'Planned maintenance', 'ENGN', 'Engine', 5.00, 0, 2,
  'ENG', NULL, NULL, 'ENG', NULL, NULL, 'Service due at 500 hours', 'Scheduled maintenance',
  'Changed engine oil and filters and checked belts', 'Contract', 5.00, NULL, 'Next service at 1000 hours');

-- The texts of 1007-1 once the pump was looked at.
UPDATE ERP_ServiceSegment s SET s.Cause = 'Worn hydraulic pump', s.GeneralRemark = 'Customer asks for a call before the visit'
WHERE s.Company = '100' AND s.ServiceOrder = '1007' AND s.Segment = 1;

INSERT INTO ERP_Warehouse (Company, Warehouse, WarehouseDesc) VALUES
 ('100', 'WH1', 'North main warehouse'), ('100', 'WH2', 'South main warehouse');

INSERT INTO ERP_ServicePartLine (Company, ServiceOrder, Segment, LineNo, PartCode, PartDescription, Warehouse, DeliveryType,
  EstimatedQty, DeliveredQty, BackOrderedQty, PlannedReceiptDate, SalesPrice, CorePrice, TaxPercent) VALUES
 ('100', '0997', 1, 10, 'OF-8R-01', 'Engine oil filter', 'WH1', 'Warehouse', 1, 1, 0, NULL, 42.00, 0, 8),
 ('100', '0997', 1, 20, 'EO-15W40-20', 'Engine oil 15W-40 20 l', 'WH1', 'Warehouse', 2, 2, 0, NULL, 110.00, 0, 8),
 ('100', '0997', 1, 30, 'AF-8R-02', 'Air filter element', 'WH1', 'Warehouse', 1, 1, 0, NULL, 65.00, 0, 8),
 ('100', '1007', 1, 10, 'HP-8R-200', 'Hydraulic pump 8R', 'WH1', 'Warehouse', 1, 1, 0, NULL, 2450.00, 350.00, 8),
 ('100', '1007', 1, 20, 'ORK-22', 'O-ring kit 22 pieces', 'WH1', 'Warehouse', 1, 1, 0, NULL, 38.00, 0, 8),
 ('100', '1007', 1, 30, 'HYD-OIL-20', 'Hydraulic oil 20 l', 'WH1', 'Warehouse', 2, 2, 0, NULL, 96.00, 0, 8),
 ('100', '1003', 2, 10, 'SEAL-SG60', 'Slewing gear seal kit', 'WH1', 'Warehouse', 2, 0, 2, CURDATE() + INTERVAL 3 DAY + INTERVAL 14 HOUR,
  185.00, 0, 8),
 ('100', '1003', 2, 20, 'GRS-EP2', 'Grease EP2 cartridge', 'WH1', 'Warehouse', 4, 4, 0, NULL, 12.50, 0, 8),
 ('100', '1003', 2, 30, 'BOLT-M16', 'Bolt M16x60 10.9', 'WH1', 'Direct delivery', 12, 6, 0, NULL, 2.40, 0, 8);

INSERT INTO ERP_ServiceLaborLine (Company, ServiceOrder, Segment, LineNo, TaskCode, Description, HourlyLaborType, Employee, WorkDate,
  ActualHours, SalesRate, TaxPercent) VALUES
 ('100', '0997', 1, 10, 'ENG01', 'Engine service', 'REG', 'T100', CURDATE() - INTERVAL 58 DAY, 3.50, 95.00, 0),
 ('100', '0997', 1, 20, 'ENG01', 'Engine service', 'OT', 'T200', CURDATE() - INTERVAL 58 DAY, 1.50, 142.50, 0),
 ('100', '1007', 2, 10, 'TST02', 'Pressure test', 'REG', 'T100', CURDATE() - INTERVAL 2 DAY, 2.00, 95.00, 0),
 ('100', '1002', 1, 10, 'ENG01', 'Engine service', 'REG', 'T100', CURDATE() - INTERVAL 1 DAY, 2.00, 95.00, 0);

INSERT INTO ERP_ServiceOtherLine (Company, ServiceOrder, Segment, LineNo, CostComponent, Description, EstimatedQty, ActualQty,
  SalesPrice, TaxPercent) VALUES
 ('100', '0997', 1, 10, 'TRAVEL', 'Travel to site', 1, 1, 75.00, 8),
 ('100', '0997', 1, 20, 'SUPPLIES', 'Shop supplies', 1, 1, 18.50, 8),
 ('100', '1007', 2, 10, 'TRAVEL', 'Travel to site', 1, 1, 75.00, 8);

-- Warranties: the forklift U1005 is under its machine warranty for ten more days (the order's WarrantyEndDate) and under
-- an extended warranty of its brakes; its battery warranty has run out. The tractor's machine warranty has run out.
INSERT INTO ERP_UnitWarranty (Company, UnitNumber, WarrantyCerNo, WarrantyCode, Description, ComponentClass, StartDate, EndDate,
  StartReading, EndReading) VALUES
 ('100', 'U1005', 'WC-1005-01', 'STD', 'Standard machine warranty', NULL, CURDATE() - INTERVAL 355 DAY, CURDATE() + INTERVAL 10 DAY, 0, 2000),
 ('100', 'U1005', 'WC-1005-02', 'BRK', 'Brake system extended warranty', 'BRAK', CURDATE() - INTERVAL 355 DAY, CURDATE() + INTERVAL 375 DAY,
  0, 5000),
 ('100', 'U1005', 'WC-1005-03', 'BAT', 'Traction battery warranty', 'BATT', CURDATE() - INTERVAL 355 DAY, CURDATE() - INTERVAL 30 DAY, 0, 1500),
 ('100', 'U1007', 'WC-1007-01', 'STD', 'Standard machine warranty', NULL, CURDATE() - INTERVAL 800 DAY, CURDATE() - INTERVAL 70 DAY, 0, 3000);
