namespace MELNELIN.eService.Common
{
    public static class eServiceConstants
    {
        public static string CONNECTION_STRING = "eInfraDBConnectionString";
        public static string BAAN_CONNECTION_STRING = "eServiceBaanDBConnectionString";
        public static string ESERVICETECH_CONNECTION_STRING = "eServiceTechDBConnectionString";
        public static string BI_CONNECTION_STRING = "BIDBConnectionString";
        /// <summary>
        /// Compared by exact string match, so any other session data language, including a missing
        /// one, selects the multilingual procedures.
        /// </summary>
        public static string DEFAULT_DATA_LANGUAGE = "en_US";
    }
}
