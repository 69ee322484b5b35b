-- Tables of eInfra (eInfraDBConnectionString) written by the board's jobs besides the ERP: the log of what users did
-- with assignments and the push notifications sent to technicians' devices.

-- What a user did with an assignment line (Action "Dealloc", "Alloc", ...), with the planned times of the line (UTC)
-- and when (CreatedOn, the web server's local time as the code sends it).
CREATE TABLE eInfra_AssignmentLog (
  LogId INT NOT NULL AUTO_INCREMENT, Company VARCHAR(10) NOT NULL, ServiceCenter VARCHAR(20) NOT NULL DEFAULT '',
  ServiceOrder VARCHAR(20) NOT NULL, Segment INT NOT NULL, LineNumber INT NOT NULL, ServiceEngineer VARCHAR(20) NOT NULL DEFAULT '',
  PlannedStart DATETIME, PlannedFinish DATETIME, AssignmentDuration DOUBLE NOT NULL DEFAULT 0, Action VARCHAR(30) NOT NULL,
  CreatedBy VARCHAR(50) NOT NULL DEFAULT '', CreatedOn DATETIME,
  PRIMARY KEY (LogId), KEY (Company, ServiceOrder, Segment));

-- A push notification about an order segment sent to a technician's device (SentOn UTC).
CREATE TABLE eInfra_PushNotificationDetails (
  PushId INT NOT NULL AUTO_INCREMENT, EmployeeNo VARCHAR(20) NOT NULL, Company VARCHAR(10) NOT NULL,
  ServiceCenter VARCHAR(20) NOT NULL DEFAULT '', OrderNo VARCHAR(20) NOT NULL, SegmentNo VARCHAR(10) NOT NULL,
  LineNum VARCHAR(10) NOT NULL DEFAULT '', SentOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (PushId), KEY (Company, EmployeeNo));
