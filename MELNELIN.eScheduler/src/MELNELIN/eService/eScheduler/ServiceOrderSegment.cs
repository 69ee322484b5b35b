/*
 * Carries one service order segment's details as a mutable data object: order and segment
 * identity, status, equipment, job, worksite address, customer, foreman, scheduling dates and hour
 * figures. Each public property reads or writes one stored value with no checks, conversion or
 * side effects, so whatever a caller sets, including null or an empty string, is exactly what
 * later reads return. There is no required order of calls, and a new instance starts with every
 * string null and every number zero until assigned.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Net.Mail;
using System.Web.Services.Protocols;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Holds only state: it has no methods, and no property depends on or updates another.
    /// </summary>
    public class ServiceOrderSegment
    {
        private const string CLASS_NAME = "ServiceOrderSegment";

        /// <summary>
        /// Sets nothing, so callers fill the object through its setters after construction.
        /// </summary>
        public ServiceOrderSegment() { }

        #region Private Members

        /// <summary>
        /// Backing fields for the explicit properties below; they have no initializers, so strings
        /// begin as null.
        /// </summary>
        private string _ServiceOrder_Number;
        private string _Service_Order_Desc;
        private string _Segment_Status_Desc;
        private string _Segment_Block_Status_Desc;
        private string _Unit_Number;
        private string _Unit_Number_Description;
        private string _Model_Number;
        private string _Model_Number_Description;
        private string _Serial_Number;
        private string _Component_Class;
        private string _Component_Class_Description;
        private string _Manufacturer;
        private string _Manufacturer_Description;
        private string _Job_Code;
        private string _Job_Code_Description;
        private string _Service_Type;
        private string _Service_Type_Description;
        private string _Service_Office_ID;
        private string _Worksite_Address_Code;
        private string _Worksite_Address;
        private string _Location;
        private string _SegmentDesc;
        private string _Complaint;
        private string _Cause;
        private string _Correction;
        private string _Coverage;
        private string _Priority_Description;
        private string _Foreman;
        private string _ForemanName;
        private string _Customer_Unit;
        private string _Customer_Code;
        private string _Customer_Name;
        private string _Customer_Contact;
        private string _Customer_Contact_Name;
        /// <summary>
        /// Start, end, promise and effective dates are kept as plain strings, so no format is
        /// checked or enforced here and any text is accepted.
        /// </summary>
        private string _Start_Time;
        private string _End_Time;
        private string _Promise_Date;
        private string _Effective_Date;
        private string _WorkSiteAddress2;
        private string _WorkSiteAptNumber;
        private string _WorkSitePost;
        private string _WorkSiteCity;
        private string _WorkSiteState;
        private string _WorkSiteCountry;
        private string _WorkSiteZipCode;
        /// <summary>
        /// Coordinates are strings as well, so a value is stored as given and never parsed or
        /// range-checked here.
        /// </summary>
        private string _Latitude;
        private string _Longitude;
        private string _EquipmentAddress;
        private string _SerialCode;
        private string _SerialName;
        private string _SerialNo;
        /// <summary>
        /// These int fields begin at 0, so an unset segment number, priority or status reads the
        /// same as one explicitly set to 0.
        /// </summary>
        private int _Checklist_Number;
        private int _ServiceOrder_Segment_Number;
        private int _Priority;
        private int _Segment_Status;
        /// <summary>
        /// Hour figures are doubles, so fractional hours are allowed and sums can carry binary
        /// rounding; for example, 0.1 plus 0.2 does not equal 0.3 exactly.
        /// </summary>
        private double _Est_Hrs;
        private double _Scheduled_Hrs;
        private double _Actual_Hrs;
        #endregion

        #region Public Properties
        /// <summary>
        /// Each property is a direct pass-through to one field above; the property name and the
        /// field name do not always match, so check the getter before renaming either.
        /// </summary>
        public string ServiceOrderNumber { get { return _ServiceOrder_Number; } set { _ServiceOrder_Number = value; } }
        public int ServiceOrderSegmentNumber { get { return _ServiceOrder_Segment_Number; } set { _ServiceOrder_Segment_Number = value; } }
        public string ServiceOfficeID { get { return _Service_Office_ID; } set { _Service_Office_ID = value; } }
        public string ServiceOrderDescription { get { return _Service_Order_Desc; } set { _Service_Order_Desc = value; } }
        /// <summary>
        /// SegmentStatus and SegmentStatusDesc are stored separately, and setting one never changes
        /// the other, so callers must keep them consistent.
        /// </summary>
        public int SegmentStatus { get { return _Segment_Status; } set { _Segment_Status = value; } }
        public string SegmentStatusDesc { get { return _Segment_Status_Desc; } set { _Segment_Status_Desc = value; } }
        public string SegmentBlockStatusDesc { get { return _Segment_Block_Status_Desc; } set { _Segment_Block_Status_Desc = value; } }
        public string CustomerUnit { get { return _Customer_Unit; } set { _Customer_Unit = value; } }
        public string UnitNumber { get { return _Unit_Number; } set { _Unit_Number = value; } }
        public string UnitNumberDescription { get { return _Unit_Number_Description; } set { _Unit_Number_Description = value; } }
        public string ModelNumber { get { return _Model_Number; } set { _Model_Number = value; } }
        public string ModelNumberDescription { get { return _Model_Number_Description; } set { _Model_Number_Description = value; } }
        public string SerialNumber { get { return _Serial_Number; } set { _Serial_Number = value; } }
        public string ComponentClass { get { return _Component_Class; } set { _Component_Class = value; } }
        public string ComponentClassDescription { get { return _Component_Class_Description; } set { _Component_Class_Description = value; } }
        public string Manufacturer { get { return _Manufacturer; } set { _Manufacturer = value; } }
        public string ManufacturerDescription { get { return _Manufacturer_Description; } set { _Manufacturer_Description = value; } }
        public string JobCode { get { return _Job_Code; } set { _Job_Code = value; } }
        public string JobCodeDescription { get { return _Job_Code_Description; } set { _Job_Code_Description = value; } }
        public string ServiceType { get { return _Service_Type; } set { _Service_Type = value; } }
        public string ServiceTypeDescription { get { return _Service_Type_Description; } set { _Service_Type_Description = value; } }
        public int ChecklistNumber { get { return _Checklist_Number; } set { _Checklist_Number = value; } }
        /// <summary>
        /// StartTime and EndTime are independent strings; nothing here requires EndTime to come
        /// after StartTime.
        /// </summary>
        public string StartTime { get { return _Start_Time; } set { _Start_Time = value; } }
        public string EndTime { get { return _End_Time; } set { _End_Time = value; } }
        public string WorksiteAddressCode { get { return _Worksite_Address_Code; } set { _Worksite_Address_Code = value; } }
        public string WorksiteAddress { get { return _Worksite_Address; } set { _Worksite_Address = value; } }
        /// <summary>
        /// WorksiteAddress2 and WorksiteApartment read and write _WorkSiteAddress2 and
        /// _WorkSiteAptNumber, whose names differ from the property names.
        /// </summary>
        public string WorksiteAddress2 { get { return _WorkSiteAddress2; } set { _WorkSiteAddress2 = value; } }
        public string WorksiteApartment { get { return _WorkSiteAptNumber; } set { _WorkSiteAptNumber = value; } }
        public string WorksiteCity { get { return _WorkSiteCity; } set { _WorkSiteCity = value; } }
        /// <summary>
        /// WorksitePost and WorksiteZipcode use separate fields, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public string WorksitePost { get { return _WorkSitePost; } set { _WorkSitePost = value; } }
        public string WorksiteState { get { return _WorkSiteState; } set { _WorkSiteState = value; } }
        public string WorksiteZipcode { get { return _WorkSiteZipCode; } set { _WorkSiteZipCode = value; } }
        public string WorksiteCountry { get { return _WorkSiteCountry; } set { _WorkSiteCountry = value; } }
        public string Location { get { return _Location; } set { _Location = value; } }
        public string SegmentDesc { get { return _SegmentDesc; } set { _SegmentDesc = value; } }
        public string Complaint { get { return _Complaint; } set { _Complaint = value; } }
        public string Cause { get { return _Cause; } set { _Cause = value; } }
        public string Correction { get { return _Correction; } set { _Correction = value; } }
        public string Coverage { get { return _Coverage; } set { _Coverage = value; } }
        public string Foreman { get { return _Foreman; } set { _Foreman = value; } }
        public string ForemanName { get { return _ForemanName; } set { _ForemanName = value; } }
        public string CustomerCode { get { return _Customer_Code; } set { _Customer_Code = value; } }
        public string CustomerName { get { return _Customer_Name; } set { _Customer_Name = value; } }
        /// <summary>
        /// CustomerContactCode is backed by _Customer_Contact, not by a field with Code in its
        /// name.
        /// </summary>
        public string CustomerContactCode { get { return _Customer_Contact; } set { _Customer_Contact = value; } }
        public string CustomerContactName { get { return _Customer_Contact_Name; } set { _Customer_Contact_Name = value; } }
        /// <summary>
        /// Priority and PriorityDescription, like the status pair, are set independently with no
        /// link between the number and its text.
        /// </summary>
        public int Priority { get { return _Priority; } set { _Priority = value; } }
        public string PriorityDescription { get { return _Priority_Description; } set { _Priority_Description = value; } }
        public string PromiseDate { get { return _Promise_Date; } set { _Promise_Date = value; } }
        public string EffectiveDate { get { return _Effective_Date; } set { _Effective_Date = value; } }
        /// <summary>
        /// Est_Hours maps to _Est_Hrs; the other two hour properties use the Hrs spelling in both
        /// names.
        /// </summary>
        public double Est_Hours { get { return _Est_Hrs; } set { _Est_Hrs = value; } }
        public double Scheduled_Hrs { get { return _Scheduled_Hrs; } set { _Scheduled_Hrs = value; } }
        public double Actual_Hrs { get { return _Actual_Hrs; } set { _Actual_Hrs = value; } }
        public string Latitude { get { return _Latitude; } set { _Latitude = value; } }
        public string Longitude { get { return _Longitude; } set { _Longitude = value; } }
        public string EquipmentAddress { get { return _EquipmentAddress; } set { _EquipmentAddress = value; } }
        public string SerialCode { get { return _SerialCode; } set { _SerialCode = value; } }
        public string SerialName { get { return _SerialName; } set { _SerialName = value; } }
        public string SerialNo { get { return _SerialNo; } set { _SerialNo = value; } }
		/// <summary>
		/// These four are auto-implemented properties with no named field in the private members
		/// region; they also start as null and do no checks.
		/// </summary>
		public string WorksiteCounty { get; set; }
		public string WorksiteArea { get; set; }
        /// <summary>
        /// Like the other dates in this class, this timestamp is held as a string and is not parsed
        /// here.
        /// </summary>
        public string EquipLastLocUpdatedOn { get; set; }
        public string CustMachine { get; set; }
		#endregion
	}
}
