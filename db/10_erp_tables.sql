-- Tables of the ERP (eServiceBaanDBConnectionString): service centres, technicians, shifts, service orders,
-- their segments and the technicians' assignments.
-- The companies of the ERP; LaborRateTimeUnit is the unit labour is rated in ("hrs" or "min").
CREATE TABLE ERP_Company (
  Company VARCHAR(10) NOT NULL, CompanyDesc VARCHAR(100), LaborRateTimeUnit VARCHAR(10) NOT NULL DEFAULT 'hrs',
  PRIMARY KEY (Company));

CREATE TABLE ERP_ServiceCenter (
  Company VARCHAR(10) NOT NULL, ServiceCenterID VARCHAR(20) NOT NULL, ServiceCenterDesc VARCHAR(100),
  DeptAddr1 VARCHAR(100), DeptAddr2 VARCHAR(100), DeptAptNum VARCHAR(20), DeptPost VARCHAR(20), DeptCity VARCHAR(50),
  DeptState VARCHAR(50), DeptZip VARCHAR(20), DeptCntry VARCHAR(50), WorkCounty VARCHAR(50), WorkArea VARCHAR(50),
  PRIMARY KEY (Company, ServiceCenterID));

CREATE TABLE ERP_Employee (
  Company VARCHAR(10) NOT NULL, EmpNo VARCHAR(20) NOT NULL, EmployeeName1 VARCHAR(100), EmployeeName2 VARCHAR(100),
  FirstName VARCHAR(50), LastName VARCHAR(50), ServiceCenter VARCHAR(20), Foreman VARCHAR(20), EmailId VARCHAR(100),
  Telephone VARCHAR(30), Skill1 VARCHAR(20), Skill2 VARCHAR(20), Skill3 VARCHAR(20),
  Latitude DOUBLE, Longitude DOUBLE, LocationModifiedOn DATETIME,
  PRIMARY KEY (Company, EmpNo));

-- One shift a technician works every day of the week but the days named in WeekOff ("Saturday~Sunday~").
CREATE TABLE ERP_EmployeeShift (
  Company VARCHAR(10) NOT NULL, EmpNo VARCHAR(20) NOT NULL, ShiftName VARCHAR(30) NOT NULL,
  ShiftStart TIME NOT NULL, ShiftEnd TIME NOT NULL, WeekOff VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (Company, EmpNo));

-- ContactTelephone: telephone of the customer's contact; WarrantyEndDate: end of the warranty of the order's unit.
CREATE TABLE ERP_ServiceOrder (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, ServiceCenter VARCHAR(20), ServiceOrderDesc VARCHAR(200),
  CustomerCode VARCHAR(20), CustomerName VARCHAR(100), InvCustomerName VARCHAR(100), CustomerContact VARCHAR(20), ContactName VARCHAR(100),
  Foreman VARCHAR(20), ForemanName VARCHAR(100), BlockedForCredit VARCHAR(3) NOT NULL DEFAULT 'No',
  BlockedForEstimate VARCHAR(3) NOT NULL DEFAULT 'No', PromiseDate DATETIME, EffectiveDate DATETIME,
  UnitNumber VARCHAR(30), UnitNumberDesc VARCHAR(100), ModelNumber VARCHAR(30), ModelNumberDesc VARCHAR(100),
  SerialNumber VARCHAR(30), Manufacturer VARCHAR(30), ManufacturerDesc VARCHAR(100), CustMachine VARCHAR(30),
  WorkSiteAddressCode VARCHAR(20), WorkAddr1 VARCHAR(100), WorkAddr2 VARCHAR(100), WorkAptNum VARCHAR(20), WorkPost VARCHAR(20),
  WorkCity VARCHAR(50), WorkState VARCHAR(50), WorkZip VARCHAR(20), WorkCntry VARCHAR(50), WorkCounty VARCHAR(50), WorkArea VARCHAR(50),
  Latitude DOUBLE, Longitude DOUBLE, EquipLastLocUpdatedOn DATETIME,
  ContactTelephone VARCHAR(30), WarrantyEndDate DATE,
  PRIMARY KEY (Company, ServiceOrder));

-- SegmentStatus: 5 open, 15 released, 20 completed, 40 started, 50 stopped. ActualHrs: hours booked in the ERP;
-- ServicePlanningDate: next planned maintenance of the unit (UTC). Complaint, Cause, Correction, Coverage and
-- GeneralRemark: the segment's service texts (kinds 1 to 5 of the ERP's GetSetServiceText service).
CREATE TABLE ERP_ServiceSegment (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, SegmentStatus INT NOT NULL DEFAULT 5,
  BlockedForEstimate VARCHAR(3) NOT NULL DEFAULT 'No', SegmentDesc VARCHAR(200), JobCode VARCHAR(20), JobCodeDescription VARCHAR(100),
  ServiceType VARCHAR(20), ServiceTypeDesc VARCHAR(100), ComponentClass VARCHAR(20), ComponentClassDesc VARCHAR(100),
  EstimatedHrs DECIMAL(9,2) NOT NULL DEFAULT 0, TotalPartsShort INT NOT NULL DEFAULT 0, Priority INT NOT NULL DEFAULT 3,
  Skill1 VARCHAR(20), Skill2 VARCHAR(20), Skill3 VARCHAR(20), JCSkill1 VARCHAR(20), JCSkill2 VARCHAR(20), JCSkill3 VARCHAR(20),
  Complaint TEXT, Cause TEXT, Correction TEXT, Coverage TEXT,
  ActualHrs DECIMAL(9,2) NOT NULL DEFAULT 0, ServicePlanningDate DATETIME, GeneralRemark TEXT,
  PRIMARY KEY (Company, ServiceOrder, Segment));

-- Planned times are kept in UTC, as the code writes them.
CREATE TABLE ERP_ServiceAssignment (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, LineNumber INT NOT NULL,
  ServiceCenter VARCHAR(20), ServiceEngineer VARCHAR(20) NOT NULL, PlannedStart DATETIME NOT NULL, PlannedFinish DATETIME NOT NULL,
  AssignmentDuration DOUBLE, UpdateTechnicianInERP VARCHAR(10), AcceptRejectStatus VARCHAR(20),
  PRIMARY KEY (Company, ServiceOrder, LineNumber));
