public partial class member_WebOt_LT_result : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;

    protected System.Web.UI.HtmlControls.HtmlTable TableA;

    protected System.Web.UI.WebControls.Label ContSumPage;
}
