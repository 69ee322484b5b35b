-- Tables of eInfra (eInfraDBConnectionString) the board reads besides the settings: customised grid columns and
-- notification icons (defaults and per user), the notifications themselves, organisation and employee holidays.

-- The columns the user may show in the board's grids: Type "Order" (gvSOS1/gvDetail1) or "More" (gvSOS2/gvDetail2),
-- SubType "Header" (order rows) or "Segment" (segment rows); ColumnName is the grid column's HeaderText.
CREATE TABLE eInfra_GridColumn (
  ColumnId INT NOT NULL, Type VARCHAR(20) NOT NULL, SubType VARCHAR(20) NOT NULL, ColumnName VARCHAR(100) NOT NULL,
  DefaultOrder INT NOT NULL, DefaultVisible BOOLEAN NOT NULL DEFAULT TRUE,
  PRIMARY KEY (ColumnId), UNIQUE KEY (Type, SubType, ColumnName));

-- A user's own order and visibility of a grid column (DefaultFlag: use the column's defaults again).
CREATE TABLE eInfra_UserGridColumn (
  UserId VARCHAR(50) NOT NULL, ColumnId INT NOT NULL, ColumnOrder INT NOT NULL, VisibleFlag BOOLEAN NOT NULL DEFAULT TRUE,
  DefaultFlag BOOLEAN NOT NULL DEFAULT FALSE,
  PRIMARY KEY (UserId, ColumnId));

-- The notification icons of the order panel: NotifnName as the code names it ("Back Ordered Parts", "Warranty", ...),
-- NotifnValue the key of its tooltip in the global resources "_Default", notifnImgPath the icon ("past|future" for
-- "Service Planning").
CREATE TABLE eInfra_NotificationType (
  NotifnId INT NOT NULL, NotifnName VARCHAR(100) NOT NULL, NotifnValue VARCHAR(100) NOT NULL, notifnImgPath VARCHAR(300) NOT NULL,
  DefaultOrder INT NOT NULL, DefaultVisible BOOLEAN NOT NULL DEFAULT TRUE,
  PRIMARY KEY (NotifnId), UNIQUE KEY (NotifnName));

-- A user's own order and visibility of a notification icon (DefaultFlag: use the icon's defaults again).
CREATE TABLE eInfra_UserNotificationType (
  UserId VARCHAR(50) NOT NULL, NotifnId INT NOT NULL, NotifnOrder INT NOT NULL, VisibleFlag BOOLEAN NOT NULL DEFAULT TRUE,
  DefaultFlag BOOLEAN NOT NULL DEFAULT FALSE,
  PRIMARY KEY (UserId, NotifnId));

-- Notifications of delays and overruns on a segment (the bell); times in UTC.
CREATE TABLE eInfra_Notification (
  NotificationID INT NOT NULL AUTO_INCREMENT, Company VARCHAR(10) NOT NULL, ServiceCenter VARCHAR(20) NOT NULL DEFAULT '',
  SONo VARCHAR(20) NOT NULL, SOSNo VARCHAR(10) NOT NULL, OtherLineNo VARCHAR(10) NOT NULL DEFAULT '0',
  TechnicianCode VARCHAR(20) NOT NULL DEFAULT '', ForemanUser VARCHAR(50) NOT NULL DEFAULT '',
  EstimatedStartTime DATETIME, EstimatedEndTime DATETIME, MessageCode VARCHAR(20) NOT NULL DEFAULT '',
  NotificationMessage VARCHAR(500) NOT NULL DEFAULT '', IsRead BOOLEAN NOT NULL DEFAULT FALSE,
  CreationDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (NotificationID), KEY (Company, ServiceCenter));

-- The notifications a user has read.
CREATE TABLE eInfra_NotificationRead (
  NotificationID INT NOT NULL, UserName VARCHAR(50) NOT NULL, ReadOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (NotificationID, UserName));

-- Holidays of the organisation (company), each on one date, for the service centres in ServiceCenter (comma separated).
CREATE TABLE eInfra_OrganisationHoliday (
  Holiday_ID INT NOT NULL AUTO_INCREMENT, Organisation_ID VARCHAR(10) NOT NULL, HolidayName VARCHAR(100) NOT NULL,
  HolidayDate DATE NOT NULL, ServiceCenter VARCHAR(500) NOT NULL DEFAULT '',
  PRIMARY KEY (Holiday_ID), KEY (Organisation_ID, HolidayDate));

-- Leave of an employee (technician) from one date to another, both included.
CREATE TABLE eInfra_EmployeeHoliday (
  Holiday_ID INT NOT NULL AUTO_INCREMENT, Organisation_ID VARCHAR(10) NOT NULL, Employee_ID VARCHAR(20) NOT NULL,
  Holiday_FromDate DATE NOT NULL, Holiday_ToDate DATE NOT NULL,
  PRIMARY KEY (Holiday_ID), KEY (Organisation_ID, Employee_ID));
