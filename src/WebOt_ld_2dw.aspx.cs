/*
 * Renders a signed-in member's page for one game class. Page_Load checks the login and pulls the
 * member's round, currency, credit and play-status values from session through ClsDataManage. It
 * writes those values to labels and, when play is open, passes the chosen class id to two
 * ClsDataManage display calls in loadShow. loadShow runs only on the first request, not on
 * postbacks, and uses the OleDbConnection that Page_Load opens just before it and closes just
 * after it. The class id comes from the query string and defaults to "30"; only 30, 31 or 32 reach
 * the database step. Errors are shown to the browser as a JavaScript alert.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class member_WebOt_ld_2dw : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    #region Web.UI.20 控件声明
    /// <summary>
    /// ASP.NET assigns each protected field whose name matches a control ID in the page markup; if
    /// a field is renamed here and the markup is left unchanged, that field stays null at run time.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm3;
    protected System.Web.UI.HtmlControls.HtmlGenericControl linkZm4;
    protected System.Web.UI.WebControls.Label LabNowDate;
    protected System.Web.UI.WebControls.Label Labtmwinno;
    protected System.Web.UI.WebControls.HyperLink linkZmGo;
    protected System.Web.UI.WebControls.Label Labtmwindate;
    protected System.Web.UI.WebControls.TextBox Txtbutje;
    protected System.Web.UI.HtmlControls.HtmlInputText TxtClassid;
    protected System.Web.UI.WebControls.Label LabUsername;
    protected System.Web.UI.WebControls.Label LabBzname;
    protected System.Web.UI.WebControls.Label Labxynd;
    protected System.Web.UI.WebControls.Label LabXyndyy;
    protected System.Web.UI.WebControls.Label LabDd02;
    protected System.Web.UI.WebControls.Label LabDd30;
    protected System.Web.UI.WebControls.Label LabDd31;
    protected System.Web.UI.WebControls.Label LabDd32;
    protected System.Web.UI.WebControls.Label LabDz02;
    protected System.Web.UI.WebControls.Label LabDz30;
    protected System.Web.UI.WebControls.Label LabDz31;
    protected System.Web.UI.WebControls.Label LabDz32;
    protected System.Web.UI.WebControls.Label LabDx02;
    protected System.Web.UI.WebControls.Label LabDx30;
    protected System.Web.UI.WebControls.Label LabDx31;
    protected System.Web.UI.WebControls.Label LabDx32;
    protected System.Web.UI.WebControls.HyperLink Label0;
    protected System.Web.UI.WebControls.HyperLink Label1;
    protected System.Web.UI.WebControls.HyperLink Label2;
    protected System.Web.UI.WebControls.HyperLink Label3;
    protected System.Web.UI.WebControls.HyperLink Label4;
    protected System.Web.UI.WebControls.HyperLink Label5;
    protected System.Web.UI.WebControls.HyperLink Label6;
    protected System.Web.UI.WebControls.HyperLink Label7;
    protected System.Web.UI.WebControls.HyperLink Label8;
    protected System.Web.UI.WebControls.HyperLink Label9;
    protected System.Web.UI.WebControls.HyperLink Label10;
    protected System.Web.UI.WebControls.HyperLink Label11;
    protected System.Web.UI.WebControls.HyperLink Label12;
    protected System.Web.UI.WebControls.HyperLink Label13;
    protected System.Web.UI.WebControls.HyperLink Label14;
    protected System.Web.UI.WebControls.HyperLink Label15;
    protected System.Web.UI.WebControls.HyperLink Label16;
    protected System.Web.UI.WebControls.HyperLink Label17;
    protected System.Web.UI.WebControls.HyperLink Label18;
    protected System.Web.UI.WebControls.HyperLink Label19;
    protected System.Web.UI.WebControls.HyperLink Label20;
    protected System.Web.UI.WebControls.HyperLink Label21;
    protected System.Web.UI.WebControls.HyperLink Label22;
    protected System.Web.UI.WebControls.HyperLink Label23;
    protected System.Web.UI.WebControls.HyperLink Label24;
    protected System.Web.UI.WebControls.HyperLink Label25;
    protected System.Web.UI.WebControls.HyperLink Label26;
    protected System.Web.UI.WebControls.HyperLink Label27;
    protected System.Web.UI.WebControls.HyperLink Label28;
    protected System.Web.UI.WebControls.HyperLink Label29;
    protected System.Web.UI.WebControls.HyperLink Label30;
    protected System.Web.UI.WebControls.HyperLink Label31;
    protected System.Web.UI.WebControls.HyperLink Label32;
    protected System.Web.UI.WebControls.HyperLink Label33;
    protected System.Web.UI.WebControls.HyperLink Label34;
    protected System.Web.UI.WebControls.HyperLink Label35;
    protected System.Web.UI.WebControls.HyperLink Label36;
    protected System.Web.UI.WebControls.HyperLink Label37;
    protected System.Web.UI.WebControls.HyperLink Label38;
    protected System.Web.UI.WebControls.HyperLink Label39;
    protected System.Web.UI.WebControls.HyperLink Label40;
    protected System.Web.UI.WebControls.HyperLink Label41;
    protected System.Web.UI.WebControls.HyperLink Label42;
    protected System.Web.UI.WebControls.HyperLink Label43;
    protected System.Web.UI.WebControls.HyperLink Label44;
    protected System.Web.UI.WebControls.HyperLink Label45;
    protected System.Web.UI.WebControls.HyperLink Label46;
    protected System.Web.UI.WebControls.HyperLink Label47;
    protected System.Web.UI.WebControls.HyperLink Label48;
    protected System.Web.UI.WebControls.HyperLink Label49;
    protected System.Web.UI.WebControls.HyperLink Label50;
    protected System.Web.UI.WebControls.HyperLink Label51;
    protected System.Web.UI.WebControls.HyperLink Label52;
    protected System.Web.UI.WebControls.HyperLink Label53;
    protected System.Web.UI.WebControls.HyperLink Label54;
    protected System.Web.UI.WebControls.HyperLink Label55;
    protected System.Web.UI.WebControls.HyperLink Label56;
    protected System.Web.UI.WebControls.HyperLink Label57;
    protected System.Web.UI.WebControls.HyperLink Label58;
    protected System.Web.UI.WebControls.HyperLink Label59;
    protected System.Web.UI.WebControls.HyperLink Label60;
    protected System.Web.UI.WebControls.HyperLink Label61;
    protected System.Web.UI.WebControls.HyperLink Label62;
    protected System.Web.UI.WebControls.HyperLink Label63;
    protected System.Web.UI.WebControls.HyperLink Label64;
    protected System.Web.UI.WebControls.HyperLink Label65;
    protected System.Web.UI.WebControls.HyperLink Label66;
    protected System.Web.UI.WebControls.HyperLink Label67;
    protected System.Web.UI.WebControls.HyperLink Label68;
    protected System.Web.UI.WebControls.HyperLink Label69;
    protected System.Web.UI.WebControls.HyperLink Label70;
    protected System.Web.UI.WebControls.HyperLink Label71;
    protected System.Web.UI.WebControls.HyperLink Label72;
    protected System.Web.UI.WebControls.HyperLink Label73;
    protected System.Web.UI.WebControls.HyperLink Label74;
    protected System.Web.UI.WebControls.HyperLink Label75;
    protected System.Web.UI.WebControls.HyperLink Label76;
    protected System.Web.UI.WebControls.HyperLink Label77;
    protected System.Web.UI.WebControls.HyperLink Label78;
    protected System.Web.UI.WebControls.HyperLink Label79;
    protected System.Web.UI.WebControls.HyperLink Label80;
    protected System.Web.UI.WebControls.HyperLink Label81;
    protected System.Web.UI.WebControls.HyperLink Label82;
    protected System.Web.UI.WebControls.HyperLink Label83;
    protected System.Web.UI.WebControls.HyperLink Label84;
    protected System.Web.UI.WebControls.HyperLink Label85;
    protected System.Web.UI.WebControls.HyperLink Label86;
    protected System.Web.UI.WebControls.HyperLink Label87;
    protected System.Web.UI.WebControls.HyperLink Label88;
    protected System.Web.UI.WebControls.HyperLink Label89;
    protected System.Web.UI.WebControls.HyperLink Label90;
    protected System.Web.UI.WebControls.HyperLink Label91;
    protected System.Web.UI.WebControls.HyperLink Label92;
    protected System.Web.UI.WebControls.HyperLink Label93;
    protected System.Web.UI.WebControls.HyperLink Label94;
    protected System.Web.UI.WebControls.HyperLink Label95;
    protected System.Web.UI.WebControls.HyperLink Label96;
    protected System.Web.UI.WebControls.HyperLink Label97;
    protected System.Web.UI.WebControls.HyperLink Label98;
    protected System.Web.UI.WebControls.HyperLink Label99;
    /// <summary>
    /// Hidden by Page_Load when play is stopped, so the game table is not rendered at all.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTable TableKK;
    /// <summary>
    /// Its CSS class switches between "Td_Table" when play is open and "Td_Table_Stop" when it is
    /// stopped.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTableCell Td_Cont;
    protected member_WebOt_Web_PageFootCont WebPageFoot1;
    protected System.Web.UI.WebControls.Label Label220;
    protected System.Web.UI.WebControls.Label Label221;
    protected System.Web.UI.WebControls.Label LabDd43;
    protected System.Web.UI.WebControls.Label LabDd17;
    protected System.Web.UI.WebControls.Label LabDc02;
    protected System.Web.UI.WebControls.Label Label222;
    protected System.Web.UI.WebControls.Label LabDc30;
    protected System.Web.UI.WebControls.Label LabDc31;
    protected System.Web.UI.WebControls.Label LabDc32;
    protected System.Web.UI.WebControls.Label LabDc43;
    protected System.Web.UI.WebControls.Label LabDc17;
    protected System.Web.UI.WebControls.Label Label223;
    protected System.Web.UI.WebControls.Label LabDz43;
    protected System.Web.UI.WebControls.Label LabDz17;
    protected System.Web.UI.WebControls.Label Label224;
    protected System.Web.UI.WebControls.Label LabDx43;
    protected System.Web.UI.WebControls.Label LabDx17;
    protected System.Web.UI.HtmlControls.HtmlForm lt_form;
    #endregion

    /// <summary>
    /// Built in Page_Load from the MySqlConn application setting and handed to loadShow through
    /// ClsDataManage.SetMyConnection. It is opened only after the class id has passed the switch.
    /// </summary>
    private OleDbConnection myConnection;

    /// <summary>
    /// These fields, down to the percent fields, are filled only through the ref parameters of
    /// Get_Page_Session and stay null until that call has run.
    /// </summary>
    private string mWinno, mWindate;
    private string mCono;
    private string mCoName;
    private string mUserId;
    private string mClientIP_User;
    private string mUserLevel;
    private string mUserLevelPl;
    private string mPercentNumD , mPercentNumC , mPercentNumB , mPercentNumA;
    private string mUserXynd , mUserXyndyy;
    private string mMoneyName;

    /// <summary>
    /// Taken straight from the GameType query value, so it is null when that value is missing. It
    /// is passed unchanged to Get_Page_Session, tmplshow and tmXnshow.
    /// </summary>
    public string mGameType = "";

    public string mOtMessage = "";
    /// <summary>
    /// The class shown when the request gives no classid. Its value goes into the SQL filter that
    /// loadShow builds.
    /// </summary>
    private string mClassid = "30";

    /// <summary>
    /// Only the exact value "play" opens the page; empty, null or any other text takes the stopped
    /// layout.
    /// </summary>
    private string mPlayStop = "";          //玩法停用
    private string mtmtypeStop = "";        //分类停用

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            mGameType = Request.QueryString["GameType"];

            // Application["MySqlConn"].ToString() throws when the setting is absent, and the
            // general catch turns that into an alert.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass SIC = new SystemItemClass(Application["TimeZone"].ToString());
            SIC.SqlConn = Application["MySqlConn"].ToString();

            // If the login check fails, Page_Load stops here. No session values are read and no
            // labels are filled.
            if (!SIC.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString())) { return; }

            ClsDataManage CDM = new ClsDataManage(Application["TimeZone"].ToString());
            // Must run before the label assignments and the mPlayStop test below, because every
            // value they use is written by this call.
            CDM.Get_Page_Session(this.Page , mGameType, ref mWinno , ref mWindate , ref mCono ,
                ref mCoName , ref mUserId , ref  mMoneyName , ref mUserXynd , ref mUserXyndyy ,
                ref mClientIP_User , ref mUserLevel , ref mUserLevelPl ,
                ref mOtMessage , ref mPlayStop , ref mtmtypeStop , 
                ref mPercentNumD , ref mPercentNumC , ref mPercentNumB , ref mPercentNumA);
            // A missing "coName" session entry makes ToString throw, which ends Page_Load in the
            // general catch with the labels still unfilled.
            WebPageFoot1.CoName = Session["coName"].ToString();

            // The clock uses the configured time zone rather than the server's local time, in
            // 24-hour "yyyy-MM-dd HH:mm:ss" form.
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");//目前时间

            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName; //币种
            Labxynd.Text = mUserXynd; 
            LabXyndyy.Text = mUserXyndyy;

            // The labels above are filled in both cases. Only the game table and the database work
            // depend on this test.
            if (mPlayStop != "play")
            {
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
            }
            else
            {
                Td_Cont.Attributes.Add("class", "Td_Table");
   
                //判断怎么进入本页面
                if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
                {
                    // An empty or missing classid leaves the default "30" in place.
                    mClassid = Request.QueryString["classid"].ToString();
                }
                // Maps the class to the tab link marked "onTagClick": for example, classid=31
                // marks linkZm3, sets TxtClassid to "31" and later filters on "(tmClassId ='31')".
                // These three cases limit what loadShow can place into its SQL text.
                switch (mClassid)
                {
                    case "30":
                        {
                            linkZm2.Attributes.Add("class", "onTagClick");
                            break;
                        }
                    case "31":
                        {
                            linkZm3.Attributes.Add("class", "onTagClick");
                            break;
                        }
                    case "32":
                        {
                            linkZm4.Attributes.Add("class", "onTagClick");
                            break;
                        }
                    default:
                        {
                            // Any other class id, such as "33", leaves Page_Load here, before the
                            // connection is opened. The table stays visible but nothing is loaded
                            // into it.
                            return;
                        }
                }

                // Writes the accepted class id into the form's input so the page carries it.
                TxtClassid.Value = mClassid;
                myConnection.Open();

                // On a postback the connection is still opened and closed, but no query runs
                // between the two calls.
                if (!this.Page.IsPostBack)
                {
                    loadShow();
                }

                // loadShow catches its own exceptions, so a failing data call does not skip this
                // Close.
                myConnection.Close();
            }
        }
        catch (OleDbException ex)
        {
            // Single quotes and CRLF pairs are replaced with spaces so the message cannot end the
            // JavaScript string literal or break the line inside alert(); what is left, such as a
            // lone "\n", is escaped for the literal. Database errors get the "提示信息" prefix and all other errors get "错误信息".
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    /// <summary>
    /// Builds a class filter and makes two ClsDataManage display calls against the page. It needs
    /// myConnection to be open already and mClassid to have passed the switch in Page_Load.
    /// </summary>
    private void loadShow()
    {
        try
        {
            string mStrSql_Where = "";

            // For the default class this gives "(tmClassId ='30')". The same string is passed to
            // both display calls.
            mStrSql_Where = "(tmClassId ='" + mClassid + "')";

            ClsDataManage CDM = new ClsDataManage(Application["TimeZone"].ToString());
            // Shares Page_Load's open connection instead of opening a new one, so Page_Load's
            // Close also ends this work.
            CDM.SetMyConnection = myConnection;

            // Receives the member's mUserLevelPl value along with the game type, company code and
            // class filter.
            CDM.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, mStrSql_Where);
            // Receives the member's user id instead of the level value. It runs after tmplshow,
            // and if tmplshow throws, this call is skipped.
            CDM.tmXnshow(this.Page, mGameType, mCono, mUserId, mStrSql_Where);
        }
        catch (OleDbException ex)
        {
            // Reports errors here rather than rethrowing them, so Page_Load goes on to close the
            // connection.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }


    #region *****.21新網頁語法
    /// <summary>
    /// Casts the request's profile to DefaultProfile. The cast throws InvalidCastException if the
    /// configured profile is of another type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Casts the running application object to the ASP.global_asax type, which gives typed access
    /// to members that class declares. A different type makes the cast throw.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion
}
