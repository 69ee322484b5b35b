-- Tables of the library calls offered to callers outside the pages (JOBS.md L1-L18), besides those of the board:
-- eInfra data (eInfraDBConnectionString) and ERP data (eServiceBaanDBConnectionString), each marked below.
-- The eServiceTech table of uploaded files is in stubs/eServiceTech/eservicetech.sql.

-- eInfra: the request and response (JSON) of each call of the assignment API (AllAssignments.InsertAssignments); CreatedOn UTC.
CREATE TABLE eInfra_ApiLog (
  LogId INT NOT NULL AUTO_INCREMENT, CallSite VARCHAR(100) NOT NULL DEFAULT '', ReqData LONGTEXT, ResData LONGTEXT,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (LogId), KEY (CallSite, CreatedOn));

-- eInfra: a technician's photo (the image as text, e.g. base64), one per technician of a company; ModifiedOn UTC.
CREATE TABLE eInfra_TechnicianImage (
  Company VARCHAR(10) NOT NULL, EmpNo VARCHAR(20) NOT NULL, ServiceCenter VARCHAR(20) NOT NULL DEFAULT '', ImageData LONGTEXT NOT NULL,
  ModifiedBy VARCHAR(50) NOT NULL DEFAULT '', ModifiedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (Company, EmpNo));

-- eInfra: the (Active Directory) group names the application knows; CreatedOn UTC.
CREATE TABLE eInfra_ADGroup (
  GroupId INT NOT NULL AUTO_INCREMENT, GroupName VARCHAR(256) NOT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (GroupId), UNIQUE KEY (GroupName));

-- eInfra: the positions a technician's device reported (technician tracking), RecordedOn UTC.
CREATE TABLE eInfra_TechnicianGPS (
  GpsId INT NOT NULL AUTO_INCREMENT, Company VARCHAR(10) NOT NULL DEFAULT '', EmpNo VARCHAR(20) NOT NULL,
  Latitude DOUBLE NOT NULL, Longitude DOUBLE NOT NULL, RecordedOn DATETIME NOT NULL,
  PRIMARY KEY (GpsId), KEY (EmpNo, RecordedOn));

-- ERP: the stock of a part in a bin (BinLocation) of a warehouse: on hand, allocated to orders, on order, allocated to
-- rentals, on hold, in the part's Unit; the part's and the warehouse's descriptions ride along.
CREATE TABLE ERP_WarehouseInventory (
  Company VARCHAR(10) NOT NULL, PartCode VARCHAR(40) NOT NULL, PartDescription VARCHAR(200), WarehouseCode VARCHAR(20) NOT NULL,
  WarehouseDesc VARCHAR(100), BinLocation VARCHAR(30) NOT NULL DEFAULT '', Unit VARCHAR(10) NOT NULL DEFAULT 'ea',
  OnHand DECIMAL(14,3) NOT NULL DEFAULT 0, Allocated DECIMAL(14,3) NOT NULL DEFAULT 0, OnOrder DECIMAL(14,3) NOT NULL DEFAULT 0,
  RentalAllocated DECIMAL(14,3) NOT NULL DEFAULT 0, OnHold DECIMAL(14,3) NOT NULL DEFAULT 0,
  PRIMARY KEY (Company, PartCode, WarehouseCode, BinLocation));

-- ERP: the skills of a company (the codes in ERP_Employee.Skill1-3 and ERP_ServiceSegment.Skill1-3/JCSkill1-3).
CREATE TABLE ERP_Skill (
  Company VARCHAR(10) NOT NULL, SkillCode VARCHAR(20) NOT NULL, SkillDescription VARCHAR(100),
  PRIMARY KEY (Company, SkillCode));

-- ERP: the company's general settings of skills (e.g. SkillsFromSegment, SkillsFromJobCode: "Yes"/"No").
CREATE TABLE ERP_SkillsetGeneralSetting (
  Company VARCHAR(10) NOT NULL, SettingName VARCHAR(50) NOT NULL, SettingValue VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (Company, SettingName));

-- ERP: descriptions of the values of a code type (Code, e.g. "SegmentStatus") per culture (CultureCode "en-US";
-- '' = any culture).
CREATE TABLE ERP_MiscellaneousCode (
  Company VARCHAR(10) NOT NULL, Code VARCHAR(50) NOT NULL, CodeValue VARCHAR(50) NOT NULL, CultureCode VARCHAR(10) NOT NULL DEFAULT '',
  Description VARCHAR(200),
  PRIMARY KEY (Company, Code, CodeValue, CultureCode));

-- ERP: the service planning (maintenance plan) activity a segment comes from: activity, service event, contract (RAMP),
-- status and the planned date (UTC).
CREATE TABLE ERP_ServicePlanning (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, ActivityNo VARCHAR(20),
  ServiceEventNo VARCHAR(20), RAMPContractNo VARCHAR(20), Status VARCHAR(30), PlannedDate DATETIME,
  PRIMARY KEY (Company, ServiceOrder, Segment));

-- ERP: the tasks (labour lines) of a segment with their estimate in hours.
CREATE TABLE ERP_ServiceTask (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, TaskLine INT NOT NULL,
  TaskCode VARCHAR(20) NOT NULL, TaskDescription VARCHAR(200), EstimatedHrs DECIMAL(9,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (Company, ServiceOrder, Segment, TaskLine));
