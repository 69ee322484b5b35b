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
        /// <summary>Message type of the ERP service answers that reports a refusal.</summary>
        public const int BDE_INFORMATION_KEY = 2;
        // Kinds of service text of a segment in the ERP (GetSetServiceText servText).
        public const int SERVICETEXT_COMPLAINT = 1;
        public const int SERVICETEXT_CAUSE = 2;
        public const int SERVICETEXT_CORRECTION = 3;
        public const int SERVICETEXT_COVERAGE = 4;
        public const int SERVICETEXT_GENERAL_REMARK = 5;
    }
}
