using System.Data;
using MELNELIN.eInfra.Admin.DAL;

namespace MELNELIN.eInfra.User.DAL
{
    /// <summary>
    /// Users of one application, read from the eInfra database on the named connection.
    /// </summary>
    public class UserManager
    {
        private readonly string applicationName;
        private readonly string connectionStringName;

        public UserManager(string applicationName, string connectionStringName)
        {
            this.applicationName = applicationName;
            this.connectionStringName = connectionStringName;
        }

        /// <summary>
        /// The user's service centres in the company: "Service Center" (comma separated), "Company",
        /// "Default Company", "Default Service Center".
        /// </summary>
        public DataSet GetServiceCenterByUserandCompany(string userName, string company)
        {
            return ApplicationSettings.ExecuteOn(connectionStringName, "eInfra_GetServiceCenterByUserandCompany",
                "@UserName", userName, "@AppName", applicationName, "@Company", company);
        }
    }
}
