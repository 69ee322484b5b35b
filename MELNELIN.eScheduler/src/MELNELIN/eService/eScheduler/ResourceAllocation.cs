/*
 * Carries the data for one resource allocation: the resource and its type, the SO_Number and
 * SO_Segment_Number it belongs to, its start and end times, activity and travel hours, overtime,
 * shift, priority and notes. Each property reads and writes only its own backing field and does no
 * validation. Nothing checks that End_DateTime comes after Start_DateTime or that the hours match
 * that span.
 */
using eInfra.Logging;
using System;

namespace MELNELIN.eService.eScheduler
{
    public class ResourceAllocation
    {
        private const string CLASS_NAME = "ResourceAllocationBO";
        /// <summary>
        /// Numeric IDs hold 0 until assigned, so this class cannot tell an unset ID from a real 0.
        /// </summary>
        private int _Allocation_ID;
        private int _Resource_ID;
        private string _Resource_Name;
        private int _ResourceType_ID;
        private string _ResourceType;
        private string _SO_Number;
        private int _SO_Segment_Number;
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue. An assigned value keeps its Kind as given,
        /// with no local or UTC conversion.
        /// </summary>
        private DateTime _Start_DateTime;
        private DateTime _End_DateTime;
        /// <summary>
        /// Hours are double while Max_Overtime_Per_Day is float. Comparing them widens the float,
        /// so 0.1f compares as about 0.100000001, not 0.1.
        /// </summary>
        private Double _Activity_Hours;
        private Double _Travel_Hours;
        private bool _Overtime;
        private int _Shift;
        private float _Max_Overtime_Per_Day;
        /// <summary>
        /// Priority stores only the code. Its text is kept separately in Priority_Description, and
        /// this class does not keep the two in step.
        /// </summary>
        private string _Priority;
        private string _Priority_Description;
        private string _Notes;

        public ResourceAllocation()
        {
        }
        public int Allocation_ID
        {
            set { _Allocation_ID = value; }
            get { return _Allocation_ID; }
        }

        public int Resource_ID
        {
            set { _Resource_ID = value; }
            get { return _Resource_ID; }
        }

        public string Resource_Name
        {
            set { _Resource_Name = value; }
            get { return _Resource_Name; }
        }
        public int ResourceType_ID
        {
            set { _ResourceType_ID = value; }
            get { return _ResourceType_ID; }
        }

        public string ResourceType
        {
            set { _ResourceType = value; }
            get { return _ResourceType; }
        }

        public string SO_Number
        {
            set { _SO_Number = value; }
            get { return _SO_Number; }
        }

        public int SO_Segment_Number
        {
            set { _SO_Segment_Number = value; }
            get { return _SO_Segment_Number; }
        }

        public DateTime Start_DateTime
        {
            set { _Start_DateTime = value; }
            get { return _Start_DateTime; }
        }

        public DateTime End_DateTime
        {
            set { _End_DateTime = value; }
            get { return _End_DateTime; }
        }

        public Double Activity_Hours
        {
            set { _Activity_Hours = value; }
            get { return _Activity_Hours; }
        }

        public Double Travel_Hours
        {
            set { _Travel_Hours = value; }
            get { return _Travel_Hours; }
        }

        public bool Overtime
        {
            set { _Overtime = value; }
            get { return _Overtime; }
        }

        public int Shift
        {
            set { _Shift = value; }
            get { return _Shift; }
        }
        public string Priority
        {
            set { _Priority = value; }
            get { return _Priority; }
        }

        public string Priority_Description
        {
            set { _Priority_Description = value; }
            get { return _Priority_Description; }
        }

        public string Notes
        {
            set { _Notes = value; }
            get { return _Notes; }
        }

        public float Max_Overtime_Per_Day
        {
            set { _Max_Overtime_Per_Day = value; }
            get { return _Max_Overtime_Per_Day; }
        }
    }
}
