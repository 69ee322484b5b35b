/*
 * Plain data holder for one service order's header details: customer, unit and model,
 * manufacturer, work site, foreman, status, durations, key dates and audit fields. Every public
 * property reads and writes its own private backing field, with no validation, conversion or side
 * effects, so values stay exactly as assigned. Unset fields keep their defaults: null for strings,
 * zero for the int and double values, and DateTime.MinValue for dates.
 */
using System;
using System.Web;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Not marked [Serializable], unlike ServiceOrderPartDetailsBO, so serializers that require
    /// that attribute will not accept it.
    /// </summary>
    public class ServiceOrderDetailsBO
    {
        private const string CLASS_NAME = "ServiceOrderDetailsBO";

        /// <summary>
        /// Each string field is set only through its matching property. Nothing trims, checks or
        /// replaces null, so an empty string and null stay distinct.
        /// </summary>
        private string _ServiceOrder_Number;
        private string _Resource_Allocation_Status_Desc;
        private string _Customer_Code;
        private string _Customer_Name;
        private string _Customer_Address_Code;
        private string _Customer_Contact;
        private string _Service_Office_ID;
        private string _Customer_Unit_Number;
        private string _Unit_Number;
        private string _Unit_Number_Description;
        private string _Serial_Number;
        private string _Model_Number;
        private string _Model_Description;
        private string _Manufacturer;
        private string _Manufacturer_Description;
        private string _Work_Site_Address_Code;
        private string _Work_Site_Location;
        private string _Foreman;
        private string _Order_Status_Description;
        private string _Created_By;
        private string _Last_Maintained_By;
        /// <summary>
        /// Both durations are stored as double with no unit or range check; zero and negative
        /// values are accepted as given.
        /// </summary>
        private double _Travel_Duration;
        private double _Order_Duration;
        /// <summary>
        /// Status codes are kept apart from their description strings. Setting OrderStatus or
        /// ResourceAllocationStatus never updates the matching description, so whoever fills the
        /// object must set both.
        /// </summary>
        private int _Order_Status;
        private int _Resource_Allocation_Status;
        /// <summary>
        /// These DateTime fields start as DateTime.MinValue, which cannot be told apart from an
        /// explicitly assigned MinValue. No time-zone conversion happens here, so each value keeps
        /// the Kind it was assigned with.
        /// </summary>
        private DateTime _Creation_Time;
        private DateTime _Service_Order_Creation_Date;
        private DateTime _Promise_Date;
        private DateTime _Effective_Date;
        private DateTime _Last_Maintained_Time;
        /// <summary>
        /// Leaves every field at its default; values arrive only through the property setters.
        /// </summary>
        public ServiceOrderDetailsBO()
        {

        }
        public string ServiceOrderNumber
        {
            get
            {
                return this._ServiceOrder_Number;
            }
            set
            {
                this._ServiceOrder_Number = value;
            }
        }
        /// <summary>
        /// Any int is accepted; the class does not restrict the code to known values.
        /// </summary>
        public int ResourceAllocationStatus
        {
            get
            {
                return this._Resource_Allocation_Status;
            }
            set
            {
                this._Resource_Allocation_Status = value;
            }
        }
        /// <summary>
        /// Filled independently of ResourceAllocationStatus, so the two can disagree if only one is
        /// set.
        /// </summary>
        public string ResourceAllocationStatusDesc
        {
            get
            {
                return this._Resource_Allocation_Status_Desc;
            }
            set
            {
                this._Resource_Allocation_Status_Desc = value;
            }
        }
        public string CustomerCode
        {
            get
            {
                return this._Customer_Code;
            }
            set
            {
                this._Customer_Code = value;
            }
        }
        public string CustomerName
        {
            get
            {
                return this._Customer_Name;
            }
            set
            {
                this._Customer_Name = value;
            }
        }
        public string CustomerAddressCode
        {
            get
            {
                return this._Customer_Address_Code;
            }
            set
            {
                this._Customer_Address_Code = value;
            }
        }
        public string CustomerContact
        {
            get
            {
                return this._Customer_Contact;
            }
            set
            {
                this._Customer_Contact = value;
            }
        }
        public string ServiceOfficeID
        {
            get
            {
                return this._Service_Office_ID;
            }
            set
            {
                this._Service_Office_ID = value;
            }
        }
        public string CustomerUnitNumber
        {
            get
            {
                return this._Customer_Unit_Number;
            }
            set
            {
                this._Customer_Unit_Number = value;
            }
        }
        public string UnitNumber
        {
            get
            {
                return this._Unit_Number;
            }
            set
            {
                this._Unit_Number = value;
            }
        }
        public string UnitNumberDescription
        {
            get
            {
                return this._Unit_Number_Description;
            }
            set
            {
                this._Unit_Number_Description = value;
            }
        }
        public string SerialNumber
        {
            get
            {
                return this._Serial_Number;
            }
            set
            {
                this._Serial_Number = value;
            }
        }
        public string ModelNumber
        {
            get
            {
                return this._Model_Number;
            }
            set
            {
                this._Model_Number = value;
            }
        }
        public string ModelDescription
        {
            get
            {
                return this._Model_Description;
            }
            set
            {
                this._Model_Description = value;
            }
        }
        public string Manufacturer
        {
            get
            {
                return this._Manufacturer;
            }
            set
            {
                this._Manufacturer = value;
            }
        }
        public string ManufacturerDescription
        {
            get
            {
                return this._Manufacturer_Description;
            }
            set
            {
                this._Manufacturer_Description = value;
            }
        }

        /// <summary>
        /// Stored unchanged; no check ties this date to ServiceOrderCreationDate or EffectiveDate,
        /// so any ordering of the three is accepted.
        /// </summary>
        public DateTime PromiseDate
        {
            get
            {
                return this._Promise_Date;
            }
            set
            {
                this._Promise_Date = value;
            }
        }
        public DateTime EffectiveDate
        {
            get
            {
                return this._Effective_Date;
            }
            set
            {
                this._Effective_Date = value;
            }
        }
        /// <summary>
        /// This property and Work_SiteLocation are named with an underscore, unlike the others.
        /// Anything that binds or reflects on them by name must use these exact spellings.
        /// </summary>
        public string Work_SiteAddressCode
        {
            get
            {
                return this._Work_Site_Address_Code;
            }
            set
            {
                this._Work_Site_Address_Code = value;
            }
        }
        public string Work_SiteLocation
        {
            get
            {
                return this._Work_Site_Location;
            }
            set
            {
                this._Work_Site_Location = value;
            }
        }
        public string Foreman
        {
            get
            {
                return this._Foreman;
            }
            set
            {
                this._Foreman = value;
            }
        }
        public double OrderDuration
        {
            get
            {
                return this._Order_Duration;
            }
            set
            {
                this._Order_Duration = value;
            }
        }
        /// <summary>
        /// Paired with OrderStatusDescription in the same way as the resource allocation status
        /// pair: neither setter touches the other value.
        /// </summary>
        public int OrderStatus
        {
            get
            {
                return this._Order_Status;
            }
            set
            {
                this._Order_Status = value;
            }
        }
        public string OrderStatusDescription
        {
            get
            {
                return this._Order_Status_Description;
            }
            set
            {
                this._Order_Status_Description = value;
            }
        }
        /// <summary>
        /// Kept separately from CreationTime; the class never derives one from the other.
        /// </summary>
        public DateTime ServiceOrderCreationDate
        {
            get
            {
                return this._Service_Order_Creation_Date;
            }
            set
            {
                this._Service_Order_Creation_Date = value;
            }
        }
        public double TravelDuration
        {
            get
            {
                return this._Travel_Duration;
            }
            set
            {
                this._Travel_Duration = value;
            }
        }
        /// <summary>
        /// The audit properties are plain values. Nothing here fills CreatedBy, CreationTime,
        /// LastMaintainedBy or LastMaintainedTime automatically when other properties change.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return this._Created_By;
            }
            set
            {
                this._Created_By = value;
            }
        }
        public DateTime CreationTime
        {
            get
            {
                return this._Creation_Time;
            }
            set
            {
                this._Creation_Time = value;
            }
        }
        public string LastMaintainedBy
        {
            get
            {
                return this._Last_Maintained_By;
            }
            set
            {
                this._Last_Maintained_By = value;
            }
        }
        public DateTime LastMaintainedTime
        {
            get
            {
                return this._Last_Maintained_Time;
            }
            set
            {
                this._Last_Maintained_Time = value;
            }
        }
    }
}
