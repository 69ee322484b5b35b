-- Stand-in of the ERP's SOAP services (stubs/erp/, served as /erp): its own procedures over the ERP tables
-- (db/10_erp_tables.sql, db/14_erp_lines_tables.sql). The services themselves can't be had here; the stand-in's web
-- methods call these procedures and answer in the services' SOAP form. Inside a procedure table columns are written
-- with their alias; a bare name is the parameter.
DELIMITER //

-- ESTOpenServiceOrders.GetAllOpenServiceOrders: the order segments of the unit UnitNumber, optionally only of the
-- customer BusinessPartner, the order OrderNo, the order date OrderDate (en-US or ISO text) and the status Status
-- (text such as "Completed" or its code "20"). Amount: delivered parts, booked labour and used other costs at their
-- sales prices; Tax by each line's rate. Dates UTC. The stand-in's orders are all the ERP's own (legacyRecord "No").
CREATE PROCEDURE ErpStandIn_GetServiceOrderHistory(IN CompanyName VARCHAR(10), IN UnitNumber VARCHAR(30), IN BusinessPartner VARCHAR(20),
  IN OrderNo VARCHAR(20), IN OrderDate VARCHAR(30), IN Status VARCHAR(30))
BEGIN
  DECLARE v_Date DATE DEFAULT DATE(fn_ParseDate(OrderDate));
  SELECT h.*, ROUND(h.Amount + h.Tax, 2) AS Total
  FROM (
    SELECT o.CustomerCode AS businessPartner, o.CustomerName AS bpName, o.ServiceOrder AS OrderNo, o.ServiceCenter AS ServiceCenter,
           s.Segment AS segmentNumber, s.ServiceType AS serviceSegmentType, s.ServiceTypeDesc AS serviceType,
           s.JobCodeDescription AS jobDescription, s.ComponentClass AS componentCode, o.EffectiveDate AS OrderDate,
           o.PromiseDate AS PromiseDate,
           CASE s.SegmentStatus WHEN 5 THEN 'Open' WHEN 15 THEN 'Released' WHEN 20 THEN 'Completed' WHEN 40 THEN 'Started'
                WHEN 50 THEN 'Stopped' ELSE CAST(s.SegmentStatus AS CHAR) END AS Status,
           s.SegmentStatus AS StatusCode, 'No' AS legacyRecord,
           ROUND(IFNULL(p.Amount, 0) + IFNULL(l.Amount, 0) + IFNULL(x.Amount, 0), 2) AS Amount,
           ROUND(IFNULL(p.Tax, 0) + IFNULL(l.Tax, 0) + IFNULL(x.Tax, 0), 2) AS Tax
    FROM ERP_ServiceOrder o
    JOIN ERP_ServiceSegment s ON s.Company = o.Company AND s.ServiceOrder = o.ServiceOrder
    LEFT JOIN (SELECT pl.ServiceOrder, pl.Segment, SUM(pl.DeliveredQty * pl.SalesPrice) AS Amount,
                      SUM(pl.DeliveredQty * pl.SalesPrice * pl.TaxPercent / 100) AS Tax
               FROM ERP_ServicePartLine pl WHERE pl.Company = CompanyName GROUP BY pl.ServiceOrder, pl.Segment) p
           ON p.ServiceOrder = s.ServiceOrder AND p.Segment = s.Segment
    LEFT JOIN (SELECT ll.ServiceOrder, ll.Segment, SUM(ll.ActualHours * ll.SalesRate) AS Amount,
                      SUM(ll.ActualHours * ll.SalesRate * ll.TaxPercent / 100) AS Tax
               FROM ERP_ServiceLaborLine ll WHERE ll.Company = CompanyName GROUP BY ll.ServiceOrder, ll.Segment) l
           ON l.ServiceOrder = s.ServiceOrder AND l.Segment = s.Segment
    LEFT JOIN (SELECT ol.ServiceOrder, ol.Segment, SUM(ol.ActualQty * ol.SalesPrice) AS Amount,
                      SUM(ol.ActualQty * ol.SalesPrice * ol.TaxPercent / 100) AS Tax
               FROM ERP_ServiceOtherLine ol WHERE ol.Company = CompanyName GROUP BY ol.ServiceOrder, ol.Segment) x
           ON x.ServiceOrder = s.ServiceOrder AND x.Segment = s.Segment
    WHERE o.Company = CompanyName AND o.UnitNumber = TRIM(IFNULL(UnitNumber, ''))
      AND (TRIM(IFNULL(BusinessPartner, '')) = '' OR o.CustomerCode = TRIM(BusinessPartner))
      AND (TRIM(IFNULL(OrderNo, '')) = '' OR o.ServiceOrder = TRIM(OrderNo))
      AND (v_Date IS NULL OR DATE(o.EffectiveDate) = v_Date)
  ) h
  WHERE TRIM(IFNULL(Status, '')) = '' OR h.Status = TRIM(Status) OR CAST(h.StatusCode AS CHAR) = TRIM(Status)
  ORDER BY h.OrderDate DESC, h.OrderNo DESC, h.segmentNumber;
END //

-- ESTOrderLines.FetchAllServiceOrderLines: the lines of a segment in four results: the segment (one row when it exists
-- and its order's unit has the model Model and serial number SerialNumber, when they are given), its parts, its labour
-- and its other costs, each by line number.
CREATE PROCEDURE ErpStandIn_GetServiceOrderLines(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN Segment INT,
  IN Model VARCHAR(30), IN SerialNumber VARCHAR(30))
BEGIN
  DECLARE v_Found INT DEFAULT (
    SELECT COUNT(*) FROM ERP_ServiceSegment s JOIN ERP_ServiceOrder o ON o.Company = s.Company AND o.ServiceOrder = s.ServiceOrder
    WHERE s.Company = CompanyName AND s.ServiceOrder = TRIM(ServiceOrder) AND s.Segment = Segment
      AND (TRIM(IFNULL(Model, '')) = '' OR o.ModelNumber = TRIM(Model))
      AND (TRIM(IFNULL(SerialNumber, '')) = '' OR o.SerialNumber = TRIM(SerialNumber)));

  SELECT v_Found AS SegmentFound;
  SELECT p.LineNo, p.PartCode AS partCode, p.PartDescription AS partDescription, p.Warehouse AS warehouse,
         p.DeliveryType AS deliveryType, p.DeliveredQty AS deliveryQuantity, p.SalesPrice AS salesPrice
  FROM ERP_ServicePartLine p
  WHERE v_Found > 0 AND p.Company = CompanyName AND p.ServiceOrder = TRIM(ServiceOrder) AND p.Segment = Segment
  ORDER BY p.LineNo;
  SELECT l.LineNo, l.TaskCode AS taskCode, l.Description AS description, l.HourlyLaborType AS hourlyLaborType,
         l.ActualHours AS actualTime, l.SalesRate AS salesRate, l.WorkDate AS workDate, l.Employee AS employee
  FROM ERP_ServiceLaborLine l
  WHERE v_Found > 0 AND l.Company = CompanyName AND l.ServiceOrder = TRIM(ServiceOrder) AND l.Segment = Segment
  ORDER BY l.LineNo;
  SELECT x.LineNo, x.CostComponent AS costComponent, x.Description AS description, x.ActualQty AS actualQuantity,
         x.SalesPrice AS salesPrice
  FROM ERP_ServiceOtherLine x
  WHERE v_Found > 0 AND x.Company = CompanyName AND x.ServiceOrder = TRIM(ServiceOrder) AND x.Segment = Segment
  ORDER BY x.LineNo;
END //

-- BackOrderDetails.GetBackOrderDetails: the parts of a segment with the quantities estimated, delivered, still to be
-- delivered (estimated less delivered) and back-ordered, the planned receipt date of the back order (UTC, NULL when
-- none) and the warehouse.
CREATE PROCEDURE ErpStandIn_GetBackOrderDetails(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN Segment INT)
BEGIN
  SELECT CAST(p.LineNo AS CHAR) AS lineNo, p.PartCode AS partCode, p.PartDescription AS partDsca, p.DeliveryType AS deliType,
         IFNULL(w.WarehouseDesc, '') AS warehDsca, p.Warehouse AS warehCode, p.EstimatedQty AS estimatedQnty,
         GREATEST(p.EstimatedQty - p.DeliveredQty, 0) AS toBeDeliveredQnty, p.DeliveredQty AS deliveredQnty,
         p.BackOrderedQty AS backOrderedQnty, p.CorePrice AS corePrice,
         IF(p.BackOrderedQty > 0, p.PlannedReceiptDate, NULL) AS plandReceiptDate
  FROM ERP_ServicePartLine p
  LEFT JOIN ERP_Warehouse w ON w.Company = p.Company AND w.Warehouse = p.Warehouse
  WHERE p.Company = CompanyName AND p.ServiceOrder = TRIM(ServiceOrder) AND p.Segment = Segment
  ORDER BY p.LineNo;
END //

-- GetSetServiceText.retrieveText: the text of kind TextKind (1 complaint, 2 cause, 3 correction, 4 coverage, 5 general
-- remark) of a segment; no row when the segment is not there.
CREATE PROCEDURE ErpStandIn_GetServiceText(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN Segment INT, IN TextKind INT)
BEGIN
  SELECT CASE TextKind WHEN 1 THEN s.Complaint WHEN 2 THEN s.Cause WHEN 3 THEN s.Correction WHEN 4 THEN s.Coverage
              WHEN 5 THEN s.GeneralRemark END AS ServiceText
  FROM ERP_ServiceSegment s
  WHERE s.Company = CompanyName AND s.ServiceOrder = TRIM(ServiceOrder) AND s.Segment = Segment;
END //

-- GetSetServiceText.insertText: replaces the text of kind TextKind of a segment (empty: no text) and gives it back as
-- stored; no row when the segment is not there.
CREATE PROCEDURE ErpStandIn_SetServiceText(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN Segment INT, IN TextKind INT,
  IN ServiceText TEXT)
BEGIN
  DECLARE v_Text TEXT DEFAULT NULLIF(ServiceText, '');
  UPDATE ERP_ServiceSegment s
  SET s.Complaint = IF(TextKind = 1, v_Text, s.Complaint), s.Cause = IF(TextKind = 2, v_Text, s.Cause),
      s.Correction = IF(TextKind = 3, v_Text, s.Correction), s.Coverage = IF(TextKind = 4, v_Text, s.Coverage),
      s.GeneralRemark = IF(TextKind = 5, v_Text, s.GeneralRemark)
  WHERE s.Company = CompanyName AND s.ServiceOrder = TRIM(ServiceOrder) AND s.Segment = Segment AND TextKind BETWEEN 1 AND 5;
  CALL ErpStandIn_GetServiceText(CompanyName, ServiceOrder, Segment, TextKind);
END //

-- AddEditDelete.addEditDeleteLaborEntry: records one labour line as received. An edit line (ActionFlagLine "2") first
-- marks the entries so far of the same time log (Sequence) as replaced. Gives the new EntryId.
CREATE PROCEDURE ErpStandIn_AddLaborEntry(IN CompanyName VARCHAR(10), IN ActionFlag VARCHAR(5), IN ActionFlagLine VARCHAR(5),
  IN Sequence VARCHAR(20), IN EServiceTechRef VARCHAR(30), IN EditedReason VARCHAR(200), IN ServiceOrder VARCHAR(20), IN Segment INT,
  IN LineNumber INT, IN Employee VARCHAR(20), IN EmployeeForeman VARCHAR(20), IN OrderForeman VARCHAR(20), IN ComponentCode VARCHAR(20),
  IN Task VARCHAR(20), IN HourlyLaborType VARCHAR(10), IN Department VARCHAR(20), IN Shift VARCHAR(30), IN WorkDate DATETIME,
  IN StartTime DATETIME, IN EndTime DATETIME, IN RoundedStartTime DATETIME, IN RoundedEndTime DATETIME, IN ScheduledStartTime DATETIME,
  IN ScheduledEndTime DATETIME, IN Hours DECIMAL(9,2), IN RoundedHours DECIMAL(9,2), IN EstimatedHours DECIMAL(9,2),
  IN TimeZone VARCHAR(50), IN TimeLoginID VARCHAR(30), IN Source VARCHAR(50), IN CreatedBy VARCHAR(20))
BEGIN
  IF ActionFlagLine = '2' THEN
    UPDATE ERP_LaborEntry e SET e.Superseded = TRUE, e.SupersededOn = UTC_TIMESTAMP()
    WHERE e.Company = CompanyName AND e.Sequence = IFNULL(Sequence, '') AND e.ActionFlagLine = '1' AND NOT e.Superseded;
  END IF;
  INSERT INTO ERP_LaborEntry (Company, ActionFlag, ActionFlagLine, Sequence, EServiceTechRef, EditedReason, ServiceOrder, Segment,
    LineNumber, Employee, EmployeeForeman, OrderForeman, ComponentCode, Task, HourlyLaborType, Department, Shift, WorkDate, StartTime,
    EndTime, RoundedStartTime, RoundedEndTime, ScheduledStartTime, ScheduledEndTime, Hours, RoundedHours, EstimatedHours, TimeZone,
    TimeLoginID, Source, CreatedBy, ReceivedOn)
  VALUES (CompanyName, IFNULL(ActionFlag, ''), ActionFlagLine, IFNULL(Sequence, ''), IFNULL(EServiceTechRef, ''), IFNULL(EditedReason, ''),
    IFNULL(ServiceOrder, ''), Segment, LineNumber, IFNULL(Employee, ''), IFNULL(EmployeeForeman, ''), IFNULL(OrderForeman, ''),
    IFNULL(ComponentCode, ''), IFNULL(Task, ''), IFNULL(HourlyLaborType, ''), IFNULL(Department, ''), IFNULL(Shift, ''), WorkDate,
    StartTime, EndTime, RoundedStartTime, RoundedEndTime, ScheduledStartTime, ScheduledEndTime, Hours, RoundedHours, EstimatedHours,
    IFNULL(TimeZone, ''), IFNULL(TimeLoginID, ''), IFNULL(Source, ''), IFNULL(CreatedBy, ''), UTC_TIMESTAMP());
  SELECT LAST_INSERT_ID() AS EntryId;
END //
DELIMITER ;
