-- Procedures of the library calls offered to callers outside the pages (JOBS.md L1-L18); the eServiceTech_* ones are in
-- stubs/eServiceTech/eservicetech.sql, the tables in db/15_library_tables.sql.
-- Parameter names are the code's SQL names without "@"; column names are the ones the code reads.
-- Inside a procedure a bare name is the parameter, so table columns are always written with their alias.
-- Times are UTC; dates come as text (en-US DateTime.ToString(), short dates, or "yyyy-MM-dd HH:mm:ss" when the code binds
-- a DateTime) and are read with fn_ParseDate. Segment status: 5 open, 15 released, 20 completed, 40 started, 50 stopped.
DELIMITER //

-- ===== L1 AllAssignments.InsertAssignments =====

-- eInfra: logs the request and response (JSON) of a call of the assignment API.
CREATE PROCEDURE eScheduler_InsertApiLog_v1(IN CallSite VARCHAR(100), IN ReqData LONGTEXT, IN ResData LONGTEXT)
BEGIN
  INSERT INTO eInfra_ApiLog (CallSite, ReqData, ResData, CreatedOn) VALUES (IFNULL(CallSite, ''), ReqData, ResData, UTC_TIMESTAMP());
END //

-- ===== L2 EmployeeImageBO =====

-- ERP: one page (iPageIndex from 1, iPageSize rows; 0 = all) of the company's technicians of ServiceCenterlist ('A','B'; empty = all), code/name containing Employee_ID/EmployeeName, by name, with their photo (eInfra_TechnicianImage, NULL without one) and TotalCount.
CREATE PROCEDURE eScheduler_Employee_GetAll_v1(IN ServiceCenterlist TEXT, IN CompanyName VARCHAR(10), IN Employee_ID VARCHAR(20),
  IN EmployeeName VARCHAR(100), IN iPageIndex INT, IN iPageSize INT)
BEGIN
  DECLARE v_Page INT DEFAULT GREATEST(IFNULL(iPageIndex, 1), 1);
  DECLARE v_Size INT DEFAULT IFNULL(iPageSize, 0);
  DECLARE v_Id VARCHAR(20) DEFAULT TRIM(IFNULL(Employee_ID, ''));
  DECLARE v_Name VARCHAR(100) DEFAULT TRIM(IFNULL(EmployeeName, ''));
  SELECT t.TotalCount, t.EmpNo, t.EmployeeName1, t.EmployeeName2, t.ServiceCenter, t.ServiceCenterDesc, t.Foreman, t.ImageData,
         t.ImageModifiedBy, t.ImageModifiedOn
  FROM (SELECT e.EmpNo AS EmpNo, e.EmployeeName1 AS EmployeeName1, e.EmployeeName2 AS EmployeeName2, e.ServiceCenter AS ServiceCenter,
               c.ServiceCenterDesc AS ServiceCenterDesc, e.Foreman AS Foreman, i.ImageData AS ImageData, i.ModifiedBy AS ImageModifiedBy,
               i.ModifiedOn AS ImageModifiedOn, COUNT(*) OVER () AS TotalCount,
               ROW_NUMBER() OVER (ORDER BY IFNULL(e.EmployeeName1, e.EmpNo), e.EmpNo) AS RowNo
        FROM ERP_Employee e
        LEFT JOIN ERP_ServiceCenter c ON c.Company = e.Company AND c.ServiceCenterID = e.ServiceCenter
        LEFT JOIN eInfra_TechnicianImage i ON i.Company = e.Company AND i.EmpNo = e.EmpNo
        WHERE e.Company = CompanyName
          AND (TRIM(IFNULL(ServiceCenterlist, '')) IN ('', 'ALL') OR fn_InList(e.ServiceCenter, ServiceCenterlist))
          AND (v_Id = '' OR e.EmpNo LIKE CONCAT('%', v_Id, '%'))
          AND (v_Name = '' OR e.EmployeeName1 LIKE CONCAT('%', v_Name, '%') OR e.EmployeeName2 LIKE CONCAT('%', v_Name, '%'))) t
  WHERE v_Size <= 0 OR t.RowNo BETWEEN (v_Page - 1) * v_Size + 1 AND v_Page * v_Size
  ORDER BY t.RowNo;
END //

-- eInfra: saves (adds or replaces) the photo of the technician EmpNo and returns the saved row.
CREATE PROCEDURE eScheduler_Save_Technician_Image_v1(IN EmpNo VARCHAR(20), IN ImageData LONGTEXT, IN CompanyName VARCHAR(10),
  IN ServiceCenter VARCHAR(20), IN Modifier VARCHAR(50))
BEGIN
  INSERT INTO eInfra_TechnicianImage (Company, EmpNo, ServiceCenter, ImageData, ModifiedBy, ModifiedOn)
  VALUES (CompanyName, TRIM(EmpNo), IFNULL(ServiceCenter, ''), IFNULL(ImageData, ''), IFNULL(Modifier, ''), UTC_TIMESTAMP())
  ON DUPLICATE KEY UPDATE ServiceCenter = VALUES(ServiceCenter), ImageData = VALUES(ImageData), ModifiedBy = VALUES(ModifiedBy),
    ModifiedOn = VALUES(ModifiedOn);
  SELECT i.Company, i.EmpNo, i.ServiceCenter, i.ImageData, i.ModifiedBy, i.ModifiedOn
  FROM eInfra_TechnicianImage i WHERE i.Company = CompanyName AND i.EmpNo = TRIM(EmpNo);
END //

-- eInfra: deletes the photo of the technician EmpNo (of the service centre ServiceCenter, when one is given).
CREATE PROCEDURE eScheduler_Delete_Technician_Image_v1(IN EmpNo VARCHAR(20), IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20))
BEGIN
  DELETE i FROM eInfra_TechnicianImage i
  WHERE i.Company = CompanyName AND i.EmpNo = TRIM(EmpNo)
    AND (TRIM(IFNULL(ServiceCenter, '')) = '' OR i.ServiceCenter = TRIM(ServiceCenter));
END //

-- ===== L3 ADGroupsManager =====

-- eInfra: adds the group names of GroupName (separated by commas, semicolons or line breaks) not known yet; returns those groups.
CREATE PROCEDURE eScheduler_SaveGroupNames_v1(IN GroupName TEXT)
BEGIN
  DECLARE v_Rest TEXT DEFAULT REPLACE(REPLACE(REPLACE(IFNULL(GroupName, ''), ';', ','), '\r', ','), '\n', ',');
  DECLARE v_Name VARCHAR(256);
  DROP TEMPORARY TABLE IF EXISTS tmp_GroupNames;
  CREATE TEMPORARY TABLE tmp_GroupNames (Name VARCHAR(256) NOT NULL PRIMARY KEY);
  WHILE v_Rest <> '' DO
    SET v_Name = TRIM(SUBSTRING_INDEX(v_Rest, ',', 1));
    IF v_Name <> '' THEN INSERT IGNORE INTO tmp_GroupNames (Name) VALUES (v_Name); END IF;
    SET v_Rest = IF(LOCATE(',', v_Rest) > 0, SUBSTRING(v_Rest, LOCATE(',', v_Rest) + 1), '');
  END WHILE;
  INSERT IGNORE INTO eInfra_ADGroup (GroupName, CreatedOn) SELECT t.Name, UTC_TIMESTAMP() FROM tmp_GroupNames t;
  SELECT g.GroupId, g.GroupName, g.CreatedOn
  FROM eInfra_ADGroup g JOIN tmp_GroupNames t ON t.Name = g.GroupName
  ORDER BY g.GroupName;
  DROP TEMPORARY TABLE IF EXISTS tmp_GroupNames;
END //

-- eInfra: all group names of the application.
CREATE PROCEDURE eScheduler_GetGroupNames_v1()
BEGIN
  SELECT g.GroupId, g.GroupName, g.CreatedOn FROM eInfra_ADGroup g ORDER BY g.GroupName;
END //

-- ===== L4 CustomerDetailsManager =====

-- ERP: the customer, invoice customer, contact and work site of the order of a segment (no row when the segment is unknown).
CREATE PROCEDURE eScheduler_GetCustomerInformation_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT o.ServiceOrder, s.Segment AS ServiceSegment, o.CustomerCode, o.CustomerName, o.InvCustomerName, o.CustomerContact,
         o.ContactName, o.ContactTelephone, o.ServiceCenter, o.WorkSiteAddressCode, o.WorkAddr1, o.WorkAddr2, o.WorkAptNum, o.WorkPost,
         o.WorkCity, o.WorkState, o.WorkZip, o.WorkCntry, o.WorkCounty, o.WorkArea,
         CONCAT_WS(', ', NULLIF(o.WorkAddr1, ''), NULLIF(o.WorkAddr2, ''), NULLIF(o.WorkAptNum, ''), NULLIF(o.WorkCity, ''),
                   NULLIF(o.WorkState, ''), NULLIF(o.WorkZip, ''), NULLIF(o.WorkCntry, '')) AS WorkSiteAddress
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  WHERE s.Company = CompanyName AND s.ServiceOrder = TRIM(ServiceOrder) AND s.Segment = ServiceSegment;
END //

-- ===== L5 ServiceOrderStatusBO.GetGPSData =====

-- eInfra: the positions the technician ServiceEngineer's device reported on the day of FromDate (UTC; empty = today), in time order.
CREATE PROCEDURE eScheduler_TechnicianTracking_v1(IN ServiceEngineer VARCHAR(20), IN FromDate VARCHAR(40))
BEGIN
  DECLARE v_Day DATE DEFAULT COALESCE(DATE(fn_ParseDate(FromDate)), UTC_DATE());
  SELECT g.EmpNo, g.Company, g.Latitude, g.Longitude, g.RecordedOn
  FROM eInfra_TechnicianGPS g
  WHERE g.EmpNo = TRIM(ServiceEngineer) AND g.RecordedOn >= v_Day AND g.RecordedOn < v_Day + INTERVAL 1 DAY
  ORDER BY g.RecordedOn, g.GpsId;
END //

-- ===== L9 Inventory =====

-- ERP: the stock of the part PartCode per warehouse (bins summed): PartDescription, WHouse, WDesc, IOnHand, TAlloc, IOnOrd, RAlloc, OnHold, Unit, InvAvl (on hand less allocated, rental allocated and on hold).
CREATE PROCEDURE eScheduler_GetInventoryByWarehouse_v1(IN CompanyName VARCHAR(10), IN PartCode VARCHAR(40))
BEGIN
  SELECT MAX(v.PartDescription) AS PartDescription, v.WarehouseCode AS WHouse, MAX(v.WarehouseDesc) AS WDesc,
         CAST(SUM(v.OnHand) AS DOUBLE) AS IOnHand, CAST(SUM(v.Allocated) AS DOUBLE) AS TAlloc, CAST(SUM(v.OnOrder) AS DOUBLE) AS IOnOrd,
         CAST(SUM(v.RentalAllocated) AS DOUBLE) AS RAlloc, CAST(SUM(v.OnHold) AS DOUBLE) AS OnHold, MAX(v.Unit) AS Unit,
         CAST(SUM(v.OnHand - v.Allocated - v.RentalAllocated - v.OnHold) AS DOUBLE) AS InvAvl
  FROM ERP_WarehouseInventory v
  WHERE v.Company = CompanyName AND v.PartCode = TRIM(PartCode)
  GROUP BY v.WarehouseCode
  ORDER BY v.WarehouseCode;
END //

-- ERP: the stock of the part PartCode per bin of the warehouse WarehouseCode (empty = every warehouse).
CREATE PROCEDURE eScheduler_GetInventoryByWarehouseLocation_v1(IN CompanyName VARCHAR(10), IN PartCode VARCHAR(40), IN WarehouseCode VARCHAR(20))
BEGIN
  SELECT v.WarehouseCode, v.WarehouseDesc, v.BinLocation, CAST(v.OnHand AS DOUBLE) AS IOnHand, CAST(v.Allocated AS DOUBLE) AS Allocated,
         CAST(v.OnOrder AS DOUBLE) AS IOnOrd, CAST(v.OnHold AS DOUBLE) AS OnHold, v.Unit, CAST(v.RentalAllocated AS DOUBLE) AS RAlloc,
         v.PartDescription
  FROM ERP_WarehouseInventory v
  WHERE v.Company = CompanyName AND v.PartCode = TRIM(PartCode)
    AND (TRIM(IFNULL(WarehouseCode, '')) = '' OR v.WarehouseCode = TRIM(WarehouseCode))
  ORDER BY v.WarehouseCode, v.BinLocation;
END //

-- ===== L11 Holidays =====

-- eInfra: a new leave of the employee from Holiday_FromDate to Holiday_ToDate (both included; the dates of the texts).
CREATE PROCEDURE eScheduler_InsertNewEmployeeHoliday_v1(IN Organisation_ID VARCHAR(10), IN Employee_ID VARCHAR(20),
  IN Holiday_FromDate VARCHAR(40), IN Holiday_ToDate VARCHAR(40))
BEGIN
  INSERT INTO eInfra_EmployeeHoliday (Organisation_ID, Employee_ID, Holiday_FromDate, Holiday_ToDate)
  VALUES (Organisation_ID, TRIM(Employee_ID), DATE(fn_ParseDate(Holiday_FromDate)),
          COALESCE(DATE(fn_ParseDate(Holiday_ToDate)), DATE(fn_ParseDate(Holiday_FromDate))));
END //

-- eInfra: new dates of the leave Holiday_ID.
CREATE PROCEDURE eScheduler_UpdateEmpHoliday_v1(IN Holiday_ID INT, IN Holiday_FromDate VARCHAR(40), IN Holiday_ToDate VARCHAR(40))
BEGIN
  UPDATE eInfra_EmployeeHoliday h
  SET h.Holiday_FromDate = COALESCE(DATE(fn_ParseDate(Holiday_FromDate)), h.Holiday_FromDate),
      h.Holiday_ToDate = COALESCE(DATE(fn_ParseDate(Holiday_ToDate)), h.Holiday_ToDate)
  WHERE h.Holiday_ID = Holiday_ID;
END //

-- eInfra: deletes the leave Holiday_ID of the organisation.
CREATE PROCEDURE eScheduler_DeleteEmpHoliday_v1(IN Organisation_ID VARCHAR(10), IN Holiday_ID INT)
BEGIN
  DELETE h FROM eInfra_EmployeeHoliday h WHERE h.Organisation_ID = Organisation_ID AND h.Holiday_ID = Holiday_ID;
END //

-- ERP: the technicians of the service centre(s) ServiceCenter ("SC1", "SC1,SC2" or 'SC1','SC2'; empty or "ALL" = all), by name.
CREATE PROCEDURE eScheduler_GetTechnician_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT)
BEGIN
  SELECT e.EmpNo, e.EmployeeName1, e.EmployeeName2, e.FirstName, e.LastName, e.ServiceCenter, c.ServiceCenterDesc, e.Foreman
  FROM ERP_Employee e
  LEFT JOIN ERP_ServiceCenter c ON c.Company = e.Company AND c.ServiceCenterID = e.ServiceCenter
  WHERE e.Company = CompanyName AND (TRIM(IFNULL(ServiceCenter, '')) IN ('', 'ALL') OR fn_InList(e.ServiceCenter, ServiceCenter))
  ORDER BY IFNULL(e.EmployeeName1, e.EmpNo), e.EmpNo;
END //

-- ERP: the employee Employee_ID of the company when there is one (no row when not).
CREATE PROCEDURE eScheduler_IsEmployeeExist_v1(IN Employee_ID VARCHAR(20), IN CompanyName VARCHAR(10))
BEGIN
  SELECT e.EmpNo, e.EmployeeName1, e.ServiceCenter, e.Foreman
  FROM ERP_Employee e WHERE e.Company = CompanyName AND e.EmpNo = TRIM(Employee_ID);
END //

-- eInfra: a new holiday of the organisation on the date of HolidayDateTime for the service centres ServiceCenter ("A,B").
CREATE PROCEDURE eScheduler_InsertNewHoliday_v1(IN Organisation_ID VARCHAR(10), IN HolidayName VARCHAR(100), IN HolidayDateTime VARCHAR(40),
  IN ServiceCenter VARCHAR(500))
BEGIN
  INSERT INTO eInfra_OrganisationHoliday (Organisation_ID, HolidayName, HolidayDate, ServiceCenter)
  VALUES (Organisation_ID, IFNULL(HolidayName, ''), DATE(fn_ParseDate(HolidayDateTime)),
          REPLACE(REPLACE(IFNULL(ServiceCenter, ''), '''', ''), ' ', ''));
END //

-- eInfra: all holidays of the organisation, columns as eScheduler_GetAllHolidaysByYear_v1 (HolidayDate a date).
CREATE PROCEDURE eScheduler_GetAllHolidays_v1(IN Organisation_ID VARCHAR(10))
BEGIN
  SELECT h.Holiday_ID, h.HolidayName, h.HolidayDate, REPLACE(h.ServiceCenter, ' ', '') AS ServiceCenter, h.Organisation_ID
  FROM eInfra_OrganisationHoliday h
  WHERE h.Organisation_ID = Organisation_ID
  ORDER BY h.HolidayDate, h.Holiday_ID;
END //

-- eInfra: new name, date and service centres of the organisation's holiday Holiday_ID.
CREATE PROCEDURE eScheduler_UpdateHoliday_v1(IN Organisation_ID VARCHAR(10), IN Holiday_ID INT, IN HolidayName VARCHAR(100),
  IN HolidayDateTime VARCHAR(40), IN ServiceCenter VARCHAR(500))
BEGIN
  UPDATE eInfra_OrganisationHoliday h
  SET h.HolidayName = IFNULL(HolidayName, h.HolidayName), h.HolidayDate = COALESCE(DATE(fn_ParseDate(HolidayDateTime)), h.HolidayDate),
      h.ServiceCenter = REPLACE(REPLACE(IFNULL(ServiceCenter, h.ServiceCenter), '''', ''), ' ', '')
  WHERE h.Organisation_ID = Organisation_ID AND h.Holiday_ID = Holiday_ID;
END //

-- eInfra: deletes the organisation's holiday Holiday_ID.
CREATE PROCEDURE eScheduler_DeleteHoliday_v1(IN Organisation_ID VARCHAR(10), IN Holiday_ID INT)
BEGIN
  DELETE h FROM eInfra_OrganisationHoliday h WHERE h.Organisation_ID = Organisation_ID AND h.Holiday_ID = Holiday_ID;
END //

-- ===== L12 EmployeeSkillsetDAL.GetSkillSet =====

-- ERP: the company's skills (SkillCode, SkillDescription).
CREATE PROCEDURE eScheduler_GetSkillList_v1(IN CompanyName VARCHAR(10))
BEGIN
  SELECT k.SkillCode, k.SkillDescription FROM ERP_Skill k WHERE k.Company = CompanyName ORDER BY k.SkillCode;
END //

-- ===== L13 CustomizeGridDAL =====

-- eInfra: the user's order and visibility of a grid column (DefaultFlag 1: the column's defaults apply again).
CREATE PROCEDURE eScheduler_SaveCustomizedData_v1(IN UserId VARCHAR(50), IN ColumnId INT, IN ColumnOrder INT, IN VisibleFlag BOOLEAN,
  IN DefaultFlag BOOLEAN)
BEGIN
  INSERT INTO eInfra_UserGridColumn (UserId, ColumnId, ColumnOrder, VisibleFlag, DefaultFlag)
  VALUES (TRIM(UserId), ColumnId, IFNULL(ColumnOrder, 0), IFNULL(VisibleFlag, TRUE), IFNULL(DefaultFlag, FALSE))
  ON DUPLICATE KEY UPDATE ColumnOrder = VALUES(ColumnOrder), VisibleFlag = VALUES(VisibleFlag), DefaultFlag = VALUES(DefaultFlag);
END //

-- eInfra: the user's order and visibility of a notification icon (DefaultFlag 1: the icon's defaults apply again).
CREATE PROCEDURE eScheduler_SaveCustomizeNotifiData_v1(IN UserId VARCHAR(50), IN NotifnId INT, IN NotifnOrder INT, IN VisibleFlag BOOLEAN,
  IN DefaultFlag BOOLEAN)
BEGIN
  INSERT INTO eInfra_UserNotificationType (UserId, NotifnId, NotifnOrder, VisibleFlag, DefaultFlag)
  VALUES (TRIM(UserId), NotifnId, IFNULL(NotifnOrder, 0), IFNULL(VisibleFlag, TRUE), IFNULL(DefaultFlag, FALSE))
  ON DUPLICATE KEY UPDATE NotifnOrder = VALUES(NotifnOrder), VisibleFlag = VALUES(VisibleFlag), DefaultFlag = VALUES(DefaultFlag);
END //

-- ===== L14 Reports and lists =====

-- ERP: one page of the exceptions among the assignment lines planned (Date "EndDate": ending, else starting) in the 7 days from FromDate of the technicians filtered as the matrix (ServiceCenter/ServiceCenterlist, ForemanName, SkillCode, TechnicianName): ExceptionType lists "LateStart" (not started, planned start passed), "Overdue" (started, planned end passed), "HoursExceeded" (actual over estimate), "PromiseDateExpired" (planned end after the promise date); TypeOfFilter keeps those of its types (empty or "All" = any), AdvFilter text in order, customer or technician.
CREATE PROCEDURE eScheduler_GetServiceExecutionDetails_ExceptionReport_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN FromDate VARCHAR(40), IN TypeOfFilter VARCHAR(200), IN `Date` VARCHAR(30), IN AdvFilter VARCHAR(200), IN ForemanName VARCHAR(100),
  IN SkillCode TEXT, IN ServiceCenterlist TEXT, IN TechnicianName VARCHAR(100), IN iPageIndex INT, IN iPageSize INT)
BEGIN
  DECLARE v_From DATE DEFAULT COALESCE(DATE(fn_ParseDate(FromDate)), UTC_DATE());
  DECLARE v_ByEnd BOOLEAN DEFAULT LOWER(TRIM(IFNULL(`Date`, ''))) IN ('enddate', 'end', 'plannedfinish', 'end_datetime', 'finish');
  DECLARE v_Types VARCHAR(200) DEFAULT TRIM(IFNULL(TypeOfFilter, ''));
  DECLARE v_Text VARCHAR(200) DEFAULT TRIM(IFNULL(AdvFilter, ''));
  DECLARE v_Page INT DEFAULT GREATEST(IFNULL(iPageIndex, 1), 1);
  DECLARE v_Size INT DEFAULT IFNULL(iPageSize, 0);
  IF LOWER(v_Types) = 'all' THEN SET v_Types = ''; END IF;

  SELECT x.* FROM (
    SELECT COUNT(*) OVER () AS TotalCount, ROW_NUMBER() OVER (ORDER BY IFNULL(r.Resource_Name, r.Resource_ID), r.Resource_ID, r.start_datetime, r.So_Number, r.line_number) AS RowNo,
           r.*
    FROM (SELECT CONCAT_WS(',', IF(s.SegmentStatus IN (5, 15) AND a.PlannedStart < UTC_TIMESTAMP(), 'LateStart', NULL),
                           IF(s.SegmentStatus IN (40, 50) AND a.PlannedFinish < UTC_TIMESTAMP(), 'Overdue', NULL),
                           IF(s.ActualHrs > s.EstimatedHrs, 'HoursExceeded', NULL),
                           IF(o.PromiseDate IS NOT NULL AND a.PlannedFinish > o.PromiseDate AND s.SegmentStatus <> 20, 'PromiseDateExpired', NULL)) AS ExceptionType,
                 e.EmpNo AS Resource_ID, e.EmployeeName1 AS Resource_Name, e.ServiceCenter AS Service_Center_Code, e.Foreman AS Foreman,
                 a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number,
                 a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
                 CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
                 s.SegmentStatus AS SOSStatus,
                 CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
                      WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
                 CAST(s.EstimatedHrs AS DOUBLE) AS Estimated_Hours, CAST(s.ActualHrs AS DOUBLE) AS Actual_Hours, o.PromiseDate AS PromiseDate,
                 o.CustomerName AS CustomerName, s.JobCode AS JobCode, s.JobCodeDescription AS JobCodeDescription
          FROM ERP_ServiceAssignment a
          JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
          JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
          JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
          WHERE a.Company = CompanyName
            AND IF(v_ByEnd, a.PlannedFinish, a.PlannedStart) >= v_From AND IF(v_ByEnd, a.PlannedFinish, a.PlannedStart) < v_From + INTERVAL 7 DAY
            AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR e.ServiceCenter = ServiceCenter)
            AND (TRIM(IFNULL(ServiceCenterlist, '')) = '' OR fn_InList(e.ServiceCenter, ServiceCenterlist))
            AND (IFNULL(ForemanName, '') = '' OR e.Foreman = ForemanName
                 OR EXISTS (SELECT 1 FROM ERP_Employee f WHERE f.Company = e.Company AND f.EmpNo = e.Foreman
                            AND f.EmployeeName1 LIKE CONCAT('%', ForemanName, '%')))
            AND (IFNULL(SkillCode, '') = '' OR fn_InList(e.Skill1, SkillCode) OR fn_InList(e.Skill2, SkillCode) OR fn_InList(e.Skill3, SkillCode))
            AND (IFNULL(TechnicianName, '') = '' OR e.EmployeeName1 LIKE CONCAT('%', TechnicianName, '%') OR e.EmpNo LIKE CONCAT('%', TechnicianName, '%'))
            AND (v_Text = '' OR a.ServiceOrder LIKE CONCAT('%', v_Text, '%') OR o.CustomerName LIKE CONCAT('%', v_Text, '%')
                 OR e.EmpNo LIKE CONCAT('%', v_Text, '%') OR e.EmployeeName1 LIKE CONCAT('%', v_Text, '%'))) r
    WHERE r.ExceptionType <> '' AND (v_Types = '' OR fn_ListsOverlap(r.ExceptionType, v_Types))) x
  WHERE v_Size <= 0 OR x.RowNo BETWEEN (v_Page - 1) * v_Size + 1 AND v_Page * v_Size
  ORDER BY x.RowNo;
END //

-- ERP: the assignment lines meeting the Days days (default 1) from FromDate of the technicians of ServiceCenter (NULL, "" or
-- "ALL" = all; code or list) and of the technician EmpNo ("" = any), by technician and start.
CREATE PROCEDURE eScheduler_GetAssigmentsByDays(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT, IN EmpNo VARCHAR(20),
  IN FromDate VARCHAR(40), IN `Days` VARCHAR(10))
BEGIN
  DECLARE v_From DATE DEFAULT COALESCE(DATE(fn_ParseDate(FromDate)), UTC_DATE());
  DECLARE v_Days INT DEFAULT IF(TRIM(IFNULL(`Days`, '')) REGEXP '^[0-9]+$', GREATEST(CAST(TRIM(`Days`) AS INT), 1), 1);
  SELECT a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime, e.ServiceCenter AS Service_Center_Code,
         a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number,
         a.ServiceEngineer AS Resource_ID, e.EmployeeName1 AS Resource_Name,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus, COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10') AS AcceptRejectStatus,
         s.TotalPartsShort AS Total_Parts_Short, o.CustomerName, s.JobCode, s.JobCodeDescription, o.CustMachine AS CustMach,
         o.UnitNumber, o.ModelNumber, o.SerialNumber AS SerialNo
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  WHERE a.Company = CompanyName
    AND (TRIM(IFNULL(ServiceCenter, '')) IN ('', 'ALL') OR fn_InList(e.ServiceCenter, ServiceCenter))
    AND (TRIM(IFNULL(EmpNo, '')) = '' OR a.ServiceEngineer = TRIM(EmpNo))
    AND a.PlannedStart < v_From + INTERVAL v_Days DAY AND a.PlannedFinish > v_From
  ORDER BY e.EmployeeName1, a.ServiceEngineer, a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- ERP: the assignment lines of the technicians of ServiceCenter meeting the Days days from FromDate.
CREATE PROCEDURE eScheduler_GetSegmentAssigmentsByDays_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT, IN FromDate VARCHAR(40),
  IN `Days` VARCHAR(10))
BEGIN
  CALL eScheduler_GetAssigmentsByDays(CompanyName, ServiceCenter, '', FromDate, `Days`);
END //

-- ERP: the assignment lines of the technician EmpNo meeting the Days days from FromDate, by start.
CREATE PROCEDURE eScheduler_GetEmpSegmentAssigmentsByDays_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(40), IN `Days` VARCHAR(10),
  IN EmpNo VARCHAR(20))
BEGIN
  CALL eScheduler_GetAssigmentsByDays(CompanyName, '', EmpNo, FromDate, `Days`);
END //

-- ERP: the technicians assigned to a segment, one row an assignment line (times UTC).
CREATE PROCEDURE eScheduler_GetResourcesAssigned_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT a.ServiceEngineer AS Resource_ID, e.EmployeeName1 AS Resource_Name, e.ServiceCenter AS Service_Center_Code,
         a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number,
         a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10') AS AcceptRejectStatus
  FROM ERP_ServiceAssignment a
  LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  WHERE a.Company = CompanyName AND a.ServiceOrder = TRIM(ServiceOrder) AND a.Segment = ServiceSegment
  ORDER BY a.PlannedStart, a.LineNumber;
END //

-- ERP: report of the assignment lines starting from FromDate to ToDate (dates, both included; empty = open) of the technicians of ServiceCenter (NULL = all) whose foreman is ForemanName (code or name; empty = any), by technician.
CREATE PROCEDURE eScheduler_GetMechanicAssignReport_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20), IN FromDate VARCHAR(40),
  IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(ToDate));
  SELECT e.EmpNo AS Resource_ID, e.EmployeeName1 AS Resource_Name, e.ServiceCenter AS Service_Center_Code, e.Foreman AS Foreman,
         f.EmployeeName1 AS ForemanName, a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number,
         a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10') AS AcceptRejectStatus, o.CustomerName, s.JobCode, s.JobCodeDescription,
         CAST(s.EstimatedHrs AS DOUBLE) AS Estimated_Hours
  FROM ERP_ServiceAssignment a
  JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  LEFT JOIN ERP_Employee f ON f.Company = e.Company AND f.EmpNo = e.Foreman
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  WHERE a.Company = CompanyName
    AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR e.ServiceCenter = ServiceCenter)
    AND (v_From IS NULL OR a.PlannedStart >= v_From) AND (v_To IS NULL OR a.PlannedStart < v_To + INTERVAL 1 DAY)
    AND (TRIM(IFNULL(ForemanName, '')) = '' OR e.Foreman = TRIM(ForemanName) OR f.EmployeeName1 LIKE CONCAT('%', TRIM(ForemanName), '%'))
  ORDER BY IFNULL(e.EmployeeName1, e.EmpNo), e.EmpNo, a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- ERP: report of the segments not completed of the orders of ServiceCenter (NULL = all) dated (effective, else promise date) from FromDate to ToDate (empty = open) whose foreman is ForemanName (code or name; empty = any), with their planned hours and technicians.
CREATE PROCEDURE eScheduler_GetPendingWorkOrdersReport_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20), IN FromDate VARCHAR(40),
  IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(ToDate));
  SELECT o.ServiceOrder AS ServiceOrder_Number, s.Segment AS ServiceOrder_Segment_Number, o.ServiceCenter, o.CustomerCode, o.CustomerName,
         s.SegmentStatus AS SOSStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         o.EffectiveDate, o.PromiseDate, s.JobCode, s.JobCodeDescription, CAST(s.EstimatedHrs AS DOUBLE) AS Estimated_Hours,
         CAST(IFNULL(asg.Hours, 0) AS DOUBLE) AS Scheduled_Hours, CAST(s.ActualHrs AS DOUBLE) AS Actual_Hours,
         IF(asg.Hours IS NULL, 'No', 'Yes') AS Assigned, asg.Technicians, o.Foreman AS ForemanCode, o.ForemanName,
         s.TotalPartsShort AS Total_Parts_Short
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  LEFT JOIN (SELECT a.ServiceOrder, a.Segment,
                    SUM(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60)) AS Hours,
                    GROUP_CONCAT(DISTINCT a.ServiceEngineer ORDER BY a.ServiceEngineer SEPARATOR ', ') AS Technicians
             FROM ERP_ServiceAssignment a WHERE a.Company = CompanyName
             GROUP BY a.ServiceOrder, a.Segment) asg ON asg.ServiceOrder = s.ServiceOrder AND asg.Segment = s.Segment
  WHERE s.Company = CompanyName AND s.SegmentStatus <> 20
    AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR o.ServiceCenter = ServiceCenter)
    AND (v_From IS NULL OR COALESCE(o.EffectiveDate, o.PromiseDate) >= v_From)
    AND (v_To IS NULL OR COALESCE(o.EffectiveDate, o.PromiseDate) < v_To + INTERVAL 1 DAY)
    AND (TRIM(IFNULL(ForemanName, '')) = '' OR o.Foreman = TRIM(ForemanName) OR o.ForemanName LIKE CONCAT('%', TRIM(ForemanName), '%'))
  ORDER BY COALESCE(o.EffectiveDate, o.PromiseDate), o.ServiceOrder, s.Segment;
END //

-- ERP: report of the segments not completed with parts short (back ordered) of the orders of ServiceCenter (NULL = all) dated (effective, else promise date) from FromDate to ToDate (empty = open) whose foreman is ForemanName (empty = any).
CREATE PROCEDURE eScheduler_GetBackOrderReport_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20), IN FromDate VARCHAR(40),
  IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(ToDate));
  SELECT o.ServiceOrder AS ServiceOrder_Number, s.Segment AS ServiceOrder_Segment_Number, o.ServiceCenter, o.CustomerCode, o.CustomerName,
         s.SegmentStatus AS SOSStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         s.TotalPartsShort AS Total_Parts_Short, o.EffectiveDate, o.PromiseDate, s.JobCode, s.JobCodeDescription,
         CAST(s.EstimatedHrs AS DOUBLE) AS Estimated_Hours, o.Foreman AS ForemanCode, o.ForemanName,
         (SELECT MIN(a.PlannedStart) FROM ERP_ServiceAssignment a WHERE a.Company = s.Company AND a.ServiceOrder = s.ServiceOrder
           AND a.Segment = s.Segment) AS Start_Time
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  WHERE s.Company = CompanyName AND s.SegmentStatus <> 20 AND s.TotalPartsShort > 0
    AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR o.ServiceCenter = ServiceCenter)
    AND (v_From IS NULL OR COALESCE(o.EffectiveDate, o.PromiseDate) >= v_From)
    AND (v_To IS NULL OR COALESCE(o.EffectiveDate, o.PromiseDate) < v_To + INTERVAL 1 DAY)
    AND (TRIM(IFNULL(ForemanName, '')) = '' OR o.Foreman = TRIM(ForemanName) OR o.ForemanName LIKE CONCAT('%', TRIM(ForemanName), '%'))
  ORDER BY COALESCE(o.EffectiveDate, o.PromiseDate), o.ServiceOrder, s.Segment;
END //

-- ERP: report of the assignment lines of segments not completed whose order's promise date (from FromDate to ToDate; empty = open) has passed or falls before the line's planned end, of ServiceCenter (NULL = all) and foreman ForemanName (empty = any).
CREATE PROCEDURE eScheduler_GetAssignWithPromiseDateExpiredReport_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN FromDate VARCHAR(40), IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(ToDate));
  SELECT o.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number, a.LineNumber AS line_number, o.ServiceCenter, o.CustomerCode,
         o.CustomerName, o.PromiseDate, a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         a.ServiceEngineer AS Resource_ID, e.EmployeeName1 AS Resource_Name, s.SegmentStatus AS SOSStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         TIMESTAMPDIFF(DAY, o.PromiseDate, GREATEST(a.PlannedFinish, UTC_TIMESTAMP())) AS DaysPastPromise, o.Foreman AS ForemanCode, o.ForemanName
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  WHERE a.Company = CompanyName AND s.SegmentStatus <> 20 AND o.PromiseDate IS NOT NULL
    AND (o.PromiseDate < UTC_TIMESTAMP() OR a.PlannedFinish > o.PromiseDate)
    AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR o.ServiceCenter = ServiceCenter)
    AND (v_From IS NULL OR o.PromiseDate >= v_From) AND (v_To IS NULL OR o.PromiseDate < v_To + INTERVAL 1 DAY)
    AND (TRIM(IFNULL(ForemanName, '')) = '' OR o.Foreman = TRIM(ForemanName) OR o.ForemanName LIKE CONCAT('%', TRIM(ForemanName), '%'))
  ORDER BY o.PromiseDate, o.ServiceOrder, a.Segment, a.LineNumber;
END //

-- ERP: report of the technician EmpNo's assignment lines starting from FromDate to ToDate (both included; empty = open) with what he worked on each (eServiceTech_TaskTimeLog: first start, last end, hours).
CREATE PROCEDURE eScheduler_GetIndividualAssignReport_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(40), IN ToDate VARCHAR(40),
  IN EmpNo VARCHAR(20))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(ToDate));
  SELECT a.ServiceEngineer AS Resource_ID, e.EmployeeName1 AS Resource_Name, a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number,
         a.LineNumber AS line_number, a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         o.CustomerName, s.JobCode, s.JobCodeDescription, t.ActualStart, t.ActualEnd, CAST(IFNULL(t.Hours, 0) AS DOUBLE) AS Actual_Hours
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  LEFT JOIN (SELECT l.ServiceOrder, l.Segment, l.LineNumber, MIN(l.TaskStartTime) AS ActualStart, MAX(l.TaskEndTime) AS ActualEnd,
                    ROUND(SUM(TIMESTAMPDIFF(MINUTE, l.TaskStartTime, l.TaskEndTime)) / 60, 2) AS Hours
             FROM eServiceTech_TaskTimeLog l
             WHERE l.Company = CompanyName AND l.Technician = TRIM(EmpNo) AND l.TaskStartTime IS NOT NULL
             GROUP BY l.ServiceOrder, l.Segment, l.LineNumber) t
         ON t.ServiceOrder = a.ServiceOrder AND t.Segment = a.Segment AND t.LineNumber = a.LineNumber
  WHERE a.Company = CompanyName AND a.ServiceEngineer = TRIM(EmpNo)
    AND (v_From IS NULL OR a.PlannedStart >= v_From) AND (v_To IS NULL OR a.PlannedStart < v_To + INTERVAL 1 DAY)
  ORDER BY a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- ERP: one page (iPageIndex from 1, iPageSize; 0 = all) of the aging of the segments not completed of ServiceCenter ("", "ALL" or a list = those), of the statuses POrderStatusNo ("5,15"; empty = all) and service types PSegmentType (empty = all): AgeDays since the promise date (strAgingBy "PromiseDate") or the order date (EffectiveDate, otherwise), AgingBucket; strWhereClause / strOrderBy (the caller's WHERE / ORDER BY text over these columns) are applied with a prepared statement; TotalCount.
CREATE PROCEDURE eScheduler_GetAgingReport_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT, IN strWhereClause TEXT, IN strOrderBy VARCHAR(500),
  IN iPageIndex INT, IN iPageSize INT, IN strAgingBy VARCHAR(30), IN POrderStatusNo VARCHAR(100), IN PSegmentType VARCHAR(200))
BEGIN
  DECLARE v_Page INT DEFAULT GREATEST(IFNULL(iPageIndex, 1), 1);
  DECLARE v_Size INT DEFAULT IFNULL(iPageSize, 0);
  DECLARE v_ByPromise BOOLEAN DEFAULT LOWER(TRIM(IFNULL(strAgingBy, ''))) IN ('promisedate', 'promise', 'promise date');
  DECLARE v_Where TEXT DEFAULT TRIM(IFNULL(strWhereClause, ''));
  DECLARE v_Order VARCHAR(500) DEFAULT TRIM(IFNULL(strOrderBy, ''));

  -- The caller's fragments may carry their keyword, and T-SQL LIKE escapes ([%] a literal %).
  IF LOWER(v_Where) LIKE 'where %' THEN SET v_Where = TRIM(SUBSTRING(v_Where, 6)); END IF;
  IF LOWER(v_Where) LIKE 'and %' THEN SET v_Where = TRIM(SUBSTRING(v_Where, 4)); END IF;
  IF LOWER(v_Order) LIKE 'order by %' THEN SET v_Order = TRIM(SUBSTRING(v_Order, 9)); END IF;
  SET v_Where = REPLACE(REPLACE(v_Where, '[%]', '\\%'), '[_]', '\\_');

  DROP TEMPORARY TABLE IF EXISTS tmp_Aging, tmp_AgingHits;
  CREATE TEMPORARY TABLE tmp_Aging AS
  SELECT o.ServiceOrder AS ServiceOrder, s.Segment AS Segment, o.ServiceCenter AS ServiceCenter, c.ServiceCenterDesc AS ServiceCenterDesc,
         o.CustomerCode AS CustomerCode, o.CustomerName AS CustomerName, s.SegmentStatus AS SegmentStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS Status,
         s.ServiceType AS ServiceType, s.ServiceTypeDesc AS ServiceTypeDesc, s.JobCode AS JobCode, s.JobCodeDescription AS JobCodeDescription,
         o.EffectiveDate AS EffectiveDate, o.PromiseDate AS PromiseDate,
         IF(v_ByPromise, o.PromiseDate, o.EffectiveDate) AS AgingDate,
         DATEDIFF(UTC_DATE(), IF(v_ByPromise, o.PromiseDate, o.EffectiveDate)) AS AgeDays,
         CASE WHEN IF(v_ByPromise, o.PromiseDate, o.EffectiveDate) IS NULL THEN ''
              WHEN DATEDIFF(UTC_DATE(), IF(v_ByPromise, o.PromiseDate, o.EffectiveDate)) <= 30 THEN '0-30'
              WHEN DATEDIFF(UTC_DATE(), IF(v_ByPromise, o.PromiseDate, o.EffectiveDate)) <= 60 THEN '31-60'
              WHEN DATEDIFF(UTC_DATE(), IF(v_ByPromise, o.PromiseDate, o.EffectiveDate)) <= 90 THEN '61-90'
              ELSE '>90' END AS AgingBucket,
         CAST(s.EstimatedHrs AS DOUBLE) AS Estimated_Hours, CAST(s.ActualHrs AS DOUBLE) AS Actual_Hours,
         o.Foreman AS Foreman, o.ForemanName AS ForemanName
  FROM ERP_ServiceSegment s
  JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  LEFT JOIN ERP_ServiceCenter c ON c.Company = o.Company AND c.ServiceCenterID = o.ServiceCenter
  WHERE s.Company = CompanyName AND s.SegmentStatus <> 20
    AND (TRIM(IFNULL(ServiceCenter, '')) IN ('', 'ALL') OR fn_InList(o.ServiceCenter, ServiceCenter))
    AND (TRIM(IFNULL(POrderStatusNo, '')) = '' OR fn_InList(s.SegmentStatus, POrderStatusNo))
    AND (TRIM(IFNULL(PSegmentType, '')) = '' OR fn_InList(s.ServiceType, PSegmentType));

  SET @eSch_Sql = CONCAT('CREATE TEMPORARY TABLE tmp_AgingHits AS SELECT a.*, ROW_NUMBER() OVER (ORDER BY ',
                         IF(v_Order = '', '', CONCAT(v_Order, ', ')), 'AgeDays DESC, ServiceOrder, Segment) AS RowNo FROM tmp_Aging a',
                         IF(v_Where = '', '', CONCAT(' WHERE ', v_Where)));
  PREPARE eSch_Stmt FROM @eSch_Sql;
  EXECUTE eSch_Stmt;
  DEALLOCATE PREPARE eSch_Stmt;
  SET @eSch_Sql = NULL;

  SELECT (SELECT COUNT(*) FROM tmp_AgingHits) AS TotalCount, h.*
  FROM tmp_AgingHits h
  WHERE v_Size <= 0 OR h.RowNo BETWEEN (v_Page - 1) * v_Size + 1 AND v_Page * v_Size
  ORDER BY h.RowNo;
  DROP TEMPORARY TABLE IF EXISTS tmp_Aging, tmp_AgingHits;
END //

-- BI: the aging report as eScheduler_GetAgingReport_v1 (the BI connection points at the same database here).
CREATE PROCEDURE eScheduler_GetAgingReportBI_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT, IN strWhereClause TEXT, IN strOrderBy VARCHAR(500),
  IN iPageIndex INT, IN iPageSize INT, IN strAgingBy VARCHAR(30), IN POrderStatusNo VARCHAR(100), IN PSegmentType VARCHAR(200))
BEGIN
  CALL eScheduler_GetAgingReport_v1(CompanyName, ServiceCenter, strWhereClause, strOrderBy, iPageIndex, iPageSize, strAgingBy,
    POrderStatusNo, PSegmentType);
END //

-- ===== L15 Pending assignments =====

-- ERP: the technician EmpNo's assignment lines meeting the Days days (default 1) from FromDate that are not started (segment open or released, no started time log on the line).
CREATE PROCEDURE eScheduler_GetEmpUnstartedAssgnByDays_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20), IN FromDate VARCHAR(40),
  IN `Days` VARCHAR(10))
BEGIN
  DECLARE v_From DATE DEFAULT COALESCE(DATE(fn_ParseDate(FromDate)), UTC_DATE());
  DECLARE v_Days INT DEFAULT IF(TRIM(IFNULL(`Days`, '')) REGEXP '^[0-9]+$', GREATEST(CAST(TRIM(`Days`) AS INT), 1), 1);
  SELECT a.ServiceEngineer AS Resource_ID, e.EmployeeName1 AS Resource_Name, a.ServiceOrder AS So_Number, a.Segment AS So_Segment_Number,
         a.LineNumber AS line_number, a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus, COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10') AS AcceptRejectStatus, o.ServiceCenter,
         o.CustomerName, s.JobCode, s.JobCodeDescription
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
  WHERE a.Company = CompanyName AND a.ServiceEngineer = TRIM(EmpNo) AND s.SegmentStatus IN (5, 15)
    AND a.PlannedStart < v_From + INTERVAL v_Days DAY AND a.PlannedFinish > v_From
    AND NOT EXISTS (SELECT 1 FROM eServiceTech_TaskTimeLog l WHERE l.Company = a.Company AND l.ServiceOrder = a.ServiceOrder
                    AND l.Segment = a.Segment AND l.LineNumber = a.LineNumber AND l.Technician = a.ServiceEngineer AND l.TaskStartTime IS NOT NULL)
  ORDER BY a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- ===== L17 Delay and overrun notifications =====

-- eInfra: the notifications already raised for the technician EmpNo's assignment line (EstimatedStartTime..EstimatedEndTime) of a segment; NotificationMessage is the message code ("NtfDelayed", "NtfExceeded") the job compares, MessageText the text shown.
CREATE PROCEDURE eScheduler_NotificationExist_v1(IN Company VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment VARCHAR(10),
  IN EmpNo VARCHAR(20), IN EstimatedStartTime VARCHAR(40), IN EstimatedEndTime VARCHAR(40))
BEGIN
  DECLARE v_Start DATETIME DEFAULT fn_ParseDate(EstimatedStartTime);
  DECLARE v_End DATETIME DEFAULT fn_ParseDate(EstimatedEndTime);
  SELECT n.NotificationID, n.MessageCode AS NotificationMessage, n.NotificationMessage AS MessageText, n.CreationDate
  FROM eInfra_Notification n
  WHERE n.Company = Company AND n.SONo = TRIM(ServiceOrder) AND n.SOSNo = TRIM(ServiceSegment) AND n.TechnicianCode = TRIM(EmpNo)
    AND n.EstimatedStartTime <=> v_Start AND n.EstimatedEndTime <=> v_End
  ORDER BY n.NotificationID;
END //

-- ERP: the technician EmpNo's work on the segment planned StartDateTime..EndDateTime (his time logs overlapping it): first result maxHours, the latest end of his stopped work (NULL when none); second wip, the number of his tasks started and not stopped.
CREATE PROCEDURE eScheduler_CalculateExceededHrs_v1(IN Company VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment VARCHAR(10),
  IN EmpNo VARCHAR(20), IN StartDateTime VARCHAR(40), IN EndDateTime VARCHAR(40))
BEGIN
  DECLARE v_Start DATETIME DEFAULT fn_ParseDate(StartDateTime);
  DECLARE v_End DATETIME DEFAULT fn_ParseDate(EndDateTime);
  SELECT MAX(l.TaskEndTime) AS maxHours
  FROM eServiceTech_TaskTimeLog l
  WHERE l.Company = Company AND l.ServiceOrder = TRIM(ServiceOrder) AND CAST(l.Segment AS CHAR) = TRIM(ServiceSegment)
    AND l.Technician = TRIM(EmpNo) AND l.TaskStartTime IS NOT NULL AND l.TaskEndTime IS NOT NULL
    AND (v_End IS NULL OR COALESCE(l.TaskEstimatedStartTime, l.TaskStartTime) < v_End)
    AND (v_Start IS NULL OR COALESCE(l.TaskEstimatedEndTime, l.TaskEndTime) > v_Start);
  SELECT COUNT(*) AS wip
  FROM eServiceTech_TaskTimeLog l
  WHERE l.Company = Company AND l.ServiceOrder = TRIM(ServiceOrder) AND CAST(l.Segment AS CHAR) = TRIM(ServiceSegment)
    AND l.Technician = TRIM(EmpNo) AND l.TaskStartTime IS NOT NULL AND l.TaskEndTime IS NULL
    AND (v_End IS NULL OR COALESCE(l.TaskEstimatedStartTime, l.TaskStartTime) < v_End)
    AND (v_Start IS NULL OR COALESCE(l.TaskEstimatedEndTime, l.TaskStartTime) > v_Start);
END //

-- eInfra: raises a notification (MessageCode "NtfDelayed"/"NtfExceeded") about the technician EmployeeNo's assignment line of a segment, in the order's service centre and for its foreman when none is given; once per line and code.
CREATE PROCEDURE eScheduler_SaveNotification_v1(IN Company VARCHAR(10), IN ServiceCenter VARCHAR(20), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment VARCHAR(10), IN EstimatedStartTime VARCHAR(40), IN EstimatedEndTime VARCHAR(40), IN OtherLineNo VARCHAR(10),
  IN EmployeeNo VARCHAR(20), IN EmployeeForemen VARCHAR(50), IN MessageCode VARCHAR(20), IN IsRead VARCHAR(5))
BEGIN
  DECLARE v_Start DATETIME DEFAULT fn_ParseDate(EstimatedStartTime);
  DECLARE v_End DATETIME DEFAULT fn_ParseDate(EstimatedEndTime);
  DECLARE v_Order VARCHAR(20) DEFAULT TRIM(ServiceOrder);
  DECLARE v_Seg VARCHAR(10) DEFAULT TRIM(ServiceSegment);
  DECLARE v_Tech VARCHAR(20) DEFAULT TRIM(IFNULL(EmployeeNo, ''));
  DECLARE v_Center VARCHAR(20) DEFAULT TRIM(IFNULL(ServiceCenter, ''));
  DECLARE v_Foreman VARCHAR(50) DEFAULT TRIM(IFNULL(EmployeeForemen, ''));
  IF v_Center = '' THEN
    SET v_Center = IFNULL((SELECT o.ServiceCenter FROM ERP_ServiceOrder o WHERE o.Company = Company AND o.ServiceOrder = v_Order), '');
  END IF;
  IF v_Foreman = '' THEN
    SET v_Foreman = IFNULL((SELECT o.Foreman FROM ERP_ServiceOrder o WHERE o.Company = Company AND o.ServiceOrder = v_Order), '');
  END IF;
  INSERT INTO eInfra_Notification (Company, ServiceCenter, SONo, SOSNo, OtherLineNo, TechnicianCode, ForemanUser, EstimatedStartTime,
    EstimatedEndTime, MessageCode, NotificationMessage, IsRead, CreationDate)
  SELECT Company, v_Center, v_Order, v_Seg, IFNULL(OtherLineNo, '0'), v_Tech, v_Foreman, v_Start, v_End, IFNULL(MessageCode, ''),
         CASE MessageCode
           WHEN 'NtfDelayed' THEN CONCAT('Work on ', v_Order, '-', v_Seg, ' by ', v_Tech, ' started late (planned ',
                                         IFNULL(DATE_FORMAT(v_Start, '%m/%d/%Y %H:%i'), ''), ' UTC)')
           WHEN 'NtfExceeded' THEN CONCAT('Work on ', v_Order, '-', v_Seg, ' by ', v_Tech, ' ran past its planned end (',
                                          IFNULL(DATE_FORMAT(v_End, '%m/%d/%Y %H:%i'), ''), ' UTC)')
           ELSE IFNULL(MessageCode, '') END,
         TRIM(IFNULL(IsRead, '')) IN ('1', 'true', 'True'), UTC_TIMESTAMP()
  FROM DUAL
  WHERE NOT EXISTS (SELECT 1 FROM eInfra_Notification n WHERE n.Company = Company AND n.SONo = v_Order AND n.SOSNo = v_Seg
                    AND n.TechnicianCode = v_Tech AND n.EstimatedStartTime <=> v_Start AND n.EstimatedEndTime <=> v_End
                    AND n.MessageCode = IFNULL(MessageCode, ''));
END //

-- ERP: the assignment lines the notification job checks: of segments not completed, planned to start by now and to end from yesterday (UTC) on; EstStart/EstEnd UTC, AssignHrs the line's hours.
CREATE PROCEDURE eScheduler_GetAssignSO_Notification_v1(IN Company VARCHAR(10))
BEGIN
  SELECT a.Company, o.ServiceCenter, a.ServiceOrder, a.Segment AS ServiceSegment, a.LineNumber, a.ServiceEngineer AS EmpNo,
         a.PlannedStart AS EstStart, a.PlannedFinish AS EstEnd,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DECIMAL(9,2)) AS AssignHrs,
         s.SegmentStatus AS SOSStatus
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  WHERE a.Company = Company AND s.SegmentStatus <> 20 AND a.PlannedStart <= UTC_TIMESTAMP()
    AND a.PlannedFinish >= UTC_DATE() - INTERVAL 1 DAY
  ORDER BY a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //

-- eInfra: the notifications of the company's service centres ServiceCenter ('A','B') for the user EmployeeName matching SearchText, as eScheduler_GetAll_OR_Filter_Notification_v1 (TotalCount, then all rows; IsRead "0"/"1"/other, Days > 0 = of the last Days days).
CREATE PROCEDURE eScheduler_SearchNotificationForUser_v1(IN SearchText VARCHAR(200), IN EmployeeName VARCHAR(50), IN IsRead VARCHAR(5),
  IN Company VARCHAR(10), IN ServiceCenter TEXT, IN `Days` INT)
BEGIN
  CALL eScheduler_GetAll_OR_Filter_Notification_v1(EmployeeName, Company, ServiceCenter, 0, IsRead, `Days`, SearchText);
END //

-- ===== L18 Segment and technician details =====

-- ERP: the descriptions of the values of the code type Code in the culture CultureCode (the culture-free ones when it has none).
CREATE PROCEDURE eScheduler_GetMiscellaneousDetails_v1(IN CompanyName VARCHAR(10), IN Code VARCHAR(50), IN CultureCode VARCHAR(10))
BEGIN
  DECLARE v_Culture VARCHAR(10) DEFAULT TRIM(IFNULL(CultureCode, ''));
  IF NOT EXISTS (SELECT 1 FROM ERP_MiscellaneousCode m WHERE m.Company = CompanyName AND m.Code = TRIM(Code) AND m.CultureCode = v_Culture) THEN
    SET v_Culture = '';
  END IF;
  SELECT m.Code, m.CodeValue, m.Description, m.CultureCode
  FROM ERP_MiscellaneousCode m
  WHERE m.Company = CompanyName AND m.Code = TRIM(Code) AND m.CultureCode = v_Culture
  ORDER BY m.CodeValue;
END //

-- ERP: the service planning activity of a segment: ActivityNo, ServiceEventNo, RAMPContractNo, SegmentNo, Status1, PlannedDate (UTC; the segment's next planned date when the planning row has none).
CREATE PROCEDURE eScheduler_GetServicePlanningDetails_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment VARCHAR(10))
BEGIN
  SELECT p.ActivityNo, p.ServiceEventNo, p.RAMPContractNo, CAST(s.Segment AS CHAR) AS SegmentNo, p.Status AS Status1,
         COALESCE(p.PlannedDate, s.ServicePlanningDate) AS PlannedDate
  FROM ERP_ServiceSegment s
  JOIN ERP_ServicePlanning p ON p.Company = s.Company AND p.ServiceOrder = s.ServiceOrder AND p.Segment = s.Segment
  WHERE s.Company = CompanyName AND s.ServiceOrder = TRIM(ServiceOrder) AND CAST(s.Segment AS CHAR) = TRIM(ServiceSegment);
END //

-- ERP: the skills a segment asks for, one row a skill: its own (Source "Segment") and its job code's ("JobCode"), with descriptions.
CREATE PROCEDURE eScheduler_GetServiceOrderSkillDetails_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT x.SkillNo, x.SkillCode, k.SkillDescription, x.Source
  FROM (SELECT 1 AS SkillNo, s.Skill1 AS SkillCode, 'Segment' AS Source, s.Company, s.ServiceOrder, s.Segment FROM ERP_ServiceSegment s
        UNION ALL SELECT 2, s.Skill2, 'Segment', s.Company, s.ServiceOrder, s.Segment FROM ERP_ServiceSegment s
        UNION ALL SELECT 3, s.Skill3, 'Segment', s.Company, s.ServiceOrder, s.Segment FROM ERP_ServiceSegment s
        UNION ALL SELECT 1, s.JCSkill1, 'JobCode', s.Company, s.ServiceOrder, s.Segment FROM ERP_ServiceSegment s
        UNION ALL SELECT 2, s.JCSkill2, 'JobCode', s.Company, s.ServiceOrder, s.Segment FROM ERP_ServiceSegment s
        UNION ALL SELECT 3, s.JCSkill3, 'JobCode', s.Company, s.ServiceOrder, s.Segment FROM ERP_ServiceSegment s) x
  LEFT JOIN ERP_Skill k ON k.Company = x.Company AND k.SkillCode = x.SkillCode
  WHERE x.Company = CompanyName AND x.ServiceOrder = TRIM(ServiceOrder) AND x.Segment = ServiceSegment AND IFNULL(x.SkillCode, '') <> ''
  ORDER BY x.Source DESC, x.SkillNo;
END //

-- ERP: the tasks of a segment with Estimated_Hours in the company's labour unit (minutes, whole, when it rates in "min").
CREATE PROCEDURE eScheduler_GetServiceTaskDetails_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT t.TaskLine, t.TaskCode, t.TaskDescription,
         CAST(IF(LOWER(IFNULL(c.LaborRateTimeUnit, 'hrs')) = 'min', ROUND(t.EstimatedHrs * 60), t.EstimatedHrs) AS DOUBLE) AS Estimated_Hours
  FROM ERP_ServiceTask t
  LEFT JOIN ERP_Company c ON c.Company = t.Company
  WHERE t.Company = CompanyName AND t.ServiceOrder = TRIM(ServiceOrder) AND t.Segment = ServiceSegment
  ORDER BY t.TaskLine;
END //

-- ERP: the company's general settings of skills (SettingName, SettingValue).
CREATE PROCEDURE eScheduler_GetSkillsetGeneralSetting_v1(IN CompanyName VARCHAR(10))
BEGIN
  SELECT g.SettingName, g.SettingValue FROM ERP_SkillsetGeneralSetting g WHERE g.Company = CompanyName ORDER BY g.SettingName;
END //

-- ERP: the skills of the technician EmpNo (SkillNo 1-3) with descriptions.
CREATE PROCEDURE eScheduler_GetServiceEmployeeSkills_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20))
BEGIN
  SELECT x.EmpNo, x.SkillNo, x.SkillCode, k.SkillDescription
  FROM (SELECT e.Company, e.EmpNo, 1 AS SkillNo, e.Skill1 AS SkillCode FROM ERP_Employee e
        UNION ALL SELECT e.Company, e.EmpNo, 2, e.Skill2 FROM ERP_Employee e
        UNION ALL SELECT e.Company, e.EmpNo, 3, e.Skill3 FROM ERP_Employee e) x
  LEFT JOIN ERP_Skill k ON k.Company = x.Company AND k.SkillCode = x.SkillCode
  WHERE x.Company = CompanyName AND x.EmpNo = TRIM(EmpNo) AND IFNULL(x.SkillCode, '') <> ''
  ORDER BY x.SkillNo;
END //

-- ERP: the technician EmpNo's assignment lines not finished before today (UTC) with order, customer and work site, by start.
CREATE PROCEDURE eScheduler_GetServiceOrderAssignments_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20))
BEGIN
  SELECT a.ServiceEngineer AS EmpNo, a.ServiceOrder AS ServiceOrderNo, a.Segment AS ServiceSegmentNo, a.LineNumber,
         a.PlannedStart AS PlanStartTime, a.PlannedFinish AS PlanFinishTime,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS AssignmentDuration,
         COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10') AS AcceptRejectStatus, s.SegmentStatus AS SOSStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS SegmentStatus,
         o.ServiceCenter, o.CustomerCode, o.CustomerName, s.JobCode, s.JobCodeDescription, o.WorkAddr1, o.WorkAptNum, o.WorkCity,
         o.WorkState, o.WorkZip, o.WorkCntry
  FROM ERP_ServiceAssignment a
  JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  WHERE a.Company = CompanyName AND a.ServiceEngineer = TRIM(EmpNo) AND a.PlannedFinish >= UTC_DATE()
  ORDER BY a.PlannedStart, a.ServiceOrder, a.LineNumber;
END //
DELIMITER ;
