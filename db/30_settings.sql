-- The application's settings rows (read by ApplicationSettings.GetApplicationSettings into Application["AppSettings"]).
INSERT INTO eInfra_ApplicationSettings (SettingKey, SettingValue) VALUES
 ('AllocationByShift', '1'), ('AllocationOnWeekend', '0'), ('AllowAssignmentOnHoliday', 'false'),
 ('AllowBackorderPartAllocation', '0'), ('AllowExpWarr', 'true'), ('AllowResizeOrder', 'true'),
 ('CircleRadiusMapView', '50'), ('DateFormat', 'MM/dd/yyyy'), ('DefaultAllocationDuration', '1'),
 ('IsAutoWorkProgress', '0'), ('IsJapanAddressFormat', 'false'), ('MapSite', 'maps.example.invalid'), ('MapZoomLevel', '8'),
 ('MaxEstimatedHrsAllowed', '8'), ('NotifyBy', 'email'), ('OverAllocation', 'false'), ('PushNotifications', 'true'),
 ('SOTextField', 'workorder'), ('SOTooltipField', 'customer'), ('ShiftHours', '1'), ('ShowActHrsExceedEstHrs', 'false'),
 ('ShowBlockOrders', 'true'), ('ShowDistance', 'miles'), ('ShowMap', 'false'), ('ShowOnMapEquip', 'true'),
 ('ShowOnMapSOS', 'true'), ('ShowOnMapTech', 'true'), ('ShowOpenOrders', 'true'), ('SkillValidation', '0'),
 ('TechSortBy', 'Name'), ('TextInSingleBDEArrayElement', 'false'), ('TotalSO', '25'), ('TotalTechnician', '10'),
 ('UpdateTechnicianInERP', 'false'), ('WarrantyExpiringDays', '30');

INSERT INTO eInfra_MailTemplate (TemplateName, Subject, Body, SendMail) VALUES
 ('AllocationMailTemplate', 'Assigned: service order {ServiceOrder}-{Segment}',
  'Dear {Technician},\nyou are assigned to service order {ServiceOrder}, segment {Segment} (line {Line}) for {Customer}, {Address}: {Description}.\nFrom {Start} to {End}.', 'true'),
 ('DeallocationMailTemplate', 'Unassigned: service order {ServiceOrder}-{Segment}',
  'Dear {Technician},\nyour assignment to service order {ServiceOrder}, segment {Segment} (line {Line}) for {Customer} is cancelled.\nIt was from {Start} to {End}.', 'true');
