<%@ Control Language="C#" Inherits="FTReportGridUC" %>
<div class="ReportTools">
    <asp:ImageButton ID="ibtnExport" runat="server" ImageUrl="~/images/Excel.png" AlternateText="Export" ToolTip="Export to Excel" OnClick="ibtnExport_Click" />
    <asp:Button ID="btnEmail" runat="server" Text="Email" OnClick="btnEmail_Click" />
    <asp:PlaceHolder ID="phPrint" runat="server"><input type="button" id="btnPrint" value="Print" onclick="window.print();" /></asp:PlaceHolder>
</div>
<asp:GridView ID="gvReport" runat="server" CssClass="ReportGrid" AllowPaging="true" PageSize="10"
    OnRowDataBound="gvReport_RowDataBound" OnPageIndexChanging="gvReport_PageIndexChanging" />
