<%@ Control Language="C#" Inherits="UserControls_PopupHeader" %>
<div class="PopupHeader"><%: Title %></div>
