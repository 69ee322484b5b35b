-- Stand-in of the eServiceTech database (the technicians' mobile application's data): tables and eServiceTech_* procedures
-- The mobile application itself can't be had: its devices and time logs are rows here (the sample rows are in
-- stubs/sample/erp_sample.sql). eServiceTech_CheckTaskStarted and eServiceTech_GetServiceApprovedActualExecution are
-- also called on the ERP connection; all connections point at the same database, so one procedure serves both.
-- Parameter names are the code's SQL names without "@"; inside a procedure table columns are written with their alias.

-- The device a technician registered in the mobile application (DeviceType "ios" or "android"); the latest counts.
CREATE TABLE eServiceTech_Device (
  Company VARCHAR(10) NOT NULL, EmpNo VARCHAR(20) NOT NULL, DeviceToken VARCHAR(300) NOT NULL, DeviceType VARCHAR(20) NOT NULL,
  RegisteredOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (Company, EmpNo, DeviceToken));

-- The time log of a technician's task (one assignment line of a segment) as the mobile application records it (UTC):
-- TaskStartTime when the technician started it (NULL before), TaskEndTime when stopped; TaskEstimated* the planned
-- times of the line; Approved once the foreman approved the hours (then they are booked in the ERP).
-- LineNumber 0: time booked on the segment without an assignment line. TimeZone: the device's time zone (IANA id) the
-- hours were worked in; LaborStatus: how far the ERP has processed the stopped hours as labour (1 open, 3 administered,
-- 4 in review, 5 processed).
CREATE TABLE eServiceTech_TaskTimeLog (
  TimeLogId INT NOT NULL AUTO_INCREMENT, Company VARCHAR(10) NOT NULL, ServiceCenter VARCHAR(20) NOT NULL DEFAULT '',
  ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, LineNumber INT NOT NULL DEFAULT 0, Technician VARCHAR(20) NOT NULL,
  TaskEstimatedStartTime DATETIME, TaskEstimatedEndTime DATETIME, TaskStartTime DATETIME, TaskEndTime DATETIME,
  Approved BOOLEAN NOT NULL DEFAULT FALSE, TimeZone VARCHAR(50) NOT NULL DEFAULT 'UTC', LaborStatus INT NOT NULL DEFAULT 1,
  PRIMARY KEY (TimeLogId), KEY (Company, ServiceOrder, Segment, LineNumber));

DELIMITER //
-- Whether the technician (OldServiceEngineer; any when empty) has started the task of the assignment line: the number of
-- its time logs with a start, 0 = not started. The planned times and duration are taken but not needed.
CREATE PROCEDURE eServiceTech_CheckTaskStarted_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT,
  IN LineNumber INT, IN OldServiceEngineer VARCHAR(20), IN NewServiceEngineer VARCHAR(20), IN PlannedStartTime VARCHAR(30),
  IN PlannedFinishTime VARCHAR(30), IN AssignmentDuration DOUBLE)
BEGIN
  SELECT COUNT(*) AS TaskStarted
  FROM eServiceTech_TaskTimeLog t
  WHERE t.Company = CompanyName AND t.ServiceOrder = ServiceOrder AND t.Segment = ServiceSegment AND t.LineNumber = LineNumber
    AND (TRIM(IFNULL(OldServiceEngineer, '')) = '' OR t.Technician = TRIM(OldServiceEngineer))
    AND t.TaskStartTime IS NOT NULL;
END //

-- The device the technician ResourceId registered last: DeviceToken, DeviceType (no row when none).
CREATE PROCEDURE eServiceTech_GetDeviceId_v1(IN ResourceId VARCHAR(20), IN Company VARCHAR(10))
BEGIN
  SELECT d.DeviceToken, d.DeviceType
  FROM eServiceTech_Device d
  WHERE d.Company = Company AND d.EmpNo = TRIM(ResourceId)
  ORDER BY d.RegisteredOn DESC
  LIMIT 1;
END //

-- The technicians' task executions approved by the foreman (IsApproved TRUE: booked in the ERP) or not yet, of the seven
-- days from FromDate (by planned start, else actual start) and of the service centre(s) ServiceCenter ("SC1" or
-- 'SC1','SC2'); times UTC.
CREATE PROCEDURE eServiceTech_GetTaskExecutions(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(30), IN ServiceCenter TEXT,
  IN IsApproved BOOLEAN)
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  SELECT t.ServiceOrder, t.Segment AS SOSegment, t.Technician, t.TaskStartTime, t.TaskEndTime,
         COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) AS TaskEstimatedStartTime,
         COALESCE(t.TaskEstimatedEndTime, t.TaskEndTime) AS TaskEstimatedEndTime
  FROM eServiceTech_TaskTimeLog t
  WHERE t.Company = CompanyName AND t.Approved = IsApproved AND COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) IS NOT NULL
    AND (v_From IS NULL OR (COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) >= v_From
                            AND COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) < v_From + INTERVAL 7 DAY))
    AND (TRIM(IFNULL(ServiceCenter, '')) = '' OR fn_InList(t.ServiceCenter, ServiceCenter))
  ORDER BY t.TaskEndTime, t.TimeLogId;
END //

-- The executions not yet approved.
CREATE PROCEDURE eServiceTech_GetServiceActualExecution_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(30), IN ServiceCenter TEXT)
BEGIN
  CALL eServiceTech_GetTaskExecutions(CompanyName, FromDate, ServiceCenter, FALSE);
END //

-- The executions the foreman approved (called on the ERP connection).
CREATE PROCEDURE eServiceTech_GetServiceApprovedActualExecution_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(30), IN ServiceCenter TEXT)
BEGIN
  CALL eServiceTech_GetTaskExecutions(CompanyName, FromDate, ServiceCenter, TRUE);
END //
DELIMITER ;

-- Allocation popup and reallocation board (resize of a started or stopped task).
DELIMITER //
-- Moves the time logs of the technician's task on the segment planned from PlannedStartTime to PlannedFinishTime
-- (the line's old times, UTC, "MM/dd/yyyy HH:mm:ss"; logs whose planned, else worked, times overlap them) to the new
-- planned times DefaultStartTime..DefaultEndTime. OldServiceEngineer empty: any technician.
CREATE PROCEDURE eServiceTech_UpdateTimelog_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT,
  IN OldServiceEngineer VARCHAR(20), IN PlannedStartTime VARCHAR(30), IN PlannedFinishTime VARCHAR(30), IN DefaultStartTime VARCHAR(30),
  IN DefaultEndTime VARCHAR(30))
BEGIN
  DECLARE v_OldStart DATETIME DEFAULT fn_ParseDate(PlannedStartTime);
  DECLARE v_OldEnd DATETIME DEFAULT fn_ParseDate(PlannedFinishTime);
  DECLARE v_NewStart DATETIME DEFAULT fn_ParseDate(DefaultStartTime);
  DECLARE v_NewEnd DATETIME DEFAULT fn_ParseDate(DefaultEndTime);
  UPDATE eServiceTech_TaskTimeLog t
  SET t.TaskEstimatedStartTime = COALESCE(v_NewStart, t.TaskEstimatedStartTime),
      t.TaskEstimatedEndTime = COALESCE(v_NewEnd, t.TaskEstimatedEndTime)
  WHERE t.Company = CompanyName AND t.ServiceOrder = ServiceOrder AND t.Segment = ServiceSegment
    AND (TRIM(IFNULL(OldServiceEngineer, '')) = '' OR t.Technician = TRIM(OldServiceEngineer))
    AND COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) IS NOT NULL
    AND (v_OldEnd IS NULL OR COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) < v_OldEnd)
    AND (v_OldStart IS NULL OR COALESCE(t.TaskEstimatedEndTime, t.TaskEndTime, t.TaskStartTime) > v_OldStart);
END //
DELIMITER ;

-- Library calls (JOBS.md L6 sign-off report, L17 delay notifications).
-- The files the technicians uploaded from the mobile application for a segment (FileType "signoff" for a customer's
-- sign-off, or "images", "videos", "others"); FileName is the bare file name as stored in the folder or document store,
-- DateUploaded UTC, EmployeeName the technician's name as the application knew it.
CREATE TABLE eServiceTech_UploadedFile (
  FileId INT NOT NULL AUTO_INCREMENT, Company VARCHAR(10) NOT NULL, ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL,
  FileName VARCHAR(255) NOT NULL, FileType VARCHAR(20) NOT NULL DEFAULT 'signoff', EmployeeNo VARCHAR(20) NOT NULL,
  EmployeeName VARCHAR(100), DateUploaded DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (FileId), KEY (Company, ServiceOrder, Segment));

DELIMITER //
-- The sign-off files uploaded for a segment with who uploaded them and when: FileName, DateUploaded, EmployeeNo, EmployeeName.
CREATE PROCEDURE eServiceTech_GetEmpDeatilsForSignOffReport_v1(IN Company VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment VARCHAR(10))
BEGIN
  SELECT f.Company, f.ServiceOrder, f.Segment AS ServiceOrderSegment, f.FileName, f.FileType, f.DateUploaded, f.EmployeeNo,
         COALESCE(NULLIF(f.EmployeeName, ''), f.EmployeeNo) AS EmployeeName
  FROM eServiceTech_UploadedFile f
  WHERE f.Company = Company AND f.ServiceOrder = TRIM(ServiceOrder) AND CAST(f.Segment AS CHAR) = TRIM(ServiceSegment)
    AND LOWER(f.FileType) = 'signoff'
  ORDER BY f.DateUploaded, f.FileId;
END //

-- When the technician EmpNo started his task on the segment planned StartDateTime..EndDateTime (his time logs overlapping
-- it): StartTime, the first start (UTC); no row when he has not started it.
CREATE PROCEDURE eServiceTech_CalculateDelay_v1(IN Company VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment VARCHAR(10),
  IN EmpNo VARCHAR(20), IN StartDateTime VARCHAR(40), IN EndDateTime VARCHAR(40))
BEGIN
  DECLARE v_Start DATETIME DEFAULT fn_ParseDate(StartDateTime);
  DECLARE v_End DATETIME DEFAULT fn_ParseDate(EndDateTime);
  SELECT MIN(t.TaskStartTime) AS StartTime
  FROM eServiceTech_TaskTimeLog t
  WHERE t.Company = Company AND t.ServiceOrder = TRIM(ServiceOrder) AND CAST(t.Segment AS CHAR) = TRIM(ServiceSegment)
    AND t.Technician = TRIM(EmpNo) AND t.TaskStartTime IS NOT NULL
    AND (v_End IS NULL OR COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) < v_End)
    AND (v_Start IS NULL OR COALESCE(t.TaskEstimatedEndTime, t.TaskEndTime, t.TaskStartTime) > v_Start)
  HAVING MIN(t.TaskStartTime) IS NOT NULL;
END //
DELIMITER ;
