public partial class member_WebOt_ld_4DsEd : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.WebControls.Label LabNowDate;

    protected System.Web.UI.WebControls.Label Labtmwinno;

    protected System.Web.UI.WebControls.Label Labtmwindate;

    protected System.Web.UI.HtmlControls.HtmlInputText TxtButData;

    protected System.Web.UI.HtmlControls.HtmlInputText WagerTxt;

    protected System.Web.UI.WebControls.Label LabUsername;

    protected System.Web.UI.WebControls.Label LabBzname;

    protected System.Web.UI.WebControls.Label Labxynd;

    protected System.Web.UI.WebControls.Label LabXyndyy;

    protected System.Web.UI.HtmlControls.HtmlTable TableKK;

    protected System.Web.UI.HtmlControls.HtmlTableCell Td_Cont;

    protected global::member_WebOt_Web_PageFootCont WebPageFoot1;
}
