/*
 * Code-behind for a resource allocation calendar page. It keeps the allocation tables, service
 * data sets, company name, match count and skill list in session state through typed properties,
 * so the values survive postbacks. Its one event, Page_PreLoad, loads the application-wide
 * settings table, applies culture-specific names and takes the user's language from session. It
 * writes start and end trace entries around that work, and logs and rethrows any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Configuration.Provider;
using System.Web.UI;
using System.Security.Cryptography;
using System.Text;
using System.Drawing.Printing;
using Newtonsoft.Json;
using System.Web.Services;
using System.CodeDom;

using eInfra.Logging;

public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Private Data Members

    /// <summary>
    /// The leading space lets a column name be joined straight into a sort expression, so "Name" +
    /// DESCENDING gives "Name DESC".
    /// </summary>
    private const string ASCENDING = " ASC";
    private const string DESCENDING = " DESC";

    /// <summary>
    /// Being static, this builder is shared by every instance of the page and every concurrent
    /// request, not held per user.
    /// </summary>
    protected static StringBuilder strTargetElements;
    private DataSet DsSCWithDesc;
    private DataSet objDS = new DataSet();
    private DataSet dsLeaves;
    private DataSet dsEmpLeaves;
    private DataSet dsOrganisationLeave;
    private DataRow[] drEmpLeave;
    private Int32 intTotalWeeks;
    private Int32 WeekNumber;
    private int cellTracker;
    private bool refreshAfterAllocation = false;
    private DataSet dsDetail = new DataSet();
    /// <summary>
    /// Pattern for dates with a 24-hour time to the minute and no seconds.
    /// </summary>
    private string Format = "yyyy-MM-dd HH:mm";
    public DataSet dsHolidayView = new DataSet();
    public DataSet dsOrganisationHoliday = new DataSet();

    #endregion

    #region Properties

    /// <summary>
    /// Casts the request's profile to the generated profile type; any other profile type throws
    /// InvalidCastException here.
    /// </summary>
    protected ProfileCommon Profile {
        get {
            return (ProfileCommon)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Hides the base Master property so callers get the concrete master page type without casting;
    /// another master type throws on access.
    /// </summary>
    public new MasterPage_Simple Master {
        get {
            return (MasterPage_Simple)base.Master;
        }
    }

    /// <summary>
    /// When the session entry is missing, the getter returns a fresh empty table that is not
    /// stored, so rows added to it are lost unless the setter is called.
    /// </summary>
    public DataTable dtFinalAllocationsForWeek {
        get {
            if(Session["dtFinalAllocationsForWeek"] != null) {
                return (DataTable)(Session["dtFinalAllocationsForWeek"]);
            }
            else {
                return new DataTable();
            }
        }
        set {
            Session["dtFinalAllocationsForWeek"] = value;
        }
    }

    public DataTable dtFinalAllocationsForDay {
        get {
            if (Session["dtFinalAllocationsForDay"] != null) {
                return (DataTable)(Session["dtFinalAllocationsForDay"]);
            } else {
                return new DataTable();
            }
        }
        set {
            Session["dtFinalAllocationsForDay"] = value;
        }
    }

    /// <summary>
    /// Same pattern as the allocation tables: a missing entry yields an unsaved empty DataSet.
    /// </summary>
    public DataSet dsServices {
        get {
            if (Session["dsServices"] != null) {
                return (DataSet)(Session["dsServices"]);
            } else {
                return new DataSet();
            }
        }
        set {
            Session["dsServices"] = value;
        }
    }

    public DataSet dsServicesSegColor {
        get {
            // This property is stored under "WORK_ORDERS" rather than a key matching its name, so
            // any code using that session key reads and replaces this same DataSet.
            if (Session["WORK_ORDERS"] != null) {
                return (DataSet)(Session["WORK_ORDERS"]);
            } else {
                return new DataSet();
            }
        }
        set {
            Session["WORK_ORDERS"] = value;
        }
    }

    public DataSet dsServicesWithSeg {
        get {
            if (Session["dsServicesWithSeg"] != null) {
                return (DataSet)(Session["dsServicesWithSeg"]);
            } else {
                return new DataSet();
            }
        }
        set {
            Session["dsServicesWithSeg"] = value;
        }
    }

    public DataSet dsServiceAll {
        get {
            if(Session["dsServiceAll"] != null) {
                return (DataSet)(Session["dsServiceAll"]);
            }
            else {
                return new DataSet();
            }
        }
        set {
            Session["dsServiceAll"] = value;
        }
    }

    public DataSet dsServiceAllWithSeg {
        get {
            if (Session["dsServiceAllWithSeg"] != null) {
                return (DataSet)(Session["dsServiceAllWithSeg"]);
            } else {
                return new DataSet();
            }
        }
        set {
            Session["dsServiceAllWithSeg"] = value;
        }
    }

    public string strCompanyName {
        get {
            if (Session["strCompanyName"] != null) { 
                return Session["strCompanyName"].ToString(); 
            }
            else {
                return string.Empty;
            }
        }
        set {
            Session["strCompanyName"] = value;
        }
    }

    public Int32 MaxMatchCount {
        get {
            if (Session["MaxMatchCount"] != null) {
                // Convert.ToInt32 accepts a boxed number or a numeric string; a missing entry
                // gives 0.
                return Convert.ToInt32(Session["MaxMatchCount"]);
            }
            else {
                return 0;
            } 
        }
        set {
            Session["MaxMatchCount"] = value; 
        }
    }

    public List<string> SkillSetting {
        get {
            if (Session["SkillSetting"] != null) {
                // Returns the stored list itself, so changing it changes the session copy; when
                // nothing is stored, the new empty list is not saved.
                return (List<string>)Session["SkillSetting"];
            } else {
                return new List<string>();
            }
        }
        set {
            Session["SkillSetting"] = value;
        }
    }

    #endregion

    #region Page Events

    protected void Page_PreLoad(object sender, EventArgs e)
    {
        string strMethodName = className + ".Page_PreLoad";
        string strParameterList = string.Empty;
        string strUsername = string.Empty;

        try {
            strUsername = Convert.ToString(Session["CURRENT_USER"]);

            //Log the START of the method
            bool LogDetails = LogUtility.EnableLog &&
                  LogUtility.GetUserForTraceLog(strUsername,
                  LoggingConstants.CALL_FROM_TR);

            if (LogDetails) {
                strParameterList = "Parameters - " +
                    "Username: " + strUsername + System.Environment.NewLine;
                LogUtility.AddLogDetails(Convert.ToString(strUsername),
                    strMethodName, LoggingConstants.MSG_METHOD_START,
                    source, strParameterList, "", "", "", "");
            }

            // If no "AppSettings" entry exists, the cast of null succeeds and htAppSetting becomes
            // null, with no error raised here.
            htAppSetting = (Hashtable)HttpContext.Current.Application["AppSettings"];

            // This runs before the language is read from session below, so it sees whatever
            // language value was already set.
            ApplyCultureSpecificNames();

            // The language changes only when the session holds a non-empty value; otherwise the
            // existing value is kept.
            if (Session["Language"] != null && Convert.ToString(Session["Language"]) != "") {
                language = Convert.ToString(Session["Language"]);
            }

            //Log the END of the method
            if (LogDetails) {
                LogUtility.AddLogDetails(Convert.ToString(strUsername),
                    strMethodName, LoggingConstants.MSG_METHOD_END,        
                    source, "", "", "", "", "");
            }
        }
        catch (Exception ex) {
            if (LogUtility.EnableExceptionLog) {
                // The list is empty here when trace logging was off or the failure came before it
                // was built, so it is rebuilt for the exception entry.
                if (strParameterList == string.Empty) {
                    strParameterList =
                        "Parameters - " +
                        "Username:" + strUsername + System.Environment.NewLine;
                }
                string strSerializedData = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(strUsername),
                    strMethodName, 
                    LoggingConstants.MSG_METHOD_EXCEPTION,        
                    source, strParameterList, "",
                    Convert.ToString(ex.Message), 
                    Convert.ToString(ex.StackTrace),
                    strSerializedData);
            }

            // A bare throw rethrows the exception with its original stack trace after logging, so
            // the page pipeline still sees the failure.
            throw;
        }
    }

    #endregion
}
