-- Procedures of eInfra (eInfraDBConnectionString): users' service centres and access rights.
DELIMITER //
-- The service centres of a user in a company (for one application, or any when AppName is NULL).
CREATE PROCEDURE eInfra_GetServiceCenterByUserandCompany(IN UserName VARCHAR(50), IN AppName VARCHAR(50), IN Company VARCHAR(10))
BEGIN
  SELECT u.ServiceCenters AS `Service Center`, u.Company, u.DefaultCompany AS `Default Company`,
         u.DefaultServiceCenter AS `Default Service Center`
  FROM eInfra_UserServiceCenter u
  WHERE u.UserName = UserName AND (AppName IS NULL OR u.AppName = AppName) AND u.Company = Company;
END //
-- The service centres of a company among a list ('A','B'), with their descriptions.
CREATE PROCEDURE eInfra_GetAllServiceCentersbyCompany(IN Company VARCHAR(10), IN ServiceCenterList TEXT)
BEGIN
  SELECT s.ServiceCenterID AS ServiceCenter, s.ServiceCenterDesc
  FROM ERP_ServiceCenter s WHERE s.Company = Company AND fn_InList(s.ServiceCenterID, ServiceCenterList)
  ORDER BY s.ServiceCenterID;
END //
-- What a user may do with each menu of an application.
CREATE PROCEDURE eInfra_GetAccessRights(IN UserName VARCHAR(50), IN AppName VARCHAR(50))
BEGIN
  SELECT a.Menu, a.CanView, a.CanEdit, a.CanNew, a.CanDelete FROM eInfra_AccessRights a WHERE a.UserName = UserName AND a.AppName = AppName;
END //
-- A user's profile values, and saving one.
CREATE PROCEDURE eInfra_GetUserProfile(IN UserName VARCHAR(50))
BEGIN
  SELECT p.PropertyName, p.PropertyValue FROM eInfra_UserProfile p WHERE p.UserName = UserName;
END //
CREATE PROCEDURE eInfra_SetUserProfile(IN UserName VARCHAR(50), IN PropertyName VARCHAR(50), IN PropertyValue VARCHAR(500))
BEGIN
  INSERT INTO eInfra_UserProfile VALUES (UserName, PropertyName, PropertyValue) ON DUPLICATE KEY UPDATE PropertyValue = VALUES(PropertyValue);
END //
DELIMITER ;
