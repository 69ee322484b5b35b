/*
 * Prepares the service-order segment grid for the scheduling calendar and handles its sorting.
 * When rows are bound, header cells get localized captions. Each data row is filled from the row
 * of dsServices.Tables[0] at the same data item index and gets client-side mouse handlers. When a
 * user may schedule, a hidden field carrying the row's keys is added for drag and drop. Sorting
 * toggles a stored direction and re-sorts through SortGridView. Both handlers log exceptions when
 * logging is enabled and then rethrow them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using eInfra.Logging;
public partial class _Default : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Events

    protected void gvSOS4_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Label lblSOS = new Label();
        String ClientDisplayStartTime = "";
        String ClientDisplayEndTime = "";
        System.Web.UI.WebControls.Image imgAlert = null;
        // Resource keys for the header captions, in column order; the header loop indexes this
        // array by cell position, so the grid is expected to have no more than three columns.
        string[] str = { "lblSOSegment", "lblEqup", "lblJob" };
        try
        {

            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int j = 0; j < e.Row.Cells.Count; j++)
                {
                    DataControlFieldHeaderCell cellIs = (DataControlFieldHeaderCell)e.Row.Cells[j];
                    e.Row.Cells[j].Text = GetGlobalResourceObject("_Default", str[j].ToString()) as string;
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {    
                // The session value must be present, and only the exact text "true" blocks
                // scheduling. When it blocks, lblSOS stays the empty Label created above, so an
                // empty work-order text reaches WOMenu later.
                if (Session["NOT_AUTH_TO_SCHEDULE"].ToString() != "true")
                {
                    ((Label)e.Row.Cells[0].Controls[1]).Attributes.Add("onmousedown", "javascript:reg4DD('" + e.Row.Cells[0].Controls[1].ClientID + "',event);");
                    lblSOS = ((Label)e.Row.FindControl("lblSOS2"));
                    // Single quotes in the resource text are escaped so they do not end the
                    // JavaScript string literal passed to BTT.
                    lblSOS.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_SelectWorkOrder_").ToString().Replace("'", "\\'") + "');");
                    lblSOS.Attributes.Add("onmouseout", "UnTip();");
                
                    HiddenField hid = new HiddenField();
                    // Data is read from dsServices by DataItemIndex, so the grid row order must
                    // match the table's row order. The value built here has the form
                    // "order:segment:line;", and the expired flag and hours are added below.
                    hid.Value = (dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString()) + ":" +
                                (dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString()) + ":" +
                                (dsServices.Tables[0].Rows[e.Row.DataItemIndex]["LineNumber"].ToString()) + ";";
                    
                    // Alert icon based on the promise date
                   String PromiseDateExpired = "0";
                   imgAlert = e.Row.FindControl("imgAlert") as Image;
                    if ((dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"] != System.DBNull.Value)) // statuses without default dates have no promise date
                    {
                    
                    // A promise date at or before the current time sets the flag to "1", whatever
                    // IsPromiseDateExpired returns for the icon's visibility.
                    if (Convert.ToDateTime(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"]) <= System.DateTime.Now)
                    {
                       PromiseDateExpired = "1";
                       imgAlert.Visible = IsPromiseDateExpired(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["PromiseDate"].ToString());
                       imgAlert.Attributes.Add("onmouseover", "BTT('" + GetGlobalResourceObject("_Default", "_PromiseDateExp_") + "');");
                       imgAlert.Attributes.Add("onmouseout", "UnTip()");
                    }
                    }
                    else if (imgAlert != null)
                    {
                       imgAlert.Visible = false;
                    }
                   
                    hid.Value = hid.Value + PromiseDateExpired + ',' + dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Scheduled_Hours"].ToString();
                    
                    // The hidden field's ID is derived from the draggable label's ID so client
                    // code can pair the two per row.
                    hid.ID = "hdn" + e.Row.Cells[0].Controls[1].ID.ToString();
                    e.Row.Cells[0].Controls.Add(hid);
                }
                Label lblEqup;
                Label lblJob;
                    lblEqup = ((Label)e.Row.FindControl("lblEqup"));
                    // Descriptions are HTML-encoded before display, and a database null shows as
                    // "0".
                    lblEqup.Text =(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["EquipmentDesc"] !=System.DBNull.Value )? HttpUtility.HtmlEncode(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["EquipmentDesc"].ToString()) :  "0";
                    lblJob = ((Label)e.Row.FindControl("lblJob"));
                    lblJob.Text = (dsServices.Tables[0].Rows[e.Row.DataItemIndex]["JobCodeDescription"]!=System.DBNull.Value)? HttpUtility.HtmlEncode(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["JobCodeDescription"].ToString()): "0" ;
                // Times are formatted with the en-US short date and short time pattern "g", so the
                // client receives the same layout whatever the server's culture is.
                ClientDisplayStartTime = Convert.ToDateTime(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["Start_Time"]).ToString("g", new System.Globalization.CultureInfo("en-US"));
                ClientDisplayEndTime = Convert.ToDateTime(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["End_Time"]).ToString("g", new System.Globalization.CultureInfo("en-US"));
                Label lblZoom = ((Label)e.Row.FindControl("lblZoom1"));
                // Every value embedded in the handler is JavaScript-string-encoded. The handler
                // returns false so the row's mousedown does not go on to its default browser
                // handling.
                e.Row.Attributes.Add("onmousedown", "javascript:ShowSOSOptions1(event,this,'" + HttpUtility.JavaScriptStringEncode(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Number"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(dsServices.Tables[0].Rows[e.Row.DataItemIndex]["ServiceOrder_Segment_Number"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(ClientDisplayStartTime) + "','" + HttpUtility.JavaScriptStringEncode(ClientDisplayEndTime) + "');WOMenu('" + HttpUtility.JavaScriptStringEncode(lblSOS.Text) + "');return false;");
            }
            // Only when the pager contains nested link controls are the first two wired to
            // clearDataBeforePageChange, whose return value decides whether paging proceeds.
            if (e.Row.RowType == DataControlRowType.Pager && e.Row.Cells[0].Controls[0].Controls[0].Controls.Count > 0)
            {
                (((LinkButton)(e.Row.Cells[0].Controls[0].Controls[0].Controls[0].Controls[0]))).Attributes.Add("onclick", "javascript:return clearDataBeforePageChange();");
                (((LinkButton)(e.Row.Cells[0].Controls[0].Controls[0].Controls[1].Controls[0]))).Attributes.Add("onclick", "javascript:return clearDataBeforePageChange();");
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string Source = className + ".gvSOS4_RowDataBound";
                string User = Convert.ToString(Session["CURRENT_USER"]);
                string Parameters = "Parameters - Username:" + User + Environment.NewLine;
                string SerializedParameters = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(User), Source, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), SerializedParameters);
            }
            // Rethrowing keeps the original exception and stack for the page's error handling
            // after logging.
            throw;
        }
    }

    protected void gvSOS4_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {
            string sortExpression = e.SortExpression;
            // The sort expression is stored in ViewState so it is still available on later
            // postbacks.
            this.ViewState["SortExpression"] = sortExpression;
            // The direction flips on every sort request. A grid currently marked ascending is
            // sorted descending, and any other state is sorted ascending.
            if (GridViewSortDirection == SortDirection.Ascending)
            {
                GridViewSortDirection = SortDirection.Descending;
                SortGridView(sortExpression, DESCENDING);
            }
            else
            {
                GridViewSortDirection = SortDirection.Ascending;
                SortGridView(sortExpression, ASCENDING);
            }
        }
        catch (Exception ex)
        {
            if (LogUtility.EnableExceptionLog)
            {
                string Source = className + ".gvSOS4_Sorting";
                string User = Convert.ToString(Session["CURRENT_USER"]);
                string Parameters = "Parameters - Username:" + User + Environment.NewLine;
                string SerializedParameters = LogUtility.GetSerializedData(ex);
                LogUtility.AddLogDetails(Convert.ToString(User), Source, LoggingConstants.MSG_METHOD_EXCEPTION, source, Parameters, "", Convert.ToString(ex.Message), Convert.ToString(ex.StackTrace), SerializedParameters);
            }
            throw;
        }


    }
    #endregion
}
