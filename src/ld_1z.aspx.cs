/*
 * Renders a betting page for one number class (default "01") after checking the login. Page_Load
 * copies session-backed draw and account values into the fields through Get_Page_Session and fills
 * the labels. When the play state is not "play", it shows the stopped-table style and ends.
 * Otherwise it takes the class from the query string, highlights the matching tab and, on first
 * load only, opens the shared connection for loadShow. loadShow passes a tmClassId filter to the
 * ClsDataManage odds and bet-total display calls. Errors are reported as a browser alert and are
 * not rethrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_WebOt_ld_1z : System.Web.UI.Page
{
    /// <summary>
    /// Public so the page markup can read them; mGameType comes from the GameType query value and
    /// is passed to every session and data call.
    /// </summary>
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Default class when no classid is given; only "01", "11", "12" and "13" get past the switch
    /// in Page_Load.
    /// </summary>
    public string mClassid = "01"; //一字定位
    //結束代碼
    private OleDbConnection myConnection;
    //Web Form 動態參數
    private string mWinno;          //期號
    private string mWindate;        //開獎日
    private string mCono;           //公司代號
    private string mCoName;         //公司名稱
    private string mUserId;         //会员帐号
    private string mClientIP_User;  //下注IP
    private string mUserLevel;      //会员级别
    private string mUserLevelPl;    //会员赔率(id)级别
                                    //最高下注限制
    private string mPercentNumD;    //动物
    private string mPercentNumC;    //颜色
    private string mPercentNumB;    //大小单双
    private string mPercentNumA;    //尾数大小
                                    //合作代理可用金额(新连接DB)
    private string mUserXynd;       //目前下注总和
    private string mUserXyndyy;     //总额度
    //
    private string mMoneyName;      //币值
    //定義封盤讀取 Session
    private string mPlayStop = "";
    private string mtmtypeStop = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            //建構
            mGameType = Request.QueryString["GameType"];
            //聯機開啟
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            //get session
            SystemItemClass Class_SSI = new SystemItemClass(Application["TimeZone"].ToString());
            Class_SSI.SqlConn = Application["MySqlConn"].ToString();
            // When verification fails the method returns at once, so no session values are read
            // and no labels are filled.
            if (!Class_SSI.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))
            {
                return;
            }
            ClsDataManage VPage_Session = new ClsDataManage(Application["TimeZone"].ToString());
            // Fills every ref field in one call; the labels and the stop check below read them, so
            // this must run first.
            VPage_Session.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName, ref mUserId, ref mMoneyName,
                ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel, ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop,
                ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);
            //coname
            WebPageFoot1.CoName = mCoName;
            //預設值
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            //
            Labtmwinno.Text = mWinno; //期號
            Labtmwindate.Text = mWindate; //開獎日
            LabUsername.Text = mUserId; //会员帐号
            LabBzname.Text = mMoneyName;//币值
            Labxynd.Text = mUserXynd;//目前下注总和
            LabXyndyy.Text = mUserXyndyy;//总额度
            //
            if (mPlayStop != "play")
            {
                // With play stopped, the return comes before the connection is opened, so no odds
                // or totals are loaded.
                this.TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");
            //
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                // A missing or empty classid keeps the "01" default.
                mClassid = Request.QueryString["classid"].ToString();
            }
            //區別開獎類型
            switch (mClassid)
            {
                case "01":
                    linkZm1.Attributes.Add("class", "onTagClick");
                    break;
                case "11":
                    linkZm2.Attributes.Add("class", "onTagClick");
                    break;
                case "12":
                    linkZm3.Attributes.Add("class", "onTagClick");
                    break;
                case "13":
                    linkZm4.Attributes.Add("class", "onTagClick");
                    break;
                default:
                    // Any other classid ends the request here with no tab highlighted and nothing
                    // loaded, so loadShow only ever sees the four values above.
                    return;
            }
            // Kept in a form field so the chosen class goes back with the next post.
            TxtClassid.Value = mClassid;
            //
            myConnection.Open(); // open connection                
            // Odds and totals are loaded only on the first request; a postback opens and closes
            // the connection without loading them.
            if (!Page.IsPostBack)
            {
                //FORM LOAD
                loadShow();
            }
            //關閉
            myConnection.Close(); // close connection                
        }
        catch (OleDbException Error_MySql)
        {
            // Quotes and CRLF pairs become spaces and the text is JavaScript-encoded for the
            // alert, so "Can't open" shows as "Can t open".
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Error_MySql.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Error_System)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Error_System.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    private void loadShow()
    {
        try
        {
            //判断是否关闭(未使用，特码B开放+关闭)
            string Tmstop = "(tmClassId ='" + mClassid + "')";
            // The filter is built from the current class, e.g. class "12" gives (tmClassId ='12');
            // both display calls get the same filter and use the page's connection, which
            // Page_Load has already opened.
            ClsDataManage VLoad_Show = new ClsDataManage(Application["TimeZone"].ToString());
            VLoad_Show.SetMyConnection = myConnection;
            //賠率
            VLoad_Show.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, Tmstop);
            //下注金额统计(1.总和金额显示)
            VLoad_Show.tmXnshow(this.Page, mGameType, mCono, mUserId, Tmstop);
        }
        catch (OleDbException Error_MySql)
        {
            // An error here is caught inside loadShow, so Page_Load still reaches its Close call.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Error_MySql.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Error_System)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Error_System.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
}
