using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Pages through TotalCount records PageSize at a time: first, previous, next and last links and the range shown.
/// Pages are numbered from 1 and grouped in sections of ten.
/// </summary>
public partial class UserControls_GridPagingControl : UserControl
{
    private const int PagesPerSection = 10;

    protected LinkButton lnkFirst;
    protected LinkButton lnkPrevious;
    protected Label lblRecordsCount;
    protected LinkButton lnkNext;
    protected LinkButton lnkLast;

    /// <summary>Raised with the new page when a link is clicked.</summary>
    public EventHandler<PageChangedEventArgs> PageIndexChanged;

    public int CurrentPage
    {
        get { return ViewState["CurrentPage"] == null ? 1 : (int)ViewState["CurrentPage"]; }
        set { ViewState["CurrentPage"] = value; }
    }

    public int CurrentSection
    {
        get { return ViewState["CurrentSection"] == null ? 1 : (int)ViewState["CurrentSection"]; }
        set { ViewState["CurrentSection"] = value; }
    }

    public int PageSize
    {
        get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
        set { ViewState["PageSize"] = value; }
    }

    public int TotalCount
    {
        get { return ViewState["TotalCount"] == null ? 0 : (int)ViewState["TotalCount"]; }
        set { ViewState["TotalCount"] = value; }
    }

    private int PageCount
    {
        get { return Math.Max(1, (TotalCount + PageSize - 1) / PageSize); }
    }

    public void ResetPaging()
    {
        CurrentPage = 1;
        CurrentSection = 1;
    }

    protected void lnkFirst_Click(object sender, EventArgs e) { GoTo(1); }
    protected void lnkPrevious_Click(object sender, EventArgs e) { GoTo(CurrentPage - 1); }
    protected void lnkNext_Click(object sender, EventArgs e) { GoTo(CurrentPage + 1); }
    protected void lnkLast_Click(object sender, EventArgs e) { GoTo(PageCount); }

    private void GoTo(int page)
    {
        page = Math.Min(Math.Max(page, 1), PageCount);
        CurrentPage = page;
        CurrentSection = (page - 1) / PagesPerSection + 1;
        if (PageIndexChanged != null)
            PageIndexChanged(this, new PageChangedEventArgs(page));
    }
}

/// <summary>
/// The page a pager moves to (from 1).
/// </summary>
public class PageChangedEventArgs : EventArgs
{
    public PageChangedEventArgs(int newPageIndex)
    {
        NewPageIndex = newPageIndex;
    }

    public int NewPageIndex { get; private set; }
}
