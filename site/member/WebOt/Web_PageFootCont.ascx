<%@ Control Language="C#" Inherits="member_WebOt_Web_PageFootCont" %>
<div class="PageFoot">&copy; <%: CoName %></div>
