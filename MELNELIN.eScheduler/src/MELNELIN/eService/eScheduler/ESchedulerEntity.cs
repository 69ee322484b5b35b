/*
 * Holds plain data for scheduling screens in three unrelated types: a timed slot with durations,
 * remaining hours and order, segment and backorder keys; five text blocks for one order; and a
 * planning row kept entirely as text. None of them has logic beyond reading and writing fields, so
 * values can be set in any order and nothing is checked or derived.
 */
using MELNELIN.eService.Common;

using System;
using System.Xml.Serialization;

namespace MELNELIN.eService.eScheduler
{
    /// <summary>
    /// A slot's start, end and two durations are stored exactly as set; nothing derives one from
    /// another, so changing StartTime or EndTime does not update AllocationDuration.
    /// </summary>
    public class SplitAllocationsDetails
    {

        private System.DateTime startime;

        private System.DateTime endtime;

        private double allocationduation;

        private double allocationduationmins;

        /// <summary>
        /// HoursLeftInShiftintheday reads and writes this same public field, so code using either
        /// name sees one value.
        /// </summary>
        public double hoursleftintheday;
        /// <summary>
        /// SO and SOS are aliases for these two public fields; writing SOS = 3 makes
        /// ServiceOrderSegment 3 as well.
        /// </summary>
        public string ServiceOrder;
        public int ServiceOrderSegment;

        public string backorder;

        public string SO
        {
            get
            {
                return this.ServiceOrder;
            }
            set
            {
                this.ServiceOrder = value;
            }
        }
        public string BackOrder
        {
            get
            {
                return this.backorder;
            }
            set
            {
                this.backorder = value;
            }

        }



        public int SOS
        {
            get
            {
                return this.ServiceOrderSegment;
            }
            set
            {
                this.ServiceOrderSegment = value;
            }
        }



        public System.DateTime StartTime
        {
            get
            {
                return this.startime;
            }
            set
            {
                this.startime = value;
            }
        }

        public System.DateTime EndTime
        {
            get
            {
                return this.endtime;
            }
            set
            {
                this.endtime = value;
            }
        }
        public double AllocationDuration
        {
            get
            {
                return this.allocationduation;
            }
            set
            {
                this.allocationduation = value;
            }
        }

        /// <summary>
        /// Kept apart from AllocationDuration: setting AllocationDuration to 1.5 leaves
        /// AllocationDurationMins at 0 until a caller sets it, for example to 90.
        /// </summary>
        public double AllocationDurationMins
        {
            get
            {
                return this.allocationduationmins;
            }
            set
            {
                this.allocationduationmins = value;
            }
        }

        public double HoursLeftInShiftintheday
        {
            get
            {
                return this.hoursleftintheday;
            }
            set
            {
                this.hoursleftintheday = value;
            }
        }
    }
    /// <summary>
    /// Each text starts as an empty string, so an entity that was never filled reads as "" rather
    /// than null; a setter can still store null.
    /// </summary>
    public class ServiceTextEntity
    {
        private string _ComplaintText = string.Empty;
        private string _CoverageText = string.Empty;
        private string _CauseText = string.Empty;
        private string _CorrectionText = string.Empty;
        private string _GeneralText = string.Empty;

        public string ComplaintText
        {
            get { return _ComplaintText; }
            set { _ComplaintText = value; }
        }
        public string CoverageText
        {
            get { return _CoverageText; }
            set { _CoverageText = value; }
        }
        public string CauseText
        {
            get { return _CauseText; }
            set { _CauseText = value; }
        }
        public string CorrectionText
        {
            get { return _CorrectionText; }
            set { _CorrectionText = value; }
        }
        public string GeneralText
        {
            get { return _GeneralText; }
            set { _GeneralText = value; }
        }
    }
    /// <summary>
    /// Every value, including PlannedDate and SegmentNo, is a string that starts empty, so callers
    /// do all parsing and formatting of dates and numbers.
    /// </summary>
    public class ServicePlanning
    {
        private string _ActivityNo = String.Empty;
        private string _ServiceEventNo = String.Empty;
        private string _Status = String.Empty;
        private string _PlannedDate = String.Empty;
        private string _RampContractNo = string.Empty;
        private string _SegmentNo = string.Empty;

        public string ActivityNo
        {
            get { return _ActivityNo; }
            set { _ActivityNo = value; }
        }
        public string ServiceEventNo
        {
            get { return _ServiceEventNo; }
            set { _ServiceEventNo = value; }
        }
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public string PlannedDate
        {
            get { return _PlannedDate; }
            set { _PlannedDate = value; }
        }
        public string RampContractNo
        {
            get { return _RampContractNo; }
            set { _RampContractNo = value; }
        }
        public string SegmentNo
        {
            get { return _SegmentNo; }
            set { _SegmentNo = value; }
        }
    }
}
