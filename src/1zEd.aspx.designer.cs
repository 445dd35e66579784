public partial class member_WebOt_ld_1zEd : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.HtmlControls.HtmlHead Head1;

    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm1;

    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm2;

    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm3;

    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm4;

    protected System.Web.UI.WebControls.Label LabNowDate;

    protected System.Web.UI.WebControls.Label Labtmwinno;

    protected System.Web.UI.WebControls.HyperLink linkZmGo;

    protected System.Web.UI.WebControls.Label Labtmwindate;

    protected System.Web.UI.HtmlControls.HtmlInputButton ButSend;

    protected System.Web.UI.HtmlControls.HtmlInputText TxtButData;

    protected System.Web.UI.HtmlControls.HtmlInputText WagerTxt;

    protected System.Web.UI.HtmlControls.HtmlInputText TxtClassid;

    protected System.Web.UI.WebControls.Label LabUsername;

    protected System.Web.UI.WebControls.Label LabBzname;

    protected System.Web.UI.WebControls.Label Labxynd;

    protected System.Web.UI.WebControls.Label LabXyndyy;

    protected System.Web.UI.WebControls.Label LabDd01;

    protected System.Web.UI.WebControls.Label LabDd11;

    protected System.Web.UI.WebControls.Label LabDd12;

    protected System.Web.UI.WebControls.Label LabDd13;

    protected System.Web.UI.WebControls.Label LabDz01;

    protected System.Web.UI.WebControls.Label LabDz11;

    protected System.Web.UI.WebControls.Label LabDz12;

    protected System.Web.UI.WebControls.Label LabDz13;

    protected System.Web.UI.WebControls.Label LabDx01;

    protected System.Web.UI.WebControls.Label LabDx11;

    protected System.Web.UI.WebControls.Label LabDx12;

    protected System.Web.UI.WebControls.Label LabDx13;

    protected System.Web.UI.WebControls.HyperLink Label0;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt0;

    protected System.Web.UI.WebControls.HyperLink Label1;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt1;

    protected System.Web.UI.WebControls.HyperLink Label2;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt2;

    protected System.Web.UI.WebControls.HyperLink Label3;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt3;

    protected System.Web.UI.WebControls.HyperLink Label4;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt4;

    protected System.Web.UI.WebControls.HyperLink Label5;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt5;

    protected System.Web.UI.WebControls.HyperLink Label6;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt6;

    protected System.Web.UI.WebControls.HyperLink Label7;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt7;

    protected System.Web.UI.WebControls.HyperLink Label8;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt8;

    protected System.Web.UI.WebControls.HyperLink Label9;

    protected System.Web.UI.HtmlControls.HtmlInputText Txt9;

    protected System.Web.UI.HtmlControls.HtmlTable TableKK;

    protected System.Web.UI.HtmlControls.HtmlTableCell Td_Cont;

    protected global::member_WebOt_Web_PageFootCont WebPageFoot1;

    protected System.Web.UI.WebControls.Label Label220;

    protected System.Web.UI.WebControls.Label Label221;

    protected System.Web.UI.WebControls.Label LabDd43;

    protected System.Web.UI.WebControls.Label LabDd17;

    protected System.Web.UI.WebControls.Label LabDc01;

    protected System.Web.UI.WebControls.Label Label222;

    protected System.Web.UI.WebControls.Label LabDc11;

    protected System.Web.UI.WebControls.Label LabDc12;

    protected System.Web.UI.WebControls.Label LabDc13;

    protected System.Web.UI.WebControls.Label LabDc43;

    protected System.Web.UI.WebControls.Label LabDc17;

    protected System.Web.UI.WebControls.Label Label223;

    protected System.Web.UI.WebControls.Label LabDz43;

    protected System.Web.UI.WebControls.Label LabDz17;

    protected System.Web.UI.WebControls.Label Label224;

    protected System.Web.UI.WebControls.Label LabDx43;

    protected System.Web.UI.WebControls.Label LabDx17;

    protected System.Web.UI.HtmlControls.HtmlForm lt_form;
}
