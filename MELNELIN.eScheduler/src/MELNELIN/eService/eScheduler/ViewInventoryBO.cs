/*
 * Carries one part's stock figures for one warehouse: part and warehouse codes and texts, unit,
 * bin location and six quantities, each a plain property over a private field with no checks or
 * rounding.
 */
namespace MELNELIN.eService.eScheduler
{
    public class ViewInventoryBO
    {
        #region Private Fields

        /// <summary>
        /// String fields have no initial value, so an unset PartCode, Description, warehouse text,
        /// unit or bin reads as null rather than an empty string.
        /// </summary>
        private string _PartCode;
        private string _Description;
        private string _WarehouseCode;
        private string _WarehouseDescription;
        /// <summary>
        /// Quantities are doubles that start at 0, so a zero can mean either a real zero or a value
        /// never set.
        /// </summary>
        private double _InventoryOnHand;
        private double _TotalAllocation;
        private double _InventoryOnOrder;
        private double _RentalAllocation;
        private double _InventoryOnHold;
        private string _InventoryUnit;
        /// <summary>
        /// InvAvl is stored as given; nothing here derives it from the on-hand, allocation, hold or
        /// on-order figures, so a caller that changes those must set it too.
        /// </summary>
        private double _InvAvl;
        private string _BinLocation;
      
        #endregion

        #region Public Properties

        public string PartCode
        {
            get { return _PartCode; }
            set { this._PartCode = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { this._Description = value; }
        }
        public string WarehouseCode
        {
            get { return _WarehouseCode; }
            set { this._WarehouseCode = value; }
        }
        public string WarehouseDescription
        {
            get { return _WarehouseDescription; }
            set { this._WarehouseDescription = value; }
        }
        public double InventoryOnHand
        {
            get { return _InventoryOnHand; }
            set { this._InventoryOnHand = value; }
        }
        public double TotalAllocation
        {
            get { return _TotalAllocation; }
            set { this._TotalAllocation = value; }
        }
        public double InventoryOnOrder
        {
            get { return _InventoryOnOrder; }
            set { this._InventoryOnOrder = value; }
        }
        public double RentalAllocation
        {
            get { return _RentalAllocation; }
            set { this._RentalAllocation = value; }
        }
        public double InventoryOnHold
        {
            get { return _InventoryOnHold; }
            set { this._InventoryOnHold = value; }
        }
        public string InventoryUnit
        {
            get { return _InventoryUnit; }
            set { this._InventoryUnit = value; }
        }
        public double InvAvl
        {
            get { return _InvAvl; }
            set { this._InvAvl = value; }
        }
        public string BinLocation
        {
            get { return _BinLocation; }
            set { this._BinLocation = value; }
        }

        #endregion
    }
}
