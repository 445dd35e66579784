/*
 * Runs a wager page for a game named in the query string. On load it verifies the login and copies
 * per-user session values into fields through Get_Page_Session. It shows those values in labels
 * and hides the betting table unless the play state is "play". A classid of "03" or "50" picks the
 * highlighted tab. On a first load, loadShow fills the odds and wager displays. The submit handler
 * parses the posted wager text, re-reads the stop state, runs content, class, sum and recording
 * steps in order, then refreshes the credit labels and opens the wager list.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public partial class member_WebOt_ld_3dwEd : System.Web.UI.Page
{
    /// <summary>
    /// Built on each request in Page_Load. loadShow expects it already open, and ButOk_Click opens
    /// it again after Page_Load has closed it.
    /// </summary>
    private OleDbConnection myConnection;
    private OleDbTransaction myTrans;
    private int mRandomNo;
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// The default used when the query string gives no classid; it highlights the second tab.
    /// </summary>
    public string mClassid = "50";
    private string mWinno;
    private string mWindate;
    private string mCono;
    private string mCoName;
    private string mUserId;
    private string mClientIP_User;
    private string mSysNowDt = "";
    private string mUserLevel;
    private string mUserLevelPl;
    private string mPercentNumD;
    private string mPercentNumC;
    private string mPercentNumB;
    private string mPercentNumA;
    /// <summary>
    /// Filled by Get_Page_Session. Only the exact value "play" lets the page show the betting
    /// table.
    /// </summary>
    private string mPlayStop = "";
    private string mtmtypeStop = "";
    private string mUserXynd;
    private string mUserXyndyy;
    private string mMoneyName;
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            // Null when the parameter is absent; it is passed on unchanged to every ClsDataManage
            // call.
            mGameType = Request.QueryString["GameType"];
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass SystemItemState = new SystemItemClass(Application["TimeZone"].ToString());
            SystemItemState.SqlConn = Application["MySqlConn"].ToString();
            // Returns before any session values are read when verification fails; the method is
            // given the logout URL.
            if (!SystemItemState.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString())) { return; }

            ClsDataManage ClsManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Fills all the ref fields in one call. Later code reads these fields, not Session,
            // except for the credit values re-read after a wager.
            ClsManage.Get_Page_Session
                (this.Page, mGameType,
                ref mWinno, ref mWindate,
                ref mCono, ref mCoName, ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy,
                ref mClientIP_User, ref mUserLevel, ref mUserLevelPl,
                ref mOtMessage, ref mPlayStop, ref mtmtypeStop,
                ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);
            WebPageFoot1.CoName = mCoName;
            // Uses the configured time zone; this string is later sent with each wager to
            // DataButton.
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            // Any other value, including an empty one, hides the table and returns before class
            // selection, opening the connection or loading data.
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

            // A missing or empty classid keeps the default "50".
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            switch (mClassid)
            {
                case "03":
                    linkZm1.Attributes.Add("class", "onTagClick");
                    break;
                case "50":
                    linkZm2.Attributes.Add("class", "onTagClick");
                    break;
                // An unknown classid returns without setting TxtClassid, opening the connection or
                // loading data.
                default:
                    return;
            }

            TxtClassid.Value = mClassid;
            myConnection.Open();
            // On postbacks the display is left to ButOk_Click, which reloads it after its checks.
            if (!this.IsPostBack)
            {
                loadShow();
            }
            myConnection.Close();
        }
        catch (OleDbException err)
        {
            // Quotes and CRLF become spaces and the text is then JavaScript-encoded, so the
            // message fits inside the single-quoted alert literal.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }//end page load
    private void loadShow()
    {
        try
        {
            // Single quotes are doubled so the class id stays one SQL string literal, and null
            // becomes empty. For example, "50" gives (tmClassId ='50').
            string tmWhere = "(tmClassId ='" + (mClassid ?? "").Replace("'", "''") + "')";
            
            ClsDataManage ClsManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Shares the page's already open connection; loadShow neither opens nor closes it.
            ClsManage.SetMyConnection = myConnection;
            // tmplshow receives the user's level value, while tmXnshow below receives the user id;
            // both get the same class filter.
            ClsManage.tmplshow(this.Page,mGameType, mCono, mUserLevelPl, tmWhere);
            ClsManage.tmXnshow(this.Page,mGameType, mCono, mUserId, tmWhere);
        }
        catch (OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }//loadShow
    protected void ButOk_Click(object sender, System.EventArgs e)
    {
        try
        {
            string tmWagerContent = "";
            string tmClassid = "";
            string tmWagerType = "";
            long tmWagerSum = 0;
            TxtButData.Value = "";
            // Two lists handed by ref to WagerSplit to fill, then passed on to DataButton.
            ArrayList[] alist = new ArrayList[2];
            ClsDataManage ClsManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Parses the posted WagerTxt into the content, class id, wager type, total sum and
            // lists that the following checks consume.
            ClsManage.WagerSplit(WagerTxt.Value, mtmtypeStop, ref tmWagerContent, ref tmClassid,
                ref tmWagerType, ref tmWagerSum, ref alist);
            //check play pass no
            myConnection.Open();
            ClsPlayStop ClsPlayStop = new ClsPlayStop();
            string tmpStop = "";
            // Re-reads the stop state from the database instead of trusting mPlayStop from load. A
            // game that closed after the page was rendered therefore rejects the submit.
            tmpStop = ClsPlayStop.RefreshSessionStop(this.Page, mCono,
                Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            if (tmpStop != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }

            ClsManage.SetMyConnection = myConnection;

            // The checks run in a fixed order: content, then class totals, then total sum, then
            // recording. Each failure reloads the display and closes the connection before
            // returning, so the page still shows current data.
            if (!ClsManage.DataCheck(this.Page,mGameType, mCono, mUserId, mtmtypeStop, tmWagerContent))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            if (!ClsManage.DataClassCheck(this.Page,mGameType, mCono, mUserId, tmClassid))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            if (!ClsManage.DataSumCheck(this.Page, mCono, mUserId, tmWagerSum))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            if (!ClsManage.DataButton(
                this.Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString(),
                mCono, mUserId, tmWagerType, mWinno, mClientIP_User,
                mUserLevel, mUserLevelPl, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA,
                mRandomNo, mSysNowDt, alist, myTrans))
            {
                loadShow();
                myConnection.Close();
                return;
            }
            // The credit labels are refreshed from Session rather than from the values loaded at
            // page start.
            mUserXynd = Session["UserTmXynd"].ToString();
            mUserXyndyy = Session["UserTmXyndyy"].ToString();
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;
            SystemItemClass SystemItemState1 = new SystemItemClass(Application["TimeZone"].ToString());
            // Called on the still-open connection with the page's class id and the company number
            // taken from Session.
            SystemItemState1.Systme_AutoPlOt(mGameType, mClassid, Session["CoNo"].ToString(), myConnection);

            loadShow();
            myConnection.Close();
            // Both values are URL-encoded for the query string and then JavaScript-encoded because
            // they sit inside a single-quoted script literal. The list opens in a named window, so
            // repeat submits reuse it.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType="+ HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(mGameType ?? "")) +"&UserXynd="+ HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(Session["UserTmXynd"]))) + "','weldanex_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            // Runs after every path, including early returns that already closed the connection.
            // Calling Close on a closed OleDbConnection does nothing, so the repeated closes do
            // not conflict.
            myConnection.Close();
        }
    }//end ButOk
}
