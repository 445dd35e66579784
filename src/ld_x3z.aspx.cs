/*
 * Serves the same login-protected, session-driven view as the class 25 to 28 page, but for
 * classids 03 and 50. Page_Load verifies the login, copies the user's session state into private
 * fields through Get_Page_Session, writes the header labels, and returns early when play is
 * stopped or the classid is not accepted. For an accepted classid on a first request, it opens
 * myConnection, lets loadShow pass it with a tmClassId filter to tmplshow and tmXnshow, and then
 * closes it. Each exception caught here is shown as a browser alert written into the response.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class member_WebOt_ld_3z : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Used when classid is absent or empty. Only "03" and "50" pass the switch, so changing this
    /// default to any other value makes a bare request load nothing.
    /// </summary>
    public string mClassid = "03";
    /// <summary>
    /// A new connection is built on each request but opened only around loadShow, which hands it to
    /// ClsDataManage through SetMyConnection.
    /// </summary>
    private OleDbConnection myConnection;

    /// <summary>
    /// These private fields receive their values by reference from Get_Page_Session.
    /// </summary>
    private string mWinno;
    private string mWindate;
    private string mCono;
    private string mCoName;
    private string mUserId;
    private string mClientIP_User;
    private string mUserLevel;
    private string mUserLevelPl;
    private string mPercentNumD;
    private string mPercentNumC;
    private string mPercentNumB;
    private string mPercentNumA;
    private string mUserXynd;
    private string mUserXyndyy;
    private string mMoneyName;
    /// <summary>
    /// Starts empty, so betting is treated as stopped unless Get_Page_Session returns exactly
    /// "play".
    /// </summary>
    private string mPlayStop = "";
    /// <summary>
    /// Filled by Get_Page_Session but not read anywhere in this class.
    /// </summary>
    private string mtmtypeStop = "";

    protected HtmlHead Head1;
    protected HtmlGenericControl linkZm1;
    protected HtmlGenericControl linkZm2;
    protected Label LabNowDate;
    protected Label Labtmwinno;
    protected HyperLink linkZmGo;
    protected Label Labtmwindate;
    protected TextBox Txtbutje;
    protected HtmlInputText TxtClassid;
    protected Label LabUsername;
    protected Label LabBzname;
    protected Label Labxynd;
    protected Label LabXyndyy;
    protected Label LabDd03;
    protected Label LabDz03;
    protected Label LabDx03;
    /// <summary>
    /// Label0 to Label219 are not referenced by this class's own code.
    /// </summary>
    protected HyperLink Label0, Label1, Label2, Label3, Label4, Label5, Label6, Label7, Label8, Label9;
    protected HyperLink Label10, Label11, Label12, Label13, Label14, Label15, Label16, Label17, Label18, Label19;
    protected HyperLink Label20, Label21, Label22, Label23, Label24, Label25, Label26, Label27, Label28, Label29;
    protected HyperLink Label30, Label31, Label32, Label33, Label34, Label35, Label36, Label37, Label38, Label39;
    protected HyperLink Label40, Label41, Label42, Label43, Label44, Label45, Label46, Label47, Label48, Label49;
    protected HyperLink Label50, Label51, Label52, Label53, Label54, Label55, Label56, Label57, Label58, Label59;
    protected HyperLink Label60, Label61, Label62, Label63, Label64, Label65, Label66, Label67, Label68, Label69;
    protected HyperLink Label70, Label71, Label72, Label73, Label74, Label75, Label76, Label77, Label78, Label79;
    protected HyperLink Label80, Label81, Label82, Label83, Label84, Label85, Label86, Label87, Label88, Label89;
    protected HyperLink Label90, Label91, Label92, Label93, Label94, Label95, Label96, Label97, Label98, Label99;
    protected HyperLink Label100, Label101, Label102, Label103, Label104, Label105, Label106, Label107, Label108, Label109;
    protected HyperLink Label110, Label111, Label112, Label113, Label114, Label115, Label116, Label117, Label118, Label119;
    protected HyperLink Label120, Label121, Label122, Label123, Label124, Label125, Label126, Label127, Label128, Label129;
    protected HyperLink Label130, Label131, Label132, Label133, Label134, Label135, Label136, Label137, Label138, Label139;
    protected HyperLink Label140, Label141, Label142, Label143, Label144, Label145, Label146, Label147, Label148, Label149;
    protected HyperLink Label150, Label151, Label152, Label153, Label154, Label155, Label156, Label157, Label158, Label159;
    protected HyperLink Label160, Label161, Label162, Label163, Label164, Label165, Label166, Label167, Label168, Label169;
    protected HyperLink Label170, Label171, Label172, Label173, Label174, Label175, Label176, Label177, Label178, Label179;
    protected HyperLink Label180, Label181, Label182, Label183, Label184, Label185, Label186, Label187, Label188, Label189;
    protected HyperLink Label190, Label191, Label192, Label193, Label194, Label195, Label196, Label197, Label198, Label199;
    protected HyperLink Label200, Label201, Label202, Label203, Label204, Label205, Label206, Label207, Label208, Label209;
    protected HyperLink Label210, Label211, Label212, Label213, Label214, Label215, Label216, Label217, Label218, Label219;
    protected HtmlTable TableKK;
    protected HtmlTableCell Td_Cont;
    protected member_WebOt_Web_PageFootCont WebPageFoot1;
    protected Label Label220;
    protected Label Label221;
    protected Label LabDd04;
    protected Label LabDd41;
    protected Label LabDd42;
    protected Label LabDd43;
    protected Label LabDd17;
    protected Label LabDc03;
    protected Label Label222;
    protected Label LabDc04;
    protected Label LabDc41;
    protected Label LabDc42;
    protected Label LabDc43;
    protected Label LabDc17;
    protected Label Label223;
    protected Label LabDz04;
    protected Label LabDz41;
    protected Label LabDz42;
    protected Label LabDz43;
    protected Label LabDz17;
    protected Label Label224;
    protected Label LabDx04;
    protected Label LabDx41;
    protected Label LabDx42;
    protected Label LabDx43;
    protected Label LabDx17;
    protected HtmlForm lt_form;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            
           
                // Null when GameType is missing from the query string. It is passed as is to
                // Get_Page_Session, tmplshow and tmXnshow.
                mGameType = Request.QueryString["GameType"];

                // Application["MySqlConn"] must exist; ToString on a missing entry throws, and the
                // general catch reports it as an alert.
                myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
                //検査=====================================================================================
                SystemItemClass gItemClass = new SystemItemClass(Application["TimeZone"].ToString());
                gItemClass.SqlConn = Application["MySqlConn"].ToString();
                // A failed verification ends the method here, before session values are loaded or
                // any label is written.
                if (gItemClass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
                {
                    return;
                }

                ClsDataManage gDataManage = new ClsDataManage(Application["TimeZone"].ToString());
                // All later checks depend on this call, since mPlayStop, mCono, mUserId and
                // mUserLevelPl are only set through these ref arguments.
                gDataManage.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName,
                                              ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel,
                                              ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop, ref mPercentNumD,
                                              ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);

                // The footer gets the company name before the play check, so even a stopped page
                // shows it.
                this.WebPageFoot1.CoName = this.mCoName;
                



                // Shows the current time in the application's TimeZone on a 24-hour clock,
                // formatted as yyyy-MM-dd HH:mm:ss.
                LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                Labtmwinno.Text = mWinno;
                Labtmwindate.Text = mWindate;

                LabUsername.Text = mUserId;
                LabBzname.Text = mMoneyName;
                Labxynd.Text = mUserXynd;
                LabXyndyy.Text = mUserXyndyy;

                
                // 暫停下注處理
                if (mPlayStop != "play")
                {
                    // On a stopped play flag, the table is hidden and the cell gets the stop
                    // style. Returning here skips classid handling and all database work.
                    this.TableKK.Visible = false;
                    this.Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                    return;
                }
                else 
                { 
                    this.Td_Cont.Attributes.Add("class", "Td_Table");
                }

                // A non-empty classid replaces the default "03". For example, ?classid=50 selects
                // the second tab.
                if (!String.IsNullOrEmpty(Request.QueryString["classid"]))
                {
                    this.mClassid = Request.QueryString["classid"].ToString();
                }

                // The match is an exact string comparison, so "03" highlights linkZm1 and "50"
                // highlights linkZm2. A value like "3" or "04" hits the default, which returns
                // without setting TxtClassid or opening the connection.
                switch (mClassid)
                {
                    case ("03"):
                        linkZm1.Attributes.Add("class", "onTagClick"); break;
                    case ("50"):
                        linkZm2.Attributes.Add("class", "onTagClick"); break;
                    default:
                        return;
                }

                this.TxtClassid.Value = mClassid;

                // Opened on every request that reaches here, including postbacks, even though
                // loadShow is called only when IsPostBack is false.
                myConnection.Open();
                if (!IsPostBack)
                {
                    this.loadShow();
                }
                myConnection.Close();



            
        }
        catch (OleDbException oleDBex)
        {
            // Single quotes and CRLF become spaces, and the result is then JavaScript-encoded, so
            // the text fits inside the single-quoted alert. The error is swallowed rather than
            // rethrown.
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(oleDBex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    /// <summary>
    /// Relies on Page_Load having opened myConnection and limited mClassid to "03" or "50" before
    /// calling it. For "50", the filter passed to tmplshow and tmXnshow is "(tmClassId ='50')".
    /// tmplshow receives the user's level, and tmXnshow receives the user id.
    /// </summary>
    private void loadShow()
    {
        try
        {
            string gClassWhere = "(tmClassId ='" + mClassid + "')";
            ClsDataManage gDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            gDataManage.SetMyConnection = myConnection;
            gDataManage.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, gClassWhere);
            gDataManage.tmXnshow(this.Page, mGameType, mCono, mUserId, gClassWhere);
        }
        catch (OleDbException oleDBex)
        {
            // Same alert handling as Page_Load. An error in either ClsDataManage call is reported
            // here and does not reach Page_Load's handlers.
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(oleDBex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
}
