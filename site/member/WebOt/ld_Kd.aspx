<%@ Page Language="C#" Inherits="member_WebOt_ld_Kd" %>
<%@ Register Src="Web_PageFootCont.ascx" TagName="PageFoot" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>跨度</title><link rel="stylesheet" href="WebOt.css" /></head>
<body>
<form id="lt_form" runat="server">
<div class="OtMessage"><%= mOtMessage %></div>
<div>期数 <asp:Label ID="Labtmwinno" runat="server" /> 开奖日 <asp:Label ID="Labtmwindate" runat="server" /> 现在 <asp:Label ID="LabNowDate" runat="server" /></div>
<div>会员 <asp:Label ID="LabUsername" runat="server" /> 币种 <asp:Label ID="LabBzname" runat="server" /> 信用额度 <asp:Label ID="Labxynd" runat="server" /> 信用余额 <asp:Label ID="LabXyndyy" runat="server" /></div>
<table><tr><td id="Td_Cont" runat="server">
<table id="TableKK" runat="server">
<tr><td colspan="10">单注最低 <asp:Label ID="LabDd21" runat="server" /> 单注最高 <asp:Label ID="LabDz21" runat="server" /> 单期最高 <asp:Label ID="LabDx21" runat="server" /> 本期已下 <asp:Label ID="LabDc21" runat="server" /></td></tr>
<tr><td>0 <asp:HyperLink ID="Label0" runat="server" /></td><td>1 <asp:HyperLink ID="Label1" runat="server" /></td><td>2 <asp:HyperLink ID="Label2" runat="server" /></td><td>3 <asp:HyperLink ID="Label3" runat="server" /></td><td>4 <asp:HyperLink ID="Label4" runat="server" /></td></tr>
<tr><td>5 <asp:HyperLink ID="Label5" runat="server" /></td><td>6 <asp:HyperLink ID="Label6" runat="server" /></td><td>7 <asp:HyperLink ID="Label7" runat="server" /></td><td>8 <asp:HyperLink ID="Label8" runat="server" /></td><td>9 <asp:HyperLink ID="Label9" runat="server" /></td></tr>
</table>
</td></tr></table>
<input type="text" id="TxtClassid" runat="server" style="display:none" />
<uc1:PageFoot ID="WebPageFoot1" runat="server" />
</form>
</body>
</html>
