/*
 * Turns equipment data fetched through EquipmentDAL into business objects for one unit or order.
 * It maps warranty rows from a DataSet, service order headers from a paged service response, and
 * the parts, labor and other lines of one order segment. Each public method follows the same
 * sequence: read the current user from the web session, write a start entry if trace logging is on
 * for that user, call the DAL and map its result, then write an end entry. On any exception each
 * method logs the parameters and the serialized exception before rethrowing. The methods share no
 * state beyond the two readonly logging labels, and each creates its own EquipmentDAL, so they can
 * be called in any order on one instance.
 */
namespace MELNELIN.eService.eScheduler
{
    using global::eInfra.Logging;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using global::eService.eScheduler;
    using ServiceOrderHistory = global::eService.eScheduler.ServiceOrderHistory;
    using ServiceOrderHistoryOrderLines = global::eService.eScheduler.ServiceOrderHistoryOrderLines;

    /// <summary>
    /// Business-layer class over EquipmentDAL; every method reads the user from
    /// HttpContext.Current, so it has to be called while an ASP.NET request with session state is
    /// being handled.
    /// </summary>
    public class EquipmentManager
    {
        /// <summary>
        /// Prefixed to each method name, e.g. "EquipmentManager.GetWarrantyInfo", so every log
        /// entry names the method that wrote it.
        /// </summary>
        private readonly string className = "EquipmentManager";
        /// <summary>
        /// Layer tag passed as the source argument of every log entry; the inventory DAL classes
        /// pass "DAL" in the same position.
        /// </summary>
        private readonly string source = "BAL";

        /// <summary>
        /// Get the warranty details of a unit
        /// </summary>
        /// <param name="unitnumber">unitnumber</param>
        /// <param name="company">company</param>
        /// <param name="so">so</param>
        /// <param name="sos">sos</param>
        /// <returns>Warranty list</returns>
        public List<WarrantyInfo> GetWarrantyInfo(string unitnumber, string company, string so, int sos)
        {
            var methodName = className + ".GetWarrantyInfo";
            // Stays empty unless trace logging formats it, which lets the catch block tell whether
            // it still has to build the parameter text for the exception log.
            string parameterSets = string.Empty;
            // Declared outside the try so the catch block can log it; if the session read itself
            // fails it is still empty when logged.
            string userName = string.Empty;

            // A new DAL instance per call; nothing is cached between calls.
            EquipmentDAL equipDAL = new EquipmentDAL();
            // Reused for each row; a new WarrantyInfo is created on every pass, so the list never
            // holds the same object twice.
            WarrantyInfo warranty = null;
            // Starts empty, so a unit with no warranty rows gets an empty list back, never null.
            List<WarrantyInfo> lstwarrantyLines = new List<WarrantyInfo>();

            try
            {
                // Convert.ToString turns a missing session entry into an empty string; when there
                // is no current HTTP context, the Session access throws and control goes to the
                // catch block.
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                /*If diagonostics log enabled*/
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                // Tracing needs both the global switch and the per-user check; the flag is kept so
                // the end-of-method entry is written under the same condition as the start entry.
                if (isTraceLogEnabled)
                {
                    //Set parameter sets with parameters to log
                    parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Company:" + company + Environment.NewLine + " SO:" + so + Environment.NewLine + " SOS:" + sos;

                    //Make an entry in log file at method start
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, parameterSets, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                //Create an instance of EquipmentDAL

                if (equipDAL == null)
                {
                    equipDAL = new EquipmentDAL();
                }

                // The four arguments go to the DAL unchanged; only the first table of the returned
                // DataSet is read.
                DataSet ds = equipDAL.GetWarrantyInfo(unitnumber, company, so, sos);

                // A null DataSet, a DataSet without tables or a first table without rows all leave
                // the list empty.
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // One WarrantyInfo per row, added in the row order the DAL returned.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            warranty = new WarrantyInfo();
                            warranty.WarrantyCode = ds.Tables[0].Rows[i]["WarrantyCode"].ToString();
                            warranty.Description = ds.Tables[0].Rows[i]["Description"].ToString();
                            // Dates go through ToString first, so a DBNull date becomes an empty
                            // string and Convert.ToDateTime throws a FormatException, which is
                            // logged and rethrown. Non-empty text is parsed with the current
                            // thread culture.
                            warranty.StartDate = Convert.ToDateTime(ds.Tables[0].Rows[i]["StartDate"].ToString());
                            warranty.EndDate = Convert.ToDateTime(ds.Tables[0].Rows[i]["EndDate"].ToString());
                            warranty.Status = ds.Tables[0].Rows[i]["Status"].ToString();
                            // The readings are converted from the raw column value, so a DBNull
                            // here throws InvalidCastException instead of giving zero.
                            warranty.StartReading = Convert.ToDecimal(ds.Tables[0].Rows[i]["StartReading"]);
                            warranty.EndReading = Convert.ToDecimal(ds.Tables[0].Rows[i]["EndReading"]);
                            // Order, segment and unit are copied from the arguments rather than
                            // the row, so every entry carries the values the caller asked for; sos
                            // is stored as text, e.g. 3 becomes "3".
                            warranty.SONumber = so;
                            warranty.SOSNumber = sos.ToString();
                            warranty.UnitNo = unitnumber;
                            // Convert.ToString turns a DBNull certificate number into an empty
                            // string instead of throwing.
                            warranty.WarrantyCertificateNo = Convert.ToString(ds.Tables[0].Rows[i]["WarrantyCerNo"]);
                            lstwarrantyLines.Add(warranty);
                        }
                    }
                }

                /*If diagonostics log enabled*/
                if (isTraceLogEnabled)
                {
                    //Make an entry in log file at method end
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception ex)
            {
                /*If error log enabled*/
                if (LogUtility.EnableExceptionLog)
                {
                    //Set the Parameter sets
                    if (parameterSets == string.Empty)
                    {
                        //Set parameter sets with parameters to log
                        parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Company:" + company + Environment.NewLine + " SO:" + so + Environment.NewLine + " SOS:" + sos;
                    }

                    //Get the exception object details in serialized form
                    string innerEx = LogUtility.GetSerializedData(ex);

                    //Log the exception details
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterSets, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerEx);
                }

                // A bare throw rethrows the original exception with its stack trace, so callers
                // still see the DAL failure after it has been logged.
                throw;
            }

            // Reached only when no exception occurred; the list holds one entry per row of the
            // first table.
            return lstwarrantyLines;
        }

        /// <summary>
        /// Get all service order history
        /// </summary>
        /// <param name="unitnumber">unitnumber</param>
        /// <param name="pagestart">pagestart</param>
        /// <param name="rowcount">rowcount</param>
        /// <param name="sortby">sortby</param>
        /// <param name="sortdirection">sortdirection</param>
        /// <param name="customercode">customercode</param>
        /// <param name="ordernumber">ordernumber</param>
        /// <param name="orderdate">orderdate</param>
        /// <param name="status">status</param>
        /// <param name="companylist">companylist</param>
        /// <param name="sysLang">sysLang</param>
        /// <param name="dataLang">dataLang</param>
        /// <returns>List of ServiceOrderHeader objects</returns>
        public List<ServiceOrderHeader> GetServiceOrderHistory(string unitnumber, long pagestart, long rowcount, string sortby, string sortdirection, string customercode, string ordernumber, string orderdate, string status, List<string> companylist, string sysLang, string dataLang)
        {
            var methodName = className + ".GetServiceOrderHistory";
            string parameterSets = string.Empty;
            string userName = string.Empty;

            // Stays null unless the response carries a ServiceOrder array, so the method returns
            // null when the response is null, when DataArea is null or empty, or when
            // DataArea[0].ServiceOrder is null. An empty ServiceOrder array gives an empty list
            // instead.
            List<ServiceOrderHeader> objServiceOrderHeader = null;
            ServiceOrderHistory.GetAllOpenServiceOrdersResponseType objServiceOrderHistory = null;
            // A new DAL per call, as in the other methods.
            EquipmentDAL objEquipmentDAL = new EquipmentDAL();

            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                /*If diagonostics log enabled*/
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                // Same per-user trace decision as in GetWarrantyInfo; the flag is reused for the
                // exit entry below.
                if (isTraceLogEnabled)
                {
                    //Set parameter sets with parameters to log
                    parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Page start:" + pagestart + Environment.NewLine + "Row count:" + rowcount + Environment.NewLine + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + Environment.NewLine + "Customer code:" + customercode + Environment.NewLine + "Order number:" + ordernumber + Environment.NewLine + "Order date:" + orderdate + Environment.NewLine + "Status:" + status + Environment.NewLine + "Company list:" + companylist;

                    //Make an entry in log file at method start
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, parameterSets, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                //Call DAL to get result
                objServiceOrderHistory = objEquipmentDAL.GetServiceOrderHistoryBDE(unitnumber, pagestart, rowcount, sortby, sortdirection, customercode, ordernumber, orderdate, status, companylist, sysLang, dataLang);

                //If service order details exist
                if (objServiceOrderHistory != null)
                {
                    // Each level of the response is checked before it is dereferenced; only
                    // DataArea[0] is read, and any further DataArea entries are ignored.
                    if (objServiceOrderHistory.DataArea != null)
                    {
                        if (objServiceOrderHistory.DataArea.Length > 0)
                        {
                            // ServiceOrder is the array of orders on the returned page; its length
                            // drives the loop below.
                            if (objServiceOrderHistory.DataArea[0].ServiceOrder != null)
                            {
                                //Set array length and initialise object to return
                                int arrayLength = objServiceOrderHistory.DataArea[0].ServiceOrder.Length;
                                // The list is created only here, so it exists exactly when a
                                // ServiceOrder array is present.
                                objServiceOrderHeader = new List<ServiceOrderHeader>();

                                // Maps each ServiceOrder entry to one header, keeping the order of
                                // the response.
                                for (int iloop = 0; iloop < arrayLength; iloop++)
                                {
                                    //Populate the service order collection to return
                                    ServiceOrderHeader serviceOrderHdr = new ServiceOrderHeader();
                                    // Text fields such as customer, name, order number and service
                                    // center are copied as the response gives them, with no
                                    // trimming or null checks.
                                    serviceOrderHdr.Customer = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].businessPartner;
                                    serviceOrderHdr.CustomerName = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].bpName;
                                    serviceOrderHdr.ServiceOrder = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].OrderNo;
                                    serviceOrderHdr.ServiceCenter = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].ServiceCenter;
                                    serviceOrderHdr.ServiceOrderSegment = Convert.ToInt32(objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].segmentNumber);
                                    serviceOrderHdr.SegmentType = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].serviceSegmentType;
                                    serviceOrderHdr.ServiceType = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].serviceType;
                                    serviceOrderHdr.JobDescription = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].jobDescription;
                                    serviceOrderHdr.Component = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].componentCode;
                                    // A null or empty OrderDate gives a null OrderDate instead of
                                    // a parse error; any other text goes through
                                    // Convert.ToDateTime with the current culture and throws if it
                                    // is not a date.
                                    if (objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].OrderDate != null && objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].OrderDate != string.Empty)
                                    {
                                        serviceOrderHdr.OrderDate = Convert.ToDateTime(objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].OrderDate);
                                    }
                                    else
                                    {
                                        serviceOrderHdr.OrderDate = null;
                                    }

                                    // PromiseDate follows the same rule as OrderDate: missing text
                                    // gives null, and present text must parse.
                                    if (objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].PromiseDate != null && objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].PromiseDate != string.Empty)
                                    {
                                        serviceOrderHdr.PromiseDate = Convert.ToDateTime(objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].PromiseDate);
                                    }
                                    else
                                    {
                                        serviceOrderHdr.PromiseDate = null;
                                    }

                                    // Amount, Tax and Total are converted one by one; Total is
                                    // taken from the response, not computed from Amount plus Tax.
                                    serviceOrderHdr.Amount = Convert.ToDouble(objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].Amount);
                                    serviceOrderHdr.Tax = Convert.ToDouble(objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].Tax);
                                    serviceOrderHdr.Total = Convert.ToDouble(objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].Total);
                                    serviceOrderHdr.Status = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].Status;
                                    // totalRecords belongs to DataArea[0], not to the order, so
                                    // every header gets the same value. For example, a page of 10
                                    // orders with totalRecords 57 gives TotalRecords 57 on all 10
                                    // headers.
                                    serviceOrderHdr.TotalRecords = Convert.ToDouble(objServiceOrderHistory.DataArea[0].totalRecords);
                                    // UnitNo is copied from the argument rather than the response.
                                    serviceOrderHdr.UnitNo = unitnumber;
                                    serviceOrderHdr.LegacyRecord = objServiceOrderHistory.DataArea[0].ServiceOrder[iloop].legacyRecord;

                                    // Headers are appended in loop order, so list index matches
                                    // the index in the response array.
                                    objServiceOrderHeader.Add(serviceOrderHdr);
                                }

                                /*If diagonostics log enabled*/
                                if (isTraceLogEnabled)
                                {
                                    //Make an entry in log file at method exit
                                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                }
                            } //service order exist
                        }//Data details exist
                    }//Data area exist
                }//Check service order history detail exist
            }
            catch (Exception ex)
            {
                /*If error log enabled*/
                if (LogUtility.EnableExceptionLog)
                {
                    //Set the Parameter sets
                    if (parameterSets == string.Empty)
                    {
                        //Set parameter sets with parameters to log
                        parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "Unit number:" + unitnumber + Environment.NewLine + "Page start:" + pagestart + Environment.NewLine + "Row count:" + rowcount + Environment.NewLine + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + Environment.NewLine + "Customer code:" + customercode + Environment.NewLine + "Order number:" + ordernumber + Environment.NewLine + "Order date:" + orderdate + Environment.NewLine + "Status:" + status + Environment.NewLine + "Company list:" + companylist;
                    }

                    //Get the exception object details in serialized form
                    string innerEx = LogUtility.GetSerializedData(ex);

                    //Log the exception details
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterSets, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerEx);
                }

                // Rethrows the original exception with its stack trace after logging.
                throw;
            }

            // Null or a list, following the rules given where objServiceOrderHeader is declared.
            return objServiceOrderHeader;
        }

        /// <summary>
        /// Get all service order segment history
        /// </summary>
        /// <param name="ordernumber">ordernumber</param>
        /// <param name="segmentNumber">segmentNumber</param>
        /// <param name="pagestart">pagestart</param>
        /// <param name="rowcount">rowcount</param>
        /// <param name="sortby">sortby</param>
        /// <param name="sortdirection">sortdirection</param>
        /// <param name="serialnumber">serialnumber</param>
        /// <param name="linestatus">linestatus</param>
        /// <param name="model">model</param>
        /// <param name="companylist">companylist</param>
        /// <param name="sysLang">sysLang</param>
        /// <param name="dataLang">dataLang</param>
        /// <returns>ServiceOrderHistorySegment object</returns>
        public ServiceOrderHistorySegment GetServiceOrderHistoryLines(string ordernumber, double segmentNumber, long pagestart, long rowcount, string sortby, string sortdirection, string serialnumber, string linestatus, string model, List<string> companylist, string sysLang, string dataLang)
        {
            var methodName = className + ".GetServiceOrderHistoryLines";
            string parameterSets = string.Empty;
            string userName = string.Empty;

            // Created before the DAL call, so the method always returns an object when no
            // exception occurs; if the response holds no lines, its order number, segment and
            // detail arrays keep their default values.
            ServiceOrderHistorySegment serviceOrder = new ServiceOrderHistorySegment();
            // A new DAL per call, as in the other methods.
            EquipmentDAL objEquipmentDAL = new EquipmentDAL();

            try
            {
                userName = Convert.ToString(HttpContext.Current.Session["CURRENT_USER"]);

                /*If diagonostics log enabled*/
                bool isTraceLogEnabled = LogUtility.EnableLog && LogUtility.GetUserForTraceLog(userName, LoggingConstants.CALL_FROM_TR);
                // Same per-user trace decision as the other methods; the flag also controls the
                // exit entry after the response is mapped.
                if (isTraceLogEnabled)
                {
                    //Set parameter sets with parameters to log
                    parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "SO :" + ordernumber + Environment.NewLine + "SOS:" + segmentNumber + "Page start:" + pagestart + Environment.NewLine + "Row count:" + rowcount + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + "Serial number:" + serialnumber + Environment.NewLine + "Line status:" + linestatus + "Model:" + model + Environment.NewLine + "Company list:" + companylist;

                    //Make an entry in log file at method start
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_START, source, parameterSets, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // ordernumber is trimmed before the query and again when stored on the result, so
                // surrounding spaces never reach the DAL or the caller. A null ordernumber throws
                // here and is handled by the catch block.
                ServiceOrderHistoryOrderLines.FetchAllServiceOrderLinesResponseType fassEstOrderLines = objEquipmentDAL.GetServiceOrderLinesBDE(ordernumber.Trim(), segmentNumber, pagestart, rowcount, sortby, sortdirection, serialnumber, linestatus, model, companylist, sysLang, dataLang);

                // The response is walked level by level; only the first serviceOrderLine of the
                // first DataArea entry is read.
                if (fassEstOrderLines != null)
                {

                    if (fassEstOrderLines.DataArea != null)
                    {
                        if (fassEstOrderLines.DataArea.Length > 0)
                        {
                            if (fassEstOrderLines.DataArea[0].serviceOrderLine != null)
                            {
                                // Parts, labor and other lines below are each optional and mapped
                                // independently, so any mix of the three arrays can be present on
                                // the result.
                                if (fassEstOrderLines.DataArea[0].serviceOrderLine.Length > 0)
                                {
                                    // A missing or empty partsLine array leaves PartDetails unset
                                    // instead of setting an empty array.
                                    if (fassEstOrderLines.DataArea[0].serviceOrderLine[0].partsLine != null)
                                    {
                                        if (fassEstOrderLines.DataArea[0].serviceOrderLine[0].partsLine.Length > 0)
                                        {
                                            // i moves in step with the foreach, so every slot of
                                            // the array, which is sized to partsLine.Length, is
                                            // filled exactly once.
                                            int i = 0;
                                            Part[] objPart = new Part[fassEstOrderLines.DataArea[0].serviceOrderLine[0].partsLine.Length];
                                            foreach (ServiceOrderHistoryOrderLines.FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLinePartsLine line in fassEstOrderLines.DataArea[0].serviceOrderLine[0].partsLine)
                                            {
                                                objPart[i] = new Part();
                                                objPart[i].PartCode = line.partCode;
                                                objPart[i].Description = line.partDescription;
                                                objPart[i].SCWarehouse = line.warehouse;
                                                objPart[i].DeliveryType = line.deliveryType;
                                                // Only the delivered quantity is converted, to int;
                                                // the other part fields are copied as they arrive.
                                                objPart[i].DeliveredQuantity = Convert.ToInt32(line.deliveryQuantity);
                                                objPart[i].YourPrice = line.salesPrice;
                                                i++;
                                            }
                                            // The whole array is assigned at once, after every
                                            // slot has been filled.
                                            serviceOrder.PartDetails = objPart;
                                        } //partsLine Array length
                                    } // partsLine info

                                    // Labor lines follow the same pattern as parts: an array sized
                                    // to the source, a parallel index, and left unset when absent
                                    // or empty.
                                    if (fassEstOrderLines.DataArea[0].serviceOrderLine[0].laborLine != null)
                                    {
                                        if (fassEstOrderLines.DataArea[0].serviceOrderLine[0].laborLine.Length > 0)
                                        {
                                            int i = 0;
                                            LaborDetailsServiceHistory[] objLabor = new LaborDetailsServiceHistory[fassEstOrderLines.DataArea[0].serviceOrderLine[0].laborLine.Length];
                                            foreach (ServiceOrderHistoryOrderLines.FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLineLaborLine line in fassEstOrderLines.DataArea[0].serviceOrderLine[0].laborLine)
                                            {
                                                objLabor[i] = new LaborDetailsServiceHistory();
                                                objLabor[i].TaskCode = line.taskCode;
                                                objLabor[i].Description = line.description;
                                                objLabor[i].HourlyLaborType = line.hourlyLaborType;
                                                // ActualTime, SalesRate and WorkDate are copied as
                                                // the response gives them, with no conversion.
                                                objLabor[i].ActualTime = line.actualTime;
                                                objLabor[i].SalesRate = line.salesRate;
                                                objLabor[i].WorkDate = line.workDate;
                                                objLabor[i].Employee = line.employee;
                                                i++;
                                            }
                                            serviceOrder.LaborDetails = objLabor;
                                        } //laborLine Array length
                                    } //laborLine info

                                    // Other cost lines follow the same pattern; ActualQuantity is
                                    // the only field converted, to decimal.
                                    if (fassEstOrderLines.DataArea[0].serviceOrderLine[0].otherLine != null)
                                    {
                                        if (fassEstOrderLines.DataArea[0].serviceOrderLine[0].otherLine.Length > 0)
                                        {
                                            int i = 0;
                                            Others[] objOthers = new Others[fassEstOrderLines.DataArea[0].serviceOrderLine[0].otherLine.Length];
                                            foreach (ServiceOrderHistoryOrderLines.FetchAllServiceOrderLinesResponseTypeESTOrderLinesServiceOrderLineOtherLine line in fassEstOrderLines.DataArea[0].serviceOrderLine[0].otherLine)
                                            {
                                                objOthers[i] = new Others();
                                                objOthers[i].CostComponent = line.costComponent;
                                                objOthers[i].Description = line.description;
                                                objOthers[i].ActualQuantity = Convert.ToDecimal(line.actualQuantity);
                                                objOthers[i].SalesPrice = line.salesPrice;
                                                i++;
                                            }
                                            serviceOrder.Others = objOthers;
                                        } //othersLine Array length
                                    } // othersLine info

                                    // The order number and segment are set only when a
                                    // serviceOrderLine was found, so when they are unset on the
                                    // result, no lines came back.
                                    serviceOrder.ServiceOrderNo = ordernumber.Trim();
                                    // Convert.ToString on a double drops a zero fraction and uses
                                    // the current culture's separator, e.g. 2.0 becomes "2".
                                    serviceOrder.SegNo = Convert.ToString(segmentNumber);
                                } //serviceOrderLine exist
                            } //serviceOrderLine property exist
                        } // data area exist
                    } //data area property exist
                }

                /*If diagonostics log enabled*/
                if (isTraceLogEnabled)
                {
                    //Make an entry in log file at method exit
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_END, source, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception ex)
            {
                /*If error log enabled*/
                if (LogUtility.EnableExceptionLog)
                {
                    //Set the Parameter sets
                    if (parameterSets == string.Empty)
                    {
                        //Set parameter sets with parameters to log
                        parameterSets = "Parameters - Username: " + userName + Environment.NewLine + "SO :" + ordernumber + Environment.NewLine + "SOS:" + segmentNumber + "Page start:" + pagestart + Environment.NewLine + "Row count:" + rowcount + "Sort by:" + sortby + Environment.NewLine + "Sort direction:" + sortdirection + "Serial number:" + serialnumber + Environment.NewLine + "Line status:" + linestatus + "Model:" + model + Environment.NewLine + "Company list:" + companylist;
                    }

                    //Get the exception object details in serialized form
                    string innerEx = LogUtility.GetSerializedData(ex);

                    //Log the exception details
                    LogUtility.AddLogDetails(Convert.ToString(userName), methodName, LoggingConstants.MSG_METHOD_EXCEPTION, source, parameterSets, string.Empty, Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), innerEx);
                }

                // Rethrows the original exception with its stack trace after logging.
                throw;
            }

            // Returns the segment object, filled or left with its defaults as described where it
            // is created.
            return serviceOrder;
        }
    } //class ends
}//namespace ends
