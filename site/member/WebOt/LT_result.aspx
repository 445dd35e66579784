<%@ Page Language="C#" Inherits="member_WebOt_LT_result" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖结果</title><link rel="stylesheet" href="WebOt.css" /></head>
<body>
<form id="lt_form" runat="server">
<div>第 <select id="DDPage" runat="server" onchange="location.search = location.search.replace(/&Pageid=\d*/, '') + '&Pageid=' + this.value"></select>
页，共 <asp:Label ID="ContSumPage" runat="server" /> 页</div>
<table id="TableA" runat="server">
<tr><td>期数</td><td>日期</td><td>百</td><td>十</td><td>个</td><td>总和</td><td>百位单双</td><td>总和单双</td><td>个位单双</td></tr>
</table>
</form>
</body>
</html>
