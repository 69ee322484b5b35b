-- Procedures of the board (NewResourceAllocationCalendar_byOrder, first GET): service centres, order panel,
-- technician week matrix, holidays, customised grid columns and notification icons, bell count.
-- Parameter names are the code's SQL names without "@"; column names are the ones the code reads.
-- Inside a procedure a bare name is the parameter, so table columns are always written with their alias.
DELIMITER //
-- Whether any code of the list p_Codes ("A,B" or 'A','B') is in the list p_List (same forms).
CREATE FUNCTION fn_ListsOverlap(p_Codes TEXT, p_List TEXT) RETURNS BOOLEAN DETERMINISTIC
BEGIN
  DECLARE v_Rest TEXT DEFAULT REPLACE(REPLACE(REPLACE(IFNULL(p_Codes, ''), '''', ''), ' ', ''), '"', '');
  DECLARE v_Code VARCHAR(64);
  WHILE v_Rest <> '' DO
    SET v_Code = SUBSTRING_INDEX(v_Rest, ',', 1);
    IF v_Code <> '' AND fn_InList(v_Code, p_List) THEN RETURN TRUE; END IF;
    SET v_Rest = IF(LOCATE(',', v_Rest) > 0, SUBSTRING(v_Rest, LOCATE(',', v_Rest) + 1), '');
  END WHILE;
  RETURN FALSE;
END //

-- The first service centre of the list that the company has, as "code,description" in the OUT parameter Result
-- (NULL when none). A list that names none of them is taken as a login (Helper passes Session EXTEND_LOGIN_ID): then
-- the user's default service centre of the company.
CREATE PROCEDURE eScheduler_GetDefaultServiceCenter_v1(IN CompanyName VARCHAR(10), IN ServiceCenterlist TEXT, OUT Result VARCHAR(100))
BEGIN
  SET Result = (SELECT LEFT(CONCAT(c.ServiceCenterID, ',', IFNULL(c.ServiceCenterDesc, '')), 50)
                FROM ERP_ServiceCenter c
                WHERE c.Company = CompanyName AND (fn_InList(c.ServiceCenterID, ServiceCenterlist)
                  OR c.ServiceCenterID = (SELECT u.DefaultServiceCenter FROM eInfra_UserServiceCenter u
                                          WHERE u.UserName = ServiceCenterlist AND u.Company = CompanyName LIMIT 1))
                ORDER BY NOT fn_InList(c.ServiceCenterID, ServiceCenterlist), FIND_IN_SET(c.ServiceCenterID, REPLACE(REPLACE(REPLACE(ServiceCenterlist, '''', ''), ' ', ''), '"', '')), c.ServiceCenterID
                LIMIT 1);
END //

-- The company's service centres of the list ('A','B') with description and address (Session SERVICE_CENTER_LIST).
CREATE PROCEDURE eScheduler_GetAllBranchNamesForUser_v1(IN CompanyName VARCHAR(10), IN ServiceCenterlist TEXT)
BEGIN
  SELECT c.ServiceCenterID, c.ServiceCenterDesc, TRIM(CONCAT_WS(' ', c.DeptAddr1, c.DeptAddr2)) AS WorkSiteAddress,
         c.DeptAptNum AS WorkAptNum, c.DeptPost AS WorkPost, c.DeptCity AS WorkCity, c.WorkCounty, c.DeptState AS WorkState,
         c.DeptZip AS WorkZip, c.DeptCntry AS WorkCntry, c.WorkArea
  FROM ERP_ServiceCenter c
  WHERE c.Company = CompanyName AND fn_InList(c.ServiceCenterID, ServiceCenterlist)
  ORDER BY c.ServiceCenterID;
END //

-- The number of notifications of the company's service centres in the list that the user has not read (TotalCount).
CREATE PROCEDURE eScheduler_GetNotificationCountForUser_v1(IN EmployeeName VARCHAR(50), IN Company VARCHAR(10), IN ServiceCenter TEXT)
BEGIN
  SELECT COUNT(*) AS TotalCount
  FROM eInfra_Notification n
  WHERE n.Company = Company AND fn_InList(n.ServiceCenter, ServiceCenter) AND NOT n.IsRead
    AND NOT EXISTS (SELECT 1 FROM eInfra_NotificationRead r WHERE r.NotificationID = n.NotificationID AND r.UserName = EmployeeName);
END //

-- The unit the company rates labour in ("hrs" or "min"), one value ("hrs" when the company is unknown).
CREATE PROCEDURE eScheduler_GetLaborRateTimeUnit_v1(IN CompanyName VARCHAR(10))
BEGIN
  SELECT COALESCE((SELECT c.LaborRateTimeUnit FROM ERP_Company c WHERE c.Company = CompanyName), 'hrs') AS LaborRateTimeUnit;
END //

-- One page of service orders (iPageIndex from 1, iPageSize orders; 0 = all) with all their segments, one row a segment.
-- ServiceCenter "ALL" (or empty) means every centre of ServiceCenterlist ('A','B'); SearchCriteria and Sorting are the
-- page's WHERE / ORDER BY text over the result's columns (empty = none). ShowOpenOrders adds status 5, ShowBlockOrders
-- keeps orders blocked for credit or estimate, WarrantyExpDays/AllowExpWarranty give WarrantiesAboutToExpired,
-- IsJapanAddressFormat the order of WorkSiteAddresshdr, WorkProgress (1) the percentage WorkComplete,
-- ShowActHrsExceedEstHrs puts orders whose actual hours exceed the estimate first. Times are UTC; TotalCount = orders.
CREATE PROCEDURE eScheduler_GetAllServiceOrdersPaging_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20), IN ServiceCenterlist TEXT,
  IN iPageIndex INT, IN iPageSize INT, IN SearchCriteria TEXT, IN Sorting VARCHAR(500), IN WorkProgress INT, IN WarrantyExpDays VARCHAR(10),
  IN AllowExpWarranty VARCHAR(10), IN ShowOpenOrders VARCHAR(10), IN IsJapanAddressFormat VARCHAR(10), IN ShowBlockOrders VARCHAR(10),
  IN ShowActHrsExceedEstHrs VARCHAR(10))
BEGIN
  DECLARE v_Page INT DEFAULT GREATEST(IFNULL(iPageIndex, 1), 1);
  DECLARE v_Size INT DEFAULT IFNULL(iPageSize, 0);
  DECLARE v_WarrantyDays INT DEFAULT IF(TRIM(IFNULL(WarrantyExpDays, '')) REGEXP '^[0-9]+$', CAST(TRIM(WarrantyExpDays) AS INT), 0);
  DECLARE v_Criteria TEXT DEFAULT TRIM(IFNULL(SearchCriteria, ''));
  DECLARE v_Sorting VARCHAR(600) DEFAULT TRIM(IFNULL(Sorting, ''));
  DECLARE v_Total INT DEFAULT 0;

  -- The T-SQL LIKE escapes the page writes ([%] a literal %, [*] a literal *).
  SET v_Criteria = REPLACE(REPLACE(v_Criteria, '[%]', '\\%'), '[*]', '*');
  IF v_Sorting = '' AND LOWER(IFNULL(ShowActHrsExceedEstHrs, '')) = 'true' THEN SET v_Sorting = 'ActHrsMonthlyOrderSort'; END IF;

  DROP TEMPORARY TABLE IF EXISTS tmp_BoardSegments, tmp_BoardHits, tmp_BoardRank, tmp_BoardOrders;
  CREATE TEMPORARY TABLE tmp_BoardSegments AS
  SELECT o.Company AS Company, o.ServiceCenter AS ServiceCenter, sc.ServiceCenterDesc AS ServiceCenterDesc,
         o.ServiceOrder AS ServiceOrder_Number, s.Segment AS ServiceOrder_Segment_Number, IFNULL(asg.LineNumber, 0) AS LineNumber,
         o.ServiceOrderDesc AS ServiceOrderDesc, s.SegmentDesc AS SegmentDesc, s.SegmentStatus AS t_asta, s.SegmentStatus AS SegmentStatus,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS Status,
         CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
              WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS OrderStatus,
         o.CustomerCode AS CustomerCode, o.CustomerName AS CustomerName, o.InvCustomerName AS InvCustomerName,
         o.CustomerContact AS CustomerContact, o.ContactName AS ContactName, o.ContactTelephone AS ContactTelephone,
         o.CustMachine AS CustomerUnit, o.UnitNumber AS Unit_Number, o.UnitNumberDesc AS EquipmentDesc,
         o.ModelNumber AS Model, o.ModelNumberDesc AS ModelDesc, o.SerialNumber AS SerialNumber,
         o.Manufacturer AS Manufacturer, o.ManufacturerDesc AS ManufacturerDesc,
         s.JobCode AS JobCode, s.JobCodeDescription AS JobCodeDescription, s.ComponentClass AS ComponentClass,
         s.ComponentClassDesc AS ComponentClassDesc, s.ServiceType AS ServiceType, s.ServiceTypeDesc AS ServiceTypeDesc,
         s.Priority AS Priority, o.Foreman AS ForemanCode, o.ForemanName AS ForemanName,
         asg.EmployeeCode AS EmployeeCode, asg.EmployeeName AS EmployeeName,
         o.PromiseDate AS PromiseDate, o.EffectiveDate AS EffectiveDate,
         COALESCE(asg.StartTime, o.EffectiveDate, UTC_TIMESTAMP()) AS Start_Time,
         COALESCE(asg.EndTime, COALESCE(o.EffectiveDate, UTC_TIMESTAMP()) + INTERVAL ROUND(s.EstimatedHrs * 60) MINUTE) AS End_Time,
         CAST(IFNULL(asg.Hours, 0) AS DOUBLE) AS Scheduled_Hours, CAST(s.ActualHrs AS DOUBLE) AS Actual_Hours,
         CAST(s.EstimatedHrs AS DOUBLE) AS Estimated_Hours, s.TotalPartsShort AS Total_Parts_Short,
         o.BlockedForCredit AS BlockedForCreditHdr, o.BlockedForEstimate AS BlockedForEstimateHdr, s.BlockedForEstimate AS BlockedForEstimateSeg,
         CASE WHEN o.WarrantyEndDate IS NULL THEN ''
              WHEN o.WarrantyEndDate >= UTC_DATE() AND o.WarrantyEndDate <= UTC_DATE() + INTERVAL v_WarrantyDays DAY THEN 'active'
              WHEN o.WarrantyEndDate < UTC_DATE() AND LOWER(IFNULL(AllowExpWarranty, '')) = 'true' THEN 'inactive'
              ELSE '' END AS WarrantiesAboutToExpired,
         o.WarrantyEndDate AS WarrantyEndDate, s.ServicePlanningDate AS ServicePlanning, 'false' AS MonthlyOrder,
         IF(s.ActualHrs > s.EstimatedHrs, 0, 1) AS ActHrsMonthlyOrderSort,
         IF(IFNULL(WorkProgress, 0) = 1 AND s.EstimatedHrs > 0, LEAST(ROUND(s.ActualHrs * 100 / s.EstimatedHrs), 100), NULL) AS WorkComplete,
         s.Skill1 AS Skill1, s.Skill2 AS Skill2, s.Skill3 AS Skill3, s.JCSkill1 AS JCSkill1, s.JCSkill2 AS JCSkill2, s.JCSkill3 AS JCSkill3,
         o.WorkSiteAddressCode AS WorkSiteAddressCode, o.WorkAddr1 AS WorkAddr1, o.WorkAddr2 AS WorkAddr2, o.WorkAptNum AS WorkAptNum,
         o.WorkPost AS WorkPost, o.WorkCity AS WorkCity, o.WorkState AS WorkState, o.WorkZip AS WorkZip, o.WorkCntry AS WorkCntry,
         o.WorkCounty AS WorkCounty, o.WorkArea AS WorkArea,
         IF(LOWER(IFNULL(IsJapanAddressFormat, '')) = 'true',
            CONCAT_WS(', ', NULLIF(o.WorkZip, ''), NULLIF(o.WorkState, ''), NULLIF(o.WorkCity, ''), NULLIF(o.WorkAddr1, '')),
            CONCAT_WS(', ', NULLIF(o.WorkAddr1, ''), NULLIF(o.WorkAddr2, ''), NULLIF(o.WorkAptNum, ''), NULLIF(o.WorkPost, ''),
                      NULLIF(o.WorkCity, ''), NULLIF(o.WorkArea, ''), NULLIF(o.WorkZip, ''), NULLIF(o.WorkState, ''), NULLIF(o.WorkCntry, '')))
           AS WorkSiteAddresshdr,
         o.Latitude AS Latitude, o.Longitude AS Longitude
  FROM ERP_ServiceOrder o
  JOIN ERP_ServiceSegment s ON s.Company = o.Company AND s.ServiceOrder = o.ServiceOrder
  LEFT JOIN ERP_ServiceCenter sc ON sc.Company = o.Company AND sc.ServiceCenterID = o.ServiceCenter
  LEFT JOIN (SELECT a.ServiceOrder, a.Segment, MAX(a.LineNumber) AS LineNumber, MIN(a.PlannedStart) AS StartTime,
                    MAX(a.PlannedFinish) AS EndTime,
                    SUM(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60)) AS Hours,
                    GROUP_CONCAT(DISTINCT a.ServiceEngineer ORDER BY a.ServiceEngineer SEPARATOR ', ') AS EmployeeCode,
                    GROUP_CONCAT(DISTINCT IFNULL(e.EmployeeName1, a.ServiceEngineer) ORDER BY a.ServiceEngineer SEPARATOR ', ') AS EmployeeName
             FROM ERP_ServiceAssignment a
             LEFT JOIN ERP_Employee e ON e.Company = a.Company AND e.EmpNo = a.ServiceEngineer
             WHERE a.Company = CompanyName
             GROUP BY a.ServiceOrder, a.Segment) asg ON asg.ServiceOrder = s.ServiceOrder AND asg.Segment = s.Segment
  WHERE o.Company = CompanyName
    AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR o.ServiceCenter = ServiceCenter)
    AND (IFNULL(ServiceCenterlist, '') = '' OR fn_InList(o.ServiceCenter, ServiceCenterlist))
    AND (s.SegmentStatus IN (15, 20, 40, 50) OR (s.SegmentStatus = 5 AND LOWER(IFNULL(ShowOpenOrders, '')) = 'true'))
    AND (LOWER(IFNULL(ShowBlockOrders, '')) = 'true'
         OR (o.BlockedForCredit <> 'Yes' AND o.BlockedForEstimate <> 'Yes' AND s.BlockedForEstimate <> 'Yes'));

  SET @eSch_Sql = CONCAT('CREATE TEMPORARY TABLE tmp_BoardHits AS SELECT * FROM tmp_BoardSegments',
                         IF(v_Criteria = '', '', CONCAT(' WHERE ', v_Criteria)));
  PREPARE eSch_Stmt FROM @eSch_Sql;
  EXECUTE eSch_Stmt;
  DEALLOCATE PREPARE eSch_Stmt;

  -- An order takes the place of its first segment in the sorting.
  SET @eSch_Sql = CONCAT('CREATE TEMPORARY TABLE tmp_BoardRank AS SELECT ServiceOrder_Number, MIN(RowNo) AS FirstRow FROM ',
                         '(SELECT ServiceOrder_Number, ROW_NUMBER() OVER (ORDER BY ', IF(v_Sorting = '', '', CONCAT(v_Sorting, ', ')),
                         'ServiceOrder_Number, ServiceOrder_Segment_Number) AS RowNo FROM tmp_BoardHits) r GROUP BY ServiceOrder_Number');
  PREPARE eSch_Stmt FROM @eSch_Sql;
  EXECUTE eSch_Stmt;
  DEALLOCATE PREPARE eSch_Stmt;
  SET @eSch_Sql = NULL;

  CREATE TEMPORARY TABLE tmp_BoardOrders AS
  SELECT r.ServiceOrder_Number, ROW_NUMBER() OVER (ORDER BY r.FirstRow) AS OrderNo FROM tmp_BoardRank r;
  SET v_Total = (SELECT COUNT(*) FROM tmp_BoardOrders);

  SELECT v_Total AS TotalCount, h.*
  FROM tmp_BoardHits h JOIN tmp_BoardOrders p ON p.ServiceOrder_Number = h.ServiceOrder_Number
  WHERE v_Size <= 0 OR p.OrderNo BETWEEN (v_Page - 1) * v_Size + 1 AND v_Page * v_Size
  ORDER BY p.OrderNo, h.ServiceOrder_Segment_Number;

  DROP TEMPORARY TABLE IF EXISTS tmp_BoardSegments, tmp_BoardHits, tmp_BoardRank, tmp_BoardOrders;
END //

-- The grid columns the user shows for Type ("Order"/"More") and SubType ("Header"/"Segment") with their order
-- (ColumnName = the column's HeaderText, ColOrder unique); Mode "" gives the visible ones, any other Mode all of them.
CREATE PROCEDURE eScheduler_LoadCustomizedColumns_v1(IN UserId VARCHAR(50), IN Type VARCHAR(20), IN SubType VARCHAR(20), IN Mode VARCHAR(20))
BEGIN
  SELECT c.ColumnId, c.ColumnName, COALESCE(u.ColumnOrder, c.DefaultOrder) AS ColOrder,
         COALESCE(u.VisibleFlag, c.DefaultVisible) AS VisibleFlag, u.ColumnId IS NULL AS DefaultFlag, c.Type, c.SubType
  FROM eInfra_GridColumn c
  LEFT JOIN eInfra_UserGridColumn u ON u.ColumnId = c.ColumnId AND u.UserId = TRIM(UserId) AND NOT u.DefaultFlag
  WHERE c.Type = Type AND c.SubType = SubType
    AND (IFNULL(Mode, '') <> '' OR COALESCE(u.VisibleFlag, c.DefaultVisible))
  ORDER BY COALESCE(u.ColumnOrder, c.DefaultOrder), c.ColumnId;
END //

-- The notification icons the user shows, in the user's order (the row index names the icon control imgOrderNotifi<i> /
-- imgSegNotifi<i>); Mode "" gives the visible ones, any other Mode all of them.
CREATE PROCEDURE eScheduler_LoadCustomizedNotifications_v1(IN UserId VARCHAR(50), IN Mode VARCHAR(20))
BEGIN
  SELECT t.NotifnId, t.NotifnName, t.NotifnValue, t.notifnImgPath, COALESCE(u.NotifnOrder, t.DefaultOrder) AS NotifnOrder,
         COALESCE(u.VisibleFlag, t.DefaultVisible) AS VisibleFlag, u.NotifnId IS NULL AS DefaultFlag
  FROM eInfra_NotificationType t
  LEFT JOIN eInfra_UserNotificationType u ON u.NotifnId = t.NotifnId AND u.UserId = TRIM(UserId) AND NOT u.DefaultFlag
  WHERE IFNULL(Mode, '') <> '' OR COALESCE(u.VisibleFlag, t.DefaultVisible)
  ORDER BY COALESCE(u.NotifnOrder, t.DefaultOrder), t.NotifnId;
END //

-- One page of the technicians of the service centres ServiceCenterlist ('A','B') that have a shift, filtered by foreman,
-- skills (SkillCode 'S1','S2': any of them), name or code, leave in the availability dates and distance in metres
-- (Distance) from EmployeeLocation ("latitude longitude"), sorted by Sorting ("Name", or "ID"/"Code"); one row a
-- technician and assignment of the week from FromDate (start_datetime/end_datetime UTC, NULL without assignment).
CREATE PROCEDURE eScheduler_GetServiceExecutionDetailsMechanicFilter_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN FromDate VARCHAR(30), IN ForemanName VARCHAR(100), IN SkillCode TEXT, IN ServiceCenterlist TEXT, IN TechnicianName VARCHAR(100),
  IN AvailabilityFromDate VARCHAR(30), IN AvailabilityToDate VARCHAR(30), IN iPageIndex INT, IN iPageSize INT,
  IN EmployeeLocation VARCHAR(100), IN Distance DOUBLE, IN Sorting VARCHAR(50))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  DECLARE v_Page INT DEFAULT GREATEST(IFNULL(iPageIndex, 1), 1);
  DECLARE v_Size INT DEFAULT IFNULL(iPageSize, 0);
  DECLARE v_ById BOOLEAN DEFAULT LOWER(TRIM(IFNULL(Sorting, ''))) IN ('id', 'code', 'empno', 'employeecode', 'resourceid', 'resource_id');
  DECLARE v_AvailFrom DATE DEFAULT DATE(fn_ParseDate(AvailabilityFromDate));
  DECLARE v_AvailTo DATE DEFAULT DATE(fn_ParseDate(AvailabilityToDate));
  DECLARE v_Lat DOUBLE DEFAULT NULL;
  DECLARE v_Lng DOUBLE DEFAULT NULL;
  DECLARE v_Total INT DEFAULT 0;

  IF v_From IS NULL THEN SET v_From = UTC_DATE(); END IF;
  IF v_AvailTo IS NULL THEN SET v_AvailTo = v_AvailFrom; END IF;
  IF TRIM(IFNULL(EmployeeLocation, '')) REGEXP '^-?[0-9.]+ +-?[0-9.]+$' AND IFNULL(Distance, 0) > 0 THEN
    SET v_Lat = CAST(SUBSTRING_INDEX(TRIM(EmployeeLocation), ' ', 1) AS DOUBLE);
    SET v_Lng = CAST(SUBSTRING_INDEX(TRIM(EmployeeLocation), ' ', -1) AS DOUBLE);
  END IF;

  DROP TEMPORARY TABLE IF EXISTS tmp_BoardTechs;
  CREATE TEMPORARY TABLE tmp_BoardTechs AS
  SELECT e.EmpNo AS EmpNo, e.EmployeeName1 AS EmployeeName1, e.ServiceCenter AS ServiceCenter, e.Foreman AS Foreman,
         e.Skill1 AS Skill1, e.Skill2 AS Skill2, e.Skill3 AS Skill3,
         TIME_FORMAT(h.ShiftStart, '%H:%i') AS StartTime, TIME_FORMAT(h.ShiftEnd, '%H:%i') AS EndTime, h.ShiftName AS ShiftName,
         h.WeekOff AS WeekOff,
         ROW_NUMBER() OVER (ORDER BY IF(v_ById, e.EmpNo, IFNULL(e.EmployeeName1, e.EmpNo)), e.EmpNo) AS RowNo
  FROM ERP_Employee e
  JOIN ERP_EmployeeShift h ON h.Company = e.Company AND h.EmpNo = e.EmpNo
  WHERE e.Company = CompanyName
    AND (ServiceCenter IS NULL OR ServiceCenter IN ('', 'ALL') OR e.ServiceCenter = ServiceCenter)
    AND (IFNULL(ServiceCenterlist, '') = '' OR fn_InList(e.ServiceCenter, ServiceCenterlist))
    AND (IFNULL(ForemanName, '') = '' OR e.Foreman = ForemanName
         OR EXISTS (SELECT 1 FROM ERP_Employee f WHERE f.Company = e.Company AND f.EmpNo = e.Foreman
                    AND f.EmployeeName1 LIKE CONCAT('%', ForemanName, '%')))
    AND (IFNULL(SkillCode, '') = '' OR fn_InList(e.Skill1, SkillCode) OR fn_InList(e.Skill2, SkillCode) OR fn_InList(e.Skill3, SkillCode))
    AND (IFNULL(TechnicianName, '') = '' OR e.EmployeeName1 LIKE CONCAT('%', TechnicianName, '%') OR e.EmpNo LIKE CONCAT('%', TechnicianName, '%'))
    AND (v_AvailFrom IS NULL OR NOT EXISTS (SELECT 1 FROM eInfra_EmployeeHoliday l WHERE l.Organisation_ID = e.Company
         AND l.Employee_ID = e.EmpNo AND l.Holiday_FromDate <= v_AvailTo AND l.Holiday_ToDate >= v_AvailFrom))
    AND (v_Lat IS NULL OR (e.Latitude IS NOT NULL AND e.Longitude IS NOT NULL
         AND ST_Distance_Sphere(POINT(e.Longitude, e.Latitude), POINT(v_Lng, v_Lat)) <= Distance));
  SET v_Total = (SELECT COUNT(*) FROM tmp_BoardTechs);

  SELECT v_Total AS TotalCount, t.EmpNo AS Resource_ID, t.EmployeeName1 AS Resource_Name, t.ServiceCenter AS Service_Center_Code,
         t.Foreman AS Foreman, t.Skill1 AS Skill1, t.Skill2 AS Skill2, t.Skill3 AS Skill3,
         t.StartTime AS StartTime, t.EndTime AS EndTime, t.ShiftName AS ShiftName, t.WeekOff AS WeekOff,
         a.PlannedStart AS start_datetime, a.PlannedFinish AS end_datetime,
         a.ServiceOrder AS SO_Number, a.Segment AS SO_Segment_Number, a.LineNumber AS Line_Number,
         CAST(IFNULL(a.AssignmentDuration, TIMESTAMPDIFF(MINUTE, a.PlannedStart, a.PlannedFinish) / 60) AS DOUBLE) AS Activity_Hours,
         s.SegmentStatus AS SOSStatus, IF(a.ServiceOrder IS NULL, NULL, COALESCE(NULLIF(a.AcceptRejectStatus, ''), '10')) AS AcceptRejectStatus,
         s.TotalPartsShort AS Total_Parts_Short, o.CustomerName AS CustomerName,
         TRIM(SUBSTRING_INDEX(o.ContactName, ' ', 1)) AS FirstName,
         IF(LOCATE(' ', TRIM(o.ContactName)) > 0, TRIM(SUBSTRING(TRIM(o.ContactName), LOCATE(' ', TRIM(o.ContactName)) + 1)), '') AS LastName,
         o.ContactTelephone AS Telephone, s.JobCode AS JobCode, s.JobCodeDescription AS JobCodeDescription,
         o.CustMachine AS CustMach, o.UnitNumber AS UnitNumber, o.ModelNumber AS ModelNumber, o.ModelNumberDesc AS ModelNoDesc,
         o.SerialNumber AS SerialNo
  FROM tmp_BoardTechs t
  LEFT JOIN ERP_ServiceAssignment a ON a.Company = CompanyName AND a.ServiceEngineer = t.EmpNo
        AND a.PlannedStart < v_From + INTERVAL 8 DAY AND a.PlannedFinish > v_From - INTERVAL 1 DAY
  LEFT JOIN ERP_ServiceSegment s ON s.Company = a.Company AND s.ServiceOrder = a.ServiceOrder AND s.Segment = a.Segment
  LEFT JOIN ERP_ServiceOrder o ON o.Company = a.Company AND o.ServiceOrder = a.ServiceOrder
  WHERE v_Size <= 0 OR t.RowNo BETWEEN (v_Page - 1) * v_Size + 1 AND v_Page * v_Size
  ORDER BY t.RowNo, a.PlannedStart, a.ServiceOrder, a.LineNumber;

  DROP TEMPORARY TABLE IF EXISTS tmp_BoardTechs;
END //

-- The leave of all employees of the organisation (company) that meets the dates Holiday_FromDate..Holiday_ToDate;
-- Holiday_FromDate/Holiday_ToDate as text "MM/dd/yyyy".
CREATE PROCEDURE eScheduler_GetAllEmpWeekHolidaysForAllEmployee_v1(IN Organisation_ID VARCHAR(10), IN Holiday_FromDate VARCHAR(30),
  IN Holiday_ToDate VARCHAR(30))
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(Holiday_FromDate));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(Holiday_ToDate));
  SELECT h.Holiday_ID, h.Organisation_ID, h.Employee_ID, DATE_FORMAT(h.Holiday_FromDate, '%m/%d/%Y') AS Holiday_FromDate,
         DATE_FORMAT(h.Holiday_ToDate, '%m/%d/%Y') AS Holiday_ToDate
  FROM eInfra_EmployeeHoliday h
  WHERE h.Organisation_ID = Organisation_ID
    AND (v_To IS NULL OR h.Holiday_FromDate <= v_To) AND (v_From IS NULL OR h.Holiday_ToDate >= v_From)
  ORDER BY h.Employee_ID, h.Holiday_FromDate;
END //

-- The organisation's holidays from StartDateTime to EndDateTime (both included) of any service centre of ServiceCenter
-- ("A,B"; empty = all); Holiday_FromDate = Holiday_ToDate = the date as text "MM/dd/yyyy", ServiceCenter comma separated.
CREATE PROCEDURE eScheduler_GetWeekHolidays_v1(IN Organisation_ID VARCHAR(10), IN StartDateTime VARCHAR(30), IN EndDateTime VARCHAR(30),
  IN ServiceCenter TEXT)
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(StartDateTime));
  DECLARE v_To DATE DEFAULT DATE(fn_ParseDate(EndDateTime));
  SELECT h.Holiday_ID, h.Organisation_ID, h.HolidayName, DATE_FORMAT(h.HolidayDate, '%m/%d/%Y') AS Holiday_FromDate,
         DATE_FORMAT(h.HolidayDate, '%m/%d/%Y') AS Holiday_ToDate, REPLACE(h.ServiceCenter, ' ', '') AS ServiceCenter
  FROM eInfra_OrganisationHoliday h
  WHERE h.Organisation_ID = Organisation_ID
    AND (v_From IS NULL OR h.HolidayDate >= v_From) AND (v_To IS NULL OR h.HolidayDate <= v_To)
    AND (TRIM(IFNULL(ServiceCenter, '')) = '' OR fn_ListsOverlap(h.ServiceCenter, ServiceCenter))
  ORDER BY h.HolidayDate, h.Holiday_ID;
END //
DELIMITER ;
