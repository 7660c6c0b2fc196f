using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The report grid: a paged GridView with its columns generated from the bound DataTable, and
/// export, email and print controls above it. The page that holds it supplies the data and
/// handles its events.
/// </summary>
public class FTReportGridUC : UserControl
{
    protected GridView gvReport;
    protected ImageButton ibtnExport;
    protected Button btnEmail;
    protected PlaceHolder phPrint;

    public event EventHandler<GridViewPageEventArgs> gvPageEvent;
    public event EventHandler<GridViewRowEventArgs> gvRowEvent;
    public event EventHandler<ImageClickEventArgs> gvExportEvent;
    public event EventHandler<EventArgs> gvEmailEvent;

    /// <summary>
    /// Set by the page while it binds the grid for export.
    /// </summary>
    public bool ExcelClick { get; set; }

    public GridView ReportGrid
    {
        get { return gvReport; }
    }

    public bool EmailReport
    {
        set { btnEmail.Visible = value; }
    }

    public bool PrintReport
    {
        set { phPrint.Visible = value; }
    }

    public bool GridPaging
    {
        set { gvReport.AllowPaging = value; }
    }

    public int BorderWidth
    {
        set { gvReport.BorderWidth = value; }
    }

    /// <summary>
    /// Binds from page one. A null source binds an empty grid.
    /// </summary>
    public void BindReportGrid(DataTable dtSource)
    {
        ReportGridPageChange(dtSource, 0);
    }

    public void ReportGridPageChange(DataTable dtSource, int intPageIndex)
    {
        gvReport.PageIndex = intPageIndex;
        gvReport.DataSource = dtSource;
        gvReport.DataBind();
    }

    /// <summary>
    /// Sends the rendered grid as an Excel download named strName.xls, and nothing of the page after
    /// it.
    /// </summary>
    public void ExportReportGrid(StringWriter stringWrite, DataTable dtSource, string strName)
    {
        Response.Clear();
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("Content-Disposition", "attachment; filename=" + strName + ".xls");
        Response.Write(stringWrite.ToString());
        Response.Flush();
        Response.SuppressContent = true;
        Context.ApplicationInstance.CompleteRequest();
    }

    protected void gvReport_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (gvRowEvent != null)
        {
            gvRowEvent(this, e);
        }
    }

    protected void gvReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        if (gvPageEvent != null)
        {
            gvPageEvent(this, e);
        }
    }

    protected void ibtnExport_Click(object sender, ImageClickEventArgs e)
    {
        if (gvExportEvent != null)
        {
            gvExportEvent(this, e);
        }
    }

    protected void btnEmail_Click(object sender, EventArgs e)
    {
        if (gvEmailEvent != null)
        {
            gvEmailEvent(this, e);
        }
    }
}
