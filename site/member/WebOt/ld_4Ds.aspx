<%@ Page Language="C#" Inherits="member_WebOt_ld_4Ds" %>
<%@ Register Src="Web_PageFootCont.ascx" TagName="PageFoot" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>大小单双</title><link rel="stylesheet" href="WebOt.css" /></head>
<body>
<form id="lt_form" runat="server">
<div class="OtMessage"><%= mOtMessage %></div>
<div>期数 <asp:Label ID="Labtmwinno" runat="server" /> 开奖日 <asp:Label ID="Labtmwindate" runat="server" /> 现在 <asp:Label ID="LabNowDate" runat="server" /></div>
<table><tr><td id="Td_Cont" runat="server">
<table id="TableKK" runat="server">
<tr><td>百位</td><td>大 <asp:HyperLink ID="Label0" runat="server" /></td><td>小 <asp:HyperLink ID="Label1" runat="server" /></td><td>单 <asp:HyperLink ID="Label2" runat="server" /></td><td>双 <asp:HyperLink ID="Label3" runat="server" /></td></tr>
<tr><td>十位</td><td>大 <asp:HyperLink ID="Label4" runat="server" /></td><td>小 <asp:HyperLink ID="Label5" runat="server" /></td><td>单 <asp:HyperLink ID="Label6" runat="server" /></td><td>双 <asp:HyperLink ID="Label7" runat="server" /></td></tr>
<tr><td>个位</td><td>大 <asp:HyperLink ID="Label8" runat="server" /></td><td>小 <asp:HyperLink ID="Label9" runat="server" /></td><td>单 <asp:HyperLink ID="Label10" runat="server" /></td><td>双 <asp:HyperLink ID="Label11" runat="server" /></td></tr>
</table>
</td></tr></table>
<input type="text" id="TxtClassid" runat="server" style="display:none" />
<uc1:PageFoot ID="WebPageFoot1" runat="server" />
</form>
</body>
</html>
