using System.Configuration;
using MELNELIN.eService.Common;

namespace MELNELIN.eService.eScheduler
{
    public static class LocalDBProperties
    {
        #region Private Constants
        private const string CLASS_NAME = "DBProperties";
        #endregion Private Constants

        #region Fields
        /// <summary>
        /// Holds the local db provider details
        /// </summary>
        private static string dbProvider = string.Empty;

        /// <summary>
        /// local database owner
        /// </summary>
        private static string DBOwner = string.Empty;

        /// <summary>
        /// sp suffix value
        /// </summary>
        public static string SPSuffix = string.Empty;

        /// <summary>
        /// sp suffix value
        /// </summary>
        private static string eServiceTechSPSuffix = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to save push notification details
        /// </summary>
        private static string sp_SavePushNotificationDetails= string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get the device Id details
        /// </summary>
        private static string sp_GetDeviceId = string.Empty;

        /// <summary> 
        /// SQL server stored procedure to insert the assignment log details
        /// </summary> 
        private static string sp_insertAssignment = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to update employee holidays
        /// </summary>
        private static string sp_UpdateEmpHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to delete holiday
        /// </summary>
        private static string sp_DeleteHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to delete organisation holiday
        /// </summary>
        private static string sp_DeleteOrganisationHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get week holiday
        /// </summary>
        private static string sp_GetEmpWeekHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get week holiday for all employee
        /// </summary>
        private static string sp_GetAllEmpWeekHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to insert new employee holiday
        /// </summary>
        private static string sp_insertNewEmployeeHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get all employee holiday
        /// </summary>
        private static string sp_getAllEmpHolidays = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to delete technician image
        /// </summary>
        private static string sp_deleteImage = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get manage employee record
        /// </summary>
        private static string sp_manageEmployees = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to save technician image
        /// </summary>
        private static string sp_saveImage = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get all holidays by year
        /// </summary>
        private static string sp_getAllHolidays = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get service center list by companies
        /// </summary>
        private static string sp_GetServiceCenterListByCompanies = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to update holiday
        /// </summary>
        private static string sp_UpdateHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get week holiday
        /// </summary>
        private static string sp_getWeekHolidays = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to insert new organisation holiday
        /// </summary>
        private static string sp_insertNewOrganisationHoliday = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get the techician details 
        /// </summary>
        private static string sp_eSchedulerTechnicianTracking = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get the all technicians employee details 
        /// </summary>
        private static string sp_getAllTechnicians = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get the actual task execution
        /// </summary>
        private static string sp_getActualTaskExecution = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to get details for specified employee id
        /// </summary>
        private static string sp_getEmpDeatilsForSignOffReport = string.Empty;

        /// <summary>
        /// SQL server stored procedure to kill all sessions
        /// </summary>
        private static string sp_killAllsession = string.Empty;

        /// <summary>
        /// SQL server stored procedure to kill the session of a user
        /// </summary>
        private static string sp_killUsersession = string.Empty;

        /// <summary>
        /// SQL server stored procedure to check whether the user has a vaild session
        /// </summary>
        private static string sp_issessionexist = string.Empty;

        /// <summary>
        /// SQL server stored procedure to insert login logout status
        /// </summary>
        private static string sp_insertloginlogoutstatus = string.Empty;

        /// <summary>
        /// SQL server stored procedure to get last logout datetime
        /// </summary>
        private static string sp_getlogoutdate = string.Empty;

        /// <summary>
		/// SQL server stored procedure to get session details
		/// </summary>
        private static string sp_getsessiondetails = string.Empty;

        /// <summary>
		/// SQL server stored procedure to get the service details of each technicians for whom the service exceeded
		/// </summary>
        private static string sp_getServiceExceededHours = string.Empty;

        /// <summary>
        /// SQL server stored procedure to get not started tasks by technicians
        /// </summary>
        private static string sp_getNotStartedTasks = string.Empty;

        /// <summary>
        /// SQL server stored procedure to check whether task is started
        /// </summary>
        private static string sp_eServiceTechcheckTaskStarted = string.Empty;

        /// <summary>
		/// SQL server stored procedure to save group details
		/// </summary>
        private static string sp_saveGroupDetails = string.Empty;

        /// <summary>
		/// SQL server stored procedure to get group names
		/// </summary>
        private static string sp_GetGroupNames = string.Empty;

        /// <summary>
        /// SQL server stored procedure to get culture from Employee Language
        /// </summary>
        private static string sp_getCultureFrmEmpLang = string.Empty;

        /// <summary>
        /// SQL server stored procedure name to insert api log details
        /// </summary>
        private static string sp_insertApiLog = string.Empty;

        /// <summary>
        /// SQL server stored procedure to update timelog
        /// </summary>
        private static string sp_updateTimeLog = string.Empty;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes static members of the <see cref="LocalDBProperties"/> class.
        /// </summary>
        static LocalDBProperties()
        {
            // The static constructor runs once, on first use of any member, and caches all four
            // settings for the life of the AppDomain. If the connection string entry named by
            // eServiceConstants.CONNECTION_STRING is absent, the indexer yields null and reading
            // ProviderName throws. The exception surfaces as a TypeInitializationException, and
            // every later access to this class throws it again.
            dbProvider = ConfigurationManager.ConnectionStrings[eServiceConstants.CONNECTION_STRING].ProviderName;
            // DBObjectOwner is required. A missing key gives null, and the ToString call then
            // throws during type initialization. This fails differently from eServiceTechSPSuffix.
            DBOwner = ConfigurationManager.AppSettings["DBObjectOwner"].ToString();
            // SPSuffix is also required for the same reason. Because the field is public and every
            // getter rebuilds its name on each call, assigning a new suffix at run time changes
            // all SQL Server names that use it from the next read on.
            SPSuffix = ConfigurationManager.AppSettings["SPSuffix"].ToString();
            // Convert.ToString turns a missing key into an empty string rather than throwing. With
            // no setting, SQL Server names built from this suffix end in a bare underscore, for
            // example "[dbo].[eServiceTech_GetDeviceId_]".
            eServiceTechSPSuffix = System.Convert.ToString(ConfigurationManager.AppSettings["eServiceTechSPSuffix"]);
        }
        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets the SP_ GETDevice id.
        /// </summary>
        /// <value>
        /// The SP_ GETDevice id.
        /// </value>
        public static string SP_GETDeviceId
        {
            get
            {
                // Each getter follows the same pattern. It rebuilds the name on every read, stores
                // it in its backing field, and returns that field. When the provider matches none
                // of the listed names, nothing is assigned and the field's earlier value is
                // returned. That value is an empty string unless another getter sharing the field
                // has written to it.
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // SQL Server form: bracketed owner, then the bracketed procedure name with the
                    // suffix appended after an underscore. With owner "dbo" and suffix "v2" this
                    // gives "[dbo].[eServiceTech_GetDeviceId_v2]". This name uses
                    // eServiceTechSPSuffix, not SPSuffix.
                    sp_GetDeviceId = "[" + DBOwner + "].[eServiceTech_GetDeviceId_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // DB2 form: the owner is concatenated directly, with no separator inserted,
                    // and no suffix is added. Any separator must already be part of the configured
                    // owner value. The whole string, owner included, is upper-cased with the
                    // current culture's rules.
                    sp_GetDeviceId = (DBOwner + "eScheduler_GetDeviceId").ToUpper();

                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // Oracle form: owner, then the package, then the procedure, dot-separated,
                    // with no suffix and no case change. With owner "SCHED" this gives
                    // "SCHED.PKG_ESCHEDULER.eScheduler_GetDeviceIds". The procedure name here
                    // differs from the SQL Server and DB2 names.
                    sp_GetDeviceId = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetDeviceIds";
                }

                return sp_GetDeviceId;
            }
        }

        /// <summary>
        /// Gets the sp_ save push notification details.
        /// </summary>
        /// <value>
        /// The sp_ save push notification details.
        /// </value>
        public static string SP_SavePushNotificationDetails
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // Uses SPSuffix. For example, owner "dbo" and suffix "v2" give
                    // "[dbo].[eScheduler_SavePushNotificationDetails_v2]".
                    sp_SavePushNotificationDetails = "[" + DBOwner + "].[eScheduler_SavePushNotificationDetails_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_SavePushNotificationDetails = (DBOwner + "eScheduler_SavePushNotificationDetails").ToUpper();

                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_SavePushNotificationDetails = DBOwner + ".PKG_ESCHEDULER.eScheduler_SavePushNotificationDetails";
                }

                return sp_SavePushNotificationDetails;
            }
        }
        /// <summary>
        /// Gets the SP_ INSER t_ ASSIGNMEN t_ LOG.
        /// </summary>
        /// <value>
        /// The SP_ INSER t_ ASSIGNMEN t_ LOG.
        /// </value>
        public static string SP_INSERT_ASSIGNMENT_LOG
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertAssignment = "[" + DBOwner + "].[eScheduler_InsertAssignmentLog_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_insertAssignment = (DBOwner + "eScheduler_InsertAssignmentLog").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // In the Oracle package the procedure name drops the "eScheduler_" prefix that
                    // the other two providers use.
                    sp_insertAssignment = DBOwner + ".PKG_ESCHEDULER.InsertAssignmentLog";
                }

                return sp_insertAssignment;
            }
        }

        /// <summary>
        /// Gets the sp_update emp holidays.
        /// </summary>
        /// <value>
        /// The sp_update emp holidays.
        /// </value>
        public static string SP_UPDATE_EMP_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_UpdateEmpHoliday = "[" + DBOwner + "].[eScheduler_UpdateEmpHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_UpdateEmpHoliday = (DBOwner + "eScheduler_UpdateEmpHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_UpdateEmpHoliday = DBOwner + ".PKG_ESCHEDULER.UpdateEmpHoliday";
                }

                return sp_UpdateEmpHoliday;
            }
        }

        /// <summary>
        /// Gets the sp_delete emp holiday.
        /// </summary>
        /// <value>
        /// The sp_delete emp holiday.
        /// </value>
        public static string SP_DELETE_EMP_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_DeleteHoliday = "[" + DBOwner + "].[eScheduler_DeleteEmpHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_DeleteHoliday = (DBOwner + "eScheduler_DeleteEmpHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_DeleteHoliday = DBOwner + ".PKG_ESCHEDULER.DeleteEmpHoliday";
                }

                return sp_DeleteHoliday;
            }
        }

        /// <summary>
        /// Gets the SP_GH emp week holiday.
        /// </summary>
        /// <value>
        /// The SP_GH emp week holiday.
        /// </value>
        public static string SP_GET_EMP_WEEK_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetEmpWeekHoliday = "[" + DBOwner + "].[eScheduler_GetEmpWeekHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetEmpWeekHoliday = (DBOwner + "eScheduler_GetEmpWeekHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetEmpWeekHoliday = DBOwner + ".PKG_ESCHEDULER.GetEmpWeekHoliday";
                }

                return sp_GetEmpWeekHoliday;
            }
        }

        /// <summary>
        /// Gets the SP_GH emp week holiday for all employees.
        /// </summary>
        /// <value>
        /// The SP_GH emp week holiday for all employees.
        /// </value>
        public static string SP_GET_ALL_EMP_WEEK_HOLIDAYS_FOR_ALL_EMP
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetAllEmpWeekHoliday = "[" + DBOwner + "].[eScheduler_GetAllEmpWeekHolidaysForAllEmployee_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetAllEmpWeekHoliday = (DBOwner + "eScheduler_GetAllEmpWeekHolidaysForAllEmployee").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetAllEmpWeekHoliday = DBOwner + ".PKG_ESCHEDULER.GetAllEmpWeekHolidaysForAllEmployee";
                }

                return sp_GetAllEmpWeekHoliday;
            }
        }

        /// <summary>
        /// Gets the SP_IN sert_ ne w_ EMPLOYEE_HOLIDAY.
        /// </summary>
        /// <value>
        /// The SP_IN sert_ ne w_ EMPLOYEE_HOLIDAY.
        /// </value>
        public static string SP_INSERT_NEW_EMPLOYEE_HOLIDAY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertNewEmployeeHoliday = "[" + DBOwner + "].[eScheduler_InsertNewEmployeeHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_insertNewEmployeeHoliday = (DBOwner + "eScheduler_InsertNewEmployeeHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The Oracle name uses an upper-case, underscore-separated form rather than
                    // the mixed-case procedure name used for SQL Server and DB2.
                    sp_insertNewEmployeeHoliday = DBOwner + ".PKG_ESCHEDULER.INSERT_NEW_EMPLOYEE_HOLIDAY";
                }

                return sp_insertNewEmployeeHoliday;
            }
        }

        /// <summary>
        /// Gets the SP_GH all_ EM p_ HOLIDAYS.
        /// </summary>
        /// <value>
        /// The SP_GH all_ EM p_ HOLIDAYS.
        /// </value>
        public static string SP_GET_ALL_EMP_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllEmpHolidays = "[" + DBOwner + "].[eScheduler_GetAllEmpHolidays_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllEmpHolidays = (DBOwner + "eScheduler_GetAllEmpHolidays").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllEmpHolidays = DBOwner + ".PKG_ESCHEDULER.GetAllEmpHolidays";
                }

                return sp_getAllEmpHolidays;
            }
        }

        /// <summary>
        /// Gets the SP_DELETE_IMAGE.
        /// </summary>
        /// <value>
        /// The SP_DELETE_IMAGE.
        /// </value>
        public static string SP_DELETE_IMAGE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_deleteImage = "[" + DBOwner + "].[eScheduler_Delete_Technician_Image_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_deleteImage = (DBOwner + "eScheduler_Delete_Technician_Image").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_deleteImage = DBOwner + ".PKG_ESCHEDULER.eScheduler_Delete_Technician_Image";
                }

                return sp_deleteImage;
            }
        }

        /// <summary>
        /// Gets the SP_MANAGE_EMPLOYEE.
        /// </summary>
        /// <value>
        /// The SP_MANAGE_EMPLOYEE.
        /// </value>
        public static string SP_MANAGE_EMPLOYEES
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_manageEmployees = "[" + DBOwner + "].[eScheduler_ManageEmployees_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_manageEmployees = (DBOwner + "eScheduler_ManageEmployees").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_manageEmployees = DBOwner + ".PKG_ESCHEDULER.eScheduler_ManageEmployees";
                }

                return sp_manageEmployees;
            }
        }

        /// <summary>
        /// Gets the SP_SAVE_IMAGE.
        /// </summary>
        /// <value>
        /// The SP_SAVE_IMAGE.
        /// </value>
        public static string SP_SAVE_IMAGE
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_saveImage = "[" + DBOwner + "].[eScheduler_Save_Technician_Image_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_saveImage = (DBOwner + "eScheduler_Save_Technician_Image").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_saveImage = DBOwner + ".PKG_ESCHEDULER.eScheduler_Save_Technician_Image";
                }

                return sp_saveImage;
            }
        }

        /// <summary>
        /// Gets the sp_get all holidays.
        /// </summary>
        /// <value>
        /// The sp_get all holidays.
        /// </value>
        public static string SP_GET_ALL_HOLIDAYS_BY_YEAR
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllHolidays = "[" + DBOwner + "].[eScheduler_GetAllHolidaysByYear_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllHolidays = (DBOwner + "eScheduler_GetAllHolidaysByYear").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllHolidays = DBOwner + ".PKG_ESCHEDULER.GetAllHolidaysByYear";
                }

                return sp_getAllHolidays;
            }
        }

        /// <summary>
        /// Gets the sp_ GETA servicecenter list by companies.
        /// </summary>
        /// <value>
        /// The sp_ GETA servicecenter list by companies.
        /// </value>
        public static string SP_GET_ALL_SERVICECENTERS_BY_COMAPANIES
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetServiceCenterListByCompanies = "[" + DBOwner + "].[eScheduler_GetServiceCenterListByCompanies_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // The DB2 name here keeps the trailing underscore from the SQL Server stem.
                    // Upper-casing turns it into "...GETSERVICECENTERLISTBYCOMPANIES_", which the
                    // DB2 catalog must contain as written.
                    sp_GetServiceCenterListByCompanies = (DBOwner + "eScheduler_GetServiceCenterListByCompanies_").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetServiceCenterListByCompanies = DBOwner + ".PKG_ESCHEDULER.GetServiceCenterListByCompanies";
                }

                return sp_GetServiceCenterListByCompanies;
            }
        }

        /// <summary>
        /// Gets the sp update holiday.
        /// </summary>
        /// <value>
        /// The sp update holiday.
        /// </value>
        public static string SP_UPDATE_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_UpdateHoliday = "[" + DBOwner + "].[eScheduler_UpdateHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_UpdateHoliday = (DBOwner + "eScheduler_UpdateHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_UpdateHoliday = DBOwner + ".PKG_ESCHEDULER.UpdateHoliday";
                }

                return sp_UpdateHoliday;
            }
        }

        /// <summary>
        /// Gets the sp_delete holiday.
        /// </summary>
        /// <value>
        /// The sp_delete holiday.
        /// </value>
        public static string SP_DELETE_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_DeleteOrganisationHoliday = "[" + DBOwner + "].[eScheduler_DeleteHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_DeleteOrganisationHoliday = (DBOwner + "eScheduler_DeleteHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_DeleteOrganisationHoliday = DBOwner + ".PKG_ESCHEDULER.DeleteHoliday";
                }

                return sp_DeleteOrganisationHoliday;
            }
        }

        /// <summary>
        /// Gets the SP_GH sp_ get_organisation_week_holiday.
        /// </summary>
        /// <value>
        /// The SP_GH sp_ get_organisation_week_holiday.
        /// </value>
        public static string SP_GET_ORGANISATION_WEEK_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getWeekHolidays = "[" + DBOwner + "].[eScheduler_GetWeekHolidays_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getWeekHolidays = (DBOwner + "eScheduler_GetWeekHolidays").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getWeekHolidays = DBOwner + ".PKG_ESCHEDULER.GetWeekHolidays";
                }

                return sp_getWeekHolidays;
            }
        }

        /// <summary>
        /// Gets the SP_INSERT_NEW_HOLIDAY.
        /// </summary>
        /// <value>
        /// The SP_INSERT_NEW_HOLIDAY.
        /// </value>
        public static string SP_INSERT_NEW_HOLIDAY
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertNewOrganisationHoliday = "[" + DBOwner + "].[eScheduler_InsertNewHoliday_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_insertNewOrganisationHoliday = (DBOwner + "eScheduler_InsertNewHoliday").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The Oracle procedure name inside the package is "SP_INSERT_NEW_HOLIDAY", not
                    // the "InsertNewHoliday" stem used by the other providers.
                    sp_insertNewOrganisationHoliday = DBOwner + ".PKG_ESCHEDULER.SP_INSERT_NEW_HOLIDAY";
                }

                return sp_insertNewOrganisationHoliday;
            }
        }

        /// <summary>
        /// Gets the  sp_get_all_holidays.
        /// </summary>
        /// <value>
        /// The sp_get_all_holidays.
        /// </value>
        public static string SP_GET_ALL_HOLIDAYS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getAllHolidays = "[" + DBOwner + "].[eScheduler_GetAllHolidays_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getAllHolidays = (DBOwner + "eScheduler_GetAllHolidays").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getAllHolidays = DBOwner + ".PKG_ESCHEDULER.GetAllHolidays";
                }

                return sp_getAllHolidays;
            }
        }

        /// <summary>
        /// Gets the SP_TECHNICIAN_TRACKING.
        /// </summary>
        /// <value>
        /// The SP_TECHNICIAN_TRACKING.
        /// </value>
        public static string SP_TECHNICIAN_TRACKING
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_eSchedulerTechnicianTracking = "[" + DBOwner + "].[eScheduler_TechnicianTracking_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_eSchedulerTechnicianTracking = (DBOwner + "eScheduler_TechnicianTracking").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_eSchedulerTechnicianTracking = DBOwner + ".PKG_ESCHEDULER.eScheduler_TechnicianTracking";
                }

                return sp_eSchedulerTechnicianTracking;
            }
        }

        /// <summary>
        /// Gets the SP_GET_ALL_TECHNICIANS.
        /// </summary>
        /// <value>
        /// The SP_GET_ALL_TECHNICIANS.
        /// </value>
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

        /// <summary>
        /// Gets the SP_GET_ACTUAL_TASK_EXECUTION.
        /// </summary>
        /// <value>
        /// The SP_GET_ACTUAL_TASK_EXECUTION.
        /// </value>
        public static string SP_GET_ACTUAL_TASK_EXECUTION
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // The "eServiceTech_" procedures take eServiceTechSPSuffix, while the
                    // "eScheduler_" ones take SPSuffix. Changing one suffix setting leaves the
                    // other family of names unchanged.
                    sp_getActualTaskExecution = "[" + DBOwner + "].[eServiceTech_GetServiceActualExecution_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_getActualTaskExecution = (DBOwner + "eServiceTech_GetServiceActualExecution").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getActualTaskExecution = DBOwner + ".PKG_ESCHEDULER.eServiceTech_GetServiceActualExecution";
                }

                return sp_getActualTaskExecution;
            }
        }

        /// <summary>
        /// Gets the SP_GET_EMP_DETAILS.
        /// </summary>
        /// <value>
        /// The SP_GET_EMP_DETAILS.
        /// </value>
        public static string SP_GET_EMP_DETAILS
        {
            get
            {
                // Here the Oracle check is a separate if rather than an else-if. The result is the
                // same, because the provider can match only one of these strings.
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getEmpDeatilsForSignOffReport = "[" + DBOwner + "].[eServiceTech_GetEmpDeatilsForSignOffReport_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    // Like the service-center name, this DB2 name keeps a trailing underscore,
                    // which ends up in the upper-cased result.
                    sp_getEmpDeatilsForSignOffReport = (DBOwner + "eServiceTech_GetEmpDeatilsForSignOffReport_").ToUpper();
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The Oracle string ends with a space, and that space is part of the returned
                    // name.
                    sp_getEmpDeatilsForSignOffReport = DBOwner + ".PKG_ESCHEDULER.GetEmpDeatilsForSignOffReport ";
                }

                return sp_getEmpDeatilsForSignOffReport;
            }
        }

        /// <summary>
        /// Gets the procedure that kills all sessions
        /// </summary>
        public static string SP_KILL_ALL_SESSION
        {
            get
            {
                // There is no DB2 branch. With a DB2 provider this getter returns its field's
                // initial empty string, because nothing else assigns it. The same holds for the
                // session, login/logout, logout-date, service-exceeded, not-started-task and
                // employee-language getters below.
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_killAllsession = "[" + DBOwner + "].[eScheduler_KillAllSession_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // The returned Oracle name ends with a trailing space, as in the other
                    // session-related getters that follow.
                    sp_killAllsession = DBOwner + ".PKG_ESCHEDULER.KillAllSession ";
                }
                return sp_killAllsession;
            }
        }

        /// <summary>
        /// Gets the procedure that kills a user session
        /// </summary>
        public static string SP_KILL_USER_SESSION
        {

            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_killUsersession = "[" + DBOwner + "].[eScheduler_KillUserSession_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_killUsersession = DBOwner + ".PKG_ESCHEDULER.KillUserSession ";
                }

                return sp_killUsersession;
            }
        }

        /// <summary>
        /// Gets the procedure that checks whether a login session exists
        /// </summary>
        public static string SP_IS_SESSION_EXISTS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_issessionexist = "[" + DBOwner + "].[eScheduler_IsSessionExist_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_issessionexist = DBOwner + ".PKG_ESCHEDULER.IsSessionExist ";
                }

                return sp_issessionexist;
            }
        }

        /// <summary>
        /// Gets the procedure that inserts the login logout status
        /// </summary>
        public static string SP_INSERT_LOGINLOGOUT_STATUS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertloginlogoutstatus = "[" + DBOwner + "].[eScheduler_InsertUserLoginLogoutStatus_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_insertloginlogoutstatus = DBOwner + ".PKG_ESCHEDULER.InsertUserLoginLogoutStatus ";
                }

                return sp_insertloginlogoutstatus;
            }
        }

        /// <summary>
        /// Gets  last logout datetime
        /// </summary>
        public static string SP_GET_LOGOUT_DATETIME
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // Both providers use the "GetLogoutDateAD" stem. Only the SQL Server form
                    // carries SPSuffix.
                    sp_getlogoutdate = "[" + DBOwner + "].[eScheduler_GetLogoutDateAD_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getlogoutdate = DBOwner + ".PKG_ESCHEDULER.GetLogoutDateAD";
                }

                return sp_getlogoutdate;
            }
        }

        /// <summary>
        /// Gets the session details
        /// </summary>
        public static string SP_GET_SESSION_DETAILS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getsessiondetails = "[" + DBOwner + "].[eScheduler_GetSessionDetails_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getsessiondetails = DBOwner + ".PKG_ESCHEDULER.GetSessionDetails";
                }

                return sp_getsessiondetails;
            }
        }

        /// <summary>
        /// Gets the service details of each technicians for whom the service exceeded
        /// </summary>
        public static string SP_GET_SERVICE_EXCEEDED_HOURS
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // Uses eServiceTechSPSuffix. With suffix "v3" and owner "dbo" this gives
                    // "[dbo].[eServiceTech_GetServiceExceededHours_v3]".
                    sp_getServiceExceededHours = "[" + DBOwner + "].[eServiceTech_GetServiceExceededHours_" + eServiceTechSPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getServiceExceededHours = DBOwner + ".PKG_ESCHEDULER.eServiceTech_GetServiceExceededHours";
                }

                return sp_getServiceExceededHours;
            }
        }

        /// <summary>
        /// Gets the not started tasks by technicians
        /// </summary>
        public static string SP_NOT_STARTED_TASKS_BY_TECHNICIAN
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getNotStartedTasks = "[" + DBOwner + "].[eServiceTech_TechnicianNotStartedTask_" + eServiceTechSPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getNotStartedTasks = DBOwner + ".PKG_ESCHEDULER.eServiceTech_TechnicianNotStartedTask";
                }

                return sp_getNotStartedTasks;
            }
        }

        /// <summary>
        /// Gets the check task started status
        /// </summary>
        public static string SP_CHECKTASKSTARTED
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_eServiceTechcheckTaskStarted = "[" + DBOwner + "].[eServiceTech_CheckTaskStarted_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_eServiceTechcheckTaskStarted = (DBOwner + "eServiceTech_CheckTaskStarted").ToUpper();

                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // This is the only name resolved in the PKG_ESERVICETECH package. Every other
                    // Oracle name here lives in PKG_ESCHEDULER.
                    sp_eServiceTechcheckTaskStarted = DBOwner + ".PKG_ESERVICETECH.eServiceTech_CheckTaskStarted";
                }

                return sp_eServiceTechcheckTaskStarted;
            }
        }

        /// <summary>
        /// Gets the SaveGroupDetails
        /// </summary>
        public static string SP_SaveGroupDetails
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // The property and field say "GroupDetails", but all three providers resolve
                    // to the "SaveGroupNames" procedure.
                    sp_saveGroupDetails = "[" + DBOwner + "].[eScheduler_SaveGroupNames_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_saveGroupDetails = (DBOwner + "eScheduler_SaveGroupNames").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    // In the Oracle package the name drops the "eScheduler_" prefix, while the
                    // matching GetGroupNames entry keeps it.
                    sp_saveGroupDetails = DBOwner + ".PKG_ESCHEDULER.SaveGroupNames";
                }

                return sp_saveGroupDetails;
            }
        }

        /// <summary>
        /// Gets the group names
        /// </summary>
        public static string SP_GetGroups
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_GetGroupNames = "[" + DBOwner + "].[eScheduler_GetGroupNames_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_GetGroupNames = (DBOwner + "eScheduler_GetGroupNames").ToUpper();
                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_GetGroupNames = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetGroupNames";
                }

                return sp_GetGroupNames;
            }
        }

        /// <summary>
        /// Gets the culture from employee language
        /// </summary>
        public static string SP_GET_CULTURE_FROM_EMP_LANG
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_getCultureFrmEmpLang = "[" + DBOwner + "].[eScheduler_GetEmployee_Language_" + SPSuffix + "]";
                }
                if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_getCultureFrmEmpLang = DBOwner + ".PKG_ESCHEDULER.eScheduler_GetEmployee_Language";
                }

                return sp_getCultureFrmEmpLang;
            }
        }

        /// <summary>
        /// Gets SP_INSERT_API_LOG
        /// </summary>
        public static string SP_INSERT_API_LOG
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    sp_insertApiLog = "[" + DBOwner + "].[eScheduler_InsertApiLog_" + SPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_insertApiLog = (DBOwner + "eScheduler_InsertApiLog").ToUpper();

                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_insertApiLog = DBOwner + ".PKG_ESCHEDULER.eScheduler_InsertApiLog";
                }

                return sp_insertApiLog;
            }
        }

        /// <summary>
        /// Gets the SP_UPDATE_TIMELOG
        /// </summary>
        public static string SP_UPDATE_TIMELOG
        {
            get
            {
                if (dbProvider.Equals("System.Data.SqlClient"))
                {
                    // Uses eServiceTechSPSuffix, even though the Oracle form below sits in
                    // PKG_ESCHEDULER rather than PKG_ESERVICETECH.
                    sp_updateTimeLog = "[" + DBOwner + "].[eServiceTech_UpdateTimelog_" + eServiceTechSPSuffix + "]";
                }
                else if (dbProvider.Equals("IBM.Data.DB2"))
                {
                    sp_updateTimeLog = (DBOwner + "eServiceTech_UpdateTimelog").ToUpper();

                }
                else if (dbProvider.Equals("System.Data.OracleClient"))
                {
                    sp_updateTimeLog = DBOwner + ".PKG_ESCHEDULER.eServiceTech_UpdateTimelog";
                }

                return sp_updateTimeLog;
            }
        }
        #endregion Public Properties
    }
}
