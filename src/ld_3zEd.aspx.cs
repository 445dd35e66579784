/*
 * Code-behind for a wager page: it shows the odds and credit for one class of a game, and on the
 * submit button it checks and books the wager. Page_Load runs on every request, postbacks
 * included. It fills the page's fields from the session through Get_Page_Session, fills the
 * labels, picks the class tab and, on first load only, calls loadShow. ButOk_Click depends on
 * those fields, because ASP.NET runs Page_Load before control event handlers. Both methods share
 * myConnection, which is opened and closed around each database step.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_WebOt_ld_3zEd : System.Web.UI.Page
{
    /// <summary>
    /// Built fresh in every Page_Load from the MySqlConn application setting, then handed to
    /// ClsDataManage and the stop and auto-odds helpers so they all use the same connection.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Passed as it stands to DataButton along with the wager data.
    /// </summary>
    private OleDbTransaction myTrans;
    private int mRandomNo;
    private string mWinno;
    /// <summary>
    /// These private fields (mWindate through mMoneyName) are filled by reference in
    /// Get_Page_Session on each request; their values are not kept between requests.
    /// </summary>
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

    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Default class when the query string has none; only "03" and "50" get past the switch in
    /// Page_Load.
    /// </summary>
    public string mClassid = "03";
    /// <summary>
    /// Set in Page_Load and passed to DataButton when a wager is submitted.
    /// </summary>
    private string mSysNowDt = "";
    /// <summary>
    /// The literal "play" means the game is open; any other value, including empty, hides the wager
    /// table.
    /// </summary>
    private string mPlayStop = "";
    private string mtmtypeStop = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            mGameType = Request.QueryString["GameType"];
            this.myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass clsthis_SystemIt = new SystemItemClass(Application["TimeZone"].ToString());
            clsthis_SystemIt.SqlConn = Application["MySqlConn"].ToString();
            // When the check returns false, the page stops before any session data is read or
            // shown.
            if (clsthis_SystemIt.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
            {
                return;
            }

            ClsDataManage clsthis_DataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Fills every member field by reference for this game type; later steps, including
            // ButOk_Click, read these fields.
            clsthis_DataManage.Get_Page_Session(this.Page, mGameType
                , ref this.mWinno , ref this.mWindate , ref this.mCono , ref this.mCoName , ref this.mUserId
                , ref this.mMoneyName , ref this.mUserXynd , ref this.mUserXyndyy
                , ref this.mClientIP_User , ref this.mUserLevel , ref this.mUserLevelPl
                , ref this.mOtMessage , ref this.mPlayStop, ref this.mtmtypeStop
                , ref this.mPercentNumD , ref this.mPercentNumC , ref this.mPercentNumB , ref this.mPercentNumA);

            WebPageFoot1.CoName = this.mCoName;
            this.mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");     //当前时间
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");    //当前时间
            this.Labtmwinno.Text = mWinno;
            this.Labtmwindate.Text = mWindate;
            this.LabUsername.Text = mUserId;
            this.LabBzname.Text = mMoneyName;
            this.Labxynd.Text = mUserXynd;
            this.LabXyndyy.Text = mUserXyndyy;

            // Returning here does not stop a postback click handler from running; ButOk_Click does
            // its own stop check against the database.
            if (mPlayStop != "play")
            {
                TableKK.Visible = false;
                this.Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            else
            {
                this.Td_Cont.Attributes.Add("class", "Td_Table");
            }
            //有分类代码，马上读分类画面
            if (!String.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            // An unknown class, for example classid=99, returns before the hidden field is set or
            // odds are loaded, so no tab is highlighted.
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
            }
            // Hidden field keeps the chosen class on the client side.
            this.TxtClassid.Value = mClassid;

            //控制开启或是关闭
            myConnection.Open();

            // On a postback, loadShow is not called here; ButOk_Click calls it itself after each
            // failed check and after a successful submit.
            if (!this.IsPostBack)
            {
                loadShow();    //初始化本次 时时显示
            }

            myConnection.Close();
        }
        catch (OleDbException myOleDbException)
        {
            // Quotes and line breaks are removed and the text is JavaScript-encoded so the message
            // fits inside the alert's single-quoted string.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception myException)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(myException.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }

    }
    
    /// <summary>
    /// 加载可以下注的赔率额度 数据库 取赔率
    /// </summary>
    private void loadShow()
    {
        try
        {
            // Single quotes are doubled for the SQL literal; for class "03" this gives (tmClassId
            // ='03').
            string classidWhere = "(tmClassId ='" + (mClassid == null ? null : mClassid.Replace("'", "''")) + "')";
            ClsDataManage clsthis = new ClsDataManage(Application["TimeZone"].ToString());
            // Uses the page's connection, so the caller must have opened it; loadShow neither
            // opens nor closes it.
            clsthis.SetMyConnection = this.myConnection;
			
          	// tmplshow gets the odds for the user's level, then tmXnshow gets the user's own data
          	// for the same class filter.
          	clsthis.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, classidWhere);
            clsthis.tmXnshow(this.Page, mGameType, mCono, mUserId, classidWhere);
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception myException)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(myException.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }

    }

    /// <summary>
    /// 按下注按钮
    /// </summary>
    protected void ButOk_Click(System.Object sender, System.EventArgs e)
    {
        try
        {
            ClsDataManage clsthis = new ClsDataManage(Application["TimeZone"].ToString());

            string mbegin = "";
            string mend = "";
            string mwhere = "";
            Int64 mnum = 0;

            // Cleared before the new wager text is parsed.
            TxtButData.Value="";
            System.Collections.ArrayList[] mReganArrpl = new System.Collections.ArrayList[2];
            //分解 和数据整理 == > 赔率 等级
            clsthis.WagerSplit(this.WagerTxt.Value, this.mtmtypeStop, ref mbegin, ref mend, ref mwhere, ref mnum, ref mReganArrpl);

            myConnection.Open();

            //查询赛事是否开启
            ClsPlayStop clsPlayStop = new ClsPlayStop();
            string Str_PlayStop = "";
            // The stop state is read again from the database at submit time, so a page left open
            // after closing cannot submit.
            Str_PlayStop = clsPlayStop.RefreshSessionStop(this.Page, this.mCono, Application["TimeZone"].ToString(), this.myConnection, "tmwinend", this.mGameType);
            if (Str_PlayStop != "play")
            {
                myConnection.Close();                
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }
            //检测数据是否错误 汇总
            clsthis.SetMyConnection = this.myConnection;
            // Each of the three checks, in this order, reloads the display and closes the
            // connection on failure, then returns without booking anything.
            if (!clsthis.DataCheck(this.Page, this.mGameType, this.mCono, this.mUserId, this.mtmtypeStop, mbegin))
            {
                //错误显示 返回
                loadShow();                
                myConnection.Close();
                return;
            }
            if (!clsthis.DataClassCheck(this.Page, this.mGameType, this.mCono, this.mUserId, mend))
            {
                //错误显示 返回
                loadShow();
                myConnection.Close();
                return;
            }
            if (!clsthis.DataSumCheck(this.Page, this.mCono, this.mUserId, mnum))
            {
                //错误显示 返回
                loadShow();
                myConnection.Close();
                return;
            }
            //提交 扣份数
            if (!clsthis.DataButton(this.Page, this.mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString()
            , this.mCono, this.mUserId, mwhere, this.mWinno, this.mClientIP_User, this.mUserLevel, this.mUserLevelPl
            , this.mPercentNumD, this.mPercentNumC, this.mPercentNumB, this.mPercentNumA
            , this.mRandomNo, this.mSysNowDt, mReganArrpl, this.myTrans))
            {
                //错误显示 返回
                loadShow();
                myConnection.Close();
                return;
            }
            //提交成功 刷新额度
            this.mUserXynd = Session["UserTmXynd"].ToString();
            this.mUserXyndyy = Session["UserTmXyndyy"].ToString();
            this.Labxynd.Text = mUserXynd;
            this.LabXyndyy.Text = mUserXyndyy;

            //自动平对处理
            SystemItemClass clsthis2 = new SystemItemClass(Application["TimeZone"].ToString());
            // Uses Session["CoNo"] directly, not the mCono field.
            clsthis2.Systme_AutoPlOt(this.mGameType, this.mClassid, Session["CoNo"].ToString(), this.myConnection);

            loadShow();
            myConnection.Close();

            // Opens the wager list in a named window, with game type and credit URL-encoded,
            // before showing the success alert.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + HttpUtility.UrlEncode(mGameType) + "&UserXynd=" + HttpUtility.UrlEncode(Convert.ToString(Session["UserTmXynd"])) + "','weldanex_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception myException)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(myException.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            // Runs on every path, including early returns; calling Close on a connection that is
            // already closed does not throw.
            myConnection.Close();
        }
    }
}
