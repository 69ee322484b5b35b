-- Procedures of the library's ERP lookups over the tables of db/14_erp_lines_tables.sql (job L8: unit warranties; L10:
-- the parts of a segment).
-- Parameter names are the code's SQL names without "@"; inside a procedure table columns are written with their alias.
DELIMITER //

-- ERP: the warranties of the unit UnitNo (EquipmentManager.GetWarrantyInfo). With a ServiceOrder the unit is the
-- order's when UnitNo is empty, and with a segment ServiceSegment (> 0) of the order only the warranties of the whole
-- unit and of the segment's component class are given. Status from today's date (UTC): "Active", "Expired" or "Not yet active".
CREATE PROCEDURE eScheduler_GetWarrantyInformation_v1(IN CompanyName VARCHAR(10), IN UnitNo VARCHAR(30), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT)
BEGIN
  DECLARE v_Unit VARCHAR(30) DEFAULT NULLIF(TRIM(IFNULL(UnitNo, '')), '');
  DECLARE v_Component VARCHAR(20) DEFAULT NULL;
  DECLARE v_Segment BOOLEAN DEFAULT FALSE;

  IF TRIM(IFNULL(ServiceOrder, '')) <> '' THEN
    IF v_Unit IS NULL THEN
      SET v_Unit = (SELECT o.UnitNumber FROM ERP_ServiceOrder o WHERE o.Company = CompanyName AND o.ServiceOrder = TRIM(ServiceOrder));
    END IF;
    IF IFNULL(ServiceSegment, 0) > 0 THEN
      SELECT TRUE, s.ComponentClass INTO v_Segment, v_Component
      FROM ERP_ServiceSegment s
      WHERE s.Company = CompanyName AND s.ServiceOrder = TRIM(ServiceOrder) AND s.Segment = ServiceSegment;
    END IF;
  END IF;

  SELECT w.WarrantyCerNo, w.WarrantyCode, w.Description, w.StartDate, w.EndDate,
         CASE WHEN UTC_DATE() < w.StartDate THEN 'Not yet active' WHEN UTC_DATE() > w.EndDate THEN 'Expired' ELSE 'Active' END AS Status,
         w.StartReading, w.EndReading
  FROM ERP_UnitWarranty w
  WHERE w.Company = CompanyName AND w.UnitNumber = v_Unit
    AND (NOT v_Segment OR w.ComponentClass IS NULL OR w.ComponentClass = v_Component)
  ORDER BY w.StartDate, w.WarrantyCerNo;
END //

-- ERP: the parts of the segment ServiceSegment of an order (ServiceOrderPartsManager.FetchServiceOrderParts), by line,
-- with the quantities still to deliver and the planned receipt (UTC) of a back-ordered part.
CREATE PROCEDURE eScheduler_GetServiceOrderParts_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20), IN ServiceSegment VARCHAR(10))
BEGIN
  SELECT p.LineNo, p.PartCode, p.PartDescription, p.Warehouse, w.WarehouseDesc, p.DeliveryType, p.EstimatedQty, p.DeliveredQty,
         GREATEST(p.EstimatedQty - p.DeliveredQty, 0) AS ToBeDeliveredQty, p.BackOrderedQty,
         IF(p.BackOrderedQty > 0, p.PlannedReceiptDate, NULL) AS PlannedReceiptDate, p.SalesPrice, p.CorePrice
  FROM ERP_ServicePartLine p
  LEFT JOIN ERP_Warehouse w ON w.Company = p.Company AND w.Warehouse = p.Warehouse
  WHERE p.Company = CompanyName AND p.ServiceOrder = TRIM(ServiceOrder) AND CAST(p.Segment AS CHAR) = TRIM(ServiceSegment)
  ORDER BY p.LineNo;
END //
DELIMITER ;
