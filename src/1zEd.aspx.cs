/*
 * Serves a page that shows odds and limits for one wager category and takes wager submissions for
 * it. Page_Load checks the login and fills the page fields from session through Get_Page_Session.
 * It then stops early when play is closed, picks the category from the query string, and loads
 * odds and limits on first load. ButOk_Click parses WagerTxt, checks again that play is open, runs
 * four checks in a fixed order, and shows odds and limits again after each outcome. Both handlers
 * share the myConnection field, and loadShow relies on its caller having opened it.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Data.OleDb;

public partial class member_WebOt_ld_1zEd : System.Web.UI.Page
{
    /// <summary>
    /// Read from the GameType query string on every load and passed to each data call.
    /// </summary>
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Defaults to "01" when classid is absent; Page_Load returns early for anything other than
    /// "01", "11", "12" or "13".
    /// </summary>
    public string mClassid = "01";

    /// <summary>
    /// Built fresh on each request in Page_Load; Page_Load and ButOk_Click each open and close it
    /// themselves.
    /// </summary>
    OleDbConnection myConnection;
    OleDbTransaction myTrans;

    /// <summary>
    /// Current time in the configured zone, captured at load and passed to DataButton.
    /// </summary>
    private string mSysNowDt = "";
    /// <summary>
    /// Only the value "play" lets the wager table show.
    /// </summary>
    private string mPlayStop = "";
    /// <summary>
    /// Passed both to WagerSplit and DataCheck.
    /// </summary>
    private string mtmtypeStop = "";

    private int mRandomNo;
    private string mWinno;
    private string mWindate;
    private string mCono;
    private string mCoName;
    private string mUserId;
    private string mClientIP_User;
    private string mUserLevel;
    /// <summary>
    /// Passed unchanged to DataButton along with the four percent fields below.
    /// </summary>
    private string mUserLevelPl;
    private string mPercentNumD;
    private string mPercentNumC;
    private string mPercentNumB;
    private string mPercentNumA;
    private string mUserXynd;
    private string mUserXyndyy;
    private string mMoneyName;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            mGameType = Request.QueryString["GameType"];
            // Created here but not opened until after login, session and category handling
            // succeed.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass mSystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            mSystemItemClass.SqlConn = Application["MySqlConn"].ToString();

            // On failed verification the page returns before any session value is read, and the
            // logout address is handed to the check.
            if (mSystemItemClass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
            {
                return;
            };

            //初始化设置
            ClsDataManage mClsDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Fills every member field by reference, so it must run before any label or check uses
            // them.
            mClsDataManage.Get_Page_Session(this.Page, mGameType,
                    ref mWinno, ref mWindate, ref mCono, ref mCoName, ref mUserId,
                    ref mMoneyName,
                    ref mUserXynd, ref mUserXyndyy,
                    ref mClientIP_User, ref mUserLevel, ref mUserLevelPl,
                    ref mOtMessage, ref mPlayStop, ref mtmtypeStop,
                    ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);


            WebPageFoot1.CoName = mCoName;
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");  //当前时间
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;
            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            // When play is closed the table is hidden and the method returns before the connection
            // is opened, so nothing is loaded.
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

            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            // Highlights the tab for the category, e.g. classid=12 marks linkZm3; an unknown value
            // returns with TxtClassid unset and no data shown.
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
                    return;
            }
            TxtClassid.Value = mClassid;
            // Opened here because loadShow uses the shared connection without opening it.
            myConnection.Open();

            // On a postback, ButOk_Click reloads the data itself.
            if (!this.IsPostBack)
            {
                loadShow();
            }

            // Closed before postback events run, so ButOk_Click must open it again.
            myConnection.Close();
        }
        catch (System.Data.OleDb.OleDbException err)
        {
            // Quotes and line breaks in the message become spaces before JavaScript encoding, so
            // the alert text stays one literal.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (System.Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    /// <summary>
    ///  特码赔率及限额显示
    /// </summary>
    private void loadShow()
    {
        try
        {
            // Builds the category filter with single quotes doubled, e.g. 12 gives (tmClassId
            // ='12').
            string mlclassStr = "(tmClassId ='" + mClassid.Replace("'", "''") + "')";

            ClsDataManage mClsDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Shares the caller's connection, which must already be open.
            mClsDataManage.SetMyConnection = myConnection;

            mClsDataManage.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, mlclassStr);    //特码赔率显示
            mClsDataManage.tmXnshow(this.Page, mGameType, mCono, mUserId, mlclassStr);         //特码限额显示
        }
        catch (System.Data.OleDb.OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (System.Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    /// <summary>
    /// 资料输入处理
    /// </summary>
    protected void ButOk_Click(object sender, System.EventArgs e)
    {
        // Any failure is caught and shown as a browser alert, so no exception reaches the runtime;
        // the connection is closed after an error too.
        try
        {
            string vMessage = "";
            string mPlayItemClass = "";
            string mPlayItem = "";
            long mGmSum = 0;
            // Cleared before parsing so stale client data is not carried over.
            TxtButData.Value = "";
            // Two lists filled by WagerSplit and handed on to DataButton.
            System.Collections.ArrayList[] mGmWater = new System.Collections.ArrayList[2];

            ClsDataManage mClsDataManage = new ClsDataManage(Application["TimeZone"].ToString());
            // Parses the submitted text before the connection opens; its vMessage is judged later
            // by DataCheck, not here.
            mClsDataManage.WagerSplit(WagerTxt.Value, mtmtypeStop, ref vMessage, ref mPlayItemClass, ref mPlayItem, ref mGmSum, ref mGmWater);

            myConnection.Open();

            ClsPlayStop mClsPlayStop = new ClsPlayStop();
            string mdtmStop = "";

            //檢查是否在封盤狀態
            mdtmStop = mClsPlayStop.RefreshSessionStop(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            if (mdtmStop != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }

            // Every check below uses this shared connection.
            mClsDataManage.SetMyConnection = myConnection;

            //檢查玩法
            if (mClsDataManage.DataCheck(this.Page, mGameType, mCono, mUserId, mtmtypeStop, vMessage) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }

            //檢查號碼
            if (mClsDataManage.DataClassCheck(this.Page, mGameType, mCono, mUserId, mPlayItemClass) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }

            ////檢查是否超過單號下注金額(該公司設置單號最大下注金額 和 當前用戶單號最大下注金額)
            if (mClsDataManage.DataSumCheck(this.Page, mCono, mUserId, mGmSum) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }

            ////檢查是否包含未結算金額(會蚊,派彩,最大赔付 檢查)
            if (mClsDataManage.DataButton(this.Page, mGameType,
                Application["SystemChipSpeed"].ToString(),
                Application["TimeZone"].ToString(),
                mCono, mUserId,
                mPlayItem, mWinno,
                mClientIP_User,
                mUserLevel, mUserLevelPl,
                mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA,
                mRandomNo, mSysNowDt, mGmWater, myTrans) == false)
            {
                loadShow();
                myConnection.Close();
                return;
            }

            // Credit values are taken again from session rather than from the load-time fields,
            // and a missing key throws into the catch below.
            this.mUserXynd = Session["UserTmXynd"].ToString();
            this.mUserXyndyy = Session["UserTmXyndyy"].ToString();

            Labxynd.Text = this.mUserXynd;
            LabXyndyy.Text = this.mUserXyndyy;

            SystemItemClass mSystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());

            //判斷是否自動封盤
            mSystemItemClass.Systme_AutoPlOt(mGameType, mClassid, Session["CoNo"].ToString(), myConnection);

            // Shows odds again after the automatic close check.
            loadShow();

            myConnection.Close();

            // Opens the wager list in a named window, with GameType and the credit value
            // URL-encoded.
            Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + HttpUtility.UrlEncode(mGameType) + "&UserXynd=" + HttpUtility.UrlEncode(Convert.ToString(Session["UserTmXynd"])) + "','weldanex_mem_order');</script>");
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (System.Data.OleDb.OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (System.Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            // Runs after early returns and errors as well; closing an already closed
            // OleDbConnection does not throw.
            myConnection.Close();
        }
    }
}
