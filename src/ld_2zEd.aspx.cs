/*
 * Shows a lottery wager entry form for one game type and bet class, and handles its submission.
 * Page_Load checks the login and copies session-derived user and draw values into fields. It fills
 * the labels, marks the chosen class tab and, on first load, renders odds and limits through
 * loadShow. ButOk_Click relies on those fields and on myConnection, because Page_Load runs before
 * the click handler in the same request. It parses the wager text, rechecks that betting is open,
 * runs four checks in order and, if all pass, stores the wagers and refreshes the page.
 */
using System;
using System.Collections;
using System.Data.OleDb;

public partial class member_WebOt_ld_2zEd : System.Web.UI.Page
{ public string mGameType = "";
    /// <summary>
    /// Message text filled in by Get_Page_Session.
    /// </summary>
    public string mOtMessage = "";
    /// <summary>
    /// Bet class shown when the query string gives none; only "02", "30", "31" and "32" are
    /// accepted.
    /// </summary>
    public string mClassid = "02";
    private string mSysNowDt = "";
    private string mPlayStop = "";
    private string mtmtypeStop = "";
    /// <summary>
    /// Created in every Page_Load and shared by loadShow and ButOk_Click; each of them opens and
    /// closes it.
    /// </summary>
    private OleDbConnection myConnection;
    private OleDbTransaction myTrans;
    private int mRandomNo;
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
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            mGameType = Request.QueryString["GameType"];
            // The connection is built before the login check, so ButOk_Click always has an
            // instance even when the check fails.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass sethuser = new SystemItemClass(Application["TimeZone"].ToString());
            sethuser.SqlConn = Application["MySqlConn"].ToString();
            // A failed check stops here, and none of the session fields below are filled.
            if (!sethuser.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))
            {
                return;
            }
            ClsDataManage mDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Every ref argument is overwritten from session state for this game type. The later
            // checks and labels depend on these values.
            mDataManage.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName, ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel, ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop, ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);
            WebPageFoot1.CoName = Session["coName"].ToString();
            // Captured once per request and later passed to DataButton as the wager time.
            this.mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;
            // Anything other than "play" hides the betting table and shows the stopped style
            // instead.
            if (mPlayStop != "play")
            {
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");
            if ((!string.IsNullOrEmpty(Request.QueryString["classid"])))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            // Highlights the tab for the chosen class. An unknown classid returns before the
            // hidden field is set and before any data loads.
            switch (mClassid)
            {
                case "02":
                    linkZm1.Attributes.Add("class", "onTagClick");
                    break;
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
                    return;
            }
            TxtClassid.Value = mClassid;
            myConnection.Open();
            // On postbacks the button handler does the reloading, so it only happens here on first
            // load.
            if (!Page.IsPostBack)
            {
                loadShow();
            }
            myConnection.Close();
        }
        catch (OleDbException ex)
        {
            // Quotes and newlines are replaced with spaces and the text is then
            // JavaScript-encoded, so the message fits inside one alert string literal.
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace(System.Environment.NewLine, " ")) + " ')</script>");
        }
        catch (Exception exx)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(exx.Message.ToString().Replace("'", " ").Replace(System.Environment.NewLine, " ")) + "')</script>");
        }

    }

    /// <summary>
    /// Renders the odds and the user's existing wager figures for the current class through
    /// ClsDataManage. The caller must open myConnection first.
    /// </summary>
    private void loadShow()
    {
        try
        {
            // Builds a filter on tmClassId with single quotes doubled, for example "02" becomes
            // (tmClassId ='02').
            string mtmChoos = "(tmClassId ='" + (mClassid == null ? null : mClassid.Replace("'", "''")) + "')";
            ClsDataManage ClassManage = new ClsDataManage(Application["TimeZone"].ToString());
            ClassManage.SetMyConnection = myConnection;
            ClassManage.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, mtmChoos);
            ClassManage.tmXnshow(this.Page, mGameType, mCono, mUserId, mtmChoos);
        }
        catch (OleDbException ex)
        {
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace(System.Environment.NewLine, " ")) + " ')</script>");
        }
        catch (Exception exx)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(exx.Message.ToString().Replace("'", " ").Replace(System.Environment.NewLine, " ")) + "')</script>");
        }
    }
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            // Output buffers for WagerSplit: wager text, class numbers, wager dates and the total
            // stake.
            string sWagers = "", sClassNum = "", sWagersDate = "";
            long iSumMoney = 0;
            TxtButData.Value = "";
            // WagerSplit fills both slots with the parsed wager numbers, which are then handed to
            // DataButton.
            ArrayList[] sWagersNumber = new ArrayList[2];
            ClsDataManage ClassManage = new ClsDataManage(Application["TimeZone"].ToString());
            ClassManage.WagerSplit(WagerTxt.Value, mtmtypeStop, ref sWagers, ref sClassNum, ref sWagersDate, ref iSumMoney, ref sWagersNumber);
            myConnection.Open();
            ClsPlayStop ClassPlayStop = new ClsPlayStop();
            // This local variable hides the field of the same name. The stop state is read fresh
            // from the database, so a draw that closed after the page loaded is refused.
            string mPlayStop = "";
            mPlayStop = ClassPlayStop.RefreshSessionStop(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            if (mPlayStop!="play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }
            ClassManage.SetMyConnection = myConnection;
            // Each check in this chain reports its own problem to the page. On failure the form is
            // re-rendered with current data and the handler returns before anything is written.
            if (!ClassManage.DataCheck(this.Page, mGameType, mCono, mUserId, mtmtypeStop, sWagers))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            if (!ClassManage.DataClassCheck(this.Page, mGameType, mCono, mUserId, sClassNum))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            if (!ClassManage.DataSumCheck(this.Page, mCono, mUserId, iSumMoney))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            // Stores the wagers using the user's level, odds and percentage shares. The call only
            // runs after the content, class and total checks have all passed.
            if (!ClassManage.DataButton(this.Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString(), mCono, mUserId, sWagersDate, mWinno, mClientIP_User, mUserLevel, mUserLevelPl, this.mPercentNumD, this.mPercentNumC, this.mPercentNumB, this.mPercentNumA, this.mRandomNo, this.mSysNowDt, sWagersNumber, myTrans))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            // DataButton updates these session values, so the credit labels show the balance after
            // the wager.
            mUserXynd = Session["UserTmXynd"].ToString();
            mUserXyndyy = Session["UserTmXyndyy"].ToString();
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;
            SystemItemClass ClassWebSite = new SystemItemClass(Application["TimeZone"].ToString());
            // Runs the system's automatic odds adjustment for this game and class after a
            // successful wager.
            ClassWebSite.Systme_AutoPlOt(mGameType, mClassid, Session["CoNo"].ToString(), myConnection);
            loadShow();
            myConnection.Close();
            // The window is named, so repeated submissions reuse the same wager-list window.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + System.Web.HttpUtility.UrlEncode(mGameType) + "&UserXynd=" + Session["UserTmXynd"] + "','weldanex_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (OleDbException ex)
        {
            Response.Write("<script>alert('提示信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message.ToString().Replace("'", " ").Replace(System.Environment.NewLine, " ")) + " ')</script>");
        }
        catch (Exception exx)
        {
            Response.Write("<script>alert('错误信息！ " + System.Web.HttpUtility.JavaScriptStringEncode(exx.Message.ToString().Replace("'", " ").Replace(System.Environment.NewLine, " ")) + "')</script>");
        }
        finally
        {
            // Also reached after the early returns that have already closed the connection.
            // Closing an already closed connection does not throw.
            myConnection.Close();
        }
    }


}
