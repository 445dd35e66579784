<%@ Page Language="C#" Inherits="member_WebOt_ld_4DsEd" %>
<%@ Register Src="Web_PageFootCont.ascx" TagName="PageFoot" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>大小单双</title><link rel="stylesheet" href="WebOt.css" /><script src="WebOt.js"></script></head>
<body>
<form id="lt_form" runat="server">
<div class="OtMessage"><%= mOtMessage %></div>
<div>期数 <asp:Label ID="Labtmwinno" runat="server" /> 开奖日 <asp:Label ID="Labtmwindate" runat="server" /> 现在 <asp:Label ID="LabNowDate" runat="server" /></div>
<div>会员 <asp:Label ID="LabUsername" runat="server" /> 币种 <asp:Label ID="LabBzname" runat="server" /> 信用额度 <asp:Label ID="Labxynd" runat="server" /> 信用余额 <asp:Label ID="LabXyndyy" runat="server" /></div>
<table><tr><td id="Td_Cont" runat="server">
<table id="TableKK" runat="server">
<tr><td colspan="10">总和 单注最低 <asp:Label ID="LabDd04" runat="server" /> 单注最高 <asp:Label ID="LabDz04" runat="server" /> 单期最高 <asp:Label ID="LabDx04" runat="server" /> 本期已下 <asp:Label ID="LabDc04" runat="server" /></td></tr>
<tr><td colspan="10">百位 单注最低 <asp:Label ID="LabDd41" runat="server" /> 单注最高 <asp:Label ID="LabDz41" runat="server" /> 单期最高 <asp:Label ID="LabDx41" runat="server" /> 本期已下 <asp:Label ID="LabDc41" runat="server" /></td></tr>
<tr><td>总和</td><td>大 <asp:HyperLink ID="Label12" runat="server" /> <input id="Txt12" size="3" data-classid="04" /></td><td>小 <asp:HyperLink ID="Label13" runat="server" /> <input id="Txt13" size="3" data-classid="04" /></td><td>单 <asp:HyperLink ID="Label14" runat="server" /> <input id="Txt14" size="3" data-classid="04" /></td><td>双 <asp:HyperLink ID="Label15" runat="server" /> <input id="Txt15" size="3" data-classid="04" /></td></tr>
<tr><td>百位</td><td>大 <asp:HyperLink ID="Label0" runat="server" /> <input id="Txt0" size="3" data-classid="41" /></td><td>小 <asp:HyperLink ID="Label1" runat="server" /> <input id="Txt1" size="3" data-classid="41" /></td><td>单 <asp:HyperLink ID="Label2" runat="server" /> <input id="Txt2" size="3" data-classid="41" /></td><td>双 <asp:HyperLink ID="Label3" runat="server" /> <input id="Txt3" size="3" data-classid="41" /></td></tr>
</table>
</td></tr></table>
<input type="text" id="WagerTxt" runat="server" style="display:none" /><input type="text" id="TxtButData" runat="server" style="display:none" />
<input type="button" id="ButSend" runat="server" value="确定下注" onclick="WagerFill()" onserverclick="ButOk_Click" />
<uc1:PageFoot ID="WebPageFoot1" runat="server" />
</form>
</body>
</html>
