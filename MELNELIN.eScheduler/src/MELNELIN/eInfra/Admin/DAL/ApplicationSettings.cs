using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MELNELIN.eInfra.Admin.DAL
{
    /// <summary>
    /// The application's settings, kept in the eInfra database (procedure eInfra_GetApplicationSettings).
    /// </summary>
    public class ApplicationSettings
    {
        private static string Procedure(string name)
        {
            return "[" + ConfigurationManager.AppSettings["DBObjectOwner"] + "].[" + name + "]";
        }

        /// <summary>
        /// All settings, key to value.
        /// </summary>
        public Hashtable GetApplicationSettings()
        {
            Hashtable settings = new Hashtable();
            foreach (DataRow row in Execute("eInfra_GetApplicationSettings").Tables[0].Rows)
                settings[row["SettingKey"].ToString()] = row["SettingValue"].ToString();
            return settings;
        }

        /// <summary>
        /// The user's service centres in the company ("Service Center", comma separated) and the default one
        /// ("Default Service Center").
        /// </summary>
        public DataSet GetServiceCenterByUserandCompany(string userName, string company)
        {
            return Execute("eInfra_GetServiceCenterByUserandCompany", "@UserName", userName, "@AppName", null, "@Company", company);
        }

        /// <summary>
        /// The company's service centres among a list ('A','B'): ServiceCenter, ServiceCenterDesc.
        /// </summary>
        public DataSet GetAllServiceCentersbyCompany(string company, string serviceCenterList)
        {
            return Execute("eInfra_GetAllServiceCentersbyCompany", "@Company", company, "@ServiceCenterList", serviceCenterList);
        }

        /// <summary>
        /// Runs an eInfra procedure on the named connection with string parameters (name, value, name, value...).
        /// </summary>
        internal static DataSet Execute(string procedure, params string[] namesAndValues)
        {
            return ExecuteOn(eInfraConstants.CONNECTION_STRING, procedure, namesAndValues);
        }

        internal static DataSet ExecuteOn(string connectionStringName, string procedure, params string[] namesAndValues)
        {
            Database database = DatabaseFactory.CreateDatabase(connectionStringName);
            DbCommand command = database.GetStoredProcCommand(Procedure(procedure));
            for (int i = 0; i < namesAndValues.Length; i += 2)
                database.AddInParameter(command, namesAndValues[i], DbType.String, namesAndValues[i + 1]);
            return database.ExecuteDataSet(command);
        }
    }
}
