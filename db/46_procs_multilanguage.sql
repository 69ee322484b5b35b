-- The _ML twins of the procedures: called instead of them when the user's ERP data language
-- (Session["CURR_USER_ERPDATALANG"]) is not en_US, with the same parameters plus DLCode, the language. The tables
-- here hold their texts in one language, so each hands on to its twin and gives its rows.
DELIMITER //

CREATE PROCEDURE eScheduler_GetInventoryByWarehouseLocation_ML_v1(IN CompanyName VARCHAR(10), IN PartCode VARCHAR(40),
  IN WarehouseCode VARCHAR(20), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetInventoryByWarehouseLocation_v1(CompanyName, PartCode, WarehouseCode);
END //

CREATE PROCEDURE eScheduler_GetInventoryByWarehouse_ML_v1(IN CompanyName VARCHAR(10), IN PartCode VARCHAR(40),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetInventoryByWarehouse_v1(CompanyName, PartCode);
END //

CREATE PROCEDURE eScheduler_GetIndividualAssignReport_ML_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(40),
  IN ToDate VARCHAR(40), IN EmpNo VARCHAR(20), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetIndividualAssignReport_v1(CompanyName, FromDate, ToDate, EmpNo);
END //

CREATE PROCEDURE eScheduler_GetServiceExecutionDetailsMechanicFilter_ML_v1(IN CompanyName VARCHAR(10),
  IN ServiceCenter VARCHAR(20), IN FromDate VARCHAR(30), IN ForemanName VARCHAR(100), IN SkillCode TEXT,
  IN ServiceCenterlist TEXT, IN TechnicianName VARCHAR(100), IN AvailabilityFromDate VARCHAR(30),
  IN AvailabilityToDate VARCHAR(30), IN iPageIndex INT, IN iPageSize INT, IN EmployeeLocation VARCHAR(100),
  IN Distance DOUBLE, IN Sorting VARCHAR(50), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceExecutionDetailsMechanicFilter_v1(CompanyName, ServiceCenter, FromDate, ForemanName,
    SkillCode, ServiceCenterlist, TechnicianName, AvailabilityFromDate, AvailabilityToDate, iPageIndex, iPageSize,
    EmployeeLocation, Distance, Sorting);
END //

CREATE PROCEDURE eScheduler_GetSkillList_ML_v1(IN CompanyName VARCHAR(10), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetSkillList_v1(CompanyName);
END //

CREATE PROCEDURE eScheduler_GetAgingReport_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT,
  IN strWhereClause TEXT, IN strOrderBy VARCHAR(500), IN iPageIndex INT, IN iPageSize INT, IN strAgingBy VARCHAR(30),
  IN POrderStatusNo VARCHAR(100), IN PSegmentType VARCHAR(200), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetAgingReport_v1(CompanyName, ServiceCenter, strWhereClause, strOrderBy, iPageIndex, iPageSize,
    strAgingBy, POrderStatusNo, PSegmentType);
END //

CREATE PROCEDURE eScheduler_GetAllBranchNamesForUser_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenterlist TEXT,
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetAllBranchNamesForUser_v1(CompanyName, ServiceCenterlist);
END //

CREATE PROCEDURE eScheduler_GetAllServiceOrdersPaging_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN ServiceCenterlist TEXT, IN iPageIndex INT, IN iPageSize INT, IN SearchCriteria TEXT, IN Sorting VARCHAR(500),
  IN WorkProgress INT, IN WarrantyExpDays VARCHAR(10), IN AllowExpWarranty VARCHAR(10), IN ShowOpenOrders VARCHAR(10),
  IN IsJapanAddressFormat VARCHAR(10), IN ShowBlockOrders VARCHAR(10), IN ShowActHrsExceedEstHrs VARCHAR(10),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetAllServiceOrdersPaging_v1(CompanyName, ServiceCenter, ServiceCenterlist, iPageIndex, iPageSize,
    SearchCriteria, Sorting, WorkProgress, WarrantyExpDays, AllowExpWarranty, ShowOpenOrders, IsJapanAddressFormat,
    ShowBlockOrders, ShowActHrsExceedEstHrs);
END //

CREATE PROCEDURE eScheduler_Employee_GetAll_ML_v1(IN ServiceCenterlist TEXT, IN CompanyName VARCHAR(10),
  IN Employee_ID VARCHAR(20), IN EmployeeName VARCHAR(100), IN iPageIndex INT, IN iPageSize INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_Employee_GetAll_v1(ServiceCenterlist, CompanyName, Employee_ID, EmployeeName, iPageIndex, iPageSize);
END //

CREATE PROCEDURE eScheduler_GetBackOrderReport_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN FromDate VARCHAR(40), IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetBackOrderReport_v1(CompanyName, ServiceCenter, FromDate, ToDate, ForemanName);
END //

CREATE PROCEDURE eScheduler_GetCustomerInformation_ML_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetCustomerInformation_v1(CompanyName, ServiceOrder, ServiceSegment);
END //

CREATE PROCEDURE eScheduler_GetDailySegmentAssigmentsForForeman_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT,
  IN FromDate VARCHAR(30), IN ForemanName VARCHAR(100), IN SkillCode TEXT, IN TechnicianName VARCHAR(100),
  IN Mechanic1 VARCHAR(100), IN Mechanic2 VARCHAR(100), IN AvailabilityFromDate VARCHAR(30),
  IN AvailabilityToDate VARCHAR(30), IN iPageIndex INT, IN iPageSize INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetDailySegmentAssigmentsForForeman_v1(CompanyName, ServiceCenter, FromDate, ForemanName, SkillCode,
    TechnicianName, Mechanic1, Mechanic2, AvailabilityFromDate, AvailabilityToDate, iPageIndex, iPageSize);
END //

CREATE PROCEDURE eScheduler_GetDailySegmentAssigments_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT,
  IN FromDate VARCHAR(30), IN Mechanic1 VARCHAR(100), IN Mechanic2 VARCHAR(100), IN iPageIndex INT, IN iPageSize INT,
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetDailySegmentAssigments_v1(CompanyName, ServiceCenter, FromDate, Mechanic1, Mechanic2, iPageIndex,
    iPageSize);
END //

CREATE PROCEDURE eScheduler_GetDefaultServiceCenter_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenterlist TEXT,
  OUT Result VARCHAR(100), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetDefaultServiceCenter_v1(CompanyName, ServiceCenterlist, Result);
END //

CREATE PROCEDURE eScheduler_GetDepartmentAddress_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(50),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetDepartmentAddress_v1(CompanyName, ServiceCenter);
END //

CREATE PROCEDURE eScheduler_GetEmpSegmentAssigmentsByDays_ML_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(40),
  IN `Days` VARCHAR(10), IN EmpNo VARCHAR(20), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetEmpSegmentAssigmentsByDays_v1(CompanyName, FromDate, `Days`, EmpNo);
END //

CREATE PROCEDURE eScheduler_GetEmpSegmentAssigmentsForWeek_ML_v1(IN CompanyName VARCHAR(10), IN FromDate VARCHAR(30),
  IN EmpNo VARCHAR(20), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetEmpSegmentAssigmentsForWeek_v1(CompanyName, FromDate, EmpNo);
END //

CREATE PROCEDURE eScheduler_GetMechanicAssignReport_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN FromDate VARCHAR(40), IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetMechanicAssignReport_v1(CompanyName, ServiceCenter, FromDate, ToDate, ForemanName);
END //

CREATE PROCEDURE eScheduler_GetPendingWorkOrdersReport_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter VARCHAR(20),
  IN FromDate VARCHAR(40), IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetPendingWorkOrdersReport_v1(CompanyName, ServiceCenter, FromDate, ToDate, ForemanName);
END //

CREATE PROCEDURE eScheduler_GetAssignWithPromiseDateExpiredReport_ML_v1(IN CompanyName VARCHAR(10),
  IN ServiceCenter VARCHAR(20), IN FromDate VARCHAR(40), IN ToDate VARCHAR(40), IN ForemanName VARCHAR(100),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetAssignWithPromiseDateExpiredReport_v1(CompanyName, ServiceCenter, FromDate, ToDate, ForemanName);
END //

CREATE PROCEDURE eScheduler_GetResourcesAssigned_ML_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetResourcesAssigned_v1(CompanyName, ServiceOrder, ServiceSegment);
END //

CREATE PROCEDURE eScheduler_GetServiceEmployeeDetails_MapView_ML_v1(IN CompanyName VARCHAR(10), IN EmployeeList TEXT,
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceEmployeeDetails_MapView_v1(CompanyName, EmployeeList);
END //

CREATE PROCEDURE eScheduler_GetServiceEmployeeDetails_ML_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceEmployeeDetails_v1(CompanyName, EmpNo);
END //

CREATE PROCEDURE eScheduler_GetServiceEmployeeSkills_ML_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceEmployeeSkills_v1(CompanyName, EmpNo);
END //

CREATE PROCEDURE eScheduler_GetServiceExecutionDetails_ExceptionReport_ML_v1(IN CompanyName VARCHAR(10),
  IN ServiceCenter VARCHAR(20), IN FromDate VARCHAR(40), IN TypeOfFilter VARCHAR(200), IN `Date` VARCHAR(30),
  IN AdvFilter VARCHAR(200), IN ForemanName VARCHAR(100), IN SkillCode TEXT, IN ServiceCenterlist TEXT,
  IN TechnicianName VARCHAR(100), IN iPageIndex INT, IN iPageSize INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceExecutionDetails_ExceptionReport_v1(CompanyName, ServiceCenter, FromDate, TypeOfFilter,
    `Date`, AdvFilter, ForemanName, SkillCode, ServiceCenterlist, TechnicianName, iPageIndex, iPageSize);
END //

CREATE PROCEDURE eScheduler_GetSegmentAssigmentsByDays_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT,
  IN FromDate VARCHAR(40), IN `Days` VARCHAR(10), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetSegmentAssigmentsByDays_v1(CompanyName, ServiceCenter, FromDate, `Days`);
END //

CREATE PROCEDURE eScheduler_GetServiceOrderSkillDetails_ML_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceOrderSkillDetails_v1(CompanyName, ServiceOrder, ServiceSegment);
END //

CREATE PROCEDURE eScheduler_GetServiceOrderAssignments_ML_v1(IN CompanyName VARCHAR(10), IN EmpNo VARCHAR(20),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceOrderAssignments_v1(CompanyName, EmpNo);
END //

CREATE PROCEDURE eScheduler_GetServiceTaskDetails_ML_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceTaskDetails_v1(CompanyName, ServiceOrder, ServiceSegment);
END //

CREATE PROCEDURE eScheduler_GetTechnician_ML_v1(IN CompanyName VARCHAR(10), IN ServiceCenter TEXT,
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetTechnician_v1(CompanyName, ServiceCenter);
END //

CREATE PROCEDURE eScheduler_GetWarrantyInformation_ML_v1(IN CompanyName VARCHAR(10), IN UnitNo VARCHAR(30),
  IN ServiceOrder VARCHAR(20), IN ServiceSegment INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetWarrantyInformation_v1(CompanyName, UnitNo, ServiceOrder, ServiceSegment);
END //

CREATE PROCEDURE eScheduler_IsEmployeeExist_ML_v1(IN Employee_ID VARCHAR(20), IN CompanyName VARCHAR(10),
  IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_IsEmployeeExist_v1(Employee_ID, CompanyName);
END //

CREATE PROCEDURE eScheduler_GetServiceOrderParts_ML_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment VARCHAR(10), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceOrderParts_v1(CompanyName, ServiceOrder, ServiceSegment);
END //

CREATE PROCEDURE eScheduler_GetServiceOrderSegmentDetailsForMail_ML_v1(IN CompanyName VARCHAR(10),
  IN ServiceOrder VARCHAR(20), IN ServiceSegment INT, IN LineNumber VARCHAR(10), IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceOrderSegmentDetailsForMail_v1(CompanyName, ServiceOrder, ServiceSegment, LineNumber);
END //

CREATE PROCEDURE eScheduler_GetServiceOrderSegmentDetails_MapView_ML_v1(IN CompanyName VARCHAR(10),
  IN ServiceOrder TEXT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceOrderSegmentDetails_MapView_v1(CompanyName, ServiceOrder);
END //

CREATE PROCEDURE eScheduler_GetServiceOrderSegmentDetails_ML_v1(IN CompanyName VARCHAR(10), IN ServiceOrder VARCHAR(20),
  IN ServiceSegment INT, IN DLCode VARCHAR(10))
BEGIN
  CALL eScheduler_GetServiceOrderSegmentDetails_v1(CompanyName, ServiceOrder, ServiceSegment);
END //

DELIMITER ;
