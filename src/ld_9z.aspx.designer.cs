public partial class member_d3_WebOt_ld_9z : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZ3;

    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZ6;

    protected System.Web.UI.WebControls.Label LabNowDate;

    protected System.Web.UI.WebControls.Label Labtmwinno;

    protected System.Web.UI.WebControls.Label Labtmwindate;

    protected System.Web.UI.WebControls.Label LabItemCaption;

    protected System.Web.UI.HtmlControls.HtmlInputText TxtClassid;

    protected System.Web.UI.HtmlControls.HtmlTable TableA;

    protected System.Web.UI.HtmlControls.HtmlTable TableKK;

    protected System.Web.UI.HtmlControls.HtmlTableCell Td_Cont;

    protected global::member_WebOt_Web_PageFootCont WebPageFoot1;
}
