/*
 * Carries one warranty record for a unit and service order segment: certificate, code,
 * description, status, a date span and start and end readings, as unchecked auto-properties.
 */
using System;

namespace MELNELIN.eService.eScheduler
{
    public class WarrantyInfo
    {
        public string WarrantyCertificateNo { get; set; }
        public string WarrantyCode { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Status { get; set; }
        public decimal StartReading { get; set; }
        public decimal EndReading { get; set; }
        public string SONumber { get; set; }
        public string SOSNumber { get; set; }
        public string UnitNo { get; set; }
    }
}
