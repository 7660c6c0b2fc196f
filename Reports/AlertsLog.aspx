<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_AlertsLog" %>
<%@ Register Src="~/UserControls/PopupHeader.ascx" TagName="PopupHeader" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FTReportGridUC.ascx" TagName="FTReportGridUC" TagPrefix="uc" %>
<%@ Register Namespace="FTWebControl" Assembly="AlertsLog" TagPrefix="ft" %>
<!DOCTYPE html>
<html>
<head>
    <title>Alerts Log</title>
    <%= strCSS %>
</head>
<body>
    <form id="frmAlertsLog" runat="server">
        <uc:PopupHeader ID="PopupHeader1" runat="server" Title="Alerts Log" />
        <ft:FTWebButton ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
        <uc:FTReportGridUC ID="FTReportGridUC1" runat="server" />
    </form>
</body>
</html>
