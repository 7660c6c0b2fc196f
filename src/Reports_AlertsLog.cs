/*
 * Shows the logged-in user's alerts log in a report grid user control and exports it. Page_Load
 * subscribes to the grid's page, row, export and email events and binds once on first load.
 * Refresh, paging and export each fetch the table again through BindAlertsLog, which picks one of
 * two business-layer queries by the configured alert engine. The row handler first records each
 * column's position from the header text. It then uses those positions to hide raw columns in
 * every row and to build a scrip description and a readable alert condition from each data row's
 * cell text.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT;
using FT.TradingBL;
using FT.GenericBL;

/// <summary>
/// Implements IRequiresSessionState, so ASP.NET gives each request read-write session state before
/// Page_Load reads the logged-in user through SessionManager.
/// </summary>
public class Reports_AlertsLog : FT.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region "Attributes"

    /// <summary>
    /// Column positions in the grid, each set by matching header text during the header pass of the
    /// row handler; -1 means the name was not seen. ASP.NET creates a new page object for every
    /// request, so these start at -1 again and are found anew on each bind. For example, if the
    /// header cell at index 0 reads "MarketSegmentID", iMktSegID becomes 0 and every later row of
    /// that bind reads or hides Cells[0].
    /// </summary>
    private int iMktSegID = -1;
    private int iStrategyType = -1;
    private int iDealerCode = -1;
    private int iProCli = -1;
    private int iClient = -1;
    private int iBaseToken = -1;
    private int iRemarks = -1;
    private int ipFiller2 = -1;
    private int ipFiller3 = -1;
    private int ipFiller4 = -1;
    private int ilFiller1 = -1;
    private int ilFiller2 = -1;
    private int ilFiller3 = -1;
    private int ilFiller4 = -1;
    private int inFiller1 = -1;
    private int inFiller2 = -1;
    private int inFiller3 = -1;
    private int inFiller4 = -1;
    private int iRecords = -1;
    private int iParam1 = -1;
    private int iOperator = -1;
    private int iParam2 = -1;
    private int iVal1 = -1;
    private int iMessageBox = -1;
    private int iGTC = -1;
    private int iTriggered = -1;
    private int iSetTime = -1;
    private int iLastModifiedTime = -1;
    private int iTriggeredTime = -1;
    private int iNoOfTimeTriggered = -1;
    private int iToken = -1;
    private int iAlertNumber = -1;
    private int iDaysUntilExpiration = -1;
    private int iDecimals = -1;
    private int iPriceFactor = -1;
    private int iCallPut = -1;
    private int iInstName = -1;
    private int iSymbol = -1;
    private int iSeries = -1;
    private int iExpDate = -1;
    private int iStkPrice = -1;
    private int iOptionType = -1;
    private int iCALevel = -1;
    private int iPrevOpen = -1;
    private int iPrevHigh = -1;
    private int iPrevLow = -1;
    private int iPrevClose = -1;
    private int iPrevVol = -1;
    private int iPrevVal = -1;
    private int iFiftyTwoWkHigh = -1;
    private int iFiftyTwoWkLow = -1;
    private int iPrevOpenInterest = -1;
    private int iSetTimeFormat = -1;
    private int iTriggeredTimeFormat = -1;
    private int iScripDesc = -1;
    private int iAlertCondition = -1;
    /// <summary>
    /// Found from the "PredefinedId" and "Condition" headers and hidden in every row type, the same
    /// as the positions above.
    /// </summary>
    private int _iPredefinedId = -1;
    private int _iCondition = -1;
    /// <summary>
    /// Assigned in Page_Load on every request, postbacks included, because BindAlertsLog reads its
    /// connection string and ids from it. If it is null when BindAlertsLog runs, the member access
    /// there throws, and that method logs the error and returns null.
    /// </summary>
    private User objUser = null;
    /// <summary>
    /// Set in Page_Load from the Utility device checks; being protected, they can also be read from
    /// the page markup.
    /// </summary>
    protected bool IsMobileRequest = false;
    protected bool IsTabletRequest = false;

    #endregion

    /// <summary>
    /// Receives the result of Utility.IncludeCSS for the "Grid" style set on every request; being
    /// protected, the markup can write it into the page.
    /// </summary>
    protected string strCSS = string.Empty;

    #region "Page Event"
    /// <summary>
    /// Runs on every request. The grid's events are subscribed again on each postback because
    /// delegates added in code are not kept between requests. Without these subscriptions, a pager
    /// click or export click on a postback would reach no handler on this page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any failure in setup or the first bind is logged here. The page then renders with an
        // empty grid.
        try
        {
            FTReportGridUC1.gvPageEvent += new EventHandler<GridViewPageEventArgs>(FTReportGridUC1_gvPageEvent);
            FTReportGridUC1.gvRowEvent += new EventHandler<GridViewRowEventArgs>(FTReportGridUC1_gvRowEvent);
            FTReportGridUC1.gvExportEvent += new EventHandler<System.Web.UI.ImageClickEventArgs>(FTReportGridUC1_gvExportEvent);
            FTReportGridUC1.gvEmailEvent += new EventHandler<EventArgs>(FTReportGridUC1_gvEmailEvent);
            // The user must be loaded before the first bind below, since BindAlertsLog reads its
            // connection string, ids and code.
            objUser = SessionManager.GetLoggedinUser;
            IsMobileRequest = Utility.IsMobileDevice();
            IsTabletRequest = Utility.IsTabletDevice();
            strCSS = Utility.IncludeCSS("Grid");
            // Mobile and tablet requests turn off the grid's email and print options; paging and
            // export are not changed here.
            if (IsMobileRequest || IsTabletRequest)
            {
                FTReportGridUC1.EmailReport = false;
                FTReportGridUC1.PrintReport = false;
            }
            // The grid is bound here only on the first request. On postbacks the refresh, paging
            // and export handlers rebind it, and each of them fetches the table anew.
            if (!Page.IsPostBack)
            {
                FTReportGridUC1.BindReportGrid(BindAlertsLog());
            }
        }
        catch (Exception ex)
        {
            // Every handler in this page logs under the same page name, with the method name as
            // the second argument to tell them apart.
            ErrorLog.WriteLog("AlertsLog.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    } 
    #endregion

    #region "BtnRefresh Click Event"
    /// <summary>
    /// Fetches the whole log again, so the grid shows alerts added since the last bind. This
    /// handler has no try block of its own; only the fetch inside BindAlertsLog catches and logs
    /// its own failures.
    /// </summary>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        FTReportGridUC1.BindReportGrid(BindAlertsLog());
    } 
    #endregion

    #region "FTReportGridUC_gvPageEvent"
    /// <summary>
    /// Raised by the grid's pager on a postback, after Page_Load has subscribed it again.
    /// </summary>
    private void FTReportGridUC1_gvPageEvent(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // The table is not cached between requests, so each page change runs the full
            // alerts-log query again. The grid then shows page e.NewPageIndex of that fresh
            // result, so if alerts were added or removed in between, the same index can list
            // different rows.
            FTReportGridUC1.ReportGridPageChange(BindAlertsLog(), e.NewPageIndex);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("AlertsLog.aspx", "FTReportGridUC1_gvPageEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    } 
    #endregion

    #region "FTReportGridUC_gvRowEvent"
    /// <summary>
    /// Called by the grid for each row it creates while binding: the header first, then the data
    /// rows, then the footer. That order puts the positions recorded on the header in place before
    /// any data row reads them. All three row types hide the same set of raw columns, because
    /// hiding a header cell without its data and footer cells would shift the remaining columns out
    /// of line.
    /// </summary>
    private void FTReportGridUC1_gvRowEvent(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Working values for one data row; they are filled only when the row is a data row and
            // are discarded after each call.
            string strSymbol = string.Empty;
            string strSeries = string.Empty;
            string strOptionType = string.Empty;
            string strExpDate = string.Empty;
            string strInstName = string.Empty;
            string strToken = "";
            string strStrikePrice = string.Empty;
            int iMktSegmentId;
            int iDecimalLocator = 0;
            // Names are compared exactly and case-sensitively against the header text, so a
            // renamed or re-cased column leaves its position field at -1.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // If a column name is missing from the table, its position stays -1. The hide code
                // below then throws on Cells[-1], and the catch logs it and stops the remaining
                // work for that row.
                for (int item = 0; item < e.Row.Cells.Count; item++)
                {
                    // The else-if chain lets each cell match at most one name. If two cells carry
                    // the same name, the later index wins because the loop overwrites the field.
                    if (e.Row.Cells[item].Text == "MarketSegmentID")
                    {
                        iMktSegID = item;
                    }
                    else if (e.Row.Cells[item].Text == "StrategyType")
                    {
                        iStrategyType = item;
                    }
                    else if (e.Row.Cells[item].Text == "DealerCode")
                    {
                        iDealerCode = item;
                    }
                    else if (e.Row.Cells[item].Text == "ProCli")
                    {
                        iProCli = item;
                    }
                    else if (e.Row.Cells[item].Text == "Client")
                    {
                        iClient = item;
                    }
                    else if (e.Row.Cells[item].Text == "BaseToken")
                    {
                        iBaseToken = item;
                    }
                    else if (e.Row.Cells[item].Text == "Remarks")
                    {
                        iRemarks = item;
                    }
                    else if (e.Row.Cells[item].Text == "pFiller2")
                    {
                        ipFiller2 = item;
                    }
                    else if (e.Row.Cells[item].Text == "pFiller3")
                    {
                        ipFiller3 = item;
                    }
                    else if (e.Row.Cells[item].Text == "pFiller4")
                    {
                        ipFiller4 = item;
                    }
                    else if (e.Row.Cells[item].Text == "lFiller1")
                    {
                        ilFiller1 = item;
                    }
                    else if (e.Row.Cells[item].Text == "lFiller2")
                    {
                        ilFiller2 = item;
                    }
                    else if (e.Row.Cells[item].Text == "lFiller3")
                    {
                        ilFiller3 = item;
                    }
                    else if (e.Row.Cells[item].Text == "lFiller4")
                    {
                        ilFiller4 = item;
                    }
                    else if (e.Row.Cells[item].Text == "nFiller1")
                    {
                        inFiller1 = item;
                    }
                    else if (e.Row.Cells[item].Text == "nFiller2")
                    {
                        inFiller2 = item;
                    }
                    else if (e.Row.Cells[item].Text == "nFiller3")
                    {
                        inFiller3 = item;
                    }
                    else if (e.Row.Cells[item].Text == "nFiller4")
                    {
                        inFiller4 = item;
                    }
                    else if (e.Row.Cells[item].Text == "Records")
                    {
                        iRecords = item;
                    }
                    else if (e.Row.Cells[item].Text == "Param1")
                    {
                        iParam1 = item;
                    }
                    else if (e.Row.Cells[item].Text == "Operator")
                    {
                        iOperator = item;
                    }
                    else if (e.Row.Cells[item].Text == "Param2")
                    {
                        iParam2 = item;
                    }
                    else if (e.Row.Cells[item].Text == "Val1")
                    {
                        iVal1 = item;
                    }
                    else if (e.Row.Cells[item].Text == "MessageBox")
                    {
                        iMessageBox = item;
                    }
                    else if (e.Row.Cells[item].Text == "GTC")
                    {
                        iGTC = item;
                    }
                    else if (e.Row.Cells[item].Text == "Triggered")
                    {
                        iTriggered = item;
                    }
                    else if (e.Row.Cells[item].Text == "SetTime")
                    {
                        iSetTime = item;
                    }
                    else if (e.Row.Cells[item].Text == "LastModifiedTime")
                    {
                        iLastModifiedTime = item;
                    }
                    else if (e.Row.Cells[item].Text == "TriggeredTime")
                    {
                        iTriggeredTime = item;
                    }
                    else if (e.Row.Cells[item].Text == "NoOfTimeTriggered")
                    {
                        iNoOfTimeTriggered = item;
                    }
                    else if (e.Row.Cells[item].Text == "Token")
                    {
                        iToken = item;
                    }
                    else if (e.Row.Cells[item].Text == "AlertNumber")
                    {
                        iAlertNumber = item;
                    }
                    else if (e.Row.Cells[item].Text == "DaysUntilExpiration")
                    {
                        iDaysUntilExpiration = item;
                    }
                    else if (e.Row.Cells[item].Text == "Decimals")
                    {
                        iDecimals = item;
                    }
                    else if (e.Row.Cells[item].Text == "PriceFactor")
                    {
                        iPriceFactor = item;
                    }
                    else if (e.Row.Cells[item].Text == "CallPut")
                    {
                        iCallPut = item;
                    }
                    else if (e.Row.Cells[item].Text == "InstrumentName")
                    {
                        iInstName = item;
                    }
                    else if (e.Row.Cells[item].Text == "Symbol")
                    {
                        iSymbol = item;
                    }
                    else if (e.Row.Cells[item].Text == "Series")
                    {
                        iSeries = item;
                    }
                    else if (e.Row.Cells[item].Text == "ExpDate")
                    {
                        iExpDate = item;
                    }
                    else if (e.Row.Cells[item].Text == "StrikePrice")
                    {
                        iStkPrice = item;
                    }
                    else if (e.Row.Cells[item].Text == "OptionType")
                    {
                        iOptionType = item;
                    }
                    else if (e.Row.Cells[item].Text == "CALevel")
                    {
                        iCALevel = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevOpen")
                    {
                        iPrevOpen = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevHigh")
                    {
                        iPrevHigh = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevLow")
                    {
                        iPrevLow = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevClose")
                    {
                        iPrevClose = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevVolume")
                    {
                        iPrevVol = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevVal")
                    {
                        iPrevVal = item;
                    }
                    else if (e.Row.Cells[item].Text == "FiftyTwoWkHigh")
                    {
                        iFiftyTwoWkHigh = item;
                    }
                    else if (e.Row.Cells[item].Text == "FiftyTwoWkLow")
                    {
                        iFiftyTwoWkLow = item;
                    }
                    else if (e.Row.Cells[item].Text == "PrevOpenInterest")
                    {
                        iPrevOpenInterest = item;
                    }
                    else if (e.Row.Cells[item].Text == "Set Time")
                    {
                        iSetTimeFormat = item;
                    }
                    else if (e.Row.Cells[item].Text == "Triggered Time")
                    {
                        iTriggeredTimeFormat = item;
                    }
                    else if (e.Row.Cells[item].Text == "Scrip Description")
                    {
                        // This position is where the data-row pass writes the formatted scrip
                        // description. It is not in any hide list, so the column stays visible.
                        iScripDesc = item;
                    }
                    else if (e.Row.Cells[item].Text == "Alert Condition")
                    {
                        // This position receives the text built by FormAlertCondition for each
                        // data row, and like the scrip description it is never hidden.
                        iAlertCondition = item;
                    }
                    else if (e.Row.Cells[item].Text == "PredefinedId")
                    {
                        _iPredefinedId = item;
                    }
                    else if (e.Row.Cells[item].Text == "Condition")
                    {
                        _iCondition = item;
                    }

                    // Translation comes after the name checks because once the text is replaced by
                    // its culture-specific name, it no longer matches the names above.
                    e.Row.Cells[item].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[item].Text);
                }
                // Outside export, cells get display:none, so they are still written to the HTML
                // but the browser does not show them. During export the else branch sets Visible
                // to false, which keeps the cells out of the rendered markup, so the exported grid
                // carries no hidden columns.
                if (!FTReportGridUC1.ExcelClick)
                {
                    e.Row.Cells[iMktSegID].Style.Add("display", "none");
                    e.Row.Cells[iStrategyType].Style.Add("display", "none");
                    e.Row.Cells[iDealerCode].Style.Add("display", "none");
                    e.Row.Cells[iProCli].Style.Add("display", "none");
                    e.Row.Cells[iClient].Style.Add("display", "none");
                    e.Row.Cells[iBaseToken].Style.Add("display", "none");
                    e.Row.Cells[ipFiller2].Style.Add("display", "none");
                    e.Row.Cells[ipFiller3].Style.Add("display", "none");
                    e.Row.Cells[ipFiller4].Style.Add("display", "none");
                    e.Row.Cells[ilFiller1].Style.Add("display", "none");
                    e.Row.Cells[ilFiller2].Style.Add("display", "none");
                    e.Row.Cells[ilFiller3].Style.Add("display", "none");
                    e.Row.Cells[ilFiller4].Style.Add("display", "none");
                    e.Row.Cells[inFiller1].Style.Add("display", "none");
                    e.Row.Cells[inFiller2].Style.Add("display", "none");
                    e.Row.Cells[inFiller3].Style.Add("display", "none");
                    e.Row.Cells[inFiller4].Style.Add("display", "none");
                    e.Row.Cells[iRecords].Style.Add("display", "none");
                    e.Row.Cells[iParam1].Style.Add("display", "none");
                    e.Row.Cells[iOperator].Style.Add("display", "none");
                    e.Row.Cells[iParam2].Style.Add("display", "none");
                    e.Row.Cells[iVal1].Style.Add("display", "none");
                    e.Row.Cells[iMessageBox].Style.Add("display", "none");
                    e.Row.Cells[iGTC].Style.Add("display", "none");
                    e.Row.Cells[iTriggered].Style.Add("display", "none");
                    e.Row.Cells[iSetTime].Style.Add("display", "none");
                    e.Row.Cells[iLastModifiedTime].Style.Add("display", "none");
                    e.Row.Cells[iTriggeredTime].Style.Add("display", "none");
                    e.Row.Cells[iNoOfTimeTriggered].Style.Add("display", "none");
                    e.Row.Cells[iToken].Style.Add("display", "none");
                    e.Row.Cells[iAlertNumber].Style.Add("display", "none");
                    e.Row.Cells[iDaysUntilExpiration].Style.Add("display", "none");
                    e.Row.Cells[iDecimals].Style.Add("display", "none");
                    e.Row.Cells[iPriceFactor].Style.Add("display", "none");
                    e.Row.Cells[iCallPut].Style.Add("display", "none");
                    e.Row.Cells[iInstName].Style.Add("display", "none");
                    e.Row.Cells[iSymbol].Style.Add("display", "none");
                    e.Row.Cells[iSeries].Style.Add("display", "none");
                    e.Row.Cells[iExpDate].Style.Add("display", "none");
                    e.Row.Cells[iStkPrice].Style.Add("display", "none");
                    e.Row.Cells[iOptionType].Style.Add("display", "none");
                    e.Row.Cells[iCALevel].Style.Add("display", "none");
                    e.Row.Cells[iPrevOpen].Style.Add("display", "none");
                    e.Row.Cells[iPrevHigh].Style.Add("display", "none");
                    e.Row.Cells[iPrevLow].Style.Add("display", "none");
                    e.Row.Cells[iPrevClose].Style.Add("display", "none");
                    e.Row.Cells[iPrevVol].Style.Add("display", "none");
                    e.Row.Cells[iPrevVal].Style.Add("display", "none");
                    e.Row.Cells[iFiftyTwoWkHigh].Style.Add("display", "none");
                    e.Row.Cells[iFiftyTwoWkLow].Style.Add("display", "none");
                    e.Row.Cells[iPrevOpenInterest].Style.Add("display", "none");
                    e.Row.Cells[_iPredefinedId].Style.Add("display", "none");
                    e.Row.Cells[_iCondition].Style.Add("display", "none");
                }
                else
                {
                    // Holds the same column list as the display:none branch. A column added to one
                    // list must also go into the other and into the data and footer blocks, or the
                    // rows will no longer line up.
                    e.Row.Cells[iMktSegID].Visible = false;
                    e.Row.Cells[iStrategyType].Visible = false;
                    e.Row.Cells[iDealerCode].Visible = false;
                    e.Row.Cells[iProCli].Visible = false;
                    e.Row.Cells[iClient].Visible = false;
                    e.Row.Cells[iBaseToken].Visible = false;
                    e.Row.Cells[ipFiller2].Visible = false;
                    e.Row.Cells[ipFiller3].Visible = false;
                    e.Row.Cells[ipFiller4].Visible = false;
                    e.Row.Cells[ilFiller1].Visible = false;
                    e.Row.Cells[ilFiller2].Visible = false;
                    e.Row.Cells[ilFiller3].Visible = false;
                    e.Row.Cells[ilFiller4].Visible = false;
                    e.Row.Cells[inFiller1].Visible = false;
                    e.Row.Cells[inFiller2].Visible = false;
                    e.Row.Cells[inFiller3].Visible = false;
                    e.Row.Cells[inFiller4].Visible = false;
                    e.Row.Cells[iRecords].Visible = false;
                    e.Row.Cells[iParam1].Visible = false;
                    e.Row.Cells[iOperator].Visible = false;
                    e.Row.Cells[iParam2].Visible = false;
                    e.Row.Cells[iVal1].Visible = false;
                    e.Row.Cells[iMessageBox].Visible = false;
                    e.Row.Cells[iGTC].Visible = false;
                    e.Row.Cells[iTriggered].Visible = false;
                    e.Row.Cells[iSetTime].Visible = false;
                    e.Row.Cells[iLastModifiedTime].Visible = false;
                    e.Row.Cells[iTriggeredTime].Visible = false;
                    e.Row.Cells[iNoOfTimeTriggered].Visible = false;
                    e.Row.Cells[iToken].Visible = false;
                    e.Row.Cells[iAlertNumber].Visible = false;
                    e.Row.Cells[iDaysUntilExpiration].Visible = false;
                    e.Row.Cells[iDecimals].Visible = false;
                    e.Row.Cells[iPriceFactor].Visible = false;
                    e.Row.Cells[iCallPut].Visible = false;
                    e.Row.Cells[iInstName].Visible = false;
                    e.Row.Cells[iSymbol].Visible = false;
                    e.Row.Cells[iSeries].Visible = false;
                    e.Row.Cells[iExpDate].Visible = false;
                    e.Row.Cells[iStkPrice].Visible = false;
                    e.Row.Cells[iOptionType].Visible = false;
                    e.Row.Cells[iCALevel].Visible = false;
                    e.Row.Cells[iPrevOpen].Visible = false;
                    e.Row.Cells[iPrevHigh].Visible = false;
                    e.Row.Cells[iPrevLow].Visible = false;
                    e.Row.Cells[iPrevClose].Visible = false;
                    e.Row.Cells[iPrevVol].Visible = false;
                    e.Row.Cells[iPrevVal].Visible = false;
                    e.Row.Cells[iFiftyTwoWkHigh].Visible = false;
                    e.Row.Cells[iFiftyTwoWkLow].Visible = false;
                    e.Row.Cells[iPrevOpenInterest].Visible = false;
                    e.Row.Cells[_iPredefinedId].Visible = false;
                    e.Row.Cells[_iCondition].Visible = false;
                }
            }
            // Data rows read their values back from the rendered cell text, not from the
            // DataTable. Empty values therefore arrive as the "&nbsp;" that GridView writes for
            // blank cells.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The segment id, decimals and token must parse as integers. A blank or
                // non-numeric cell throws here, and the catch logs it and leaves that row's
                // description and condition cells unfilled.
                iMktSegmentId = Convert.ToInt32(e.Row.Cells[iMktSegID].Text.Trim());
                // Symbol and series are only trimmed; unlike the expiry below, a blank value is
                // passed on as whatever text the cell holds.
                strSymbol = e.Row.Cells[iSymbol].Text.Trim();
                strSeries = e.Row.Cells[iSeries].Text.Trim();
                // The expiry text is upper-cased and has its spaces removed before use. A blank or
                // "&nbsp;" expiry becomes "0", so FormatScripDesc always gets a value and never
                // the HTML entity.
                strExpDate = e.Row.Cells[iExpDate].Text.Trim().ToUpper().Replace(" ", "");

                if (strExpDate == "&NBSP;" || strExpDate == "")
                {
                    strExpDate = "0";
                }

                // The strike price goes to the Scrip as raw cell text without trimming. Decimals
                // and, further down, the token must parse as integers.
                strStrikePrice = e.Row.Cells[iStkPrice].Text;
                iDecimalLocator = Convert.ToInt32(e.Row.Cells[iDecimals].Text);
                strOptionType = e.Row.Cells[iOptionType].Text.Trim();
                strInstName = e.Row.Cells[iInstName].Text.Trim();
                strToken = e.Row.Cells[iToken].Text.Trim();

                // The Scrip is built only to produce the display text through FormatScripDesc;
                // nothing else in this handler reads it.
                Scrip scrip = new Scrip();
                // The table holds a mapped segment id, which is converted back to the normal id
                // here. The same conversion is repeated for FormAlertCondition, whose segment
                // checks compare against eMarketSegment values, so both must see the converted id.
                scrip.MarketSegmentId = CommonMethods.ConvertFromMappedSegmentIdToNormal(iMktSegmentId);
                scrip.TokenNo = Convert.ToInt32(strToken);
                scrip.InstrumentName = strInstName;
                scrip.Symbol = strSymbol;
                scrip.Series = strSeries;
                scrip.ExpiryDate = strExpDate;
                scrip.StrikePrice = strStrikePrice;
                scrip.OptionType = strOptionType;
                // The Scrip takes the decimal locator as text, while FormAlertCondition below
                // receives the same value as an int.
                scrip.DecimalLocator = iDecimalLocator.ToString();
                // This overwrites whatever the Scrip Description column held in the table with the
                // formatted description.
                e.Row.Cells[iScripDesc].Text = CommonMethods.FormatScripDesc(scrip);

                // The three code cells and the value cell are passed as raw text.
                // FormAlertCondition parses them itself and returns an empty string on any
                // failure, so a bad code blanks only this cell and the rest of the handler still
                // runs for the row.
                e.Row.Cells[iAlertCondition].Text = FormAlertCondition(e.Row.Cells[iParam1].Text,
                                                                     e.Row.Cells[iOperator].Text,
                                                                     e.Row.Cells[iParam2].Text,
                                                                     e.Row.Cells[iVal1].Text,
                                                                     CommonMethods.ConvertFromMappedSegmentIdToNormal(iMktSegmentId),
                                                                     iDecimalLocator);

                // Hiding runs after the reads above. If one of those reads throws, the catch also
                // skips this step, so the raw columns of that one row stay shown.
                if (!FTReportGridUC1.ExcelClick)
                {
                    e.Row.Cells[iMktSegID].Style.Add("display", "none");
                    e.Row.Cells[iStrategyType].Style.Add("display", "none");
                    e.Row.Cells[iDealerCode].Style.Add("display", "none");
                    e.Row.Cells[iProCli].Style.Add("display", "none");
                    e.Row.Cells[iClient].Style.Add("display", "none");
                    e.Row.Cells[iBaseToken].Style.Add("display", "none");
                    e.Row.Cells[ipFiller2].Style.Add("display", "none");
                    e.Row.Cells[ipFiller3].Style.Add("display", "none");
                    e.Row.Cells[ipFiller4].Style.Add("display", "none");
                    e.Row.Cells[ilFiller1].Style.Add("display", "none");
                    e.Row.Cells[ilFiller2].Style.Add("display", "none");
                    e.Row.Cells[ilFiller3].Style.Add("display", "none");
                    e.Row.Cells[ilFiller4].Style.Add("display", "none");
                    e.Row.Cells[inFiller1].Style.Add("display", "none");
                    e.Row.Cells[inFiller2].Style.Add("display", "none");
                    e.Row.Cells[inFiller3].Style.Add("display", "none");
                    e.Row.Cells[inFiller4].Style.Add("display", "none");
                    e.Row.Cells[iRecords].Style.Add("display", "none");
                    e.Row.Cells[iParam1].Style.Add("display", "none");
                    e.Row.Cells[iOperator].Style.Add("display", "none");
                    e.Row.Cells[iParam2].Style.Add("display", "none");
                    e.Row.Cells[iVal1].Style.Add("display", "none");
                    e.Row.Cells[iMessageBox].Style.Add("display", "none");
                    e.Row.Cells[iGTC].Style.Add("display", "none");
                    e.Row.Cells[iTriggered].Style.Add("display", "none");
                    e.Row.Cells[iSetTime].Style.Add("display", "none");
                    e.Row.Cells[iLastModifiedTime].Style.Add("display", "none");
                    e.Row.Cells[iTriggeredTime].Style.Add("display", "none");
                    e.Row.Cells[iNoOfTimeTriggered].Style.Add("display", "none");
                    e.Row.Cells[iToken].Style.Add("display", "none");
                    e.Row.Cells[iAlertNumber].Style.Add("display", "none");
                    e.Row.Cells[iDaysUntilExpiration].Style.Add("display", "none");
                    e.Row.Cells[iDecimals].Style.Add("display", "none");
                    e.Row.Cells[iPriceFactor].Style.Add("display", "none");
                    e.Row.Cells[iCallPut].Style.Add("display", "none");
                    e.Row.Cells[iInstName].Style.Add("display", "none");
                    e.Row.Cells[iSymbol].Style.Add("display", "none");
                    e.Row.Cells[iSeries].Style.Add("display", "none");
                    e.Row.Cells[iExpDate].Style.Add("display", "none");
                    e.Row.Cells[iStkPrice].Style.Add("display", "none");
                    e.Row.Cells[iOptionType].Style.Add("display", "none");
                    e.Row.Cells[iCALevel].Style.Add("display", "none");
                    e.Row.Cells[iPrevOpen].Style.Add("display", "none");
                    e.Row.Cells[iPrevHigh].Style.Add("display", "none");
                    e.Row.Cells[iPrevLow].Style.Add("display", "none");
                    e.Row.Cells[iPrevClose].Style.Add("display", "none");
                    e.Row.Cells[iPrevVol].Style.Add("display", "none");
                    e.Row.Cells[iPrevVal].Style.Add("display", "none");
                    e.Row.Cells[iFiftyTwoWkHigh].Style.Add("display", "none");
                    e.Row.Cells[iFiftyTwoWkLow].Style.Add("display", "none");
                    e.Row.Cells[iPrevOpenInterest].Style.Add("display", "none");
                    e.Row.Cells[_iPredefinedId].Style.Add("display", "none");
                    e.Row.Cells[_iCondition].Style.Add("display", "none");
                }
                else
                {
                    e.Row.Cells[iMktSegID].Visible = false;
                    e.Row.Cells[iStrategyType].Visible = false;
                    e.Row.Cells[iDealerCode].Visible = false;
                    e.Row.Cells[iProCli].Visible = false;
                    e.Row.Cells[iClient].Visible = false;
                    e.Row.Cells[iBaseToken].Visible = false;
                    e.Row.Cells[ipFiller2].Visible = false;
                    e.Row.Cells[ipFiller3].Visible = false;
                    e.Row.Cells[ipFiller4].Visible = false;
                    e.Row.Cells[ilFiller1].Visible = false;
                    e.Row.Cells[ilFiller2].Visible = false;
                    e.Row.Cells[ilFiller3].Visible = false;
                    e.Row.Cells[ilFiller4].Visible = false;
                    e.Row.Cells[inFiller1].Visible = false;
                    e.Row.Cells[inFiller2].Visible = false;
                    e.Row.Cells[inFiller3].Visible = false;
                    e.Row.Cells[inFiller4].Visible = false;
                    e.Row.Cells[iRecords].Visible = false;
                    e.Row.Cells[iParam1].Visible = false;
                    e.Row.Cells[iOperator].Visible = false;
                    e.Row.Cells[iParam2].Visible = false;
                    e.Row.Cells[iVal1].Visible = false;
                    e.Row.Cells[iMessageBox].Visible = false;
                    e.Row.Cells[iGTC].Visible = false;
                    e.Row.Cells[iTriggered].Visible = false;
                    e.Row.Cells[iSetTime].Visible = false;
                    e.Row.Cells[iLastModifiedTime].Visible = false;
                    e.Row.Cells[iTriggeredTime].Visible = false;
                    e.Row.Cells[iNoOfTimeTriggered].Visible = false;
                    e.Row.Cells[iToken].Visible = false;
                    e.Row.Cells[iAlertNumber].Visible = false;
                    e.Row.Cells[iDaysUntilExpiration].Visible = false;
                    e.Row.Cells[iDecimals].Visible = false;
                    e.Row.Cells[iPriceFactor].Visible = false;
                    e.Row.Cells[iCallPut].Visible = false;
                    e.Row.Cells[iInstName].Visible = false;
                    e.Row.Cells[iSymbol].Visible = false;
                    e.Row.Cells[iSeries].Visible = false;
                    e.Row.Cells[iExpDate].Visible = false;
                    e.Row.Cells[iStkPrice].Visible = false;
                    e.Row.Cells[iOptionType].Visible = false;
                    e.Row.Cells[iCALevel].Visible = false;
                    e.Row.Cells[iPrevOpen].Visible = false;
                    e.Row.Cells[iPrevHigh].Visible = false;
                    e.Row.Cells[iPrevLow].Visible = false;
                    e.Row.Cells[iPrevClose].Visible = false;
                    e.Row.Cells[iPrevVol].Visible = false;
                    e.Row.Cells[iPrevVal].Visible = false;
                    e.Row.Cells[iFiftyTwoWkHigh].Visible = false;
                    e.Row.Cells[iFiftyTwoWkLow].Visible = false;
                    e.Row.Cells[iPrevOpenInterest].Visible = false;
                    e.Row.Cells[_iPredefinedId].Visible = false;
                    e.Row.Cells[_iCondition].Visible = false;
                }
            }
            // The footer has one cell per column too, so it gets the same hiding; without it the
            // footer would be wider than the rows above it.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                if (!FTReportGridUC1.ExcelClick)
                {
                    e.Row.Cells[iMktSegID].Style.Add("display", "none");
                    e.Row.Cells[iStrategyType].Style.Add("display", "none");
                    e.Row.Cells[iDealerCode].Style.Add("display", "none");
                    e.Row.Cells[iProCli].Style.Add("display", "none");
                    e.Row.Cells[iClient].Style.Add("display", "none");
                    e.Row.Cells[iBaseToken].Style.Add("display", "none");
                    e.Row.Cells[ipFiller2].Style.Add("display", "none");
                    e.Row.Cells[ipFiller3].Style.Add("display", "none");
                    e.Row.Cells[ipFiller4].Style.Add("display", "none");
                    e.Row.Cells[ilFiller1].Style.Add("display", "none");
                    e.Row.Cells[ilFiller2].Style.Add("display", "none");
                    e.Row.Cells[ilFiller3].Style.Add("display", "none");
                    e.Row.Cells[ilFiller4].Style.Add("display", "none");
                    e.Row.Cells[inFiller1].Style.Add("display", "none");
                    e.Row.Cells[inFiller2].Style.Add("display", "none");
                    e.Row.Cells[inFiller3].Style.Add("display", "none");
                    e.Row.Cells[inFiller4].Style.Add("display", "none");
                    e.Row.Cells[iRecords].Style.Add("display", "none");
                    e.Row.Cells[iParam1].Style.Add("display", "none");
                    e.Row.Cells[iOperator].Style.Add("display", "none");
                    e.Row.Cells[iParam2].Style.Add("display", "none");
                    e.Row.Cells[iVal1].Style.Add("display", "none");
                    e.Row.Cells[iMessageBox].Style.Add("display", "none");
                    e.Row.Cells[iGTC].Style.Add("display", "none");
                    e.Row.Cells[iTriggered].Style.Add("display", "none");
                    e.Row.Cells[iSetTime].Style.Add("display", "none");
                    e.Row.Cells[iLastModifiedTime].Style.Add("display", "none");
                    e.Row.Cells[iTriggeredTime].Style.Add("display", "none");
                    e.Row.Cells[iNoOfTimeTriggered].Style.Add("display", "none");
                    e.Row.Cells[iToken].Style.Add("display", "none");
                    e.Row.Cells[iAlertNumber].Style.Add("display", "none");
                    e.Row.Cells[iDaysUntilExpiration].Style.Add("display", "none");
                    e.Row.Cells[iDecimals].Style.Add("display", "none");
                    e.Row.Cells[iPriceFactor].Style.Add("display", "none");
                    e.Row.Cells[iCallPut].Style.Add("display", "none");
                    e.Row.Cells[iInstName].Style.Add("display", "none");
                    e.Row.Cells[iSymbol].Style.Add("display", "none");
                    e.Row.Cells[iSeries].Style.Add("display", "none");
                    e.Row.Cells[iExpDate].Style.Add("display", "none");
                    e.Row.Cells[iStkPrice].Style.Add("display", "none");
                    e.Row.Cells[iOptionType].Style.Add("display", "none");
                    e.Row.Cells[iCALevel].Style.Add("display", "none");
                    e.Row.Cells[iPrevOpen].Style.Add("display", "none");
                    e.Row.Cells[iPrevHigh].Style.Add("display", "none");
                    e.Row.Cells[iPrevLow].Style.Add("display", "none");
                    e.Row.Cells[iPrevClose].Style.Add("display", "none");
                    e.Row.Cells[iPrevVol].Style.Add("display", "none");
                    e.Row.Cells[iPrevVal].Style.Add("display", "none");
                    e.Row.Cells[iFiftyTwoWkHigh].Style.Add("display", "none");
                    e.Row.Cells[iFiftyTwoWkLow].Style.Add("display", "none");
                    e.Row.Cells[iPrevOpenInterest].Style.Add("display", "none");
                    e.Row.Cells[_iPredefinedId].Style.Add("display", "none");
                    e.Row.Cells[_iCondition].Style.Add("display", "none");
                }
                else
                {
                    e.Row.Cells[iMktSegID].Visible = false;
                    e.Row.Cells[iStrategyType].Visible = false;
                    e.Row.Cells[iDealerCode].Visible = false;
                    e.Row.Cells[iProCli].Visible = false;
                    e.Row.Cells[iClient].Visible = false;
                    e.Row.Cells[iBaseToken].Visible = false;
                    e.Row.Cells[ipFiller2].Visible = false;
                    e.Row.Cells[ipFiller3].Visible = false;
                    e.Row.Cells[ipFiller4].Visible = false;
                    e.Row.Cells[ilFiller1].Visible = false;
                    e.Row.Cells[ilFiller2].Visible = false;
                    e.Row.Cells[ilFiller3].Visible = false;
                    e.Row.Cells[ilFiller4].Visible = false;
                    e.Row.Cells[inFiller1].Visible = false;
                    e.Row.Cells[inFiller2].Visible = false;
                    e.Row.Cells[inFiller3].Visible = false;
                    e.Row.Cells[inFiller4].Visible = false;
                    e.Row.Cells[iRecords].Visible = false;
                    e.Row.Cells[iParam1].Visible = false;
                    e.Row.Cells[iOperator].Visible = false;
                    e.Row.Cells[iParam2].Visible = false;
                    e.Row.Cells[iVal1].Visible = false;
                    e.Row.Cells[iMessageBox].Visible = false;
                    e.Row.Cells[iGTC].Visible = false;
                    e.Row.Cells[iTriggered].Visible = false;
                    e.Row.Cells[iSetTime].Visible = false;
                    e.Row.Cells[iLastModifiedTime].Visible = false;
                    e.Row.Cells[iTriggeredTime].Visible = false;
                    e.Row.Cells[iNoOfTimeTriggered].Visible = false;
                    e.Row.Cells[iToken].Visible = false;
                    e.Row.Cells[iAlertNumber].Visible = false;
                    e.Row.Cells[iDaysUntilExpiration].Visible = false;
                    e.Row.Cells[iDecimals].Visible = false;
                    e.Row.Cells[iPriceFactor].Visible = false;
                    e.Row.Cells[iCallPut].Visible = false;
                    e.Row.Cells[iInstName].Visible = false;
                    e.Row.Cells[iSymbol].Visible = false;
                    e.Row.Cells[iSeries].Visible = false;
                    e.Row.Cells[iExpDate].Visible = false;
                    e.Row.Cells[iStkPrice].Visible = false;
                    e.Row.Cells[iOptionType].Visible = false;
                    e.Row.Cells[iCALevel].Visible = false;
                    e.Row.Cells[iPrevOpen].Visible = false;
                    e.Row.Cells[iPrevHigh].Visible = false;
                    e.Row.Cells[iPrevLow].Visible = false;
                    e.Row.Cells[iPrevClose].Visible = false;
                    e.Row.Cells[iPrevVol].Visible = false;
                    e.Row.Cells[iPrevVal].Visible = false;
                    e.Row.Cells[iFiftyTwoWkHigh].Visible = false;
                    e.Row.Cells[iFiftyTwoWkLow].Visible = false;
                    e.Row.Cells[iPrevOpenInterest].Visible = false;
                    e.Row.Cells[_iPredefinedId].Visible = false;
                    e.Row.Cells[_iCondition].Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            // One catch covers all three row types. An exception ends the work on the current row
            // only, and the grid calls this handler again for the next row.
            ErrorLog.WriteLog("AlertsLog.aspx", "FTReportGridUC1_gvRowEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion

    #region "FTReportGridUC1_gvExportEvent"
    /// <summary>
    /// Rebinds the whole log in export mode, renders the grid to an HTML string and hands that
    /// string and the table to the grid's exporter. The grid properties must be set before the
    /// bind, because the row handler reads them while the rows are created.
    /// </summary>
    private void FTReportGridUC1_gvExportEvent(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        try
        {
            // Paging is off during this bind so that every row is rendered into the export, not
            // just the current page.
            FTReportGridUC1.GridPaging = false;
            // The row handler checks this flag on every row to choose Visible=false over
            // display:none, so hidden columns are left out of the rendered HTML.
            FTReportGridUC1.ExcelClick = true;
            // Set before rendering so the table markup written below carries a border width of 1.
            FTReportGridUC1.BorderWidth = 1;

            // The same table is bound to the grid and passed to ExportReportGrid, so the rendered
            // HTML and the table hold the same rows.
            DataTable dtCSV = BindAlertsLog();
            FTReportGridUC1.BindReportGrid(dtCSV);

            StringWriter stringWrite = new StringWriter();
            HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
            // Rendering a control outside the page's own render pass would fail the base
            // server-form check; the empty VerifyRenderingInServerForm override below allows it.
            FTReportGridUC1.ReportGrid.RenderControl(htmlWrite);
            // Paging is turned back on only after the HTML has been captured, so the export keeps
            // all rows.
            FTReportGridUC1.GridPaging = true;
            // Receives the rendered HTML in the StringWriter, the same DataTable and the label
            // "AlertsLog".
            FTReportGridUC1.ExportReportGrid(stringWrite, dtCSV, "AlertsLog");
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("AlertsLog.aspx", "FTReportGridUC1_gvExportEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion

    /// <summary>
    /// Controls declared in the page markup; ASP.NET assigns these fields by control ID when it
    /// builds the page.
    /// </summary>
    protected UserControls_PopupHeader PopupHeader1;
    protected FTWebControl.FTWebButton btnRefresh;
    protected FTReportGridUC FTReportGridUC1;
    protected System.Web.UI.HtmlControls.HtmlForm frmAlertsLog;

    #region VerifyRenderingInServerForm

    /// <summary>
    /// Left empty so that the RenderControl call in the export handler does not throw the base
    /// check that requires server controls to render inside a runat=server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    #endregion

    #region "FTReportGridUC1_gvEmailEvent"
    private void FTReportGridUC1_gvEmailEvent(object sender, EventArgs e)
    {
    }
    #endregion

    /// <summary>
    /// Casts the request's profile object to DefaultProfile; the cast throws InvalidCastException
    /// if the configured profile is of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    /// <summary>
    /// Casts the running application object to the global_asax class; like Profile, it throws if
    /// the instance is of another type.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    #region "BindAlertsLog"

    /// <summary>
    /// Returns the alerts log for the logged-in user, or null if the query or the user lookup
    /// throws; callers pass that result straight to the grid. Both queries take the user's
    /// OMConString, user id, group id and user code in the same order, so switching engines changes
    /// only the method called.
    /// </summary>
    private DataTable BindAlertsLog()
    {
        DataTable dtAlertsLog = null;
        try
        {
            // Only the engine setting equal to eAlertEngine.TSM_BL_Stack uses GetAlertsLog; any
            // other configured value falls through to GetNesperAlertsLog.
            if (ConfigManager.ALERT_ENGINE == (int)eAlertEngine.TSM_BL_Stack)
            {
                dtAlertsLog = FT.TradingBL.Reports.GetAlertsLog(objUser.UserInfo.OMConString, objUser.UserId, objUser.GroupId, objUser.UserCode);
            }
            else
            {
                dtAlertsLog = FT.TradingBL.Reports.GetNesperAlertsLog(objUser.UserInfo.OMConString, objUser.UserId, objUser.GroupId, objUser.UserCode);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("AlertsLog.aspx", "BindAlertsLog", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
        // On failure the catch leaves the variable at its null start value, so null is what the
        // caller receives.
        return dtAlertsLog;
    }
    #endregion

    #region "Form Alert Condition"

    /// <summary>
    /// Builds readable condition text from a parameter code, an operator code and either a second
    /// parameter code or a literal value. Param2 code 24 means the right-hand side is the value,
    /// formatted by Param1 and segment; any other Param2 becomes a parameter name and the value is
    /// ignored. Example: Param1 "7", Operator "2", Param2 "24", value "1234.5" gives
    /// GetAlertParamString(7), a space, GetOperatorString(2), a space, then "1234.50".
    /// </summary>
    public string FormAlertCondition(string strParam1, string strOperator, string strParam2, string strUseValue, int intMarketSegmentId, int intDecimalLocator)
    {
        string strReturn = string.Empty;
        string strVal1 = string.Empty;
        int iParam1, iOperator, iParam2;

        try
        {
            // All three codes must be integer strings. "&nbsp;" or blank throws before any text is
            // built.
            iParam1 = Convert.ToInt32(strParam1);
            iOperator = Convert.ToInt32(strOperator);
            iParam2 = Convert.ToInt32(strParam2);
            // This compares the raw text, so only the exact string "24" selects the literal-value
            // branch here and again below.
            if (strParam2 == "24")
            {
                // Parameter-code checks come before segment checks, so they decide the format in
                // every segment. Codes 3, 4, 5 and 6 use default double formatting, so trailing
                // zeros drop: "100.50" becomes "100.5" and "2500.00" becomes "2500".
                if (iParam1 == 4 || iParam1 == 5 || iParam1 == 3 || iParam1 == 6)
                {
                    strVal1 = Convert.ToDouble(strUseValue).ToString();
                }
                else if (iParam1 == 7 || iParam1 == 8 || iParam1 == 11)
                {
                    // Codes 7, 8 and 11 always show two decimals, whatever the segment: "1234.5"
                    // becomes "1234.50".
                    strVal1 = Convert.ToDouble(strUseValue).ToString("0.00");
                }
                else if (intMarketSegmentId == (int)eMarketSegment.CU_OFS || intMarketSegmentId == (int)eMarketSegment.NCDEX_OFS
                    || intMarketSegmentId == (int)eMarketSegment.CU || intMarketSegmentId == (int)eMarketSegment.NCDEX)
                {
                    // For other codes, the CU and NCDEX segments and their OFS variants show four
                    // decimals: "12.5" becomes "12.5000".
                    strVal1 = Convert.ToDouble(strUseValue).ToString("0.0000");
                }
                else if (intMarketSegmentId == (int)eMarketSegment.ND)
                {
                    // In the ND segment, the number of decimals comes from the row's decimal
                    // locator through GetPriceFormatter, so precision can differ from row to row.
                    strVal1 = Convert.ToDouble(strUseValue).ToString(CommonMethods.GetPriceFormatter(intDecimalLocator));
                }
                else
                {
                    // Every other segment falls back to two decimals, the same format codes 7, 8
                    // and 11 get.
                    strVal1 = Convert.ToDouble(strUseValue).ToString("0.00");
                }
            }

            // The left side is always the parameter name and the operator name, each followed by a
            // single space before the right side is appended.
            strReturn = CommonMethods.GetAlertParamString(iParam1) + " " +
                CommonMethods.GetOperatorString(iOperator) + " ";

            // When Param2 is not "24", the value formatted above was never computed, and the right
            // side is the second parameter's name.
            if (strParam2 == "24")
            {
                strReturn += strVal1;
            }
            else
            {
                strReturn += CommonMethods.GetAlertParamString(iParam2);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("AlertsLog.aspx", "FormAlertCondition", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            // Returns an empty string rather than partial text, so a row with bad codes shows a
            // blank condition cell.
            return "";
        }
        return strReturn;
    }

    #endregion
}
