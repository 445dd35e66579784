/*
 * Runs a wager page for one game type, in the same order as the other page: login check, session
 * fields, header labels, a closure gate, then the odds and entries listing from loadShow.
 * ButOk_Click parses the posted wager text, rechecks closure, validates content, class and total,
 * then submits through DataButton. No tab switch limits classid here: any non-empty value goes
 * into TxtClassid and into the listing filter, with single quotes doubled. Both handlers share the
 * OleDbConnection created in Page_Load, which runs before the click handler.
 */
using System;
using System.Web;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;

public partial class member_WebOt_ld_KdEd : System.Web.UI.Page
{
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Default class id, kept when the query string has none.
    /// </summary>
    public string mClassid = "21";
    /// <summary>
    /// Set once in Page_Load and sent to DataButton as the submission time.
    /// </summary>
    string mSysNowDt = "";
    /// <summary>
    /// Only the exact value "play" shows the form; anything else hides it.
    /// </summary>
    string mPlayStop = "";
    string mtmtypeStop = "";

    /// <summary>
    /// Created in Page_Load on every request, so ButOk_Click can open it later in the same request.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Passed to DataButton unchanged; this class never assigns it or mRandomNo, leaving null and
    /// 0.
    /// </summary>
    private OleDbTransaction myTrans;
    int mRandomNo;

    /// <summary>
    /// This field and those down to mMoneyName are filled by reference in Get_Page_Session, by
    /// position.
    /// </summary>
    string mWinno = "";
    string mWindate = "";
    string mCono = "";
    string mCoName = "";
    string mUserId = "";

    string mClientIP_User = "";
    string mUserLevel = "";
    string mUserLevelPl = "";
    string mPercentNumD = "";
    string mPercentNumC = "";
    string mPercentNumB = "";
    string mPercentNumA = "";
    string mUserXynd = "";
    string mUserXyndyy = "";
    string mMoneyName = "";

    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            this.mGameType = Request.QueryString["GameType"];

            // Created before the login check, so it exists even when the load returns early.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass sysItemMver = new SystemItemClass(Application["TimeZone"].ToString());
            sysItemMver.SqlConn = Application.Get("MySqlConn").ToString();
            // A false result stops the load with no labels or listing.
            if (!sysItemMver.User_Login_Verification(this.Page, Application.Get("UserLogoutUrl").ToString()))
            {
                return;
            }
            ClsDataManage cMb = new ClsDataManage(Application["TimeZone"].ToString());
            cMb.Get_Page_Session(this.Page, this.mGameType
                , ref mWinno
                , ref mWindate
                , ref mCono
                , ref mCoName
                , ref mUserId
                , ref mMoneyName
                , ref mUserXynd
                , ref mUserXyndyy
                , ref mClientIP_User
                , ref mUserLevel
                , ref mUserLevelPl
                , ref mOtMessage
                , ref mPlayStop
                , ref mtmtypeStop
                , ref mPercentNumD
                , ref mPercentNumC
                , ref mPercentNumB
                , ref mPercentNumA);

            WebPageFoot1.CoName = mCoName;
            //-----------------------------------------
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            // A closed market returns before the connection opens, so nothing is listed.
            if (mPlayStop != "play")//休盘
            {
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");
            // Any non-empty classid replaces the default.
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            
            // Stored unvalidated in the hidden field for the client.
            TxtClassid.Value = mClassid;

            // Opened only for the first listing; postbacks skip it because ButOk_Click reloads the
            // listing itself.
            myConnection.Open();
            if (!Page.IsPostBack)
            {
                loadShow();
            }
            myConnection.Close();
        }
        catch (OleDbException be)
        {
            // Quotes and CRLF become spaces, then JavaScript encoding, so the text fits the
            // single-quoted alert.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(be.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception be)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(be.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    /// <summary>
    /// Builds the filter from the page-level mClassid and lists odds and the user's entries on the
    /// connection the caller has already opened.
    /// </summary>
    private void loadShow()
    {
        try
        {
            // Quotes are doubled for the SQL literal; for example, 2'1 becomes (tmClassId
            // ='2''1').
            string sWhere = "(tmClassId ='" + mClassid.Replace("'", "''") + "')";
            ClsDataManage cMb = new ClsDataManage(Application["TimeZone"].ToString());
            cMb.SetMyConnection = myConnection;
            cMb.tmplshow(Page, mGameType, mCono, mUserLevelPl, sWhere);
            cMb.tmXnshow(Page, mGameType, mCono, mUserId, sWhere);
        }
        catch (OleDbException be)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(be.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception be)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(be.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    /// <summary>
    /// Parses, rechecks closure, validates, submits, then updates labels and the listing; each exit
    /// closes the connection and the finally block closes it again, which OleDbConnection
    /// tolerates.
    /// </summary>
    protected void ButOk_Click(object sender, System.EventArgs e)//传送
    {
        try
        {
            string mShow = "";
            // Local copy filled by WagerSplit; it shadows the page field used by loadShow and
            // Systme_AutoPlOt.
            string mClassid = "";
            string mShowid = "";
            long mwagerMoney = 0;
            //=========程式成功 防止IE多次送值==================
            TxtButData.Value = "";
            ArrayList[] mDataList = new ArrayList[2];
            
            ClsDataManage cMb = new ClsDataManage(Application["TimeZone"].ToString());
            // Parsed before the connection opens, so bad wager text never reaches the database.
            cMb.WagerSplit(WagerTxt.Value, mtmtypeStop, ref mShow, ref mClassid, ref mShowid, ref mwagerMoney, ref mDataList);

            // Reopened because Page_Load closed it.
            myConnection.Open();//--ConnOpen

            //--封盘檢查--START--
            ClsPlayStop cPK = new ClsPlayStop();
            string mStopTest = "";
            // Rechecks closure at submit time; a closed market returns without reloading the
            // listing.
            mStopTest = cPK.RefreshSessionStop(Page, mCono, Application["TimeZone"].ToString(), myConnection
                , "tmwinend", mGameType); //註開，以和play_manage保持
            if (mStopTest != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }
            cMb.SetMyConnection = myConnection;

            // Content, class and total checks run in that order; the first failure reloads the
            // listing and returns.
            if (!cMb.DataCheck(Page, mGameType, mCono, mUserId, mtmtypeStop, mShow))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            //============球類過關判斷========
            if (!cMb.DataClassCheck(Page, mGameType, mCono, mUserId, mClassid))
            {
                loadShow();
                myConnection.Close();
                return;            
            }
            // The long total is converted to double for the amount check.
            if (!cMb.DataSumCheck(Page, mCono, mUserId, (double)mwagerMoney))
            {
                loadShow();
                myConnection.Close();
                return;            
            }

            //--封盘檢查--End--

            //--送單---ok--Start--

            if (!cMb.DataButton(Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString()
            , mCono, mUserId, mShowid, mWinno, mClientIP_User, mUserLevel
            , mUserLevelPl, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA, mRandomNo, mSysNowDt, mDataList, myTrans))
            {
                // A rejected submission also reloads the listing before returning.
                loadShow();
                myConnection.Close();
                return;            
            }
            //--送單---ok--End--

            mUserXynd = Session["UserTmXynd"].ToString();
            // Read from session after DataButton, so the labels reflect the state after
            // submission.
            mUserXyndyy = Session["UserTmXyndyy"].ToString();
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            //=====保留自動轉水=======
            SystemItemClass cSM = new SystemItemClass(Application["TimeZone"].ToString());
            // Passes the page's tab id (this.mClassid), not the parsed one.
            cSM.Systme_AutoPlOt(mGameType, this.mClassid, Session["CoNo"].ToString(), myConnection);

            loadShow();
            myConnection.Close(); //con.open-------->con.close

            // Opens today's wager list in a named window with the session credit value appended.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + HttpUtility.UrlEncode(mGameType) + "&UserXynd=" + Session["UserTmXynd"] + "','weldanex_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");

        }
        catch (OleDbException be)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(be.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception be)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(be.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            myConnection.Close();
        }
    }
}
