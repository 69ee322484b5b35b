-- Tables of eInfra (eInfraDBConnectionString): application settings and mail templates.
CREATE TABLE eInfra_ApplicationSettings (SettingKey VARCHAR(100) NOT NULL PRIMARY KEY, SettingValue VARCHAR(500) NOT NULL);

CREATE TABLE eInfra_MailTemplate (
  TemplateName VARCHAR(100) NOT NULL PRIMARY KEY, Subject VARCHAR(200) NOT NULL, Body TEXT NOT NULL, SendMail VARCHAR(5) NOT NULL DEFAULT 'true');

DELIMITER //
CREATE PROCEDURE eInfra_GetApplicationSettings()
BEGIN
  SELECT SettingKey, SettingValue FROM eInfra_ApplicationSettings;
END //
CREATE PROCEDURE eScheduler_GetDetailsByTemplateName_v1(IN TemplateName VARCHAR(100))
BEGIN
  SELECT t.TemplateName, t.Subject, t.Body, t.SendMail FROM eInfra_MailTemplate t WHERE t.TemplateName = TemplateName;
END //
DELIMITER ;

-- The service centres a user may work with, per application and company (comma separated), and the defaults.
CREATE TABLE eInfra_UserServiceCenter (
  UserName VARCHAR(50) NOT NULL, AppName VARCHAR(50) NOT NULL, Company VARCHAR(10) NOT NULL, ServiceCenters VARCHAR(500) NOT NULL,
  DefaultCompany VARCHAR(10) NOT NULL, DefaultServiceCenter VARCHAR(20) NOT NULL,
  PRIMARY KEY (UserName, AppName, Company));

-- What a user may do with each menu of an application.
CREATE TABLE eInfra_AccessRights (
  UserName VARCHAR(50) NOT NULL, AppName VARCHAR(50) NOT NULL, Menu VARCHAR(50) NOT NULL,
  CanView BOOLEAN NOT NULL DEFAULT TRUE, CanEdit BOOLEAN NOT NULL DEFAULT TRUE, CanNew BOOLEAN NOT NULL DEFAULT TRUE, CanDelete BOOLEAN NOT NULL DEFAULT TRUE,
  PRIMARY KEY (UserName, AppName, Menu));

-- Values of the users' profiles (ASP.NET profile properties such as UICulture).
CREATE TABLE eInfra_UserProfile (
  UserName VARCHAR(50) NOT NULL, PropertyName VARCHAR(50) NOT NULL, PropertyValue VARCHAR(500),
  PRIMARY KEY (UserName, PropertyName));
