-- Procedures of allocation (eServiceBaanDBConnectionString).
DELIMITER //
-- Status and blocks of a segment before it is allocated or deallocated.
CREATE PROCEDURE eScheduler_CheckSegmentStatus_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment INT)
BEGIN
  SELECT s.SegmentStatus, o.BlockedForCredit AS BlockedForCreditHdr, o.BlockedForEstimate AS BlockedForEstimateHdr,
         s.BlockedForEstimate AS BlockedForEstimateSeg, s.TotalPartsShort AS Total_Parts_Short
  FROM ERP_ServiceSegment s JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
  WHERE s.Company = CompanyName AND s.ServiceOrder = ServiceOrder AND s.Segment = ServiceSegment;
END //

-- The shifts of the technicians of EmployeeList for the seven days from FromDate: SHIFTS "HH:mm-HH:mm~" and
-- ShiftName "name~" a day, WEEKOFF the day names off ("Saturday~Sunday~"), WEEKDATE "MM/dd/yyyy~" a day.
CREATE PROCEDURE eScheduler_GetShiftsByWeek_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(30), IN ServiceCenter VARCHAR(500), IN EmployeeList TEXT)
BEGIN
  DECLARE v_From DATE DEFAULT DATE(fn_ParseDate(FromDate));
  SELECT h.EmpNo AS EMPL,
         REPEAT(CONCAT(TIME_FORMAT(h.ShiftStart, '%H:%i'), '-', TIME_FORMAT(h.ShiftEnd, '%H:%i'), '~'), 7) AS SHIFTS,
         REPEAT(CONCAT(h.ShiftName, '~'), 7) AS ShiftName, h.WeekOff AS WEEKOFF,
         CONCAT_WS('~', DATE_FORMAT(v_From, '%m/%d/%Y'), DATE_FORMAT(v_From + INTERVAL 1 DAY, '%m/%d/%Y'),
           DATE_FORMAT(v_From + INTERVAL 2 DAY, '%m/%d/%Y'), DATE_FORMAT(v_From + INTERVAL 3 DAY, '%m/%d/%Y'),
           DATE_FORMAT(v_From + INTERVAL 4 DAY, '%m/%d/%Y'), DATE_FORMAT(v_From + INTERVAL 5 DAY, '%m/%d/%Y'),
           DATE_FORMAT(v_From + INTERVAL 6 DAY, '%m/%d/%Y'), '') AS WEEKDATE
  FROM ERP_EmployeeShift h
  WHERE h.Company = CompanyName AND fn_InList(h.EmpNo, EmployeeList);
END //
DELIMITER ;
