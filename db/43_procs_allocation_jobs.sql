-- Procedures of the allocation popup (eScheduler_Allocation1, Allocation.aspx) and the reallocation board
-- (eScheduler_Reallocation1, Reallocation.aspx): the technician, his week and the board's day of assignments, holidays,
-- and the writes of Save (allocate, reallocate, resize with the labour of a stopped task). eServiceTech_UpdateTimelog is
-- in stubs/eServiceTech/eservicetech.sql.
-- Parameter names are the code's SQL names without "@"; column names are the ones the code reads.
-- Inside a procedure a bare name is the parameter, so table columns are always written with their alias.
-- Planned times are UTC; the code sends them as text (en-US DateTime.ToString() or "MM/dd/yyyy HH:mm:ss").
DELIMITER //

-- ERP: the technician EmpNo (EmployeeName1 is the name the popup shows).
CREATE PROCEDURE eScheduler_GetServiceEmployeeDetails_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20))
BEGIN
  SELECT e.EmpNo, e.EmployeeName1, e.EmployeeName2, e.FirstName, e.LastName, e.ServiceCenter, c.ServiceCenterDesc, e.Foreman,
         e.EmailId, e.Telephone, e.Skill1, e.Skill2, e.Skill3
  FROM ERP_Employee e
  LEFT JOIN ERP_ServiceCenter c ON c.Company = e.Company AND c.ServiceCenterID = e.ServiceCenter
  WHERE e.Company = CompanyName AND e.EmpNo = TRIM(EmpNo);
END //

-- ERP: the assignment lines of the technician EmpNo in the week from FromDate (a day before to a day after, for the
-- user's time zone), one row a line: times UTC, Service_Center_Code the technician's centre, order, segment, status of the
-- line (AcceptRejectStatus, "10" when not yet actioned), parts short, customer, contact, unit.
CREATE PROCEDURE eScheduler_GetEmpSegmentAssigmentsForWeek_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(30), IN EmpNo VARCHAR(20))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  IF v_From IS NULL THEN SET v_From = UTC_DATE(); END IF;
  SELECT a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime, e.ServiceCenter AS Service_Center_Code,
         a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number,
         a.ServiceEngineer AS Resource_ID, e.EmployeeName1 AS Resource_Name,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus, COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10') AS AcceptRejectStatus,
         s.TotalPartsShort AS Total_Parts_Short, o.CustomerName,
         TRIM(SUBSTRING_INDEX(o.ContactName, ' ', 1)) AS FirstName,
         IF(LOCATE(' ', TRIM(o.ContactName)) > 0, TRIM(SUBSTRING(TRIM(o.ContactName), LOCATE(' ', TRIM(o.ContactName)) + 1)), '') AS LastName,
         o.ContactTelephone AS Telephone, s.JobCode, s.JobCodeDescription, o.CustMachine AS CustMach, o.UnitNumber,
         o.ModelNumber, o.ModelNumberDesc AS ModelNoDesc, o.SerialNumber AS SerialNo
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  WHERE a.Company = CompanyName AND a.ServiceEngineer = TRIM(EmpNo)
    AND a.PlannedStart < v_From + INTERVAL 8 DAY AND a.PlannedFinish > v_From - INTERVAL 1 DAY
  ORDER BY a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- ERP: one page (iPageIndex from 1, iPageSize technicians; 0 = all) of the technicians of the service centres
-- ServiceCenter ('A','B'; NULL or "ALL" = all), filtered by foreman, skills (SkillCode 'S1','S2': any), name or code
-- (TechnicianName), no leave in the availability dates, and by Mechanic1/Mechanic2 (name or code contains either; quotes
-- come doubled), sorted by name; one row a technician and assignment line of the day of 24 hours from FromDate (UTC),
-- start_datetime NULL when he has none. TotalCount = technicians; StartTime/EndTime the shift ("HHmm"), Weekly_Off the
-- days off ("*Saturday*Sunday").
CREATE PROCEDURE eScheduler_GetDailySegmentAssigmentsForForeman_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT, IN FromDate VARCHAR(30),
  IN ForemanName VARCHAR(100), IN SkillCode TEXT, IN TechnicianName VARCHAR(100), IN Mechanic1 VARCHAR(100), IN Mechanic2 VARCHAR(100),
  IN AvailabilityFromDate VARCHAR(30), IN AvailabilityToDate VARCHAR(30), IN iPageIndex INT, IN iPageSize INT)
BEGIN
  DECLARE v_From DATETIME DEFAULT fn_ParseDate(FromDate);
  DECLARE v_Page INT DEFAULT GREATEST(IFNULL(iPageIndex, 1), 1);
  DECLARE v_Size INT DEFAULT IFNULL(iPageSize, 0);
  DECLARE v_Mech1 VARCHAR(100) DEFAULT REPLACE(TRIM(IFNULL(Mechanic1, '')), '''''', '''');
  DECLARE v_Mech2 VARCHAR(100) DEFAULT REPLACE(TRIM(IFNULL(Mechanic2, '')), '''''', '''');
  DECLARE v_AvailFrom DATE DEFAULT DATE(fn_ParseDate(AvailabilityFromDate));
  DECLARE v_AvailTo DATE DEFAULT DATE(fn_ParseDate(AvailabilityToDate));
  DECLARE v_Total INT DEFAULT 0;

  IF v_From IS NULL THEN SET v_From = UTC_DATE(); END IF;
  IF v_AvailTo IS NULL THEN SET v_AvailTo = v_AvailFrom; END IF;

  DROP TEMPORARY TABLE IF EXISTS tmp_DailyTechs;
  CREATE TEMPORARY TABLE tmp_DailyTechs AS
  SELECT e.EmpNo AS EmpNo, e.EmployeeName1 AS EmployeeName1, e.ServiceCenter AS ServiceCenter,
         IFNULL(TIME_FORMAT(h.ShiftStart, '%H%i'), '') AS StartTime, IFNULL(TIME_FORMAT(h.ShiftEnd, '%H%i'), '') AS EndTime,
         IFNULL(h.ShiftName, '') AS ShiftName,
         IF(TRIM(BOTH '~' FROM IFNULL(h.WeekOff, '')) = '', '', CONCAT('*', REPLACE(TRIM(BOTH '~' FROM h.WeekOff), '~', '*'))) AS Weekly_Off,
         ROW_NUMBER() OVER (ORDER BY IFNULL(e.EmployeeName1, e.EmpNo), e.EmpNo) AS RowNo
  FROM ERP_Employee e
  LEFT JOIN ERP_EmployeeShift h ON h.Company = e.Company AND h.EmpNo = e.EmpNo
  WHERE e.Company = CompanyName
    AND (TRIM(IFNULL(ServiceCenter, '')) IN ('', 'ALL') OR fn_InList(e.ServiceCenter, ServiceCenter))
    AND ((v_Mech1 = '' AND v_Mech2 = '')
         OR (v_Mech1 <> '' AND (e.EmployeeName1 LIKE CONCAT('%', v_Mech1, '%') OR e.EmpNo LIKE CONCAT('%', v_Mech1, '%')))
         OR (v_Mech2 <> '' AND (e.EmployeeName1 LIKE CONCAT('%', v_Mech2, '%') OR e.EmpNo LIKE CONCAT('%', v_Mech2, '%'))))
    AND (IFNULL(ForemanName, '') = '' OR e.Foreman = ForemanName
         OR EXISTS (SELECT 1 FROM ERP_Employee f WHERE f.Company = e.Company AND f.EmpNo = e.Foreman
                    AND f.EmployeeName1 LIKE CONCAT('%', ForemanName, '%')))
    AND (IFNULL(SkillCode, '') = '' OR fn_InList(e.Skill1, SkillCode) OR fn_InList(e.Skill2, SkillCode) OR fn_InList(e.Skill3, SkillCode))
    AND (IFNULL(TechnicianName, '') = '' OR e.EmployeeName1 LIKE CONCAT('%', TechnicianName, '%') OR e.EmpNo LIKE CONCAT('%', TechnicianName, '%'))
    AND (v_AvailFrom IS NULL OR NOT EXISTS (SELECT 1 FROM eInfra_EmployeeHoliday l WHERE l.Organisation_ID = e.Company
         AND l.Employee_ID = e.EmpNo AND l.Holiday_FromDate <= v_AvailTo AND l.Holiday_ToDate >= v_AvailFrom));
  SET v_Total = (SELECT COUNT(*) FROM tmp_DailyTechs);

  SELECT v_Total AS TotalCount, t.EmpNo AS Resource_ID, t.EmployeeName1 AS Resource_Name, t.ServiceCenter AS Service_Center_Code,
         t.StartTime AS StartTime, t.EndTime AS EndTime, t.ShiftName AS ShiftName, t.Weekly_Off AS Weekly_Off,
         a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus, IF(a.ServiceOrder IS NULL, NULL, COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10')) AS AcceptRejectStatus,
         s.TotalPartsShort AS Total_Parts_Short, o.CustomerName AS CustomerName,
         TRIM(SUBSTRING_INDEX(o.ContactName, ' ', 1)) AS FirstName,
         IF(LOCATE(' ', TRIM(o.ContactName)) > 0, TRIM(SUBSTRING(TRIM(o.ContactName), LOCATE(' ', TRIM(o.ContactName)) + 1)), '') AS LastName,
         o.ContactTelephone AS Telephone, s.JobCode AS JobCode, s.JobCodeDescription AS JobCodeDescription,
         o.CustMachine AS CustMach, o.UnitNumber AS UnitNumber, o.ModelNumber AS ModelNumber, o.ModelNumberDesc AS ModelNoDesc,
         o.SerialNumber AS SerialNo
  FROM tmp_DailyTechs t
  LEFT JOIN ERP_ServiceAssignment a ON a.Company = CompanyName AND a.ServiceEngineer = t.EmpNo
        AND a.PlannedStart < v_From + INTERVAL 1 DAY AND a.PlannedFinish > v_From
  LEFT JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  LEFT JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  WHERE v_Size <= 0 OR t.RowNo BETWEEN (v_Page - 1) * v_Size + 1 AND v_Page * v_Size
  ORDER BY t.RowNo, a.PlannedStart, a.ServiceOrder, a.LineNumber;

  DROP TEMPORARY TABLE IF EXISTS tmp_DailyTechs;
END //

-- ERP: as eScheduler_GetDailySegmentAssigmentsForForeman_v1 without the foreman, skill, name and availability filters.
CREATE PROCEDURE eScheduler_GetDailySegmentAssigments_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT, IN FromDate VARCHAR(30),
  IN Mechanic1 VARCHAR(100), IN Mechanic2 VARCHAR(100), IN iPageIndex INT, IN iPageSize INT)
BEGIN
  CALL eScheduler_GetDailySegmentAssigmentsForForeman_v1(CompanyName, ServiceCenter, FromDate, '', '', '', Mechanic1, Mechanic2, '', '',
    iPageIndex, iPageSize);
END //

-- eInfra: the leave of the employee Employee_ID (all the organisation's employees when it is empty) that meets the dates
-- Holiday_FromDate..Holiday_ToDate; dates as text "MM/dd/yyyy" (the reallocation board reads them as strings).
CREATE PROCEDURE eScheduler_GetEmpWeekHoliday_v1(IN Organisation_ID VARCHAR(10), IN Holiday_FromDate VARCHAR(30), IN Holiday_ToDate VARCHAR(30),
  IN Employee_ID VARCHAR(20))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(Holiday_FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(Holiday_ToDate));
  SELECT h.Holiday_ID, h.Organisation_ID, h.Employee_ID, DATE_FORMAT(h.Holiday_FromDate, '%m/%d/%Y') AS Holiday_FromDate,
         DATE_FORMAT(h.Holiday_ToDate, '%m/%d/%Y') AS Holiday_ToDate
  FROM eInfra_EmployeeHoliday h
  WHERE h.Organisation_ID = Organisation_ID AND (TRIM(Employee_ID) = '' OR h.Employee_ID = TRIM(Employee_ID))
    AND (v_To IS NULL OR h.Holiday_FromDate <= v_To) AND (v_From IS NULL OR h.Holiday_ToDate >= v_From)
  ORDER BY h.Holiday_FromDate;
END //

-- eInfra: all leave of the organisation's employees; Holiday_FromDate/Holiday_ToDate are dates (DataTable.Select compares
-- them with #MM/dd/yyyy#).
CREATE PROCEDURE eScheduler_GetAllEmpHolidays_v1(IN Organisation_ID VARCHAR(10))
BEGIN
  SELECT h.Holiday_ID, h.Organisation_ID, h.Employee_ID, e.EmployeeName1 AS EmployeeName, h.Holiday_FromDate, h.Holiday_ToDate
  FROM eInfra_EmployeeHoliday h
  LEFT JOIN ERP_Employee e ON e.Company = h.Organisation_ID AND e.EmpNo = h.Employee_ID
  WHERE h.Organisation_ID = Organisation_ID
  ORDER BY h.Employee_ID, h.Holiday_FromDate;
END //

-- eInfra: the organisation's holidays in the year Year, in this column order (read by position too): Holiday_ID,
-- HolidayName, HolidayDate (a date), ServiceCenter (comma separated codes), Organisation_ID.
CREATE PROCEDURE eScheduler_GetAllHolidaysByYear_v1(IN Organisation_ID VARCHAR(10), IN `Year` INT)
BEGIN
  SELECT h.Holiday_ID, h.HolidayName, h.HolidayDate, REPLACE(h.ServiceCenter, ' ', '') AS ServiceCenter, h.Organisation_ID
  FROM eInfra_OrganisationHoliday h
  WHERE h.Organisation_ID = Organisation_ID AND YEAR(h.HolidayDate) = `Year`
  ORDER BY h.HolidayDate, h.Holiday_ID;
END //

-- ERP: the highest assignment line number of the order (lines are numbered per order, whatever the service centre
-- ServiceCenter given) in MaxLine, 0 when it has none.
CREATE PROCEDURE eScheduler_GetMaxAssignmentLine_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceCenter VARCHAR(500),
  OUT MaxLine INT)
BEGIN
  SET MaxLine = (SELECT IFNULL(MAX(a.LineNumber), 0) FROM ERP_ServiceAssignment a
                 WHERE a.Company = CompanyName AND a.ServiceOrder = TRIM(ServiceOrder));
END //

-- ERP: a new assignment line of the segment for the technician ServiceEngineer (times UTC as text), in the order's
-- service centre and not yet actioned by him (AcceptRejectStatus "10"); UpdateTechnicianInERP is kept with the line.
CREATE PROCEDURE eScheduler_InsertNewServiceAssignment_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT,
  IN LineNumber INT, IN ServiceEngineer VARCHAR(20), IN PlannedStartTime VARCHAR(30), IN PlannedFinishTime VARCHAR(30),
  IN AssignmentDuration DOUBLE, IN UpdateTechnicianInERP VARCHAR(10))
BEGIN
  INSERT INTO ERP_ServiceAssignment (Company, ServiceOrder, Segment, LineNumber, ServiceCenter, ServiceEngineer, PlannedStart, PlannedFinish,
    AssignmentDuration, UpdateTechnicianInERP, AcceptRejectStatus)
  VALUES (CompanyName, TRIM(ServiceOrder), ServiceSegment, LineNumber,
    (SELECT o.ServiceCenter FROM ERP_ServiceOrder o WHERE o.Company = CompanyName AND o.ServiceOrder = TRIM(ServiceOrder)),
    TRIM(ServiceEngineer), fn_ParseDate(PlannedStartTime), fn_ParseDate(PlannedFinishTime), AssignmentDuration,
    IFNULL(UpdateTechnicianInERP, ''), '10');
END //

-- ERP: moves or resizes the assignment line LineNumber of the segment: new times (UTC as text) and hours, and the
-- technician NewServiceEngineer (kept when empty), whose line is not yet actioned ("10") when he is another one.
-- OldServiceEngineer and Action ("", "Started order resized", "Stopped order resized") are taken; the ERP keeps neither.
CREATE PROCEDURE eScheduler_UpdateServiceAssignment_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT,
  IN LineNumber INT, IN OldServiceEngineer VARCHAR(20), IN NewServiceEngineer VARCHAR(20), IN PlannedStartTime VARCHAR(30),
  IN PlannedFinishTime VARCHAR(30), IN AssignmentDuration DOUBLE, IN UpdateTechnicianInERP VARCHAR(10), IN Action VARCHAR(50))
BEGIN
  DECLARE v_Engineer VARCHAR(20) DEFAULT NULLIF(TRIM(IFNULL(NewServiceEngineer, '')), '');
  -- MariaDB assigns left to right, so the status is set while ServiceEngineer still holds the old technician.
  UPDATE ERP_ServiceAssignment a
  SET a.AcceptRejectStatus = IF(v_Engineer IS NOT NULL AND v_Engineer <> a.ServiceEngineer, '10', a.AcceptRejectStatus),
      a.ServiceEngineer = COALESCE(v_Engineer, a.ServiceEngineer),
      a.PlannedStart = COALESCE(fn_ParseDate(PlannedStartTime), a.PlannedStart),
      a.PlannedFinish = COALESCE(fn_ParseDate(PlannedFinishTime), a.PlannedFinish),
      a.AssignmentDuration = AssignmentDuration, a.UpdateTechnicianInERP = IFNULL(UpdateTechnicianInERP, '')
  WHERE a.Company = CompanyName AND a.ServiceOrder = TRIM(ServiceOrder) AND a.Segment = ServiceSegment AND a.LineNumber = LineNumber;
END //

-- ERP: the labour of the technician OldServiceEngineer on the segment in the window PlannedStartTime..PlannedFinishTime
-- (the line's planned times, UTC as text): his stopped time logs (eServiceTech_TaskTimeLog) whose planned, else worked,
-- times overlap it, in the ERP's labour layout (t_*; times UTC, t_tzon the IANA time zone they were worked in).
-- First result: the lines still open (not approved, not administered/reviewed/processed), which the code sends to the
-- ERP's labour entry again. Second result (no row without stopped logs): approv "1" when any of them is approved, and
-- status the furthest LaborStatus ("3" administered, "4" in review, "5" processed).
CREATE PROCEDURE eScheduler_GetLaborData_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT,
  IN OldServiceEngineer VARCHAR(20), IN PlannedStartTime VARCHAR(30), IN PlannedFinishTime VARCHAR(30))
BEGIN
  DECLARE v_Start DATETIME DEFAULT fn_ParseDate(PlannedStartTime);
  DECLARE v_End DATETIME DEFAULT fn_ParseDate(PlannedFinishTime);
  DECLARE v_Tech VARCHAR(20) DEFAULT TRIM(IFNULL(OldServiceEngineer, ''));

  DROP TEMPORARY TABLE IF EXISTS tmp_LaborLogs;
  CREATE TEMPORARY TABLE tmp_LaborLogs AS
  SELECT t.*,
         TIMESTAMPADD(MINUTE, ROUND(TIMESTAMPDIFF(SECOND, DATE(t.TaskStartTime), t.TaskStartTime) / 900) * 15, DATE(t.TaskStartTime)) AS RoundedStart,
         TIMESTAMPADD(MINUTE, ROUND(TIMESTAMPDIFF(SECOND, DATE(t.TaskEndTime), t.TaskEndTime) / 900) * 15, DATE(t.TaskEndTime)) AS RoundedEnd
  FROM eServiceTech_TaskTimeLog t
  WHERE t.Company = CompanyName AND t.ServiceOrder = TRIM(ServiceOrder) AND t.Segment = ServiceSegment
    AND (v_Tech = '' OR t.Technician = v_Tech)
    AND t.TaskStartTime IS NOT NULL AND t.TaskEndTime IS NOT NULL
    AND (v_End IS NULL OR COALESCE(t.TaskEstimatedStartTime, t.TaskStartTime) < v_End)
    AND (v_Start IS NULL OR COALESCE(t.TaskEstimatedEndTime, t.TaskEndTime) > v_Start);

  -- The tech application records none of the crew, travel and safety flags: they go as the ERP's "no" (2) and zero.
  SELECT l.TimeLogId AS t_seqn, '' AS t_rtxt, CONCAT('EST', l.TimeLogId) AS t_rcod, IFNULL(s.ComponentClass, '') AS t_cocl,
         l.Technician AS t_emno, IFNULL(e.Foreman, '') AS t_efrm, l.TaskStartTime AS t_stim, l.TaskEndTime AS t_etim,
         l.RoundedStart AS t_rstm, l.RoundedEnd AS t_retm,
         CAST(ROUND(TIMESTAMPDIFF(MINUTE, l.TaskStartTime, l.TaskEndTime) / 60, 2) AS DECIMAL(9,2)) AS t_hurs,
         CAST(ROUND(TIMESTAMPDIFF(MINUTE, l.RoundedStart, l.RoundedEnd) / 60, 2) AS DECIMAL(9,2)) AS t_rhrs,
         s.EstimatedHrs AS t_ehrs, 'REG' AS t_chlt, l.LineNumber AS t_lino, 2 AS t_maet,
         COALESCE(NULLIF(l.ServiceCenter, ''), o.ServiceCenter, '') AS t_cwoc, IFNULL(o.Foreman, '') AS t_ofrm, 0 AS t_pseq,
         l.Segment AS t_acln, l.ServiceOrder AS t_orno, IFNULL(h.ShiftName, '') AS t_shft, 'eServiceTech' AS t_afrm,
         IFNULL(s.JobCode, '') AS t_ctsk, CAST(l.TimeLogId AS CHAR) AS t_tkid, l.TimeZone AS t_tzon,
         CAST(DATE(l.TaskStartTime) AS DATETIME) AS t_wdat, '' AS t_prc1, '' AS t_prc2, '' AS t_prc3, '' AS t_prc4, '' AS t_prc5,
         DAYNAME(l.TaskStartTime) AS t_day, 1 AS t_fild, 2 AS t_ledh, 2 AS t_cons, 1 AS t_incf, 2 AS t_trvl, 2 AS t_crgh,
         1 AS t_injf, 2 AS t_fwct, 0 AS t_dtrv, 'mi' AS t_dtru, 2 AS t_pdim, 2 AS t_loal, 2 AS t_faid, '' AS t_injt, '' AS t_inct,
         0 AS t_btim, 2 AS t_pant, 2 AS t_tcrb, 2 AS t_whrs
  FROM tmp_LaborLogs l
  JOIN ERP_ServiceSegment s ON s.Company = l.Company AND s.ServiceOrder = l.ServiceOrder AND s.Segment = l.Segment
  JOIN ERP_ServiceOrder o ON o.Company = l.Company AND o.ServiceOrder = l.ServiceOrder
  LEFT JOIN ERP_Employee e ON e.Company = l.Company AND e.EmpNo = l.Technician
  LEFT JOIN ERP_EmployeeShift h ON h.Company = l.Company AND h.EmpNo = l.Technician
  WHERE NOT l.Approved AND l.LaborStatus < 3
  ORDER BY l.TaskStartTime, l.TimeLogId;

  SELECT CAST(MAX(l.Approved) AS CHAR) AS approv, CAST(MAX(l.LaborStatus) AS CHAR) AS status, COUNT(*) AS LineCount
  FROM tmp_LaborLogs l
  HAVING COUNT(*) > 0;

  DROP TEMPORARY TABLE IF EXISTS tmp_LaborLogs;
END //
DELIMITER ;
