using System;
using System.Web.UI;

/// <summary>
/// 页尾: shows the member's company name under every page.
/// </summary>
public partial class member_WebOt_Web_PageFootCont : System.Web.UI.UserControl
{
    public string CoName = "";
}
