/*
 * Serves a wager-entry page for one game type and one class id. On each request, Page_Load checks
 * the login, copies the user's session values into fields and labels, and hides the entry table
 * when play is stopped. On first load only, loadShow draws the class's data over a freshly opened
 * OleDb connection. When the user submits, ButOk_Click splits the posted wager text and checks the
 * stop state again. It then runs a fixed chain of checks before DataButton, and ends by refreshing
 * the display and opening the wager list.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class member_WebOt_ld_4HsEd : System.Web.UI.Page
{
    /// <summary>
    /// Game type from the GameType query string; it is passed to every data helper call and to the
    /// wager list URL.
    /// </summary>
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Class id used when the classid query string is missing or empty, so the filter becomes
    /// (tmClassId ='20').
    /// </summary>
    public string mClassid = "20";

    /// <summary>
    /// Current time text taken in Page_Load and handed to DataButton as the submit timestamp.
    /// </summary>
    private string mSysNowDt = "";
    /// <summary>
    /// Stop state filled by Get_Page_Session; only the exact value "play" lets the entry table
    /// show.
    /// </summary>
    private string mPlayStop = "";
    private string mtmtypeStop = "";
    // Use OleDb for database connection
    private OleDbConnection myConnection;
    /// <summary>
    /// Passed to DataButton; no shown code assigns it.
    /// </summary>
    private OleDbTransaction myTrans;

    private int mRandomNo;
    private string mWinno;
    private string mWindate;

    /// <summary>
    /// Company number and user fields below are filled by reference from Get_Page_Session on every
    /// request, postbacks included. Page_Load runs before ButOk_Click, so the click handler can
    /// rely on them.
    /// </summary>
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
    /// Controls bound from the page markup. Label0 to Label27 with Txt0 to Txt27 are 28 link and
    /// input pairs, and TableKK is the table hidden while play is stopped.
    /// </summary>
    protected HtmlHead Head1;
    protected Label LabNowDate;
    protected Label Labtmwinno;
    protected HyperLink linkZmGo;
    protected Label Labtmwindate;
    protected HtmlInputButton ButSend;
    protected HtmlInputText TxtButData;
    protected HtmlInputText WagerTxt;
    protected HtmlInputText TxtClassid;
    protected Label LabUsername;
    protected Label LabBzname;
    protected Label Labxynd;
    protected Label LabXyndyy;
    protected Label LabDje;
    protected Label LabDd20;
    protected Label LabTje;
    protected Label LabDz20;
    protected Label LabCTje;
    protected Label LabDx20;
    protected HyperLink Label0;
    protected HtmlInputText Txt0;
    protected HyperLink Label1;
    protected HtmlInputText Txt1;
    protected HyperLink Label2;
    protected HtmlInputText Txt2;
    protected HyperLink Label3;
    protected HtmlInputText Txt3;
    protected HyperLink Label4;
    protected HtmlInputText Txt4;
    protected HyperLink Label5;
    protected HtmlInputText Txt5;
    protected HyperLink Label6;
    protected HtmlInputText Txt6;
    protected HyperLink Label7;
    protected HtmlInputText Txt7;
    protected HyperLink Label8;
    protected HtmlInputText Txt8;
    protected HyperLink Label9;
    protected HtmlInputText Txt9;
    protected HyperLink Label10;
    protected HtmlInputText Txt10;
    protected HyperLink Label11;
    protected HtmlInputText Txt11;
    protected HyperLink Label12;
    protected HtmlInputText Txt12;
    protected HyperLink Label13;
    protected HtmlInputText Txt13;
    protected HyperLink Label14;
    protected HtmlInputText Txt14;
    protected HyperLink Label15;
    protected HtmlInputText Txt15;
    protected HyperLink Label16;
    protected HtmlInputText Txt16;
    protected HyperLink Label17;
    protected HtmlInputText Txt17;
    protected HyperLink Label18;
    protected HtmlInputText Txt18;
    protected HyperLink Label19;
    protected HtmlInputText Txt19;
    protected HyperLink Label20;
    protected HtmlInputText Txt20;
    protected HyperLink Label21;
    protected HtmlInputText Txt21;
    protected HyperLink Label22;
    protected HtmlInputText Txt22;
    protected HyperLink Label23;
    protected HtmlInputText Txt23;
    protected HyperLink Label24;
    protected HtmlInputText Txt24;
    protected HyperLink Label25;
    protected HtmlInputText Txt25;
    protected HyperLink Label26;
    protected HtmlInputText Txt26;
    protected HyperLink Label27;
    protected HtmlInputText Txt27;
    protected HtmlTable TableKK;
    protected HtmlTableCell Td_Cont;
    protected member_WebOt_Web_PageFootCont WebPageFoot1;
    protected Label Label28;
    protected Label LabDd03;
    protected Label LabDd04;
    protected Label LabDd41;
    protected Label LabDd42;
    protected Label LabDd43;
    protected Label LabDd17;
    protected Label LabDc20;
    protected Label LabDc03;
    protected Label LabDc04;
    protected Label LabDc41;
    protected Label LabDc42;
    protected Label LabDc43;
    protected Label LabDc17;
    protected Label LabDz03;
    protected Label LabDz04;
    protected Label LabDz41;
    protected Label LabDz42;
    protected Label LabDz43;
    protected Label LabDz17;
    protected Label LabDx03;
    protected Label LabDx04;
    protected Label LabDx41;
    protected Label LabDx42;
    protected Label LabDx43;
    protected Label LabDx17;
    protected HtmlForm lt_form;

    /// <summary>
    /// Runs on every request, before any click handler, so its early returns do not stop
    /// ButOk_Click from running.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            //userlogin verfication 
            mGameType = Request.QueryString["GameType"];

            // The connection is created here but opened only around loadShow, so the login check
            // and session reads below use no open connection of this page.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass SystemClass01 = new SystemItemClass(Application["TimeZone"].ToString());
            SystemClass01.SqlConn = Application["MySqlConn"].ToString();
            // On a failed verification the method just returns. Any page state left over is
            // whatever verification itself produced.
            if (SystemClass01.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
            {
                return;
            }

            ClsDataManage DataManageClass01 = new ClsDataManage(Application["TimeZone"].ToString());


            DataManageClass01.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName, ref mUserId,
                ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel, ref mUserLevelPl, ref mOtMessage,
                  ref mPlayStop, ref mtmtypeStop, ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);

            WebPageFoot1.CoName = mCoName;
            // The same time source feeds the stored timestamp and the displayed clock, with
            // milliseconds-style text only in the stored one.
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            // With play stopped, the method returns before the classid is read or the connection
            // opened. A submit on this postback still reaches ButOk_Click, which re-checks the
            // state itself.
            if (mPlayStop != "play")
            {
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            else
            {
                Td_Cont.Attributes.Add("class", "Td_Table");
            }


            // TxtClassid carries the class id back to the browser, whether it came from the query
            // or the default.
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            TxtClassid.Value = mClassid;

            myConnection.Open();
            // Data is drawn only on the first load. On postbacks, ButOk_Click calls loadShow on
            // each of its exit paths instead.
            if (IsPostBack != true)
            {
                loadShow();
            }
            myConnection.Close();
        }
        catch (OleDbException Err)
        {
            // Single quotes and CRLF pairs in the message become spaces and the text is
            // JavaScript-encoded, so it stays inside the alert string literal.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("\'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("\'", " ").Replace("\r\n", " ")) + "')</script>");

        }
    }

    /// <summary>
    /// Needs myConnection open before it runs. Both callers open it first and close it afterwards.
    /// </summary>
    private void loadShow()
    {
        try
        {

            // Single quotes are doubled for the SQL literal, e.g. classid O'x gives (tmClassId
            // ='O''x').
            string mSql_tmClassId = "(tmClassId ='" + mClassid.Replace("'", "''") + "')";

            ClsDataManage DataManageClass03 = new ClsDataManage(Application["TimeZone"].ToString());
            DataManageClass03.SetMyConnection = myConnection;
            // The same class filter and connection feed both display calls, in this order.
            DataManageClass03.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, mSql_tmClassId);
            DataManageClass03.tmXnshow(this.Page, mGameType, mCono, mUserId, mSql_tmClassId);

        }
        catch (OleDbException Err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("\'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("\'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    /// <summary>
    /// Handles a wager submit. The wager text is split first, then the stop state, the three checks
    /// and DataButton run in order. Each failing step redraws via loadShow and stops there.
    /// </summary>
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {

            string mPK = "";
            string mALLPK = "";
            string mWagerDate = "";
            long mCnt = 0;
            // Cleared before anything else, so a failed submit does not send back the previous
            // value.
            TxtButData.Value = "";

            ArrayList[] mAppArry = new ArrayList[2];

            ClsDataManage DataManageClass01 = new ClsDataManage(Application["TimeZone"].ToString());
            // Splitting runs before the connection is opened, and its outputs come back only
            // through the ref arguments. mPK, mALLPK and mCnt feed the checks, while mWagerDate
            // and mAppArry feed DataButton.
            DataManageClass01.WagerSplit(WagerTxt.Value, mtmtypeStop, ref mPK, ref mALLPK, ref mWagerDate, ref mCnt, ref mAppArry);

            myConnection.Open();

            ClsPlayStop PlayStopClass01 = new ClsPlayStop();
            string mPlayStopTemp = "";
            // The stop state is read again from the database here rather than taken from
            // mPlayStop. A page rendered while play was open is still refused if play has since
            // stopped.
            mPlayStopTemp = PlayStopClass01.RefreshSessionStop(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            if (mPlayStopTemp != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }



            // The checks below use this connection, so it must be assigned after Open and before
            // the first check.
            DataManageClass01.SetMyConnection = myConnection;

            // Checks run in a fixed order: DataCheck on mPK, DataClassCheck on mALLPK, then
            // DataSumCheck on the total count. A false result skips all later steps.
            if (DataManageClass01.DataCheck(this.Page, mGameType, mCono, mUserId, mtmtypeStop, mPK) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }
            if (DataManageClass01.DataClassCheck(this.Page, mGameType, mCono, mUserId, mALLPK) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }
            // The long count is converted to double for the sum check; for example, a count of 150
            // becomes 150.0.
            if (DataManageClass01.DataSumCheck(this.Page, mCono, mUserId
               , Convert.ToDouble(mCnt)) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }


            if (DataManageClass01.DataButton(this.Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString(),
                                             mCono, mUserId, mWagerDate, mWinno,
                                             mClientIP_User, mUserLevel, mUserLevelPl,
                                             mPercentNumD, mPercentNumC, mPercentNumB,
                                             mPercentNumA, mRandomNo, mSysNowDt, mAppArry, myTrans) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }
            // The labels are refreshed from the session keys UserTmXynd and UserTmXyndyy, not from
            // Page_Load's fields. A missing key makes ToString throw, which the general catch
            // reports as an alert.
            mUserXynd = Session["UserTmXynd"].ToString();
            mUserXyndyy = Session["UserTmXyndyy"].ToString();
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            // 強制自動開分
            SystemItemClass SystemClass01 = new SystemItemClass(Application["TimeZone"].ToString());
            // Uses the company number from Session["CoNo"] rather than mCono, and runs only after
            // a successful DataButton call.
            SystemClass01.Systme_AutoPlOt(mGameType, mClassid, Session["CoNo"].ToString(), myConnection);

            loadShow();
            myConnection.Close();
            // Parameters are URL-encoded and then JavaScript-encoded, because the URL sits inside
            // a quoted script string. The window name weldanex_mem_order means later submits reuse
            // the same window.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(mGameType)) + "&UserXynd=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(Session["UserTmXynd"]))) + "','weldanex_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (OleDbException Err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("\'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("\'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            // Runs after every path, including the early returns that already closed the
            // connection. OleDbConnection.Close does not throw when the connection is already
            // closed.
            myConnection.Close();
        }
    }
}
