using MELNELIN.eService.Common;
using System;
using System.Configuration;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Maps logical procedure and parameter names to the text each supported provider expects.
    /// Every getter branches on dbProvider, which is read once in the static constructor. A config
    /// change therefore needs an application restart to take effect.
    /// </summary>
    public static class DBProperties
    {
        private const string CLASS_NAME = "DBProperties";
        static string dbProvider = string.Empty;
        static string DBOwner = string.Empty;
        static string SPSuffix = string.Empty;
        static string eServiceTechSPSuffix = string.Empty;
        static string sp_getAllUsers = string.Empty;
        static string sp_saveNotifications = string.Empty;
        static string sp_calculateDelay = string.Empty;
        static string sp_getTotalHours = string.Empty;
        static string sp_notificationExist = string.Empty;
        static string sp_allocationDetails = string.Empty;
        static string sp_getServiceAssigmentByDays = string.Empty;
        static string sp_getServiceOrderSkillDetails = string.Empty;
        static string sp_GetEmpSegmentAssigmentsByDays = string.Empty;
        static string sp_getServiceExecutionForemanFilter = string.Empty;
        static string sp_getSkillForServiceOrders = string.Empty;
        static string sp_getSkillGeneralSettings = string.Empty;
        static string sp_getPendingWorkOrderList = string.Empty;
        static string sp_GetMechanicAssignReport = string.Empty;
        static string sp_GetIndividualAssignReport = string.Empty;
        static string sp_GetOverallocationbyShift = string.Empty;
        static string sp_getAllServiceOrdersPaging = string.Empty;
        static string sp_getServiceExecutionDetailsException = string.Empty;
        static string sp_getDailySegmentAssigments = string.Empty;
        static string sp_getAllBranchNamesForUser = string.Empty;
        static string sp_getDefaultServiceCenter = string.Empty;
        static string sp_deleteServiceAssignment = string.Empty;
        static string sp_insertNewServiceAssignment = string.Empty;
        static string sp_getServiceOrderSegmentDetails = string.Empty;
        static string sp_getServiceOrderSegmentDetails_MapView = string.Empty;
        static string sp_GetEquipmentLocation = string.Empty;
        static string sp_getServiceOrderSegmentDetailsForMail = string.Empty;
        static string sp_getServiceEmployeeDetails = string.Empty;
        static string sp_getServiceEmployeeDetails_MapView = string.Empty;
        static string sp_insertServiceEmployeeDetailsMapView = string.Empty;
        static string sp_getServiceEmployeeSkills = string.Empty;
        static string sp_getServiceOrderAssignments = string.Empty;
        static string sp_getServiceDetailsForValidation = string.Empty;
        static string sp_getMaxOfAssignmentLine = string.Empty;
        static string sp_getResourcesAssigned = string.Empty;
        static string sp_getMiscellaneousDetails = string.Empty;
        static string sp_getServiceOrderParts = string.Empty;
        static string sp_getDepartmentAddress = string.Empty;
        static string sp_getCustomerDetails = string.Empty;
        static string sp_getDailySegmentAssigmentsForForeman = string.Empty;
        static string sp_getActualApprovedTaskExecution = string.Empty;
        static string sp_getShiftsByWeek = string.Empty;
        static string sp_getAllTechnicians = string.Empty;
        static string sp_getEmployeeLocations = string.Empty;
        static string param_showopenorders = string.Empty;
        static string param_showblckorders = string.Empty;
        static string param_japanaddressformat = string.Empty;
        static string param_showacthrsexceedesthrs = string.Empty;
        static string sp_updateServiceAssignment = string.Empty;
        static string sp_eServiceTechcheckTaskStarted = string.Empty;
        static string sp_CheckSegmentStatus = string.Empty;
        static string sp_getAllNotificationForUser = string.Empty;
        static string sp_updateAllNotificationForUser = string.Empty;
        static string sp_searchNotificationForUser = string.Empty;
        static string sp_getlabordata = string.Empty;
        static string param_Days = string.Empty;
        static string param_skillCode = string.Empty;
        static string param_companyName = string.Empty;
        static string param_serviceCenter = string.Empty;
        static string param_currentYear = string.Empty;
        static string param_fromDate = string.Empty;
        static string param_year = string.Empty;
        static string param_ToDate = string.Empty;
        static string param_ResourceId = string.Empty;
        static string param_Company = string.Empty;
        static string param_DeviceToken = string.Empty;
        static string param_EmployeeNo = string.Empty;
        static string param_DeviceType = string.Empty;
        static string param_orderno = string.Empty;
        static string param_SegmentNo = string.Empty;
        static string param_LineNum = string.Empty;
        static string param_ServiceCenterList = string.Empty;
        static string param_loginID = string.Empty;
        static string param_result = string.Empty;
        static string param_serviceOrder = string.Empty;
        static string param_serviceSegment = string.Empty;
        static string param_redispatch = string.Empty;
        static string param_lineNumber = string.Empty;
        static string param_serviceEngineer = string.Empty;
        static string param_action = string.Empty;
        static string param_createdby = string.Empty;
        static string param_createdon = string.Empty;
        static string param_plannedStartTime = string.Empty;
        static string param_plannedFinishTime = string.Empty;
        static string param_assignmentDuration = string.Empty;
        static string param_empno = string.Empty;
        static string param_jobcode = string.Empty;
        static string param_code = string.Empty;
        static string param_componentclass = string.Empty;
        static string param_priority = string.Empty;
        static string param_unitnumber = string.Empty;
        static string param_customername = string.Empty;
        static string param_modelsearchkey = string.Empty;
        static string param_promisedate = string.Empty;
        static string param_foreman = string.Empty;
        static string param_maxline = string.Empty;
        static string param_startdatetime = string.Empty;
        static string param_enddatetime = string.Empty;
        static string param_outputcount = string.Empty;
        static string param_inputdate = string.Empty;
        static string param_latitude = string.Empty;
        static string param_longitude = string.Empty;
        static string param_foremanname = string.Empty;
        static string param_oldserviceEngineer = string.Empty;
        static string param_newserviceEngineer = string.Empty;
        static string param_ServiceCenter = string.Empty;
        static string param_date = string.Empty;
        static string sp_getTechnician = string.Empty;
        static string sp_is_Employee_exist = string.Empty;
        static string sp_GetPendingWorkOrderReport = string.Empty;
        static string sp_GetBackOrderReport = string.Empty;
        static string sp_GetPromiseDtExpireReport = string.Empty;
        static string sp_getServiceEmployeeLanguage = string.Empty;
        static string sp_getWOForemanDetails = string.Empty;
        static string sp_GetTechContactDetails = string.Empty;
        static string sp_getEmailTemplate = string.Empty;
        static string sp_GetAgingReport = string.Empty;
        static string sp_GetAgingReport_BI = string.Empty;
        static string param_empEmaiAddr = string.Empty;
        static string param_Language_Code = string.Empty;
        static string param_By_Email_Or_Sms = string.Empty;
        static string param_Template_Name = string.Empty;
        static string sp_saveEmailTemplate = string.Empty;
        static string param_sendMail = string.Empty;
        static string param_desc = string.Empty;
        static string param_holidaydate = string.Empty;
        static string param_holidayname = string.Empty;
        static string param_organisation_id = string.Empty;
        static string param_employee_id = string.Empty;
        static string param_holiday_fromdate = string.Empty;
        static string param_holiday_todate = string.Empty;
        static string param_holiday_id = string.Empty;
        static string param_AgingBy = string.Empty;
        static string param_pagesize = string.Empty;
        static string param_index = string.Empty;
        static string param_unscheduledOn = string.Empty;
        static string param_employee_list = string.Empty;
        static string param_image_data = string.Empty;
        static string param_modified_by = string.Empty;
        static string param_type_of_filter = string.Empty;
        static string param_search_criteria = string.Empty;
        static string param_sorting = string.Empty;
        static string param_is_auto_progress = string.Empty;
        static string param_warranty_exp_days = string.Empty;
        static string param_technician_name = string.Empty;
        static string param_advance_filter = string.Empty;
        static string param_mechanic_1 = string.Empty;
        static string param_mechanic_2 = string.Empty;
        static string param_employee_name = string.Empty;
        static string param_notificationid = string.Empty;
        static string param_EmployeeLocation = string.Empty;
        static string param_Distance = string.Empty;
        static string param_GroupName = string.Empty;
        static string param_OtherLineNo = string.Empty;
        static string param_IsRead = string.Empty;
        static string param_MessageCode = string.Empty;
        static string param_Count = string.Empty;
        static string param_ArchiveDays = string.Empty;
        static string param_allowexpwarr = string.Empty;
        static string param_recipientTo = string.Empty;
        static string param_recipientCC = string.Empty;
        static string param_OrderStatus = string.Empty;
        static string param_SegmentType = string.Empty;
        static string param_defaultallSC = string.Empty;
        static string param_callsite = string.Empty;
        static string param_reqdata = string.Empty;
        static string param_resdata = string.Empty;
        static string param_defaultstartime = string.Empty;
        static string param_defaultendtime = string.Empty;
        static string param_updateTechnicianInERP = string.Empty;
        static string param_PrincipleName = string.Empty;
        static string param_DLcode = string.Empty;
        static string sp_GetCustomizedColumns = string.Empty;
        static string sp_SavaCustomizedColumns = string.Empty;
        static string param_UserId = string.Empty;
        static string param_Type = string.Empty;
        static string param_SubType = string.Empty;
        static string param_Mode = string.Empty;
        static string param_ColId = string.Empty;
        static string param_ColOrder = string.Empty;
        static string param_VisibleFlag = string.Empty;
        static string sp_GetCustomizedNotifi = string.Empty;
        static string sp_SavaCustomizedNotifi = string.Empty;
        static string param_NotifId = string.Empty;
        static string param_NotifOrder = string.Empty;
        static string sp_getprinciplenames = string.Empty;
        static string sp_GetServiceTaskDetails = string.Empty;

        /// <summary>
        /// Runs once, before the first member of the class is used. If anything here throws, .NET
        /// wraps it in a TypeInitializationException. Every later access to any member then fails
        /// the same way for the life of the AppDomain.
        /// </summary>
        static DBProperties()
        {
            // The provider invariant name decides every getter's branch. If the connection string
            // entry is missing, the indexer yields null and this line throws. The comparisons
            // below are ordinal and case-sensitive, so the name must match exactly, e.g.
            // "System.Data.SqlClient".
            dbProvider = ConfigurationManager.ConnectionStrings[eServiceConstants.BAAN_CONNECTION_STRING].ProviderName;
            // DBObjectOwner is used verbatim in three forms: bracketed for SQL Server, glued
            // straight onto the name for DB2, and followed by ".PKG_..." for Oracle. If the key is
            // missing, ToString() is called on null and throws.
            DBOwner = ConfigurationManager.AppSettings["DBObjectOwner"].ToString();
            // SPSuffix is appended only to SQL Server names. A missing key throws here, as with
            // DBObjectOwner.
            SPSuffix = ConfigurationManager.AppSettings["SPSuffix"].ToString();
            // Convert.ToString is used instead of ToString(), so a missing eServiceTechSPSuffix
            // key does not throw. It only reaches names in the eServiceTech_ procedures.
            eServiceTechSPSuffix = Convert.ToString(ConfigurationManager.AppSettings["eServiceTechSPSuffix"]);
        }

        /// <summary>
        /// Unlike most getters, this one returns directly rather than through a backing field. Any
        /// provider other than SQL Server or DB2 falls into the bracketed SQL Server form.
        /// </summary>
        public static string GET_INVENTORY_BY_WAREHOUSE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // With DBOwner "dbo" and SPSuffix "v1", this yields
                    // "[dbo].[eScheduler_GetInventoryByWarehouse_v1]".
                    return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouse_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // No separator is inserted between DBOwner and the procedure name, and the
                    // whole result is upper-cased. With DBOwner "ES." the result is
                    // "ES.ESCHEDULER_GETINVENTORYBYWAREHOUSE_" followed by the upper-cased suffix.
                    return (DBOwner + "eScheduler_GetInventoryByWarehouse_" + SPSuffix).ToUpper();
                }
                else
                {
                    return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouse_" + SPSuffix + "]";
                }
            }
        }

        public static string GET_INVENTORY_BY_WAREHOUSE_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouse_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // There is no underscore between "_ML" and SPSuffix here, unlike the SQL
                    // Server branch above. With SPSuffix "v1", the name ends in "_MLV1".
                    return (DBOwner + "eScheduler_GetInventoryByWarehouse_ML" + SPSuffix).ToUpper();
                }
                else
                {
                    // This fallback also omits the underscore before SPSuffix, so its name differs
                    // from the SQL Server branch of the same property.
                    return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouse_ML" + SPSuffix + "]";
                }
            }
        }

        public static string GET_INVENTORY_BY_WAREHOUSE_LOCATION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouseLocation_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    return (DBOwner + "eScheduler_GetInventoryByWarehouseLocation_" + SPSuffix).ToUpper();
                }
                else
                {
                        return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouseLocation_" + SPSuffix + "]";
                    }
                }
            }

        public static string GET_INVENTORY_BY_WAREHOUSE_LOCATION_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouseLocation_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // As in the non-location variant, "_ML" is joined to SPSuffix without an
                    // underscore in this branch.
                    return (DBOwner + "eScheduler_GetInventoryByWarehouseLocation_ML" + SPSuffix).ToUpper();
                }
                else
                {
                        // This fallback omits the underscore before SPSuffix, so it does not match
                        // the SQL Server form above.
                        return "[" + DBOwner + "].[eScheduler_GetInventoryByWarehouseLocation_ML" + SPSuffix + "]";
                    }
                }
            }

        /// <summary>
        /// Pattern shared by most getters below: each branch writes a static backing field and the
        /// getter returns that field. If dbProvider matches none of the three names, the field
        /// keeps its last value, which starts as an empty string.
        /// </summary>
        public static string SP_GET_ALL_USERS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // SQL Server names are "[owner].[eScheduler_<Name>_<SPSuffix>]". With owner
                    // "dbo" and suffix "v1", this gives "[dbo].[eScheduler_GetAllUsers_v1]".
                    sp_getAllUsers = "[" + DBOwner + "].[eScheduler_GetAllUsers_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // The DB2 form drops SPSuffix entirely and upper-cases the owner plus the
                    // name.
                    sp_getAllUsers = (DBOwner + "eScheduler_GetAllUsers").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The Oracle form addresses a packaged procedure: owner, then
                    // ".PKG_ESCHEDULER.", then the procedure. With owner "ES", this gives
                    // "ES.PKG_ESCHEDULER.eScheduler_GetAllUsers". Case is kept as written.
                    sp_getAllUsers = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetAllUsers";
                }

                return sp_getAllUsers;
            }
        }

        /// <summary>
        /// This getter shares its backing field with SP_GET_MECHANIC_ASSIGN_REPORT_ML. The field
        /// holds whichever of the two was read last.
        /// </summary>
        public static string SP_GET_MECHANIC_ASSIGN_REPORT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetMechanicAssignReport = "[" + DBOwner + "].[eScheduler_GetMechanicAssignReport_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetMechanicAssignReport = (DBOwner + "eScheduler_GetMechanicAssignReport").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetMechanicAssignReport = DBOwner + ".PKG_ESCHEDULER.GetMechanicAssignReport";
                }

                return sp_GetMechanicAssignReport;
            }
        }

        /// <summary>
        /// Writes the same field as SP_GET_MECHANIC_ASSIGN_REPORT; only the returned string matters
        /// to callers.
        /// </summary>
        public static string SP_GET_MECHANIC_ASSIGN_REPORT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetMechanicAssignReport = "[" + DBOwner + "].[eScheduler_GetMechanicAssignReport_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetMechanicAssignReport = (DBOwner + "eScheduler_GetMechanicAssignReport_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetMechanicAssignReport = DBOwner + ".PKG_ESCHEDULER.GetMechanicAssignReport_ML";
                }

                return sp_GetMechanicAssignReport;
            }
        }

        /// <summary>
        /// These are two independent ifs, not else-if, and there is no DB2 branch. Under DB2 the
        /// getter returns the field's previous value, initially empty.
        /// </summary>
        public static string SP_GET_PENDING_WORKORDER_REPORT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetPendingWorkOrderReport = "[" + DBOwner + "].[eScheduler_GetPendingWorkOrdersReport_" + SPSuffix + "]";
                }
                // Because this is a separate if, it is still evaluated after the SQL Server
                // branch. The two provider names cannot both match, so at most one assignment
                // takes effect.
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetPendingWorkOrderReport = DBOwner + ".PKG_ESCHEDULER.GetPendingWorkOrdersReport";
                }

                return sp_GetPendingWorkOrderReport;
            }
        }

        /// <summary>
        /// Same layout as the non-ML report: SQL Server and Oracle only, with a shared backing
        /// field.
        /// </summary>
        public static string SP_GET_PENDING_WORKORDER_REPORT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetPendingWorkOrderReport = "[" + DBOwner + "].[eScheduler_GetPendingWorkOrdersReport_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The Oracle name here ends with a trailing underscore.
                    sp_GetPendingWorkOrderReport = DBOwner + ".PKG_ESCHEDULER.GetPendingWorkOrdersReport_ML_";
                }

                return sp_GetPendingWorkOrderReport;
            }
        }

        /// <summary>
        /// Supports SQL Server and Oracle only. Under DB2, the getter returns whatever the field
        /// last held.
        /// </summary>
        public static string SP_GET_BACKORDER_REPORT
         {
            get
             {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetBackOrderReport = "[" + DBOwner + "].[eScheduler_GetBackOrderReport_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetBackOrderReport = DBOwner + ".PKG_ESCHEDULER.GetBackOrderReport";
                }

                return sp_GetBackOrderReport;
             }
         }

        /// <summary>
        /// Shares sp_GetBackOrderReport with SP_GET_BACKORDER_REPORT.
        /// </summary>
        public static string SP_GET_BACKORDER_REPORT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetBackOrderReport = "[" + DBOwner + "].[eScheduler_GetBackOrderReport_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetBackOrderReport = DBOwner + ".PKG_ESCHEDULER.GetBackOrderReport_ML";
                }

                return sp_GetBackOrderReport;
            }
        }

        /// <summary>
        /// Supports SQL Server and Oracle only, and shares its field with the _ML variant.
        /// </summary>
        public static string SP_GET_PROMISEDATE_EXPIRE_REPORT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetPromiseDtExpireReport = "[" + DBOwner + "].[eScheduler_GetAssignWithPromiseDateExpiredReport_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetPromiseDtExpireReport = DBOwner + ".PKG_ESCHEDULER.GetAssignWithPromiseDateExpiredReport";
                }

                return sp_GetPromiseDtExpireReport;
            }
        }

        /// <summary>
        /// Shares sp_GetPromiseDtExpireReport with SP_GET_PROMISEDATE_EXPIRE_REPORT.
        /// </summary>
        public static string SP_GET_PROMISEDATE_EXPIRE_REPORT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetPromiseDtExpireReport = "[" + DBOwner + "].[eScheduler_GetAssignWithPromiseDateExpiredReport_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetPromiseDtExpireReport = DBOwner + ".PKG_ESCHEDULER.GetAssignWithPromiseDateExpiredReport_ML";
                }

                return sp_GetPromiseDtExpireReport;
            }
        }

        /// <summary>
        /// Shares sp_GetIndividualAssignReport with the _ML variant below.
        /// </summary>
        public static string SP_GETINDIVIDUALASSIGNREPORT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetIndividualAssignReport = "[" + DBOwner + "].[eScheduler_GetIndividualAssignReport_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetIndividualAssignReport = (DBOwner + "eScheduler_GetIndividualAssignReport").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetIndividualAssignReport = DBOwner + ".PKG_ESCHEDULER.GetIndividualAssignReport";
                }

                return sp_GetIndividualAssignReport;
            }
        }

        public static string SP_GETINDIVIDUALASSIGNREPORT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetIndividualAssignReport = "[" + DBOwner + "].[eScheduler_GetIndividualAssignReport_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetIndividualAssignReport = (DBOwner + "eScheduler_GetIndividualAssignReport_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetIndividualAssignReport = DBOwner + ".PKG_ESCHEDULER.GetIndividualAssignReport_ML";
                }

                return sp_GetIndividualAssignReport;
            }
        }

        /// <summary>
        /// Shares sp_GetOverallocationbyShift with the _ML variant below.
        /// </summary>
        public static string SP_GETOVERALLOCATIONBYSHIFT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetOverallocationbyShift = "[" + DBOwner + "].[eScheduler_GetOverallocationByShift_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetOverallocationbyShift = (DBOwner + "eScheduler_GetOverallocationByShift").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetOverallocationbyShift = DBOwner + ".PKG_ESCHEDULER.GetOverallocationByShift";
                }

                return sp_GetOverallocationbyShift;
            }
        }

        public static string SP_GETOVERALLOCATIONBYSHIFT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetOverallocationbyShift = "[" + DBOwner + "].[eScheduler_GetOverallocationByShift_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetOverallocationbyShift = (DBOwner + "eScheduler_GetOverallocationByShift_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetOverallocationbyShift = DBOwner + ".PKG_ESCHEDULER.GetOverallocationByShift_ML";
                }

                return sp_GetOverallocationbyShift;
            }
        }

        /// <summary>
        /// The property name differs from the procedure it resolves to,
        /// eScheduler_GetEmpUnstartedAssgnByDays. The field it writes is named for a pending work
        /// order list.
        /// </summary>
        public static string SP_GET_PENDING_SERVICE_ASSIGN
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getPendingWorkOrderList = "[" + DBOwner + "].[eScheduler_GetEmpUnstartedAssgnByDays_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getPendingWorkOrderList = (DBOwner + "eScheduler_GetEmpUnstartedAssgnByDays").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getPendingWorkOrderList = DBOwner + ".PKG_ESCHEDULER.GetEmpUnstartedAssgnByDays";
                }

                return sp_getPendingWorkOrderList;
            }
        }

        /// <summary>
        /// Shares sp_getServiceOrderSkillDetails with the _ML variant.
        /// </summary>
        public static string SP_GET_SERVICE_ORDERS_SKILL_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSkillDetails = "[" + DBOwner + "].[eScheduler_GetServiceOrderSkillDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSkillDetails = (DBOwner + "eScheduler_GetServiceOrderSkillDetails").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSkillDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSkillDetails";
                }

                return sp_getServiceOrderSkillDetails;
            }
        }

        public static string SP_GET_SERVICE_ORDERS_SKILL_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSkillDetails = "[" + DBOwner + "].[eScheduler_GetServiceOrderSkillDetails_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSkillDetails = (DBOwner + "eScheduler_GetServiceOrderSkillDetails_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSkillDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSkillDetails_ML";
                }

                return sp_getServiceOrderSkillDetails;
            }
        }

        /// <summary>
        /// Resolves to the GetSegmentAssigmentsByDays procedures. The "Assigment" spelling must
        /// match the database object names exactly.
        /// </summary>
        public static string SP_GET_SERVICE_ORDERS_FOR_DAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceAssigmentByDays = "[" + DBOwner + "].[eScheduler_GetSegmentAssigmentsByDays_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceAssigmentByDays = (DBOwner + "eScheduler_GetSegmentAssigmentsByDays").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceAssigmentByDays = DBOwner + ".PKG_ESCHEDULER.GetSegmentAssigmentsByDays";
                }

                return sp_getServiceAssigmentByDays;
            }
        }

        public static string SP_GET_SERVICE_ORDERS_FOR_DAYS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceAssigmentByDays = "[" + DBOwner + "].[eScheduler_GetSegmentAssigmentsByDays_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceAssigmentByDays = (DBOwner + "eScheduler_GetSegmentAssigmentsByDays_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceAssigmentByDays = DBOwner + ".PKG_ESCHEDULER.GetSegmentAssigmentsByDays_ML";
                }

                return sp_getServiceAssigmentByDays;
            }
        }

        /// <summary>
        /// Shares sp_GetEmpSegmentAssigmentsByDays with its _ML variant and with both FOR_WEEK
        /// getters.
        /// </summary>
        public static string SP_GET_EMP_SERVICE_ORDERS_FOR_DAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = "[" + DBOwner + "].[eScheduler_GetEmpSegmentAssigmentsByDays_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = (DBOwner + "eScheduler_GetEmpSegmentAssigmentsByDays").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = DBOwner + ".PKG_ESCHEDULER.GetEmpSegmentAssigmentsByDays";
                }

                return sp_GetEmpSegmentAssigmentsByDays;
            }
        }

        public static string SP_GET_EMP_SERVICE_ORDERS_FOR_DAYS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = "[" + DBOwner + "].[eScheduler_GetEmpSegmentAssigmentsByDays_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = (DBOwner + "eScheduler_GetEmpSegmentAssigmentsByDays_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = DBOwner + ".PKG_ESCHEDULER.GetEmpSegmentAssigmentsByDays_ML";
                }

                return sp_GetEmpSegmentAssigmentsByDays;
            }
        }

        /// <summary>
        /// SQL Server resolves to the ForWeek procedure, while Oracle resolves to the ByDays one.
        /// There is no DB2 branch. The backing field is shared with the FOR_DAYS getters.
        /// </summary>
        public static string SP_GET_EMP_SERVICE_ORDERS_FOR_WEEK
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = "[" + DBOwner + "].[eScheduler_GetEmpSegmentAssigmentsForWeek_" + SPSuffix + "]";
                }
                // A separate if rather than else-if. At most one of the two branches matches.
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = DBOwner + ".PKG_ESCHEDULER.GetEmpSegmentAssigmentsByDays";
                }

                return sp_GetEmpSegmentAssigmentsByDays;
            }
        }

        /// <summary>
        /// As in the non-ML week getter, the SQL Server and Oracle branches name different
        /// procedures.
        /// </summary>
        public static string SP_GET_EMP_SERVICE_ORDERS_FOR_WEEK_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = "[" + DBOwner + "].[eScheduler_GetEmpSegmentAssigmentsForWeek_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEmpSegmentAssigmentsByDays = DBOwner + ".PKG_ESCHEDULER.GetEmpSegmentAssigmentsByDays_ML";
                }

                return sp_GetEmpSegmentAssigmentsByDays;
            }
        }

        /// <summary>
        /// Resolves to eScheduler_GetServiceOrderSkills, not the SkillDetails procedure.
        /// </summary>
        public static string SP_GET_SKILL_FOR_SERVICE_ORDERS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getSkillForServiceOrders = "[" + DBOwner + "].[eScheduler_GetServiceOrderSkills_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getSkillForServiceOrders = (DBOwner + "eScheduler_GetServiceOrderSkills").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getSkillForServiceOrders = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSkills";
                }

                return sp_getSkillForServiceOrders;
            }
        }

        public static string SP_GET_SKILL_SETTING
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getSkillGeneralSettings = "[" + DBOwner + "].[eScheduler_GetSkillsetGeneralSetting_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getSkillGeneralSettings = (DBOwner + "eScheduler_GetSkillsetGeneralSetting").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getSkillGeneralSettings = DBOwner + ".PKG_ESCHEDULER.GetSkillsetGeneralSetting";
                }

                return sp_getSkillGeneralSettings;
            }
        }

        /// <summary>
        /// Writes sp_getCustomerDetails even though it resolves to the skill list procedure.
        /// SP_GETSKILLSET_ML, SP_GET_CUSTOMER_DETAILS and its _ML variant write the same field.
        /// </summary>
        public static string SP_GETSKILLSET
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getCustomerDetails = "[" + DBOwner + "].[eScheduler_GetSkillList_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getCustomerDetails = (DBOwner + "eScheduler_GetSkillList").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getCustomerDetails = DBOwner + ".PKG_ESCHEDULER.GetSkillList";
                }

                return sp_getCustomerDetails;
            }
        }

        /// <summary>
        /// Shares sp_getCustomerDetails with SP_GETSKILLSET and the customer detail getters.
        /// </summary>
        public static string SP_GETSKILLSET_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getCustomerDetails = "[" + DBOwner + "].[eScheduler_GetSkillList_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getCustomerDetails = (DBOwner + "eScheduler_GetSkillList_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getCustomerDetails = DBOwner + ".PKG_ESCHEDULER.GetSkillList_ML";
                }

                return sp_getCustomerDetails;
            }
        }

        /// <summary>
        /// Resolves to the MechanicFilter procedures despite the foreman-based field name.
        /// </summary>
        public static string SP_GETSERVICEEXECUTIFOREMANFILTER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceExecutionForemanFilter = "[" + DBOwner + "].[eScheduler_GetServiceExecutionDetailsMechanicFilter_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceExecutionForemanFilter = (DBOwner + "eScheduler_GetServiceExecutionDetailsMechanicFilter").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceExecutionForemanFilter = DBOwner + ".PKG_ESCHEDULER.GetServiceExecutionDetailsMechanicFilter";
                }

                return sp_getServiceExecutionForemanFilter;
            }
        }

        public static string SP_GETSERVICEEXECUTIFOREMANFILTER_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceExecutionForemanFilter = "[" + DBOwner + "].[eScheduler_GetServiceExecutionDetailsMechanicFilter_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceExecutionForemanFilter = (DBOwner + "eScheduler_GetServiceExecutionDetailsMechanicFilter_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceExecutionForemanFilter = DBOwner + ".PKG_ESCHEDULER.GetServiceExecutionDetailsMechanicFilter_ML";
                }

                return sp_getServiceExecutionForemanFilter;
            }
        }
        /// <summary>
        /// Shares sp_getAllServiceOrdersPaging with the _ML variant.
        /// </summary>
        public static string SP_GET_ALL_SERVICE_ORDERS_PAGING
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllServiceOrdersPaging = "[" + DBOwner + "].[eScheduler_GetAllServiceOrdersPaging_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllServiceOrdersPaging = (DBOwner + "eScheduler_GetAllServiceOrdersPaging").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllServiceOrdersPaging = DBOwner + ".PKG_ESCHEDULER.GetAllServiceOrdersPaging";
                }

                return sp_getAllServiceOrdersPaging;
            }
        }

        public static string SP_GET_ALL_SERVICE_ORDERS_PAGING_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllServiceOrdersPaging = "[" + DBOwner + "].[eScheduler_GetAllServiceOrdersPaging_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllServiceOrdersPaging = (DBOwner + "eScheduler_GetAllServiceOrdersPaging_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllServiceOrdersPaging = DBOwner + ".PKG_ESCHEDULER.GetAllServiceOrdersPaging_ML";
                }

                return sp_getAllServiceOrdersPaging;
            }
        }

        /// <summary>
        /// The Oracle package member keeps the full "eScheduler_" prefix here, unlike most Oracle
        /// names in this class.
        /// </summary>
        public static string SP_GET_SERVICE_EXECUTION_DETAILS_EXCEPTION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceExecutionDetailsException = "[" + DBOwner + "].[eScheduler_GetServiceExecutionDetails_ExceptionReport_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceExecutionDetailsException = (DBOwner + "eScheduler_GetServiceExecutionDetails_ExceptionReport").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceExecutionDetailsException = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetServiceExecutionDetails_ExceptionReport";
                }

                return sp_getServiceExecutionDetailsException;
            }
        }

        public static string SP_GET_SERVICE_EXECUTION_DETAILS_EXCEPTION_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceExecutionDetailsException = "[" + DBOwner + "].[eScheduler_GetServiceExecutionDetails_ExceptionReport_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceExecutionDetailsException = (DBOwner + "eScheduler_GetServiceExecutionDetails_ExceptionReport_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceExecutionDetailsException = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetServiceExecutionDetails_ExceptionReport_ML";
                }

                return sp_getServiceExecutionDetailsException;
            }
        }
        /// <summary>
        /// Shares sp_getDailySegmentAssigments with the _ML variant.
        /// </summary>
        public static string SP_GET_DAILY_SEGMENT_ASSIGNMENTS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDailySegmentAssigments = "[" + DBOwner + "].[eScheduler_GetDailySegmentAssigments_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDailySegmentAssigments = (DBOwner + "eScheduler_GetDailySegmentAssigments").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDailySegmentAssigments = DBOwner + ".PKG_ESCHEDULER.GetDailySegmentAssigments";
                }

                return sp_getDailySegmentAssigments;
            }
        }

        public static string SP_GET_DAILY_SEGMENT_ASSIGNMENTS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDailySegmentAssigments = "[" + DBOwner + "].[eScheduler_GetDailySegmentAssigments_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDailySegmentAssigments = (DBOwner + "eScheduler_GetDailySegmentAssigments_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDailySegmentAssigments = DBOwner + ".PKG_ESCHEDULER.GetDailySegmentAssigments_ML";
                }

                return sp_getDailySegmentAssigments;
            }
        }
        /// <summary>
        /// Shares sp_getDailySegmentAssigmentsForForeman with the _ML variant.
        /// </summary>
        public static string SP_GET_DAILY_SEGMENT_ASSIGNMENTS_FOR_FOREMAN
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDailySegmentAssigmentsForForeman = "[" + DBOwner + "].[eScheduler_GetDailySegmentAssigmentsForForeman_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDailySegmentAssigmentsForForeman = (DBOwner + "eScheduler_GetDailySegmentAssigmentsForForeman").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDailySegmentAssigmentsForForeman = DBOwner + ".PKG_ESCHEDULER.GetDailySegmentAssigmentsForForeman";
                }

                return sp_getDailySegmentAssigmentsForForeman;
            }
        }

        public static string SP_GET_DAILY_SEGMENT_ASSIGNMENTS_FOR_FOREMAN_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDailySegmentAssigmentsForForeman = "[" + DBOwner + "].[eScheduler_GetDailySegmentAssigmentsForForeman_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDailySegmentAssigmentsForForeman = (DBOwner + "eScheduler_GetDailySegmentAssigmentsForForeman_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDailySegmentAssigmentsForForeman = DBOwner + ".PKG_ESCHEDULER.GetDailySegmentAssigmentsForForeman_ML";
                }

                return sp_getDailySegmentAssigmentsForForeman;
            }
        }

        /// <summary>
        /// Shares sp_getAllBranchNamesForUser with the _ML variant.
        /// </summary>
        public static string SP_GET_ALL_BRANCH_NAMES_FOR_USER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllBranchNamesForUser = "[" + DBOwner + "].[eScheduler_GetAllBranchNamesForUser_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllBranchNamesForUser = (DBOwner + "eScheduler_GetAllBranchNamesForUser").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllBranchNamesForUser = DBOwner + ".PKG_ESCHEDULER.GetAllBranchNamesForUser";
                }

                return sp_getAllBranchNamesForUser;
            }
        }

        public static string SP_GET_ALL_BRANCH_NAMES_FOR_USER_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllBranchNamesForUser = "[" + DBOwner + "].[eScheduler_GetAllBranchNamesForUser_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllBranchNamesForUser = (DBOwner + "eScheduler_GetAllBranchNamesForUser_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllBranchNamesForUser = DBOwner + ".PKG_ESCHEDULER.GetAllBranchNamesForUser_ML";
                }

                return sp_getAllBranchNamesForUser;
            }
        }

        /// <summary>
        /// Shares sp_getDefaultServiceCenter with the _ML variant and with
        /// SP_eScheduler_GetServicePlanningDetails.
        /// </summary>
        public static string SP_GET_DEFAULT_SERVICE_CENTER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDefaultServiceCenter = "[" + DBOwner + "].[eScheduler_GetDefaultServiceCenter_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDefaultServiceCenter = (DBOwner + "eScheduler_GetDefaultServiceCenter").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDefaultServiceCenter = DBOwner + ".PKG_ESCHEDULER.GetDefaultServiceCenter";
                }

                return sp_getDefaultServiceCenter;
            }
        }

        public static string SP_GET_DEFAULT_SERVICE_CENTER_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDefaultServiceCenter = "[" + DBOwner + "].[eScheduler_GetDefaultServiceCenter_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDefaultServiceCenter = (DBOwner + "eScheduler_GetDefaultServiceCenter_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDefaultServiceCenter = DBOwner + ".PKG_ESCHEDULER.GetDefaultServiceCenter_ML";
                }

                return sp_getDefaultServiceCenter;
            }
        }
        /// <summary>
        /// Writes sp_getDefaultServiceCenter even though it names the service planning procedure.
        /// </summary>
        public static string SP_eScheduler_GetServicePlanningDetails
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDefaultServiceCenter = "[" + DBOwner + "].[eScheduler_GetServicePlanningDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDefaultServiceCenter = (DBOwner + "eScheduler_GetServicePlanningDetails").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The Oracle name here is not inside PKG_ESCHEDULER. It is owner +
                    // ".PKG_eScheduler_GetServicePlanningDetails_", e.g.
                    // "ES.PKG_eScheduler_GetServicePlanningDetails_".
                    sp_getDefaultServiceCenter = DBOwner + ".PKG_eScheduler_GetServicePlanningDetails_";
                }

                return sp_getDefaultServiceCenter;
            }
        }
        /// <summary>
        /// DB2 and Oracle names carry no suffix, so only SQL Server deployments can run several
        /// suffixed copies side by side.
        /// </summary>
        public static string SP_DELETE_SERVICE_ASSIGNMENT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_deleteServiceAssignment = "[" + DBOwner + "].[eScheduler_DeleteServiceAssignment_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_deleteServiceAssignment = (DBOwner + "eScheduler_DeleteServiceAssignment").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_deleteServiceAssignment = DBOwner + ".PKG_ESCHEDULER.DeleteServiceAssignment";
                }

                return sp_deleteServiceAssignment;
            }
        }

        public static string SP_INSERT_NEW_SERVICEASSIGNMENT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertNewServiceAssignment = "[" + DBOwner + "].[eScheduler_InsertNewServiceAssignment_"+SPSuffix+"]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_insertNewServiceAssignment = (DBOwner + "eScheduler_InsertNewServiceAssignment").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_insertNewServiceAssignment = DBOwner + ".PKG_ESCHEDULER.InsertNewServiceAssignment";
                }

                return sp_insertNewServiceAssignment;
            }
        }

        /// <summary>
        /// Shares sp_getServiceEmployeeDetails with the _ML variant.
        /// </summary>
        public static string SP_GET_SERVICE_EMPLOYEE_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeDetails = "[" + DBOwner + "].[eScheduler_GetServiceEmployeeDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceEmployeeDetails = (DBOwner + "eScheduler_GetServiceEmployeeDetails").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceEmployeeDetails";
                }

                return sp_getServiceEmployeeDetails;
            }
        }

        public static string SP_GET_SERVICE_EMPLOYEE_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeDetails = "[" + DBOwner + "].[eScheduler_GetServiceEmployeeDetails_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceEmployeeDetails = (DBOwner + "eScheduler_GetServiceEmployeeDetails_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceEmployeeDetails_ML";
                }

                return sp_getServiceEmployeeDetails;
            }
        }

        /// <summary>
        /// The Oracle member keeps the "eScheduler_" prefix.
        /// </summary>
        public static string SP_GET_SERVICE_EMPLOYEE_DETAILS_MAP_VIEW
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeDetails_MapView = "[" + DBOwner + "].[eScheduler_GetServiceEmployeeDetails_MapView_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceEmployeeDetails_MapView = (DBOwner + "eScheduler_GetServiceEmployeeDetails_MapView").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeDetails_MapView = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetServiceEmployeeDetails_MapView";
                }

                return sp_getServiceEmployeeDetails_MapView;
            }
        }

        public static string SP_GET_SERVICE_EMPLOYEE_DETAILS_MAP_VIEW_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeDetails_MapView = "[" + DBOwner + "].[eScheduler_GetServiceEmployeeDetails_MapView_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceEmployeeDetails_MapView = (DBOwner + "eScheduler_GetServiceEmployeeDetails_MapView_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeDetails_MapView = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetServiceEmployeeDetails_MapView_ML";
                }

                return sp_getServiceEmployeeDetails_MapView;
            }
        }

        /// <summary>
        /// The DB2 and Oracle names end with a trailing underscore and carry no suffix.
        /// </summary>
        public static string SP_Insert_SERVICE_EMPLOYEE_DETAILS_MAP_VIEW
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertServiceEmployeeDetailsMapView = "[" + DBOwner + "].[eScheduler_InsertServiceEmployeeDetails_MapView_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // Upper-cased with a trailing underscore, e.g. owner "ES." gives
                    // "ES.ESCHEDULER_INSERTSERVICEEMPLOYEEDETAILS_MAPVIEW_".
                    sp_insertServiceEmployeeDetailsMapView = (DBOwner + "eScheduler_InsertServiceEmployeeDetails_MapView_").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_insertServiceEmployeeDetailsMapView = DBOwner + ".PKG_ESCHEDULER.eScheduler_InsertServiceEmployeeDetails_MapView_";
                }

                return sp_insertServiceEmployeeDetailsMapView;
            }
        }
        public static string SP_GET_SERVICE_EMPLOYEE_SKILLS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeSkills = "[" + DBOwner + "].[eScheduler_GetServiceEmployeeSkills_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceEmployeeSkills = (DBOwner + "eScheduler_GetServiceEmployeeSkills").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeSkills = DBOwner + ".PKG_ESCHEDULER.GetServiceEmployeeSkills";
                }

                return sp_getServiceEmployeeSkills;
            }
        }

        public static string SP_GET_SERVICE_EMPLOYEE_SKILLS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeSkills = "[" + DBOwner + "].[eScheduler_GetServiceEmployeeSkills_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceEmployeeSkills = (DBOwner + "eScheduler_GetServiceEmployeeSkills_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeSkills = DBOwner + ".PKG_ESCHEDULER.GetServiceEmployeeSkills_ML";
                }

                return sp_getServiceEmployeeSkills;
            }
        }
        /// <summary>
        /// Supports SQL Server and Oracle only. It shares sp_getServiceEmployeeLanguage with the
        /// foreman, customer and email-language getters below, so the field holds whichever name
        /// was read last.
        /// </summary>
        public static string SP_GET_EMP_LANGUAGE_FROM_ID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeLanguage = "[" + DBOwner + "].[eScheduler_GetEmployee_LanguageFromID_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeLanguage = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmployee_LanguageFromID";
                }

                return sp_getServiceEmployeeLanguage;
            }
        }

        /// <summary>
        /// The SQL Server branch names the foreman language-and-email procedure, while the Oracle
        /// branch names the employee language-from-ID procedure.
        /// </summary>
        public static string SP_GET_FOREMAN_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeLanguage = "[" + DBOwner + "].[eScheduler_GetForeman_LanguageAndEmail_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeLanguage = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmployee_LanguageFromID";
                }

                return sp_getServiceEmployeeLanguage;
            }
        }
        /// <summary>
        /// As in the non-ML getter, the Oracle branch resolves to the employee language procedure
        /// with an _ML ending.
        /// </summary>
        public static string SP_GET_FOREMAN_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeLanguage = "[" + DBOwner + "].[eScheduler_GetForeman_LanguageAndEmail_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeLanguage = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmployee_LanguageFromID_ML";
                }

                return sp_getServiceEmployeeLanguage;
            }
        }

        /// <summary>
        /// The SQL Server branch names GetWorkOrderForeman, while the Oracle branch names
        /// GetWorkOrderEmployee.
        /// </summary>
        public static string SP_GET_WOFOREMAN_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getWOForemanDetails = "[" + DBOwner + "].[eScheduler_GetWorkOrderForeman_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getWOForemanDetails = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetWorkOrderEmployee";
                }

                return sp_getWOForemanDetails;
            }
        }

        public static string SP_GET_WOFOREMAN_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getWOForemanDetails = "[" + DBOwner + "].[eScheduler_GetWorkOrderForeman_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getWOForemanDetails = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetWorkOrderEmployee_ML";
                }

                return sp_getWOForemanDetails;
            }
        }

        /// <summary>
        /// Writes sp_getServiceEmployeeLanguage although it resolves to the customer
        /// language-and-email procedure.
        /// </summary>
        public static string SP_GET_Customer_DetailsEmail
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeLanguage = "[" + DBOwner + "].[eScheduler_GetCustomer_LanguageAndEmail_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeLanguage = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetCustomer_LanguageAndEmail";
                }

                return sp_getServiceEmployeeLanguage;
            }
        }

        /// <summary>
        /// "Techician" is spelled as in the procedure names and must stay that way to resolve.
        /// </summary>
        public static string SP_GET_TechContactDetails
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetTechContactDetails = "[" + DBOwner + "].[eScheduler_GetTechicianContact_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetTechContactDetails = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetTechicianContact";
                }

                return sp_GetTechContactDetails;
            }
        }

        public static string SP_GET_TechContactDetails_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetTechContactDetails = "[" + DBOwner + "].[eScheduler_GetTechicianContact_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetTechContactDetails = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetTechicianContact_ML";
                }

                return sp_GetTechContactDetails;
            }
        }

        /// <summary>
        /// Shares its field with the other language getters. It supports SQL Server and Oracle
        /// only.
        /// </summary>
        public static string SP_GET_EMP_LANGUAGE_FROM_EMAIL
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceEmployeeLanguage = "[" + DBOwner + "].[eScheduler_GetEmployee_Language_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceEmployeeLanguage = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmployee_Language";
                }

                return sp_getServiceEmployeeLanguage;
            }
        }

        /// <summary>
        /// Shares sp_getEmailTemplate with SP_GET_EMAIL_TEMPLATE.
        /// </summary>
        public static string SP_GET_TEMPLATE_DETAILS_BY_NAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getEmailTemplate = "[" + DBOwner + "].[eScheduler_GetDetailsByTemplateName_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getEmailTemplate = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetDetailsByTemplateName";
                }

                return sp_getEmailTemplate;
            }
        }

        /// <summary>
        /// Under both SQL Server and Oracle this returns the update procedure.
        /// </summary>
        public static string SP_SAVE_TEMPLATE_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_saveEmailTemplate = "[" + DBOwner + "].[eScheduler_UpdateTemplateDetails_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_saveEmailTemplate = DBOwner + ".PKG_ESCHEDULER.eScheduler_UpdateTemplateDetails";
                }

                return sp_saveEmailTemplate;
            }
        }

        /// <summary>
        /// Shares sp_getEmailTemplate with SP_GET_TEMPLATE_DETAILS_BY_NAME.
        /// </summary>
        public static string SP_GET_EMAIL_TEMPLATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getEmailTemplate = "[" + DBOwner + "].[eScheduler_GetEmailTemplateNames_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getEmailTemplate = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmailTemplateNames";
                }

                return sp_getEmailTemplate;
            }
        }

        public static string SP_GET_SERVICE_ORDER_ASSIGNMENTS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderAssignments = "[" + DBOwner + "].[eScheduler_GetServiceOrderAssignments_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderAssignments = (DBOwner + "eScheduler_GetServiceOrderAssignments").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderAssignments = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderAssignments";
                }

                return sp_getServiceOrderAssignments;
            }
        }
        public static string SP_GET_SERVICE_ORDER_ASSIGNMENTS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderAssignments = "[" + DBOwner + "].[eScheduler_GetServiceOrderAssignments_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderAssignments = (DBOwner + "eScheduler_GetServiceOrderAssignments_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderAssignments = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderAssignments_ML";
                }

                return sp_getServiceOrderAssignments;
            }
        }

        /// <summary>
        /// Writes sp_getServiceDetailsForValidation but resolves to the warranty information
        /// procedures.
        /// </summary>
        public static string SP_GET_WARRANTY_INFORMATION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceDetailsForValidation = "[" + DBOwner + "].[eScheduler_GetWarrantyInformation_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceDetailsForValidation = (DBOwner + "eScheduler_GetWarrantyInformation").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceDetailsForValidation = DBOwner + ".PKG_ESCHEDULER.GetWarrantyInformation";
                }

                return sp_getServiceDetailsForValidation;
            }
        }

        public static string SP_GET_WARRANTY_INFORMATION_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceDetailsForValidation = "[" + DBOwner + "].[eScheduler_GetWarrantyInformation_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceDetailsForValidation = (DBOwner + "eScheduler_GetWarrantyInformation_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceDetailsForValidation = DBOwner + ".PKG_ESCHEDULER.GetWarrantyInformation_ML";
                }

                return sp_getServiceDetailsForValidation;
            }
        }

        /// <summary>
        /// The procedure name omits "Of" even though the property and field include it.
        /// </summary>
        public static string SP_GET_MAX_OF_ASSIGNMENT_LINE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getMaxOfAssignmentLine = "[" + DBOwner + "].[eScheduler_GetMaxAssignmentLine_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getMaxOfAssignmentLine = (DBOwner + "eScheduler_GetMaxAssignmentLine").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getMaxOfAssignmentLine = DBOwner + ".PKG_ESCHEDULER.GetMaxAssignmentLine";
                }

                return sp_getMaxOfAssignmentLine;
            }
        }

        /// <summary>
        /// Shares sp_getServiceOrderSegmentDetails with its _ML variant and with
        /// SP_GET_LABOR_RATE_TIME_UNIT.
        /// </summary>
        public static string SP_SERVICE_ORDER_SEGMENT_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetails = "[" + DBOwner + "].[eScheduler_GetServiceOrderSegmentDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetails = (DBOwner + "eScheduler_GetServiceOrderSegmentDetails").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSegmentDetails";
                }

                return sp_getServiceOrderSegmentDetails;
            }
        }

        public static string SP_SERVICE_ORDER_SEGMENT_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetails = "[" + DBOwner + "].[eScheduler_GetServiceOrderSegmentDetails_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetails = (DBOwner + "eScheduler_GetServiceOrderSegmentDetails_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSegmentDetails_ML";
                }

                return sp_getServiceOrderSegmentDetails;
            }
        }

        public static string SP_SERVICE_ORDER_SEGMENT_DETAILS_MAP_VIEW
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetails_MapView = "[" + DBOwner + "].[eScheduler_GetServiceOrderSegmentDetails_MapView_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetails_MapView = (DBOwner + "eScheduler_GetServiceOrderSegmentDetails_MapView").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetails_MapView = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetServiceOrderSegmentDetails_MapView";
                }

                return sp_getServiceOrderSegmentDetails_MapView;
            }
        }

        public static string SP_SERVICE_ORDER_SEGMENT_DETAILS_MAP_VIEW_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetails_MapView = "[" + DBOwner + "].[eScheduler_GetServiceOrderSegmentDetails_MapView_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetails_MapView = (DBOwner + "eScheduler_GetServiceOrderSegmentDetails_MapView_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetails_MapView = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetServiceOrderSegmentDetails_MapView_ML";
                }

                return sp_getServiceOrderSegmentDetails_MapView;
            }
        }

        /// <summary>
        /// The DB2 and Oracle names end with a trailing underscore and have no suffix.
        /// </summary>
        public static string SP_eScheduler_GetEquipmentLocation
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEquipmentLocation = "[" + DBOwner + "].[eScheduler_GetEquipmentLocation_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetEquipmentLocation = (DBOwner + "eScheduler_GetEquipmentLocation_").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEquipmentLocation = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEquipmentLocation_";
                }

                return sp_GetEquipmentLocation;
            }
        }

        /// <summary>
        /// The DB2 and Oracle names end in "_ML_", with the trailing underscore kept.
        /// </summary>
        public static string SP_eScheduler_GetEquipmentLocation_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEquipmentLocation = "[" + DBOwner + "].[eScheduler_GetEquipmentLocation_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetEquipmentLocation = (DBOwner + "eScheduler_GetEquipmentLocation_ML_").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEquipmentLocation = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEquipmentLocation_ML_";
                }

                return sp_GetEquipmentLocation;
            }
        }

        public static string SP_SERVICE_ORDER_SEGMENT_DETAILS_FOR_MAIL
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetailsForMail = "[" + DBOwner + "].[eScheduler_GetServiceOrderSegmentDetailsForMail_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetailsForMail = (DBOwner + "eScheduler_GetServiceOrderSegmentDetailsForMail").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetailsForMail = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSegmentDetailsForMail";
                }

                return sp_getServiceOrderSegmentDetailsForMail;
            }
        }

        public static string SP_SERVICE_ORDER_SEGMENT_DETAILS_FOR_MAIL_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetailsForMail = "[" + DBOwner + "].[eScheduler_GetServiceOrderSegmentDetailsForMail_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetailsForMail = (DBOwner + "eScheduler_GetServiceOrderSegmentDetailsForMail_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetailsForMail = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderSegmentDetailsForMail_ML";
                }

                return sp_getServiceOrderSegmentDetailsForMail;
            }
        }

        public static string SP_GET_RESOURCES_ASSIGNED
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getResourcesAssigned = "[" + DBOwner + "].[eScheduler_GetResourcesAssigned_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getResourcesAssigned = (DBOwner + "eScheduler_GetResourcesAssigned").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getResourcesAssigned = DBOwner + ".PKG_ESCHEDULER.GetResourcesAssigned";
                }

                return sp_getResourcesAssigned;
            }
        }

        public static string SP_GET_RESOURCES_ASSIGNED_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getResourcesAssigned = "[" + DBOwner + "].[eScheduler_GetResourcesAssigned_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getResourcesAssigned = (DBOwner + "eScheduler_GetResourcesAssigned_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getResourcesAssigned = DBOwner + ".PKG_ESCHEDULER.GetResourcesAssigned_ML";
                }

                return sp_getResourcesAssigned;
            }
        }

        public static string SP_GET_MISCELLANEOUS_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getMiscellaneousDetails = "[" + DBOwner + "].[eScheduler_GetMiscellaneousDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getMiscellaneousDetails = (DBOwner + "eScheduler_GetMiscellaneousDetails").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getMiscellaneousDetails = DBOwner + ".PKG_ESCHEDULER.GetMiscellaneousDetails";
                }

                return sp_getMiscellaneousDetails;
            }
        }

        public static string SP_SERVICE_ORDER_PARTS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderParts = "[" + DBOwner + "].[eScheduler_GetServiceOrderParts_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderParts = (DBOwner + "eScheduler_GetServiceOrderParts").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderParts = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderParts";
                }

                return sp_getServiceOrderParts;
            }
        }

        public static string SP_SERVICE_ORDER_PARTS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderParts = "[" + DBOwner + "].[eScheduler_GetServiceOrderParts_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderParts = (DBOwner + "eScheduler_GetServiceOrderParts_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderParts = DBOwner + ".PKG_ESCHEDULER.GetServiceOrderParts_ML";
                }

                return sp_getServiceOrderParts;
            }
        }

        public static string SP_GET_DEPARTMENT_ADDRESS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDepartmentAddress = "[" + DBOwner + "].[eScheduler_GetDepartmentAddress_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDepartmentAddress = (DBOwner + "eScheduler_GetDepartmentAddress").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDepartmentAddress = DBOwner + ".PKG_ESCHEDULER.GetDepartmentAddress";
                }

                return sp_getDepartmentAddress;
            }
        }

        public static string SP_GET_DEPARTMENT_ADDRESS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getDepartmentAddress = "[" + DBOwner + "].[eScheduler_GetDepartmentAddress_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getDepartmentAddress = (DBOwner + "eScheduler_GetDepartmentAddress_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getDepartmentAddress = DBOwner + ".PKG_ESCHEDULER.GetDepartmentAddress_ML";
                }

                return sp_getDepartmentAddress;
            }
        }

        public static string SP_GET_CUSTOMER_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getCustomerDetails = "[" + DBOwner + "].[eScheduler_GetCustomerInformation_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getCustomerDetails = (DBOwner + "eScheduler_GetCustomerInformation").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getCustomerDetails = DBOwner + ".PKG_ESCHEDULER.GetCustomerInformation";
                }

                return sp_getCustomerDetails;
            }
        }

        public static string SP_GET_CUSTOMER_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getCustomerDetails = "[" + DBOwner + "].[eScheduler_GetCustomerInformation_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getCustomerDetails = (DBOwner + "eScheduler_GetCustomerInformation_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getCustomerDetails = DBOwner + ".PKG_ESCHEDULER.GetCustomerInformation_ML";
                }

                return sp_getCustomerDetails;
            }
        }

        public static string SP_UPDATE_SERVICEASSIGNMENT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_updateServiceAssignment = "[" + DBOwner + "].[eScheduler_UpdateServiceAssignment_"+SPSuffix+"]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_updateServiceAssignment = (DBOwner + "eScheduler_UpdateServiceAssignment").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_updateServiceAssignment = DBOwner + ".PKG_ESCHEDULER.UpdateServiceAssignment";
                }

                return sp_updateServiceAssignment;
            }
        }

        /// <summary>
        /// Uses eServiceTechSPSuffix instead of SPSuffix, and the Oracle name is in
        /// PKG_ESERVICETECH rather than PKG_ESCHEDULER.
        /// </summary>
        public static string SP_CHECKTASKSTARTED_ESERVICETECH
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // With owner "dbo" and eServiceTechSPSuffix "t1", this gives
                    // "[dbo].[eServiceTech_CheckTaskStarted_t1]".
                    sp_eServiceTechcheckTaskStarted = "[" + DBOwner + "].[eServiceTech_CheckTaskStarted_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_eServiceTechcheckTaskStarted = (DBOwner + "eServiceTech_CheckTaskStarted").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_eServiceTechcheckTaskStarted = DBOwner + ".PKG_ESERVICETECH.eServiceTech_CheckTaskStarted";
                }

                return sp_eServiceTechcheckTaskStarted;
            }
        }

        public static string SP_GETLABORDATA
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getlabordata = "[" + DBOwner + "].[eScheduler_GetLaborData_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getlabordata = (DBOwner + "eScheduler_GetLaborData").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getlabordata = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetLaborData";
                }

                return sp_getlabordata;
            }
        }

        /// <summary>
        /// Takes the eServiceTech suffix on SQL Server, but its Oracle name is inside
        /// PKG_ESCHEDULER.
        /// </summary>
        public static string SP_GET_ACTUAL_APPROVED_TASK_EXECUTION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getActualApprovedTaskExecution = "[" + DBOwner + "].[eServiceTech_GetServiceApprovedActualExecution_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getActualApprovedTaskExecution = (DBOwner + "eServiceTech_GetServiceApprovedActualExecution").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getActualApprovedTaskExecution = DBOwner + ".PKG_ESCHEDULER.eServiceTech_GetServiceApprovedActualExecution";
                }

                return sp_getActualApprovedTaskExecution;
            }
        }
        public static string SP_SHIFTS_BY_WEEK
        {
            get 
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getShiftsByWeek = "[" + DBOwner + "].[eScheduler_GetShiftsByWeek_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getShiftsByWeek = (DBOwner + "eScheduler_GetShiftsByWeek").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient")) 
                {
                    sp_getShiftsByWeek = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetShiftsByWeek";
                }

                return sp_getShiftsByWeek;
            }
        }

        public static string SP_GET_EMPLOYEE_LOCATIONS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getEmployeeLocations = "[" + DBOwner + "].[eScheduler_GetEmployeeLocations_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getEmployeeLocations = (DBOwner + "eScheduler_GetEmployeeLocations").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getEmployeeLocations = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmployeeLocations";
                }

                return sp_getEmployeeLocations;
            }
        }

        public static string SP_GET_ALL_TECHNICIANS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllTechnicians = "[" + DBOwner + "].[eScheduler_Employee_GetAll_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllTechnicians = (DBOwner + "eScheduler_Employee_GetAll").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllTechnicians = DBOwner + ".PKG_ESCHEDULER.eScheduler_Employee_GetAll";
                }

                return sp_getAllTechnicians;
            }
        }


        public static string SP_GET_ALL_TECHNICIANS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllTechnicians = "[" + DBOwner + "].[eScheduler_Employee_GetAll_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllTechnicians = (DBOwner + "eScheduler_Employee_GetAll_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllTechnicians = DBOwner + ".PKG_ESCHEDULER.eScheduler_Employee_GetAll_ML";
                }

                return sp_getAllTechnicians;
            }
        }

        /// <summary>
        /// Supports SQL Server and Oracle only, and shares sp_GetAgingReport with the _ML variant.
        /// </summary>
        public static string SP_GET_AGING_REPORT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetAgingReport = "[" + DBOwner + "].[eScheduler_GetAgingReport_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetAgingReport = DBOwner + ".PKG_ESCHEDULER.GetAgingReport";
                }

                return sp_GetAgingReport;
            }
        }

        public static string SP_GET_AGING_REPORT_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetAgingReport = "[" + DBOwner + "].[eScheduler_GetAgingReport_ML_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetAgingReport = DBOwner + ".PKG_ESCHEDULER.GetAgingReport_ML";
                }

                return sp_GetAgingReport;
            }
        }
        /// <summary>
        /// Supports SQL Server and Oracle only. The procedure name has no underscore before "BI".
        /// </summary>
        public static string SP_GET_AGING_REPORT_BI
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetAgingReport_BI = "[" + DBOwner + "].[eScheduler_GetAgingReportBI_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetAgingReport_BI = DBOwner + ".PKG_ESCHEDULER.GetAgingReportBI";
                }

                return sp_GetAgingReport_BI;
            }
        }

        public static string SP_CheckSegmentStatus
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_CheckSegmentStatus = "[" + DBOwner + "].[eScheduler_CheckSegmentStatus_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_CheckSegmentStatus = (DBOwner + "eScheduler_CheckSegmentStatus").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_CheckSegmentStatus = DBOwner + ".PKG_ESCHEDULER.CheckSegmentStatus";
                }

                return sp_CheckSegmentStatus;
            }
        }
        public static string SP_GET_SERVICE_TASK_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetServiceTaskDetails = "[" + DBOwner + "].[eScheduler_GetServiceTaskDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetServiceTaskDetails = (DBOwner + "eScheduler_GetServiceTaskDetails").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetServiceTaskDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceTaskDetails";
                }

                return sp_GetServiceTaskDetails;
            }
        }

        public static string SP_GET_SERVICE_TASK_DETAILS_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetServiceTaskDetails = "[" + DBOwner + "].[eScheduler_GetServiceTaskDetails_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetServiceTaskDetails = (DBOwner + "eScheduler_GetServiceTaskDetails_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetServiceTaskDetails = DBOwner + ".PKG_ESCHEDULER.GetServiceTaskDetails_ML";
                }

                return sp_GetServiceTaskDetails;
            }
        }

        public static string SP_GET_TECHNICIAN
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getTechnician = "[" + DBOwner + "].[eScheduler_GetTechnician_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getTechnician = (DBOwner + "eScheduler_GetTechnician").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getTechnician = DBOwner + ".PKG_ESCHEDULER.GetTechnician";
                }

                return sp_getTechnician;
            }
        }

        public static string SP_GET_TECHNICIAN_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getTechnician = "[" + DBOwner + "].[eScheduler_GetTechnician_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getTechnician = (DBOwner + "eScheduler_GetTechnician_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getTechnician = DBOwner + ".PKG_ESCHEDULER.GetTechnician_ML";
                }

                return sp_getTechnician;
            }
        }

        public static string SP_IS_EMPLOYEE_EXIST
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_is_Employee_exist = "[" + DBOwner + "].[eScheduler_IsEmployeeExist_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_is_Employee_exist = (DBOwner + "eScheduler_IsEmployeeExist").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_is_Employee_exist = DBOwner + ".PKG_ESCHEDULER.IsEmployeeExist";
                }

                return sp_is_Employee_exist;
            }
        }

        public static string SP_IS_EMPLOYEE_EXIST_ML
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_is_Employee_exist = "[" + DBOwner + "].[eScheduler_IsEmployeeExist_ML_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_is_Employee_exist = (DBOwner + "eScheduler_IsEmployeeExist_ML").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_is_Employee_exist = DBOwner + ".PKG_ESCHEDULER.IsEmployeeExist_ML";
                }

                return sp_is_Employee_exist;
            }
        }
        

        public static string SP_GET_ALLNOTIFICATION_FOR_USER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllNotificationForUser = "[" + DBOwner + "].[eScheduler_GetAll_OR_Filter_Notification_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllNotificationForUser = (DBOwner + "eScheduler_GetAll_OR_Filter_Notification").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllNotificationForUser = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetAll_OR_Filter_Notification";
                }

                return sp_getAllNotificationForUser;
            }
        }

        /// <summary>
        /// Writes sp_getAllNotificationForUser even though it resolves to the notification count
        /// procedure.
        /// </summary>
        public static string SP_GET_ALLNOTIFICATION_COUNT_FOR_USER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllNotificationForUser = "[" + DBOwner + "].[eScheduler_GetNotificationCountForUser_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllNotificationForUser = (DBOwner + "eScheduler_GetNotificationCountForUser").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllNotificationForUser = DBOwner + ".PKG_ESCHEDULER.GetNotificationCountForUser";
                }

                return sp_getAllNotificationForUser;
            }
        }

        public static string SP_GET_ALLOCATION_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_allocationDetails = "[" + DBOwner + "].[eScheduler_GetAssignSO_Notification_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_allocationDetails = (DBOwner + "eScheduler_GetAssignSO_Notification").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_allocationDetails = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetAssignSO_Notification";
                }

                return sp_allocationDetails;
            }
        }

        public static string SP_IS_NOTIFICATION_EXIST
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_notificationExist = "[" + DBOwner + "].[eScheduler_NotificationExist_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_notificationExist = (DBOwner + "eScheduler_NotificationExist").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_notificationExist = DBOwner + ".PKG_ESCHEDULER.eScheduler_NotificationExist";
                }

                return sp_notificationExist;
            }
        }

        /// <summary>
        /// Uses eServiceTechSPSuffix on SQL Server. The Oracle name sits in PKG_ESCHEDULER.
        /// </summary>
        public static string SP_CALCULATEDELAY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_calculateDelay = "[" + DBOwner + "].[eServiceTech_CalculateDelay_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_calculateDelay = (DBOwner + "eServiceTech_CalculateDelay").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_calculateDelay = DBOwner + ".PKG_ESCHEDULER.eServiceTech_CalculateDelay";
                }

                return sp_calculateDelay;
            }
        }

        /// <summary>
        /// Resolves to eScheduler_CalculateExceededHrs despite the total-hours naming.
        /// </summary>
        public static string SP_GET_TOTAL_WORK_HOURS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getTotalHours = "[" + DBOwner + "].[eScheduler_CalculateExceededHrs_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getTotalHours = (DBOwner + "eScheduler_CalculateExceededHrs").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getTotalHours = DBOwner + ".PKG_ESCHEDULER.eScheduler_CalculateExceededHrs";
                }

                return sp_getTotalHours;
            }
        }

        /// <summary>
        /// The DB2 and Oracle names end with a trailing underscore.
        /// </summary>
        public static string SP_SAVE_NOTIFICATIONS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_saveNotifications = "[" + DBOwner + "].[eScheduler_SaveNotification_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_saveNotifications = (DBOwner + "eScheduler_SaveNotification_").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_saveNotifications = DBOwner + ".PKG_ESCHEDULER.eScheduler_SaveNotification_";
                }

                return sp_saveNotifications;
            }
        }

        public static string SP_UPDATE_ALLNOTIFICATION_FOR_USER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_updateAllNotificationForUser = "[" + DBOwner + "].[eScheduler_UpdateNotificationForUser_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_updateAllNotificationForUser = (DBOwner + "eScheduler_UpdateNotificationForUser").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_updateAllNotificationForUser = DBOwner + ".PKG_ESCHEDULER.UpdateNotificationForUser";
                }

                return sp_updateAllNotificationForUser;
            }
        }

        public static string SP_SEARCHNOTIFICATION_FOR_USER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_searchNotificationForUser = "[" + DBOwner + "].[eScheduler_SearchNotificationForUser_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_searchNotificationForUser = (DBOwner + "eScheduler_SearchNotificationForUser").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_searchNotificationForUser = DBOwner + ".PKG_ESCHEDULER.SearchNotificationForUser";
                }

                return sp_searchNotificationForUser;
            }
        }
        public static string SP_GET_PRINCIPLENAMES
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getprinciplenames = "[" + DBOwner + "].[eScheduler_GetAspNetProfilePrincipleName_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getprinciplenames = (DBOwner + "eScheduler_GetAspNetProfilePrincipleName").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getprinciplenames = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetAspNetProfilePrincipleName";
                }

                return sp_getprinciplenames;
            }
        }

        /// <summary>
        /// Parameter getters follow one rule throughout. SQL Server names carry the "@" prefix,
        /// while DB2 and Oracle names usually do not. A provider that matches none of the three
        /// leaves the field at its last value, initially empty.
        /// </summary>
        public static string PARAM_PRINCIPLENAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_PrincipleName = "@PrincipleName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_PrincipleName = "PrincipleName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_PrincipleName = "PrincipleName";
                }

                return param_PrincipleName;
            }
        }
        public static string PARAM_DAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Days = "@Days";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_Days = "Days";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Days = "Days";
                }

                return param_Days;
            }
        }

        public static string PARAM_SKILL_CODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_skillCode = "@SkillCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_skillCode = "SkillCode";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_skillCode = "SkillCode";
                }

                return param_skillCode;
            }
        }
        /// <summary>
        /// Returns directly. Any provider other than DB2 gets the "@" form, including Oracle.
        /// </summary>
        public static string Param_WarehouseCode
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    return "@WarehouseCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    return "WarehouseCode";
                }
                else
                {
                    return "@WarehouseCode";
                }
            }
        }
        public static string Param_PartCode
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    return "@PartCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    return "PartCode";
                }
                else
                {
                    return "@PartCode";
                }
            }
        }
        public static string PARAM_COMPANYNAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_companyName = "@CompanyName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_companyName = "CompanyName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_companyName = "CompanyName";
                }

                return param_companyName;
            }
        }

        public static string PARAM_SERVICECENTER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_serviceCenter = "@ServiceCenter";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_serviceCenter = "ServiceCenter";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_serviceCenter = "ServiceCenter";
                }

                return param_serviceCenter;
            }
        }

        public static string PARAM_ALLOWEXPWARRANTY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_allowexpwarr = "@AllowExpWarranty";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_allowexpwarr = "AllowExpWarranty";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_allowexpwarr = "AllowExpWarranty";
                }

                return param_allowexpwarr;
            }
        }

        public static string PARAM_SHOWOPENORDERS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_showopenorders = "@ShowOpenOrders";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_showopenorders = "ShowOpenOrders";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_showopenorders = "ShowOpenOrders";
                }

                return param_showopenorders;
            }
        }

        public static string PARAM_SHOWBLOCKORDERS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_showblckorders = "@ShowBlockOrders";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_showblckorders = "ShowBlockOrders";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_showblckorders = "ShowBlockOrders";
                }

                return param_showblckorders;
            }
        }

        public static string PARAM_JAPANADDRFORMAT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_japanaddressformat = "@IsJapanAddressFormat";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_japanaddressformat = "IsJapanAddressFormat";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_japanaddressformat = "IsJapanAddressFormat";
                }

                return param_japanaddressformat;
            }
        }

        public static string PARAM_CURRENTYEAR
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_currentYear = "@CurrentYear";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_currentYear = "CurrentYear";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_currentYear = "CurrentYear";
                }

                return param_currentYear;
            }
        }

        public static string PARAM_FROMDATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_fromDate = "@FromDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_fromDate = "FromDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_fromDate = "FromDate";
                }

                return param_fromDate;
            }
        }

        public static string PARAM_TODATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ToDate = "@ToDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ToDate = "ToDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ToDate = "ToDate";
                }

                return param_ToDate;
            }
        }

        public static string PARAM_LOGINID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_loginID = "@LoginID";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_loginID = "LoginID";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_loginID = "LoginID";
                }

                return param_loginID;
            }
        }
        /// <summary>
        /// Here Oracle also receives the "@" prefix. Only DB2 gets the bare name.
        /// </summary>
        public static string PARAM_ServiceCenterlist
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ServiceCenterList = "@ServiceCenterlist";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ServiceCenterList = "ServiceCenterlist";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ServiceCenterList = "@ServiceCenterlist";
                }

                return param_ServiceCenterList;
            }
        }
        public static string PARAM_RESULT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_result = "@Result";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_result = "Result";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_result = "Result";
                }

                return param_result;
            }
        }

        public static string PARAM_SERVICEORDER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_serviceOrder = "@ServiceOrder";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_serviceOrder = "ServiceOrder";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_serviceOrder = "ServiceOrder";
                }

                return param_serviceOrder;
            }
        }

        public static string PARAM_SERVICESEGMENT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_serviceSegment = "@ServiceSegment";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_serviceSegment = "ServiceSegment";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_serviceSegment = "ServiceSegment";
                }

                return param_serviceSegment;
            }
        }

        public static string PARAM_REDISPATCH
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_redispatch = "@UpdateRedispatchField";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_redispatch = "UpdateRedispatchField";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_redispatch = "UpdateRedispatchField";
                }

                return param_redispatch;
            }
        }

        public static string PARAM_LINENUMBER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_lineNumber = "@LineNumber";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_lineNumber = "LineNumber";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_lineNumber = "LineNumber";
                }

                return param_lineNumber;
            }
        }

        public static string PARAM_SERVICEENGINEER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_serviceEngineer = "@ServiceEngineer";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_serviceEngineer = "ServiceEngineer";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_serviceEngineer = "ServiceEngineer";
                }

                return param_serviceEngineer;
            }
        }

        public static string PARAM_ACTION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_action = "@Action";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_action = "Action";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_action = "Action";
                }

                return param_action;
            }
        }

        public static string PARAM_CREATED_BY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_createdby = "@CreatedBy";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_createdby = "CreatedBy";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_createdby = "CreatedBy";
                }

                return param_createdby;
            }
        }

        public static string PARAM_CREATED_ON
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_createdon = "@CreatedOn";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_createdon = "CreatedOn";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_createdon = "CreatedOn";
                }

                return param_createdon;
            }
        }

        public static string PARAM_OLDSERVICEENGINEER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_oldserviceEngineer = "@OldServiceEngineer";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_oldserviceEngineer = "OldServiceEngineer";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_oldserviceEngineer = "OldServiceEngineer";
                }

                return param_oldserviceEngineer;
            }
        }

        public static string PARAM_NEWSERVICEENGINEER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_newserviceEngineer = "@NewServiceEngineer";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_newserviceEngineer = "NewServiceEngineer";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_newserviceEngineer = "NewServiceEngineer";
                }

                return param_newserviceEngineer;
            }
        }

        public static string PARAM_PLANNEDSTARTTIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_plannedStartTime = "@PlannedStartTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_plannedStartTime = "PlannedStartTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_plannedStartTime = "PlannedStartTime";
                }

                return param_plannedStartTime;
            }
        }

        public static string PARAM_PLANNEDFINISHTIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_plannedFinishTime = "@PlannedFinishTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_plannedFinishTime = "PlannedFinishTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_plannedFinishTime = "PlannedFinishTime";
                }

                return param_plannedFinishTime;
            }
        }

        public static string PARAM_ASSIGNMENTDURATION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_assignmentDuration = "@AssignmentDuration";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_assignmentDuration = "AssignmentDuration";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_assignmentDuration = "AssignmentDuration";
                }

                return param_assignmentDuration;
            }
        }

        public static string PARAM_EMPNO
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_empno = "@EmpNo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_empno = "EmpNo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_empno = "EmpNo";
                }

                return param_empno;
            }
        }

        /// <summary>
        /// Supports SQL Server and Oracle only. Under DB2 the getter returns the field's previous
        /// value.
        /// </summary>
        public static string PARAM_EMPMAILADDR
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_empEmaiAddr = "@EmailAddr";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_empEmaiAddr = "EmailAddr";
                }

                return param_empEmaiAddr;
            }
        }

        public static string PARAM_JOBCODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_jobcode = "@JobCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_jobcode = "JobCode";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_jobcode = "JobCode";
                }

                return param_jobcode;
            }
        }

        public static string PARAM_COMPONENTCLASS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_componentclass = "@ComponentClass";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_componentclass = "ComponentClass";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_componentclass = "ComponentClass";
                }

                return param_componentclass;
            }
        }

        public static string PARAM_PRIORITY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_priority = "@Priority";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_priority = "Priority";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_priority = "Priority";
                }

                return param_priority;
            }
        }

        public static string PARAM_UNITNUMBER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_unitnumber = "@UnitNumber";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_unitnumber = "UnitNumber";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_unitnumber = "UnitNumber";
                }

                return param_unitnumber;
            }
        }

        public static string PARAM_UNITNO
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_unitnumber = "@UnitNo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_unitnumber = "@UnitNo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_unitnumber = "@UnitNo";
                }

                return param_unitnumber;
            }
        }

        public static string PARAM_CUSTOMERNAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_customername = "@CustomerName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_customername = "CustomerName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_customername = "CustomerName";
                }

                return param_customername;
            }
        }

        public static string PARAM_MODELSEARCHKEY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_modelsearchkey = "@ModelSearchKey";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_modelsearchkey = "ModelSearchKey";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_modelsearchkey = "ModelSearchKey";
                }

                return param_modelsearchkey;
            }
        }

        public static string PARAM_PROMISEDATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_promisedate = "@PromiseDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_promisedate = "PromiseDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_promisedate = "PromiseDate";
                }

                return param_promisedate;
            }
        }

        public static string PARAM_FOREMAN
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_foreman = "@Foreman";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_foreman = "Foreman";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_foreman = "Foreman";
                }

                return param_foreman;
            }
        }

        public static string PARAM_MAXLINE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_maxline = "@MaxLine";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_maxline = "MaxLine";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_maxline = "MaxLine";
                }

                return param_maxline;
            }
        }

        public static string PARAM_STARTDATETIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_startdatetime = "@StartDateTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_startdatetime = "StartDateTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_startdatetime = "StartDateTime";
                }

                return param_startdatetime;
            }
        }

        public static string PARAM_ENDDATETIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_enddatetime = "@EndDateTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_enddatetime = "EndDateTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_enddatetime = "EndDateTime";
                }

                return param_enddatetime;
            }
        }
        /// <summary>
        /// Shares param_startdatetime with PARAM_STARTDATETIME. Only the returned string is
        /// meaningful.
        /// </summary>
        public static string PARAM_EST_START
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_startdatetime = "@EstimatedStartTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_startdatetime = "EstimatedStartTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_startdatetime = "EstimatedStartTime";
                }

                return param_startdatetime;
            }
        }

        /// <summary>
        /// Shares param_enddatetime with PARAM_ENDDATETIME.
        /// </summary>
        public static string PARAM_EST_END
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_enddatetime = "@EstimatedEndTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_enddatetime = "EstimatedEndTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_enddatetime = "EstimatedEndTime";
                }

                return param_enddatetime;
            }
        }

        public static string PARAM_IsRead
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_IsRead = "@IsRead";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_IsRead = "IsRead";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_IsRead = "IsRead";
                }

                return param_IsRead;
            }
        }

        public static string PARAM_ArchiveDays
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ArchiveDays = "@Days";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ArchiveDays = "Days";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ArchiveDays = "Days";
                }

                return param_ArchiveDays;
            }
        }
        public static string PARAM_MessageCode
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_MessageCode = "@MessageCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_MessageCode = "MessageCode";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_MessageCode = "MessageCode";
                }

                return param_MessageCode;
            }
        }

        public static string PARAM_OtherLineNo
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_OtherLineNo = "@OtherLineNo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_OtherLineNo = "OtherLineNo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_OtherLineNo = "OtherLineNo";
                }

                return param_OtherLineNo;
            }
        }

        /// <summary>
        /// Shares param_foreman with PARAM_FOREMAN. The name "EmployeeForemen" is spelled as the
        /// procedures expect.
        /// </summary>
        public static string PARAM_EMP_FOREMAN
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_foreman = "@EmployeeForemen";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_foreman = "EmployeeForemen";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_foreman = "EmployeeForemen";
                }

                return param_foreman;
            }
        }

        public static string PARAM_OUTPUTCOUNT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_outputcount = "@OutPutCnt";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_outputcount = "OutPutCnt";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_outputcount = "OutPutCnt";
                }

                return param_outputcount;
            }
        }

        public static string PARAM_INPUTDATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_inputdate = "@InputDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_inputdate = "InputDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_inputdate = "InputDate";
                }

                return param_inputdate;
            }
        }

        public static string PARAM_LATITUDE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_latitude = "@Latitude";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_latitude = "Latitude";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_latitude = "Latitude";
                }

                return param_latitude;
            }
        }

        public static string PARAM_LONGITUDE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_longitude = "@Longitude";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_longitude = "Longitude";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_longitude = "Longitude";
                }

                return param_longitude;
            }
        }

        public static string PARAM_CODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_code = "@Code";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_code = "Code";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_code = "Code";
                }

                return param_code;
            }
        }
        /// <summary>
        /// Shares param_code with PARAM_CODE. It returns the same CultureCode names as
        /// PARAM_LANGUAGE_CODE.
        /// </summary>
        public static string PARAM_CULTURE_CODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_code = "@CultureCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_code = "CultureCode";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_code = "CultureCode";
                }

                return param_code;
            }
        }

        public static string PARAM_FOREMAN_NAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_foremanname = "@ForemanName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_foremanname = "ForemanName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_foremanname = "ForemanName";
                }

                return param_foremanname;
            }
        }

        public static string PARAM_HOLIDAY_NAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holidayname = "@HolidayName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holidayname = "HolidayName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holidayname = "HolidayName";
                }

                return param_holidayname;
            }
        }

        public static string PARAM_HOLIDAY_DATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holidaydate = "@HolidayDateTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holidaydate = "HolidayDateTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holidaydate = "HolidayDateTime";
                }

                return param_holidaydate;
            }
        }

        public static string PARAM_ORGANISATION_ID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_organisation_id = "@Organisation_ID";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_organisation_id = "Organisation_ID";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_organisation_id = "Organisation_ID";
                }

                return param_organisation_id;
            }
        }
        public static string PARAM_GroupNames
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_GroupName = "@GroupName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_GroupName = "GroupName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_GroupName = "GroupName";
                }

                return param_GroupName;
            }
        }

        /// <summary>
        /// Supports SQL Server and Oracle only, and resolves to the CultureCode parameter.
        /// </summary>
        public static string PARAM_LANGUAGE_CODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Language_Code = "@CultureCode";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Language_Code = "CultureCode";
                }

                return param_Language_Code;
            }
        }

        public static string PARAM_BY_EMAIL_OR_SMS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_By_Email_Or_Sms = "@ByEmailOrSMS";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_By_Email_Or_Sms = "ByEmailOrSMS";
                }

                return param_By_Email_Or_Sms;
            }
        }

        public static string PARAM_TEMPLATE_NAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Template_Name = "@TemplateName";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Template_Name = "TemplateName";
                }

                return param_Template_Name;
            }
        }
        public static string PARAM_SEND_MAIL
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_sendMail = "@SendMail";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_sendMail = "SendMail";
                }

                return param_sendMail;
            }
        }

        public static string PARAM_DESCRIPTION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_desc = "@Desc";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_desc = "Desc";
                }

                return param_desc;
            }
        }


        public static string PARAM_YEAR
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_year = "@Year";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_year = "Year";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_year = "Year";
                }

                return param_year;
            }
        }

        /// <summary>
        /// Oracle receives the "@" form here. Only DB2 gets the bare name.
        /// </summary>
        public static string PARAM_EMPLOYEE_ID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_employee_id = "@Employee_ID";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_employee_id = "Employee_ID";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_employee_id = "@Employee_ID";
                }

                return param_employee_id;
            }
        }

        public static string PARAM_HOLIDAY_ID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_id = "@Holiday_ID";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_id = "Holiday_ID";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_id = "@Holiday_ID";
                }

                return param_holiday_id;
            }
        }

        public static string PARAM_EMPLOYEE_HOLIDAY_FROMDATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_fromdate = "@Holiday_FromDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_fromdate = "Holiday_FromDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_fromdate = "@Holiday_FromDate";
                }

                return param_holiday_fromdate;
            }
        }

        public static string PARAM_EMPLOYEE_HOLIDAY_TODATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_todate = "@Holiday_ToDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_todate = "Holiday_ToDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_todate = "@Holiday_ToDate";
                }

                return param_holiday_todate;
            }
        }

        public static string PARAM_DATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_date = "@Date";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_date = "Date";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_date = "@Date";
                }

                return param_date;
            }
        }

        /// <summary>
        /// Writes param_holiday_id, the field also used by PARAM_HOLIDAY_ID, PARAM_ORDER_BY,
        /// PARAM_PAGE_INDEX and PARAM_PAGE_SIZE. Each returns its own string.
        /// </summary>
        public static string PARAM_WHERE_CLAUSE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_id = "@strWhereClause";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_id = "strWhereClause";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_id = "@strWhereClause";
                }

                return param_holiday_id;
            }
        }

        public static string PARAM_ORDER_BY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_id = "@strOrderBy";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_id = "strOrderBy";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_id = "@strOrderBy";
                }

                return param_holiday_id;
            }
        }
        /// <summary>
        /// Returns the same strings as PARAM_PAGE_INDEX_Reallocation, but through a different
        /// field.
        /// </summary>
        public static string PARAM_PAGE_INDEX
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_id = "@iPageIndex";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_id = "iPageIndex";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_id = "@iPageIndex";
                }

                return param_holiday_id;
            }
        }

        /// <summary>
        /// Returns the same strings as PARAM_PAGE_SIZE, through param_pagesize.
        /// </summary>
        public static string PARAM_PAGE_SIZE_Reallocation
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_pagesize = "@iPageSize";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_pagesize = "iPageSize";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_pagesize = "@iPageSize";
                }

                return param_pagesize;
            }
        }

        public static string PARAM_PAGE_INDEX_Reallocation
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_index = "@iPageIndex";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_index = "iPageIndex";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_index = "@iPageIndex";
                }

                return param_index;
            }
        }

        public static string PARAM_PAGE_SIZE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_holiday_id = "@iPageSize";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_holiday_id = "iPageSize";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_holiday_id = "@iPageSize";
                }

                return param_holiday_id;
            }
        }
        public static string PARAM_EmployeeLocations
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_EmployeeLocation = "@EmployeeLocation";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_EmployeeLocation = "@EmployeeLocation";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_EmployeeLocation = "@EmployeeLocation";
                }
                return param_EmployeeLocation;
            }
        }
        public static string PARAM_Distance
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Distance = "@Distance";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_Distance = "@Distance";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Distance = "@Distance";
                }
                return param_Distance;
            }
        }
        public static string PARAM_AgingBasedOn
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_AgingBy = "@strAgingBy";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_AgingBy = "@strAgingBy";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_AgingBy = "@strAgingBy";
                }

                return param_AgingBy;
            }
        }

        public static string PARAM_UNSCHEDULED_ON
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_unscheduledOn = "@UnScheduledDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_unscheduledOn = "UnScheduledDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_unscheduledOn = "UnScheduledDate";
                }

                return param_unscheduledOn;
            }
        }

        /// <summary>
        /// Shares param_unscheduledOn with PARAM_UNSCHEDULED_ON.
        /// </summary>
        public static string PARAM_NOT_STARTED_TASK
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_unscheduledOn = "@NotStartedWork";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_unscheduledOn = "NotStartedWork";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_unscheduledOn = "NotStartedWork";
                }

                return param_unscheduledOn;
            }
        }

        public static string PARAM_EMPLOYEE_LIST
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_employee_list = "@EmployeeList";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_employee_list = "EmployeeList";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_employee_list = "EmployeeList";
                }

                return param_employee_list;
            }
        }

        public static string PARAM_IMAGE_DATA
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_image_data = "@ImageData";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_image_data = "ImageData";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_image_data = "ImageData";
                }

                return param_image_data;
            }
        }

        public static string PARAM_MODIFIED_BY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_modified_by = "@Modifier";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_modified_by = "Modifier";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_modified_by = "Modifier";
                }

                return param_modified_by;
            }
        }

        public static string PARAM_TYPE_OF_FILTER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_type_of_filter = "@TypeOfFilter";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_type_of_filter = "TypeOfFilter";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_type_of_filter = "@TypeOfFilter";
                }

                return param_type_of_filter;
            }
        }

        public static string PARAM_SEARCH_CRITERIA
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_search_criteria = "@SearchCriteria";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_search_criteria = "SearchCriteria";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_search_criteria = "@SearchCriteria";
                }

                return param_search_criteria;
            }
        }

        public static string PARAM_SORTING
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_sorting = "@Sorting";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_sorting = "Sorting";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_sorting = "@Sorting";
                }

                return param_sorting;
            }
        }

        public static string PARAM_IS_AUTO_PROGRESS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_is_auto_progress = "@WorkProgress";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_is_auto_progress = "@WorkProgress";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_is_auto_progress = "@WorkProgress";
                }

                return param_is_auto_progress;
            }
        }


        public static string PARAM_WARRANTY_EXP_DAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_warranty_exp_days = "@WarrantyExpDays";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_warranty_exp_days = "@WarrantyExpDays";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_warranty_exp_days = "@WarrantyExpDays";
                }

                return param_warranty_exp_days;
            }
        }

        public static string PARAM_TECHNICIAN_NAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_technician_name = "@TechnicianName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_technician_name = "TechnicianName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_technician_name = "@TechnicianName";
                }

                return param_technician_name;
            }
        }

        public static string PARAM_ADVANCE_FILTER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_advance_filter = "@AdvFilter";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_advance_filter = "AdvFilter";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_advance_filter = "@AdvFilter";
                }

                return param_advance_filter;
            }
        }

        public static string PARAM_MECHANIC_1
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_mechanic_1 = "@Mechanic1";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_mechanic_1 = "Mechanic1";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_mechanic_1 = "@Mechanic1";
                }

                return param_mechanic_1;
            }
        }

        public static string PARAM_MECHANIC_2
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_mechanic_2 = "@Mechanic2";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_mechanic_2 = "Mechanic2";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_mechanic_2 = "@Mechanic2";
                }

                return param_mechanic_2;
            }
        }

        public static string PARAM_EMPLOYEE_NAME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_employee_name = "@EmployeeName";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_employee_name = "EmployeeName";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_employee_name = "@EmployeeName";
                }

                return param_employee_name;
            }
        }

        public static string PARAM_NOTIFICATIONID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_notificationid = "@NotificationID";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_notificationid = "NotificationID";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_notificationid = "@NotificationID";
                }

                return param_notificationid;
            }
        }
        /// <summary>
        /// Shares param_notificationid with PARAM_NOTIFICATIONID.
        /// </summary>
        public static string PARAM_SEARCHTEXT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_notificationid = "@SearchText";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_notificationid = "SearchText";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_notificationid = "@SearchText";
                }

                return param_notificationid;
            }
        }
        /// <summary>
        /// Writes param_technician_name, as does PARAM_AVAILABILITY_TO_DATE.
        /// </summary>
        public static string PARAM_AVAILABILITY_FROM_DATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_technician_name = "@AvailabilityFromDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_technician_name = "AvailabilityFromDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_technician_name = "@AvailabilityFromDate";
                }

                return param_technician_name;
            }
        }

        public static string PARAM_AVAILABILITY_TO_DATE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_technician_name = "@AvailabilityToDate";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_technician_name = "AvailabilityToDate";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_technician_name = "@AvailabilityToDate";
                }

                return param_technician_name;
            }
        }
        public static string PARAM_ResourceId
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ResourceId = "@ResourceId";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ResourceId = "ResourceId";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ResourceId = "ResourceId";
                }

                return param_ResourceId;
            }
        }
        public static string PARAM_Company
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Company = "@Company";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_Company = "Company";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Company = "Company";
                }

                return param_Company;
            }
        }
        /// <summary>
        /// Returns the same strings as PARAM_SERVICECENTER, through a separate field.
        /// </summary>
        public static string PARAM_ServiceCenter
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ServiceCenter = "@ServiceCenter";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ServiceCenter = "ServiceCenter";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ServiceCenter = "ServiceCenter";
                }

                return param_ServiceCenter;
            }
        }
        public static string PARAM_DeviceToken
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_DeviceToken = "@DeviceToken";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_DeviceToken = "DeviceToken";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_DeviceToken = "DeviceToken";
                }

                return param_DeviceToken;
            }
        }

        public static string PARAM_orderno
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_orderno = "@orderno";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_orderno = "orderno";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_orderno = "orderno";
                }

                return param_orderno;
            }
        }

        public static string PARAM_SegmentNo
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_SegmentNo = "@SegmentNo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_SegmentNo = "SegmentNo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_SegmentNo = "SegmentNo";
                }

                return param_SegmentNo;
            }
        }

        public static string PARAM_LineNum
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_LineNum = "@LineNum";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_LineNum = "LineNum";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_LineNum = "LineNum";
                }

                return param_LineNum;
            }
        }

        public static string PARAM_EmployeeNo
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_EmployeeNo = "@EmployeeNo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_EmployeeNo = "EmployeeNo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_EmployeeNo = "EmployeeNo";
                }

                return param_EmployeeNo;
            }
        }

        public static string PARAM_DeviceType
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_DeviceType = "@DeviceType";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_DeviceType = "DeviceType";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_DeviceType = "DeviceType";
                }

                return param_DeviceType;
            }
        }

        /// <summary>
        /// Shares param_DeviceType with PARAM_DeviceType and PARAM_EstEndTime.
        /// </summary>
        public static string PARAM_EstStartTime
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_DeviceType = "@EstStartTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_DeviceType = "EstStartTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_DeviceType = "EstStartTime";
                }

                return param_DeviceType;
            }
        }

        public static string PARAM_EstEndTime
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_DeviceType = "@EstEndTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_DeviceType = "EstEndTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_DeviceType = "EstEndTime";
                }

                return param_DeviceType;
            }
        }

        public static string PARAM_RecordCount
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Count = "@Count";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_Count = "Count";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Count = "Count";
                }

                return param_Count;
            }
        }

        public static string SP_GETCUSTOMCOLUMNS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetCustomizedColumns = "[" + DBOwner + "].[eScheduler_LoadCustomizedColumns_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetCustomizedColumns = (DBOwner + "eScheduler_LoadCustomizedColumns").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetCustomizedColumns = DBOwner + ".PKG_ESCHEDULER.LoadCustomizedColumns";
                }

                return sp_GetCustomizedColumns;
            }
        }

        public static string SP_GETCUSTOMNOTIFICATIONS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetCustomizedNotifi = "[" + DBOwner + "].[eScheduler_LoadCustomizedNotifications_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetCustomizedNotifi = (DBOwner + "eScheduler_LoadCustomizedNotifications").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetCustomizedNotifi = DBOwner + ".PKG_ESCHEDULER.LoadCustomizedNotifications";
                }

                return sp_GetCustomizedNotifi;
            }
        }

        public static string PARAM_USERID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_UserId = "@UserId";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_UserId = "UserId";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_UserId = "UserId";
                }

                return param_UserId;
            }
        }

        public static string PARAM_TYPE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Type = "@Type";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_Type = "Type";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Type = "Type";
                }

                return param_Type;
            }
        }

        public static string PARAM_SUBTYPE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_SubType = "@SubType";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_SubType = "SubType";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_SubType = "SubType";
                }

                return param_SubType;
            }
        }

        public static string PARAM_MODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_Mode = "@Mode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_Mode = "Mode";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_Mode = "Mode";
                }

                return param_Mode;
            }
        }

        public static string SP_SAVECUSTOMCOLUMNS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_SavaCustomizedColumns = "[" + DBOwner + "].[eScheduler_SaveCustomizedData_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_SavaCustomizedColumns = (DBOwner + "eScheduler_SaveCustomizedData").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_SavaCustomizedColumns = DBOwner + ".PKG_ESCHEDULER.SaveCustomizedData";
                }

                return sp_SavaCustomizedColumns;
            }
        }

        public static string SP_SAVECUSTOMNOTIFICATIONS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_SavaCustomizedNotifi = "[" + DBOwner + "].[eScheduler_SaveCustomizeNotifiData_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_SavaCustomizedNotifi = (DBOwner + "eScheduler_SaveCustomizeNotifiData").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_SavaCustomizedNotifi = DBOwner + ".PKG_ESCHEDULER.SaveCustomizeNotifiData";
                }

                return sp_SavaCustomizedNotifi;
            }
        }

        public static string PARAM_COLUMNID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ColId = "@ColumnId";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ColId = "ColumnId";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ColId = "ColumnId";
                }

                return param_ColId;
            }
        }

        public static string PARAM_COLUMNORDER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_ColOrder = "@ColumnOrder";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_ColOrder = "ColumnOrder";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_ColOrder = "ColumnOrder";
                }

                return param_ColOrder;
            }
        }

        public static string PARAM_VISBILEFLG
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_VisibleFlag = "@VisibleFlag";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_VisibleFlag = "VisibleFlag";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_VisibleFlag = "VisibleFlag";
                }

                return param_VisibleFlag;
            }
        }

     
        /// <summary>
        /// Shares param_VisibleFlag with PARAM_VISBILEFLG.
        /// </summary>
        public static string PARAM_DEFAULTFLG
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_VisibleFlag = "@DefaultFlag";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_VisibleFlag = "DefaultFlag";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_VisibleFlag = "DefaultFlag";
                }

                return param_VisibleFlag;
            }
        }

        public static string PARAM_NOTIFINID
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_NotifId = "@NotifnId";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_NotifId = "@NotifnId";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_NotifId = "@NotifnId";
                }

                return param_NotifId;
            }
        }

        public static string PARAM_NOTIFORDER
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_NotifOrder = "@NotifnOrder";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_NotifOrder = "NotifnOrder";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_NotifOrder = "NotifnOrder";
                }

                return param_NotifOrder;
            }
        }
        public static string PARAM_RecipientTo
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_recipientTo = "@RecipientTo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_recipientTo = "RecipientTo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_recipientTo = "RecipientTo";
                }

                return param_recipientTo;
            }
        }

        public static string PARAM_RecipientCC
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_recipientCC = "@RecipientCC";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_recipientCC = "RecipientCC";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_recipientCC = "RecipientCC";
                }

                return param_recipientCC;
            }
        }

        public static string PARAM_DefaultAllSC
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_defaultallSC = "@DefaultAllSC";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_defaultallSC = "DefaultAllSC";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_defaultallSC = "DefaultAllSC";
                }

                return param_defaultallSC;
            }
        }

        public static string PARAM_OrderStatus
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_OrderStatus = "@POrderStatusNo";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_OrderStatus = "POrderStatusNo";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_OrderStatus = "POrderStatusNo";
                }

                return param_OrderStatus;
            }
        }

        public static string PARAM_SegmentType
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_SegmentType = "@PSegmentType";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_SegmentType = "PSegmentType";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_SegmentType = "PSegmentType";
                }

                return param_SegmentType;
            }
        }

        public static string PARAM_CALLSITE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_callsite = "@CallSite";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_callsite = "CallSite";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_callsite = "CallSite";
                }

                return param_callsite;
            }
        }

        public static string PARAM_REQDATA
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_reqdata = "@ReqData";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_reqdata = "ReqData";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_reqdata = "ReqData";
                }

                return param_reqdata;
            }
        }
        public static string PARAM_RESDATA
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_resdata = "@ResData";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_resdata = "ResData";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_resdata = "ResData";
                }

                return param_resdata;
            }
        }

        public static string PARAM_DEFAULTSTARTTIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_defaultstartime = "@DefaultStartTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_defaultstartime = "DefaultStartTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_defaultstartime = "DefaultStartTime";
                }

                return param_defaultstartime;
            }
        }

        public static string PARAM_DEFAULTENDTIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_defaultendtime = "@DefaultEndTime";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_defaultendtime = "DefaultEndTime";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_defaultendtime = "DefaultEndTime";
                }

                return param_defaultendtime;
            }
        }

        public static string PARAM_ShowActHrsExceedEstHrs
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_showacthrsexceedesthrs = "@ShowActHrsExceedEstHrs";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_showacthrsexceedesthrs = "ShowActHrsExceedEstHrs";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_showacthrsexceedesthrs = "ShowActHrsExceedEstHrs";
                }

                return param_showacthrsexceedesthrs;
            }
        }

        /// <summary>
        /// Names the labor rate procedure for each provider; it shares the service order segment
        /// details getter's field.
        /// </summary>
        public static string SP_GET_LABOR_RATE_TIME_UNIT
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getServiceOrderSegmentDetails = "[" + DBOwner + "].[eScheduler_GetLaborRateTimeUnit_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getServiceOrderSegmentDetails = (DBOwner + "eScheduler_GetLaborRateTimeUnit").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceOrderSegmentDetails = DBOwner + ".PKG_ESCHEDULER.GetLaborRateTimeUnit";
                }

                return sp_getServiceOrderSegmentDetails;
            }
        }
        public static string PARAM_UPDATETECHNICIANINERP
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_updateTechnicianInERP = "@UpdateTechnicianInERP";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_updateTechnicianInERP = "UpdateTechnicianInERP";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_updateTechnicianInERP = "UpdateTechnicianInERP";
                }

                return param_updateTechnicianInERP;
            }
        }

        public static string PARAM_DLCODE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    param_DLcode = "@DLCode";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    param_DLcode = "DLCode";
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    param_DLcode = "@DLCode";
                }

                return param_DLcode;
            }
        }
    }
}
