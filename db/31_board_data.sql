-- The board's grid columns (ColumnName = HeaderText of the grid column in the markup; "Order", "Segment" and
-- "Notification" stay in place and are not listed) and notification icons (index 0..5 = imgOrderNotifi0..5/imgSegNotifi0..5).
INSERT INTO eInfra_GridColumn (ColumnId, Type, SubType, ColumnName, DefaultOrder, DefaultVisible) VALUES
 (1, 'Order', 'Header', 'Customer', 1, TRUE), (2, 'Order', 'Header', 'Invoice Customer', 2, TRUE),
 (3, 'Order', 'Header', 'Model', 3, TRUE), (4, 'Order', 'Header', 'Serial No', 4, TRUE),
 (5, 'Order', 'Header', 'Service Center', 5, TRUE), (6, 'Order', 'Header', 'Work Site Address', 6, TRUE),
 (7, 'Order', 'Header', 'Order Status', 7, TRUE),
 (11, 'Order', 'Segment', 'Job', 1, TRUE), (12, 'Order', 'Segment', 'Priority', 2, TRUE),
 (13, 'Order', 'Segment', 'Segment Description', 3, TRUE), (14, 'Order', 'Segment', 'Component Class', 4, TRUE),
 (15, 'Order', 'Segment', 'Promise Date', 5, TRUE), (16, 'Order', 'Segment', 'Estimated Hours', 6, TRUE),
 (17, 'Order', 'Segment', 'Work Progress', 7, TRUE), (18, 'Order', 'Segment', 'Work Site Address', 8, TRUE),
 (19, 'Order', 'Segment', 'Technician', 9, TRUE), (20, 'Order', 'Segment', 'Segment Status', 10, TRUE),
 (31, 'More', 'Header', 'Equipment', 1, TRUE), (32, 'More', 'Header', 'Foreman', 2, TRUE),
 (33, 'More', 'Header', 'Unit', 3, TRUE), (34, 'More', 'Header', 'Customer Unit', 4, TRUE),
 (41, 'More', 'Segment', 'Start Date', 1, TRUE), (42, 'More', 'Segment', 'End Date', 2, TRUE),
 (43, 'More', 'Segment', 'Scheduled Hours', 3, TRUE), (44, 'More', 'Segment', 'Actual Hours', 4, TRUE),
 (45, 'More', 'Segment', 'Estimated Hours', 5, TRUE);

INSERT INTO eInfra_NotificationType (NotifnId, NotifnName, NotifnValue, notifnImgPath, DefaultOrder, DefaultVisible) VALUES
 (1, 'Back Ordered Parts', '_BackOrder_', '../Images/ThumbDown.svg', 1, TRUE),
 (2, 'Warranty', '_WarrantyExpDays_', '../Images/warranty.svg', 2, TRUE),
 (3, 'Blocked for credit', '_BlockForCredit_', '../Images/BlockedForCredit.svg', 3, TRUE),
 (4, 'Blocked for estimate', '_BlockForEstimate_', '../Images/BlockedForEstimate.svg', 4, TRUE),
 (5, 'Service Planning', '_ServicePlanning_', '../Images/ServicePlanningBlack.svg|../Images/ServicePlanningGreen.svg', 5, TRUE),
 (6, 'Promise Date Expired', '_PromiseDateExp_', '../Images/Icons/alert.svg', 6, TRUE);
