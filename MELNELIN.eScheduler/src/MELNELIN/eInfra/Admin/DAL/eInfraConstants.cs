namespace MELNELIN.eInfra.Admin.DAL
{
    /// <summary>
    /// Names of the eInfra configuration.
    /// </summary>
    public static class eInfraConstants
    {
        public const string CONNECTION_STRING = "eInfraDBConnectionString";
    }
}
