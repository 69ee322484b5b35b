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
        private const string CONNECTION_STRING = "eInfraDBConnectionString";

        private static string Procedure(string name)
        {
            return "[" + ConfigurationManager.AppSettings["DBObjectOwner"] + "].[" + name + "]";
        }

        /// <summary>
        /// All settings, key to value.
        /// </summary>
        public Hashtable GetApplicationSettings()
        {
            Database database = DatabaseFactory.CreateDatabase(CONNECTION_STRING);
            DbCommand command = database.GetStoredProcCommand(Procedure("eInfra_GetApplicationSettings"));
            Hashtable settings = new Hashtable();
            foreach (DataRow row in database.ExecuteDataSet(command).Tables[0].Rows)
                settings[row["SettingKey"].ToString()] = row["SettingValue"].ToString();
            return settings;
        }
    }
}
