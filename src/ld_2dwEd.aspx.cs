/*
 * Renders and submits bets on a wagering page. On each request Page_Load checks the login, copies
 * the session's round, account, credit and rebate values into fields, and shows them in labels. If
 * the game is open, it marks the tab chosen by classid and, on the first request only, draws the
 * data through loadShow. ButOk_Click runs after Page_Load on a postback, so it reads those same
 * fields. It splits the wager text, checks the stop state again, runs three checks, records the
 * bet with DataButton, refreshes the credit labels and redraws the page. Each handler opens and
 * closes the shared connection itself.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
public partial class member_WebOt_ld_2dwEd : System.Web.UI.Page
{
    public string mGameType = "";//游戏代码参数
    public string mOtMessage = "";//上方跑马灯讯息
    /// <summary>
    /// Default tab used when the query string has no classid; only "30", "31" and "32" get past the
    /// switch in Page_Load.
    /// </summary>
    public string mClassid = "30";
    /// <summary>
    /// 本页程式起始处
    /// </summary>
    private OleDbConnection myConnection;
    private OleDbTransaction myTrans;
    private int mRandomNo;
    private string mWinno;//Session 期数
    private string mWindate; //开奖日期 
    private string mCono;//帐户名称 
    private string mCoName;//帐户名称 
    private string mUserId;
    private string mSysNowDt = "";//后台现在时间 
    private string mClientIP_User;//IP位址
    private string mUserLevel;//会员等级
    private string mUserLevelPl;//代理商等级
    /// <summary>
    /// Any value other than "play" hides the betting table.
    /// </summary>
    private string mPlayStop = "";
    /// <summary>
    /// Passed to both WagerSplit and DataCheck, so both read the same stop setting.
    /// </summary>
    private string mtmtypeStop = "";
    private string mPercentNumD;//退水回归
    private string mPercentNumC;//退水回归
    private string mPercentNumB;//退水回归
    private string mPercentNumA;//退水回归
    private string mUserXynd;//信用额度
    private string mUserXyndyy;//信用余额
    private string mMoneyName;//货币单位
    //
    protected void Page_Load(object sender, EventArgs e)
    {
        // Every failure below ends as a JavaScript alert. Single quotes and CRLF are replaced with
        // spaces, and the text is JS-encoded before it is put into the script.
        try
        {
            //游戏代码参数
            mGameType = Request.QueryString["GameType"];
            //连线资料库
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            //=============================================
            //检查使用者登入是否有效
            SystemItemClass SystemItem = new SystemItemClass(Application["TimeZone"].ToString());
            SystemItem.SqlConn = Application["MySqlConn"].ToString();
            // When verification fails the rest of the load is skipped: no session values are read
            // and no labels are filled.
            if (SystemItem.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
                return;
            //=============================================
            //处理页面Get取值
            ClsDataManage Dm_Data = new ClsDataManage(Application["TimeZone"].ToString());
            // Fills all the ref fields from the session for this game type; the labels and the
            // submit handler read them afterwards.
            Dm_Data.Get_Page_Session(this.Page, mGameType,
                ref mWinno, ref mWindate, ref mCono, ref mCoName,
                ref mUserId, ref mMoneyName,
                ref mUserXynd, ref mUserXyndyy,
                ref mClientIP_User,
                ref mUserLevel, ref mUserLevelPl,
                ref mOtMessage,
                ref mPlayStop,
                ref mtmtypeStop,
                ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);
            // If Session["coName"] is missing this throws, and the general catch shows it as an
            // alert.
            WebPageFoot1.CoName = Session["coName"].ToString();
            // Timestamp taken once per request and passed to DataButton on submit.
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");// ok

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");// ok
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;//会员代号
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;//信用额度
            LabXyndyy.Text = mUserXyndyy;//余额
            //========================================
            //依系统参数判断画面是否显示
            if (mPlayStop != "play")
            {
                // The table is hidden, so no betting controls are shown while the game is stopped.
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
            }
            else
            {
                Td_Cont.Attributes.Add("class", "Td_Table");
                // A non-empty classid in the query string replaces the default "30".
                if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
                    mClassid = Request.QueryString["classid"].ToString();
                //游戏选项停用管理样式
                switch (mClassid)
                {
                    case "30":
                        linkZm2.Attributes.Add("class", "onTagClick");
                        break;
                    case "31":
                        linkZm3.Attributes.Add("class", "onTagClick");
                        break;
                    case "32":
                        linkZm4.Attributes.Add("class", "onTagClick");
                        break;
                    default:
                        // An unknown classid, for example "33", leaves Page_Load here. TxtClassid
                        // is not set, the connection is never opened and nothing is drawn.
                        return;
                }
                // Hidden field that carries the chosen class back on the next postback.
                TxtClassid.Value = mClassid;
                //========================================
                myConnection.Open();
                // Only the first request draws data here. On postbacks ButOk_Click calls loadShow
                // itself on every exit path that follows a check.
                if (this.Page.IsPostBack == false)
                {
                    loadShow();
                }//end if

                myConnection.Close();
            }
            //
        }
        catch (OleDbException Ole_err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Ole_err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }//end pade Load
    //
    private void loadShow()
    {
        try
        {
            //	搜寻条件sql Where子句
            //2015-04-02 带上前台传值的tmClassId参数
            string strSqlwhere = "(tmClassId ='" + (mClassid ?? "").Replace("'", "''") + "')";

            //2015-05-05 实例化前台数据管理
            ClsDataManage Dm_Data = new ClsDataManage(Application["TimeZone"].ToString());
            // loadShow expects myConnection to be open already; both display calls below use it.
            Dm_Data.SetMyConnection = myConnection;

            //2015-05-02 将原来的显示方法抽取到ClsDataManage中
            Dm_Data.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, strSqlwhere);
            Dm_Data.tmXnshow(this.Page, mGameType, mCono, mUserId, strSqlwhere);
        }//end try
        catch (OleDbException Ole_err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Ole_err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    //送出下注功能函数
    protected void ButOk_Click(object sender, System.EventArgs e)
    {
        try
        {
            //投注金额分割容器
            string strSqlTypeOne1 = "", strSqlTypeOne2 = "", strSqlTypeOne3 = "";
            // Total stake from WagerSplit, checked against the credit balance by DataSumCheck.
            long strSqlTypeOneGold = 0;
            //避免在Xml回填值
            TxtButData.Value = "";
            //依玩法种类分割
            // 1 ---》 数字(原号码)
            // 2 ---》 数字(选择号码)
            // 3 ---》 数字(编组成对)
            // 4 ---》 数字(编组两合)
            // 5 ---》 数字(连续号码)
            //------------------------
            // 11 ---》 数字(原金额)
            // 21 ---》 数字(选择金额)
            // 31 ---》 数字(特殊成对)
            // 41 ---》 数字(特殊两合)
            // 51 ---》 数字(连续金额)
            //------------------------
            // 61 ---》 字母(数字符号)
            // 71 ---》 字母(数字金额)
            ArrayList[] arrList = new ArrayList[2];//一个玩法，两个arrlist,arrlist0是1,arrlist1是11
            //---------------------
            //
            ClsDataManage Dm_Data = new ClsDataManage(Application["TimeZone"].ToString());
            // Splits WagerTxt into four outputs. strSqlTypeOne1 goes to DataCheck, strSqlTypeOne2
            // to DataClassCheck, strSqlTypeOne3 to DataButton and the gold total to DataSumCheck.
            Dm_Data.WagerSplit(WagerTxt.Value, mtmtypeStop,
            ref strSqlTypeOne1,
            ref strSqlTypeOne2, ref strSqlTypeOne3, ref strSqlTypeOneGold, ref arrList);
            // 连线资料库
            myConnection.Open();

            #region  //游戏停用检查
            ClsPlayStop Dm_Check = new ClsPlayStop();
            string mPlayStopCheck = "";
            // The stop state is read again through the open connection at submit time instead of
            // trusting mPlayStop from load, so a game closed after the page was drawn rejects the
            // bet.
            mPlayStopCheck = Dm_Check.RefreshSessionStop(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            if (mPlayStopCheck != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }
            #endregion
            //2015-05-05 将传的myconnection给到ClsDataManage
            Dm_Data.SetMyConnection = myConnection;
            //检查用户提交的下注内容
            if (Dm_Data.DataCheck(this.Page, mGameType, mCono, mUserId, mtmtypeStop, strSqlTypeOne1) == false)
            {
                // Each failed check redraws the data before closing, because Page_Load skips
                // loadShow on postbacks; without it the page would come back empty.
                loadShow();
                myConnection.Close();
                return;
            }
            //检查类别合集限制(选择玩法检查)
            if (Dm_Data.DataClassCheck(this.Page, mGameType, mCono, mUserId, strSqlTypeOne2) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }
            //检查下注总额是否超过信用余额
            if (Dm_Data.DataSumCheck(this.Page, mCono, mUserId, strSqlTypeOneGold) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }
            #region
            //处理投注单
            if (!Dm_Data.DataButton(this.Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString(),
                mCono, mUserId, strSqlTypeOne3, mWinno, mClientIP_User, mUserLevel, mUserLevelPl,
                mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA,
                mRandomNo, mSysNowDt, arrList, myTrans))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            //刷新页面已下注金额信息 信用额度信用余额
            mUserXynd = Session["UserTmXynd"].ToString();
            mUserXyndyy = Session["UserTmXyndyy"].ToString();
            Labxynd.Text = mUserXynd;//信用额度
            LabXyndyy.Text = mUserXyndyy;//余额

            //延时时间进程
            SystemItemClass SystemItem_APO = new SystemItemClass(Application["TimeZone"].ToString());
            // Runs only after a successful wager, with the connection still open, for this game,
            // class and the session's account.
            SystemItem_APO.Systme_AutoPlOt(mGameType, mClassid, Session["CoNo"].ToString(), myConnection);
            #endregion
            //重新载入画面资料
            loadShow();
            myConnection.Close();
            // Opens today's wager list in a named window. The game type and credit are URL-encoded
            // and then JS-encoded so they fit inside the script string.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(mGameType)) + "&UserXynd=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(Session["UserTmXynd"]))) + "','bbnet_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (OleDbException Ole_err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Ole_err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            // Runs on every path, including exceptions and the early returns that already closed
            // the connection; calling Close on a closed OleDbConnection does not throw.
            myConnection.Close();
        }
    }//end Function
}
