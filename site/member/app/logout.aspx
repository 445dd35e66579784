<%@ Page Language="C#" Inherits="member_app_logout" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登入</title></head>
<body>
<form id="form1" runat="server">
<p>帐号 <asp:TextBox ID="TxtUserId" runat="server" /></p>
<p>密码 <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="ButLogin" runat="server" Text="登入" OnClick="ButLogin_Click" /> <asp:Label ID="LabMessage" runat="server" /></p>
</form>
</body>
</html>
