<%@ Page Language="C#" Inherits="member_WebOt_ld_HewsEd" %>
<%@ Register Src="Web_PageFootCont.ascx" TagName="PageFoot" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>和尾数</title><link rel="stylesheet" href="WebOt.css" /><script src="WebOt.js"></script></head>
<body>
<form id="lt_form" runat="server">
<div class="OtMessage"><%= mOtMessage %></div>
<div>期数 <asp:Label ID="Labtmwinno" runat="server" /> 开奖日 <asp:Label ID="Labtmwindate" runat="server" /> 现在 <asp:Label ID="LabNowDate" runat="server" /></div>
<div>会员 <asp:Label ID="LabUsername" runat="server" /> 币种 <asp:Label ID="LabBzname" runat="server" /> 信用额度 <asp:Label ID="Labxynd" runat="server" /> 信用余额 <asp:Label ID="LabXyndyy" runat="server" /></div>
<div class="Tabs"><span id="linkZm1" runat="server"><a href="ld_HewsEd.aspx?GameType=<%: mGameType %>&amp;classid=25">百十和尾数</a></span> <span id="linkZm2" runat="server"><a href="ld_HewsEd.aspx?GameType=<%: mGameType %>&amp;classid=26">百个和尾数</a></span> <span id="linkZm3" runat="server"><a href="ld_HewsEd.aspx?GameType=<%: mGameType %>&amp;classid=27">十个和尾数</a></span> <span id="linkZm4" runat="server"><a href="ld_HewsEd.aspx?GameType=<%: mGameType %>&amp;classid=28">百十个和尾数</a></span></div>
<table><tr><td id="Td_Cont" runat="server">
<table id="TableKK" runat="server">
<tr><td colspan="10">单注最低 <asp:Label ID="LabDd25" runat="server" /><asp:Label ID="LabDd26" runat="server" /><asp:Label ID="LabDd27" runat="server" /><asp:Label ID="LabDd28" runat="server" /> 单注最高 <asp:Label ID="LabDz25" runat="server" /><asp:Label ID="LabDz26" runat="server" /><asp:Label ID="LabDz27" runat="server" /><asp:Label ID="LabDz28" runat="server" /> 单期最高 <asp:Label ID="LabDx25" runat="server" /><asp:Label ID="LabDx26" runat="server" /><asp:Label ID="LabDx27" runat="server" /><asp:Label ID="LabDx28" runat="server" /> 本期已下 <asp:Label ID="LabDc25" runat="server" /><asp:Label ID="LabDc26" runat="server" /><asp:Label ID="LabDc27" runat="server" /><asp:Label ID="LabDc28" runat="server" /></td></tr>
<tr><td>0 <asp:HyperLink ID="Label0" runat="server" /> <input id="Txt0" size="3" /></td><td>1 <asp:HyperLink ID="Label1" runat="server" /> <input id="Txt1" size="3" /></td><td>2 <asp:HyperLink ID="Label2" runat="server" /> <input id="Txt2" size="3" /></td><td>3 <asp:HyperLink ID="Label3" runat="server" /> <input id="Txt3" size="3" /></td><td>4 <asp:HyperLink ID="Label4" runat="server" /> <input id="Txt4" size="3" /></td></tr>
<tr><td>5 <asp:HyperLink ID="Label5" runat="server" /> <input id="Txt5" size="3" /></td><td>6 <asp:HyperLink ID="Label6" runat="server" /> <input id="Txt6" size="3" /></td><td>7 <asp:HyperLink ID="Label7" runat="server" /> <input id="Txt7" size="3" /></td><td>8 <asp:HyperLink ID="Label8" runat="server" /> <input id="Txt8" size="3" /></td><td>9 <asp:HyperLink ID="Label9" runat="server" /> <input id="Txt9" size="3" /></td></tr>
</table>
</td></tr></table>
<input type="text" id="TxtClassid" runat="server" style="display:none" />
<input type="text" id="WagerTxt" runat="server" style="display:none" /><input type="text" id="TxtButData" runat="server" style="display:none" />
<input type="button" id="ButSend" runat="server" value="确定下注" onclick="WagerFill()" onserverclick="ButOk_Click" />
<uc1:PageFoot ID="WebPageFoot1" runat="server" />
</form>
</body>
</html>
