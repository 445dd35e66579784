<%@ Page Language="C#" Inherits="member_d3_WebOt_ld_9z" %>
<%@ Register Src="../../WebOt/Web_PageFootCont.ascx" TagName="PageFoot" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>组选</title><link rel="stylesheet" href="../../WebOt/WebOt.css" /></head>
<body>
<form id="lt_form" runat="server">
<div class="OtMessage"><%= mOtMessage %></div>
<div>期数 <asp:Label ID="Labtmwinno" runat="server" /> 开奖日 <asp:Label ID="Labtmwindate" runat="server" /> 现在 <asp:Label ID="LabNowDate" runat="server" /></div>
<div class="Tabs"><span id="linkZ3" runat="server"><a href="ld_9z.aspx?GameType=<%: mGameType %>&amp;classid=61">组三</a></span> <span id="linkZ6" runat="server"><a href="ld_9z.aspx?GameType=<%: mGameType %>&amp;classid=62">组六</a></span></div>
<table><tr><td id="Td_Cont" runat="server">
<table id="TableKK" runat="server">
<tr><td><asp:Label ID="LabItemCaption" runat="server" /> <table id="TableA" runat="server"><tr></tr><tr></tr></table></td></tr>
</table>
</td></tr></table>
<input type="text" id="TxtClassid" runat="server" style="display:none" />
<uc1:PageFoot ID="WebPageFoot1" runat="server" />
</form>
</body>
</html>
