/*
 * Data holders for service order part lines. ServiceOrderParts wraps one ServiceOrderPartDetailsBO
 * in a public field. ServiceOrderPartDetailsBO carries each line's values as strings behind plain
 * get and set properties, with no logic.
 */
using System;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// Holds a single part record, not a collection.
    /// </summary>
    public class ServiceOrderParts
    {

        /// <summary>
        /// A public field rather than a property, so callers read and replace it directly; it is
        /// null until assigned, since the constructor does nothing.
        /// </summary>
        public ServiceOrderPartDetailsBO ObjServiceOrderPartDetailsBO;
        public ServiceOrderParts()
        {

        }
        
    }

    #region Service Order Parts
	/// <summary>
	/// Serializers that honour this attribute copy the private backing fields, so renaming those
	/// fields changes the serialized form.
	/// </summary>
	[Serializable]
    public class ServiceOrderPartDetailsBO
    {
        private const string CLASS_NAME = "ServiceOrderDetailsBO";
        /// <summary>
        /// Every value is stored as a string with no parsing, including EstQty and
        /// PlannedReceiptDate, so callers do any conversion.
        /// </summary>
        private string _LinNum;
        private string _Item;
        private string _Idesc;
        private string _DType;
        private string _WHDesc;
        private string _EstQty;
        private string _Deliv;
        private string _BckOrder;
        private string _PlannedReceiptDate;
        private string _CorChrg;
        private string _ToBeDel;
        private string _WHouse;


        #region Properties

        /// <summary>
        /// Each setter stores the value as given, with no null or format check.
        /// </summary>
        public string LinNum
        {
            get { return this._LinNum; }
            set
            {
                this._LinNum = value;
            }
        }

        public string Item
        {
            get { return this._Item; }
            set
            {
                this._Item = value;
            }
        }
        public string Idesc
        {
            get { return this._Idesc; }
            set
            {
                this._Idesc = value;
            }
        }
        public string DType
        {
            get { return this._DType; }
            set
            {
                this._DType = value;
            }
        }
        public string WHDesc
        {
            get { return this._WHDesc; }
            set
            {
                this._WHDesc = value;
            }
        }

        public string WHouse
        {
            get { return this._WHouse; }
            set
            {
                this._WHouse = value;
            }


        }
        public string EstQty
        {
            get { return this._EstQty; }
            set
            {
                this._EstQty = value;
            }
        }
        public string Deliv
        {
            get { return this._Deliv; }
            set
            {
                this._Deliv = value;
            }
        }
        public string BckOrder
        {
            get { return this._BckOrder; }
            set
            {
                this._BckOrder = value;
            }
        }
        public string CorChrg
        {
            get { return this._CorChrg; }
            set
            {
                this._CorChrg = value;
            }
        }
        public string PlannedReceiptDate
        {
            get { return this._PlannedReceiptDate; }
            set
            {
                this._PlannedReceiptDate = value;
            }
        }

        public string ToBeDel
        {
            get { return this._ToBeDel; }
            set
            {
                this._ToBeDel = value;
            }
        }
        #endregion
    }
    #endregion
}
