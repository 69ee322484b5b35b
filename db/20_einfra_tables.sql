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
