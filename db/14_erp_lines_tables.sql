-- Tables of the ERP (eServiceBaanDBConnectionString) behind its SOAP services and the unit warranty lookup: the
-- warehouses, the parts, labour and other-cost lines of the order segments, the labour entries the ERP received, and
-- the warranties of the units. The ERP's SOAP services are played by the stand-in stubs/erp/ (which reads and writes
-- these tables); the texts of a segment are the columns Complaint, Cause, Correction, Coverage, GeneralRemark of
-- ERP_ServiceSegment (db/10_erp_tables.sql).

CREATE TABLE ERP_Warehouse (
  Company VARCHAR(10) NOT NULL, Warehouse VARCHAR(20) NOT NULL, WarehouseDesc VARCHAR(100),
  PRIMARY KEY (Company, Warehouse));

-- A part of a segment: EstimatedQty asked for, DeliveredQty handed out to the segment, BackOrderedQty the part of the
-- rest not in stock, expected at PlannedReceiptDate (UTC; NULL when nothing is back-ordered). DeliveryType: how it
-- reaches the job ("Warehouse", "Direct delivery"). SalesPrice per unit, CorePrice the core charge per unit,
-- TaxPercent the tax rate of the line.
CREATE TABLE ERP_ServicePartLine (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, LineNo INT NOT NULL,
  PartCode VARCHAR(30) NOT NULL, PartDescription VARCHAR(100), Warehouse VARCHAR(20), DeliveryType VARCHAR(30),
  EstimatedQty DECIMAL(12,3) NOT NULL DEFAULT 0, DeliveredQty DECIMAL(12,3) NOT NULL DEFAULT 0,
  BackOrderedQty DECIMAL(12,3) NOT NULL DEFAULT 0, PlannedReceiptDate DATETIME,
  SalesPrice DECIMAL(12,2) NOT NULL DEFAULT 0, CorePrice DECIMAL(12,2) NOT NULL DEFAULT 0, TaxPercent DECIMAL(5,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (Company, ServiceOrder, Segment, LineNo));

-- Labour booked on a segment (approved hours): the task (job code), the technician, the day worked, the hours and the
-- hourly sales rate of the labour type (REG regular, OT overtime).
CREATE TABLE ERP_ServiceLaborLine (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, LineNo INT NOT NULL,
  TaskCode VARCHAR(20) NOT NULL, Description VARCHAR(100), HourlyLaborType VARCHAR(10) NOT NULL DEFAULT 'REG',
  Employee VARCHAR(20) NOT NULL, WorkDate DATE NOT NULL, ActualHours DECIMAL(9,2) NOT NULL DEFAULT 0,
  SalesRate DECIMAL(12,2) NOT NULL DEFAULT 0, TaxPercent DECIMAL(5,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (Company, ServiceOrder, Segment, LineNo));

-- Other costs of a segment (travel, shop supplies, outside work): quantity estimated and used, sales price per unit.
CREATE TABLE ERP_ServiceOtherLine (
  Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, LineNo INT NOT NULL,
  CostComponent VARCHAR(20) NOT NULL, Description VARCHAR(100), EstimatedQty DECIMAL(12,3) NOT NULL DEFAULT 0,
  ActualQty DECIMAL(12,3) NOT NULL DEFAULT 0, SalesPrice DECIMAL(12,2) NOT NULL DEFAULT 0, TaxPercent DECIMAL(5,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (Company, ServiceOrder, Segment, LineNo));

-- The labour entries the ERP received (AddEditDelete.addEditDeleteLaborEntry), one row a line as received:
-- ActionFlag of the request block and ActionFlagLine of the line (1 add, 2 edit: the entries so far of the same
-- Sequence, the technician's time log, are replaced, Superseded, by the lines that follow). Times are the technician's
-- local times in TimeZone as sent ("dd-MM-yyyy HH:mm:00"); ScheduledStart/End the new planned window; Hours and
-- RoundedHours worked, EstimatedHours of the segment. ReceivedOn UTC.
CREATE TABLE ERP_LaborEntry (
  EntryId INT NOT NULL AUTO_INCREMENT, Company VARCHAR(10) NOT NULL, ActionFlag VARCHAR(5) NOT NULL, ActionFlagLine VARCHAR(5) NOT NULL,
  Sequence VARCHAR(20) NOT NULL DEFAULT '', EServiceTechRef VARCHAR(30) NOT NULL DEFAULT '', EditedReason VARCHAR(200) NOT NULL DEFAULT '',
  ServiceOrder VARCHAR(20) NOT NULL DEFAULT '', Segment INT, LineNumber INT, Employee VARCHAR(20) NOT NULL DEFAULT '',
  EmployeeForeman VARCHAR(20) NOT NULL DEFAULT '', OrderForeman VARCHAR(20) NOT NULL DEFAULT '', ComponentCode VARCHAR(20) NOT NULL DEFAULT '',
  Task VARCHAR(20) NOT NULL DEFAULT '', HourlyLaborType VARCHAR(10) NOT NULL DEFAULT '', Department VARCHAR(20) NOT NULL DEFAULT '',
  Shift VARCHAR(30) NOT NULL DEFAULT '', WorkDate DATETIME, StartTime DATETIME, EndTime DATETIME, RoundedStartTime DATETIME,
  RoundedEndTime DATETIME, ScheduledStartTime DATETIME, ScheduledEndTime DATETIME, Hours DECIMAL(9,2), RoundedHours DECIMAL(9,2),
  EstimatedHours DECIMAL(9,2), TimeZone VARCHAR(50) NOT NULL DEFAULT '', TimeLoginID VARCHAR(30) NOT NULL DEFAULT '',
  Source VARCHAR(50) NOT NULL DEFAULT '', CreatedBy VARCHAR(20) NOT NULL DEFAULT '',
  Superseded BOOLEAN NOT NULL DEFAULT FALSE, SupersededOn DATETIME, ReceivedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (EntryId), KEY (Company, Sequence), KEY (Company, ServiceOrder, Segment));

-- The warranties of a unit: a certificate of a warranty code, for the whole unit (ComponentClass NULL) or for one
-- component class, from StartDate to EndDate and from StartReading to EndReading of the unit's meter (hours).
CREATE TABLE ERP_UnitWarranty (
  Company VARCHAR(10) NOT NULL, UnitNumber VARCHAR(30) NOT NULL, WarrantyCerNo VARCHAR(30) NOT NULL, WarrantyCode VARCHAR(20) NOT NULL,
  Description VARCHAR(100), ComponentClass VARCHAR(20), StartDate DATE NOT NULL, EndDate DATE NOT NULL,
  StartReading DECIMAL(12,2) NOT NULL DEFAULT 0, EndReading DECIMAL(12,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (Company, UnitNumber, WarrantyCerNo));
