namespace MELNELIN.eInfra.Admin.DAL
{
    /// <summary>
    /// What the current user may do with one menu of the application.
    /// </summary>
    public class AccessRightsEntity
    {
        public string Menu { get; set; }
        public bool View { get; set; }
        public bool Edit { get; set; }
        public bool New { get; set; }
        public bool Delete { get; set; }
    }
}
