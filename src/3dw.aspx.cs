/*
 * Checks the login, loads the caller's session values through ClsDataManage and shows them in
 * labels. If play is open and the classid query value names a known tab, it opens the shared OleDb
 * connection and, on the first request only, has ClsDataManage render data filtered by that class.
 * Page_Load opens myConnection before loadShow runs and closes it after, and loadShow uses it.
 * Errors are sent to the browser as an alert script.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;
public partial class member_WebOt_ld_3dw : System.Web.UI.Page
{
    /// <summary>
    /// Built in Page_Load from the application connection string and handed to ClsDataManage in
    /// loadShow, which expects it to be open already.
    /// </summary>
    OleDbConnection myConnection;
    #region Myproc-Function

    #region Set_Page_Session
    string mWinno;
    string mWindate;
    string mCono;
    string mCoName;
    string mUserId;
    string mClientIP_User;
    string mUserLevel;
    string mUserLevelPl;
    string mPercentNumD;
    string mPercentNumC;
    string mPercentNumB;
    string mPercentNumA;
    string mUserXynd;
    string mUserXyndyy;
    string mMoneyName;
    #endregion

    public string mOtMessage = "";
    #endregion
    public string mGameType = "";
    /// <summary>
    /// Used when the query has no classid. Only "03" and "50" get past the switch in Page_Load.
    /// </summary>
    public string mClassid = "50";//预设第一进入页面为3D玩法页面
    /// <summary>
    /// Set by Get_Page_Session. The page renders its content only when this equals "play".
    /// </summary>
    private string mPlayStop = "";
    private string mtmtypeStop = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Null if the URL has no GameType; it is passed on unchanged.
            mGameType = Request.QueryString["GameType"];//跟随URL带入GameType为前提
            this.myConnection = new System.Data.OleDb.OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass sysItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            //-----To load the Connection-------
            sysItemClass.SqlConn = Application["MySqlConn"].ToString();
            // If the login check fails, the method returns before any session value or label is
            // set.
            if (!sysItemClass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))
            { return; }

            //---------Load Database data----------=========
            ClsDataManage clsDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Fills every field by ref, so all later label text and filter values come from this
            // call.
            clsDataManage.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName, ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel, ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop, ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);
            //设定为下注单使用的会员单位
            WebPageFoot1.CoName = mCoName; //设定

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;
            /***判断玩法是否开启***/
            if (mPlayStop != "play")
            {
                // When play is stopped, the table is hidden and the cell gets the stop style, and
                // nothing else loads.
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");
            //-------取页面传入的值-------
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                this.mClassid = Request.QueryString["classid"].ToString();
            }//end if
            // Each known class marks its tab link as selected. Any other value ends the request
            // before the connection opens, so the filter in loadShow only ever holds these two
            // values.
            switch (mClassid)
            {
                case "03":
                    linkZm1.Attributes.Add("class", "onTagClick");
                    break;
                case "50":
                    linkZm2.Attributes.Add("class", "onTagClick");
                    break;
                default:
                    return;
            }//end switch
            TxtClassid.Value = mClassid;
            //-------开启数据库-------
            this.myConnection.Open();
            // On a postback the connection is opened and closed without running any query.
            if (!this.Page.IsPostBack)
            {
                //加载玩法赔率
                this.loadShow();
            }
            this.myConnection.Close();
        }
        catch (System.Data.OleDb.OleDbException MyError)
        {
            // Quotes and line breaks become spaces, then the text is JavaScript-encoded so it fits
            // inside the single-quoted alert string.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode((MyError.Message.ToString()).Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (System.Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode((ex.Message.ToString()).Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    /// <summary>
    /// 加载玩法赔率
    /// </summary>
    private void loadShow()
    {
        //加载玩法赔率
        try
        {
            // For example, mClassid "50" gives (tmClassId ='50'), which is passed as the filter to
            // both render calls.
            string strTypeselect = "(tmClassId ='" + mClassid + "')";
            ClsDataManage clsdatamanage = new ClsDataManage(Application["TimeZone"].ToString());
            // Shares the page's open connection instead of opening one of its own.
            clsdatamanage.SetMyConnection = this.myConnection;
            clsdatamanage.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, strTypeselect);
            // Uses the same filter as tmplshow, but passes the user id where tmplshow passes
            // mUserLevelPl.
            clsdatamanage.tmXnshow(this.Page, mGameType, mCono, mUserId, strTypeselect);

        }
        catch (System.Data.OleDb.OleDbException MyError)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode((MyError.Message.ToString()).Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (System.Exception ex)
        {
            // The error is reported and not rethrown, so Page_Load goes on to close the
            // connection.
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode((ex.Message.ToString()).Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
}
