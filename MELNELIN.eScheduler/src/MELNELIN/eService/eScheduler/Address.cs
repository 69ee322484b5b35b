/*
 * Holds one department's address as plain get/set string properties, with no checks or formatting;
 * callers fill it and read it back. The eight backed fields start as empty strings, so their
 * getters return "" until set, whereas DepartmentCounty and DepartmentArea are auto-properties
 * that start as null.
 */
using System.Web;

namespace MELNELIN.eService.eScheduler
{
    // public name space of Address class holds all the relevent properties for Customer Address page.

    public class Address
    {
        #region Instance Variables

        /// <summary>
        /// Each backing field is returned and replaced as is, so a setter given null stores null;
        /// the empty-string start only holds until the first assignment.
        /// </summary>
        private string _department_Address1 = string.Empty;
        private string _department_Address2 = string.Empty;
        private string _department_AptNo = string.Empty;
        private string _department_Post = string.Empty;
        private string _department_City = string.Empty;
        private string _department_State = string.Empty;
        private string _department_Zip = string.Empty;
        private string _department_Country = string.Empty;

        #endregion

        #region Public Properties

        public string DepartmentAddress1
        {
            get { return _department_Address1; }
            set { _department_Address1 = value; }
        }
        public string DepartmentAddress2
        {
            get { return _department_Address2; }
            set { _department_Address2 = value; }
        }
        public string DepartmentAptNo
        {
            get { return _department_AptNo; }
            set { _department_AptNo = value; }
        }
        public string DepartmentPost
        {
            get { return _department_Post; }
            set { _department_Post = value; }
        }
        public string DepartmentCity
        {
            get { return _department_City; }
            set { _department_City = value; }
        }
        public string DepartmentState
        {
            get { return _department_State; }
            set { _department_State = value; }
        }
        public string DepartmentZip
        {
            get { return _department_Zip; }
            set { _department_Zip = value; }
        }
        public string DepartmentCountry
        {
            get { return _department_Country; }
            set { _department_Country = value; }
        }
        /// <summary>
        /// These two have no initializer, unlike the properties above, so a fresh Address reports
        /// null here, and code that concatenates or compares them must allow for that.
        /// </summary>
        public string DepartmentCounty { get; set; }
        public string DepartmentArea { get; set; }
        #endregion
    }
}
