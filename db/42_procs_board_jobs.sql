-- Procedures of the board's jobs after it is open (NewResourceAllocationCalendar_byOrder): deallocate a segment,
-- suitable technicians, map page methods, notifications and mails. The eServiceTech_* ones are in
-- stubs/eServiceTech/eservicetech.sql.
-- Parameter names are the code's SQL names without "@"; column names are the ones the code reads.
-- Inside a procedure a bare name is the parameter, so table columns are always written with their alias.
DELIMITER //

-- ERP: deletes the assignment line LineNumber of the segment (UpdateTechnicianInERP "true"/"false" is taken; the ERP
-- stand-in keeps no technician on the segment, so there is nothing more to update).
CREATE PROCEDURE eScheduler_DeleteServiceAssignment_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT,
  IN LineNumber INT, IN UpdateTechnicianInERP VARCHAR(10))
BEGIN
  DELETE a FROM ERP_ServiceAssignment a
  WHERE a.Company = CompanyName AND a.ServiceOrder = ServiceOrder AND a.Segment = ServiceSegment AND a.LineNumber = LineNumber;
END //

-- eInfra: logs what a user did with an assignment line; times as text ("MM/dd/yyyy HH:mm:ss"), the hours as text.
CREATE PROCEDURE eScheduler_InsertAssignmentLog_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN LineNumber INT, IN ServiceEngineer VARCHAR(20), IN PlannedStartTime VARCHAR(30), IN PlannedFinishTime VARCHAR(30),
  IN AssignmentDuration VARCHAR(30), IN Action VARCHAR(30), IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30))
BEGIN
  INSERT INTO eInfra_AssignmentLog (Company, ServiceCenter, ServiceOrder, Segment, LineNumber, ServiceEngineer, PlannedStart, PlannedFinish,
    AssignmentDuration, Action, CreatedBy, CreatedOn)
  VALUES (CompanyName, IFNULL(ServiceCenter, ''), ServiceOrder, ServiceSegment, LineNumber, TRIM(IFNULL(ServiceEngineer, '')),
    fn_ParseDate(PlannedStartTime), fn_ParseDate(PlannedFinishTime),
    IF(TRIM(IFNULL(AssignmentDuration, '')) REGEXP '^-?[0-9]+([.,][0-9]+)?$', CAST(REPLACE(TRIM(AssignmentDuration), ',', '.') AS DOUBLE), 0),
    Action, IFNULL(CreatedBy, ''), fn_ParseDate(CreatedOn));
END //

-- eInfra: records a push notification about a segment sent to the technician EmployeeNo.
CREATE PROCEDURE eScheduler_SavePushNotificationDetails_v1(IN EmployeeNo VARCHAR(20), IN Company VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN orderno VARCHAR(20), IN SegmentNo VARCHAR(10), IN LineNum VARCHAR(10))
BEGIN
  INSERT INTO eInfra_PushNotificationDetails (EmployeeNo, Company, ServiceCenter, OrderNo, SegmentNo, LineNum, SentOn)
  VALUES (TRIM(EmployeeNo), Company, IFNULL(ServiceCenter, ''), orderno, SegmentNo, IFNULL(LineNum, ''), UTC_TIMESTAMP());
END //

-- ERP: the skills a segment asks for: its own (sosSkill1-3) and those of its job code (JCSkill1-3); NULL when none.
CREATE PROCEDURE eScheduler_GetServiceOrderSkills_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT s.Skill1 AS sosSkill1, s.Skill2 AS sosSkill2, s.Skill3 AS sosSkill3, s.JCSkill1, s.JCSkill2, s.JCSkill3
  FROM ERP_ServiceSegment s
  WHERE s.Company = CompanyName AND s.ServiceOrder = ServiceOrder AND s.Segment = ServiceSegment;
END //

-- ERP: one segment with its order (ServiceOrderSegmentNumber = ServiceSegment): status and block as text, customer,
-- unit, job, work site, first planned start and last planned finish of its assignment lines (UTC, NULL without one),
-- promise date (UTC) and Estimated_Hrs in the company's labour unit (minutes when it rates in "min").
CREATE PROCEDURE eScheduler_GetServiceOrderSegmentDetails_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT o.ServiceOrder AS ServiceOrderNumber, s.Segment AS ServiceOrderSegmentNumber, o.ServiceOrderDesc,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         CONCAT_WS(', ', IF(o.BlockedForCredit = 'Yes', 'Blocked for credit', NULL),
                   IF(o.BlockedForEstimate = 'Yes' OR s.BlockedForEstimate = 'Yes', 'Blocked for estimate', NULL)) AS BlockedStatus,
         o.ServiceCenter AS ServiceOfficeID, o.CustomerCode, o.CustomerName, o.CustomerContact, o.ContactName, o.Foreman AS ForeMan,
         o.ForemanName, o.CustMachine AS CustomerUnit, o.UnitNumber, o.UnitNumberDesc, o.ModelNumber, o.ModelNumberDesc, o.SerialNumber,
         s.ComponentClass, s.ComponentClassDesc, o.Manufacturer, o.ManufacturerDesc, s.JobCode, s.JobCodeDescription, s.ServiceType,
         s.ServiceTypeDesc, o.WorkSiteAddressCode,
         CONCAT_WS(', ', NULLIF(o.WorkAddr1, ''), NULLIF(o.WorkAddr2, ''), NULLIF(o.WorkCity, '')) AS WorkSiteAddress,
         o.WorkCity AS Location, s.SegmentDesc, asg.StartTime, asg.EndTime,
         o.UnitNumber AS SerializeCode, o.UnitNumberDesc AS SerializeName, o.SerialNumber AS SerialNo, o.PromiseDate,
         s.Complaint, s.Cause, s.Correction, s.Coverage, s.Priority AS ProblemPriority,
         o.WorkAddr1, o.WorkAddr2, o.WorkAptNum, o.WorkCity, o.WorkPost, o.WorkState, o.WorkZip, o.WorkCntry, o.WorkCounty, o.WorkArea,
         CAST(IF(LOWER(IFNULL(c.LaborRateTimeUnit, 'hrs')) = 'min', ROUND(s.EstimatedHrs * 60), s.EstimatedHrs) AS DOUBLE) AS Estimated_Hrs
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  LEFT JOIN ERP_Company c ON c.Company = s.Company
  LEFT JOIN (SELECT a.Segment, MIN(a.PlannedStart) AS StartTime, MAX(a.PlannedFinish) AS EndTime
             FROM ERP_ServiceAssignment a
             WHERE a.Company = CompanyName AND a.ServiceOrder = ServiceOrder
             GROUP BY a.Segment) asg ON asg.Segment = s.Segment
  WHERE s.Company = CompanyName AND s.ServiceOrder = ServiceOrder AND s.Segment = ServiceSegment;
END //

-- ERP: as eScheduler_GetServiceOrderSegmentDetails_v1 (without Estimated_Hrs) for a mail, plus StartDate/EndDate of the
-- assignment line LineNumber (UTC; NULL when the line is not, or no longer, there).
CREATE PROCEDURE eScheduler_GetServiceOrderSegmentDetailsForMail_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN LineNumber VARCHAR(10))
BEGIN
  DECLARE v_Line INT DEFAULT IF(TRIM(IFNULL(LineNumber, '')) REGEXP '^[0-9]+$', CAST(TRIM(LineNumber) AS INT), NULL);
  SELECT o.ServiceOrder AS ServiceOrderNumber, s.Segment AS ServiceOrderSegmentNumber, o.ServiceOrderDesc,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         CONCAT_WS(', ', IF(o.BlockedForCredit = 'Yes', 'Blocked for credit', NULL),
                   IF(o.BlockedForEstimate = 'Yes' OR s.BlockedForEstimate = 'Yes', 'Blocked for estimate', NULL)) AS BlockedStatus,
         o.ServiceCenter AS ServiceOfficeID, o.CustomerCode, o.CustomerName, o.CustomerContact, o.ContactName, o.Foreman AS ForeMan,
         o.ForemanName, o.CustMachine AS CustomerUnit, o.UnitNumber, o.UnitNumberDesc, o.ModelNumber, o.ModelNumberDesc, o.SerialNumber,
         s.ComponentClass, s.ComponentClassDesc, o.Manufacturer, o.ManufacturerDesc, s.JobCode, s.JobCodeDescription, s.ServiceType,
         s.ServiceTypeDesc, o.WorkSiteAddressCode,
         CONCAT_WS(', ', NULLIF(o.WorkAddr1, ''), NULLIF(o.WorkAddr2, ''), NULLIF(o.WorkCity, '')) AS WorkSiteAddress,
         o.WorkCity AS Location, s.SegmentDesc, asg.StartTime, asg.EndTime,
         o.UnitNumber AS SerializeCode, o.UnitNumberDesc AS SerializeName, o.SerialNumber AS SerialNo, o.PromiseDate,
         s.Complaint, s.Cause, s.Correction, s.Coverage, s.Priority AS ProblemPriority,
         o.WorkAddr1, o.WorkAddr2, o.WorkAptNum, o.WorkCity, o.WorkPost, o.WorkState, o.WorkZip, o.WorkCntry, o.WorkCounty, o.WorkArea,
         l.PlannedStart AS StartDate, l.PlannedFinish AS EndDate
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  LEFT JOIN (SELECT a.Segment, MIN(a.PlannedStart) AS StartTime, MAX(a.PlannedFinish) AS EndTime
             FROM ERP_ServiceAssignment a
             WHERE a.Company = CompanyName AND a.ServiceOrder = ServiceOrder
             GROUP BY a.Segment) asg ON asg.Segment = s.Segment
  LEFT JOIN ERP_ServiceAssignment l ON l.Company = s.Company AND l.ServiceOrder = s.ServiceOrder AND l.Segment = s.Segment
        AND l.LineNumber = v_Line
  WHERE s.Company = CompanyName AND s.ServiceOrder = ServiceOrder AND s.Segment = ServiceSegment;
END //

-- ERP: the segments of the list ServiceOrder ('1001:1','1002:1', order:segment) for the map: status as text, customer,
-- foreman, first planned start and last planned finish (UTC, NULL when not planned), work site, Scheduled_Hours (the
-- assignment lines' hours) and Actual_Hours (booked).
CREATE PROCEDURE eScheduler_GetServiceOrderSegmentDetails_MapView_v1(IN CompanyName VARCHAR(10), IN ServiceOrder TEXT)
BEGIN
  SELECT o.ServiceOrder AS ServiceOrderNumber, s.Segment AS ServiceOrderSegmentNumber,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         o.CustomerCode, o.CustomerName, o.Foreman AS ForeMan, o.ForemanName, asg.StartTime, asg.EndTime,
         o.WorkAddr1, o.WorkAddr2, o.WorkAptNum, o.WorkCity, o.WorkPost, o.WorkState, o.WorkZip, o.WorkCntry, o.WorkCounty, o.WorkArea,
         CAST(IFNULL(asg.Hours, 0) AS DOUBLE) AS Scheduled_Hours, CAST(s.ActualHrs AS DOUBLE) AS Actual_Hours,
         o.Latitude, o.Longitude
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  LEFT JOIN (SELECT a.ServiceOrder, a.Segment, MIN(a.PlannedStart) AS StartTime, MAX(a.PlannedFinish) AS EndTime,
                    SUM(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60)) AS Hours
             FROM ERP_ServiceAssignment a
             WHERE a.Company = CompanyName
             GROUP BY a.ServiceOrder, a.Segment) asg ON asg.ServiceOrder = s.ServiceOrder AND asg.Segment = s.Segment
  WHERE s.Company = CompanyName AND fn_InList(CONCAT(s.ServiceOrder, ':', s.Segment), ServiceOrder)
  ORDER BY s.ServiceOrder, s.Segment;
END //

-- ERP: where the units of the list UnitNumber ("U1,U2" or 'U1','U2') were last seen (the location on their most
-- recently updated order; units without one are left out): Latitude, Logitude (sic), EquipmentAddress (work site,
-- zip-state-city-street when IsJapanAddressFormat is "true"), LastUpdatedDate (UTC), customer unit, serial, model.
CREATE PROCEDURE eScheduler_GetEquipmentLocation_v1(IN CompanyName VARCHAR(10), IN UnitNumber TEXT, IN IsJapanAddressFormat VARCHAR(10))
BEGIN
  SELECT u.UnitNumber, u.Latitude, u.Longitude AS Logitude, u.EquipmentAddress, u.LastUpdatedDate, u.CustMachine, u.SerialNo,
         u.Model, u.ModelDesc
  FROM (SELECT o.UnitNumber AS UnitNumber, o.Latitude AS Latitude, o.Longitude AS Longitude,
               IF(LOWER(IFNULL(IsJapanAddressFormat, '')) = 'true',
                  CONCAT_WS(', ', NULLIF(o.WorkZip, ''), NULLIF(o.WorkState, ''), NULLIF(o.WorkCity, ''), NULLIF(o.WorkAddr1, '')),
                  CONCAT_WS(', ', NULLIF(o.WorkAddr1, ''), NULLIF(o.WorkAddr2, ''), NULLIF(o.WorkAptNum, ''), NULLIF(o.WorkCity, ''),
                            NULLIF(o.WorkState, ''), NULLIF(o.WorkZip, ''), NULLIF(o.WorkCntry, ''))) AS EquipmentAddress,
               o.EquipLastLocUpdatedOn AS LastUpdatedDate, o.CustMachine AS CustMachine, o.SerialNumber AS SerialNo,
               o.ModelNumber AS Model, o.ModelNumberDesc AS ModelDesc,
               ROW_NUMBER() OVER (PARTITION BY o.UnitNumber ORDER BY o.EquipLastLocUpdatedOn DESC, o.ServiceOrder DESC) AS RowNo
        FROM ERP_ServiceOrder o
        WHERE o.Company = CompanyName AND IFNULL(o.UnitNumber, '') <> '' AND fn_InList(o.UnitNumber, UnitNumber)
          AND o.Latitude IS NOT NULL AND o.Longitude IS NOT NULL) u
  WHERE u.RowNo = 1
  ORDER BY u.UnitNumber;
END //

-- ERP: the address of the service centre ServiceCenter (code, quotes allowed).
CREATE PROCEDURE eScheduler_GetDepartmentAddress_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(50))
BEGIN
  SELECT c.DeptAddr1, c.DeptAddr2, c.DeptAptNum, c.DeptPost, c.DeptCity, c.DeptState, c.DeptZip, c.DeptCntry, c.WorkCounty, c.WorkArea
  FROM ERP_ServiceCenter c
  WHERE c.Company = CompanyName AND c.ServiceCenterID = TRIM(REPLACE(ServiceCenter, '''', ''));
END //

-- ERP: the last known location (UTC time) of the technicians of the list EmployeeList ('T1','T2'); technicians without
-- a location are left out.
CREATE PROCEDURE eScheduler_GetEmployeeLocations_v1(IN CompanyName VARCHAR(10), IN EmployeeList TEXT)
BEGIN
  SELECT e.EmpNo AS EmployeeCode, e.Latitude, e.Longitude, e.LocationModifiedOn AS ModifiedOn
  FROM ERP_Employee e
  WHERE e.Company = CompanyName AND fn_InList(e.EmpNo, EmployeeList) AND e.Latitude IS NOT NULL AND e.Longitude IS NOT NULL
  ORDER BY e.EmpNo;
END //

-- ERP: for the map, the technicians of the list EmpNo... (EmployeeList 'T1','T2') with service centre and foreman
-- (first result), and their assignment lines not finished before today (UTC) with order, customer and work site (second).
CREATE PROCEDURE eScheduler_GetServiceEmployeeDetails_MapView_v1(IN CompanyName VARCHAR(10), IN EmployeeList TEXT)
BEGIN
  SELECT e.EmpNo, e.EmployeeName1, e.EmployeeName2, e.ServiceCenter, c.ServiceCenterDesc, e.Foreman,
         COALESCE(f.EmployeeName1, (SELECT MAX(x.ForemanName) FROM ERP_ServiceOrder x WHERE x.Company = e.Company AND x.Foreman = e.Foreman),
                  e.Foreman) AS ForemanName
  FROM ERP_Employee e
  LEFT JOIN ERP_ServiceCenter c ON c.Company = e.Company AND c.ServiceCenterID = e.ServiceCenter
  LEFT JOIN ERP_Employee f ON f.Company = e.Company AND f.EmpNo = e.Foreman
  WHERE e.Company = CompanyName AND fn_InList(e.EmpNo, EmployeeList)
  ORDER BY e.EmpNo;

  SELECT a.ServiceEngineer AS EmpNo, a.ServiceOrder AS ServiceOrderNo, a.Segment AS ServiceSegmentNo, a.PlannedStart AS PlanStartTime,
         a.PlannedFinish AS PlanFinishTime, o.CustomerName,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         o.WorkAddr1, o.WorkAptNum, o.WorkCounty, o.WorkCity, o.WorkState, o.WorkZip, o.WorkCntry, o.WorkArea
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  WHERE a.Company = CompanyName AND fn_InList(a.ServiceEngineer, EmployeeList) AND a.PlannedFinish >= UTC_DATE()
  ORDER BY a.ServiceEngineer, a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- ERP: stores where the technician EmpNo is now (and when, UTC).
CREATE PROCEDURE eScheduler_InsertServiceEmployeeDetails_MapView_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20), IN Latitude DOUBLE,
  IN Longitude DOUBLE)
BEGIN
  UPDATE ERP_Employee e SET e.Latitude = Latitude, e.Longitude = Longitude, e.LocationModifiedOn = UTC_TIMESTAMP()
  WHERE e.Company = CompanyName AND e.EmpNo = TRIM(EmpNo);
END //

-- ERP: name and mail address of the technician EmpNo (for the mails about assignments).
CREATE PROCEDURE eScheduler_GetTechicianContact_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20))
BEGIN
  SELECT e.EmpNo, COALESCE(NULLIF(TRIM(e.EmployeeName2), ''), e.EmployeeName1) AS EmployeeName, e.EmailId, e.Telephone
  FROM ERP_Employee e
  WHERE e.Company = CompanyName AND e.EmpNo = TRIM(EmpNo);
END //

-- eInfra: the company's notifications of the service centres ServiceCenter ('A','B') for the user EmployeeName:
-- first result TotalCount (all that match), second the newest `Count` of them (0 = all). IsRead "0" gives those the
-- user has not read, "1" those read, anything else all; Days > 0 keeps those of the last Days days; SearchText
-- (empty = any) is looked for in order, segment, technician and message.
CREATE PROCEDURE eScheduler_GetAll_OR_Filter_Notification_v1(IN EmployeeName VARCHAR(50), IN Company VARCHAR(10), IN ServiceCenter TEXT,
  IN `Count` INT, IN IsRead VARCHAR(5), IN `Days` INT, IN SearchText VARCHAR(200))
BEGIN
  DECLARE v_User VARCHAR(50) DEFAULT REPLACE(TRIM(IFNULL(EmployeeName, '')), '''''', '''');
  DECLARE v_Search VARCHAR(200) DEFAULT TRIM(IFNULL(SearchText, ''));
  DECLARE v_Limit INT DEFAULT IF(IFNULL(`Count`, 0) > 0, `Count`, 2147483647);

  DROP TEMPORARY TABLE IF EXISTS tmp_Notifications;
  CREATE TEMPORARY TABLE tmp_Notifications AS
  SELECT n.NotificationID, n.Company, n.ServiceCenter, n.SONo, n.SOSNo, n.OtherLineNo, n.TechnicianCode, n.ForemanUser,
         n.EstimatedStartTime, n.EstimatedEndTime, n.MessageCode, n.NotificationMessage, n.CreationDate,
         (n.IsRead OR EXISTS (SELECT 1 FROM eInfra_NotificationRead r WHERE r.NotificationID = n.NotificationID
                               AND r.UserName IN (v_User, REPLACE(v_User, '''', '''''')))) AS IsRead
  FROM eInfra_Notification n
  WHERE n.Company = Company AND fn_InList(n.ServiceCenter, ServiceCenter)
    AND (IFNULL(`Days`, 0) <= 0 OR n.CreationDate >= UTC_TIMESTAMP() - INTERVAL `Days` DAY)
    AND (v_Search = '' OR n.SONo LIKE CONCAT('%', v_Search, '%') OR CONCAT(n.SONo, '-', n.SOSNo) LIKE CONCAT('%', v_Search, '%')
         OR n.TechnicianCode LIKE CONCAT('%', v_Search, '%') OR n.NotificationMessage LIKE CONCAT('%', v_Search, '%'));
  IF TRIM(IFNULL(IsRead, '')) IN ('0', '1') THEN
    DELETE t FROM tmp_Notifications t WHERE t.IsRead <> (TRIM(IsRead) = '1');
  END IF;

  SELECT COUNT(*) AS TotalCount FROM tmp_Notifications;
  SELECT t.* FROM tmp_Notifications t ORDER BY t.CreationDate DESC, t.NotificationID DESC LIMIT v_Limit;
  DROP TEMPORARY TABLE IF EXISTS tmp_Notifications;
END //

-- eInfra: marks the notification(s) NotificationID ("7" or "7,8") of the company's service centres ServiceCenter
-- ('A','B'; empty = any) read by the user EmployeeName.
CREATE PROCEDURE eScheduler_UpdateNotificationForUser_v1(IN NotificationID VARCHAR(500), IN EmployeeName VARCHAR(50), IN Company VARCHAR(10),
  IN ServiceCenter TEXT)
BEGIN
  INSERT IGNORE INTO eInfra_NotificationRead (NotificationID, UserName, ReadOn)
  SELECT n.NotificationID, TRIM(EmployeeName), UTC_TIMESTAMP()
  FROM eInfra_Notification n
  WHERE fn_InList(n.NotificationID, NotificationID) AND n.Company = Company
    AND (TRIM(IFNULL(ServiceCenter, '')) = '' OR fn_InList(n.ServiceCenter, ServiceCenter));
END //
DELIMITER ;
