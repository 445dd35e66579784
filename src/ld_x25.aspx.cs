/*
 * Renders a login-protected page for one tmClassId value among 25 to 28. Page_Load verifies the
 * login, copies the user's session values into the private fields through
 * ClsDataManage.Get_Page_Session, and fills the header labels. It stops early when play is not
 * allowed or the classid is not one of the four accepted values. Only on a first, non-postback
 * request with an accepted classid does it call loadShow, which hands the open myConnection and a
 * tmClassId filter to tmplshow and tmXnshow. Page_Load opens the connection just before that call
 * and closes it right after, so loadShow depends on this order.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.Odbc;


public class member_WebOt_ld_Hews : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Class used when the query string has no non-empty classid. It must stay one of the switch
    /// cases in Page_Load, or a bare request returns before loading any data.
    /// </summary>
    public string mClassid = "25";
    /// <summary>
    /// Created on each request in Page_Load and opened only around the loadShow call. loadShow
    /// passes it on through SetMyConnection, so it must already be open by then.
    /// </summary>
    private OleDbConnection myConnection;

    /// <summary>
    /// These private fields are filled by reference from Get_Page_Session, not from the request.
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
    /// Starts empty, so the page takes the stopped branch unless Get_Page_Session returns exactly
    /// "play" (case-sensitive).
    /// </summary>
    private string mPlayStop = "";
    private string mtmtypeStop = "";

    protected HtmlHead Head1;
    protected HtmlGenericControl linkZm1;
    protected HtmlGenericControl linkZm2;
    protected HtmlGenericControl linkZm3;
    protected HtmlGenericControl linkZm4;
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
    protected Label LabDd25;
    protected Label LabDd26;
    protected Label LabDd27;
    protected Label LabDd28;
    protected Label LabDz25;
    protected Label LabDz26;
    protected Label LabDz27;
    protected Label LabDz28;
    protected Label LabDx25;
    protected Label LabDx26;
    protected Label LabDx27;
    protected Label LabDx28;
    protected HyperLink Label0;
    protected HyperLink Label1;
    protected HyperLink Label2;
    protected HyperLink Label3;
    protected HyperLink Label4;
    protected HyperLink Label5;
    protected HyperLink Label6;
    protected HyperLink Label7;
    protected HyperLink Label8;
    protected HyperLink Label9;
    protected HtmlTable TableKK;
    protected HtmlTableCell Td_Cont;
    protected member_WebOt_Web_PageFootCont WebPageFoot1;
    protected Label Label220;
    protected Label Label221;
    protected Label LabDd43;
    protected Label LabDd17;
    protected Label LabDc25;
    protected Label LabDc26;
    protected Label LabDc27;
    protected Label LabDc28;
    protected Label Label223;
    protected Label LabDz43;
    protected Label LabDz17;
    protected Label Label224;
    protected Label LabDx43;
    protected Label LabDx17;
    protected HtmlForm lt_form;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            


            // Null when the query string has no GameType. It is passed on unchanged to every
            // ClsDataManage call.
            mGameType = Request.QueryString["GameType"];

            // Application entries are read with ToString, so a missing entry throws and surfaces
            // as an alert from the general catch.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            //検査=====================================================================================
            SystemItemClass gItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            gItemClass.SqlConn = Application["MySqlConn"].ToString();
            // When verification fails, the method returns before any session data is read or any
            // label is set.
            if (gItemClass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
            {
                return;
            }

            ClsDataManage gDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Must run before everything below, because the play flag, company number, user id and
            // level fields used later are all set here.
            gDataManage.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName,
                                         ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel,
                                         ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop, ref mPercentNumD,
                                         ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);

            this.WebPageFoot1.CoName = this.mCoName;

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
                // Hides the main table, swaps the cell style, then returns. Classid handling and
                // data loading never run while play is stopped.
                this.TableKK.Visible = false;
                this.Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            else
            {
                this.Td_Cont.Attributes.Add("class", "Td_Table");
            }

            // Only a non-empty classid overrides the default. For example, ?classid=27 makes
            // mClassid "27", while ?classid= keeps "25".
            if (!String.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                this.mClassid = Request.QueryString["classid"].ToString();
            }

            // Acts as a whitelist: each accepted value highlights its tab. Any other value, such
            // as "30", returns without setting TxtClassid or opening the connection.
            switch (mClassid)
            {
                case ("25"):
                    linkZm1.Attributes.Add("class", "onTagClick"); break;
                case ("26"):
                    linkZm2.Attributes.Add("class", "onTagClick"); break;
                case ("27"):
                    linkZm3.Attributes.Add("class", "onTagClick"); break;
                case ("28"):
                    linkZm4.Attributes.Add("class", "onTagClick"); break;
                default:
                    return;
            }

            this.TxtClassid.Value = mClassid;

            // The connection is opened on postbacks too, although loadShow runs only on the first
            // request.
            myConnection.Open();
            if (!IsPostBack)
            {
                this.loadShow();
            }
            myConnection.Close();




        }


        catch (OleDbException oleDBex)
        {
            // Quotes and CRLF are replaced with spaces before JavaScriptStringEncode, so the
            // message fits inside the single-quoted alert. The exception is not rethrown.
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(oleDBex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    /// <summary>
    /// Builds a tmClassId filter from mClassid and runs tmplshow (with the user's level) and then
    /// tmXnshow (with the user id) on the shared connection. By this point mClassid is one of 25 to
    /// 28, because Page_Load returns on any other value; for example, "26" gives "(tmClassId
    /// ='26')".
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
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(oleDBex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

}
