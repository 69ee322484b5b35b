namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// A technician (service employee) of the ERP.
    /// </summary>
    public class ServiceEmployee
    {
        public string ServiceEmployeeName1 { get; set; }
    }
}
