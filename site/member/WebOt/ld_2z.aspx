<%@ Page Language="C#" Inherits="member_WebOt_ld_2z" %>
<%@ Register Src="Web_PageFootCont.ascx" TagName="PageFoot" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>二字组合</title><link rel="stylesheet" href="WebOt.css" /></head>
<body>
<form id="lt_form" runat="server">
<div class="OtMessage"><%= mOtMessage %></div>
<div>期数 <asp:Label ID="Labtmwinno" runat="server" /> 开奖日 <asp:Label ID="Labtmwindate" runat="server" /> 现在 <asp:Label ID="LabNowDate" runat="server" /></div>
<div>会员 <asp:Label ID="LabUsername" runat="server" /> 币种 <asp:Label ID="LabBzname" runat="server" /> 信用额度 <asp:Label ID="Labxynd" runat="server" /> 信用余额 <asp:Label ID="LabXyndyy" runat="server" /></div>
<div class="Tabs"><span id="linkZm1" runat="server"><a href="ld_2z.aspx?GameType=<%: mGameType %>&amp;classid=02">二字组合</a></span> <span id="linkZm2" runat="server"><a href="ld_2dw.aspx?GameType=<%: mGameType %>&amp;classid=30">百十定位</a></span> <span id="linkZm3" runat="server"><a href="ld_2dw.aspx?GameType=<%: mGameType %>&amp;classid=31">百个定位</a></span> <span id="linkZm4" runat="server"><a href="ld_2dw.aspx?GameType=<%: mGameType %>&amp;classid=32">十个定位</a></span></div>
<table><tr><td id="Td_Cont" runat="server">
<table id="TableKK" runat="server">
<tr><td colspan="10">单注最低 <asp:Label ID="LabDd02" runat="server" /> 单注最高 <asp:Label ID="LabDz02" runat="server" /> 单期最高 <asp:Label ID="LabDx02" runat="server" /> 本期已下 <asp:Label ID="LabDc02" runat="server" /></td></tr>
<tr><td>00 <asp:HyperLink ID="Label0" runat="server" /></td><td>01 <asp:HyperLink ID="Label1" runat="server" /></td><td>02 <asp:HyperLink ID="Label2" runat="server" /></td><td>03 <asp:HyperLink ID="Label3" runat="server" /></td><td>04 <asp:HyperLink ID="Label4" runat="server" /></td><td>05 <asp:HyperLink ID="Label5" runat="server" /></td><td>06 <asp:HyperLink ID="Label6" runat="server" /></td><td>07 <asp:HyperLink ID="Label7" runat="server" /></td><td>08 <asp:HyperLink ID="Label8" runat="server" /></td><td>09 <asp:HyperLink ID="Label9" runat="server" /></td></tr>
<tr><td>11 <asp:HyperLink ID="Label10" runat="server" /></td><td>12 <asp:HyperLink ID="Label11" runat="server" /></td><td>13 <asp:HyperLink ID="Label12" runat="server" /></td><td>14 <asp:HyperLink ID="Label13" runat="server" /></td><td>15 <asp:HyperLink ID="Label14" runat="server" /></td><td>16 <asp:HyperLink ID="Label15" runat="server" /></td><td>17 <asp:HyperLink ID="Label16" runat="server" /></td><td>18 <asp:HyperLink ID="Label17" runat="server" /></td><td>19 <asp:HyperLink ID="Label18" runat="server" /></td><td>22 <asp:HyperLink ID="Label19" runat="server" /></td></tr>
<tr><td>23 <asp:HyperLink ID="Label20" runat="server" /></td><td>24 <asp:HyperLink ID="Label21" runat="server" /></td><td>25 <asp:HyperLink ID="Label22" runat="server" /></td><td>26 <asp:HyperLink ID="Label23" runat="server" /></td><td>27 <asp:HyperLink ID="Label24" runat="server" /></td><td>28 <asp:HyperLink ID="Label25" runat="server" /></td><td>29 <asp:HyperLink ID="Label26" runat="server" /></td><td>33 <asp:HyperLink ID="Label27" runat="server" /></td><td>34 <asp:HyperLink ID="Label28" runat="server" /></td><td>35 <asp:HyperLink ID="Label29" runat="server" /></td></tr>
<tr><td>36 <asp:HyperLink ID="Label30" runat="server" /></td><td>37 <asp:HyperLink ID="Label31" runat="server" /></td><td>38 <asp:HyperLink ID="Label32" runat="server" /></td><td>39 <asp:HyperLink ID="Label33" runat="server" /></td><td>44 <asp:HyperLink ID="Label34" runat="server" /></td><td>45 <asp:HyperLink ID="Label35" runat="server" /></td><td>46 <asp:HyperLink ID="Label36" runat="server" /></td><td>47 <asp:HyperLink ID="Label37" runat="server" /></td><td>48 <asp:HyperLink ID="Label38" runat="server" /></td><td>49 <asp:HyperLink ID="Label39" runat="server" /></td></tr>
<tr><td>55 <asp:HyperLink ID="Label40" runat="server" /></td><td>56 <asp:HyperLink ID="Label41" runat="server" /></td><td>57 <asp:HyperLink ID="Label42" runat="server" /></td><td>58 <asp:HyperLink ID="Label43" runat="server" /></td><td>59 <asp:HyperLink ID="Label44" runat="server" /></td><td>66 <asp:HyperLink ID="Label45" runat="server" /></td><td>67 <asp:HyperLink ID="Label46" runat="server" /></td><td>68 <asp:HyperLink ID="Label47" runat="server" /></td><td>69 <asp:HyperLink ID="Label48" runat="server" /></td><td>77 <asp:HyperLink ID="Label49" runat="server" /></td></tr>
<tr><td>78 <asp:HyperLink ID="Label50" runat="server" /></td><td>79 <asp:HyperLink ID="Label51" runat="server" /></td><td>88 <asp:HyperLink ID="Label52" runat="server" /></td><td>89 <asp:HyperLink ID="Label53" runat="server" /></td><td>99 <asp:HyperLink ID="Label54" runat="server" /></td></tr>
</table>
</td></tr></table>
<input type="text" id="TxtClassid" runat="server" style="display:none" />
<uc1:PageFoot ID="WebPageFoot1" runat="server" />
</form>
</body>
</html>
