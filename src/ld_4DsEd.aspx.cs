/*
 * Serves a bet entry page for classes "04" and "41" and accepts bets posted with the ok button.
 * Page_Load checks the login and copies session-backed draw and account values into the fields.
 * When play is open, it shows odds and totals on first load through loadShow. ButOk_Click splits
 * the posted wager text, checks again that play is open, runs three ClsDataManage checks and then
 * DataButton, and reloads the display after each outcome. On success it refreshes the credit
 * labels from session, calls Systme_AutoPlOt for both classes and opens the list of today's
 * wagers. All methods share one connection field, which is opened and closed inside each handler.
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

public partial class member_WebOt_ld_4DsEd : System.Web.UI.Page
{
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// loadShow and ButOk_Click use the fixed classes "04" and "41" and do not read this field.
    /// </summary>
    public string mClassid = "41";
    //結束代碼
    private OleDbConnection myConnection;
    private OleDbTransaction myTrans;
    //Web Form 動態參數
    private int mRandomNo;
    /// <summary>
    /// Set in Page_Load and passed to DataButton; Page_Load runs before the click event, so
    /// ButOk_Click sees this value.
    /// </summary>
    private string mSysNowDt = "";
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
    /// <summary>
    /// Filled by Get_Page_Session and passed on to WagerSplit and DataCheck.
    /// </summary>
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
            // On failure nothing below runs and no session values are read.
            if (!Class_SSI.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))
            {
                return;
            }
            ClsDataManage VPage_Session = new ClsDataManage(Application["TimeZone"].ToString());
            // Runs on postbacks too; ButOk_Click depends on the ids, levels and limits filled
            // here.
            VPage_Session.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName, ref mUserId, ref mMoneyName,
                ref mUserXynd, ref mUserXyndyy, ref mClientIP_User, ref mUserLevel, ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop,
                ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);
            //coname
            WebPageFoot1.CoName = mCoName;
            //預設值
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            //
            Labtmwinno.Text = mWinno; //期號
            Labtmwindate.Text = mWindate; //開獎日
            LabUsername.Text = mUserId; //会员帐号
            LabBzname.Text = mMoneyName;//币值
            Labxynd.Text = mUserXynd;//目前下注总和
            LabXyndyy.Text = mUserXyndyy;//总额度

            // This return ends only Page_Load; a posted click still reaches ButOk_Click, which
            // reads the stop state again from the database.
            if (mPlayStop != "play")
            {
                this.TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");

            myConnection.Open(); // open connection                
            // Odds and totals are loaded only on the first request; ButOk_Click reloads them
            // itself after a post.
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
            // Quotes and CRLF pairs become spaces before JavaScript-encoding, so the text fits
            // inside the alert string.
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
            string Tmstop = "(tmClassId ='" + "04" + "' or tmClassId ='" + "41" + "')";
            ClsDataManage VLoad_Show = new ClsDataManage(Application["TimeZone"].ToString());
            // loadShow never opens the connection itself; every caller opens it before the call
            // and closes it afterwards.
            VLoad_Show.SetMyConnection = myConnection;
            //賠率
            VLoad_Show.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, Tmstop);
            //下注金额统计(1.总和金额显示)
            VLoad_Show.tmXnshow(this.Page, mGameType, mCono, mUserId, Tmstop);
        }
        catch (OleDbException Error_MySql)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Error_MySql.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Error_System)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Error_System.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            // WagerSplit fills these from the posted text: mmloption goes to DataCheck, mtypelist
            // to DataClassCheck, mSumcount to DataSumCheck, and mIDlist with mWagerInData to
            // DataButton.
            string mmloption = "";
            string mtypelist = "";
            string mIDlist = "";
            long mSumcount = 0;
            // Emptied on every click, before any check can reject the bet.
            TxtButData.Value = "";//Clear
            // Two-slot array that WagerSplit receives by reference and fills with the bet details.
            System.Collections.ArrayList[] mWagerInData = new System.Collections.ArrayList[2]; //存放注單資訊
            ClsDataManage VWager = new ClsDataManage(Application["TimeZone"].ToString());
            // Runs before the connection is opened and is given no connection.
            VWager.WagerSplit(WagerTxt.Value, mtmtypeStop, ref mmloption, ref mtypelist, ref mIDlist, ref mSumcount, ref mWagerInData);
            myConnection.Open(); // open connection     
            //
            string mPlayStopY = "";
            ClsPlayStop Class_PlayStop = new ClsPlayStop();
            // Play may have stopped since the page was shown, so the stop state is read again with
            // the open connection before anything else.
            mPlayStopY = Class_PlayStop.RefreshSessionStop(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            if (mPlayStopY != "play")
            {
                myConnection.Close();
                // Once play has stopped, no check runs and nothing is written.
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }
            //寫入交易 (交易SQL內不可以有註解符號)
            VWager.SetMyConnection = myConnection;
            // Each check returns false to reject the bet; loadShow runs before Close because it
            // needs the open connection to redraw odds and totals.
            if (!VWager.DataCheck(Page, mGameType, mCono, mUserId, mtmtypeStop, mmloption))
            {
                loadShow();
                myConnection.Close(); // close connection        
                return;
            }
            if (!VWager.DataClassCheck(Page, mGameType, mCono, mUserId, mtypelist))
            {
                loadShow();
                myConnection.Close(); // close connection        
                return;
            }
            if (!VWager.DataSumCheck(Page, mCono, mUserId, mSumcount))
            {
                loadShow();
                myConnection.Close(); // close connection        
                return;
            }
            //
            if (VWager.DataButton(Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString(), mCono, mUserId, mIDlist, mWinno,
                    mClientIP_User, mUserLevel, mUserLevelPl, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA, mRandomNo, mSysNowDt, mWagerInData, myTrans
                    ))
            {
                // After DataButton returns true, the credit figures are read back from session and
                // shown in the labels.
                mUserXynd = this.Session["UserTmXynd"].ToString();
                mUserXyndyy= this.Session["UserTmXyndyy"].ToString();

                Labxynd.Text = mUserXynd;
                LabXyndyy.Text = mUserXyndyy;
                //
                SystemItemClass mPlcSaveOt = new SystemItemClass(Application["TimeZone"].ToString());
                // Called once for each class this page handles, with the company number taken from
                // session.
                mPlcSaveOt.Systme_AutoPlOt(mGameType, "04", this.Session["CoNo"].ToString(), myConnection);
                mPlcSaveOt.Systme_AutoPlOt(mGameType, "41", this.Session["CoNo"].ToString(), myConnection);
                // Redrawn after the odds calls while the connection is still open.
                loadShow();
                myConnection.Close(); // close connection     

                // Each query value is URL-encoded and then JavaScript-encoded because it sits
                // inside a script string; the list opens in the window named bbnet_mem_order.
                Response.Write("<script> window.open('../App/today_wagers_List.aspx?GameType=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(mGameType)) + "&UserXynd=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(Session["UserTmXynd"]))) + "','bbnet_mem_order');</script>");
                Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
            }
            else
            {
                // DataButton returned false; the display is redrawn and nothing else is shown.
                loadShow();
                myConnection.Close(); // close connection     
                return;
            }
        }
        catch (OleDbException Error_MySql)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Error_MySql.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Error_System)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Error_System.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
        finally
        {
            // Runs after every path, including the early returns; closing an OleDbConnection that
            // is already closed does nothing, so it does not conflict with the earlier Close
            // calls.
            myConnection.Close();
        }
    }
}
